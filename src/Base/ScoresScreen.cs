using UnityEngine;
using System.Collections.Generic;

// The screen between frames with every player's scoreboard: rows "Scoreboard_P1" to "Scoreboard_P4",
// each a PlayerScore. It closes after its time or on SELECT.
public class ScoresScreen : MonoBehaviour
{
	private const int MaxPlayerScores = 4;

	private List<PlayerScore> playerScores;
	private VirtualIOController controller;
	private bool isActive;
	private float timer;

	void Start()
	{
		InputManager inputManager = GameObject.Find("InputManager").GetComponent<InputManager>();
		controller = inputManager.GetController();

		playerScores = new List<PlayerScore>();
		for (int i = 0; i < MaxPlayerScores; i++)
		{
			playerScores.Add(transform.Find("Scoreboard_P" + (i + 1)).GetComponent<PlayerScore>());
		}

		isActive = false;
		gameObject.SetActive(false);
	}

	void Update()
	{
		if (isActive)
		{
			if (controller.IsActionSet(VirtualIOController.GameActions.SELECT_BUTTON) || Time.time >= timer)
			{
				isActive = false;
			}
		}
	}

	// Puts each player's name and avatar on a row and hides the rows nobody bowls on
	public void StartGame(int numPlayers)
	{
		List<Player> players = GameObject.Find("GameManager").GetComponent<Bowling>().Players;
		ResourceManager resourceMgr = GameObject.Find("AppManager").GetComponent<ResourceManager>();

		for (int i = 0; i < MaxPlayerScores; i++)
		{
			PlayerScore ps = playerScores[i];
			ps.Clear();
			if (i < numPlayers)
			{
				string characterName = players[i].GetBowlerData().CharacterName;
				ps.SetNameImage(resourceMgr.GetCharacterSprite(ResourceManager.CharacterSpriteType.NAME, characterName));
				ps.SetAvatarImage(resourceMgr.GetCharacterSprite(ResourceManager.CharacterSpriteType.ICON, characterName));
			}
			ps.gameObject.SetActive(i < numPlayers);
		}
	}

	public void Activate(Bowling game, float seconds)
	{
		gameObject.SetActive(true);

		int lastFrame = System.Math.Min(game.CurrentFrame, game.NumFrames - 1);
		for (int i = 0; i < game.NumPlayers; i++)
		{
			Player player = game.GetPlayer(i);
			playerScores[i].Clear();
			for (int frame = 0; frame <= lastFrame; frame++)
			{
				playerScores[i].UpdateFrame(frame, player.GetScore(frame), player.GetThrowResultsForFrame(frame));
			}
		}

		controller.Clear();
		timer = Time.time + seconds;
		isActive = true;
	}

	public void DeActivate()
	{
		isActive = false;
		gameObject.SetActive(false);
	}

	public bool IsActive()
	{
		return isActive;
	}
}
