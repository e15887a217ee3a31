using System;
using System.IO;
using System.Windows.Forms;
using BeldeLix.Console.AdxComponents;
using BeldeLix.Console.ModulesCommons;
using BeldeLix.Console.Resources.Configuration;
using BeldeLix.Console.Webserver;

namespace BeldeLix.Console
{
    /// <summary>
    /// Start of the console: reads the settings (the file given on the command line, else
    /// console.ini beside the program), opens the window with the web server module.
    /// Démarrage de la console.
    /// </summary>
    public static class Program
    {
        [STAThread]
        public static void Main(string[] pArgs)
        {
            string iniFile = pArgs.Length > 0 ? pArgs[0] : Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "console.ini");
            Application.EnableVisualStyles();
            Application.Run(Start(new Config(iniFile)));
        }

        /// <summary>Joins the module to a new console window and shows the saved web servers.</summary>
        public static CConsoleForm Start(Config pConfig)
        {
            ModuleCtrl.getSolutionListDelegate = () => new CAdxSolutionList(Path.Combine(pConfig.UserDir, "solutions.xml"));
            var module = new ModuleVTWebServer(pConfig);
            var form = new CConsoleForm(module, module.ScopePane);
            module.LoadWebs();
            module.ScopePane.CreateElements();
            return form;
        }
    }
}
