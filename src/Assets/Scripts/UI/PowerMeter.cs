/*
 * Animates a horizontal fill bar to show the throw power announced by the THROW_VELOCITY_SET
 * event, and delays the HUD slide-off so the result stays visible. ThrowVelocitySet converts the
 * velocity into a 0..1 target, and Update grows the fill toward it. SlideOff only arms a timer,
 * and Update calls the base slide-off once it expires. PrepareForThrow and StartGame reset the
 * fill and cancel any pending slide-off.
 */
using System;
using UnityEngine;
using UnityEngine.UI;


public class PowerMeter : UIObject
{
    private const float slideOffTime = 1.3f;
    private const float meterFillTime = 0.15f;
    private Image fillImage;
    private bool isMeterFilling;
    private float fillPct;
    private float slideOffTimer;
    private bool isSlideOffTimerActive;


    // Use this for initialization
    protected override void Start()
    {
        base.Start();

        GameObject fill = transform.Find("PowerMeterIntensity").gameObject;
        fillImage = fill.GetComponent<Image>();
        fillImage.type = Image.Type.Filled;
        fillImage.fillMethod = Image.FillMethod.Horizontal;
        fillImage.fillOrigin = (int)Image.OriginHorizontal.Left;

        fillImage.fillAmount = 0.0f;

        fillPct = 0.0f;
        isSlideOffTimerActive = false;
        isMeterFilling = false;
    }

    // Update is called once per frame
    void Update()
    {
        if (isMeterFilling)
        {
            // The fill grows at 1/0.15 per second, so an empty-to-full sweep takes about 0.15 s.
            // It stops on the first frame it reaches or passes fillPct.
            fillImage.fillAmount += (1.0f / meterFillTime) * Time.deltaTime;

            if (fillImage.fillAmount >= fillPct)
            {
                isMeterFilling = false;
            }
        }

        if (isSlideOffTimerActive && Time.time >= slideOffTimer)
        {
            isSlideOffTimerActive = false;
            base.SlideOff();
        }
    }

    private void OnEnable()
    {
        EventManager.StartListening(EventManager.EventID.THROW_VELOCITY_SET, ThrowVelocitySet);
    }

    private void OnDisable()
    {
        EventManager.StopListening(EventManager.EventID.THROW_VELOCITY_SET, ThrowVelocitySet);
    }

    private void ThrowVelocitySet(int velocity)
    {
        // The velocity arrives scaled by 100 and is mapped linearly between Bowler.MinThrowVelZ
        // and MaxThrowVelZ. A value halfway between them gives fillPct 0.5.
        fillPct = ((velocity/100.0f) - Bowler.MinThrowVelZ) / (Bowler.MaxThrowVelZ - Bowler.MinThrowVelZ);
        isMeterFilling = true;
    }

    public override void SlideOff()
    {
        // Postpones the real slide-off by 1.3 s. Update performs it through base.SlideOff.
        slideOffTimer = Time.time + slideOffTime;
        isSlideOffTimerActive = true;
    }

    public override void PrepareForThrow(Bowling game)
    {
        // Snapping the fill back and clearing both flags also cancels a slide-off armed by the
        // previous throw.
        fillImage.fillAmount = 0.0f;

        fillPct = 0.0f;
        isSlideOffTimerActive = false;
        isMeterFilling = false;
    }

    public override void StartGame(int numPlayers)
    {
        fillImage.fillAmount = 0.0f;

        fillPct = 0.0f;
        isSlideOffTimerActive = false;
        isMeterFilling = false;
    }
}
