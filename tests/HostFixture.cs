using System;
using System.IO;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Each test powers the cabinet on in a fresh work folder, as a new machine would: factory adjustables,
// no audits, no choices left from a game before.
public abstract class HostTest
{
    protected readonly Host host;

    protected HostTest()
    {
        string folder = Path.Combine(Path.GetTempPath(), "familybowl-" + Guid.NewGuid().ToString("N"));
        Directory.CreateDirectory(folder);
        Directory.SetCurrentDirectory(folder);
        Adjustables.Clear();
        Audits.Clear(typeof(Audits));
        Settings.Instance.EndAttractBowling();
        Settings.Instance.IsTournament = false;
        host = new Host();
        host.Wait(1);
    }
}
