/*
 * Shows a blinking printer warning. Activate picks the empty or low sprite and hands it to the
 * UIBlinkingImage as its "on" sprite. DeActivate stops the blink.
 */
using UnityEngine;
using UnityEngine.UI;

public class PrinterStatus : MonoBehaviour
{
    public Sprite printerEmpty;
    public Sprite printerLow;

    private UIBlinkingImage blinkCtrl;

    // Use this for initialization
    void Awake()
    {
        blinkCtrl = GetComponent<UIBlinkingImage>();
    }

    /// <summary>
    /// Only PAPER_EMPTY and PAPER_LOW react; any other status leaves the icon as it is.
    /// </summary>
    public void Activate(PrinterManager.Status status)
    {
        if (status == PrinterManager.Status.PAPER_EMPTY)
        {
            GetComponent<Image>().sprite = printerEmpty;
            blinkCtrl.spriteOn = printerEmpty;
            blinkCtrl.BlinkOn();
        }
        else if (status == PrinterManager.Status.PAPER_LOW)
        {
            GetComponent<Image>().sprite = printerLow;
            blinkCtrl.spriteOn = printerLow;
            blinkCtrl.BlinkOn();
        }
    }

    public void DeActivate()
    {
        blinkCtrl.BlinkOff();
    }
}
