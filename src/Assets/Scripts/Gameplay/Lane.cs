using System;
using System.Linq;
using System.Collections.Generic;
using UnityEngine;

public class Lane : MonoBehaviour
{
    // Constants
    private const int laneLengthInches = 720;						// 60 feet
    private const int laneWidthInches = 48;   						// 4 feet
    private const float unityLaneStartZ = -7.55f;   				// Top of approach: Odd, I know. Normally this would end at 0
    private const float unityLaneEndZ = 10.8f;
    private const float unityLanePixelLength = (unityLaneEndZ - unityLaneStartZ); // length of unity lane in square units
    private const float unityLaneStartX = -0.53f; 					// Odd, I know. normally this would end at 0
    private const float unityLaneEndX = 0.53f;
    private const float unityLanePixelWidth = (unityLaneEndX - unityLaneStartX);  // width of unity lane in square units                    
    private const float unityToInchConversionRatio = (laneLengthInches / unityLanePixelLength); // 39.237 inches per unity unit
    private const float unityToInchConversionRatioX = (laneWidthInches / unityLanePixelWidth); // 45.283 inches per unity unit
    private const float minOilValue = 0.05f;        // Minimum value of oil

    public Texture2D oilPatternTexture;
    private GameObject pinSweeper;
    private GameObject pinSetter;
    private bool isSweeperDown;
    private List<Pin> pins;
    private AudioClip pinSweeperAudio;
    private AudioClip pinSetterAudio;
    private VirtualIOController virtualController;

    // Bowler positions
    private Dictionary<BowlerData.Character, Vector3> charSeatPositions = new Dictionary<BowlerData.Character, Vector3> 
    {
        { BowlerData.Character.STEWIE, new Vector3(2.587f, 0.272f, -12.297f) },
        { BowlerData.Character.MEG, new Vector3(2.3f, 0.0f, -13.1f) },
        { BowlerData.Character.CLEVELAND, new Vector3(1.591f, -0.2f, -13.42f) },
        { BowlerData.Character.CHRIS, new Vector3(0.23f, 0.0f, -13.47f) },
        { BowlerData.Character.LOIS, new Vector3(-0.28f, 0.0f, -12.886f) },
        { BowlerData.Character.BRIAN, new Vector3(-0.6f, 0.25f, -12.338f) },
        { BowlerData.Character.PETER, new Vector3(0.892f, -0.063f, -12.45f) },
        { BowlerData.Character.QUAGMIRE, new Vector3(1.034f, 0.0f, -14.722f) }
    };

    private Dictionary<BowlerData.Character, float> charSeatRotations = new Dictionary<BowlerData.Character, float>
    {
        { BowlerData.Character.STEWIE, -26.95f },
        { BowlerData.Character.MEG, -50.5f },
        { BowlerData.Character.CLEVELAND, 0.0f },
        { BowlerData.Character.CHRIS, 0.0f },
        { BowlerData.Character.LOIS, 41.0f },
        { BowlerData.Character.BRIAN, 27.8f },
        { BowlerData.Character.PETER, 0.0f },
        { BowlerData.Character.QUAGMIRE, 0.0f }
    };

    // Where bowlers should stand to cheer when they're waiting for their returning ball
    private List<Vector3> standingCheerPositions = new List<Vector3>
    {
        new Vector3(-0.081f, 0.231f, -16.04f),
        new Vector3(1.022f, 0.231f, -15.92f),     
        new Vector3(-0.059f, 0.0f, -12.61f),
        new Vector3(-0.578f, 0.272f, -12.31f),
        new Vector3(1.83f, 0.0f, -14.09f),
        new Vector3(1.83f, 0.0f, -12.61f),
        new Vector3(-0.234f, 0.231f, -14.09f),
        new Vector3(0.7f, 0.0f, -13.26f)
    };

    // Oil patterns
    float[,] oilPatternFromTexture = new float[laneLengthInches,laneWidthInches];
    float[] oilValuesPerInch = new float[laneLengthInches];

