/*
 * Drives one output on IO board 0 as a lamp and runs timed flash sequences, which advance only
 * when the owner calls Update each frame. Each on-to-off change counts as one flash, and reaching
 * the count ends the sequence with the lamp left on.
 */
using UnityEngine;

public class CabinetLight
{
    uint ioOutput;

    bool isOn;
    bool isFlashing;

    float flashInterval;
    float flashTime;

    int numberOfFlashes;
    int flashCount;

    /// <summary>
    /// The constructor only records the starting state; nothing is written to the output until On
    /// or Off is called.
    /// </summary>
    public CabinetLight( uint output, bool defaultState = true )
    {
        ioOutput = output;
        isOn = defaultState;
        isFlashing = false;
        flashInterval = 0.0f;
    }

    public void Update()
    {
        if ( isFlashing && Time.time > flashTime )
        {
            if ( isOn )
            {
                Off();

                flashCount++;

                // With Flash(2, 0.5f) the lamp goes off near +0.5s, back on at +1.0s, and off
                // again at +1.5s, which ends flashing with the lamp on. A count of 0 or less ends
                // after the first off.
                if ( flashCount >= numberOfFlashes )
                {
                    FlashOff();
                }
            }
            else
            {
                On();
            }
            
            flashTime = Time.time + flashInterval;
        }
    }

    public void Flash(int numberOfFlashes, float flashInterval)
    {
        isFlashing = true;
        this.flashInterval = flashInterval;
        this.numberOfFlashes = numberOfFlashes;
        flashCount = 0;
        flashTime = (Time.time + flashInterval);
        On();
    }

    public void FlashOff(bool turnOn = true)
    {
        isFlashing = false;
        if ( turnOn )
        {
            On();
        }
        else
        {
            Off();
        }
    }

    public void On()
    {
        VeltaVoIO.Output( 0, ioOutput, true );
        isOn = true;
    }

    public void Off()
    {
        VeltaVoIO.Output( 0, ioOutput, false );
        isOn = false;
    }
}
