/*
 * Base class for instruction popups. Activate shows the object, fades it in with the legacy
 * "FadeIn" clip at 3.8 times speed, and plays an optional announcer clip. DeActivate starts
 * "FadeOut"; once it has finished, Update disables the object and restores full alpha. Subclasses
 * supply the Resources path of their voice-over by overriding GetAnnouncerVOString; the default
 * empty string means no audio.
 */
using System;
using UnityEngine;

public class Helper : UIObject
{
    private const Single fadeSpeed = 3.8f;
    protected Boolean isActive;
    private Animation anim;
    private Boolean isFadingOut;
    private AudioClip announcerVO;
    private AudioSource audioSource;

    public Helper()
    {

    }

    protected virtual void Awake()
    {
        isActive = false;
        anim = GetComponent<Animation>();

        // An AudioSource is prepared only when a subclass returns a path, and one is added if the
        // object has none.
        if (GetAnnouncerVOString() != String.Empty)
        {
            audioSource = GetComponent<AudioSource>();
            if (audioSource == null)
            {
                audioSource = gameObject.AddComponent<AudioSource>();
            }

            announcerVO = Resources.Load(GetAnnouncerVOString()) as AudioClip;
            audioSource.clip = announcerVO;
        }
        else
        {
            announcerVO = null;
        }
    }

    protected virtual void Update()
    {
        if (isFadingOut && !anim.IsPlaying("FadeOut"))
        {
            CanvasGroup cg = GetComponent<CanvasGroup>();
            // Alpha is reset to 1 before disabling, because Activate sets it to 0 for the next
            // fade-in.
            cg.alpha = 1.0f;
            gameObject.SetActive(false);
        }
    }

    public void Reset()
    {
        isActive = false;
    }

    public Boolean IsActive()
    {
        return isActive;
    }

    public virtual void Activate()
    {
        gameObject.SetActive(true);
        isFadingOut = false;
        CanvasGroup cg = GetComponent<CanvasGroup>();
        // Starting at alpha 0 keeps the popup invisible until FadeIn raises it.
        cg.alpha = 0.0f;

        if (anim == null)
        {
            // The Animation is fetched here in case Awake has not yet assigned it.
            anim = GetComponent<Animation>();
        }

        anim["FadeIn"].speed = fadeSpeed;
        anim.Play("FadeIn");

        if (announcerVO != null)
        {
            audioSource.Play();
        }

        isActive = true;
    }

    public virtual void DeActivate()
    {
        // While a fade-out is running, further DeActivate calls, including through SlideOff, do
        // nothing.
        if (isActive && !isFadingOut)
        {
            anim["FadeOut"].speed = fadeSpeed;
            anim.Play("FadeOut");
            isFadingOut = true;
            isActive = false;
        }
    }

    public override void ResetOffScreen()
    {
        // Hides the popup at once with no fade and clears both flags, so the next Activate starts
        // fresh.
        gameObject.SetActive(false);
        isActive = false;
        isFadingOut = false;
    }

    protected virtual String GetAnnouncerVOString()
    {
        return String.Empty;
    }

    public override void SlideOff()
    {
        DeActivate();
    }

    public override void SlideOn()
    {
    }

    public override void StartGame(Int32 numPlayers)
    {
    }
}
