/*
 * Checks the solution tree of an opened web server. Each test starts with Production (WEB1)
 * opened. The solutions come from the host file and are compared with solutions.xml to choose
 * icons and tooltips. Folders are listed under their solution, and archives under the folder they
 * archive. Also checks reuse of the solution list cached in the web server's XML, and
 * double-clicking a folder.
 */
using System.IO;
using System.Linq;
using System.Xml;
using BeldeLix.Console.Modules;
using BeldeLix.Console.Webserver.ResultPanes;
using Xunit;

namespace BeldeLix.Console.Tests
{
    /// <summary>The solutions and folders of an opened web server.</summary>
    public class SolutionTreeTests : ConsoleTestBase
    {
        public SolutionTreeTests()
        {
            WriteHost("web2", "WEB2", "w2");
            WriteWebs(Web1, Web2);
            Start();
            Form.UserDoubleClick(Node("Production"));
        }

        private CModuleScopeElement Element(string pText) => (CModuleScopeElement)Node(pText).Tag;

        [Fact]
        public void Open_ShowsSolutionsWithFoldersAndArchives()
        {
            var web = Node("Production");
            Assert.True(web.IsExpanded);
            // Only SOL1 is in solutions.xml with a label, so only it shows "Sales - ". The others
            // show just the id.
            Assert.Equal(new[] { "Sales - [ID:SOL1]", "[ID:SOL2]", "[ID:SOL3]" }, web.Nodes.Cast<System.Windows.Forms.TreeNode>().Select(n => n.Text));
            // HOLD archives OLD, which is not listed, so HOLD stays at solution level. HSEED goes
            // under SEED.
            Assert.Equal(new[] { "HOLD", "SEED" }, Node("Sales").Nodes.Cast<System.Windows.Forms.TreeNode>().Select(n => n.Text));
            Assert.Equal("HSEED", Node("SEED").Nodes.Cast<System.Windows.Forms.TreeNode>().Single().Text);
            Assert.Null(Form.AlertText);
        }

        [Fact]
        public void Open_KnownSolutionHasProductIconOthersLockWithTooltip()
        {
            Assert.NotNull(Element("Sales").ElementIcon);
            Assert.Null(Element("Sales").ToolTip);
            Assert.NotSame(Element("Sales").ElementIcon, Element("[ID:SOL2]").ElementIcon);
            Assert.Same(Element("[ID:SOL2]").ElementIcon, Element("[ID:SOL3]").ElementIcon);
            // SOL2 is missing from solutions.xml. SOL3 is present, but the host gives app1 while
            // solutions.xml names app9.
            Assert.Equal("Item locked: This JavaWebServer is not in your solutions. Solution: SOL2  Server searched : ", Node("[ID:SOL2]").ToolTipText);
            Assert.Equal("Item locked: Solution SOL3 found, but server 'app1.example.test' is different from server searched app9.example.test", Node("[ID:SOL3]").ToolTipText);
        }

        [Fact]
        public void CachedSolutionListIsReusedWithoutRequest()
        {
            var xmlWeb = (XmlDocument)Element("Production").Tag;
            // The element's Tag is the web server's XmlDocument, which now holds the solution list
            // under the reply path.
            Assert.NotNull(xmlWeb.SelectSingleNode("/webserver/getx3world/x3webadmin/reply/data/solutions"));
            // The host file loses its solutions. LoadWebServer still succeeds and keeps three
            // children, so it used the cached list and made no request.
            File.WriteAllText(Path.Combine(Dir, "adxadmin", "web1.example.test.xml"), "<host><webserver name='WEB1'/></host>");
            Assert.True(Pane.LoadWebServer(xmlWeb));
            Assert.Equal(3, Node("Production").Nodes.Count);
            // A document with no cached list fails against the emptied host file.
            Assert.False(Pane.LoadWebServer(new XmlDocument { InnerXml = "<webserver name='WEB1'/>" }));
            ((XmlElement)xmlWeb.SelectSingleNode("//solution[@id='SOL2']")).RemoveAttribute("id");
            // Once SOL2 has no id attribute, loading fails with a "The command failed" dialog, and
            // the check below shows no alert is left.
            Assert.Equal(new[] { "The command failed" }, Answer(() => Assert.False(Pane.LoadWebServer(xmlWeb)), f => System.Windows.Forms.DialogResult.OK));
            Assert.Null(Form.AlertText);
        }

        [Fact]
        public void FolderDoubleClick_LocksAndShowsPublications()
        {
            Form.UserDoubleClick(Node("WEB2"));
            Assert.Matches("^web2/WEB2=", Locks);
            // The folder belongs to WEB1. The lock moves from WEB2 to WEB1 and the Publications
            // (FOLDERS) screen opens.
            Form.UserDoubleClick(Node("SEED"));
            Assert.Equal(VTWebServerScreenType.FOLDERS, View.ScreenType);
            Assert.Matches("^web1.example.test/WEB1=", Locks);
            Form.UserSelect(Node("HSEED"));
            Assert.Same(Element("HSEED"), Pane.SelectedElement);
            Assert.Contains("Publications", MenuTexts());
        }
    }
}
