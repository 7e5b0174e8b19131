/*
 * Drives the game from typed commands. The constructor resets the engine, the virtual IO board and
 * the serial printer, registers the scenes, and loads Boot and then Attract. Each Frame advances
 * the board's millisecond clock and steps the engine once. Do splits a line into words, and Run
 * turns the first word into board calls, Unity input or a report, running frames afterwards so the
 * game sees the change. Word, State, Arg and SetSwitches raise FormatException on bad input, and
 * Do turns it into a one-line reply.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Reflection;
using System.Text;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

// Does Unity's part for the game: registers its scenes, runs the frame loop and turns typed commands into the cabinet's controls.
public class Host
{
    /// <summary>
    /// The length of a press; hold defaults to 1 second instead.
    /// </summary>
    const float PressSeconds = 0.1f;
    /// <summary>
    /// A roll's motion is spread over this many frames.
    /// </summary>
    const int RollFrames = 10;

    /// <summary>
    /// Each enum value must be a single bit, since SetSwitches turns it into a switch index with
    /// log2.
    /// </summary>
    static readonly Dictionary<string, IOBoardDevice.IO_Inputs> switches = new Dictionary<string, IOBoardDevice.IO_Inputs>
    {
        { "start", IOBoardDevice.IO_Inputs.SW_START },
        { "select", IOBoardDevice.IO_Inputs.SW_SELECT },
        { "select2", IOBoardDevice.IO_Inputs.SW_SELECT2 },
        { "left", IOBoardDevice.IO_Inputs.SW_LEFT },
        { "right", IOBoardDevice.IO_Inputs.SW_RIGHT },
        { "adjustables", IOBoardDevice.IO_Inputs.SW_ADJUSTABLES },
    };

    /// <summary>
    /// Carries the fractional milliseconds left over from each Frame into the next, so the board's
    /// clock does not drift behind the engine's.
    /// </summary>
    double boardMs;

    // Powers the cabinet on: Boot, then Attract.
    public Host()
    {
        // Everything is reset before the scenes are registered and loaded.
        Engine.Reset();
        Board.VIO_Reset();
        SerialPrinter.SP_HostReset();
        Scenes.Register();
        SceneManager.LoadScene("Boot");
        // Boot gets one frame before Attract is loaded.
        Frame();
        SceneManager.LoadScene("Attract");
    }

    public void Frame()
    {
        // If FrameTime were 1/60, three frames would advance the board by 16, 17 and 17 ms, 50 in
        // all, with the remainder carried forward each time.
        boardMs += Engine.FrameTime * 1000.0;
        uint ms = (uint)boardMs;
        boardMs -= ms;
        Board.VIO_Advance(ms);
        Engine.Step();
    }

    public void Wait(float seconds)
    {
        // Runs whole frames until at least seconds have passed, so zero or a negative value runs
        // none; it stops early once a quit is requested.
        for (float t = 0; t < seconds && !Engine.QuitRequested; t += Engine.FrameTime)
        {
            Frame();
        }
    }

    // Runs one typed command and returns what it prints; a mistyped word is answered in a line and does nothing.
    public string Do(string line)
    {
        // Splits on spaces and tabs, so a blank line runs nothing and returns an empty reply.
        string[] words = line.Trim().Split(new[] { ' ', '\t' }, StringSplitOptions.RemoveEmptyEntries);
        if (words.Length == 0)
        {
            return "";
        }

        // Only FormatException is turned into a reply; any other exception reaches the caller.
        try
        {
            return Run(words, line);
        }
        catch (FormatException e)
        {
            return e.Message + "\n";
        }
    }

    string Run(string[] words, string line)
    {
        switch (words[0])
        {
            case "coin":
                // Defaults to mech 1; mech 1 or 2 becomes coin input 0 or 1, and bill uses input
                // 2.
                float mech = Arg(words, 1, 1);
                if (mech != 1 && mech != 2)
                {
                    throw new FormatException("no coin mech " + words[1] + ": coin takes 1 or 2");
                }
                Board.VIO_DropCoin(0, (uint)(mech - 1));
                Frame();
                return "";
            case "bill":
                Board.VIO_DropCoin(0, 2);
                Frame();
                return "";
            case "press":
            case "hold":
                // For example, "hold left+right 2" keeps both switches down for 2 seconds, while
                // press uses PressSeconds.
                float seconds = words[0] == "hold" ? Arg(words, 2, 1) : PressSeconds;
                // Unknown names throw before any switch goes down.
                SetSwitches(Word(words, 1, "a switch name"), 1);
                Wait(seconds);
                SetSwitches(words[1], 0);
                // One more frame lets the game see the release.
                Frame();
                return "";
            case "roll":
                // Defaults are 0, and fractions are truncated: "roll 2.7" moves 2.
                int dx = (int)Arg(words, 1, 0), dy = (int)Arg(words, 2, 0);
                for (int i = 0; i < RollFrames; i++)
                {
                    // IOMouseDevice reads spinner 8 as minus X and spinner 9 as Y.
                    Board.VIO_MoveSpinner(0, 8, -(dx * (i + 1) / RollFrames - dx * i / RollFrames));
                    Board.VIO_MoveSpinner(0, 9, dy * (i + 1) / RollFrames - dy * i / RollFrames);
                    Frame();
                }
                // A final frame runs with no motion after the last step.
                Frame();
                return "";
            case "key":
                KeyCode key;
                // Key names match regardless of case.
                if (!Enum.TryParse(Word(words, 1, "a key name"), true, out key))
                {
                    throw new FormatException("unknown key: " + words[1]);
                }
                // The key is down for one frame and up for the next.
                Input.SetKey(key, true);
                Frame();
                Input.SetKey(key, false);
                Frame();
                return "";
            case "type":
                Word(words, 1, "text");
                // Everything after the first five characters of the trimmed line, "type" and one
                // separator, is typed as is, inner spaces included.
                Input.Type(line.Trim().Substring(5));
                Frame();
                return "";
            case "wait":
                Wait(Arg(words, 1, 1));
                return "";
            case "show":
                return Show();
            case "tickets":
                // Both spitters get the same state, ok as 0 and empty as 1, and only when a state
                // word is given; the report prints either way.
                for (uint i = 0; i < 2 && words.Length > 1; i++)
                {
                    Board.VIO_SetSpitterEmpty(0, i, State(words, "ok", "empty"));
                }
                // The amount owed is the sum of both spitters' remaining tickets.
                return string.Format("paid: spitter1 {0}, spitter2 {1}; owed {2}\n",
                    Board.VIO_TicketsPaid(0, 0), Board.VIO_TicketsPaid(0, 1), Board.IO_TicketsRemaining(0, 0) + Board.IO_TicketsRemaining(0, 1));
            case "cards":
                if (words.Length > 1)
                {
                    // ready, empty and jammed become 0, 1 and 2.
                    Board.VIO_SetCardDispenser(State(words, "ready", "empty", "jammed"));
                    Frame();
                }
                return string.Format("cards: dispensed {0}, resets {1}\n", Board.VIO_CardsDispensed(), Board.VIO_CardResets());
            case "outputs":
                return Outputs();
            case "paper":
                // Unlike tickets and cards, paper requires a state word.
                SerialPrinter.SP_HostSetPaper(State(words, "ok", "low", "empty"));
                Frame();
                return "";
            case "quit":
                Application.Quit();
                return "";
            default:
                return "unknown command: " + words[0] + "\n";
        }
    }

    // Several switches at once: left+right+start.
    static void SetSwitches(string names, int down)
    {
        // Every name is checked before any switch is set, so a mistyped combination leaves all
        // switches untouched.
        foreach (string name in names.Split('+'))
        {
            if (!switches.ContainsKey(name))
            {
                throw new FormatException("unknown switch: " + name);
            }
        }
        foreach (string name in names.Split('+'))
        {
            // For example, an enum value of 8 gives switch index 3.
            Board.VIO_SetSwitch(0, (uint)Math.Log2((double)switches[name]), down);
        }
    }

    static string Word(string[] words, int index, string what)
    {
        if (words.Length <= index)
        {
            // The reply names what is missing, for example "key takes a key name".
            throw new FormatException(words[0] + " takes " + what);
        }
        return words[index];
    }

    // The index of the command's state word among its states.
    static int State(string[] words, params string[] states)
    {
        // With the state word missing, the reply lists the choices, for example "paper takes ok,
        // low, empty".
        int state = Array.IndexOf(states, Word(words, 1, string.Join(", ", states)));
        if (state < 0)
        {
            throw new FormatException("unknown state " + words[1] + ": " + words[0] + " takes " + string.Join(", ", states));
        }
        return state;
    }

    static float Arg(string[] words, int index, float defaultValue)
    {
        float value = defaultValue;
        // An absent word gives the default; a present one is parsed in the invariant culture with
        // thousands separators allowed, so "1,000" reads as 1000.
        if (words.Length > index && !float.TryParse(words[index], NumberStyles.Float | NumberStyles.AllowThousands, CultureInfo.InvariantCulture, out value))
        {
            throw new FormatException("not a number: " + words[index]);
        }
        return value;
    }

    static string Outputs()
    {
        uint outputs = Board.IO_GetOutputs(0);
        StringBuilder sb = new StringBuilder("outputs on:");
        // Each set bit is named by its bit index in IO_Outputs, or printed as a number; for
        // example, outputs 5 lists bits 0 and 2.
        for (int i = 0; i < 32; i++)
        {
            if ((outputs & (1u << i)) != 0)
            {
                sb.Append(' ').Append(Enum.IsDefined(typeof(IOBoardDevice.IO_Outputs), i) ? ((IOBoardDevice.IO_Outputs)i).ToString() : i.ToString());
            }
        }
        return sb.Append('\n').ToString();
    }

    // The active scene, its active objects two levels deep, the state of every state machine, then every active Text that shows something, input field and Image.
    public static string Show()
    {
        StringBuilder sb = new StringBuilder();
        sb.AppendLine("scene: " + SceneManager.GetActiveScene().name);
        List<GameObject> objects = Engine.AllGameObjects();
        sb.Append("objects:");
        foreach (GameObject go in objects)
        {
            // Lists only active objects at the root or one level below it.
            if (go.activeInHierarchy && (go.transform.parent == null || go.transform.parent.parent == null))
            {
                sb.Append(' ').Append(Path(go.transform));
            }
        }
        sb.AppendLine();
        foreach (GameObject go in objects)
        {
            if (!go.activeInHierarchy)
            {
                continue;
            }
            foreach (MonoBehaviour mb in go.transform.GetComponents<MonoBehaviour>())
            {
                foreach (FieldInfo field in mb.GetType().GetFields(BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public))
                {
                    // Finds every field declared as some FiniteStateMachine<T> and reads its
                    // current state's name through reflection; a null machine or state prints "-".
                    if (field.FieldType.IsGenericType && field.FieldType.GetGenericTypeDefinition() == typeof(FiniteStateMachine<>))
                    {
                        object fsm = field.GetValue(mb);
                        object state = fsm == null ? null : fsm.GetType().GetMethod("GetState").Invoke(fsm, null);
                        sb.AppendLine(string.Format("state {0}: {1}", mb.GetType().Name,
                            state == null ? "-" : state.GetType().GetMethod("GetStateName").Invoke(state, null)));
                    }
                }
            }
        }
        foreach (GameObject go in objects)
        {
            if (!go.activeInHierarchy)
            {
                continue;
            }
            Text text = go.GetComponent<Text>();
            // Texts appear only when enabled and not empty, input fields always, Images when
            // enabled, and RawImages only when they have a texture.
            if (text != null && text.enabled && text.text != "")
            {
                sb.AppendLine(string.Format("text {0}: {1}", Path(go.transform), text.text));
            }
            InputField input = go.GetComponent<InputField>();
            if (input != null)
            {
                sb.AppendLine(string.Format("input {0}: {1}", Path(go.transform), input.text));
            }
            Image image = go.GetComponent<Image>();
            if (image != null && image.enabled)
            {
                sb.AppendLine(string.Format("image {0}: {1}", Path(go.transform), image.sprite == null ? "-" : image.sprite.name));
            }
            RawImage raw = go.GetComponent<RawImage>();
            if (raw != null && raw.enabled && raw.texture != null)
            {
                sb.AppendLine(string.Format("texture {0}: {1}", Path(go.transform), raw.texture.name));
            }
        }
        return sb.ToString();
    }

    static string Path(Transform t)
    {
        // Joins names from the root down, for example "UI Canvas/HookIndicator/Marker".
        return t.parent == null ? t.name : Path(t.parent) + "/" + t.name;
    }
}
