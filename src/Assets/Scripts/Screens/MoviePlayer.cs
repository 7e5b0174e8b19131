using UnityEngine;
using UnityEngine.UI;

// Shows a MovieTexture on this object's RawImage and plays it once through, for its length.
public class MoviePlayer : MonoBehaviour
{
	private MovieTexture movie;
	private bool isPlaying;
	private float timeLeft;		// seconds of the movie still to play
	private float endTime;

	// loop: the texture wraps round at its end rather than stopping; height: the height to show the image at, keeping its shape.
	public void SetMovie(MovieTexture movieToPlay, bool loop, float height)
	{
		// Stopping first halts the old movie and resets its remaining time before it is replaced.
		Stop();

		movie = movieToPlay;
		movie.loop = loop;
		GetComponent<RawImage>().texture = movie;

		RectTransform rectTransform = GetComponent<RectTransform>();
		Vector2 size = rectTransform.sizeDelta;
		// Width scales with height to keep the shape: 400×300 shown at height 150 becomes 200×150.
		rectTransform.sizeDelta = new Vector2(size.x * height / size.y, height);

		timeLeft = movie.duration;
	}

	public void Play()
	{
		if (movie == null || isPlaying)
		{
			return;
		}

		movie.Play();
		// Playback ends timeLeft from now, so a resumed movie runs only what was left.
		endTime = Time.time + timeLeft;
		isPlaying = true;
	}

	public void Pause()
	{
		if (!isPlaying)
		{
			return;
		}

		movie.Pause();
		timeLeft = Mathf.Max(endTime - Time.time, 0.0f);
		isPlaying = false;
	}

	public void Stop()
	{
		if (movie != null)
		{
			movie.Stop();
			timeLeft = movie.duration;
		}
		isPlaying = false;
	}

	public bool IsPlaying()
	{
		// Turns false once the time runs out, even for a looping movie and with no Stop call.
		return isPlaying && Time.time < endTime;
	}
}
