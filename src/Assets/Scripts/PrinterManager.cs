/*
 * Drives a receipt printer over serial port 0. Each formatting method builds a short byte command
 * and sends it with SerialIO, and Print sends ASCII text followed by a line feed. PrintPrizes
 * picks the coupons a finished player earns, and PrintPrize lays out each coupon from per-type
 * printout text. That text is kept in a ten-slot list, saved to and loaded from a text file with
 * one line per slot. While the printer is enabled, Update polls its status every five seconds
 * through a coroutine that shows or hides the PrinterStatus graphic.
 */
using System.Collections.Generic;
using System.IO;
using System.Text;
using UnityEngine;
using UnityEngine.UI;

public class PrinterManager : MonoBehaviour
{
    const string PrintoutFileName = "PrinterText";

    /// <summary>
    /// Every command, text line and status request goes through this one port.
    /// </summary>
    const int SerialPort0 = 0;

    /// <summary>
    /// Seconds between the status polls started by Update.
    /// </summary>
    const float PaperCheckInterval = 5f;

    public enum Justification { LEFT, CENTER, RIGHT };

    public enum FontSize { REGULAR, DOUBLE };

    public enum FontType { SMALL_FONT, LARGE_FONT };

    public enum PaperCut { FULL, HALF, NONE };

    public enum Status { OK, PAPER_LOW, PAPER_EMPTY };

    /// <summary>
    /// SCORE1 to SCORE3 are 0 to 2, so PrintPrizes can cast the index of the winning score straight
    /// to its type, and every type is used as an index into printoutText.
    /// </summary>
    public enum PrintoutType { SCORE1, SCORE2, SCORE3, RED_PIN_STRIKE, LOCATION, NUM_PRINTOUT_TYPES };

    // serial print strings
    List<string> printoutText;

    bool waitingForStatus;
    PrinterStatus statusGraphic;
    Status status;
    float statusTimer;

    private void Start()
    {
        // SERIAL PORT - enable serial port printing
        SerialIO.Init();

        // Port 0 initially is for printing only
        SerialIO.OpenPort(SerialPort0, SerialIO.PortMode.SP_PORTMODE_MSGWRITE);

        printoutText = new List<string>();
        // The ten empty slots must exist before LoadPrintoutData, because loading only overwrites
        // existing slots and Get/SetPrintoutText only accept indexes below Count.
        for (int i = 0; i < 10; i++)
        {
            printoutText.Add(string.Empty);
        }
        LoadPrintoutData();

        GameObject go = GameObject.Find("LoadingScreenCanvas");
        statusGraphic = go.transform.Find("PrinterStatus").GetComponent<PrinterStatus>();
        // The graphic starts hidden; only a status reply showing low or empty paper turns it on.
        statusGraphic.gameObject.SetActive(false);

        status = Status.OK;

        Reset();

        // Keeps the manager alive across scene loads, so the port stays open until OnDestroy.
        DontDestroyOnLoad(this);
    }

    public void Print(string textToPrint)
    {
        // Encoding.ASCII turns characters outside ASCII into '?'. The line feed after each Print
        // puts consecutive calls on separate lines.
        byte[] buf = Encoding.ASCII.GetBytes(textToPrint);
        SerialIO.SendMessage(ref buf, buf.Length, SerialPort0);
        LineFeed();
    }

    public void LineFeed(int numLines = 1)
    {
        byte[] buf = new byte[] { 10 };
        for (int i = 0; i < numLines; i++)
        {
            SerialIO.SendMessage(ref buf, 1, SerialPort0);
        }
    }

    public void SetFont(FontType font, FontSize size = FontSize.REGULAR)
    {
        // The third byte picks the font: 1 for SMALL_FONT, 2 for LARGE_FONT. DOUBLE ORs in 48, so
        // LARGE_FONT with DOUBLE sends 50 and SMALL_FONT with DOUBLE sends 49.
        byte[] buf = new byte[] { 27, 33, 0 };

        if (font == FontType.SMALL_FONT)
            buf[2] = 1;
        else if (font == FontType.LARGE_FONT)
            buf[2] = 2;

        if (size == FontSize.DOUBLE)
            buf[2] |= 48;

        SerialIO.SendMessage(ref buf, buf.Length, SerialPort0);
    }

