using System.Windows.Forms;

namespace BeldeLix.Console.Resources.Help
{
    /// <summary>
    /// A help file whose topics open through Windows Forms' Help (under Mono, the viewer named
    /// by MONO_HELP_VIEWER, given "file::/topic"). The keyword form of ShowHelp opens a topic on
    /// .NET and is the one that Mono implements.
    /// Fichier d'aide.
    /// </summary>
    public class HelpObject
    {
        public HelpObject(string pFile)
        {
            HelpFile = pFile;
        }

        public string HelpFile { get; }

        public void ShowHelpTopic(Control pParent, string pTopic)
        {
            System.Windows.Forms.Help.ShowHelp(pParent, HelpFile, pTopic);
        }
    }
}
