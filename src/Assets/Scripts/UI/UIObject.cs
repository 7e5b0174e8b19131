/*
 * Base class for HUD pieces managed by UIManager. Each piece registers itself on Start and slides
 * on and off through its "SlideOn" and "SlideOff" Animation clips. Subclasses must implement
 * StartGame and may override the slide and per-throw hooks.
 */
using UnityEngine;

public abstract class UIObject : MonoBehaviour
{
    /// <summary>
    /// Registers with the UIManager on the GameManager object. Subclasses that override Start must
    /// call base.Start, or they get no HUD events.
    /// </summary>
    protected virtual void Start ()
    {
        UIManager uiMgr = GameObject.Find("GameManager").GetComponent<UIManager>();
        uiMgr.RegisterObject(this);
    }

    public bool IsAnimating()
    {
        bool isAnimating = false;
        Animation animation = GetComponent<Animation>();

        if (animation != null)
        {
            // An object without an Animation component counts as never animating.
            isAnimating = animation.isPlaying;
        }

        return isAnimating;
    }

    public abstract void StartGame(int numPlayers);

    public virtual void SlideOn()
    {
        Animation animation = GetComponent<Animation>();

        if (animation != null)
        {
            // Speed is set back to forward because ResetOffScreen leaves this clip playing in
            // reverse.
            animation["SlideOn"].speed = 1.0f;
            animation.Play("SlideOn");
        }
    }

    public virtual void SlideOff()
    {
        Animation animation = GetComponent<Animation>();

        if (animation != null)
        {
            animation.Play("SlideOff");
        }
    }

    public virtual void ResetOffScreen()
    {
        Animation animation = GetComponent<Animation>();

        if (animation != null)
        {
            // Running the clip backwards from time 0 holds it at its first pose, which parks the
            // object off screen.
            animation.Play("SlideOn"); // play it as normal, but just keep the object invisible
            animation["SlideOn"].speed = -1.0f;
            animation["SlideOn"].time = 0.0f;
        }
    }

    public virtual void PrepareForThrow(Bowling game)
    {
        // no implementation
    }
}
