/*
 * Checks that SortConnectionsByLocalAddress compares addresses numerically, not as text.
 */
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using IpHlpApidotnet;
using Xunit;

public class SortConnectionsByLocalAddressTests
{
    private static TCPUDPConnection Connection(ProtocolType protocol, string address, int port)
    {
        return new TCPUDPConnection { Protocol = protocol, Local = new IPEndPoint(IPAddress.Parse(address), port) };
    }

    [Fact]
    public void SortsByAddressNumbersThenPortThenTcpFirst()
    {
        // The input order is scrambled on purpose: the UDP entry comes before the TCP entry with
        // the same end point.
        var list = new List<TCPUDPConnection>
        {
            Connection(ProtocolType.Udp, "10.0.0.2", 53),
            Connection(ProtocolType.Tcp, "10.0.0.2", 53),
            Connection(ProtocolType.Tcp, "10.0.0.1", 8080),
            Connection(ProtocolType.Udp, "9.255.0.1", 80),
            Connection(ProtocolType.Tcp, "10.0.0.1", 80),
        };
        list.Sort(new SortConnectionsByLocalAddress());
        Assert.Equal(new[] { "Udp 9.255.0.1:80", "Tcp 10.0.0.1:80", "Tcp 10.0.0.1:8080", "Tcp 10.0.0.2:53", "Udp 10.0.0.2:53" },
            list.Select(c => c.Protocol + " " + c.Local));
    }
}
