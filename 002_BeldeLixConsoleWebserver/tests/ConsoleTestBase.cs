/*
 * Runs a console the same way Main does, but inside an xUnit test, on data written to a fresh temp
 * folder. The constructor writes console.ini, solutions.xml and the host file for WEB1. Each test
 * then writes its saved web servers and calls Start, which builds the form through Program.Start
 * and starts a timer that answers modal dialogs. Answer queues the replies for one action and
 * returns the titles of the dialogs that action opened. Dispose deletes the folder and throws if a
 * queued answer went unused or a dialog came with no answer queued.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using BeldeLix.Console.Resources.Configuration;
using BeldeLix.Console.Webserver;
using BeldeLix.Console.Webserver.ResultPanes;

// The windows of Mono's Windows Forms are driven from one thread at a time.
[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

namespace BeldeLix.Console.Tests
{
    /// <summary>
    /// A console started as Main starts it, on settings, saved web servers, solutions and
    /// admin server host files made in a temp folder (the user's data folder, with the admin server
    /// folder left to its default, adxadmin in it); modal dialogs are answered by a timer.
    /// </summary>
    public abstract class ConsoleTestBase : IDisposable
    {
        /// <summary>
        /// Web1 has the label Production, and its servername matches the host file the constructor
        /// writes. Web2 has an empty label, so its node reads "WEB2 on web2 [ID : WEB2]". Tests
        /// that open WEB2 must write its host file themselves.
        /// </summary>
        protected const string Web1 = "<webserver name='WEB1' type='WEB'><label>Production</label><comment/><configpath>/opt/web1</configpath><servername>web1.example.test</servername></webserver>";
        protected const string Web2 = "<webserver name='WEB2' type='WEB'><label></label><comment/><configpath>/opt/web2</configpath><servername>web2</servername></webserver>";

        /// <summary>
        /// The "N" format gives 32 hex digits with no dashes. xUnit makes a new instance for each
        /// test, so each test gets its own folder.
        /// </summary>
        protected readonly string Dir = Path.Combine(Path.GetTempPath(), "bltest" + Guid.NewGuid().ToString("N"));

        /// <summary>
        /// Stays null until Start runs, which is why Dispose uses ?. and tests that never start can
        /// still be disposed.
        /// </summary>
        protected CConsoleForm Form;

        /// <summary>
        /// Each answer receives the dialog it must answer and returns the result to set. Answers
        /// are used in the order the dialogs appear.
        /// </summary>
        private readonly Queue<Func<Form, DialogResult>> _answers = new Queue<Func<Form, DialogResult>>();

        /// <summary>
        /// Titles of every dialog seen during the whole test. Answer returns only the part added by
        /// its own action.
        /// </summary>
        private readonly List<string> _dialogs = new List<string>();

        /// <summary>
        /// A dialog may still be listed as open on a later tick after its result is set.
        /// Remembering it means each dialog is recorded and answered once.
        /// </summary>
        private readonly HashSet<Form> _seen = new HashSet<Form>();

        private readonly List<string> _unexpected = new List<string>();

        /// <summary>
        /// A Windows Forms timer ticks on the UI thread. Its ticks also run inside a modal dialog's
        /// message loop, so the timer can answer a dialog while the test's action is blocked in it.
        /// </summary>
        private Timer _dialogTimer;

        protected ConsoleTestBase()
        {
            Directory.CreateDirectory(Path.Combine(Dir, "adxadmin"));
            // userdir=. resolves against the ini file's folder, so the user data folder is Dir
            // itself. Program.Start therefore reads the solutions.xml written below.
            File.WriteAllText(Path.Combine(Dir, "console.ini"), "language=en\nuserdir=.\n");
            // SOL1 is known with the label Sales on app1. SOL3 is known on app9, while the host
            // file places SOL3 on app1. SOL2 is absent here. SolutionTreeTests relies on these
            // three cases.
            File.WriteAllText(Path.Combine(Dir, "solutions.xml"),
                "<solutions><solution name='SOL1' label='Sales' server='app1.example.test' type='X3'><runtime server='app1.example.test'/></solution>" +
                "<solution name='SOL3' server='app9.example.test' type='X3'><hostname>app9.example.test</hostname></solution></solutions>");
            WriteHost("web1.example.test", "WEB1", "v1");
        }

        public void Dispose()
        {
            // The timer is disposed first, so no tick looks for dialogs while the form is being
            // disposed.
            _dialogTimer?.Dispose();
            Form?.Dispose();
            // The folder is deleted before the check below, so it is removed even when the dialog
            // check fails the test.
            Directory.Delete(Dir, true);
            // A leftover answer means an expected dialog never opened. The message lists only the
            // unexpected titles, so it is empty in that case.
            if (_answers.Count > 0 || _unexpected.Count > 0)
            {
                throw new InvalidOperationException("Dialogs not as expected: " + string.Join(", ", _unexpected));
            }
        }

        protected ModuleVTWebServer Module => (ModuleVTWebServer)Form.Module;

        protected VTWebScopePane Pane => (VTWebScopePane)Form.ScopePane;

        /// <summary>
        /// Gives "" when locks.txt does not exist, so a missing file and a file with no locks read
        /// the same.
        /// </summary>
        protected string Locks => File.Exists(Path.Combine(Dir, "adxadmin", "locks.txt")) ? File.ReadAllText(Path.Combine(Dir, "adxadmin", "locks.txt")) : "";

        protected VTWebResultPane View => (VTWebResultPane)Form.ModulePanel;

        /// <summary>A host file with one web server answering each screen with its name and a version mark.</summary>
        protected void WriteHost(string pHost, string pWeb, string pMark, string pMore = "")
        {
            // Writes adxadmin/<host>.xml. pMore is inserted after the first component. pMark is
            // repeated in the service, folder and pool entries so a test can tell which version of
            // the file answered. Under SOL1, HSEED is an archive of SEED, and HOLD is an archive
            // of OLD, a folder that is not listed.
            File.WriteAllText(Path.Combine(Dir, "adxadmin", pHost + ".xml"),
                "<host><component name='" + pWeb + "' family='WEB' component.web.path='/opt/" + pWeb + "'/>" + pMore +
                "<webserver name='" + pWeb + "'>" +
                "<webserver><module name='" + pWeb + "'><component.web.servername>" + pHost + "</component.web.servername></module></webserver>" +
                "<services><service name='tomcat' mark='" + pMark + "'/></services><folders><folder name='SEED' mark='" + pMark + "'/></folders>" +
                "<webservices><pool name='WS1' mark='" + pMark + "'/></webservices>" +
                "<getx3world><solutions>" +
                "<solution id='SOL1'><connexions><connexion applisrv='yes'><host id='app1.example.test'/></connexion></connexions>" +
                "<dossiers><dossier id='SEED'/><dossier id='HSEED' archiveof='SEED'/><dossier id='HOLD' archiveof='OLD'/></dossiers></solution>" +
                "<solution id='SOL2'><connexions><connexion applisrv='yes'><host id='app2.example.test'/></connexion></connexions></solution>" +
                "<solution id='SOL3'><connexions><connexion applisrv='yes'><host id='app1.example.test'/></connexion></connexions></solution>" +
                "</solutions></getx3world></webserver></host>");
        }

        protected void WriteWebs(params string[] pWebs)
        {
            // Replaces the whole file each time, both before Start and before a refresh.
            File.WriteAllText(Path.Combine(Dir, "webservers.xml"), "<webservers>" + string.Concat(pWebs) + "</webservers>");
        }

        protected void Start()
        {
            // Program.Start is used instead of Main, so Application.Run does not block and the
            // test drives the form directly.
            Form = Program.Start(new Config(Path.Combine(Dir, "console.ini")));
            Form.Show();
            _dialogTimer = new Timer { Interval = 50 };
            _dialogTimer.Tick += AnswerDialog;
            _dialogTimer.Start();
        }

        /// <summary>
        /// Matches by prefix, so "WEB2" finds "WEB2 on web2 [ID : WEB2]". Searches parents before
        /// their children. First throws when no node matches.
        /// </summary>
        protected TreeNode Node(string pText) => AllNodes(Form.Tree.Nodes).First(n => n.Text.StartsWith(pText));

        protected static IEnumerable<TreeNode> AllNodes(TreeNodeCollection pNodes) =>
            pNodes.Cast<TreeNode>().SelectMany(n => new[] { n }.Concat(AllNodes(n.Nodes)));

        /// <summary>
        /// Reads the first menu of the module's strip. Separators appear as "".
        /// </summary>
        protected string[] MenuTexts() =>
            ((ToolStripMenuItem)Form.ModuleMenuStrip.Items[0]).DropDownItems.Cast<ToolStripItem>().Select(i => i.Text).ToArray();

        protected void ClickMenu(string pText) =>
            ((ToolStripMenuItem)Form.ModuleMenuStrip.Items[0]).DropDownItems.Cast<ToolStripItem>().First(i => i.Text == pText).PerformClick();

        protected void ClickTool(ToolStrip pToolBar, string pText) =>
            pToolBar.Items.Cast<ToolStripItem>().First(i => i.Text == pText).PerformClick();

        /// <summary>Runs an action, answering each modal dialog it opens with the next answer; the dialogs' titles.</summary>
        protected List<string> Answer(Action pAction, params Func<Form, DialogResult>[] pAnswers)
        {
            // Drops answers left over from an earlier call, so they cannot answer this action's
            // dialogs.
            _answers.Clear();
            pAnswers.ToList().ForEach(_answers.Enqueue);
            int first = _dialogs.Count;
            // Runs synchronously. Any modal dialog blocks here until the timer sets its result.
            pAction();
            return _dialogs.Skip(first).ToList();
        }

        /// <summary>Answers the next modal dialog; one that no test expects is cancelled and fails the test.</summary>
        private void AnswerDialog(object pSender, EventArgs pArgs)
        {
            Form dialog = Application.OpenForms.Cast<Form>().FirstOrDefault(f => f.Modal && f.Visible && !_seen.Contains(f));
            if (dialog != null)
            {
                _seen.Add(dialog);
                _dialogs.Add(dialog.Text);
                if (_answers.Count == 0)
                {
                    _unexpected.Add(dialog.Text);
                }
                // Setting DialogResult on a modal form closes it and makes ShowDialog return that
                // value. A dialog with no answer queued is cancelled.
                dialog.DialogResult = _answers.Count > 0 ? _answers.Dequeue()(dialog) : DialogResult.Cancel;
            }
        }
    }
}
