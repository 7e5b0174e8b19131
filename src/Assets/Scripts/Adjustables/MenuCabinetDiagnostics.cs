/*
 * Runs a lamp test for the cabinet's pin and arrow lights. Awake builds the list and switches
 * every tested light off. Each Update switches them all off again and, when the select action is
 * set, turns on the one light matching the highlighted item. The light buttons share the empty
 * handler OnLightTests, so the lighting happens in Update by item position, not in per-button
 * methods.
 */
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;

public class MenuCabinetDiagnostics : AdjustablesMenu {

    public MenuCabinetDiagnostics() {}

    protected override void Awake() {
        base.Awake();

        menu = new List<AdjustablesItem>() {
            new ItemLabel("Cabinet Tests", "Title"),
            new ItemDivider(),
            new ItemButton("Toggle Left Pin Light", "ToggleLeftPinLightButton", "Changes the On/Off State of the left Pin Light on the front of the cabinet", "OnLightTests"),
            new ItemButton("Toggle Right Pin Light", "ToggleRightPinLightButton", "Changes the On/Off State of the right Pin Light on the front of the cabinet", "OnLightTests"),
            new ItemDivider(),

            new ItemButton("Toggle Arrow Left 3", "ToggleArrowLeft3Button", "Changes the On/Off state of the 3rd Left arrow light on the top panel", "OnLightTests"),
            new ItemButton("Toggle Arrow Left 2", "ToggleArrowLeft2Button", "Changes the On/Off state of the 2nd Left arrow light on the top panel", "OnLightTests"),
            new ItemButton("Toggle Arrow Left 1", "ToggleArrowLeft1Button", "Changes the On/Off state of the 1st Left arrow light on the top panel", "OnLightTests"),
            new ItemButton("Toggle Arrow Middle", "ToggleArrowLMiddleButton", "Changes the On/Off state of the Middle arrow light on the top panel", "OnLightTests"),
            new ItemButton("Toggle Arrow Right 1", "ToggleArrowRight1Button", "Changes the On/Off state of the 1st Right arrow light on the top panel", "OnLightTests"),
            new ItemButton("Toggle Arrow Right 2", "ToggleArrowRight2Button", "Changes the On/Off state of the 2nd Right arrow light on the top panel", "OnLightTests"),
            new ItemButton("Toggle Arrow Right 3", "ToggleArrowRight3Button", "Changes the On/Off state of the 3rd Right arrow light on the top panel", "OnLightTests"),
            new ItemDivider(),

            
            new ItemButton("Back", "BackButton", "Go Back to Previous Menu", "OnBack"),
        };

        AllLightsOff();
    }

    public override MethodInfo CreateMethod(string memberName) {
        return typeof(MenuCabinetDiagnostics).GetMethod(memberName);
    }

    /// <summary>
    /// Each Update starts with AllLightsOff, so a light switched on below stays lit only until the
    /// next Update, unless the select action is seen again then.
    /// </summary>
    protected override void Update() {
        base.Update();

        AllLightsOff();

        // Case values are positions in the menu list: 0 is the title, 1 a divider, 2 and 3 the
        // left and right pin lights, 5 to 11 the arrows from left 3 to right 3, 12 a divider and
        // 13 Back. Inserting or removing an item shifts these positions, so update the cases
        // together with the list. Back and the non-light rows fall to default.
        if (controller.IsActionSet(VirtualIOController.GameActions.SELECT_DOWN)) {

            int currItem = GetCurrentSelection();

            // Needs an object named AppManager carrying a CabinetManager, and it is looked up
            // again on each press.
            CabinetManager cabinetManager = GameObject.Find("AppManager").GetComponent<CabinetManager>();
            switch (currItem) {
            case 2:
                cabinetManager.CabinetLightOutput(IOBoardDevice.IO_Outputs.OUTPUT_CABINET_PIN1, true);
                break;

            case 3:
                cabinetManager.CabinetLightOutput(IOBoardDevice.IO_Outputs.OUTPUT_CABINET_PIN2, true);
                break;

                // item #4 is a divider

            case 5:
                cabinetManager.CabinetLightOutput(IOBoardDevice.IO_Outputs.OUTPUT_PANEL_ARROW_LEFT3, true);
                break;

            case 6:
                cabinetManager.CabinetLightOutput(IOBoardDevice.IO_Outputs.OUTPUT_PANEL_ARROW_LEFT2, true);
                break;

            case 7:
                cabinetManager.CabinetLightOutput(IOBoardDevice.IO_Outputs.OUTPUT_PANEL_ARROW_LEFT1, true);
                break;

            case 8:
                cabinetManager.CabinetLightOutput(IOBoardDevice.IO_Outputs.OUTPUT_PANEL_ARROW_CENTER, true);
                break;

            case 9:
                cabinetManager.CabinetLightOutput(IOBoardDevice.IO_Outputs.OUTPUT_PANEL_ARROW_RIGHT1, true);
                break;

            case 10:
                cabinetManager.CabinetLightOutput(IOBoardDevice.IO_Outputs.OUTPUT_PANEL_ARROW_RIGHT2, true);
                break;

            case 11:
                cabinetManager.CabinetLightOutput(IOBoardDevice.IO_Outputs.OUTPUT_PANEL_ARROW_RIGHT3, true);
                break;

            default:
                break;
            }

            // Clear runs after every select press, whether or not a light case matched.
            controller.Clear();
        }
    }

    /// <summary>
    /// The arrow lights go off through one ArrowLightsAllOff call, while the two pin lights are
    /// switched off one by one.
    /// </summary>
    private void AllLightsOff() {
        CabinetManager cm = GameObject.Find("AppManager").GetComponent<CabinetManager>();

        cm.ArrowLightsAllOff();

        cm.CabinetLightOutput(IOBoardDevice.IO_Outputs.OUTPUT_CABINET_PIN1, false);
        cm.CabinetLightOutput(IOBoardDevice.IO_Outputs.OUTPUT_CABINET_PIN2, false);
    }

    /// <summary>
    /// Left empty so the light buttons have a public method to resolve; Update does the lighting.
    /// </summary>
    public void OnLightTests() {
    }

    public void OnBack() {
        AdjustablesManager.instance.GoBack();
    }
}
