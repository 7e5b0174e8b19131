/*
 * Fills panels Player1 and Player2 with the portrait and name of bowlers 0 and 1 of the current
 * game. It reads the round and game from TournamentManager, and that first read may start a new
 * bracket from the menu settings.
 */
using UnityEngine;
using UnityEngine.UI;

// Before a tournament game (NextGameScreen, or TournFinalGameScreen for the final): the two bowlers who bowl it.
public class TournamentNextGameScreen : UIScreen
{
	public override void Activate(Bowling game, float timeInSeconds)
	{
		base.Activate(game, timeInSeconds);

		TournamentManager tournament = TournamentManager.Instance;
		int round = tournament.GetCurrentRound();
		int gameNum = tournament.GetCurrentGame();
		ResourceManager resourceManager = GameObject.Find("AppManager").GetComponent<ResourceManager>();
		for (int idx = 0; idx < 2; ++idx)
		{
			// Bowler idx of game g is slot 2g+idx of the round, so round 1, game 1 shows slots 2
			// and 3.
			TournamentPlayer player = tournament.GetPlayer(round, gameNum, idx);
			Transform playerPanel = transform.Find(string.Format("Player{0}", idx + 1));
			playerPanel.Find("Avatar").GetComponent<Image>().sprite = resourceManager.GetCharacterSprite(ResourceManager.CharacterSpriteType.PORTRAIT, player.GetBowlerData().CharacterName);
			playerPanel.Find("Name").GetComponent<Text>().text = player.GetName();
		}
	}
}
