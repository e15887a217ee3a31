/*
 * Creates, replaces and deletes saved web servers through the console's dialogs, and opens help.
 * The WEB1 host file also lists WEB9 (family WEB) and RT1 (family RUNTIME). Only Web2 is saved at
 * start. Choose fills the import dialog: the host name, the list button and the component to pick.
 */
using System;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using BeldeLix.Console.Webserver.ResultPanes;
using Xunit;

namespace BeldeLix.Console.Tests
{
    /// <summary>New web server from a host, delete, help.</summary>
    public class WebServerEditTests : ConsoleTestBase
    {
        public WebServerEditTests()
        {
            WriteHost("web1.example.test", "WEB1", "v1", "<component name='WEB9' family='WEB' component.web.path='/opt/web9'/><component name='RT1' family='RUNTIME'/>");
            WriteWebs(Web2);
            Start();
        }

        /// <summary>
        /// Component names shown by the last Choose, kept for assertions after the dialog has
        /// closed.
        /// </summary>
        private string[] Listed;

        /// <summary>
        /// Returns an answer that types the host, clicks List, records the names listed and selects
        /// pComponent by name. When the name is absent, FindIndex gives -1, which clears the
        /// selection.
        /// </summary>
        private Func<System.Windows.Forms.Form, DialogResult> Choose(string pHost, string pComponent) => dialog =>
        {
            dialog.Controls.Find("txtHost", true)[0].Text = pHost;
            ((Button)dialog.Controls.Find("btnList", true)[0]).PerformClick();
            var list = (ListBox)dialog.Controls.Find("lstComponents", true)[0];
            Listed = list.Items.Cast<AdxComponents.IAdxComponent>().Select(c => c.Name).ToArray();
            list.SelectedIndex = list.Items.Cast<AdxComponents.IAdxComponent>().ToList().FindIndex(c => c.Name == pComponent);
            return DialogResult.OK;
        };

        [Fact]
        public void New_SavesAddsAndOpensTheChosenComponent()
        {
            Answer(() => ClickTool(Form.ModuleToolBar, "New"), Choose("web1.example.test", "WEB1"));
            Assert.Equal("WEB1 on web1.example.test [ID : WEB1]", Node("WEB1").Text);
            // RT1 is not listed: only WEB family components are offered.
            Assert.Equal(new[] { "WEB1", "WEB9" }, Listed);
            Module.LoadWebs();
            var saved = (System.Xml.XmlDocument)Module.GetWebServerList()["WEB1"];
            // The new entry gets an empty label, configpath from component.web.path and servername
            // from the host typed.
            Assert.Equal("<webserver name=\"WEB1\" type=\"WEB\"><label /><comment /><configpath>/opt/WEB1</configpath><servername>web1.example.test</servername></webserver>", saved.OuterXml);
            Assert.Matches("^web1.example.test/WEB1=", Locks);
            Assert.Equal(VTWebServerScreenType.WEBSERVER, View.ScreenType);
        }

        [Fact]
        public void New_ExistingIdAsksBeforeReplacing()
        {
            // WEB1 is added first. The second import then picks WEB2, an id already saved, so a
            // confirmation follows the import dialog.
            Answer(() => ClickMenu("New web server"), Choose("web1.example.test", "WEB1"));
            WriteHost("web2", "WEB2", "w2");
            string before = File.ReadAllText(Module.WebsFile);
            var titles = Answer(() => ClickMenu("New web server"), Choose("web2", "WEB2"), f => DialogResult.No);
            Assert.Equal("Import a web server", titles[1]);
            // Answering No must leave webservers.xml byte for byte the same.
            Assert.Equal(before, File.ReadAllText(Module.WebsFile));
            Answer(() => ClickMenu("New web server"), Choose("web2", "WEB2"), f => DialogResult.Yes);
            // Answering Yes replaces Web2's /opt/web2 with the host file's /opt/WEB2, and the node
            // count stays at two.
            Assert.Contains("<configpath>/opt/WEB2</configpath>", File.ReadAllText(Module.WebsFile));
            Assert.Equal(2, Form.Tree.Nodes.Count);
        }

        [Fact]
        public void New_UnknownHostListsNothing()
        {
            string message = null;
            Answer(() => ClickMenu("New web server"), dialog =>
            {
                dialog.Controls.Find("txtHost", true)[0].Text = "nowhere";
                ((Button)dialog.Controls.Find("btnList", true)[0]).PerformClick();
                // The message is read before the dialog is cancelled.
                message = dialog.Controls.Find("lblMessage", true)[0].Text;
                return DialogResult.Cancel;
            });
            Assert.StartsWith("Unknown host: nowhere", message);
            // The cancelled dialog adds nothing: the only node is still the saved WEB2.
            Assert.Single(Form.Tree.Nodes);
        }

        [Fact]
        public void Delete_ConfirmsClearsPanelAndRemoves()
        {
            WriteHost("web2", "WEB2", "w2");
            Form.UserDoubleClick(Node("WEB2"));
            // Cancel on the confirmation must keep both the saved entry and the open panel.
            Answer(() => ClickTool(Form.ModuleToolBar, "Delete"), f => DialogResult.Cancel);
            Assert.Contains("WEB2", File.ReadAllText(Module.WebsFile));
            Assert.NotNull(Form.ModulePanel);
            var titles = Answer(() => ClickMenu("Delete web server"), f => DialogResult.OK);
            Assert.Equal(new[] { "JavaWeb server" }, titles);
            Assert.Null(Form.ModulePanel);
            Assert.Empty(Form.Tree.Nodes);
            Assert.DoesNotContain("WEB2", File.ReadAllText(Module.WebsFile));
        }

        [Fact]
        public void Help_OpensTheWebServerTopic()
        {
            string record = Path.Combine(Dir, "help.txt");
            string viewer = Path.Combine(Dir, "viewer.sh");
            // The record appears whole, by a rename, so that it is never read half written.
            File.WriteAllText(viewer, "#!/bin/sh\necho \"$@\" > " + record + ".tmp && mv " + record + ".tmp " + record + "\n");
            // The script must be executable to be started as the help viewer, which needs a system
            // with chmod.
            System.Diagnostics.Process.Start("chmod", "+x " + viewer).WaitForExit();
            // Set for this process, so the help opened by the click below starts the script.
            Environment.SetEnvironmentVariable("MONO_HELP_VIEWER", viewer);
            ClickTool(Form.ScopeToolBar, "Help on web servers");
            // The viewer runs as a separate process, so the test waits up to 50 × 100 ms = 5 s for
            // the record to appear.
            for (int i = 0; i < 50 && !File.Exists(record); i++)
            {
                Thread.Sleep(100);
            }
            // Expected: the help file and the console's web server topic, joined as
            // "file::/topic".
            Assert.EndsWith("ADX_Help_Install.chm::/CONSOLE/SRVWEB.htm", File.ReadAllText(record).Trim());
        }
    }
}
