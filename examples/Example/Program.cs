/*
 * Command-line front end for the shared AppSettings.Default object. It loads that object from
 * CONFIG, changes it with each KIND VALUE pair, saves it back to the same path and then prints it.
 * Connections given with tcp or udp go only into a local list, which is sorted and printed but
 * never saved. The exit code is 0 on success and 1 for a usage error.
 */
using System;
using System.Collections.Generic;
using System.Net;
using System.Net.Sockets;
using IpHlpApidotnet;
using Microsoft.Win32;

namespace Example
{
    /// <summary>
    /// Loads the settings from CONFIG, applies each KIND VALUE pair, saves them back and prints
    /// the lists, the startup flag and the connections sorted by local address.
    /// </summary>
    public class Program
    {
        private const string Usage = "usage: Example.exe CONFIG [app NAME | proxy ADDRESS:PORT | tcp ADDRESS:PORT | udp ADDRESS:PORT | startup on|off]...";

        /// <summary>
        /// Splits at the last colon so that IPv6 addresses keep their own colons: "::1:3128"
        /// becomes address ::1 and port 3128.
        /// </summary>
        private static IPEndPoint ParseEndPoint(string Value)
        {
            int Colon = Value.LastIndexOf(':');
            return new IPEndPoint(IPAddress.Parse(Value.Substring(0, Colon)), int.Parse(Value.Substring(Colon + 1)));
        }

        public static int Main(string[] args)
        {
            if (args.Length == 0)
            {
                Console.Error.WriteLine(Usage);
                return 1;
            }
            // Loading comes before the loop, so the pairs are added on top of what CONFIG already
            // holds.
            AppSettings.Default.Load(args[0]);

            List<TCPUDPConnection> Connections = new List<TCPUDPConnection>();
            // Arguments after CONFIG are read in pairs: args[i] is the kind and args[i + 1] is its
            // value.
            for (int i = 1; i < args.Length; i += 2)
            {
                string Value = args[i + 1];
                switch (args[i])
                {
                    case "app":
                        AppSettings.Default.MonitoredApplicationsList.Add(Value);
                        break;
                    case "proxy":
                        AppSettings.Default.ProxiesList.Add(ParseEndPoint(Value));
                        break;
                    case "tcp":
                    case "udp":
                        TCPUDPConnection Connection = new TCPUDPConnection();
                        Connection.Local = ParseEndPoint(Value);
                        // Only "tcp" or "udp" reach this line, so anything that is not "tcp" is
                        // UDP.
                        Connection.Protocol = args[i] == "tcp" ? ProtocolType.Tcp : ProtocolType.Udp;
                        Connections.Add(Connection);
                        break;
                    case "startup":
                        // Windows always has the Run key; Mono's registry starts without it.
                        Registry.CurrentUser.CreateSubKey("Software\\Microsoft\\Windows\\CurrentVersion\\Run").Close();
                        // The comparison is exact and case-sensitive, so "ON" or any other word
                        // turns startup off.
                        AppSettings.Default.LaunchOnStartup = Value == "on";
                        break;
                    default:
                        Console.Error.WriteLine(Usage);
                        // This return comes before Save, so an unknown kind leaves CONFIG
                        // unwritten.
                        return 1;
                }
            }
            AppSettings.Default.Save(args[0]);

            foreach (string Application in AppSettings.Default.MonitoredApplicationsList)
                Console.WriteLine("app " + Application);
            foreach (IPEndPoint Proxy in AppSettings.Default.ProxiesList)
                Console.WriteLine("proxy " + Proxy);
            Console.WriteLine("startup " + (AppSettings.Default.LaunchOnStartup ? "on" : "off"));
            Connections.Sort(new SortConnectionsByLocalAddress());
            foreach (TCPUDPConnection Connection in Connections)
                Console.WriteLine(Connection.Protocol.ToString().ToLower() + " " + Connection.Local);
            return 0;
        }
    }
}
