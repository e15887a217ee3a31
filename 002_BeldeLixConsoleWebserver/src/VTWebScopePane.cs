/*
 * Shows the known web servers as tree elements in a console scope pane and keeps the module's
 * menus and toolbars in step with whether an element is selected. New and deleted servers are
 * written to the module's web server list and saved, and the tree is rebuilt from that list, keyed
 * by each document's root "name" attribute. Opening a server, or one of its solution or folder
 * nodes, connects to its host, takes an admin lock through WebCtrl and loads a result pane; the
 * lock held on the previously opened server is released first. oldSelectedElement is the shared
 * record of which element's server holds the lock, and ScopePaneUnload releases it. LoadWebServer
 * fetches a server's solution list, caching the reply inside the passed document, and
 * BuildTreeView turns it into child nodes.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Reflection;
using System.Security;
using System.Windows.Forms;
using System.Xml;
using BeldeLix.Console.AdxComponents; // pour netAdxComponentProvider.CAdxComponentProvider;
using BeldeLix.Console.Comm.Client;
using BeldeLix.Console.Modules; // Consoles modules classes
using BeldeLix.Console.ModulesCommons; // commons classes for consoles modules
using BeldeLix.Console.Moduleweb; // pour ModuleVTWebServersDll.VTWebServer_WebCtrl;
using BeldeLix.Console.Resources; // resources databases classe
using BeldeLix.Console.Resources.Help;
using BeldeLix.Console.Resources.Texts; // resources texts classes
using BeldeLix.Console.Traces;
using Config = BeldeLix.Console.Resources.Configuration.Config; // resources traces classes
using BeldeLix.Console.Resources.Configuration;
using BeldeLix.Console.Comm;

namespace BeldeLix.Console.Webserver

{
    /// <summary>
    /// Classe gérant l'affichage de la liste des espaces de travails du module web server
    /// </summary>
    public class VTWebScopePane : CModuleScopePane
    {
        /// <summary>
        /// Sorted list of elements
        ///  - Key = Web server ID
        ///  - Value = CModuleScopeElement, web server element
        ///  
        /// Liste triée d'éléments
        ///  - Clé = Serveur web ID
        ///  - Valeur = CModuleScopeElement, élément serveur web
        /// </summary>
        private SortedList _lstWebElements = new SortedList();

        /// <summary>
        /// Config implementation
        /// Definie la configuration du client
        ///  Configuration : 
        ///  - LocalDir RootDir 
        ///  - UserData : -iniFile - userDir - userDir
        ///  - GlobalData :  - iniFilePath -  platform - buildid -  httpTunnel.url - site
        ///  - UserParamaters - Dictionary<string, string> for user specifics parameters
        /// </summary>
        private readonly Config _cfgConfig;

        /// <summary>
        /// To get textes in current language console.config.local.language
        /// </summary>
        private readonly IText _consoleTextHelper;

        /// <summary>
        /// Trace sink taken from the configuration's MODULETRACE; it receives the debug entries of
        /// NewWebServer and LoadWebServer and the warnings BuildTreeView writes for solutions it
        /// shows as locked.
        /// </summary>
        private readonly ITrace _traceHelper;

        /// <summary>
        /// Element whose web server currently holds the admin lock taken by this pane. It is set
        /// only after a lock request succeeds and set back to null only after an unlock succeeds,
        /// and the root "name" attribute of its Tag document is what every open path compares with
        /// the newly chosen id to decide whether to unlock and relock.
        /// </summary>
        private IModuleScopeElement oldSelectedElement;

        /// <summary>
        /// Web scope pane constructor.
        /// Keeps the configuration, the texts and the trace of the module.
        /// 
        /// Constructeur du panneau d'espace de travail web.
        /// Conserve la configuration, les textes et la trace du module.
        /// </summary>
        public VTWebScopePane(Config pConfig)
        {
            // Attribut  _cfgConfig = pConfig
            _cfgConfig = pConfig;
            // Retourne l'objet 'Message textuel pour le module donné'
            _consoleTextHelper = ResourceHelper.GetText(_cfgConfig);
            // attribut message debug
            _traceHelper = pConfig.MODULETRACE;
        }

        /// <summary>
        /// Gets or sets module, parent d'une scopePane : ModuleVTWebServer
        /// Setting the module initializes the menu
        /// </summary>
        public override IModule Module {
            get => base.Module;
            set
            {
                // The base module is stored first because InitMenu reads _module.ModuleText and
                // casts Module to ModuleVTWebServer to assign its menu and toolbar arrays.
                base.Module = value;

                // Every module assignment rebuilds the menus; at that time there is usually no
                // selection, so the short menu without the configuration entries is built.
                InitMenu();
            }
        }

        /// <summary>
        /// Get IModule as one web module for the web server console
        /// </summary>
        public ModuleVTWebServer ModuleWebServer { 
        
        
            // The cast throws InvalidCastException if the module is not a ModuleVTWebServer; a
            // null module gives null here.
            get => (ModuleVTWebServer)Module;
            // Goes through the Module setter, so assigning this property also runs InitMenu.
            set => Module = value;
            }


        /// <summary>
        /// Every lock, unlock and result-pane call in this class goes through this control, as does
        /// the component lookup passed to the installation dialog in NewWebServer, so it has to be
        /// assigned before any of those handlers runs.
        /// </summary>
        public virtual VTWebCtrl WebCtrl {get;set; }

        /// <summary>
        /// Initialize le menu and the toolbar
        /// </summary>
        public void InitMenu()
        {
            // The 16-pixel buttons go into ScopeSmallToolBar, while the 32-pixel ones built below
            // with the same handlers go into the module toolbar.
            var menuWebServerNew =
                new CToolBarButton(
                    (Icon) ResourceHelper
                        .GetResource(ResourceTypes.CDB_ICON, "web16new.ico", _cfgConfig),
                    NewWebServer)
                    { 
                        ToolTipText = _consoleTextHelper.GetText("tipAddWeb"),
                        Text = _consoleTextHelper.GetText("btnAddWeb") };

            var menuWebServerDel =
                new CToolBarButton(
                    (Icon) ResourceHelper
                        .GetResource(ResourceTypes.CDB_ICON, "web16del.ico", _cfgConfig),
                    DelWebServer)
                { 
                    ToolTipText = _consoleTextHelper.GetText("tipDelWeb"),
                    Text = _consoleTextHelper.GetText("btnDelWeb") };

            var bigMenuWebServerNew =
                new CToolBarButton(
                    (Icon) ResourceHelper
                        .GetResource(ResourceTypes.CDB_ICON, "web32new.ico", _cfgConfig),
                    NewWebServer)
                    { 
                        ToolTipText = _consoleTextHelper.GetText("tipAddWeb"),
                        Text = _consoleTextHelper.GetText("btnAddWeb") };

            var bigMenuWebServerDel =
                new CToolBarButton(
                    (Icon) ResourceHelper
                        .GetResource(ResourceTypes.CDB_ICON, "web32del.ico", _cfgConfig),
                    DelWebServer)
                { 
                    ToolTipText = _consoleTextHelper.GetText("tipDelWeb"),
                    Text = _consoleTextHelper.GetText("btnDelWeb") };

            // The same separator instance is placed twice in some toolbar arrays below.
            var menuSeparator = new CToolBarButton { Separator = true };

            var menuRefresh =
                new CToolBarButton(
                    (Icon) ResourceHelper
                        .GetResource(ResourceTypes.CDB_ICON, "refresh16.ico", _cfgConfig),
                    RefreshWebServer)
                { 
                    Text = _consoleTextHelper.GetText("btnRefresh"),
                    ToolTipText = _consoleTextHelper.GetText("tipRefreshWeb") };

            // The help button carries only a tooltip and no Text, and it appears only in the small
            // toolbar and in the module toolbar built when nothing is selected.
            var menuHelp =
                new CToolBarButton(
                    (Icon) ResourceHelper
                        .GetResource(ResourceTypes.CDB_ICON, "help16.ico", _cfgConfig),
                    HelpWebServer)
                { ToolTipText = _consoleTextHelper.GetText("tipHelpWeb") };

            // Menu entries mirror the toolbar buttons and share their handlers, so clicking either
            // one runs the same method.
            var miMenuWebServerNew =
                new CMenuEntry(
                    _consoleTextHelper.GetText("mnuNewWeb"),
                    (Icon) ResourceHelper
                        .GetResource(ResourceTypes.CDB_ICON, "web16new.ico", _cfgConfig),
                    NewWebServer);

            var miMenuWebServerDel =
                new CMenuEntry(
                    _consoleTextHelper.GetText("mnuSupprWeb"),
                    (Icon) ResourceHelper
                        .GetResource(ResourceTypes.CDB_ICON, "web16del.ico", _cfgConfig),
                    DelWebServer);

            var miMenuSeparator = new CMenuEntry { Separator = true };

            var miMenuRefresh =
                new CMenuEntry(
                    _consoleTextHelper.GetText("mnuRefreshWeb"),
                    (Icon) ResourceHelper
                        .GetResource(ResourceTypes.CDB_ICON, "refresh16.ico", _cfgConfig),
                    RefreshWebServer);

            // Root entry titled with the module text; its children are chosen below according to
            // the current selection.
            var rootMenu = new CMenuEntry(_module.ModuleText);

            // With a selected element the menu and toolbar gain the four pane commands: server
            // configuration (pane 3), services (pane 2), publication folders (pane 1) and web
            // services (pane 0). Without a selection only new, delete and refresh are offered,
            // plus help in the toolbar.
            if (GetSelectedElement() != null)
            {
                var miMenuWebServerConfig =
                    new CMenuEntry(
                        _consoleTextHelper.GetText("mnuAffWebServer"),
                        (Icon) ResourceHelper
                            .GetResource(ResourceTypes.CDB_ICON, "web32.ico", _cfgConfig),
                        MenuWebServer_Clicked);

                // The Text values of these four toolbar buttons matter beyond display:
                // RefreshWebServer compares the Text of the pushed button with the same localized
                // strings to decide which pane to reload, so changing a text key here changes what
                // refresh does.
                var menuWebServerConfig =
                    new CToolBarButton(
                        (Icon) ResourceHelper
                            .GetResource(ResourceTypes.CDB_ICON, "web32.ico", _cfgConfig),
                        MenuWebServer_Clicked)
                    { 
                        ToolTipText = _consoleTextHelper.GetText("tbcConfig"),
                        Text = _consoleTextHelper.GetText("btnConfig") };

                var miMenuWebServerServicesConfig =
                    new CMenuEntry(
                        _consoleTextHelper.GetText("mnuAffWebServerServices"),
                        (Icon) ResourceHelper.GetResource(
                            ResourceTypes.CDB_ICON,
                            "services16.ico", _cfgConfig),
                        MenuServices_Clicked);

                var menuWebServerServicesConfig =
                    new CToolBarButton(
                        (Icon) ResourceHelper
                            .GetResource(ResourceTypes.CDB_ICON, "services32.ico", _cfgConfig),
                        MenuServices_Clicked)
                    { 
                        ToolTipText = _consoleTextHelper.GetText("tbcAdminSvc"),
                        Text = _consoleTextHelper.GetText("btnAdmin") };

                var miMenuWebServerFoldersPublication =
                    new CMenuEntry(
                        _consoleTextHelper.GetText("mnuAffWebServerFolders"),
                        (Icon) ResourceHelper.GetResource(
                            ResourceTypes.CDB_ICON,
                            "pub16.ico", _cfgConfig),
                        MenuFolders_Clicked);

                var menuWebServerFoldersPublication =
                    new CToolBarButton(
                        (Icon) ResourceHelper
                            .GetResource(ResourceTypes.CDB_ICON, "pub32.ico", _cfgConfig),
                        MenuFolders_Clicked)
                    { 
                        ToolTipText = _consoleTextHelper.GetText("tbcPublications"),
                        Text = _consoleTextHelper.GetText("btnPublications") };

                var miMenuWebServerRoActiveWebServices =
                    new CMenuEntry(
                        _consoleTextHelper.GetText("mnuAffWebServerWebServices"),
                        (Icon) ResourceHelper.GetResource(
                            ResourceTypes.CDB_ICON,
                            "weblink32.ico", _cfgConfig),
                        MenuWebServices_Clicked);

                var menuWebServerRoActiveWebServices =
                    new CToolBarButton(
                        (Icon) ResourceHelper.GetResource(
                            ResourceTypes.CDB_ICON,
                            "weblink32.ico", _cfgConfig),
                        MenuWebServices_Clicked)
                    {
                        ToolTipText = _consoleTextHelper.GetText("tbcWebservices"),
                        Text = _consoleTextHelper.GetText("btnWebservices")
                    }; //Root Active Webservices

                // Separates the pane commands from the refresh entry that closes the menu.
                var miMenuWebServerserviceActionSeparator = new CMenuEntry { Separator = true };

                rootMenu.Childs = new IMenuEntry[]
                {
                    miMenuWebServerNew, miMenuWebServerDel, miMenuSeparator,
                    miMenuWebServerConfig,
                    miMenuWebServerServicesConfig,
                    miMenuWebServerFoldersPublication,
                    miMenuWebServerRoActiveWebServices,
                    miMenuWebServerserviceActionSeparator,
                    miMenuRefresh
                };
                // The module toolbar built with a selection holds no refresh or help button; those
                // stay reachable through the small toolbar and the menu.
                ModuleWebServer.ModuleToolBar = new IToolBarButton[]
                {
                    bigMenuWebServerNew, bigMenuWebServerDel, menuSeparator,
                    menuWebServerConfig, menuWebServerServicesConfig,
                    menuWebServerFoldersPublication,
                    menuWebServerRoActiveWebServices
                };
            }
            else
            {
                rootMenu.Childs = new IMenuEntry[]
                {
                    miMenuWebServerNew, miMenuWebServerDel, miMenuSeparator,
                    miMenuRefresh
                };
                ModuleWebServer.ModuleToolBar = new IToolBarButton[]
                {
                    bigMenuWebServerNew, bigMenuWebServerDel, menuSeparator,
                    menuRefresh, menuSeparator, menuHelp
                };
            }

            // The small scope toolbar is the same whether or not an element is selected.
            ScopeSmallToolBar = new IToolBarButton[]
            {
                menuWebServerNew, menuWebServerDel, menuSeparator, 
                menuRefresh, menuSeparator, menuHelp
            };

            // The module menu always holds exactly one root entry, rebuilt on every call.
            ModuleWebServer.ModuleMenu = new IMenuEntry[]
            {
                rootMenu
            };

            // ActionToolBar receives the same array instance as the module toolbar, not a copy.
            ActionToolBar = ModuleWebServer.ModuleToolBar;
        }

        /// <summary>
        /// Create elements for treeview
        /// Build the module element list
        /// </summary>
        public void CreateElements()
        {
            // The selected element's document is kept so that, after the elements are rebuilt, the
            // selection can be restored by matching the web server name.
            IModuleScopeElement selectedElem = GetSelectedElement();
            XmlDocument xmlSelectedWeb = null;
            if (selectedElem != null)
            {
                // Every element built by this class stores its server's XmlDocument in Tag; the
                // cast relies on that.
                xmlSelectedWeb = (XmlDocument)selectedElem.Tag;
            }

            // ModuleWebServers.GetWebServerList() -> liste des webservers connus
            SortedList lstWeb = ModuleWebServer.GetWebServerList();
            var lstElements = new ArrayList();
            var lstWebElements = new SortedList();
            // Entries come in the key order of the SortedList returned by the module, which is
            // also the order of the final Elements array.
            foreach (DictionaryEntry itemWeb in lstWeb)
            {
                var xmlWeb = (XmlDocument)itemWeb.Value;
                XmlElement docRootElemWeb = xmlWeb.DocumentElement;
                // The name attribute, the label child and the servername child are read without
                // null checks, so a document missing any of them throws NullReferenceException
                // here.
                string id = docRootElemWeb.Attributes["name"].InnerText;
                string label = docRootElemWeb.SelectSingleNode("./label").InnerText;
                string serverName = docRootElemWeb.SelectSingleNode("./servername").InnerText;
                // A name that is not a valid domain name is expanded through GetFullHostName; the
                // result is used only for the displayed text.
                if (!Server.IsValidDomainName(serverName))
                {
                    serverName = Server.GetFullHostName(serverName, _cfgConfig);
                }

                Icon icon =
                    (Icon)
                    ResourceHelper.GetResource(ResourceTypes.CDB_ICON, "web32.ico", _cfgConfig);

                // Textual representation models -> return item representation formatted string.
                // itemRepresentation : webserver -> label or webserver -> identifiant : [ID : Web]
                String txtRepresentation = string.Format("[ID : {0}]", id); //default aspect
                // With label "Prod" and id "Web" the text becomes "Prod [ID : Web]"; with an empty
                // label and server "srv1" it becomes "Web", the localized "motOn" word, "srv1" and
                // then "[ID : Web]", separated by spaces.
                if (!string.IsNullOrEmpty(label))
                {
                    txtRepresentation = label + " " + txtRepresentation;
                }
                else
                {
                    txtRepresentation = id + " " + _consoleTextHelper.GetText("motOn") + " " +
                                        serverName + " " + txtRepresentation;
                }

                var elem = new CModuleScopeElement(txtRepresentation, icon);
                // Single click only selects and rebuilds menus, while double click opens the
                // server and takes its lock.
                elem.Select += Elem_Select;
                elem.DoubleClick += Elem_DoubleClick;


                //clone webemote for web server
                var cloneXmlWeb = new XmlDocument();
                // Reparsing OuterXml gives the element its own XmlDocument, so changes made
                // through the Tag do not reach the document held in the module's list, and the
                // reverse holds too.
                cloneXmlWeb.LoadXml(xmlWeb.OuterXml);

                elem.Tag = cloneXmlWeb;

                // The previously selected server is matched by name, so the selection survives a
                // rebuild even though the element object is new.
                if ((xmlSelectedWeb != null) &&
                    (xmlSelectedWeb.DocumentElement.Attributes["name"].InnerText == id))
                {
                    SelectedElement = elem;
                }

                // SortedList.Add throws ArgumentException if two documents carry the same name
                // attribute.
                lstWebElements.Add(id, elem);
                lstElements.Add(elem);
            }

            // clean list
            _lstWebElements.Clear();
            // The field is replaced by the new list; elements from the old list are no longer
            // reachable through it.
            _lstWebElements = lstWebElements;

            // Assigning Elements is what hands the rebuilt list to the tree.
            Elements = (CModuleScopeElement[]) lstElements.ToArray(typeof(CModuleScopeElement));
        }

        /// <summary>
        /// Creates a webserver.
        /// Crée un serveur web.
        /// </summary>
        public void NewWebServer(object sender, EventArgs e)
        {
            // Writes the method name to the module trace.
            _traceHelper.Debug(MethodBase.GetCurrentMethod().Name);

            // Opens a selection review
            // Ouvre une revue de sélection
            var dlgInstallSelect = new AdxFrmInstallation(
                AdxFrmInstallation.InstallationType.SUPER_INSTALLER, null,
                WebCtrl.GetItemComponentDelegate,
                new[] { "WEB" }, null, false, true, _cfgConfig);

            // Ouvre le frame pour selectionner le webserver
            if (dlgInstallSelect.ShowDialog() == DialogResult.OK)
            {
                // Only a confirmed dialog reaches this cast; its selected object is expected to be
                // an IAdxComponent.
                var selectedWeb = (IAdxComponent)dlgInstallSelect.SelectedObject;

                // A component whose name is already in the list is only imported after the user
                // answers Yes, and then it replaces the existing entry.
                if (ModuleWebServer.GetWebServerList().Contains(selectedWeb.Name))
                {
                    DialogResult result = MessageBox.Show(
                        _consoleTextHelper.GetText("errWebIdentifiantExist"),
                        _consoleTextHelper.GetText("titImportWeb"),
                        MessageBoxButtons.YesNo, MessageBoxIcon.Question);

                    if (result != DialogResult.Yes)
                    {
                        return;
                    }
                }

                // add in list
                string id = selectedWeb.Name;
                // The label and comment start empty, so the new element is shown with the
                // id-on-server text form and no label.
                string type = selectedWeb.Family;
                string label = "";
                // The configuration path is read from the component value "component.web.path".
                string configPath = selectedWeb.GetStringValue("component.web.path");
                string comment = "";
                // The host name is expanded before it is stored, so the saved servername is the
                // full form.
                string serverName = Server.GetFullHostName(selectedWeb.ServerName, _cfgConfig);
                // Values are escaped as they are joined into the XML, so markup characters in a
                // name or path stay text.
                string docString = "<webserver name=\"" + SecurityElement.Escape(id) + "\" type=\"" + SecurityElement.Escape(type) + "\">" +
                                   "<label>" + label + "</label>" +
                                   "<comment>" + comment + "</comment>" +
                                   "<configpath>" + SecurityElement.Escape(configPath) + "</configpath>" +
                                   "<servername>" + SecurityElement.Escape(serverName) + "</servername>" +
                                   "</webserver>";

                var xmlWeb = new XmlDocument();
                // LoadXml throws XmlException if the assembled string is not well-formed XML.
                xmlWeb.LoadXml(docString);

                // remove old webserver
                ModuleWebServer.GetWebServerList().Remove(selectedWeb.Name);
                // The Remove just before makes this Add work when the name was already listed;
                // SortedList.Add throws on an existing key, while Remove of a missing key does
                // nothing.
                ModuleWebServer.GetWebServerList().Add(selectedWeb.Name, xmlWeb);
                // Persists the list so the new server is still there after the module reloads.
                ModuleWebServer.SaveWebs();

                // add in tree view
                _lstWebElements.Remove(selectedWeb.Name);

                // Built like the empty-label form in CreateElements: id "Web" on host "srv1" gives
                // "Web", the "motOn" word, "srv1" and "[ID : Web]".
                string representationTxt = "[ID : " + selectedWeb.Name + "]";
                representationTxt = id + " " + _consoleTextHelper.GetText("motOn") + " " +
                                    serverName + " " + representationTxt;

                // This element uses the 16-pixel icon, whereas CreateElements uses web32.ico, so
                // the icon changes after the next refresh.
                var webElem = new CModuleScopeElement(representationTxt,
                    (Icon)
                    ResourceHelper.GetResource(ResourceTypes.CDB_ICON, "web16.ico", _cfgConfig));
                webElem.Select += Elem_Select;
                webElem.DoubleClick += Elem_DoubleClick;

                //clone webemote for web server
                var cloneXmlWeb = new XmlDocument();
                cloneXmlWeb.LoadXml(xmlWeb.OuterXml);

                webElem.Tag = cloneXmlWeb;

                // Keying by name puts the new element in sorted position among the existing ones
                // and replaces any element removed above.
                _lstWebElements.Add(selectedWeb.Name, webElem);

                // The values are copied in key order into the array that becomes the tree's
                // elements.
                var lstElements = new CModuleScopeElement[_lstWebElements.Values.Count];
                _lstWebElements.Values.CopyTo(lstElements, 0);

                // The new server is opened at once: its lock is taken, it becomes the selection,
                // the menus are rebuilt and its configuration pane is loaded, all before Elements
                // is reassigned.
                Elem_DoubleClicked(webElem);

                Elements = lstElements;
            }
        }

        /// <summary>
        /// Deletes a webserver.
        /// Supprime un serveur web.
        /// </summary>
        public void DelWebServer(object sender, EventArgs e)
        {
            // Without a selection the command does nothing.
            IModuleScopeElement selectedElem = GetSelectedElement();
            if (selectedElem != null)
            {
                var xmlWeb = (XmlDocument)selectedElem.Tag;
                string id = xmlWeb.DocumentElement.Attributes["name"].InnerText;
                // The null-conditional operator lets a document without servername still reach the
                // confirmation, with an empty server part after the id.
                string serverName = xmlWeb.DocumentElement.SelectSingleNode("servername")?.InnerText;

                DialogResult result = MessageBox.Show(
                    _consoleTextHelper.GetText("askRemoveJavaWebServer") + "\r\n" + id + ": " +
                    serverName,
                    "JavaWeb server", MessageBoxButtons.OKCancel);

                // Anything other than OK leaves the list and the tree unchanged.
                if (result != DialogResult.OK)
                {
                    return;
                }

                // If the console does not clear the module panel, nothing is removed.
                if (!_console.SetModulePanel(null))
                {
                    return;
                }

                // remove webserver in content
                ModuleWebServer.GetWebServerList().Remove(id);
                // Saved right after removal so the deletion persists.
                ModuleWebServer.SaveWebs();

                // remove in tree view
                _lstWebElements.Remove(id);

                var lstElements = new CModuleScopeElement[_lstWebElements.Values.Count];
                _lstWebElements.Values.CopyTo(lstElements, 0);

                // The selection is cleared before the elements are replaced, as the selected
                // element is no longer in the list.
                SelectedElement = null;

                Elements = lstElements;
            }
        }

        /// <summary>
        /// Refreshs list of all webservers.
        /// Rafraichit la liste de tous les serveurs web.
        /// </summary>
        public void RefreshWebServer(object sender, EventArgs e)
        {
            ((ModuleVTWebServer)Module).LoadWebs();

            // Create elements for treeview
            CreateElements();

            // After the rebuild, a selection exists only if the previously selected name is still
            // in the reloaded list.
            if (SelectedElement != null)
            {
                // The document comes from the rebuilt element, so the pane is reloaded with
                // freshly read data; no lock request is made on this path.
                var xmlWeb = (XmlDocument)GetSelectedElement().Tag;

                // The pushed button is recognized by its Text matching the localized strings given
                // to the buttons in InitMenu; if no button is pushed, no pane is reloaded.
                foreach (IToolBarButton mi in ModuleWebServer.ModuleToolBar)
                {
                    if (mi.Pushed)
                    {
                        if (mi.Text == _consoleTextHelper.GetText("btnConfig"))
                        {
                            WebCtrl.LoadWebServerResultPane(xmlWeb);
                        }
                        else if (mi.Text == _consoleTextHelper.GetText("btnAdmin"))
                        {
                            WebCtrl.LoadServicesResultPane(xmlWeb);
                        }
                        else if (mi.Text == _consoleTextHelper.GetText("btnPublications"))
                        {
                            WebCtrl.LoadFoldersResultPane(xmlWeb);
                        }
                        else if (mi.Text == _consoleTextHelper.GetText("btnWebservices"))
                        {
                            WebCtrl.LoadWebServicesResultPane(xmlWeb);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Shows Help topic for Java web server configuration
        /// Montre la rubrique d'aide pour la configuration Java serveur web
        /// </summary>
        public void HelpWebServer(object sender, EventArgs e)
        {
            // The help resource is cast to HelpObject; when the lookup yields null, the
            // null-conditional call below shows nothing.
            var helpObject = (HelpObject)ResourceHelper.GetResource(ResourceTypes.CDB_FILE,
                @"ADX_Help_Install.chm", _cfgConfig);
            // A new Button serves only as the control argument for the help call.
            helpObject?.ShowHelpTopic(new Button(), "CONSOLE/SRVWEB.htm");
        }

        /// <summary>
        /// Displays the web server configuration.
        /// Affiche la configuration du web server.
        /// </summary>
        private void MenuWebServer_Clicked(object sender, EventArgs e) //C_VT_WEBSERVER_CONFIG
        {
            // Pane 3 is the web server configuration in the switch of ShowWebServerPane.
            ShowWebServerPane(3);
        }

        /// <summary>
        /// Opens the selected server on a pane chosen by number (1 folders, 2 services, 3 server
        /// configuration, anything else web services). It releases the lock of a different
        /// previously opened server, connects to the selected one, takes the lock unless this
        /// server already holds it, records the element in oldSelectedElement and loads the pane.
        /// Each failure shows a message and returns before the pane is loaded.
        /// </summary>
        private void ShowWebServerPane(int pane)
        {
            // The lock notice is shown only when a new lock is about to be taken: on the first
            // open, or when switching to a different server.
            bool showLockNotice = false;
            if (GetSelectedElement() != null)
            {
                IModuleScopeElement elemWeb = GetSelectedElement();
                var xmlWeb = (XmlDocument)elemWeb.Tag;
                string elemWebId = xmlWeb.DocumentElement.Attributes["name"].InnerText;

                XmlDocument xmlOldWeb = null;
                string webOldId = "";
                if (oldSelectedElement != null)
                {
                    xmlOldWeb = (XmlDocument)oldSelectedElement.Tag;
                    webOldId = xmlOldWeb.DocumentElement.Attributes["name"].InnerText;
                }
                else
                {
                    showLockNotice = true;
                }

                // Example: with "Web" locked and "Web2" requested, "Web" is unlocked here and
                // "Web2" locked below; with "Web" requested again, neither happens.
                // CheckLockWebControl returns nothing, so the new lock is attempted whether or not
                // the unlock succeeded.
                if ((webOldId != "") && (webOldId != elemWebId))
                {
                    showLockNotice = true;
                    CheckLockWebControl(xmlOldWeb);
                }

                if (!string.IsNullOrEmpty(elemWebId))
                {
                    // The host is resolved from the servername child of the selected document.
                    IServer server = ServerProvider.GetServer(
                        xmlWeb.DocumentElement.SelectSingleNode("./servername").InnerText,
                        _cfgConfig);

                    // If the control does not accept the server, the method ends without a
                    // message.
                    if (WebCtrl.LoadServer(server, _cfgConfig))
                    {
                        if (showLockNotice)
                        {
                            _console.FastDialog.Alert(IConsoleAlertIcon.CAI_INFORMATION,
                                _consoleTextHelper.GetText("msgCommandLaunchLock"));
                        }

                        // A connection is opened just for this lock request and closed right after
                        // it.
                        ISadFsq cltServer = ClientBuilder.NewSadfsq(server, _cfgConfig);
                        string respConnect = cltServer.Connect();
                        // Any response other than CST_RESPONSE_OK is shown together with the
                        // response text, and the pane is not loaded.
                        if (respConnect != AdxServer.CST_RESPONSE_OK)
                        {
                            _console.FastDialog.CloseAlert();
                            Console.SetStatusText(_consoleTextHelper.GetText("errConnectEchec"));
                            MessageBox.Show(
                                _consoleTextHelper.GetText("errConnectEchec") +
                                Config.LocalPlatformBr
                                + respConnect,
                                _consoleTextHelper.GetText("msgRecupPub"), MessageBoxButtons.OK,
                                MessageBoxIcon.Hand);
                            return;
                        }

                        // Same name as the recorded lock means the lock is already held, so
                        // success is assumed without a request.
                        if (elemWebId != webOldId)
                        {
                            respConnect = WebCtrl.AdxAdminLock(xmlWeb, cltServer);
                        }
                        else
                        {
                            respConnect = AdxServer.CST_RESPONSE_OK;
                        }

                        // Closed before the lock result is checked, so both outcomes of the lock
                        // request end with the connection closed.
                        cltServer.Close();

                        if (respConnect != AdxServer.CST_RESPONSE_OK)
                        {
                            _console.FastDialog.CloseAlert();
                            Console.SetStatusText(
                                _consoleTextHelper.GetText("msgCommandLaunchLock"));
                            MessageBox.Show(respConnect,
                                _consoleTextHelper.GetText("msgCommandLaunchLock"),
                                MessageBoxButtons.OK, MessageBoxIcon.Hand);
                            return;
                        }

                        // Recorded only after a successful lock, so a failed attempt leaves the
                        // previous record as it was.
                        oldSelectedElement = elemWeb;
                        // GetSelectedElement has not changed since the start of the method, so
                        // this is the same document as xmlWeb.
                        var xmlWebAdmin = (XmlDocument)(GetSelectedElement().Tag);

                        // Numbers used by the menu handlers: 0 web services, 1 folders, 2
                        // services, 3 server configuration.
                        switch (pane)
                        {
                            case 1:
                                WebCtrl.LoadFoldersResultPane(xmlWebAdmin);
                                break;
                            case 2:
                                WebCtrl.LoadServicesResultPane(xmlWebAdmin);
                                break;
                            case 3:
                                WebCtrl.LoadWebServerResultPane(xmlWebAdmin);
                                break;
                            default:
                                WebCtrl.LoadWebServicesResultPane(xmlWebAdmin);
                                break;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Display the web services configuration.
        /// Affiche la configuration des services web.
        /// </summary>
        private void MenuServices_Clicked(object sender, EventArgs e)
        {
            // Pane 2 is the services pane.
            ShowWebServerPane(2);
        }

        /// <summary>
        /// Display the folders configuration.
        /// Affiche la configuration des dossiers.
        /// </summary>
        private void MenuFolders_Clicked(object sender, EventArgs e)
        {
            // Pane 1 is the publication folders pane.
            ShowWebServerPane(1);
        }

        private void MenuWebServices_Clicked(object sender, EventArgs e)
        {
            // Pane 0 falls into the default branch, the web services pane.
            ShowWebServerPane(0);
        }

        /// <summary>
        /// Displays the configuration of the web server according to double-click done on web server in the left tree.
        /// Affiche la configuration du webserver correspondant au double-click effectué sur le webserver de l'arbre de gauche.
        /// </summary>
        private void Elem_DoubleClick(object sender, EventArgs e)
        {
            // ==> Recupère l'élément sélectionné
            Elem_DoubleClicked((IModuleScopeElement)sender);
        }

        /// <summary>
        /// Same unlock, connect and lock sequence as ShowWebServerPane, but the information alert
        /// is shown on every open, the element is made the selection (which rebuilds the menus) and
        /// the configuration pane is always loaded. NewWebServer also calls it directly for a newly
        /// added server.
        /// </summary>
        private void Elem_DoubleClicked(IModuleScopeElement pElem)
        {
            // Recupère le xml attaché
            // XML contenant le webserver complet
            // ex -> <webserver name="Web" type="web">
            //        <label />
            //         <comment />
            //         <configpath date="...">...</configpath>
            //         <servername>...</servername>
            //         </webserver>

            var xmlWeb = (XmlDocument)pElem.Tag;

            // Recupère uniquement le nom du webserver -> <nom> : Web
            // uniquement pour la console Super Admin
            string elemWebId = xmlWeb.DocumentElement.Attributes["name"].InnerText;

            // An empty old id means no lock is recorded, so there is nothing to release.
            XmlDocument xmlOldWeb = null;
            string webOldId = "";
            if (oldSelectedElement != null)
            {
                xmlOldWeb = (XmlDocument)oldSelectedElement.Tag;
                webOldId = xmlOldWeb.DocumentElement.Attributes["name"].InnerText;
            }

            // Only a different server's lock is released; reopening the same server keeps it.
            if ((webOldId != "") && (webOldId != elemWebId))
            {
                CheckLockWebControl(xmlOldWeb);
            }

            if (!string.IsNullOrEmpty(elemWebId))
            {
                // Recupère le nom du serveur de la node, recupère le nom du serveur du XML
                // -> server [serverName]
                IServer server = ServerProvider.GetServer(
                    xmlWeb.DocumentElement.SelectSingleNode("./servername").InnerText,
                    _cfgConfig);
                
                // Cette fenetre est lancer à chaque foi que on click sur un webserver
                if (WebCtrl.LoadServer(server, _cfgConfig))
                {
                    // Shown before connecting whether or not a new lock will actually be
                    // requested.
                    _console.FastDialog.Alert(IConsoleAlertIcon.CAI_INFORMATION,
                        _consoleTextHelper.GetText("msgCommandLaunchLock"));
                    ISadFsq cltServer = ClientBuilder.NewSadfsq(server, _cfgConfig);
                    string respConnect = cltServer.Connect();
                    if (respConnect != AdxServer.CST_RESPONSE_OK)
                    {
                        _console.FastDialog.CloseAlert();
                        Console.SetStatusText(_consoleTextHelper.GetText("errConnectEchec"));
                        MessageBox.Show(
                            _consoleTextHelper.GetText("errConnectEchec") + "\r\n"
                            + respConnect,
                            _consoleTextHelper.GetText("msgRecupPub"), MessageBoxButtons.OK,
                            MessageBoxIcon.Hand);
                        return;
                    }

                    // Example: old "Web", new "Web" means no request; old "" (nothing locked), new
                    // "Web" means a lock request.
                    if (elemWebId != webOldId)
                    {
                        respConnect = WebCtrl.AdxAdminLock(xmlWeb, cltServer);
                    }
                    else
                    {
                        respConnect = AdxServer.CST_RESPONSE_OK;
                    }

                    // deconnexion
                    cltServer.Close();

                    if (respConnect != AdxServer.CST_RESPONSE_OK)
                    {
                        _console.FastDialog.CloseAlert();
                        Console.SetStatusText(
                            _consoleTextHelper.GetText("msgCommandLaunchLock"));
                        MessageBox.Show(respConnect,
                            _consoleTextHelper.GetText("msgCommandLaunchLock"),
                            MessageBoxButtons.OK, MessageBoxIcon.Hand);
                        return;
                    }

                    // As in ShowWebServerPane, the locked element is recorded only after a
                    // successful lock.
                    oldSelectedElement = pElem;

                    // pour le sel
                    elem_Selectionned(pElem); // set selected

                    // charge la page web
                    WebCtrl.LoadWebServerResultPane(xmlWeb);
                }
            }
        }

        /// <summary>
        /// Releases the lock held on the given server document: connects, sends the unlock, closes,
        /// and clears oldSelectedElement only when the unlock returns CST_RESPONSE_OK. Failures are
        /// shown in a message box and are not reported to the caller.
        /// </summary>
        private void CheckLockWebControl(XmlDocument xmlOldWeb)
        {
            // A null document short-circuits the whole null-conditional chain, so GetServer
            // receives a null name.
            IServer server = ServerProvider.GetServer(
                xmlOldWeb?.DocumentElement.SelectSingleNode("./servername").InnerText,
                    _cfgConfig);

            // If the control does not accept the server, the recorded lock is left as it is.
            if (WebCtrl.LoadServer(server, _cfgConfig))
            {
                _console.FastDialog.Alert(IConsoleAlertIcon.CAI_INFORMATION,
                     _consoleTextHelper.GetText("msgCommandLaunchUnLock"));
                ISadFsq cltServer = ClientBuilder.NewSadfsq(server, _cfgConfig);
                string respConnect = cltServer.Connect();
                if (respConnect != AdxServer.CST_RESPONSE_OK)
                {
                    _console.FastDialog.CloseAlert();
                    Console.SetStatusText(_consoleTextHelper.GetText("errConnectEchec"));
                    MessageBox.Show(
                        _consoleTextHelper.GetText("errConnectEchec") + Config.LocalPlatformBr
                        + respConnect,
                        _consoleTextHelper.GetText("msgRecupPub"), MessageBoxButtons.OK,
                        MessageBoxIcon.Hand);
                    return;
                }

                // The unlock is sent for the old document, which is the one the lock was taken
                // for.
                respConnect = WebCtrl.AdxAdminUnLock(xmlOldWeb, cltServer);

                cltServer.Close();

                if (respConnect != AdxServer.CST_RESPONSE_OK)
                {
                    _console.FastDialog.CloseAlert();
                    Console.SetStatusText(
                        _consoleTextHelper.GetText("msgCommandLaunchUnLock"));
                    MessageBox.Show(respConnect,
                        _consoleTextHelper.GetText("msgCommandLaunchUnLock"),
                        MessageBoxButtons.OK, MessageBoxIcon.Hand);

                    
                    return;
                }

                // Clearing the record here lets the next open treat its server as a new lock.
                oldSelectedElement = null;
            }
        }

        /// <summary>
        /// Displays the module or the web server configuration according to the item selected on the left tree.
        /// Affiche la configuration du module ou  du webserver correspondant à l'élément sélectionné dans l'arbre de gauche.
        /// </summary>
        private void Elem_Select(object sender, CancelEventArgs e)
        {
            // Selecting only changes the selection and menus; no connection or lock is involved.
            elem_Selectionned((IModuleScopeElement)sender);
        }

        private void elem_Selectionned(IModuleScopeElement pElem)
        {
            // The selection is set before InitMenu because InitMenu chooses the menu contents from
            // GetSelectedElement.
            this.SelectedElement = pElem;

            InitMenu();
        }

        private void elemFold_DoubleClick(object sender, EventArgs e)
        {
            // Handler shared by the solution nodes and folder nodes built in BuildTreeView.
            elemFold_DoubleClicked((IModuleScopeElement)sender);
        }

        /// <summary>
        /// Same lock sequence as Elem_DoubleClicked, but it ends on the folders pane. The Tag of
        /// these nodes is the whole web server document passed to LoadWebServer, so the id and
        /// servername read here come from that document's root, not from the clicked node.
        /// </summary>
        private void elemFold_DoubleClicked(IModuleScopeElement pElem)
        {
            var xmlWeb = (XmlDocument)pElem.Tag;
            string elemWebId = xmlWeb.DocumentElement.Attributes["name"].InnerText;

            XmlDocument xmlOldWeb = null;
            string webOldId = "";
            if (oldSelectedElement != null)
            {
                xmlOldWeb = (XmlDocument)oldSelectedElement.Tag;
                webOldId = xmlOldWeb.DocumentElement.Attributes["name"].InnerText;
            }

            // Two nodes under the same server share the root name, so moving between them does not
            // unlock and relock.
            if ((webOldId != "") && (webOldId != elemWebId))
            {
                CheckLockWebControl(xmlOldWeb);
            }

            if (!string.IsNullOrEmpty(elemWebId))
            {
                IServer server = ServerProvider.GetServer(
                    xmlWeb.DocumentElement.SelectSingleNode("./servername").InnerText,
                    _cfgConfig);

                if (WebCtrl.LoadServer(server, _cfgConfig))
                {
                    _console.FastDialog.Alert(IConsoleAlertIcon.CAI_INFORMATION,
                        _consoleTextHelper.GetText("msgCommandLaunchLock"));
                    ISadFsq cltServer = ClientBuilder.NewSadfsq(server, _cfgConfig);
                    string respConnect = cltServer.Connect();
                    if (respConnect != AdxServer.CST_RESPONSE_OK)
                    {
                        _console.FastDialog.CloseAlert();
                        Console.SetStatusText(_consoleTextHelper.GetText("errConnectEchec"));
                        MessageBox.Show(
                            _consoleTextHelper.GetText("errConnectEchec") + Config.LocalPlatformBr
                            + respConnect,
                            _consoleTextHelper.GetText("msgRecupPub"), MessageBoxButtons.OK,
                            MessageBoxIcon.Hand);
                        return;
                    }

                    if (elemWebId != webOldId)
                    {
                        respConnect = WebCtrl.AdxAdminLock(xmlWeb, cltServer);
                    }
                    else
                    {
                        respConnect = AdxServer.CST_RESPONSE_OK;
                    }

                    cltServer.Close();

                    if (respConnect != AdxServer.CST_RESPONSE_OK)
                    {
                        _console.FastDialog.CloseAlert();
                        Console.SetStatusText(
                            _consoleTextHelper.GetText("msgCommandLaunchLock"));
                        MessageBox.Show(respConnect,
                            _consoleTextHelper.GetText("msgCommandLaunchLock"),
                            MessageBoxButtons.OK, MessageBoxIcon.Hand);
                        return;
                    }

                    // The folder node becomes the lock record; because its Tag is the server
                    // document, later name comparisons still identify the server.
                    oldSelectedElement = pElem;

                    // pour le sel
                    elem_Selectionned(pElem); // set selected
                    // Loads the folders pane for the server document, whatever solution or folder
                    // node was clicked.
                    WebCtrl.LoadFoldersResultPane(xmlWeb);
                }
            }
        }

        private void elemFold_Select(object sender, CancelEventArgs e)
        {
            ElemFold_Selectionned((IModuleScopeElement)sender);
        }

        private void ElemFold_Selectionned(IModuleScopeElement pElem)
        {
            // Same as elem_Selectionned, for solution and folder nodes.
            this.SelectedElement = pElem;

            InitMenu();
        }

        //-- Methods
        public bool LoadWebServer(XmlDocument pxmlWebServer)
        {
            // Concatenating the XmlDocument writes its type name into the trace, not its XML.
            _traceHelper.Debug(
                MethodBase.GetCurrentMethod().Name + ": " + "[pxmlWebServer=\"" + pxmlWebServer +
                "\"]");

            // If the control does not load the document, the method returns false before any
            // connection is made.
            if (!WebCtrl.LoadWebServer(pxmlWebServer))
            {
                return false;
            }

            // An exception while loading solutions closes the alert and the connection, is shown,
            // and the method returns false.
            ISadFsq cltServer = null;
            // The host here comes from module/component.web.servername, a different path from the
            // servername child read elsewhere; a missing node throws inside the try and the method
            // returns false.
            try
            {
                var server = ServerProvider.GetServer( 
                    pxmlWebServer.DocumentElement.SelectSingleNode("./module/component.web.servername")
                        .InnerText, _cfgConfig);
                // If the control does not accept the server, nothing is loaded and the method
                // still returns true.
                if (WebCtrl.LoadServer(server, _cfgConfig))
                {
                    cltServer = ClientBuilder.NewSadfsq(server, _cfgConfig);
                    string respConnect = cltServer.Connect();
                    // A failed connection shows a message but returns true, before any alert has
                    // been opened.
                    if (respConnect != AdxServer.CST_RESPONSE_OK)
                    {
                        Console.SetStatusText(_consoleTextHelper.GetText("errConnectEchec"));
                        MessageBox.Show(
                            _consoleTextHelper.GetText("errConnectEchec") + Config.LocalPlatformBr
                            + respConnect,
                            _consoleTextHelper.GetText("msgRecupPub"), MessageBoxButtons.OK,
                            MessageBoxIcon.Hand);
                        return true;
                    }

                    _console.FastDialog.Alert(IConsoleAlertIcon.CAI_INFORMATION,
                        _consoleTextHelper.GetText("msgRecupPub"));

                    // check if we know already the solution list
                    XmlDocument retDoc = null;
                    // A getx3world node already in the document is used as a cache: its x3webadmin
                    // child is copied into retDoc and no request is sent. On the first call the
                    // request runs and its reply is stored below, so the second call takes this
                    // branch.
                    if (pxmlWebServer.DocumentElement.SelectSingleNode("./getx3world") != null)
                    {
                        retDoc = new XmlDocument();
                        retDoc.AppendChild(
                            retDoc.ImportNode(
                                pxmlWebServer.DocumentElement.SelectSingleNode(
                                    "./getx3world/x3webadmin"), true));
                        // The literal "OK" is what the check below compares against.
                        respConnect = "OK";
                    }
                    else
                    {
                        // The request is built from the document and the "getx3world" name, and
                        // the reply document comes back through the out parameter.
                        respConnect = WebCtrl.AdxAdminRequest(pxmlWebServer, cltServer,
                            WebCtrl.GetXmlRequest(pxmlWebServer, "getx3world"), out retDoc);
                    }

                    if (respConnect == "OK")
                    {
                        if (pxmlWebServer.DocumentElement.SelectSingleNode("./getx3world") ==
                            null)
                        {
                            // The reply root belongs to another document, so it is imported before
                            // being appended under a new getx3world element of the passed
                            // document.
                            XmlNode x3World = pxmlWebServer.CreateElement("getx3world");
                            x3World.AppendChild(
                                pxmlWebServer.ImportNode(retDoc.DocumentElement, true));
                            pxmlWebServer.DocumentElement.AppendChild(x3World);
                        }

                        // Build node list
                        XmlNodeList lstSolutions = retDoc.SelectNodes(
                            "/x3webadmin/reply/data/solutions/solution");

                        // local components
                        CAdxSolutionList cacSolutions = ModuleCtrl.getSolutionListDelegate();

                        // Build elements if exist
                        if (lstSolutions.Count > 0)
                        {
                            // With no solutions, the else branch sets the children of the server's
                            // tree element to null instead.
                            BuildTreeView(pxmlWebServer, lstSolutions, cacSolutions);
                        }
                        else
                        {
                            ((CModuleScopeElement)_lstWebElements[
                                pxmlWebServer.DocumentElement.SelectSingleNode("./module")
                                    .Attributes["name"].InnerText]).Childs = null;
                        }

                        // The elements are reassigned from the keyed list so the tree picks up the
                        // new children.
                        var lstElements = new ArrayList(_lstWebElements.Values);
                        Elements =
                            (CModuleScopeElement[])
                            lstElements.ToArray(typeof(CModuleScopeElement));
                    }
                    else
                    {
                        // On a non-OK reply the tree is left unchanged and the reply text is
                        // shown.
                        _console.FastDialog.CloseAlert();
                        MessageBox.Show(
                            _consoleTextHelper.GetText("errLoadPubs") + "\r\n" + respConnect,
                            _consoleTextHelper.GetText("errCommandLaunch"), MessageBoxButtons.OK,
                            MessageBoxIcon.Hand);
                    }

                    // Both the success path and the error path reach this closing of the alert and
                    // the connection.
                    _console.FastDialog.CloseAlert();
                    cltServer.Close();
                }
            }
            catch (Exception ex)
            {
                // Any exception, including a missing node in the reply or a duplicate key while
                // building the tree, ends here and makes the method return false.
                _console.FastDialog.CloseAlert();
                cltServer?.Close();
                MessageBox.Show(
                    _consoleTextHelper.GetText("errLoadPubs") + "\r\n" + ex.Message,
                    _consoleTextHelper.GetText("errCommandLaunch"), MessageBoxButtons.OK,
                    MessageBoxIcon.Hand);
                return false;
            }

            return true;
        }

        /// <summary>
        /// Builds one node per solution of the reply under the server's tree element. A solution is
        /// shown with its local label and product icon only when its application server host is
        /// among the hosts of the matching local solution; otherwise it gets a locked icon and an
        /// explanatory tooltip. Its folders become child nodes, with an archive folder placed under
        /// the folder it archives.
        /// </summary>
        private void BuildTreeView(XmlDocument pxmlWebServer, XmlNodeList lstSolutions,
            CAdxSolutionList adxConsoleSolList)
        {
            SortedList lstElemFold = new SortedList();
            foreach (XmlNode xmlFold in lstSolutions)
            {
                // Each solution node must have an id attribute; a missing one throws.
                var idFold = xmlFold.Attributes["id"].InnerText;
                string representationTxt = "";
                // The alert is shown again for each solution.
                this.Console.FastDialog.Alert(IConsoleAlertIcon.CAI_INFORMATION,
                    _consoleTextHelper.GetText("msgRecupPub"));
                var elemFold = new CModuleScopeElement();
                elemFold.DoubleClick += new EventHandler(elemFold_DoubleClick);
                elemFold.Select += new CancelEventHandler(elemFold_Select);
                // Every solution and folder node carries the whole server document, which is what
                // elemFold_DoubleClicked reads its id and host from.
                elemFold.Tag = pxmlWebServer;

                var lstServersName = new List<string>();
                string srvNameRef = "";
                // The compared host is the id of the host element of the connection marked
                // applisrv='yes', expanded to its full name; a solution without such a connection
                // throws here.
                string connxServer = Server.GetFullHostName(xmlFold.SelectSingleNode("./connexions/connexion[@applisrv='yes']/host").Attributes["id"].InnerText, _cfgConfig);
                if (adxConsoleSolList.Contains(idFold) && adxConsoleSolList[idFold] != null)
                {
                    IAdxSolution adxSol = adxConsoleSolList[idFold];
                    srvNameRef = adxSol.Server;

                    // Candidate hosts come from the runtime main components if there are any,
                    // otherwise from the hostnames, and otherwise from the solution's Server value
                    // alone.
                    if (adxSol.ComponentRuntimeMains?.Count > 0)
                    {
                        foreach (IAdxComponent rtMain in adxSol.ComponentRuntimeMains)
                        {
                            lstServersName.Add(rtMain.ServerName);
                        }
                    }
                    else if (adxSol.Hostnames?.Count > 0)
                    {
                        foreach (string hostname in adxSol.Hostnames)
                        {
                            lstServersName.Add(hostname);
                        }
                    }

                    if (lstServersName.Count == 0)
                    {
                        lstServersName.Add(adxSol.Server);
                    }
                }

                // Comparison is on exact strings. Example: local solution "SOL1" with a runtime on
                // "srvA" and a reply connection on "srvA" gives the labelled node; a solution that
                // is not known locally leaves the list empty and so always takes the locked
                // branch.
                if (lstServersName.Contains(connxServer))
                {
                    // si la solution est définie dans la solution Runtime on prend l'alias sinon on prend "ID: Nom de la solution"
                    IAdxSolution adxSol = adxConsoleSolList[xmlFold.Attributes["id"].InnerText];

                    // A non-empty label gives "Label - [ID:Name]"; otherwise only "[ID:Name]".
                    if ((adxSol.Label != null) && (adxSol.Label != ""))
                    {
                        representationTxt = adxSol.Label + " - [ID:" + adxSol.Name + "]";
                    }
                    else
                    {
                        representationTxt = "[ID:" + adxSol.Name + "]";
                    }

                    // Icon is chosen from the local solution's type.
                    elemFold.ElementIcon =
                        ModuleCtrl.GetProductIcon(adxSol.Type, true, _cfgConfig);
                    elemFold.ElementText = representationTxt;
                }
                else
                {
                    // Locked nodes show only the id from the reply.
                    representationTxt = "[ID:" + idFold + "]";
                    elemFold.ElementIcon = ResourceHelper.GetResource(ResourceTypes.CDB_ICON,
                        "appliverrou16.ico", _cfgConfig) as Icon;

                    elemFold.ElementText = representationTxt;
                    var strToolTip =
                        "Item locked: This JavaWebServer is not in your solutions. Solution: " +
                        idFold + "  Server searched : " + srvNameRef;
                    // The tooltip tells apart a solution unknown locally from one known locally on
                    // a different server.
                    if (adxConsoleSolList.Contains(idFold))
                    {
                        strToolTip = "Item locked: Solution " + idFold + " found, but server '" +
                                     connxServer +
                                     "' is different from server searched " + srvNameRef;
                    }

                    elemFold.ToolTip = strToolTip;
                    // The same text is written to the trace as a warning.
                    _traceHelper.Warning(strToolTip);
                }

                //Get all file of the ID 
                XmlNodeList lstNodes = xmlFold.SelectNodes("./dossiers/dossier");
                // Solutions without folders get no children.
                if (lstNodes.Count > 0)
                {
                    var lstElem = new SortedList();
                    var lstArchElem = new SortedList();
                    foreach (XmlNode xmlNodeFold in lstNodes)
                    {
                        var idNodeFold = xmlNodeFold.Attributes["id"].InnerText;
                        var elemNodeFold = new CModuleScopeElement(idNodeFold);
                        elemNodeFold.DoubleClick += new EventHandler(elemFold_DoubleClick);
                        elemNodeFold.Select += elemFold_Select;
                        elemNodeFold.Tag = pxmlWebServer;
                        // Folders with an archiveof attribute are archives, kept apart and keyed
                        // by the id of the folder they archive.
                        if (xmlNodeFold.Attributes["archiveof"] != null)
                        {
                            var archivOf = xmlNodeFold.Attributes["archiveof"].InnerText;
                            elemNodeFold.ElementIcon =
                                ResourceHelper.GetResource(ResourceTypes.CDB_ICON,
                                        "hfld16.ico", _cfgConfig)
                                    as Icon;
                            // A second archive of the same folder throws ArgumentException on this
                            // Add, as does a repeated folder id on the Add below.
                            lstArchElem.Add(archivOf, elemNodeFold);
                        }
                        else
                        {
                            elemNodeFold.ElementIcon =
                                ResourceHelper.GetResource(ResourceTypes.CDB_ICON,
                                        "fld16.ico", _cfgConfig)
                                    as Icon;
                            lstElem.Add(idNodeFold, elemNodeFold);
                        }
                    }

                    // Example: folder "PROD" and folder "ARCH" with archiveof="PROD" gives "ARCH"
                    // as the only child of "PROD"; if no "OLD" folder exists, an archive of "OLD"
                    // is listed at top level under the key "OLD" while showing its own id as text.
                    foreach (string key in lstArchElem.Keys)
                    {
                        if (lstElem.ContainsKey(key))
                        {
                            var parentElem = (CModuleScopeElement)lstElem[key];
                            parentElem.Childs = new[]
                                {(CModuleScopeElement)lstArchElem[key]};
                        }
                        else
                        {
                            lstElem.Add(key, lstArchElem[key]);
                        }
                    }

                    // Children are ordered by key, that is by folder id or by the archived
                    // folder's id.
                    var elemsTab = new ArrayList(lstElem.Values);
                    elemFold.Childs =
                        (CModuleScopeElement[])elemsTab.ToArray(typeof(CModuleScopeElement));
                }

                // A repeated solution id throws ArgumentException here.
                lstElemFold.Add(idFold, elemFold);
            }

            ArrayList lstElemsTabFold = new ArrayList(lstElemFold.Values);
            // The tree node to fill is looked up by the "module" element's name attribute; if no
            // element was built under that id in CreateElements or NewWebServer, the cast yields
            // null and setting Childs throws, which LoadWebServer's catch then shows.
            var webElem = (CModuleScopeElement)_lstWebElements[
                pxmlWebServer.DocumentElement.SelectSingleNode("./module").Attributes["name"]
                    .InnerText];
            webElem.Childs =
                (CModuleScopeElement[])lstElemsTabFold.ToArray(typeof(CModuleScopeElement));
            // The server node is expanded so the new children are visible.
            webElem.Expanded = true;
        }

        /// <summary>
        /// Releases the lock recorded in oldSelectedElement with the same connect, unlock and close
        /// steps as CheckLockWebControl. Every path returns true, including connection and unlock
        /// failures, which are only shown in a message box.
        /// </summary>
        public override bool ScopePaneUnload()
        {
            XmlDocument xmlOldWeb = null;
            string webOldId = "";
            if (oldSelectedElement != null)
            {
                xmlOldWeb = (XmlDocument)oldSelectedElement.Tag;
                webOldId = xmlOldWeb.DocumentElement.Attributes["name"].InnerText;
            }

            // With no recorded lock the pane unloads without connecting.
            if (webOldId != "")
            {
                IServer server = ServerProvider.GetServer(
                    xmlOldWeb?.DocumentElement.SelectSingleNode("./servername").InnerText,
                    _cfgConfig);
                if (WebCtrl.LoadServer(server, _cfgConfig))
                {
                    this.Console.FastDialog.Alert(IConsoleAlertIcon.CAI_INFORMATION,
                        _consoleTextHelper.GetText("msgCommandLaunchUnLock"));
                    ISadFsq cltServer = ClientBuilder.NewSadfsq(server, _cfgConfig);
                    string respConnect = cltServer.Connect();
                    if (respConnect != AdxServer.CST_RESPONSE_OK)
                    {
                        this.Console.FastDialog.CloseAlert();
                        this.Console.SetStatusText(_consoleTextHelper.GetText("errConnectEchec"));
                        MessageBox.Show(
                            _consoleTextHelper.GetText("errConnectEchec") +
                            Config.LocalPlatformBr
                            + respConnect, _consoleTextHelper.GetText("msgRecupPub"),
                            MessageBoxButtons.OK,
                            MessageBoxIcon.Hand);
                        // A failed connection leaves oldSelectedElement set and still lets the
                        // unload go ahead.
                        return true;
                    }

                    respConnect = WebCtrl.AdxAdminUnLock(xmlOldWeb, cltServer);

                    cltServer.Close();

                    if (respConnect != AdxServer.CST_RESPONSE_OK)
                    {
                        this.Console.FastDialog.CloseAlert();
                        this.Console.SetStatusText(
                            _consoleTextHelper.GetText("msgCommandLaunchUnLock"));
                        MessageBox.Show(respConnect,
                            _consoleTextHelper.GetText("msgCommandLaunchUnLock"),
                            MessageBoxButtons.OK, MessageBoxIcon.Hand);
                        return true;
                    }

                    // Cleared only when the unlock succeeded.
                    oldSelectedElement = null;
                }
            }

            return true;
        }
    }
}
