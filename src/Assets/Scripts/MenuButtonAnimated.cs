/*
 * Animated menu item that plays a ButtonPopIn animation and a pop sound when highlighted, then
 * swaps to the highlighted sprite once that clip's length has passed. Unhighlighting shows the
 * ButtonPopOut pose. isHighlighted keeps repeated calls from replaying the animation or sound.
 * initialize marks the first state set after Awake, which runs without sound. Selecting plays a
 * click and raises MENU_SELECTION_MADE.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

[RequireComponent(typeof(AudioSource))]
public class MenuButtonAnimated : MenuSelectableItem
{
    bool isHighlighted;
    /// <summary>
    /// True until the first HighlightOff, which forces the pop-out pose even though nothing was
    /// highlighted; while it is true, HighlightOn plays no sound.
    /// </summary>
    bool initialize;

    // sprite references
    public Sprite unHighlighted;
    public Sprite highlighted;
    public Sprite disabled;

    AudioSource audioSource;
    AudioClip buttonHighlightedSfx;
    AudioClip buttonSelectedSfx;

    void Awake()
    {
        isHighlighted = false;
        isEnabled = true;
        initialize = true;

        // Get a reference to an audio source
        audioSource = GetComponent<AudioSource>();
        if (audioSource == null)
        {
            // Fallback in case the required AudioSource is absent when Awake runs.
            audioSource = gameObject.AddComponent<AudioSource>();
        }

        // Load the sounds
        buttonHighlightedSfx = (Resources.Load("Audio/FX/FGB_ButtonPop") as AudioClip);
        // Each button loads its own two clips from Resources by path.
        buttonSelectedSfx = (Resources.Load("Audio/FX/FGB_ClickHarder") as AudioClip);
    }

    override public void HighlightOff()
    {
        if (initialize || isHighlighted)
        {
            // Swap unhighlighted sprite in anyway to ensure we render it
            if (unHighlighted != null)
            {
                GetComponent<Image>().sprite = unHighlighted;
            }

            Animation anim = GetComponent<Animation>();

            // Don't want the animation to auto-play, so we send 0 speed for the highlighted animation
            AnimationState popOutState = anim["ButtonPopOut"];
            // Enabling the state at speed 0 with normalizedTime 1 makes Play show ButtonPopOut's
            // last frame and hold it instead of animating.
            popOutState.enabled = true;
            popOutState.speed = 0.0f;
            popOutState.normalizedTime = 1f;

            anim.Play("ButtonPopOut");

            initialize = false;
        }
        isHighlighted = false;
    }

    override public void HighlightOn()
    {
        if (!isHighlighted)
        {
            Animation anim = GetComponent<Animation>();
            anim.Play("ButtonPopIn");
         
            if (highlighted != null)
            {
                float anim_length = anim["ButtonPopIn"].length;
                // The sprite swap is deferred until ButtonPopIn has had time to finish; with no
                // highlighted sprite, the pop-in still plays but no swap follows.
                StartCoroutine(PopInAnimDone(anim_length));
            }

            // Don't play sound on startup
            if (!initialize)
            {
                audioSource.clip = buttonHighlightedSfx;
                audioSource.Play();
            }
        }
        isHighlighted = true;
    }

    IEnumerator PopInAnimDone(float waitTime)
    {
        yield return new WaitForSeconds(waitTime);

        // Checked again after the wait: if the highlight moved on or the item was disabled in the
        // meantime, the sprite is not overwritten.
        if (isHighlighted && isEnabled)
        {
            GetComponent<Image>().sprite = highlighted;
        }
    }

    override public void Selected()
    {
        audioSource.clip = buttonSelectedSfx;
        audioSource.Play();

        EventManager.TriggerEvent(EventManager.EventID.MENU_SELECTION_MADE);
    }

    override public void SetEnabled(bool isSelectable)
    {
        base.SetEnabled(isSelectable);
        var image = GetComponent<Image>();
        if (image != null)
        {
            image.sprite = isEnabled ? unHighlighted : disabled;
        }
    }
}
