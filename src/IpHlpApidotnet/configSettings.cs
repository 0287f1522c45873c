/*
 * Lists that skip duplicates on Add: application names are trimmed and lower-cased before storing
 * and matching, and proxies match by address and port. Both hide List methods with new, so calls
 * through a List<T> reference bypass these checks.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Net;

namespace IpHlpApidotnet
{
    [Serializable()]
    public class MonitoredApplicationsList : List<string>
    {
        public new void Add(string Item)
        {
            // Contains normalizes the same way, so " MyApp.exe" then "myapp.exe" store one entry.
            if (!Contains(Item))
                base.Add(Item.Trim().ToLower());
        }

        public new bool Contains(string Item)
        {
            return base.Contains(Item.Trim().ToLower());
        }
    }

    [Serializable()]
    public class ProxiesList : List<IPEndPoint>
    {
        public new void Add(IPEndPoint Item)
        {
            if (!Contains(Item))
                base.Add(Item);
        }

        /// <summary>
        /// Compares by address value and port, not by reference, for IPv4 and IPv6 alike.
        /// </summary>
        public new bool Contains(IPEndPoint Item)
        {
            foreach (var ProxyAddressAndPort in this)
            {
                if (ProxyAddressAndPort.Address.Equals(Item.Address) && ProxyAddressAndPort.Port == Item.Port)
                    return true;
            }
            return false;
        }
    }
}
