/*
 * An attract-mode state that shows a sprite from the Resources folder Attract for the number of
 * seconds set in the current AttractMode. OnEnter shows the image, loads the sprite named by
 * ResourceFileName and sets a deadline. OnUpdate completes once Time.time reaches the deadline,
 * and OnExit hides the image again.
 */
using UnityEngine;
using UnityEngine.UI;

public class AttractStateStaticScreen : FSMState<AttractManager>
{
    #region Public Methods
    public AttractStateStaticScreen()
    {
        // Grab references to the canvas objects
        GameObject attractModeCanvas = GameObject.Find("AttractModeCanvas");
        // GetComponentInChildren returns the first match found on the canvas or its children.
        staticImage = attractModeCanvas.GetComponentInChildren<Image>();
        sprite = attractModeCanvas.GetComponentInChildren<UISprite>();
    }

    public override void OnEnter(AttractManager attractManager)
    {
        staticImage.gameObject.SetActive(true);

        // Set sprite and playback time
        AttractMode attractMode = attractManager.GetCurrentMode();

        string path = string.Format("Attract/{0}", attractMode.ResourceFileName);
        Sprite spriteImage = (Sprite)Resources.Load(path, typeof(Sprite));
        sprite.SetImage(spriteImage);

        // With TimeInSeconds 0 the deadline equals the entry time, and the >= test completes on
        // the first update.
        timer = Time.time + attractMode.TimeInSeconds;
    }

    public override void OnExit(AttractManager attractManager)
    {
        staticImage.gameObject.SetActive(false);
    }

    public override void OnUpdate(AttractManager attractManager)
    {
        // Wait until the display time is over
        if (Time.time >= timer)
        {
            attractManager.ModeComplete();
        }
    }

    public override string GetStateName()
    {
        return "AttractStateStaticScreen";
    }
    #endregion

    #region Private Fields
    private UISprite sprite;
    private float timer;
    private Image staticImage;
    #endregion
}
