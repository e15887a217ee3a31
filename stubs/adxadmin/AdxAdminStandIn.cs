// Stand-in for the admin server that runs on each host and the client that reaches it. The real
// server commands other machines and is not rebuilt here: this one answers, in process, from
// files in the folder named by the setting adxadmin.dir:
//   <host name>.xml   one file a host, written by the user:
//     <host>
//       <component name="WEB1" family="WEB" component.web.path="/opt/web1"/>   (server = the host)
//       <webserver name="WEB1">          what that web server answers, one element a command:
//         <webserver><module name="WEB1"><component.web.servername>host</component.web.servername>
//           ...</module></webserver>      settings screen (its configuration)
//         <services>...</services> <folders>...</folders> <webservices>...</webservices>
//         <getx3world><solutions>...</solutions></getx3world>
//       </webserver>
//     </host>
//   locks.txt         the locks, one line "host/web server=holder" each; a lock held by another
//                     holder (another console) is refused.
// A request is <x3webadmin><request command="..." webserver="..."/></x3webadmin>; the reply is
// <x3webadmin><reply status="OK|ERROR"><data>(the element's content)</data><message/></reply></x3webadmin>.
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Xml;
using BeldeLix.Console.Resources.Configuration;

namespace BeldeLix.Console.Comm.Client
{
    /// <summary>A connection to a host's admin server.</summary>
    public interface ISadFsq
    {
        /// <summary>CST_RESPONSE_OK, or the reason of the failure.</summary>
        string Connect();

        void Close();

        /// <summary>Sends an x3webadmin request and gives the reply document's text.</summary>
        string Request(string pXmlRequest);
    }

    public static class ClientBuilder
    {
        public static ISadFsq NewSadfsq(IServer pServer, Config pConfig)
        {
            return new SadFsqStandIn(pServer.Name, pConfig.GetPath("adxadmin.dir") ?? Path.Combine(pConfig.UserDir, "adxadmin"));
        }
    }

    internal class SadFsqStandIn : ISadFsq
    {
        private static readonly string _holder =
            Environment.UserName + "@" + Environment.MachineName + ":" + Process.GetCurrentProcess().Id;

        private readonly string _host;
        private readonly string _dir;
        private XmlDocument _hostXml;

        internal SadFsqStandIn(string pHost, string pDir)
        {
            _host = pHost;
            _dir = pDir;
        }

        public string Connect()
        {
            string file = Path.Combine(_dir, _host + ".xml");
            if (!File.Exists(file))
            {
                return "Unknown host: " + _host + " (no admin server answers)";
            }
            _hostXml = new XmlDocument();
            _hostXml.Load(file);
            return AdxServer.CST_RESPONSE_OK;
        }

        public void Close()
        {
            _hostXml = null;
        }

        public string Request(string pXmlRequest)
        {
            var request = new XmlDocument();
            request.LoadXml(pXmlRequest);
            var order = (XmlElement)request.SelectSingleNode("/x3webadmin/request");
            string command = order.GetAttribute("command");
            string webId = order.GetAttribute("webserver");
            if (_hostXml == null)
            {
                return Reply(null, "Not connected to " + _host);
            }
            if (command == "components")
            {
                var components = _hostXml.SelectNodes("/host/component").Cast<XmlElement>().ToList();
                components.ForEach(c => { if (!c.HasAttribute("server")) c.SetAttribute("server", _host); });
                return Reply(string.Concat(components.Select(c => c.OuterXml)), null);
            }
            var web = (XmlElement)_hostXml.SelectSingleNode("/host/webserver[@name='" + webId.Replace("'", "") + "']");
            if (web == null)
            {
                return Reply(null, "Unknown web server " + webId + " on " + _host);
            }
            if (command == "lock" || command == "unlock")
            {
                return Reply("", Lock(_host + "/" + webId, command == "lock"));
            }
            XmlNode screen = web.SelectSingleNode(command);
            return screen == null ? Reply(null, "No answer for " + command + " on " + webId) : Reply(screen.InnerXml, null);
        }

        /// <summary>Takes or releases a lock in locks.txt; the refusal's reason, or null.</summary>
        private string Lock(string pKey, bool pLock)
        {
            string file = Path.Combine(_dir, "locks.txt");
            var locks = File.Exists(file) ? File.ReadAllLines(file).Where(l => l.Contains("=")).ToList() : new List<string>();
            string held = locks.FirstOrDefault(l => l.Substring(0, l.IndexOf('=')) == pKey);
            if (held != null && held != pKey + "=" + _holder)
            {
                return "Web server " + pKey + " is locked by " + held.Substring(held.IndexOf('=') + 1);
            }
            locks.Remove(held);
            if (pLock)
            {
                locks.Add(pKey + "=" + _holder);
            }
            File.WriteAllLines(file, locks);
            return null;
        }

        private static string Reply(string pData, string pError)
        {
            var reply = new XmlDocument();
            reply.LoadXml("<x3webadmin><reply/></x3webadmin>");
            var root = (XmlElement)reply.DocumentElement.FirstChild;
            root.SetAttribute("status", pError == null ? AdxServer.CST_RESPONSE_OK : "ERROR");
            root.AppendChild(reply.CreateElement("data")).InnerXml = pData ?? "";
            root.AppendChild(reply.CreateElement("message")).InnerText = pError ?? "";
            return reply.OuterXml;
        }
    }
}
