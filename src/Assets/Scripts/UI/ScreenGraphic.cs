using UnityEngine;
using UnityEngine.UI;

// A graphic of the ScreenGraphicCanvas (strike, spare, turkey, winner, ...): Activate shows it and
// plays its animation (and its sound), with the player's avatar on an "Avatar" child, name on a
// "Name" child and strikes in a row on a "Count" child where it has them. It plays as long as its
// animation does.
public class ScreenGraphic : MonoBehaviour
{
	private Animation anim;
	private AudioSource audioSource;
	private Image avatar;
	private Image playerName;
	private Text count;

	void Start()
	{
		anim = GetComponent<Animation>();
		audioSource = GetComponent<AudioSource>();

		Transform avatarTrans = transform.Find("Avatar");
		// Each child is optional; only those found are filled in.
		if (avatarTrans != null)
		{
			avatar = avatarTrans.GetComponent<Image>();
		}
		Transform nameTrans = transform.Find("Name");
		if (nameTrans != null)
		{
			playerName = nameTrans.GetComponent<Image>();
		}
		Transform countTrans = transform.Find("Count");
		if (countTrans != null)
		{
			count = countTrans.GetComponent<Text>();
		}

		gameObject.SetActive(false);
	}

	public void Activate(Player player)
	{
		gameObject.SetActive(true);

		// With no player, only the animation and sound play.
		if (player != null)
		{
			string characterName = player.GetBowlerData().CharacterName;
			ResourceManager resourceManager = GameObject.Find("AppManager").GetComponent<ResourceManager>();
			if (avatar != null)
			{
				avatar.sprite = resourceManager.GetCharacterSprite(ResourceManager.CharacterSpriteType.PORTRAIT, characterName);
			}
			if (playerName != null)
			{
				playerName.sprite = resourceManager.GetCharacterSprite(ResourceManager.CharacterSpriteType.NAME, characterName);
			}
			if (count != null)
			{
				// The player's current run of strikes.
				count.text = player.GetConsecutiveStrikes().ToString();
			}
		}

		if (anim != null)
		{
			// Only the first clip plays; with no clips nothing plays and IsPlaying is false.
			foreach (AnimationState state in anim)
			{
				// Stopped first so a graphic still playing starts over.
				anim.Stop();
				anim.Play(state.name);
				break;
			}
		}

		if (audioSource != null)
		{
			audioSource.Play();
		}
	}

	public void DeActivate()
	{
		if (anim != null)
		{
			anim.Stop();
		}
		if (audioSource != null)
		{
			audioSource.Stop();
		}
		gameObject.SetActive(false);
	}

	public bool IsPlaying()
	{
		// With no Animation this is never true, so a caller waiting on it goes on at once.
		return gameObject.activeSelf && anim != null && anim.isPlaying;
	}
}
