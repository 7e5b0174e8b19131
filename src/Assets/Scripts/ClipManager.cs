/*
 * Keeps lists of video clip resource paths for in-game and attract playback and returns
 * MovieTextures in order or at random. Random picks draw from a pool of indices that refills once
 * it is empty, so each clip plays once per cycle. Paths come from the clips found under the
 * General folder, plus the Adult folder when adultGameOn is 1. Reset rebuilds both lists so a
 * changed setting takes effect, and each getter loads its texture from Resources when called.
 */
using UnityEngine;
using System.Collections.Generic;


public class ClipManager : MonoBehaviour
{
    private List<string> gameClipsNames;
    /// <summary>
    /// Indices into gameClipsNames not yet drawn in the current random cycle.
    /// </summary>
    private List<int> gameClipsIdx;

    private List<string> attractClipsNames;
    private List<int> attractClipsIdx;

    /// <summary>
    /// Positions for the in-order getters, wrapping to 0 at the end of each list.
    /// </summary>
    private int currentAttractClip;
    private int currentGameClip;

    void Start ()
    {
        DontDestroyOnLoad(this);

        gameClipsNames = new List<string>();
        gameClipsIdx = new List<int>();
        attractClipsNames = new List<string>();
        attractClipsIdx = new List<int>();

        LoadGameClips();        
        LoadAttractClips();

        currentAttractClip = 0;
        currentGameClip = 0;
    }

    public void Reset()
    {
        LoadGameClips();        
        LoadAttractClips();
    }

    public MovieTexture GetRandomGameClip()
    {
        // Expects at least one clip. With 3 clips the pool starts as [0,1,2]; drawing 1 leaves
        // [0,2], and after the last draw it refills to [0,1,2], so the next call can return the
        // clip just played.
        int randIdx = Random.Range(0, gameClipsIdx.Count);
        int clipIdx = gameClipsIdx[randIdx];
        gameClipsIdx.RemoveAt(randIdx);
        if (gameClipsIdx.Count == 0)
        {
            for (int i = 0; i < gameClipsNames.Count; i++)
            {
                gameClipsIdx.Add(i);
            }
        }
        MovieTexture mt = Resources.Load<MovieTexture>(gameClipsNames[clipIdx]);
        return mt;
    }

    public MovieTexture GetNextGameClip()
    {
        // Loads first and then advances, so the first call returns clip 0; with 3 clips, calls
        // cycle 0, 1, 2, 0.
        MovieTexture mt = Resources.Load<MovieTexture>(gameClipsNames[currentGameClip]);
        currentGameClip++;
        if (currentGameClip >= gameClipsNames.Count)
        {
            currentGameClip = 0;
        }
        return mt;
    }

    public MovieTexture GetRandomAttractClip()
    {
        int randIdx = Random.Range(0, attractClipsIdx.Count);
        int clipIdx = attractClipsIdx[randIdx];
        attractClipsIdx.RemoveAt(randIdx);
        if (attractClipsIdx.Count == 0)
        {
            for (int i = 0; i < attractClipsNames.Count; i++)
            {
                attractClipsIdx.Add(i);
            }
        }
        MovieTexture mt = Resources.Load<MovieTexture>(attractClipsNames[clipIdx]);
        return mt;
    }

    public MovieTexture GetNextAttractClip()
    {
        MovieTexture mt = Resources.Load<MovieTexture>(attractClipsNames[currentAttractClip]);
        currentAttractClip++;
        if (currentAttractClip >= attractClipsNames.Count)
        {
            currentAttractClip = 0;
        }
        return mt;
    }

    private void LoadGameClips()
    {
        gameClipsNames.Clear();
        gameClipsIdx.Clear();

        MovieTexture[] generalClips = Resources.LoadAll<MovieTexture>("Video/Game/General");
        foreach (MovieTexture clip in generalClips)
        {
            // Only the name is kept; the loaded textures serve to find the names, and clips are
            // loaded again by path when requested.
            string path = "Video/Game/General/" + clip.name;
            gameClipsNames.Add(path);
        }

        if (Adjustables.adultGameOn == 1)
        {
            MovieTexture[] adultClips = Resources.LoadAll<MovieTexture>("Video/Game/Adult");
            foreach (MovieTexture clip in adultClips)
            {
                string path = "Video/Game/Adult/" + clip.name;
                gameClipsNames.Add(path);
            }
        }

        for (int i = 0; i < gameClipsNames.Count; i++)
        {
            gameClipsIdx.Add(i);
        }

        // Reloading resets the in-order position, because an old position could lie past the end
        // of the new list.
        currentGameClip = 0;
    }

    private void LoadAttractClips()
    {
        attractClipsNames.Clear();
        attractClipsIdx.Clear();

        MovieTexture[] generalClips = Resources.LoadAll<MovieTexture>("Video/Attract/General");
        foreach (MovieTexture clip in generalClips)
        {
            string path = "Video/Attract/General/" + clip.name;
            attractClipsNames.Add(path);
        }

        if (Adjustables.adultGameOn == 1)
        {
            MovieTexture[] adultClips = Resources.LoadAll<MovieTexture>("Video/Attract/Adult");
            foreach (MovieTexture clip in adultClips)
            {
                string path = "Video/Attract/Adult/" + clip.name;
                attractClipsNames.Add(path);
            }
        }

        for (int i = 0; i < attractClipsNames.Count; i++)
        {
            attractClipsIdx.Add(i);
        }

        currentAttractClip = 0;
    }
}
