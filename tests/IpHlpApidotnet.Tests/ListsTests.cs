/*
 * Tests the two list types. Application names are stored in one normal form, and proxy end points
 * that are already in the list are not added again.
 */
using System.Net;
using IpHlpApidotnet;
using Xunit;

public class ListsTests
{
    [Fact]
    public void MonitoredApplicationsAreStoredTrimmedLowerCaseOnce()
    {
        var list = new MonitoredApplicationsList();
        list.Add(" Firefox.EXE ");
        // " Firefox.EXE " and "firefox.exe" normalize to the same name, so only one entry is kept.
        list.Add("firefox.exe");

        Assert.Equal(new[] { "firefox.exe" }, list);
        // Contains normalizes its argument in the same way.
        Assert.True(list.Contains("FIREFOX.exe "));
        Assert.False(list.Contains("skype.exe"));
    }

    [Fact]
    public void ProxiesDropEndPointsAlreadyListed()
    {
        var list = new ProxiesList();
        list.Add(new IPEndPoint(IPAddress.Parse("192.0.2.1"), 3128));
        list.Add(new IPEndPoint(IPAddress.Parse("192.0.2.1"), 3128));
        list.Add(new IPEndPoint(IPAddress.Parse("192.0.2.1"), 8080));
        list.Add(new IPEndPoint(IPAddress.Parse("::1"), 3128));
        list.Add(new IPEndPoint(IPAddress.Parse("::1"), 3128));

        // Of the five adds, the two repeats of an equal address and port are dropped. A different
        // port counts as a new entry, so three remain.
        Assert.Equal(3, list.Count);
    }
}
