using UnityEngine;
using System.Collections.Generic;

// Records the state of every ReplayObject each frame of a throw, from the start of the backswing
// until the pins have settled, so that the ReplayPlaybackManager can play the throw back.
public class ReplayManager : MonoBehaviour
{
	public class ReplayFrame
	{
		public float time;
		public ReplayData[] data;
	}

	private List<ReplayObject> replayObjects = new List<ReplayObject>();

	private bool isRecording;
	private float recordingStartTime;
	private List<ReplayObject> recordingObjects;
	private List<ReplayFrame> recordingFrames;

	private List<ReplayObject> replayObjectsOfLastThrow;
	private List<ReplayFrame> replayFramesOfLastThrow;

	void Awake()
	{
		isRecording = false;
		recordingObjects = new List<ReplayObject>();
		recordingFrames = new List<ReplayFrame>();
		replayObjectsOfLastThrow = new List<ReplayObject>();
		replayFramesOfLastThrow = new List<ReplayFrame>();
	}

	void OnEnable()
	{
		EventManager.StartListening(EventManager.EventID.START_BACKSWING, StartRecording);
		EventManager.StartListening(EventManager.EventID.TIME_OUT, TimeOut);
	}

	void OnDisable()
	{
		EventManager.StopListening(EventManager.EventID.START_BACKSWING, StartRecording);
		EventManager.StopListening(EventManager.EventID.TIME_OUT, TimeOut);
	}

	void LateUpdate()
	{
		if (!isRecording)
		{
			return;
		}

		ReplayFrame frame = new ReplayFrame();
		frame.time = Time.time - recordingStartTime;
		frame.data = new ReplayData[recordingObjects.Count];
		for (int i = 0; i < recordingObjects.Count; i++)
		{
			ReplayObject replayObject = recordingObjects[i];
			if (replayObject != null && replayObject.gameObject.activeInHierarchy)
			{
				frame.data[i] = replayObject.GetReplayData();
			}
		}
		recordingFrames.Add(frame);
	}

	public void AddReplayObject(ReplayObject replayObject)
	{
		if (!replayObjects.Contains(replayObject))
		{
			replayObjects.Add(replayObject);
		}
	}

	private void StartRecording()
	{
		recordingObjects = new List<ReplayObject>(replayObjects);
		recordingFrames = new List<ReplayFrame>();
		recordingStartTime = Time.time;
		isRecording = true;
	}

	// The throw is over: what was recorded becomes the replay of the last throw.
	public void StopRecording()
	{
		if (isRecording)
		{
			isRecording = false;
			replayObjectsOfLastThrow = recordingObjects;
			replayFramesOfLastThrow = recordingFrames;
			recordingObjects = new List<ReplayObject>();
			recordingFrames = new List<ReplayFrame>();
		}
	}

	// The backswing was called off: throw away what was recorded of it.
	public void CancelRecording()
	{
		isRecording = false;
		recordingObjects = new List<ReplayObject>();
		recordingFrames = new List<ReplayFrame>();
	}

	// The game is over: nothing is left to replay.
	public void EndOfGame()
	{
		CancelRecording();
		replayObjectsOfLastThrow = new List<ReplayObject>();
		replayFramesOfLastThrow = new List<ReplayFrame>();
	}

	// A throw that timed out was never thrown: there is no throw to replay.
	private void TimeOut()
	{
		EndOfGame();
	}

	public List<ReplayObject> GetReplayObjects()
	{
		return replayObjectsOfLastThrow;
	}

	public List<ReplayFrame> GetReplayFrames()
	{
		return replayFramesOfLastThrow;
	}
}
