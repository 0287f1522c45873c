using System.Net;

namespace IpHlpApidotnet
{
    public static class Utils
    {
        /// <summary>
        /// Orders end points by their address bytes as numbers (IPv4 before IPv6), then by port.
        /// </summary>
        public static int CompareIPEndPoints(IPEndPoint first, IPEndPoint second)
        {
            byte[] FirstBytes = first.Address.GetAddressBytes();
            byte[] SecondBytes = second.Address.GetAddressBytes();
            if (FirstBytes.Length != SecondBytes.Length)
                return FirstBytes.Length.CompareTo(SecondBytes.Length);

            for (int i = 0; i < FirstBytes.Length; i++)
            {
                if (FirstBytes[i] != SecondBytes[i])
                    return FirstBytes[i].CompareTo(SecondBytes[i]);
            }
            return first.Port.CompareTo(second.Port);
        }
    }
}
