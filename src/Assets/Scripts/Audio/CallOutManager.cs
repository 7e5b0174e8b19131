using UnityEngine;

public class CallOutManager : MonoBehaviour
{
    public CallOutManager()
        : base()
    {
        
    }

    #region Unity Methods
    void Start()
    {
    }
    #endregion

    #region Public Methods
    public void PlayCallOut(BowlerData.Character caller, BowlerData.Character callee)
    {
        // Choose next sound
        int soundIndex = Random.Range(1, 4);

        // Construct path to load the clip name
        string path = string.Format("{0}{1:D2}", ClipCallOut, soundIndex);

        // Resources.Load must fetch location relative to the "Resources" folder
        AudioClip calloutClip = Resources.Load(path) as AudioClip;
        AudioSource source = GetComponent<AudioSource>();
        source.clip = calloutClip;

        // Playing sounds only depends on volume of AudioSource
        source.Play();
    }
    #endregion

    #region Private Fields
    private readonly string ClipCallOut = "Audio/Music/FGB_Spare";
    #endregion
}
