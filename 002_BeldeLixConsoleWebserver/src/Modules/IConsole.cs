using System.Windows.Forms;

namespace BeldeLix.Console.Modules
{
    /// <summary>
    /// What a module's scope pane asks of the console window.
    /// Services de la fenêtre de console offerts au panneau d'un module.
    /// </summary>
    public interface IConsole
    {
        IFastDialog FastDialog { get; }

        void SetStatusText(string pText);

        /// <summary>Shows a view in the right panel, or clears it with null; false when refused.</summary>
        bool SetModulePanel(Control pPanel);
    }

    /// <summary>A notice shown while a command runs. Message affiché pendant une commande.</summary>
    public interface IFastDialog
    {
        void Alert(IConsoleAlertIcon pIcon, string pText);

        void CloseAlert();
    }

    public enum IConsoleAlertIcon
    {
        CAI_INFORMATION
    }
}
