/*
 * Opens web servers and checks the locks kept in adxadmin/locks.txt as "host/web=holder" lines.
 * Opening a server writes its lock, opening another releases the first, and closing the form
 * releases it. A lock held by someone else blocks opening. The four screens reached from the menu
 * and toolbar show data from the host file. Every test has both servers saved and both host files
 * present.
 */
using System.IO;
using System.Windows.Forms;
using BeldeLix.Console.Webserver.ResultPanes;
using Xunit;

namespace BeldeLix.Console.Tests
{
    /// <summary>Opening web servers: locks on their admin servers and the four screens.</summary>
    public class LockTests : ConsoleTestBase
    {
        public LockTests()
        {
            WriteHost("web2", "WEB2", "w2");
            WriteWebs(Web1, Web2);
            Start();
        }

        [Fact]
        public void DoubleClick_LocksShowsSettingsAndUnlocksThePrevious()
        {
            Form.UserDoubleClick(Node("Production"));
            // The whole file must hold exactly one line, the lock for web1.example.test/WEB1, plus
            // trailing whitespace.
            Assert.Matches("^web1.example.test/WEB1=.+\\s*$", Locks);
            Assert.Equal(VTWebServerScreenType.WEBSERVER, View.ScreenType);
            Assert.Contains("<component.web.servername>web1.example.test</component.web.servername>", View.Content);
            Form.UserDoubleClick(Node("WEB2"));
            // The anchored match proves the WEB1 line is gone once WEB2 is opened.
            Assert.Matches("^web2/WEB2=.+\\s*$", Locks);
            // The host file uses single quotes, so double quotes here show the view contains the
            // XML written out again rather than the file's raw text.
            Assert.Contains("<module name=\"WEB2\">", View.Content);
        }

        [Fact]
        public void Screens_FromMenuAndToolbar()
        {
            Form.UserSelect(Node("WEB2"));
            ClickMenu("Services");
            Assert.Equal(VTWebServerScreenType.SERVICES, View.ScreenType);
            Assert.Contains("<service name=\"tomcat\" mark=\"w2\" />", View.Content);
            // Selecting a server and clicking a screen is enough to take its lock, without a
            // double-click.
            Assert.Matches("^web2/WEB2=", Locks);
            ClickTool(Form.ModuleToolBar, "Publications");
            Assert.Equal("Publications", View.Title);
            Assert.Contains("<folder name=\"SEED\" mark=\"w2\" />", View.Content);
            ClickMenu("Web services");
            Assert.Contains("<pool name=\"WS1\" mark=\"w2\" />", View.Content);
            ClickTool(Form.ModuleToolBar, "Settings");
            Assert.Equal(VTWebServerScreenType.WEBSERVER, View.ScreenType);
        }

        [Fact]
        public void Refresh_ReloadsThePushedScreen()
        {
            Form.UserSelect(Node("WEB2"));
            ClickTool(Form.ModuleToolBar, "Services");
            // A new mark followed by a refresh must show the same screen with the new data.
            WriteHost("web2", "WEB2", "changed");
            ClickTool(Form.ScopeToolBar, "Refresh");
            Assert.Equal(VTWebServerScreenType.SERVICES, View.ScreenType);
            Assert.Contains("mark=\"changed\"", View.Content);
        }

        [Fact]
        public void Close_ReleasesTheLock()
        {
            Form.UserDoubleClick(Node("WEB2"));
            Assert.Contains("web2/WEB2=", Locks);
            Form.Close();
            Assert.Equal("", Locks.Trim());
        }

        [Fact]
        public void ConnectionRefused_StatusTextAndMessage()
        {
            // With no host file the admin server cannot be reached. Expected: one dialog, a status
            // text and no module panel.
            File.Delete(Path.Combine(Dir, "adxadmin", "web2.xml"));
            var titles = Answer(() => Form.UserDoubleClick(Node("WEB2")), f => DialogResult.OK);
            Assert.Equal(new[] { "Reading the publications" }, titles);
            Assert.Equal("Connection to the admin server failed", Form.StatusText);
            Assert.Null(Form.ModulePanel);
        }

        [Fact]
        public void LockHeldByAnotherIsRefused()
        {
            // A lock line from another holder is already present before the double-click.
            File.WriteAllText(Path.Combine(Dir, "adxadmin", "locks.txt"), "web2/WEB2=other@elsewhere:1\n");
            string message = null;
            var titles = Answer(() => Form.UserDoubleClick(Node("WEB2")), f => { message = MessageText(f); return DialogResult.OK; });
            Assert.Equal(new[] { "Locking the web server on its admin server..." }, titles);
            Assert.Equal("Web server web2/WEB2 is locked by other@elsewhere:1", message);
            Assert.Null(Form.ModulePanel);
        }

        [Fact]
        public void SameServerAgainSendsNoSecondLock()
        {
            Form.UserDoubleClick(Node("WEB2"));
            // The lock file is emptied behind the console's back. Opening the same server again
            // and showing a screen must leave it empty.
            File.WriteAllText(Path.Combine(Dir, "adxadmin", "locks.txt"), "");
            Form.UserDoubleClick(Node("WEB2"));
            ClickMenu("Services");
            Assert.Equal("", Locks);
            Assert.Equal(VTWebServerScreenType.SERVICES, View.ScreenType);
        }

        private static string MessageText(Form pMessageBox)
        {
            // Reads the text from the message box form's non-public field. field?. gives null when
            // the type has no field of that name.
            var field = pMessageBox.GetType().GetField("msgbox_text", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic);
            return (string)field?.GetValue(pMessageBox);
        }
    }
}
