using System.Collections.Generic;
using System.Reflection;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

// Tournaments.
public class TournamentTests : HostTest
{
    void Do(params string[] commands)
    {
        foreach (string command in commands)
        {
            host.Do(command);
            host.Wait(0.5f);
        }
    }

    // A tournament game as GameStateTournEndGameScreen hands it to TournamentManager: a Bowling whose two
    // players have bowled these scores. Without the Game scene, Bowling.StartGame can't seat them, so they are
    // put in its players list by reflection.
    static Bowling Bowled(int score0, int score1)
    {
        // Each call adds another GameManager object to the scene.
        Bowling game = new GameObject("GameManager").AddComponent<Bowling>();
        List<Player> players = new List<Player>();
        foreach (int score in new[] { score0, score1 })
        {
            Player player = new Player(10, null, players.Count);
            // A throw of score then 0 is an open first frame totalling score; a 10 would be a
            // strike and leave the total pending at -1.
            player.ThrowComplete(0, score, new List<int>(new int[10]));
            player.ThrowComplete(0, 0, new List<int>(new int[10]));
            players.Add(player);
        }
        // The names must match Bowling's private fields: GetField returns null for a renamed one,
        // and SetValue then throws.
        typeof(Bowling).GetField("players", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(game, players);
        typeof(Bowling).GetField("numPlayers", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(game, 2);
        return game;
    }

    [Fact]
    public void EachGamesHigherScoreAdvancesThroughTheThreeRoundsOfAnEightPlayerBracket()
    {
        // The bowlers as the menus leave them; bowler i bowls scores[i] in every game.
        int[] scores = { 3, 7, 9, 2, 5, 4, 8, 1 };
        Settings.Instance.IsTournament = true;
        Settings.Instance.NumTournamentPlayers = 8;
        for (int i = 0; i < 8; i++)
        {
            Settings.Instance.SetBowler(i, (BowlerData.Character)i);
            // "P" + i lets Substring(1) recover the bowler's index below.
            Settings.Instance.SetTournamentInitials(i, "P" + i);
        }

        // The game's calls in its order: the bracket state first, then StartGame, then the end-of-game screen.
        TournamentManager tournament = TournamentManager.Instance;
        Assert.Equal(8, tournament.GetNumPlayers());
        // 8 bowlers halve to 4, then 2, then 1: three rounds.
        Assert.Equal(3, tournament.GetNumberOfRounds());
        List<string> games = new List<string>();
        while (!tournament.IsTournamentOver())
        {
            int round = tournament.GetCurrentRound(), game = tournament.GetCurrentGame();
            TournamentPlayer first = tournament.GetPlayer(round, game, 0), second = tournament.GetPlayer(round, game, 1);
            int firstScore = scores[int.Parse(first.GetName().Substring(1))];
            int secondScore = scores[int.Parse(second.GetName().Substring(1))];
            tournament.GameCompleted(Bowled(firstScore, secondScore));
            games.Add(round + ":" + first.GetName() + "-" + second.GetName());
            // Games 2k and 2k + 1 feed game k of the next round, into slots 0 and 1; the scores
            // are all distinct, so there are no ties.
            Assert.Same(secondScore > firstScore ? second : first, tournament.GetPlayer(round + 1, game / 2, game % 2));
            // After the final there is no next game to advance to.
            if (!tournament.IsTournamentOver())
            {
                tournament.AdvanceToNextGame();
            }
        }

        // Rounds count from 1: 3-7, 9-2, 5-4, 8-1 send P1, P2, P4 and P6 on; 7-9 and 5-8 leave P2
        // against P6, and 9 beats 8.
        Assert.Equal(new[] { "1:P0-P1", "1:P2-P3", "1:P4-P5", "1:P6-P7", "2:P1-P2", "2:P4-P6", "3:P2-P6" }, games);
        // The champion sits in round 4, the round after the final.
        Assert.Equal("P2", tournament.GetPlayer(4, 0, 0).GetName());
    }

    // From the Menus scene: a 4-player tournament, its $4.00 paid in bills, and each bowler i picks the character at i
    // (Peter, Lois, Brian, Chris) and the initials BAA, CAA, DAA, EAA (first letter rolled on i + 1 times); then Game loads.
    void EnterFourBowlers()
    {
        Adjustables.freePlayOn = 0;
        Adjustables.swipeCardOn = 0;
        Adjustables.tournaments = 1;
        Adjustables.price4PlayerTournament = 400;
        SceneManager.LoadScene("Menus");
        host.Wait(0.5f);

        Do("roll 0 -300", "press select", "press select");
        Assert.Contains("text MoneyInMenuCanvas/MoneyDue: $4.00", Host.Show());
        // Four bills pay the $4.00 exactly, which leaves no credit afterwards.
        Do("bill", "bill", "bill", "bill");
        for (int i = 0; i < 4; i++)
        {
            Do("press select", "press select");
            // i + 1 rolls right from A give B, C, D and E as the first letter.
            for (int roll = 0; roll <= i; roll++)
            {
                Do("roll 100 0");
            }
            Do("press select", "press select", "press select");
            host.Wait(1);   // the initials slide off, the next bowler's prompt slides on
        }
    }

    // The screens and graphics that SELECT closes, as a player in a hurry closes them.
    static readonly string[] Skipped = { "StateTournBracket", "StateTournNextGame", "StateEntryScreen", "StateScreenGraphic",
        "GameStateReplay", "StateScoresScreen", "StateEndOfGameScreen", "StateBowlerCelebrate", "StateTournEndGameScreen" };

    static string State()
    {
        // Outside the Game scene the scene name stands in for the state, so Until can wait on
        // either.
        Bowling game = SceneManager.GetActiveScene().name == "Game" ? GameObject.Find("GameManager").GetComponent<Bowling>() : null;
        return game == null ? SceneManager.GetActiveScene().name : game.GetState().GetStateName();
    }

    // Runs frames (pressing SELECT on the screens it closes) until the game is in one of these states (or that scene).
    string Until(params string[] states)
    {
        // At most 3600 frames; the target check runs before SELECT, so a state that is both a
        // target and in Skipped is caught before it is closed.
        for (int i = 0; i < 60 * 60 && System.Array.IndexOf(states, State()) < 0; i++)
        {
            if (System.Array.IndexOf(Skipped, State()) >= 0)
            {
                host.Do("press select");
            }
            else
            {
                host.Frame();
            }
        }
        Assert.Contains(State(), states);
        return State();
    }

    // Bowls a tournament game from its next-game screen: each bowler throws at the head pin through the 9th frame (the
    // loser through the 8th), then into the gutter. Returns the won-game screen's winner.
    string BowlGame(int winner)
    {
        Until("StateOnApproach");
        do
        {
            Bowling game = GameObject.Find("GameManager").GetComponent<Bowling>();
            if (game.CurrentFrame >= (game.CurrentPlayerIdx == winner ? 9 : 8))
            {
                host.Do("roll 1000 0");
            }
            host.Do("roll 0 -400");
            host.Do("roll 0 1200");
            // Waiting for the pin setter first makes sure the throw has started; otherwise the
            // next Until would see the same approach and return at once.
            Until("StatePinSetter");
        }
        while (Until("StateOnApproach", "StateTournEndGameScreen") == "StateOnApproach");
        return GameObject.Find("TournamentCanvas/TournWonGameScreen/Name").GetComponent<UnityEngine.UI.Text>().text;
    }

    [Fact]
    public void AFourPlayerTournamentBowledGameByGameCrownsTheWinnerOfTheFinalAndAttractShowsItsBracket()
    {
        Adjustables.adultGameOn = 0;
        Adjustables.alwaysReplay = 0;
        Adjustables.useLaneLeftRightMarker = 0;
        ulong tournaments = Audits.fourPlayerTournaments, plays = Audits.totalPlays;
        EnterFourBowlers();

        Assert.Equal("Game", SceneManager.GetActiveScene().name);
        Assert.True(Settings.Instance.IsTournament);
        Assert.Equal(4, Settings.Instance.NumTournamentPlayers);
        BowlerData.Character[] picked = { BowlerData.Character.PETER, BowlerData.Character.LOIS, BowlerData.Character.BRIAN, BowlerData.Character.CHRIS };
        for (int i = 0; i < 4; i++)
        {
            Assert.Equal(picked[i], Settings.Instance.GetBowlerData(i).Bowler);
            Assert.Equal((char)('B' + i) + "AA", Settings.Instance.GetTournamentInitials(i));
        }
        // The bills paid the $4.00 exactly, so no credit is left.
        Assert.Equal(0u, VeltaVoIO.CashAvailable(0));
        Assert.Equal(tournaments + 1, Audits.fourPlayerTournaments);
        // One tournament counts a play for each of its four bowlers.
        Assert.Equal(plays + 4, Audits.totalPlays);

        // Lois beats Peter, Brian beats Chris, and Lois, first up in the final, beats Brian.
        Assert.Equal("CAA", BowlGame(1));
        Assert.Equal("DAA", BowlGame(0));
        Until("StateTournNextGame");
        string final = Host.Show();
        Assert.Contains("text TournamentCanvas/TournFinalGameScreen/Player1/Name: CAA", final);
        Assert.Contains("text TournamentCanvas/TournFinalGameScreen/Player2/Name: DAA", final);
        Assert.Equal("CAA", BowlGame(0));

        Until("StateScreenGraphic");
        Assert.Contains("image ScreenGraphicCanvas/TournamentChampion/Name: Name_Lois", Host.Show());

        // The bracket, then Attract, which shows the saved bracket in its turn.
        Until("Attract");
        // Up to 120 seconds for Attract's cycle to come round to the four-player bracket.
        for (int i = 0; i < 120 && !Host.Show().Contains("AttractModeCanvas/TournamentBracket4/"); i++)
        {
            host.Wait(1);
        }
        string bracket = Host.Show();
        // Round 1 holds the entry order, BAA to EAA, and round 2 the two winners.
        foreach (string slot in new[] { "Round1/Player1/Name: BAA", "Round1/Player4/Name: EAA", "Round2/Player1/Name: CAA",
            "Round2/Player2/Name: DAA", "Champion/Name: CAA" })
        {
            Assert.Contains("text AttractModeCanvas/TournamentBracket4/" + slot, bracket);
        }
    }
}
