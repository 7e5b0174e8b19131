using UnityEngine;

public class AttractStateMovie : FSMState<AttractManager>
{
    #region Public Methods
    public AttractStateMovie()
        : base()
    {
        // Grab references to the canvas objects
        GameObject attractModeCanvas = GameObject.Find("AttractModeCanvas");
        // GetComponentInChildren skips inactive objects by default, so the MoviePlayer must be on
        // an active object when this state is constructed. MovieImage can start hidden because
        // Transform.Find also sees inactive children.
        moviePlayer = attractModeCanvas.GetComponentInChildren<MoviePlayer>();
        movieImage = attractModeCanvas.transform.Find("MovieImage").gameObject;
        movieImage.SetActive(false);
    }

    public override void OnEnter(AttractManager attractManager)
    {
        movieImage.SetActive(true);

        // Find the movie
        AttractMode attractMode = attractManager.GetCurrentMode();
        MovieTexture movie = null;

        // Load a random video if none was specified in the AttractMode object
        if (attractMode.ResourceFileName == string.Empty || attractMode.ResourceFileName == null)
        {
            // Load a random animation
            ClipManager clipManager = GameObject.Find("ClipManager").GetComponent<ClipManager>();
            movie = clipManager.GetNextAttractClip();
        }
        // Load and play the movie file
        else
        {
            // Resource path is relative to Resources
            string path = string.Format("Video/Attract/{0}", attractMode.ResourceFileName);
            movie = (MovieTexture)Resources.Load(path, typeof(MovieTexture));
        }

        // Verify if the movie is found
        if (movie != null)
        {
            moviePlayer.SetMovie(movie, true, 1080);
            moviePlayer.Play();
        }

        // Clear mode completed flag
        readyToExit = false;
    }

    public override void OnExit(AttractManager attractManager)
    {
        movieImage.SetActive(false);
    }

    public override void OnUpdate(AttractManager attractManager)
    {
        // This check comes before the IsPlaying check, so ModeComplete runs one update after the
        // movie is stopped, not in the same update.
        if (readyToExit == true)
        {
            // All done
            attractManager.ModeComplete();
        }

        // Loop until the movie is done
        if (!moviePlayer.IsPlaying())
        {
            moviePlayer.Stop();

            // Next update will switch to next state
            readyToExit = true;
        }
    }

    public override void Abort()
    {
        // Pauses instead of stopping.
        moviePlayer.Pause();
    }

    public override string GetStateName()
    {
        return "AttractStateMovie";
    }
    #endregion

    #region Private Fields
    private MoviePlayer moviePlayer;
    private GameObject movieImage;
    private bool readyToExit;
    #endregion
}
