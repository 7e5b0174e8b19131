using UnityEngine;

// A character with its own celebrations (animation clips "Celebration1", "Celebration2", ... on its
// Animation, each with a camera view), taunts for the other bowlers' bad throws and reactions to
// its own (the voice clips set in the inspector, played on its AudioSource).
public abstract class FamilyGuyCharacter : MonoBehaviour
{
	private const string CelebrationAnimString = "Celebration";

	public AudioClip[] taunts;
	public AudioClip[] negativeReactions;

	private int celebrationIdx;
	private int tauntIdx;
	private int negReactionIdx;
	private string celebrationPlaying;

	public abstract Vector3 GetCelebrationCameraPos(int celebrationIdx);

	public abstract Vector3 GetCelebrationCameraRot(int celebrationIdx);

	public abstract string GetName();

	public void StartGame()
	{
		celebrationIdx = 0;
		tauntIdx = 0;
		negReactionIdx = 0;
		celebrationPlaying = null;
	}

	// Plays the next celebration and returns its index, or -1 if the character has none
	public int PlayCelebration()
	{
		int numCelebrations = GetNumCelebrations();
		if (numCelebrations == 0)
		{
			return -1;
		}

		int idx = celebrationIdx % numCelebrations;
		celebrationIdx = idx + 1;

		celebrationPlaying = CelebrationAnimString + (idx + 1);
		GetComponent<Animation>().Play(celebrationPlaying);

		return idx;
	}

	public bool IsCelebrating()
	{
		return celebrationPlaying != null && GetComponent<Animation>().IsPlaying(celebrationPlaying);
	}

	public void EndCelebration()
	{
		if (celebrationPlaying != null)
		{
			celebrationPlaying = null;
			GetComponent<Animation>().Play("Idle");
		}
	}

	public int GetNumTaunts()
	{
		return (taunts != null) ? taunts.Length : 0;
	}

	public void PlayTaunt()
	{
		if (GetNumTaunts() > 0)
		{
			PlayVoice(taunts[tauntIdx % taunts.Length]);
			tauntIdx = (tauntIdx + 1) % taunts.Length;
		}
	}

	public int GetNumNegReactions()
	{
		return (negativeReactions != null) ? negativeReactions.Length : 0;
	}

	public void PlayNegativeReaction()
	{
		if (GetNumNegReactions() > 0)
		{
			PlayVoice(negativeReactions[negReactionIdx % negativeReactions.Length]);
			negReactionIdx = (negReactionIdx + 1) % negativeReactions.Length;
		}
	}

	private int GetNumCelebrations()
	{
		int numCelebrations = 0;
		Animation anim = GetComponent<Animation>();
		if (anim != null)
		{
			while (anim[CelebrationAnimString + (numCelebrations + 1)] != null)
			{
				numCelebrations++;
			}
		}
		return numCelebrations;
	}

	private void PlayVoice(AudioClip clip)
	{
		AudioSource audioSource = GetComponent<AudioSource>();
		if (audioSource != null)
		{
			audioSource.clip = clip;
			audioSource.Play();
		}
	}
}