    public void Justify(Justification mode)
    {
        // The third byte is the enum's position: LEFT 0, CENTER 1, RIGHT 2.
        byte[] buf = new byte[] { 27, 97, 0 };
        if (mode == Justification.LEFT)
            buf[2] = 0;
        else if (mode == Justification.CENTER)
            buf[2] = 1;
        else if (mode == Justification.RIGHT)
            buf[2] = 2;

        SerialIO.SendMessage(ref buf, buf.Length, SerialPort0);
    }

    public void SetPaperCut(PaperCut cutLevel)
    {
        // One line is fed before the cut and three after it. NONE still gets both feeds but no cut
        // command; FULL sends 0 as the third byte and HALF sends 1.
        LineFeed();

        byte[] buf = new byte[] { 29, 86, 1 };
        
        if (cutLevel == PaperCut.FULL)
            buf[2] = 0x00;
        else if (cutLevel == PaperCut.HALF)
            buf[2] = 0x01;

        if (cutLevel != PaperCut.NONE)
            SerialIO.SendMessage(ref buf, buf.Length, SerialPort0);

        LineFeed(3);
    }

    public void PrintTest()
    {
        // Starts with Reset, then sends each justification and font setting the sheet needs before
        // any text.
        Reset();

        Justify(Justification.CENTER);
        SetFont(FontType.LARGE_FONT, FontSize.DOUBLE);
        LineFeed(5);
        Print("TEST PRINTOUT");
        Print("ONLY A TEST");

        SetFont(FontType.SMALL_FONT, FontSize.DOUBLE);

        Print("01/01/0000");
        Print("YOUR LOCATION HERE");
        Print("ACCOMPLISHED!!");
        Print("FREE FREE!!");

        SetFont(FontType.LARGE_FONT, FontSize.DOUBLE);
        Print("TEST PRINTOUT");
        Print("ONLY A TEST");
        SetFont(FontType.SMALL_FONT, FontSize.DOUBLE);

        LineFeed(10);

        SetPaperCut(PaperCut.HALF);
    }

    // At game end: the coupon of the highest achievement score the player reached, and the red pin strike coupon
    // (besides a score coupon only when redPinAlwaysPrint is on); a coupon prints only when it has printout text.
    public void PrintPrizes(Player player)
    {
        if (Adjustables.printerEnabled != 1)
            return;

        // Example: thresholds 100, 150 and 0 with a score of 160 give prize 1. Index 0 qualifies
        // first, index 1 qualifies with a higher threshold, and the 0 threshold is skipped as
        // disabled.
        int[] scores = { Adjustables.printedAchievementScore1, Adjustables.printedAchievementScore2, Adjustables.printedAchievementScore3 };
        int prize = -1;
        for (int i = 0; i < scores.Length; i++)
        {
            if (scores[i] > 0 && player.GetScore() >= scores[i] && (prize < 0 || scores[i] > scores[prize]))
                prize = i;
        }

        // The title carries the score, e.g. "YOU BOWLED 160". printed stays false if no threshold
        // was reached or the chosen coupon has no text. The audit counter follows the prize index,
        // and index 2 falls to the last branch.
        bool printed = prize >= 0 && PrintPrize((PrintoutType)prize, "YOU BOWLED " + player.GetScore());
        if (printed && prize == 0)
            Audits.printerCoupon1Earned++;
        else if (printed && prize == 1)
            Audits.printerCoupon2Earned++;
        else if (printed)
            Audits.printerCoupon3Earned++;

        // Needs at least one red pin strike; its counter rises only if PrintPrize actually
        // printed.
        if (player.GetNumRedPinStrikes() > 0 && (!printed || Adjustables.redPinAlwaysPrint == 1) && PrintPrize(PrintoutType.RED_PIN_STRIKE, "RED PIN STRIKE"))
            Audits.printerCoupon4Earned++;
    }

    // Laid out as PrintTest lays out its sheet
    bool PrintPrize(PrintoutType type, string title)
    {
        // Empty text switches a coupon off: nothing is sent and the caller counts no coupon.
        if (GetPrintoutText(type) == string.Empty)
            return false;

        Reset();
        Justify(Justification.CENTER);
        SetFont(FontType.LARGE_FONT, FontSize.DOUBLE);
        Print(title);
        SetFont(FontType.SMALL_FONT, FontSize.DOUBLE);
        // The date comes from the local clock as month/day/year. The location line prints even
        // when empty, leaving a blank line.
        Print(System.DateTime.Now.ToString("MM/dd/yyyy"));
        Print(GetPrintoutText(PrintoutType.LOCATION));
        Print(GetPrintoutText(type));
        SetPaperCut(PaperCut.HALF);
        return true;
    }

