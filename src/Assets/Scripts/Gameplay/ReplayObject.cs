using UnityEngine;

// Base of everything that a replay plays back (ball, bowlers, pins, pin setter).
// Each one hands the ReplayManager its state every frame of a throw and takes it back in a replay.
public abstract class ReplayObject : MonoBehaviour
{
	protected string identifier;

	protected virtual void Start()
	{
		// The identifier is set before registering. With no ReplayManager in the scene the object
		// is never recorded, so overrides of Start must call this.
		SetId();

		GameObject replayManagerObject = GameObject.Find("ReplayManager");
		if (replayManagerObject != null)
		{
			ReplayManager replayManager = replayManagerObject.GetComponent<ReplayManager>();
			if (replayManager != null)
			{
				replayManager.AddReplayObject(this);
			}
		}
	}

	protected abstract void SetId();

	public abstract void StartReplay();

	public abstract void EndReplay();

	public virtual void SetReplayData(ReplayData data)
	{
		transform.position = data.Position;
		transform.rotation = data.Rotation;
	}

	public virtual ReplayData GetReplayData()
	{
		return new ReplayData(transform.position, transform.rotation);
	}
}
