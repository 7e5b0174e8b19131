using System;
using System.IO;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Each test powers the cabinet on in a fresh work folder, as a new machine would: factory adjustables,
// no audits, no choices left from a game before.
public abstract class HostTest
{
    protected readonly Host host;

    /// <summary>
    /// Tests share the current folder and static Adjustables, Audits and Settings, which is why
    /// parallel runs are disabled above.
    /// </summary>
    protected HostTest()
    {
        // A new folder each time, so that no files are left from another test.
        string folder = Path.Combine(Path.GetTempPath(), "familybowl-" + Guid.NewGuid().ToString("N"));
        Directory.CreateDirectory(folder);
        Directory.SetCurrentDirectory(folder);
        // Reset before the Host is created, so the boot sees factory values.
        Adjustables.Clear();
        Audits.Clear(typeof(Audits));
        Settings.Instance.EndAttractBowling();
        Settings.Instance.IsTournament = false;
        host = new Host();
        // One second lets the boot reach Attract.
        host.Wait(1);
    }

    // In the operator menus: rolls the trackball down, one item at a time, to the item with that help text.
    protected void GoTo(string help)
    {
        Text helpText = GameObject.Find("HelpText").GetComponent<Text>();
        // At most 30 steps of one item each; the assert then names the help text that was not
        // found.
        for (int i = 0; i < 30 && !helpText.text.Contains(help); i++)
        {
            host.Do("roll 0 -150");
            host.Wait(0.1f);
        }
        Assert.Contains(help, helpText.text);
    }

    protected void Pick(string help)
    {
        GoTo(help);
        host.Do("press select");
        host.Wait(0.2f);
    }

    // Loads the operator menus.
    protected void Open()
    {
        SceneManager.LoadScene("Adjustables");
        host.Wait(0.5f);
    }

    // Operator menus › Diagnostics › the page with that help text.
    protected void OpenDiagnostics(string help)
    {
        Open();
        Pick("Run system diagnostics");
        Pick(help);
    }
}
