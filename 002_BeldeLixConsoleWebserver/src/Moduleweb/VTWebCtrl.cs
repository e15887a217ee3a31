using System;
using System.Collections.Generic;
using System.Text;
using System.Xml;
using BeldeLix.Console.AdxComponents;
using BeldeLix.Console.Comm;
using BeldeLix.Console.Comm.Client;
using BeldeLix.Console.Resources;
using BeldeLix.Console.Resources.Configuration;
using BeldeLix.Console.Resources.Texts;
using BeldeLix.Console.Webserver;
using BeldeLix.Console.Webserver.ResultPanes;

namespace BeldeLix.Console.Moduleweb
{
    /// <summary>
    /// Web server module's link with the admin servers: requests (lock, unlock, screens,
    /// components) and the result view that shows each screen in the console's module panel.
    /// Contrôleur du module web : requêtes au serveur d'administration et vue des résultats.
    /// </summary>
    public class VTWebCtrl
    {
        private readonly Config _cfgConfig;

        private readonly IText _consoleTextHelper;

        private readonly VTWebScopePane _scopePane;

        private readonly VTWebResultPane _resultPane = new VTWebResultPane();

        public VTWebCtrl(Config pConfig, VTWebScopePane pScopePane)
        {
            _cfgConfig = pConfig;
            _consoleTextHelper = ResourceHelper.GetText(pConfig);
            _scopePane = pScopePane;
        }

        /// <summary>True when there is a server to send requests to.</summary>
        public bool LoadServer(IServer pServer, Config pConfig)
        {
            return pServer != null;
        }

        /// <summary>An x3webadmin request for a command, on the web server of a &lt;webserver name&gt; document.</summary>
        public string GetXmlRequest(XmlDocument pXmlWeb, string pCommand)
        {
            var request = new XmlDocument();
            request.LoadXml("<x3webadmin><request/></x3webadmin>");
            var order = (XmlElement)request.DocumentElement.FirstChild;
            order.SetAttribute("command", pCommand);
            order.SetAttribute("webserver", pXmlWeb?.DocumentElement.GetAttribute("name") ?? "");
            return request.OuterXml;
        }

        /// <summary>Sends a request; CST_RESPONSE_OK with the reply, or the admin server's message.</summary>
        public string AdxAdminRequest(XmlDocument pXmlWeb, ISadFsq pClient, string pRequest, out XmlDocument pReply)
        {
            pReply = new XmlDocument();
            pReply.LoadXml(pClient.Request(pRequest));
            if (pReply.SelectSingleNode("/x3webadmin/reply/@status")?.Value == AdxServer.CST_RESPONSE_OK)
            {
                return AdxServer.CST_RESPONSE_OK;
            }
            return pReply.SelectSingleNode("/x3webadmin/reply/message")?.InnerText;
        }

        public string AdxAdminLock(XmlDocument pXmlWeb, ISadFsq pClient)
        {
            return AdxAdminRequest(pXmlWeb, pClient, GetXmlRequest(pXmlWeb, "lock"), out _);
        }

        public string AdxAdminUnLock(XmlDocument pXmlWeb, ISadFsq pClient)
        {
            return AdxAdminRequest(pXmlWeb, pClient, GetXmlRequest(pXmlWeb, "unlock"), out _);
        }

        /// <summary>The components of the asked families installed on a host; throws with the admin server's message.</summary>
        public IList<IAdxComponent> GetItemComponentDelegate(string pServerName, string[] pFamilies)
        {
            XmlElement data = Ask(ServerProvider.GetServer(pServerName, _cfgConfig), null, "components", out string resp);
            if (data == null)
            {
                throw new InvalidOperationException(resp);
            }
            var components = new List<IAdxComponent>();
            foreach (XmlElement xmlComponent in data.SelectNodes("component"))
            {
                var component = new CAdxComponent(xmlComponent);
                if (Array.IndexOf(pFamilies, component.Family) != -1)
                {
                    components.Add(component);
                }
            }
            return components;
        }

        /// <summary>Shows the configuration (./module) of a web server's document; false when it has none.</summary>
        public bool LoadWebServer(XmlDocument pXmlWeb)
        {
            XmlNodeList module = pXmlWeb?.DocumentElement?.SelectNodes("./module");
            if (module == null || module.Count == 0)
            {
                return false;
            }
            ShowScreen(VTWebServerScreenType.WEBSERVER, ToText(module));
            return true;
        }

