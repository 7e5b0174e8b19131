/*
 * An attract-mode state that shows the printout screen for seven seconds when the printer is
 * enabled and at least one printout text is non-empty. Otherwise it moves on at the next update.
 * Each path in OnEnter only sets a deadline in printoutTimer. OnUpdate compares Time.time against
 * it, hides the screen and calls ModeComplete, so even the skip paths finish through OnUpdate
 * rather than from OnEnter.
 */
using UnityEngine;

/// <summary>
/// This attract mode state shows a printout 
/// </summary>
public class AttractStatePrintout : FSMState<AttractManager>
{
    #region Public Methods
    public AttractStatePrintout()
        : base()
    {
        // Grab references to the canvas objects
        GameObject attractModeCanvas = GameObject.Find("AttractModeCanvas");
        this.printoutScreen = attractModeCanvas.transform.Find("PrintoutScreen").GetComponent<AttractPrintoutScreen>();

        printoutScreen.gameObject.SetActive(false);
    }

    public override void OnEnter(AttractManager attractManager)
    {
        // Show printout screen
        if (Adjustables.printerEnabled == 1)
        {
            PrinterManager printerManager = GameObject.Find("AppManager").GetComponent<PrinterManager>();

            // Don't display printout screen if all printouts are empty
            if (printerManager.GetPrintoutText(PrinterManager.PrintoutType.SCORE1) == string.Empty &&
                printerManager.GetPrintoutText(PrinterManager.PrintoutType.SCORE2) == string.Empty &&
                printerManager.GetPrintoutText(PrinterManager.PrintoutType.SCORE3) == string.Empty &&
                printerManager.GetPrintoutText(PrinterManager.PrintoutType.RED_PIN_STRIKE) == string.Empty)
            {
                printoutScreen.gameObject.SetActive(false);
                // A deadline one second in the past makes the first OnUpdate see Time.time >
                // printoutTimer and complete; entering at Time.time 50 gives 49.
                printoutTimer = Time.time - 1f;
            }
            else
            {
                printoutScreen.gameObject.SetActive(true);
                // Entering at Time.time 50 gives a deadline of 57, so the screen stays up until
                // the first update after 57 seconds.
                printoutTimer = Time.time + PrintoutTimeInSeconds;
            }
        }
        // Skip printout
        else
        {
            printoutScreen.gameObject.SetActive(false);
            printoutTimer = Time.time - 1f; // set timer to expired state to advance to next scene
        }
    }

    public override void OnExit(AttractManager attractManager)
    {
        
    }

    public override void OnUpdate(AttractManager attractManager)
    {
        // Time to finish printout mode
        if (Time.time > printoutTimer)
        {
            printoutScreen.gameObject.SetActive(false);
            attractManager.ModeComplete();
        }
    }

    public override string GetStateName()
    {
        return "AttractStatePrintout";
    }
    #endregion

    #region Private Fields
    private AttractPrintoutScreen printoutScreen;
    private float printoutTimer;
    private const int PrintoutTimeInSeconds = 7;
    #endregion
}
