/*
 * Controls the card dispenser through IO board 0. Status checks read single bits of the board's
 * input word, while Reset and Dispense pulse outputs from coroutines so the pulses span frames. In
 * home mode Reset and Dispense do nothing, IsReady reports false, and IsEnabled is false.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class CardSpitterManager : MonoBehaviour
{
    void Start ()
    {
        DontDestroyOnLoad(this);
    }

    public bool IsReady()
    {
        bool ret = false;
        if (HardwareSettings.IsHomeMode() == false)
        {
            uint state = VeltaVoIO.InputState(0);
            // Each status is one bit of the input word; a set bit makes the masked value nonzero.
            if ((state & (uint)IOBoardDevice.IO_Inputs.SW_CARD_DISP_READY) > 0)
            {
                ret = true;
            }
        } 
        return ret;
    }

    public bool IsEmpty()
    {
        bool ret = false;
        uint state = VeltaVoIO.InputState(0);
        if ((state & (uint)IOBoardDevice.IO_Inputs.SW_CARD_DISP_EMPTY) > 0)
        {
            ret = true;
        } 
        return ret;
    }

    public bool IsJammed()
    {
        bool ret = false;
        uint state = VeltaVoIO.InputState(0);
        if ((state & (uint)IOBoardDevice.IO_Inputs.SW_CARD_DISP_JAMMED) > 0)
        {
            ret = true;
        } 
        return ret;
    }

    public void Reset()
    {
        if (HardwareSettings.IsHomeMode() == false)
        {
            StartCoroutine(ResetCardSpitter());
        }
    }

    public void Dispense()
    {
        if (HardwareSettings.IsHomeMode() == false)
        {
            StartCoroutine(SpitCard());
        }
    }

    /// <summary>
    /// Drops the vend line, waits 0.25 s, then holds reset high for 0.25 s, so the reset pulse
    /// comes after vend has been released.
    /// </summary>
    private IEnumerator<WaitForSeconds> ResetCardSpitter()
    {
        VeltaVoIO.Output(0, (uint)IOBoardDevice.IO_Outputs.OUTPUT_CARD_DISP_VEND, false);        
        yield return new WaitForSeconds(0.25f);
        VeltaVoIO.Output(0, (uint)IOBoardDevice.IO_Outputs.OUTPUT_CARD_DISP_RESET, true);        
        yield return new WaitForSeconds(0.25f);
        VeltaVoIO.Output(0, (uint)IOBoardDevice.IO_Outputs.OUTPUT_CARD_DISP_RESET, false);        
    }

    /// <summary>
    /// A single 0.25 s vend pulse; Dispense returns at once, before the line goes low again.
    /// </summary>
    private IEnumerator<WaitForSeconds> SpitCard()
    {
        VeltaVoIO.Output(0, (uint)IOBoardDevice.IO_Outputs.OUTPUT_CARD_DISP_VEND, true);
        yield return new WaitForSeconds(0.25f);
        VeltaVoIO.Output(0, (uint)IOBoardDevice.IO_Outputs.OUTPUT_CARD_DISP_VEND, false);        
    }

    public bool IsEnabled()
    {
        // Requires both a non-home cabinet and the cardSpitterEnabled adjustable set to 1.
        return HardwareSettings.IsHomeMode() == false && Adjustables.cardSpitterEnabled == 1;
    }
}
