using UnityEngine;
using UnityEngine.UI;

// The tournament screens, each hidden until its state (or attract) shows it.
public static partial class Scenes
{
    // The Game scene's TournamentCanvas: the winner of each game, the two bowlers of the next one (or of the final),
    // and the brackets.
    static GameObject TournamentCanvas()
    {
        GameObject canvas = Obj("TournamentCanvas");
        GameObject won = Obj("TournWonGameScreen", canvas, false);
        Image("Avatar", won);
        Text("Name", won);
        Text("Score", won);
        won.AddComponent<TournWonGameScreen>();
        foreach (string name in new[] { "NextGameScreen", "TournFinalGameScreen" })
        {
            GameObject next = Obj(name, canvas, false);
            for (int i = 1; i <= 2; i++)
            {
                GameObject player = Obj("Player" + i, next);
                Image("Avatar", player);
                Text("Name", player);
            }
            next.AddComponent<TournamentNextGameScreen>();
        }
        TournamentBrackets(canvas);
        return canvas;
    }

    // TournamentBracket4 and 8: each round's bowlers with their scores, and the champion.
    static void TournamentBrackets(GameObject canvas)
    {
        foreach (int players in new[] { 4, 8 })
        {
            GameObject bracket = Obj("TournamentBracket" + players, canvas, false);
            for (int round = 1; (players >> round) > 0; round++)
            {
                GameObject roundObj = Obj("Round" + round, bracket);
                for (int i = 1; i <= players >> (round - 1); i++)
                {
                    GameObject slot = Obj("Player" + i, roundObj);
                    Text("Name", slot);
                    Text("Score", slot);
                }
            }
            Text("Name", Obj("Champion", bracket));
            bracket.AddComponent<TournamentBracketScreen>();
        }
    }
}
