/*
 * Checks that each typed host command given a missing or unrecognised word answers with a one-line
 * usage message and keeps running; for paper and cards an unknown state is echoed before the
 * usage.
 */
using Xunit;

// The host's typed commands.
public class HostTests : HostTest
{
    [Fact]
    public void AMissingOrMistypedWordIsAnsweredInALineAndTheRunGoesOn()
    {
        Assert.Equal("press takes a switch name\n", host.Do("press"));
        Assert.Equal("hold takes a switch name\n", host.Do("hold"));
        Assert.Equal("key takes a key name\n", host.Do("key"));
        Assert.Equal("type takes text\n", host.Do("type"));
        Assert.Equal("paper takes ok, low, empty\n", host.Do("paper"));
        Assert.Equal("unknown state lo: paper takes ok, low, empty\n", host.Do("paper lo"));
        Assert.Equal("unknown state jamed: cards takes ready, empty, jammed\n", host.Do("cards jamed"));
    }
}
