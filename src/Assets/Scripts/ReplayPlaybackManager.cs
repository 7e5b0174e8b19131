using UnityEngine;
using System.Collections.Generic;

// Plays back the throw that the ReplayManager (on the same object) recorded last: each recorded
// object is put back frame by frame, seen from the replay camera that follows the ball, or from
// above the pins when Adjustables.overheadReplay is on.
public class ReplayPlaybackManager : MonoBehaviour
{
	public enum ReplayType
	{
		STRIKE
	}

	private ReplayManager replayManager;
	private GameObject gameCamera;
	private ReplayCamera replayCamera;
	private GameObject overheadCamera;

	private List<ReplayObject> replayObjects;
	private List<ReplayManager.ReplayFrame> replayFrames;
	private int nextFrame;
	private float startTime;
	private bool isPlaying;

	void Start()
	{
		replayManager = GetComponent<ReplayManager>();

		GameObject cameraRoot = GameObject.Find("Cameras");
		gameCamera = cameraRoot.transform.Find("GameCamera").gameObject;
		replayCamera = cameraRoot.transform.Find("ReplayCamera").GetComponent<ReplayCamera>();
		overheadCamera = cameraRoot.transform.Find("OverheadReplayCamera").gameObject;
		replayCamera.gameObject.SetActive(false);
		overheadCamera.SetActive(false);

		isPlaying = false;
	}

	void Update()
	{
		if (isPlaying)
		{
			// The clock is offset by the first recorded frame's time, so playback runs in real
			// time. For example, with a first frame at 12.0, 0.5 s after starting it plays frames
			// up to 12.5.
			PlayFramesUpTo(replayFrames[0].time + Time.time - startTime);

			if (nextFrame >= replayFrames.Count)
			{
				StopReplay();
			}
		}
	}

	public void StartReplay(ReplayType replayType)
	{
		replayObjects = replayManager.GetReplayObjects();
		replayFrames = replayManager.GetReplayFrames();
		nextFrame = 0;
		startTime = Time.time;

		// An empty recording plays nothing, leaves the cameras alone and raises no REPLAY_STARTED.
		if (replayFrames.Count == 0)
		{
			isPlaying = false;
			return;
		}

		foreach (ReplayObject replayObject in replayObjects)
		{
			if (replayObject != null)
			{
				replayObject.StartReplay();
			}
		}

		gameCamera.SetActive(false);
		if (Adjustables.overheadReplay == 1)
		{
			overheadCamera.SetActive(true);
		}
		else
		{
			replayCamera.BeginReplay();
		}

		isPlaying = true;
		// Applies the first frame, and any frame sharing its time, at once, so objects are in
		// their starting pose before the first Update.
		PlayFramesUpTo(replayFrames[0].time);
		EventManager.TriggerEvent(EventManager.EventID.REPLAY_STARTED);
	}

	public void StopReplay()
	{
		// Repeat calls do nothing. Update also calls this once every frame has played.
		if (!isPlaying)
		{
			return;
		}
		isPlaying = false;

		// A replay cut short leaves everything where the throw left it, as one played to its end does
		PlayFramesUpTo(float.MaxValue);

		foreach (ReplayObject replayObject in replayObjects)
		{
			if (replayObject != null)
			{
				replayObject.EndReplay();
			}
		}

		// Both replay cameras are turned off whichever one was used.
		replayCamera.gameObject.SetActive(false);
		overheadCamera.SetActive(false);
		gameCamera.SetActive(true);
	}

	public bool IsReplayComplete()
	{
		return !isPlaying;
	}

	// Puts back every frame recorded up to that time, so that no sound of the throw is missed
	private void PlayFramesUpTo(float replayTime)
	{
		while (nextFrame < replayFrames.Count && replayFrames[nextFrame].time <= replayTime)
		{
			ReplayData[] frameData = replayFrames[nextFrame].data;
			for (int i = 0; i < frameData.Length; i++)
			{
				// Entry i of a frame belongs to replayObjects[i]. A null entry means that object
				// has no data in this frame.
				if (frameData[i] != null && replayObjects[i] != null)
				{
					replayObjects[i].SetReplayData(frameData[i]);
				}
			}
			nextFrame++;
		}
	}
}