    // Initialization
    void Start () 
    {
        // Built before anything can call GetOil.
        CreateSmoothOilPattern();

        // Setup pin sweeper and pin setter
        pinSweeper = GameObject.Find("Alley_Sweeper");
        pinSetter = GameObject.Find("Alley_PinSetter");
        isSweeperDown = false;

        // Setup pins
        pins = new List<Pin>();
        GameObject pinRack = GameObject.Find("PinRack");
        // Expects children Pin01 to Pin10 under PinRack: "D2" turns p = 0 into "Pin01". A list
        // index is the pin number minus one, which is what redPinIdx refers to.
        for (int p = 0; p < 10; p++)
        {
            string pinName = "Pin" + (p + 1).ToString("D2");
            Pin pin = pinRack.transform.Find(pinName).GetComponent<Pin>();
            pins.Add(pin);
        }

        //Sound effects
        pinSweeperAudio = Resources.Load("Audio/FX/FGB_PinSweeper") as AudioClip;
        pinSetterAudio = Resources.Load("Audio/FX/FGB_PinSetter") as AudioClip;

        // Get input manager
        InputManager inputMgrScript = (InputManager)GameObject.Find("InputManager").GetComponent("InputManager");
        virtualController = inputMgrScript.GetController();
    }

    void Update()
    {
        if (Settings.Instance.DebugBuild && virtualController != null && virtualController.IsActionSet(VirtualIOController.GameActions.PINS_DOWN))
        {
            foreach(Pin pin in pins)
            {
                pin.ForceKnockDown();
            }
        }
    }

    public void StartGame()
    {
    }

    /// <summary>
    /// Invoke calls by method name, so renaming this method or PinSetterDown breaks the delayed
    /// calls with no compile error.
    /// </summary>
    private void DelayedSweeperUp()
    {
        PinSweeperUp();
    }
    // Raise both the sweeper and pin setter after a tiny delay
    public void RaiseSweeperAndSetter()
    {
        // raise pinsetter immediately
        PinSetterUp();
        // delay raising the sweeper
        Invoke("DelayedSweeperUp",0.5f);
    }

    // lower both pin sweeper and pin setter 
    public void LowerSweeperAndSetter()
    {
        // lower sweeper immediately
        PinSweeperDown();
        // lower pin setter after delay
        Invoke("PinSetterDown", 0.5f);
    }

    // Raise the pin sweeper
    public void PinSweeperUp()
    {
        Animation anim = pinSweeper.GetComponent<Animation>();
        if (anim != null)
        {
            anim.Play("SweeperUp");
            // The flag changes only when the Animation exists, and it is set when the animation
            // starts, not when it finishes.
            isSweeperDown = false;
        }
    }

    // Lower the pin sweeper
    public void PinSweeperDown()
    {
        Animation anim = pinSweeper.GetComponent<Animation>();
        if (anim != null)
        {
            anim.Play("SweeperDown");
            isSweeperDown = true;
        }

        // Sweeper and setter share this one AudioSource. When lowering, the setter sound replaces
        // the sweeper sound 0.5 s in.
        AudioSource anim_audio = gameObject.GetComponent<AudioSource>();
        if (anim_audio != null)
        {
            anim_audio.clip = pinSweeperAudio;
            anim_audio.Play();
        }
    }

    public bool IsSweeperDown()
    {
        return isSweeperDown;
    }

    // Raise the pin setter
    public void PinSetterUp()
    {
        Animation anim = pinSetter.GetComponent<Animation>();
        if (anim != null)
        {
            anim.Play("PinSetterUp");
        }
    }

    // Lower the pin setter
    public void PinSetterDown()
    {
        Animation anim = pinSetter.GetComponent<Animation>();
        if (anim != null)
        {
            anim.Play("PinSetterDown");
        }

        AudioSource anim_audio = gameObject.GetComponent<AudioSource>();
        if (anim_audio != null)
        {
            anim_audio.clip = pinSetterAudio;
            anim_audio.Play();
        }
    }

    // Remove all down pins from play
    public void RemoveDownPins()
    {
        foreach (Pin pin in pins)
        {
            // Only pins that are both in play and down are removed.
            if (pin.InPlay && pin.IsDown())
            {
                pin.RemoveFromPlay();
            }
        }
    }

