using System;

namespace BeldeLix.Console.Modules
{
    /// <summary>
    /// A console module: its name, menu and toolbar, shown by the console window.
    /// Module de la console : son nom, son menu et sa barre d'outils.
    /// </summary>
    public interface IModule
    {
        string ModuleText { get; }

        IMenuEntry[] ModuleMenu { get; set; }

        IToolBarButton[] ModuleToolBar { get; set; }

        /// <summary>Raised when the menu or the toolbar is replaced.</summary>
        event EventHandler Changed;
    }
}
