/*
 * Holds a connection's local end point and protocol. Both properties read and write their backing
 * fields with no checks.
 */
using System.Net;
using System.Net.Sockets;

namespace IpHlpApidotnet
{
    public class TCPUDPConnection
    {
        private IPEndPoint _Local;
        private ProtocolType _Protocol;

        public IPEndPoint Local
        {
            get { return _Local; }
            set { _Local = value; }
        }

        public ProtocolType Protocol
        {
            get { return _Protocol; }
            set { _Protocol = value; }
        }
    }
}