    // Set up again the pins that are not down
    public void SetPinsDown(int redPinIdx = -1)
    {
        for (int p = 0; p < pins.Count; p++)
        {
            // Setup is applied only to pins that are not down; down pins are left as they are. The
            // default of -1 matches no index, so no pin is red.
            if (!pins[p].IsDown())
            {
                bool isRedPin = (redPinIdx == p) ? true : false;
                pins[p].Setup(isRedPin);
            }
        }
    }

    // Returns the number of pins that are down and in play
    public int GetNumPinsDown()
    {
        int numDown = 0;
        foreach (Pin pin in pins)
        {
            if (pin.InPlay && pin.IsDown())
            {
                ++numDown;
            }
        }

        return numDown;
    }

    // Gets the pins
    public List<Pin> GetPins()
    {
        return pins;
    }

    // Build array of pin data for current status of pins. On = standing, off = down or out of play
    public List<int> GetPinStatus()
    {
        List<int> pinStatus = new List<int>();

        // Fills the list first so the next loop can assign by index; the result always has one
        // entry per pin.
        for (int i = 0; i < pins.Count; i++)
        {
            pinStatus.Add(0); 
        }

        for (int i = 0; i < pins.Count; i++)
        {
            if (pins[i].IsDown() || !pins[i].InPlay)
            {
                pinStatus[i] = 0;
            }
            else
            {
                pinStatus[i] = 1;
            }
           
        }

        return pinStatus;
    }

    // Get number of pins still in play
    public int GetNumPinsStanding()
    {
        int numStanding = 0;
        foreach (Pin pin in pins)
        {
            // Counts every pin still in play, whether or not it is currently down.
            if (pin.InPlay)
            {
                ++numStanding;
            }
        }

        return numStanding;
    }

    // Resets the position, rotation and other vars of the pins to those of the start of the game
    public void ResetPins(int redPinIdx = -1)
    {
        // Guarded so this can be called before Start has built the list.
        if (pins != null)
        {
            for (int p = 0; p < pins.Count; p++)
            {
                if (pins[p] != null)
                {
                    bool isRedPin = (redPinIdx == p) ? true : false;
                    pins[p].Setup(isRedPin);
                }
            }
        }
    }

	// Returns the position where this character should sit
	public Vector3 GetSitPosition(BowlerData.Character character)
	{
        Vector3 seatPosition = Vector3.zero;
        // An unlisted character leaves the default, giving Vector3.zero here and 0 in
        // GetSitRotation.
        charSeatPositions.TryGetValue(character, out seatPosition);

        return seatPosition;
	}

    // Returns the rotation for where this character should sit
    public float GetSitRotation(BowlerData.Character character)
    {
        float seatRotation = 0.0f;
        charSeatRotations.TryGetValue(character, out seatRotation);

        return seatRotation;
    }

    // Returns the position where a bowler should stand while cheering  
    public Vector3 GetStandingCheerPosition(int idx)
    {
        // Valid indexes are 0 to 7. The log does not stop the lookup, so a bad index still throws.
        if (idx >= standingCheerPositions.Count)
        {
            Debug.Log("Error: Invalid index for standing cheer position");
        }
        return standingCheerPositions[idx];
    }

    // Draws the oil pattern as a heat map in the scene
    void DrawOilHeatMapGizmos()
    {
        for(int h = 0; h < laneLengthInches; h++)
        {
            for(int w = 0; w < laneWidthInches; w++)
            {
                // More oil draws darker: oil 1 is black, oil 0 is white.
                Color oilHeatMap = new Color(1.0f-oilPatternFromTexture[h,w], 1.0f-oilPatternFromTexture[h,w], 1-oilPatternFromTexture[h,w]);
                Gizmos.color = oilHeatMap;
                // Inches to Unity units: inch 360 along the lane is z = -7.55 + 360 / 39.237 ≈
                // 1.625.
                float centerX = unityLaneStartX + w / unityToInchConversionRatioX;
                float centerZ = unityLaneStartZ + h / unityToInchConversionRatio;
                Vector3 from = new Vector3(centerX,0, centerZ);
                Vector3 to = new Vector3(centerX + (unityLanePixelWidth/ laneWidthInches), 0, centerZ);
                Gizmos.DrawLine(from, to);
            }
        }
    }

