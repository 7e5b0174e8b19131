/*
 * Keeps the machine's audit counters as public static ulong fields and persists them through
 * reflection as one pipe-delimited text file named "Audits", with a ".bak" copy. StringToSave
 * writes each public field as a name and value pair, SaveData writes the primary and backup files,
 * and LoadData reads that text back into the fields by name. The static constructor clears, loads
 * and then saves once on first use of Audits. Outside home mode, the coin counters used for ticket
 * tracking are kept or zeroed depending on Adjustables.trackTicketsDispensing.
 */
using System.IO;
using System.Text;
using System;
using System.Reflection;

public class AuditAdjustablesBase
{
    /// <summary>
    /// Builds "name|value|" for each public field read with a null target, which only works for
    /// static fields. For example, coin1 = 5 and coin2 = 0 give "coin1|5|coin2|0|", always ending
    /// in a trailing '|'.
    /// </summary>
    public static string StringToSave(Type type)
    {
        FieldInfo[] fieldInfoArr = type.GetFields();
        StringBuilder sb = new StringBuilder();

        foreach (FieldInfo fieldInfo in fieldInfoArr)
        {
            sb.Append(fieldInfo.Name);
            sb.Append('|');
            sb.Append(fieldInfo.GetValue(null));
            sb.Append('|');
        }
        return sb.ToString();
    }

    public static void Clear(Type type)
    {
        FieldInfo[] fieldInfoArr = type.GetFields();

        foreach (FieldInfo fieldInfo in fieldInfoArr)
        {
            // Setting null on these ulong fields leaves each one at its default of 0.
            fieldInfo.SetValue(null, null);
        }
    }

    public static void SaveData(string filename, string data)
    {
        File.WriteAllText(filename, data);
        // The backup holds the same text, so LoadData can use it when the primary file can't be
        // read or is empty.
        File.WriteAllText(filename + ".bak", data); //Also save a backup
    }

    /// <summary>
    /// A missing, unreadable or empty primary file falls through to the ".bak" file. If both fail,
    /// the text is empty and no field changes.
    /// </summary>
    public static void LoadData(string filename, Type type)
    {
        string file;
        try
        {
            file = File.ReadAllText(filename);
        }
        catch
        {
            file = string.Empty;
        }

        if (file.Equals(string.Empty))
        {
            try
            {
                file = File.ReadAllText(filename + ".bak");
            }
            catch
            {
                file = string.Empty;
            }
        }

        string[] data = file.Split('|');
        // The bound of Length - 1 skips the empty last entry left by the trailing '|'. For
        // "coin1|5|", the entries are ["coin1","5",""]: i=0 reads the name, i++ moves to the value
        // at 1, then the loop's i++ makes 2, which ends it.
        for (int i = 0; i < data.Length - 1; i++)
        {
            string fieldString = data[i++];
            FieldInfo fieldInfo = type.GetField(fieldString);
            // Names with no matching public field are skipped, so old or unknown entries in the
            // file are ignored.
            if (fieldInfo != null)
            {
                // Convert.ChangeType parses the text into the field's type; text that isn't a
                // valid number throws here.
                fieldInfo.SetValue(null, Convert.ChangeType(data[i], fieldInfo.FieldType));
            }
        }
    }
}

