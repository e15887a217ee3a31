using System.Net;
using System.Net.Sockets;
using System.Text.RegularExpressions;
using BeldeLix.Console.Resources.Configuration;

namespace BeldeLix.Console.Comm
{
    /// <summary>A host that runs an admin server. Serveur hôte d'un serveur d'administration.</summary>
    public interface IServer
    {
        string Name { get; }
    }

    /// <summary>A host reached through its admin server.</summary>
    public class AdxServer : IServer
    {
        /// <summary>The answer of a successful connection or request.</summary>
        public const string CST_RESPONSE_OK = "OK";

        public AdxServer(string pName)
        {
            Name = pName;
        }

        public string Name { get; }
    }

    public static class ServerProvider
    {
        /// <summary>The host of that name, or null for an empty name.</summary>
        public static IServer GetServer(string pName, Config pConfig)
        {
            return string.IsNullOrEmpty(pName) ? null : new AdxServer(pName);
        }
    }

    /// <summary>Host name helpers. Outils sur les noms d'hôtes.</summary>
    public static class Server
    {
        private static readonly Regex _domainName =
            new Regex(@"^(?=.{1,253}$)([A-Za-z0-9]([A-Za-z0-9-]{0,61}[A-Za-z0-9])?\.)+[A-Za-z]([A-Za-z0-9-]{0,61}[A-Za-z0-9])?$");

        /// <summary>True for a fully qualified name: labels joined by dots, ending in a name.</summary>
        public static bool IsValidDomainName(string pName)
        {
            return pName != null && _domainName.IsMatch(pName);
        }

        /// <summary>The host's full name from name resolution, or the name itself when it cannot be resolved.</summary>
        public static string GetFullHostName(string pName, Config pConfig)
        {
            try
            {
                return Dns.GetHostEntry(pName).HostName;
            }
            catch (SocketException)
            {
                return pName;
            }
        }
    }
}