    // Clear the oil values taken from the texture
    void ClearOilFromTexture()
    {
        for (int h = 0; h < laneLengthInches; h++)
        {
            for (int w = 0; w < laneWidthInches; w++)
            {
                oilPatternFromTexture[h, w] = 0.0f;
            }
        }
    }

    void CreateOilPatternFromTexture()
    {
        ClearOilFromTexture();
        for (int h = 0; h < laneLengthInches; h++)
        {
            for (int w = 0; w < laneWidthInches; w++)
            {
                // One pixel per square inch, with x across the lane and y along it. The texture
                // must be readable for GetPixel to work.
                Color colorValue = oilPatternTexture.GetPixel(w,h);
                // Darker pixels mean more oil: black gives 1, white gives 0.
                float grey = 1 - ((colorValue.r + colorValue.g + colorValue.b) / 3.0f);
                oilPatternFromTexture[h, w] = grey;
            }
        }
    }

    // Clear oil values per inch 
    void ClearLaneOil()
    {
        for (int h = 0; h < laneLengthInches; h++)
        {
            oilValuesPerInch[h] = 0.0f;
        }
    }

    // Returns oil value at a given (float) position.
    public float GetOil( float ballX, float ballZ)
    {
        float retVal = minOilValue;
        // Only z is used; ballX has no effect. ballZ = 0 gives (0 + 7.55) × 39.237 ≈ 296.2, so
        // index 296. The cast truncates toward zero, so z just before the start still maps to 0.
        // Past either end the result is minOilValue.
        int indexZ = (int)((ballZ - unityLaneStartZ)* unityToInchConversionRatio);
        if( indexZ >= 0 && indexZ < laneLengthInches){
            retVal = oilValuesPerInch[indexZ];
        }
        return retVal;
    }

    void CreateSmoothOilPattern() {
        // Distances in feet are turned into inches: 18 ft = 216, 40 ft = 480, 43 ft = 516.
        float oilStart = 18.0f;
        float oilPeakStart = oilStart * 12.0f;
        float peakOilAmount = 1.0f;
        float oilHalfFinish = 40.0f;
        float oilPeakEnd = oilHalfFinish * 12.0f;
        float peakReduction = 0.72f;
        float oilLaneEnd = oilHalfFinish + 3.0f;
        float oilFinish = oilLaneEnd * 12.0f;

        float finalOilAmount = minOilValue;
        float nonOilAmount = minOilValue;
        float preOilAmount = 1.0f;
        float backendStart = 730.0f; // 730 from end of board

        ClearLaneOil();
        for (int h = 0; h < laneLengthInches; h++)
        {
            if (h >= backendStart) {
                oilValuesPerInch[h] = nonOilAmount;
            } 
            else if (h <= oilPeakStart) {
                oilValuesPerInch[h] = preOilAmount;
            }
            else if (h <= oilPeakEnd) {
                // Between 216 and 480 inches oil falls linearly from 1.0 to 0.72. At h = 348, t =
                // 0.5 gives 0.86.
                float t = ((h - oilPeakStart) / (oilPeakEnd - oilPeakStart));
                oilValuesPerInch[h] = Mathf.Lerp(peakOilAmount, peakReduction, t);
            }
            else if (h <= oilFinish) {
                // Between 480 and 516 inches it falls from 0.72 to minOilValue. At h = 498, t =
                // 0.5 gives 0.385. Beyond 516 it stays at minOilValue.
                float t = ((h - oilPeakEnd) / (oilFinish - oilPeakEnd));
                oilValuesPerInch[h] = Mathf.Lerp(peakReduction, finalOilAmount, t);
            } else {
                oilValuesPerInch[h] = nonOilAmount;
            }
        }
    }
}
