/*
 * Checks the list of saved web servers: node texts, the module menu and toolbars before and after
 * a selection, refreshing from webservers.xml while keeping the selection, and saving then loading
 * the list back.
 */
using System.IO;
using System.Linq;
using Xunit;

namespace BeldeLix.Console.Tests
{
    /// <summary>Start, selection and refresh of the web server list.</summary>
    public class ConsoleTests : ConsoleTestBase
    {
        [Fact]
        public void Start_ShowsSavedServersMenuAndToolbars()
        {
            WriteWebs(Web1, Web2);
            Start();
            // A node shows the label when there is one, else "name on servername", followed by
            // "[ID : name]".
            Assert.Equal(new[] { "Production [ID : WEB1]", "WEB2 on web2 [ID : WEB2]" }, Form.Tree.Nodes.Cast<System.Windows.Forms.TreeNode>().Select(n => n.Text));
            Assert.Equal("Web servers", Form.ModuleMenuStrip.Items[0].Text);
            Assert.Equal(new[] { "New web server", "Delete web server", "", "Refresh" }, MenuTexts());
            // Before any selection the module toolbar ends with Refresh and Help. Once a server is
            // selected, the next test expects the screen buttons instead.
            Assert.Equal(new[] { "New", "Delete", "", "Refresh", "", "Help on web servers" }, Form.ModuleToolBar.Items.Cast<System.Windows.Forms.ToolStripItem>().Select(i => i.Text));
            Assert.Equal(6, Form.ScopeToolBar.Items.Count);
        }

        [Fact]
        public void Start_WithNoSavedServersTreeIsEmpty()
        {
            Start();
            Assert.Empty(Form.Tree.Nodes);
        }

        [Fact]
        public void Select_AddsScreenEntriesToMenuAndToolbar()
        {
            WriteWebs(Web1);
            Start();
            // Lets pending window messages run first, so the check sees any selection the tree
            // made while it was being shown.
            System.Windows.Forms.Application.DoEvents();
            Assert.Null(Form.Tree.SelectedNode);
            Form.UserSelect(Node("Production"));
            Assert.Same(Node("Production").Tag, Pane.SelectedElement);
            Assert.Equal(new[] { "New web server", "Delete web server", "", "Settings", "Services", "Publications", "Web services", "", "Refresh" }, MenuTexts());
            Assert.Equal(new[] { "New", "Delete", "", "Settings", "Services", "Publications", "Web services" }, Form.ModuleToolBar.Items.Cast<System.Windows.Forms.ToolStripItem>().Select(i => i.Text));
        }

        [Fact]
        public void Refresh_ReadsSavedFileAgainAndKeepsSelectionById()
        {
            WriteWebs(Web1);
            Start();
            Form.UserSelect(Node("Production"));
            // The label changes but the id stays WEB1. The selected node must be found again by
            // id, since its text is now different.
            WriteWebs(Web1.Replace("Production", "Prod2"), Web2);
            ClickTool(Form.ScopeToolBar, "Refresh");
            Assert.Equal(2, Form.Tree.Nodes.Count);
            Assert.Equal("Prod2 [ID : WEB1]", Form.Tree.SelectedNode.Text);
            Assert.Same(Form.Tree.SelectedNode.Tag, Pane.SelectedElement);
            WriteWebs(Web2);
            // A second refresh through the menu, after WEB1 was removed from the file, must leave
            // only WEB2.
            ClickMenu("Refresh");
            Assert.Equal("WEB2 on web2 [ID : WEB2]", Form.Tree.Nodes.Cast<System.Windows.Forms.TreeNode>().Single().Text);
        }

        [Fact]
        public void SavedFileReadBack()
        {
            WriteWebs(Web2, Web1);
            Start();
            Module.SaveWebs();
            Module.LoadWebs();
            // The file was written WEB2 first, and the assertion expects the keys in the order
            // WEB1, WEB2.
            Assert.Equal(new[] { "WEB1", "WEB2" }, Module.GetWebServerList().Keys.Cast<string>());
            Assert.Contains("<servername>web2</servername>", File.ReadAllText(Module.WebsFile));
        }
    }
}