        /// <summary>
        /// Settings screen: the web server's configuration (its &lt;module&gt;) replaces the one in
        /// the document, which goes to the pane; the pane shows it and builds the solutions tree.
        /// </summary>
        public void LoadWebServerResultPane(XmlDocument pXmlWeb)
        {
            XmlElement data = LoadScreen(pXmlWeb, VTWebServerScreenType.WEBSERVER);
            XmlNode module = data?.SelectSingleNode("module");
            if (module == null)
            {
                ShowScreenData(VTWebServerScreenType.WEBSERVER, data);
                return;
            }
            XmlNode oldModule = pXmlWeb.DocumentElement.SelectSingleNode("./module");
            if (oldModule != null)
            {
                pXmlWeb.DocumentElement.RemoveChild(oldModule);
            }
            pXmlWeb.DocumentElement.AppendChild(pXmlWeb.ImportNode(module, true));
            _scopePane.LoadWebServer(pXmlWeb);
        }

        public void LoadServicesResultPane(XmlDocument pXmlWeb)
        {
            ShowScreenData(VTWebServerScreenType.SERVICES, LoadScreen(pXmlWeb, VTWebServerScreenType.SERVICES));
        }

        public void LoadFoldersResultPane(XmlDocument pXmlWeb)
        {
            ShowScreenData(VTWebServerScreenType.FOLDERS, LoadScreen(pXmlWeb, VTWebServerScreenType.FOLDERS));
        }

        public void LoadWebServicesResultPane(XmlDocument pXmlWeb)
        {
            ShowScreenData(VTWebServerScreenType.WEBSERVICES, LoadScreen(pXmlWeb, VTWebServerScreenType.WEBSERVICES));
        }

        /// <summary>Asks the web server's host for a screen; its data, or null once the failure is shown.</summary>
        private XmlElement LoadScreen(XmlDocument pXmlWeb, VTWebServerScreenType pScreen)
        {
            IServer server = ServerProvider.GetServer(pXmlWeb.DocumentElement.SelectSingleNode("./servername")?.InnerText, _cfgConfig);
            XmlElement data = Ask(server, pXmlWeb, pScreen.ToString().ToLowerInvariant(), out string resp);
            if (data == null)
            {
                _scopePane.Console.SetStatusText(_consoleTextHelper.GetText("errCommandLaunch"));
                ShowScreen(pScreen, _consoleTextHelper.GetText("errCommandLaunch") + Config.LocalPlatformBr + resp);
            }
            return data;
        }

        /// <summary>Shows a screen's data; nothing for a failed request, whose failure is shown already.</summary>
        private void ShowScreenData(VTWebServerScreenType pScreen, XmlElement pData)
        {
            if (pData != null)
            {
                ShowScreen(pScreen, ToText(pData.ChildNodes));
            }
        }

        /// <summary>Connects to a host and sends one command; the reply's data, or null with the reason in pResp.</summary>
        private XmlElement Ask(IServer pServer, XmlDocument pXmlWeb, string pCommand, out string pResp)
        {
            pResp = _consoleTextHelper.GetText("errConnectEchec");
            if (!LoadServer(pServer, _cfgConfig))
            {
                return null;
            }
            ISadFsq cltServer = ClientBuilder.NewSadfsq(pServer, _cfgConfig);
            pResp = cltServer.Connect();
            XmlDocument reply = null;
            if (pResp == AdxServer.CST_RESPONSE_OK)
            {
                pResp = AdxAdminRequest(pXmlWeb, cltServer, GetXmlRequest(pXmlWeb, pCommand), out reply);
                cltServer.Close();
            }
            return pResp == AdxServer.CST_RESPONSE_OK ? (XmlElement)reply.SelectSingleNode("/x3webadmin/reply/data") : null;
        }

        private void ShowScreen(VTWebServerScreenType pScreen, string pContent)
        {
            string[] titles = { "btnConfig", "btnAdmin", "btnPublications", "btnWebservices" };
            _resultPane.Show(pScreen, _consoleTextHelper.GetText(titles[(int)pScreen]), pContent);
            _scopePane.Console.SetModulePanel(_resultPane);
            // The screen ends the command that the pane's notice announced.
            _scopePane.Console.FastDialog.CloseAlert();
        }

        private static string ToText(XmlNodeList pNodes)
        {
            var text = new StringBuilder();
            var settings = new XmlWriterSettings
            {
                Indent = true, OmitXmlDeclaration = true, NewLineChars = Config.LocalPlatformBr,
                ConformanceLevel = ConformanceLevel.Fragment
            };
            using (XmlWriter writer = XmlWriter.Create(text, settings))
            {
                foreach (XmlNode node in pNodes)
                {
                    node.WriteTo(writer);
                }
            }
            return text.ToString();
        }
    }
}
