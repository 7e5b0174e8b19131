using UnityEngine;
using System.Collections.Generic;

// The screen between frames with every player's scoreboard: rows "Scoreboard_P1" to "Scoreboard_P4",
// each a PlayerScore. It closes after its time or on SELECT.
public class ScoresScreen : UIScreen
{
	private const int MaxPlayerScores = 4;

	private List<PlayerScore> playerScores;

	protected override void Start()
	{
		base.Start();

		playerScores = new List<PlayerScore>();
		for (int i = 0; i < MaxPlayerScores; i++)
		{
			// Each row is found by name, so a missing row fails here.
			playerScores.Add(transform.Find("Scoreboard_P" + (i + 1)).GetComponent<PlayerScore>());
		}

		gameObject.SetActive(false);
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
			// Rows past numPlayers are hidden; numPlayers must not exceed the count of Players.
			ps.gameObject.SetActive(i < numPlayers);
		}
	}

	public override void Activate(Bowling game, float seconds)
	{
		base.Activate(game, seconds);

		// Capped so that a CurrentFrame past the last frame draws only real frames: with 10
		// frames, 10 becomes 9.
		int lastFrame = System.Math.Min(game.CurrentFrame, game.NumFrames - 1);
		// NumPlayers must not exceed the four rows.
		for (int i = 0; i < game.NumPlayers; i++)
		{
			Player player = game.GetPlayer(i);
			// Cleared and redrawn in full so nothing from an earlier game stays.
			playerScores[i].Clear();
			for (int frame = 0; frame <= lastFrame; frame++)
			{
				playerScores[i].UpdateFrame(frame, player.GetScore(frame), player.GetThrowResultsForFrame(frame));
			}
		}
	}
}
