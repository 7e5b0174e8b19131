using System;
using System.IO;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Each test powers the cabinet on in a fresh work folder, as a new machine would.
public abstract class HostTest
{
    protected readonly Host host;

    protected HostTest()
    {
        string folder = Path.Combine(Path.GetTempPath(), "familybowl-" + Guid.NewGuid().ToString("N"));
        Directory.CreateDirectory(folder);
        Directory.SetCurrentDirectory(folder);
        host = new Host();
        host.Wait(1);
    }
}
