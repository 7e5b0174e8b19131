using UnityEngine;
using UnityEngine.UI;

// After a tournament game: the bowler who won it and moves on, with the winning score.
public class TournWonGameScreen : UIScreen
{
	// TournamentManager.GameCompleted has recorded the game; the winner is in the next round's place for it.
	public override void Activate(Bowling game, float timeInSeconds)
	{
		base.Activate(game, timeInSeconds);

		TournamentManager tournament = TournamentManager.Instance;
		int round = tournament.GetCurrentRound();
		int gameNum = tournament.GetCurrentGame();
		// The winner of game g in round r takes game g / 2, place g % 2 of round r + 1: game 3
		// leads to game 1, place 1.
		TournamentPlayer winner = tournament.GetPlayer(round + 1, gameNum / 2, gameNum % 2);
		// Matching the winner against place 1 picks which of this game's two scores is theirs.
		int winnerIdx = (tournament.GetPlayer(round, gameNum, 1) == winner) ? 1 : 0;

		ResourceManager resourceManager = GameObject.Find("AppManager").GetComponent<ResourceManager>();
		transform.Find("Avatar").GetComponent<Image>().sprite = resourceManager.GetCharacterSprite(ResourceManager.CharacterSpriteType.PORTRAIT, winner.GetBowlerData().CharacterName);
		transform.Find("Name").GetComponent<Text>().text = winner.GetName();
		transform.Find("Score").GetComponent<Text>().text = tournament.GetScore(round, gameNum, winnerIdx).ToString();
	}
}
