/*
 * Builds the Attract scene's object tree, using the Obj, Image, Text and Art helpers from
 * Scenes.cs. Everything except the AttractManager hangs under one root canvas: the static
 * background, the full-screen movie, three ticket tables, the cost-to-play and printout screens,
 * the high-score and tournament screens, and the overlay messages. Child order on the canvas
 * matters, because StaticImage must be its first Image. Each screen's children are created before
 * the component that looks them up is added.
 */
using UnityEngine;
using UnityEngine.UI;

// Attract: laid out with only what its scripts look up.
public static partial class Scenes
{
    static void Attract()
    {
        GameObject canvas = Obj("AttractModeCanvas");
        // First: AttractStateStaticScreen takes the canvas's first Image (and UISprite) as its background.
        Image("StaticImage", canvas).gameObject.AddComponent<UISprite>();

        // AttractSize runs before RawImage and MoviePlayer are added, so the movie object already
        // holds a 1920 by 1080 RectTransform when they arrive.
        GameObject movie = Obj("MovieImage", canvas);
        AttractSize(movie, 1920, 1080);
        movie.AddComponent<RawImage>();
        movie.AddComponent<MoviePlayer>();

        // Builds one ticket table for each row count. For example, rows = 6 makes TicketAttract6
        // with images Label1 to Label6 and texts Value1 to Value6.
        foreach (int rows in new[] { 3, 6, 10 })
        {
            GameObject tickets = Obj("TicketAttract" + rows, canvas);
            // The table's own Image comes before AttractTicketScreen, which is given both the
            // tickets background sprite and the points background sprite.
            tickets.AddComponent<Image>();
            AttractTicketScreen ticketScreen = tickets.AddComponent<AttractTicketScreen>();
            ticketScreen.ticketsBackground = Art("TicketsBackground");
            ticketScreen.pointsBackground = Art("PointsBackground");
            for (int i = 1; i <= rows; i++)
            {
                Image("Label" + i, tickets);
                Text("Value" + i, tickets);
            }
        }

        GameObject cost = Obj("CostToPlayScreen", canvas);
        Text("CostToPlayAmount", cost);
        Image("NumFrames", cost);
        AttractCostToPlayScreen costScreen = cost.AddComponent<AttractCostToPlayScreen>();
        costScreen.tenFrameLabel = Art("TenFrames");
        costScreen.threeFrameLabel = Art("ThreeFrames");

        GameObject printout = Obj("PrintoutScreen", canvas);
        // Four label and value text pairs, Label1/Value1 through Label4/Value4, all built before
        // AttractPrintoutScreen is added.
        for (int i = 1; i <= 4; i++)
        {
            Text("Label" + i, printout);
            Text("Value" + i, printout);
        }
        printout.AddComponent<AttractPrintoutScreen>();

        // The two returned screens are not needed here; the screens only have to exist under this
        // canvas.
        HighScoreScreens(canvas);

        TournamentBrackets(canvas);

        // Only the left overlay gets art (PressStart); the right overlay starts with no sprite.
        Image("OverlayMessageLeft", canvas).sprite = Art("PressStart");
        Image("OverlayMessageRight", canvas);
        Text("MoneyInText", canvas);
        Image("CardsEmptyWarning", canvas).sprite = Art("CardsEmpty");

        // AttractManager sits on its own root object and is created last, after every canvas child
        // exists.
        Obj("AttractManager").AddComponent<AttractManager>();
    }

    // The high-score table and the Club 300 list (Attract and Game); returns the two screens.
    static GameObject[] HighScoreScreens(GameObject canvas)
    {
        // The row prefabs: templates kept out of sight under an inactive holder.
        GameObject prefabs = Obj("Prefabs", (Transform)null, false);
        // The (Transform)null cast above picks the Obj overload that takes a Transform, because a
        // bare null would match both overloads. The holder has no parent and starts inactive. Both
        // row prefabs are built under that holder.
        HighScoresScreenRow row = AttractRow("HighScoresScreenRow", prefabs, "Rank", "Initials", "Score");
        HighScoresScreenRow row300 = AttractRow("Club300ScreenRow", prefabs, "Initials", "Date");
        GameObject highScores = AttractHighScores("HighScoresScreen", canvas);
        highScores.AddComponent<HighScoresScreen>().highScoresScreenRowPrefab = row;
        // Club300Screen receives both prefabs, the ranked high-score row and the initials-and-date
        // Club 300 row, while HighScoresScreen receives only the first.
        Club300Screen club300 = AttractHighScores("Club300Screen", canvas).AddComponent<Club300Screen>();
        club300.highScoresScreenRowPrefab = row;
        club300.club300ScreenRowPrefab = row300;
        // The two screens are returned in a fixed order: high scores first, then Club 300.
        return new[] { highScores, club300.gameObject };
    }

    /// <summary>
    /// Adds a RectTransform to go rather than looking one up, so each object is sized once, right
    /// after it is made.
    /// </summary>
    static void AttractSize(GameObject go, float width, float height)
    {
        go.AddComponent<RectTransform>().sizeDelta = new Vector2(width, height);
    }

    /// <summary>
    /// Each name in texts becomes a Text child, in order, followed by CharacterImage and
    /// RowHighlight. For example, Club300ScreenRow gets Initials, Date, CharacterImage and
    /// RowHighlight. Both row kinds use the HighScoresScreenRow component.
    /// </summary>
    static HighScoresScreenRow AttractRow(string name, GameObject parent, params string[] texts)
    {
        GameObject row = Obj(name, parent);
        AttractSize(row, 1920, 100);
        foreach (string text in texts)
        {
            Text(text, row);
        }
        Image("CharacterImage", row);
        Obj("RowHighlight", row);
        return row.AddComponent<HighScoresScreenRow>();
    }

    // A 1080 high list at the middle of the screen: a 200 high header, then 8 rows of 100 in sight.
    static GameObject AttractHighScores(string name, GameObject canvas)
    {
        GameObject screen = Obj(name, canvas);
        AttractSize(screen, 1920, 1080);
        screen.transform.localPosition = new Vector3(960, 540, 0);
        AttractSize(Obj("Header", screen), 1920, 200);
        GameObject panel = Obj("ScrollingPanel", screen);
        // The panel starts 2060 units below the screen's center, well past its lower edge at -540.
        panel.transform.localPosition = new Vector3(0, -2060, 0);
        panel.AddComponent<HighScoresScrollingPanel>();
        return screen;
    }
}
