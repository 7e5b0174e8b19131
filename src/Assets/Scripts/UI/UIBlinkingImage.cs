/*
 * Flips an Image between spriteOn and spriteOff at a set interval. The Image is disabled whenever
 * the sprite being shown is null, so a null spriteOff turns blinking into show and hide. Awake
 * starts it showing spriteOff, and blinking begins right away only if AutoBlink is set. BlinkOn,
 * BlinkOff, SetOn and SetOff switch the mode at runtime.
 */
using UnityEngine;

using UnityEngine.UI;

public class UIBlinkingImage : MonoBehaviour
{
    private const float defaultBlinkTimeInterval = 0.5f;

    public Sprite spriteOn;
    public Sprite spriteOff;
    public bool AutoBlink;
    /// <summary>
    /// Read once in Awake; later changes must go through SetBlinkInterval or BlinkOn(float).
    /// </summary>
    public float BlinkInterval = defaultBlinkTimeInterval;

    private Image image;
    private bool isBlinking;
    private float blinkTimeInterval;
    private float timer;
    private Sprite currentSprite;

    // Use this for initialization
    void Awake()
    {
        this.image = GetComponent<Image>();
        this.isBlinking = this.AutoBlink;
        this.timer = 0.0f;
        // timer starts at 0, so with AutoBlink the first switch happens on the first Update.
        this.blinkTimeInterval = this.BlinkInterval;
        this.currentSprite = this.spriteOff;

        this.SetCurrentSprite(this.currentSprite);  
    }
    
    // Update is called once per frame
    void Update()
    {
        if (this.isBlinking)
        {
            // Each switch schedules the next one a full interval later. For example, with a 0.5 s
            // interval the sprite changes about twice per second.
            if (Time.time > this.timer)
            {
                // Switch off the state
                this.currentSprite = this.currentSprite == this.spriteOn ? 
                    this.spriteOff : this.spriteOn;
               

                this.SetCurrentSprite(this.currentSprite);

                this.timer = Time.time + this.blinkTimeInterval;
            }
        }
    }

    public void SetBlinkInterval(float interval)
    {
        this.blinkTimeInterval = interval;
    }

    public void BlinkOn()
    {
        this.image.sprite = this.spriteOn;
        // spriteOn shows at once, and the first flip back comes one interval later.
        this.timer = Time.time + this.blinkTimeInterval;
        this.isBlinking = true;
    }

    public void BlinkOn(float interval)
    {
        this.blinkTimeInterval = interval;
        this.BlinkOn();
    }

    public void BlinkOff()
    {
        this.currentSprite = this.spriteOff;
        this.SetCurrentSprite(this.currentSprite);
        this.isBlinking = false;
    }

    /// <summary>
    /// SetOn and SetOff stop blinking and set the sprite directly. They leave currentSprite and the
    /// Image's enabled flag unchanged.
    /// </summary>
    public void SetOn()
    {
        if (this.image.sprite != this.spriteOn)
        {
            this.image.sprite = this.spriteOn;
        }
        this.isBlinking = false;
    }

    public void SetOff()
    {
        if (this.image.sprite != this.spriteOff)
        {
            this.image.sprite = this.spriteOff;
        }
        this.isBlinking = false;
    }

    /// <summary>
    /// Compares the sprite now displayed, so it can report "on" partway through a blink.
    /// </summary>
    public bool IsOn()
    {
        return this.image.sprite == this.spriteOn;
    }

    private void SetCurrentSprite(Sprite spriteToSet)
    {
        this.image.sprite = this.currentSprite;

        // Set the image to disabled incase of no sprite, so that we dont see blank image
        // This could just be changed to a blank sprite...
        if (this.currentSprite == null)
        {
            // Hides the Image rather than drawing it with no sprite.
            this.image.enabled = false;
        }
        else if (this.currentSprite != null)
        {
            this.image.enabled = true;
        }
    }
}
