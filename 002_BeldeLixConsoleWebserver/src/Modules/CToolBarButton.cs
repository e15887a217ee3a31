using System;
using System.Drawing;

namespace BeldeLix.Console.Modules
{
    public interface IToolBarButton
    {
        Icon Icon { get; }

        EventHandler Handler { get; }

        string Text { get; set; }

        string ToolTipText { get; set; }

        bool Separator { get; set; }

        /// <summary>True for the toolbar's last clicked button.</summary>
        bool Pushed { get; set; }
    }

    /// <summary>
    /// A toolbar button: an icon and the handler its click calls, or a separator.
    /// Bouton de barre d'outils.
    /// </summary>
    public class CToolBarButton : IToolBarButton
    {
        public CToolBarButton()
        {
        }

        public CToolBarButton(Icon pIcon, EventHandler pHandler)
        {
            Icon = pIcon;
            Handler = pHandler;
        }

        public Icon Icon { get; }

        public EventHandler Handler { get; }

        public string Text { get; set; }

        public string ToolTipText { get; set; }

        public bool Separator { get; set; }

        public bool Pushed { get; set; }
    }

    public interface IMenuEntry
    {
        string Text { get; }

        Icon Icon { get; }

        EventHandler Handler { get; }

        IMenuEntry[] Childs { get; set; }

        bool Separator { get; set; }
    }

    /// <summary>
    /// A menu entry: a text, an icon and the handler its click calls, its sub-entries, or a
    /// separator. Entrée de menu.
    /// </summary>
    public class CMenuEntry : IMenuEntry
    {
        public CMenuEntry()
        {
        }

        public CMenuEntry(string pText)
        {
            Text = pText;
        }

        public CMenuEntry(string pText, Icon pIcon, EventHandler pHandler)
        {
            Text = pText;
            Icon = pIcon;
            Handler = pHandler;
        }

        public string Text { get; }

        public Icon Icon { get; }

        public EventHandler Handler { get; }

        public IMenuEntry[] Childs { get; set; }

        public bool Separator { get; set; }
    }
}
