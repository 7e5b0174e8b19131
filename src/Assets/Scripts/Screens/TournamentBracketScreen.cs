using UnityEngine;
using UnityEngine.UI;

// The tournament bracket: each round's bowlers with the scores they bowled, and the champion once there is one.
// In the game it shows the tournament in play; in attract (no game) the results that TournamentManager loaded.
public class TournamentBracketScreen : UIScreen
{
	public override void Activate(Bowling game, float timeInSeconds)
	{
		base.Activate(game, timeInSeconds);

		TournamentManager tournament = TournamentManager.Instance;
		int numRounds = tournament.GetNumberOfRounds();
		for (int round = 1; round <= numRounds; ++round)
		{
			// Each round holds half the bowlers of the one before: 8 starting bowlers give rounds
			// of 8, 4 and 2.
			int numPlayersInRound = tournament.GetNumPlayers() >> (round - 1);
			for (int i = 0; i < numPlayersInRound; ++i)
			{
				Transform slot = transform.Find(string.Format("Round{0}/Player{1}", round, i + 1));
				// Slot i is place i % 2 of game i / 2, so Player5 is game 2, place 0.
				TournamentPlayer player = tournament.GetPlayer(round, i / 2, i % 2);
				int score = tournament.GetScore(round, i / 2, i % 2);
				slot.Find("Name").GetComponent<Text>().text = (player != null) ? player.GetName() : string.Empty;
				// An empty place or a negative score shows blank.
				slot.Find("Score").GetComponent<Text>().text = (score >= 0) ? score.ToString() : string.Empty;
			}
		}

		// The champion sits alone in the round after the last.
		TournamentPlayer champion = tournament.GetPlayer(numRounds + 1, 0, 0);
		transform.Find("Champion/Name").GetComponent<Text>().text = (champion != null) ? champion.GetName() : string.Empty;
	}
}