    public void Reset()
    {
        byte[] buf = new byte[] { 27, 64 };
        SerialIO.SendMessage(ref buf, buf.Length, SerialPort0);
    }

    // returns false if printing in progress or printer off or unavailable
    public bool IsReady()
    {
        return true;
    }

    private void Update()
    {
        if (Adjustables.printerEnabled == 1)
        {
            // statusTimer starts at 0, so the first poll runs on the first frame the printer is
            // enabled, then every PaperCheckInterval seconds.
            if (Time.time > statusTimer)
            {
                TriggerStatusCheck();
                statusTimer = Time.time + PaperCheckInterval;
            }
        }
    }

    private void SetStatus(Status newStatus)
    {
        status = newStatus;
    }

    public Status GetStatus()
    {
        return status;
    }

    public void TriggerStatusCheck()
    {
        StartCoroutine(GetStatusResults());
    }

    System.Collections.Generic.IEnumerator<WaitForSeconds> GetStatusResults()
    {
        // The request buffer is reused to receive the two-byte reply.
        byte[] msg = new byte[] { 28, 118 };

        SerialIO.SendMessage(ref msg, msg.Length, SerialPort0);
        
        // wait 1 second for a response
        yield return new WaitForSeconds(1f);  // need delay to allow printer to 'think'

        // A failed read counts as OK and hides the graphic.
        if (SerialIO.RecvMessage(ref msg, 2, SerialPort0))
        {
            // Bit 0x10 of the first reply byte is tested before 0x04, so when both are set the
            // empty state wins.
            if ((msg[0] & 0x10) != 0)
            {
                statusGraphic.gameObject.SetActive(true);
                statusGraphic.Activate(Status.PAPER_EMPTY);
                SetStatus(Status.PAPER_EMPTY);
            }
            else if ((msg[0] & 0x04) != 0)
            {
                statusGraphic.gameObject.SetActive(true);
                statusGraphic.Activate(Status.PAPER_LOW);
                SetStatus(Status.PAPER_LOW);
            }
            else
            {
                statusGraphic.gameObject.SetActive(false);
                SetStatus(Status.OK);
            }
        }
        else
        {
            statusGraphic.gameObject.SetActive(false);
            SetStatus(Status.OK);
        }
    }

    public void ClearPrintoutText()
    {
        // The ten slots stay; only their text is blanked.
        for (int i = 0; i < printoutText.Count; i++)
        {
            printoutText[i] = string.Empty;
        }
    }

    public void SetPrintoutText(PrinterManager.PrintoutType type, string text)
    {
        int index = (int)type;
        if (type == 0 && printoutText.Count == 0 || (index >= 0 && index < printoutText.Count))
        {
            printoutText[index] = text;
        }
    }

    public string GetPrintoutText(PrinterManager.PrintoutType type)
    {
        string ret = string.Empty;
        int index = (int)type;
        // Types outside the list give an empty string, which PrintPrize treats as a disabled
        // coupon.
        if (index >= 0 && index < printoutText.Count)
        {
            ret = printoutText[index];
        }
        return ret;
    }

    public void SavePrintoutData()
    {
        // The file name is relative, so it resolves against the process's working directory; one
        // line is written per slot.
        using (StreamWriter outputFile = new StreamWriter(PrintoutFileName))
        {
            foreach (string str in printoutText)
            {
                outputFile.WriteLine(str);
            }
            outputFile.Close();
        }
    }

    public void LoadPrintoutData()
    {
        // With no file, the empty slots created in Start remain.
        if (File.Exists(PrintoutFileName))
        {
            string str = string.Empty;
            int idx = 0;
            try
            {
                using (StreamReader inputFile = new StreamReader(PrintoutFileName))
                {
                    while ((str = inputFile.ReadLine()) != null)
                    {
                        // Lines past the last slot are read but dropped.
                        if (idx < printoutText.Count)
                        {
                            printoutText[idx] = str;
                            idx++;
                        }
                    }
                    inputFile.Close();
                }
            }
            catch
            {
                // Any read error blanks every slot, including ones already loaded.
                ClearPrintoutText();
            }
        }
    }

    private void OnDestroy()
    {
        // SERIAL PORT - close serial port
        SerialIO.Shutdown();
    }
}
