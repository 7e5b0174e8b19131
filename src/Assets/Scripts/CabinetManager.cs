/*
 * Drives the cabinet lamps through the IO board. Two pin lights and seven panel arrow lights are
 * wrapped in CabinetLight objects that Update advances every frame, so flashes and on/off changes
 * play out over time. The object survives scene loads and switches lamps according to the build
 * index of each new scene. Public methods flash or switch groups of lights, or drive a single
 * output directly.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.SceneManagement;

public class CabinetManager : MonoBehaviour
{
    private List<CabinetLight> pinLights;
    private List<CabinetLight> arrowLights;

    uint[] pinLightIDs = {(uint)IOBoardDevice.IO_Outputs.OUTPUT_CABINET_PIN1, (uint)IOBoardDevice.IO_Outputs.OUTPUT_CABINET_PIN2};
    /// <summary>
    /// Arrow outputs ordered from the outermost left arrow to the outermost right.
    /// </summary>
    uint[] arrowLightIDs = {
        (uint)IOBoardDevice.IO_Outputs.OUTPUT_PANEL_ARROW_LEFT3, (uint)IOBoardDevice.IO_Outputs.OUTPUT_PANEL_ARROW_LEFT2,
        (uint)IOBoardDevice.IO_Outputs.OUTPUT_PANEL_ARROW_LEFT1, (uint)IOBoardDevice.IO_Outputs.OUTPUT_PANEL_ARROW_CENTER,
        (uint)IOBoardDevice.IO_Outputs.OUTPUT_PANEL_ARROW_RIGHT1, (uint)IOBoardDevice.IO_Outputs.OUTPUT_PANEL_ARROW_RIGHT2,
        (uint)IOBoardDevice.IO_Outputs.OUTPUT_PANEL_ARROW_RIGHT3};

    void Start ()
    {
        pinLights = new List<CabinetLight>();
        foreach (uint val in pinLightIDs)
        {
            CabinetLight cl = new CabinetLight(val, true);
            pinLights.Add(cl);
        }

        arrowLights = new List<CabinetLight>();
        foreach (uint val in arrowLightIDs)
        {
            CabinetLight cl = new CabinetLight(val, true);
            arrowLights.Add(cl);
        }

        // Subscribed once; because the object is kept across loads, this handler runs for every
        // later scene.
        SceneManager.sceneLoaded += OnSceneLoaded;
        DontDestroyOnLoad(this);
    }

    void Update ()
    {
        foreach (CabinetLight cl in pinLights)
        {
            cl.Update();
        }

        foreach (CabinetLight cl in arrowLights)
        {
            cl.Update();
        }
    }

    void OnSceneLoaded(Scene scene, LoadSceneMode loadSceneMode)
    {
        switch (scene.buildIndex)
        {
        case 0:
            break;
        // Scene 1 turns every arrow on and sets both pin outputs directly, without going through
        // the pin CabinetLight objects.
        case 1:
            ArrowLightsAllOn();

            CabinetLightOutput(IOBoardDevice.IO_Outputs.OUTPUT_CABINET_PIN1, true);
            CabinetLightOutput(IOBoardDevice.IO_Outputs.OUTPUT_CABINET_PIN2, true);

            break;
        case 2:
            break;
        case 3:
            {
                // Scene 3 switches the arrows off, except during an attract game.
                if (Settings.Instance.IsAttractGame() == false)
                {
                    ArrowLightsAllOff();
                }
            }
            break;
        case 4:
            break;
        default:
            break;
        }
    }

    public void FlashAllLights(int numberOfFlashes)
    {
        foreach (CabinetLight cl in pinLights)
        {
            // Every light flashes with the same fixed 0.15f timing argument.
            cl.Flash(numberOfFlashes, 0.15f);
        }
        foreach (CabinetLight cl in arrowLights)
        {
            cl.Flash(numberOfFlashes, 0.15f);
        }
    }

    public void FlashPinLights(int numberOfFlashes)
    {
        foreach (CabinetLight cl in pinLights)
        {
            cl.Flash(numberOfFlashes, 0.15f);
        }
    }

    public void CabinetLightOutput( IOBoardDevice.IO_Outputs output, bool activate )
    {
        // Only board 0 is addressed.
        VeltaVoIO.Output(0, (uint)output, activate);        
    }

    public void ArrowLightsAllOn()
    {
        foreach (CabinetLight cl in arrowLights)
        {
            cl.On();
        }
    }

    public void ArrowLightsAllOff()
    {
        foreach (CabinetLight cl in arrowLights)
        {
            cl.Off();
        }
    }
}
