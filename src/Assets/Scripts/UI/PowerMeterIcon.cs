/*
 * Shows a power level as a horizontally filled Image that animates up to a target set by
 * SetFillValue, using the same fill rate as PowerMeter but with no slide animation. Reset snaps it
 * back to empty.
 */
using UnityEngine;
using UnityEngine.UI;

public class PowerMeterIcon : MonoBehaviour
{
    private const float meterFillTime = 0.15f;
    private Image fillImage;
    private bool isMeterFilling;
    private float fillPct;

    // Use this for initialization
    void Start()
    {
        // Load state for power meter icon
        GameObject fill = transform.Find("PowerMeterIntensity").gameObject;
        fillImage = fill.GetComponent<Image>();
        fillImage.type = Image.Type.Filled;
        fillImage.fillMethod = Image.FillMethod.Horizontal;
        fillImage.fillOrigin = (int)Image.OriginHorizontal.Left;

        fillImage.fillAmount = 0.0f;

        fillPct = 0.0f;
        isMeterFilling = false;
    }

    // Update is called once per frame
    void Update()
    {
        if (isMeterFilling)
        {
            // The fill rises about 1/0.15 per second and stops once it reaches or passes fillPct.
            fillImage.fillAmount += (1.0f / meterFillTime) * Time.deltaTime;

            if (fillImage.fillAmount >= fillPct)
            {
                isMeterFilling = false;
            }
        }
    }

    /// <summary>
    /// fillPercent is a fill fraction where 1 is full. The bar fills upward from its current amount
    /// and does not shrink toward a lower target.
    /// </summary>
    public void SetFillValue(float fillPercent)
    {
        fillPct = fillPercent;
        isMeterFilling = true;
    }

    public void Reset()
    {
        fillImage.fillAmount = 0.0f;
        fillPct = 0.0f;
        isMeterFilling = false;
    }
}
