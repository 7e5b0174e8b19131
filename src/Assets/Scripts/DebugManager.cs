/*
 * Shows optional diagnostics on a debug canvas that persists across scenes: an FPS line that also
 * reports the input controller's delta vector, and three memory lines from the profiler. Start
 * finds the canvas children by name and sets their visibility from the showFPS and showFPS2
 * adjustables; ToggleFPS and ToggleMem change it later. The backdrop is shown whenever either
 * readout is on. The DebugDisplayTest overloads append lines to a scroll view and keep it scrolled
 * to the newest line.
 */
using UnityEngine;
using UnityEngine.UI;

public class DebugManager : MonoBehaviour
{
    public Text scrollView;
    private VirtualIOController controller;

    private Text fpsText;
    private Text memoryText1;	
    private Text memoryText2;	
    private Text memoryText3;	
    private GameObject backdrop;

    private bool displayFPS;
    private bool displayMem;

    /// <summary>
    /// Running minimum and maximum of the input delta components and its largest magnitude, updated
    /// only while the FPS readout is on; they start at 0.
    /// </summary>
    private float lowX;
    private float lowY;
    private float highX;
    private float highY;
    private float maxMagnitude;

	private string viewText = string.Empty;

	void Start()
	{
        GameObject debugCanvas = GameObject.Find("DebugCanvas");

        fpsText = debugCanvas.transform.Find("FPS").GetComponent<Text>();
        memoryText1 = debugCanvas.transform.Find("Memory1").GetComponent<Text>();
        memoryText2 = debugCanvas.transform.Find("Memory2").GetComponent<Text>();
        memoryText3 = debugCanvas.transform.Find("Memory3").GetComponent<Text>();

        backdrop = debugCanvas.transform.Find("Backdrop").gameObject;

        displayFPS = Adjustables.showFPS == 1 ? true : false;
        displayMem = Adjustables.showFPS2 == 1 ? true : false;    
        SetDiagDisplay();

        DontDestroyOnLoad(this);
        // Keeps the canvas roots alive across scene loads along with this component, so the cached
        // Text references stay valid.
        DontDestroyOnLoad(fpsText.gameObject.transform.root);
        DontDestroyOnLoad(memoryText1.gameObject.transform.root);
	}

	void Update()
	{
        DisplayFPS();
    }

    public void ToggleFPS(int isOn)
    {
        // Only 1 turns the readout on; any other value hides it.
        displayFPS = isOn == 1 ? true : false;
        SetDiagDisplay();
    }

    public void ToggleMem(int isOn)
    {
        displayMem = isOn == 1 ? true : false;
        SetDiagDisplay();
    }

    private void SetDiagDisplay()
    {
        fpsText.gameObject.SetActive(displayFPS);
        memoryText1.gameObject.SetActive(displayMem);
        memoryText2.gameObject.SetActive(displayMem);
        memoryText3.gameObject.SetActive(displayMem);

        if (displayFPS || displayMem)
        {
            backdrop.gameObject.SetActive(true);
        }
        else
        {
            backdrop.gameObject.SetActive(false);
        }
    }

    private void DisplayFPS()
    {
    	if (displayFPS)
    	{
	  		// The controller is fetched again every frame while the FPS readout is on.
	  		GameObject inputManagerObject = GameObject.Find("InputManager");
      		InputManager inputManager = (InputManager)inputManagerObject.GetComponent( "InputManager" );
	        controller = inputManager.GetController();
            
            Vector2 inputDelta = controller.InputDeltaVector;
            if (inputDelta.x < lowX) lowX = inputDelta.x;
            if (inputDelta.y < lowY) lowY = inputDelta.y;

            if (inputDelta.x > highX) highX = inputDelta.x;
            if (inputDelta.y > highY) highY = inputDelta.y;
            
            if (inputDelta.magnitude > maxMagnitude) maxMagnitude = inputDelta.magnitude;

	    	// FPS comes from the last frame's time alone and is truncated to an int; a deltaTime
	    	// of 0.02 gives 50.
	    	float fps = 1.0f / Time.deltaTime;
	    	int fpsInt = (int)fps;
	    	fpsText.text = "FPS: " + fpsInt + "\nval: " + inputDelta.x + "," + inputDelta.y + "\nMag: " + inputDelta.magnitude;
    	}

        if (displayMem)
        {        
            uint ReservedMem = UnityEngine.Profiler.GetTotalReservedMemory();
            uint AllocatedMem = UnityEngine.Profiler.GetTotalAllocatedMemory();
            uint freeMem = UnityEngine.Profiler.GetTotalUnusedReservedMemory();
            memoryText1.text = "Res mem: " + ReservedMem;
            memoryText2.text = "Alloc mem: " + AllocatedMem;
            memoryText3.text = "Res not alloc: " + freeMem;
        }
    }

	public void DebugDisplayTest(string text)
	{
        // When the scroll view is not in the current scene, the text is dropped and not added to
        // the history.
        if (GameObject.Find("Debug Scroll View") == null)
            return;
            
		viewText = viewText + "\n" + text;
		scrollView.text = viewText;

		// Canvases are rebuilt before the scroll position is set, so the new text's height is
		// counted, and again afterwards; a position of 0 is the bottom.
		Canvas.ForceUpdateCanvases();
		GameObject go = GameObject.Find("Debug Scroll View");
		go.GetComponent<ScrollRect>().verticalNormalizedPosition = 0;
		Canvas.ForceUpdateCanvases();
	}

	public void DebugDisplayTest(float val)
	{
		DebugDisplayTest(val.ToString());
	}

	public void DebugDisplayTest(int val)
	{
		DebugDisplayTest(val.ToString());
	}
	

	public void DebugDisplayTest(Vector2 val)
	{
		DebugDisplayTest(val.ToString());
	}

	public void DebugDisplayTest(Vector3 val)
	{
		DebugDisplayTest(val.ToString());
	}

	/// <summary>
	/// Clears both the stored history and the visible text.
	/// </summary>
	public void DebugDisplayClear()
	{
		viewText = string.Empty;
		scrollView.text = string.Empty;
	}
}
