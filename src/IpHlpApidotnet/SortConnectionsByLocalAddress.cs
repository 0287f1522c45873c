/*
 * Orders TCP/UDP connections for List sorting: first by local endpoint via
 * Utils.CompareIPEndPoints, then, on a tie, by protocol with TCP first.
 */
using System.Collections.Generic;
using System.Net.NetworkInformation;
using System.Management;
using System.Net.Sockets;

namespace IpHlpApidotnet
{
    public class SortConnectionsByLocalAddress : IComparer<TCPUDPConnection>
    {
        public virtual int CompareConnections(TCPUDPConnection first, TCPUDPConnection second)
        {
            // First sort by local end points address (ip address: port)
            int IPEndPointsResult = Utils.CompareIPEndPoints(first.Local, second.Local);
            if (IPEndPointsResult != 0)
                return IPEndPointsResult;

            // Then sort by the internet protocol
            if (first.Protocol == second.Protocol)
                return 0;

            // Same endpoint and different protocols: (TCP, UDP) gives -1, and (UDP, TCP) gives 1.
            if (first.Protocol == ProtocolType.Tcp)
                return -1;

            return 1;
        }

        /// <summary>
        /// IComparer entry point; it delegates to the virtual CompareConnections, which a subclass
        /// can override.
        /// </summary>
        public int Compare(TCPUDPConnection x, TCPUDPConnection y)
        {
            return CompareConnections(x, y);
        }
    }
}
