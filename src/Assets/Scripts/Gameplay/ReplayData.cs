/*
 * Snapshot of one replay object's state: its pose, plus either animation timing or an audio clip,
 * depending on which constructor built it.
 */
using UnityEngine;

public class ReplayData
{
	private Vector3 position;
	private Quaternion rotation;
    private float animTime;
    private string animationPlaying;
    private AudioClip audioClipToPlay;
    private bool audioClipLoop;

	/// <summary>
	/// Pose only: the animation name is empty, the animation time zero and there is no clip.
	/// </summary>
	public ReplayData(Vector3 pos, Quaternion rot)
	{
		position = pos;
		rotation = rot;
        animationPlaying = string.Empty;
	}

    public ReplayData( Vector3 pos, Quaternion rot, float animTiming, string animPlaying = "" )
    {
        position = pos;
        rotation = rot;
        animTime = animTiming;
        animationPlaying = animPlaying;
    }

    /// <summary>
    /// Used by Pin for audio. animationPlaying stays null here, unlike in the other constructors,
    /// and animTime is zero.
    /// </summary>
    public ReplayData( Vector3 pos, Quaternion rot, AudioClip audioclip, bool looping )
    {
        position = pos;
        rotation = rot;
        audioClipToPlay = audioclip;
        audioClipLoop = looping;
    }

	public Vector3 Position
	{
		get
		{
			return position;
		}
	}

	public Quaternion Rotation
	{
		get
		{
			return rotation;
		}
	}

    public float AnimTime
    {
        get
        {
            return animTime;
        }
    }

    public string AnimPlaying
    {
        get
        {
            return animationPlaying;
        }
    }

    public AudioClip AudioClipToPlay
    {
        get
        {
            return audioClipToPlay;
        }
    }

    public bool AudioClipLoop
    {
        get
        {
            return audioClipLoop;
        }
    }
}