public class Audits : AuditAdjustablesBase
{
    public static ulong coin1;
    public static ulong coin2;
    public static ulong dba;
    public static ulong unusedCoins;
    public static ulong coinsAtBoot;
    public static ulong totalPlays;
    public static ulong onePlayerGames;
    public static ulong twoPlayerGames;
    public static ulong threePlayerGames;
    public static ulong fourPlayerGames;
    public static ulong fourPlayerTournaments;
    public static ulong eightPlayerTournaments;
    public static ulong threeFrameGamesStarted;
    public static ulong threeFrameGames1Continue;
    public static ulong threeFrameGames2Continue;
    public static ulong gamesPlayed;
    public static ulong gamesFinished;
    public static ulong averageScore;
    public static ulong totalScore;
    public static ulong gamesOver100;
    public static ulong gamesOver200;
    public static ulong num300Games;
    public static ulong strikesAttempted;
    public static ulong strikesConverted;
    public static ulong sparesAttempted;
    public static ulong sparesConverted;
    public static ulong totalThrows;
    public static ulong totalGutterballs;
    public static ulong averageBallVelFirstThrow;
    public static ulong averageBallVelAllThrows;
    public static ulong replays;
    public static ulong replaysSkipped;
    public static ulong nudeBowlFrames;
    public static ulong beerFrameStrikes;
    public static ulong redPinStrikes;
    public static ulong peterPlays;
    public static ulong loisPlays;
    public static ulong brianPlays;
    public static ulong stewiePlays;
    public static ulong chrisPlays;
    public static ulong megPlays;
    public static ulong quagmirePlays;
    public static ulong clevelandPlays;
    public static ulong peterGames;
    public static ulong loisGames;
    public static ulong brianGames;
    public static ulong stewieGames;
    public static ulong chrisGames;
    public static ulong megGames;
    public static ulong quagmireGames;
    public static ulong clevelandGames;
    public static ulong peterTotalScore;
    public static ulong loisTotalScore;
    public static ulong brianTotalScore;
    public static ulong stewieTotalScore;
    public static ulong chrisTotalScore;
    public static ulong megTotalScore;
    public static ulong quagmireTotalScore;
    public static ulong clevelandTotalScore;
    public static ulong peterAvgScore;
    public static ulong loisAvgScore;
    public static ulong brianAvgScore;
    public static ulong stewieAvgScore;
    public static ulong chrisAvgScore;
    public static ulong megAvgScore;
    public static ulong quagmireAvgScore;
    public static ulong clevelandAvgScore;

    /// <summary>
    /// This is still a public static field, so it is saved and loaded with the audits.
    /// </summary>
    public static ulong ticketsToDispense;  // This is a temporary value that tracks any un-completed tickets, NOT related to the audits.
    public static ulong ticketsWon;
    public static ulong printerCoupon1Earned;
    public static ulong printerCoupon2Earned;
    public static ulong printerCoupon3Earned;
    public static ulong printerCoupon4Earned;

    /// <summary>
    /// Runs once, before Audits is first used. The closing Save rewrites the file, so any field
    /// that was missing from the loaded text is written with its current value.
    /// </summary>
    static Audits()
    {
        if (HardwareSettings.IsHomeMode())
        {
            Clear();
            Load();
        }
        else
        {
            Audits.ticketsToDispense = 0;
            Clear();
            Audits.unusedCoins = 0;
            Audits.coinsAtBoot = 0;
            Load();

            //If tracking is on mirror unusedCoins to coinsAtBoot
            if (Adjustables.trackTicketsDispensing == 1)
            {
                // With tracking on, coinsAtBoot starts each run equal to the unusedCoins value
                // that was loaded.
                Audits.coinsAtBoot = Audits.unusedCoins;
            }
            else
            {
                Audits.coinsAtBoot = 0;
                Audits.unusedCoins = 0;
            }
        }

        //Make sure all the files have the full field set
        Save();
    }

    public static void Load()
    {
        LoadData("Audits", typeof(Audits));
    }

    public static void Save()
    {
        SaveData("Audits", StringToSave(typeof(Audits)));
    }

    public static void Clear()
    {
        if (HardwareSettings.IsHomeMode())
        {
            Clear(typeof(Audits));
        }
        else
        {
            Audits.ticketsToDispense = 0;
            ulong savedUnusedCoins = Audits.unusedCoins;
            ulong savedCoinsAtBoot = Audits.coinsAtBoot;
            // Only a value of 0 drops the two coin counters. Any other value carries them across
            // the reflective clear unchanged.
            if (Adjustables.trackTicketsDispensing == 0)
            {
                savedUnusedCoins = 0;
                savedCoinsAtBoot = 0;
            }
            Clear(typeof(Audits));
            Audits.unusedCoins = savedUnusedCoins;
            Audits.coinsAtBoot = savedCoinsAtBoot;
        }
    }
}
