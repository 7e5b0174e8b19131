using UnityEngine;
using UnityEngine.UI;

public class PowerMeterIcon : MonoBehaviour
{
    private const float meterFillTime = 0.15f;
    private Image background;
    private bool isMeterFilling;
    private float fillPct;

    // Use this for initialization
    void Start()
    {
        // Load state for power meter icon
        GameObject fill = transform.Find("PowerMeterIntensity").gameObject;
        background = fill.GetComponent<Image>();
        background.type = Image.Type.Filled;
        background.fillMethod = Image.FillMethod.Horizontal;
        background.fillOrigin = (int)Image.OriginHorizontal.Left;

        background.fillAmount = 0.0f;

        fillPct = 0.0f;
        isMeterFilling = false;
    }

    // Update is called once per frame
    void Update()
    {
        if (isMeterFilling)
        {
            background.fillAmount += (1.0f / meterFillTime) * Time.deltaTime;

            if (background.fillAmount >= fillPct)
            {
                isMeterFilling = false;
            }
        }
    }

    public void SetFillValue(float fillPercent)
    {
        fillPct = fillPercent;
        isMeterFilling = true;
    }

    public void Reset()
    {
        background.fillAmount = 0.0f;
        fillPct = 0.0f;
        isMeterFilling = false;
    }
}
