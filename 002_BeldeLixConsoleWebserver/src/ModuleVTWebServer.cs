/*
 * Joins the web server module's scope pane and controller, and keeps the list of known web
 * servers. Setting the menu or the toolbar raises Changed, which the console window redraws on.
 * The list is keyed by each server's name attribute and holds one separate XmlDocument per server.
 * LoadWebs replaces the list from webservers.xml, and SaveWebs writes the whole list back in
 * sorted key order.
 */
using System;
using System.Collections;
using System.IO;
using System.Xml;
using BeldeLix.Console.Modules;
using BeldeLix.Console.Moduleweb;
using BeldeLix.Console.Resources;
using BeldeLix.Console.Resources.Configuration;

namespace BeldeLix.Console.Webserver
{
    /// <summary>
    /// The web server module: its scope pane and controller joined, its menu and toolbar, and
    /// the known web servers (id -> &lt;webserver&gt; document), kept in webservers.xml in the
    /// user's folder.
    /// Module serveurs web.
    /// </summary>
    public class ModuleVTWebServer : IModule
    {
        private readonly Config _cfgConfig;

        /// <summary>
        /// Keys are name strings kept sorted; each value is an XmlDocument whose root is a
        /// webserver element.
        /// </summary>
        private readonly SortedList _lstWebs = new SortedList();

        private IMenuEntry[] _moduleMenu;

        private IToolBarButton[] _moduleToolBar;

        public ModuleVTWebServer(Config pConfig)
        {
            _cfgConfig = pConfig;
            ModuleText = ResourceHelper.GetText(pConfig).GetText("modWebServers");
            ScopePane = new VTWebScopePane(pConfig);
            // The controller is created after the pane and receives it, so the controller can
            // reach the pane's Console.
            ScopePane.WebCtrl = new VTWebCtrl(pConfig, ScopePane);
            ScopePane.Module = this;
        }

        public event EventHandler Changed;

        public VTWebScopePane ScopePane { get; }

        public string ModuleText { get; }

        public IMenuEntry[] ModuleMenu
        {
            get => _moduleMenu;
            set
            {
                _moduleMenu = value;
                Changed?.Invoke(this, EventArgs.Empty);
            }
        }

        public IToolBarButton[] ModuleToolBar
        {
            get => _moduleToolBar;
            set
            {
                _moduleToolBar = value;
                Changed?.Invoke(this, EventArgs.Empty);
            }
        }

        public string WebsFile => Path.Combine(_cfgConfig.UserDir, "webservers.xml");

        /// <summary>
        /// This returns the live list itself, so changes made by callers are written by the next
        /// SaveWebs.
        /// </summary>
        public SortedList GetWebServerList()
        {
            return _lstWebs;
        }

        /// <summary>Reads the saved web servers again; none when the file is missing.</summary>
        public void LoadWebs()
        {
            // The list is cleared first, so entries removed from the file disappear, and a missing
            // file leaves the list empty.
            _lstWebs.Clear();
            if (File.Exists(WebsFile))
            {
                var xmlWebs = new XmlDocument();
                xmlWebs.Load(WebsFile);
                foreach (XmlElement web in xmlWebs.SelectNodes("/webservers/webserver"))
                {
                    var xmlWeb = new XmlDocument();
                    // Each server is copied into a document of its own, so it can be edited and
                    // saved apart from the file's document; of two entries with the same name, the
                    // later one wins.
                    xmlWeb.AppendChild(xmlWeb.ImportNode(web, true));
                    _lstWebs[web.GetAttribute("name")] = xmlWeb;
                }
            }
        }

        public void SaveWebs()
        {
            var xmlWebs = new XmlDocument();
            xmlWebs.AppendChild(xmlWebs.CreateElement("webservers"));
            foreach (DictionaryEntry web in _lstWebs)
            {
                // ImportNode copies each server into the new document, in the list's key order.
                xmlWebs.DocumentElement.AppendChild(xmlWebs.ImportNode(((XmlDocument)web.Value).DocumentElement, true));
            }
            // CreateDirectory does nothing when the user folder exists and creates it otherwise,
            // so Save has a folder to write into.
            Directory.CreateDirectory(_cfgConfig.UserDir);
            xmlWebs.Save(WebsFile);
        }
    }
}
