/*
 * Shows the current player's portrait, final score and strike and spare counts at game end, and
 * lowers the music while the screen is visible. Activate saves the MusicManager volume and fades
 * to silence over 0.5 seconds. DeActivate fades back to the saved level and hides the screen.
 */
using UnityEngine;
using UnityEngine.UI;

public class EndOfGameScreen : UIScreen 
{
	/// <summary>
	/// Set only by Activate; if DeActivate runs before any Activate, it fades to the default 0.
	/// </summary>
	private float saveAmbientVolume;
	private Image avatar;
	private Text finalScore;
	private Text numStrikes;
	private Text numSpares;

	protected override void Start()
	{
		base.Start();
		avatar = transform.Find("Avatar").GetComponent<Image>();
		finalScore =  transform.Find("FinalScore").GetComponent<Text>();
		numStrikes =  transform.Find("NumberStrikes").GetComponent<Text>();
		numSpares = transform.Find("NumberSpares").GetComponent<Text>();
		gameObject.SetActive(false);
	}

	public override void Activate(Bowling game, float timeInSeconds)
	{
		base.Activate(game, timeInSeconds);

		Player player = game.CurrentPlayer;

		ResourceManager resourceManager = GameObject.Find("AppManager").GetComponent<ResourceManager>();
		avatar.sprite = resourceManager.GetCharacterSprite( ResourceManager.CharacterSpriteType.PORTRAIT, player.GetBowlerData().CharacterName);
		finalScore.text = player.GetScore().ToString();
		numStrikes.text = player.GetNumStrikes().ToString();
		numSpares.text = player.GetNumSpares().ToString();

		MusicManager musicManager = GameObject.Find("MusicManager").GetComponent<MusicManager>();
		saveAmbientVolume = musicManager.GetVolume();
		musicManager.FadeTo(0, 0.5f);
	}

	public override void DeActivate()
	{
		MusicManager musicManager = GameObject.Find("MusicManager").GetComponent<MusicManager>();
		musicManager.FadeTo(saveAmbientVolume, 0.5f);
		gameObject.SetActive(false);
	}
}
