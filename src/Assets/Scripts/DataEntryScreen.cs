/*
 * Shows an operator screen of five text fields for printout text (three score messages, a red pin
 * strike message and a location), with the three achievement scores from Adjustables next to them.
 * Activate fills the fields from PrinterManager, focuses the first field and starts reading input.
 * The trackball's vertical movement then moves focus up or down between the fields. Pressing LEFT
 * and RIGHT together clears isActive. AdjustablesManager polls IsActive each frame and, when it
 * turns false, calls DeActivate. DeActivate writes the five texts back, saves them and hides the
 * screen.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

public class DataEntryScreen : MonoBehaviour
{
    /// <summary>
    /// Same trackball threshold that AdjustablesMenu uses for changing its selection.
    /// </summary>
    private const float SelectionChangeThreshold = 4.8f;

    private bool isActive;
    private List<InputField> dataInputFields;
    private Text score1;
    private Text score2;
    private Text score3;
    /// <summary>
    /// Signed vertical trackball movement summed since the last reset; negative values mean
    /// downward movement.
    /// </summary>
    private float trackballMove;
    private int currentSelection;

    private VirtualIOController controller;

    // Use this for initialization
    void Start ()
    {
        isActive = false;
        // get the I/O controller attached to the InputManager
        InputManager inputManager = GameObject.Find("InputManager").GetComponent<InputManager>();
        if (inputManager != null)
        {
            controller = inputManager.GetController();
        }
        controller.Clear(); // Clear buttons and movement
        dataInputFields = new List<InputField>();
        InputField inputField = transform.Find("InputField1").GetComponent<InputField>();
        dataInputFields.Add(inputField);
        inputField = transform.Find("InputField2").GetComponent<InputField>();
        dataInputFields.Add(inputField);
        inputField = transform.Find("InputField3").GetComponent<InputField>();
        dataInputFields.Add(inputField);
        inputField = transform.Find("InputField4").GetComponent<InputField>();
        dataInputFields.Add(inputField);
        inputField = transform.Find("InputField5").GetComponent<InputField>();
        dataInputFields.Add(inputField);

        score1 = transform.Find("Score1").GetComponent<Text>();
        score2 = transform.Find("Score2").GetComponent<Text>();
        score3 = transform.Find("Score3").GetComponent<Text>();

        currentSelection = 0;
        trackballMove = 0;
        UpdateActiveField();
    }
	
	// Update is called once per frame
	void Update ()
    {
        if ((controller == null) || !isActive)
        {
            return;
        }

        // Only clears isActive; the texts are saved when AdjustablesManager notices this and calls
        // DeActivate.
        if (controller.IsActionSet(VirtualIOController.GameActions.LEFT) &&
                controller.IsActionSet(VirtualIOController.GameActions.RIGHT)) // Diagonal keys to exit
        {
            isActive = false;
            return;
        }

        // track balls are changed on their direction, so
        // we need to accumulate them for a threshold and
        // then we can apply the input.
        Vector3 moveVector = controller.InputDeltaVector;

        // vertical: convert downward trackball movement to incrementing the index
        if (moveVector.y == 0.0f)
        {
            // A frame with no vertical movement drops any partial sum, so small moves have to
            // arrive in consecutive frames.
            trackballMove = 0.0f;
        }
        else if ((moveVector.y < 0.0f && trackballMove > 0.0f) || (moveVector.y > 0.0f && trackballMove < 0.0f))
        {
            // A change of direction restarts the sum from the new delta instead of cancelling
            // against the old one.
            trackballMove = moveVector.y;
        }
        else
        {
            trackballMove = trackballMove + moveVector.y;
        }

        // For example, deltas of -2, -2 and -1 sum to -5, which reaches 4.8 and moves focus down
        // one field.
        if (Mathf.Abs(trackballMove) >= SelectionChangeThreshold)
        {
            if (trackballMove < 0.0f)
            { //down
                // Selection is clamped at the first and last field; it does not wrap around as the
                // menu selection does.
                if (currentSelection < (dataInputFields.Count - 1))
                    currentSelection++;
            }
            else
            { //up
                if (currentSelection > 0)
                    currentSelection--;
            }
            UpdateActiveField();
            trackballMove = 0.0f;
        }
    }

    /// <summary>
    /// Deactivates every field first, so only the selected field holds input focus.
    /// </summary>
    private void UpdateActiveField()
    {
        foreach (InputField input in dataInputFields)
        {
            input.DeactivateInputField();
        }
        dataInputFields[currentSelection].ActivateInputField();
    }
    public void Activate()
    {
        gameObject.SetActive(true);
        if (controller == null)
        {
            InputManager inputManager = (InputManager)GameObject.Find("InputManager").GetComponent("InputManager");
            controller = inputManager.GetController();
        }
        controller.Clear(); // Clear out any button presses done prior to submitting score to printer.
        score1.text = Adjustables.printedAchievementScore1.ToString();
        score2.text = Adjustables.printedAchievementScore2.ToString();
        score3.text = Adjustables.printedAchievementScore3.ToString();

        PrinterManager printerManager = GameObject.Find("AppManager").GetComponent<PrinterManager>();
        string stringToPrint = printerManager.GetPrintoutText(PrinterManager.PrintoutType.SCORE1);
        // Field indexes 0 to 4 follow the same order of printout types that DeActivate uses to
        // write them back.
        dataInputFields[0].text = stringToPrint;
        stringToPrint = printerManager.GetPrintoutText(PrinterManager.PrintoutType.SCORE2);
        dataInputFields[1].text = stringToPrint;
        stringToPrint = printerManager.GetPrintoutText(PrinterManager.PrintoutType.SCORE3);
        dataInputFields[2].text = stringToPrint;
        stringToPrint = printerManager.GetPrintoutText(PrinterManager.PrintoutType.RED_PIN_STRIKE);
        dataInputFields[3].text = stringToPrint;
        stringToPrint = printerManager.GetPrintoutText(PrinterManager.PrintoutType.LOCATION);
        dataInputFields[4].text = stringToPrint;

        isActive = true;
        // Each activation starts again on the first field with no carried-over trackball movement.
        currentSelection = 0;
        trackballMove = 0;
        UpdateActiveField();
    }

    public void DeActivate()
    {
        PrinterManager printerManager = GameObject.Find("AppManager").GetComponent<PrinterManager>();
        printerManager.SetPrintoutText(PrinterManager.PrintoutType.SCORE1, dataInputFields[0].text);
        printerManager.SetPrintoutText(PrinterManager.PrintoutType.SCORE2, dataInputFields[1].text);
        printerManager.SetPrintoutText(PrinterManager.PrintoutType.SCORE3, dataInputFields[2].text);
        printerManager.SetPrintoutText(PrinterManager.PrintoutType.RED_PIN_STRIKE, dataInputFields[3].text);
        printerManager.SetPrintoutText(PrinterManager.PrintoutType.LOCATION, dataInputFields[4].text);
        // Persists the texts only after all five have been handed back to PrinterManager.
        printerManager.SavePrintoutData();
        isActive = false;
        gameObject.SetActive(false);
    }

    public bool IsActive()
    {
        return isActive;
    }
}
