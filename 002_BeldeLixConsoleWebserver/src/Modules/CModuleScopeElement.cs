using System;
using System.ComponentModel;
using System.Drawing;

namespace BeldeLix.Console.Modules
{
    public interface IModuleScopeElement
    {
        object Tag { get; set; }
    }

    /// <summary>
    /// A node of the console's tree: text, icon, tooltip and children; the window raises Select
    /// when the user selects it and DoubleClick when the user double-clicks it.
    /// Noeud de l'arbre de la console.
    /// </summary>
    public class CModuleScopeElement : IModuleScopeElement
    {
        public CModuleScopeElement()
        {
        }

        public CModuleScopeElement(string pText)
        {
            ElementText = pText;
        }

        public CModuleScopeElement(string pText, Icon pIcon)
        {
            ElementText = pText;
            ElementIcon = pIcon;
        }

        public event CancelEventHandler Select;

        public event EventHandler DoubleClick;

        public object Tag { get; set; }

        public CModuleScopeElement[] Childs { get; set; }

        public bool Expanded { get; set; }

        public Icon ElementIcon { get; set; }

        public string ElementText { get; set; }

        public string ToolTip { get; set; }

        public void RaiseSelect()
        {
            Select?.Invoke(this, new CancelEventArgs());
        }

        public void RaiseDoubleClick()
        {
            DoubleClick?.Invoke(this, EventArgs.Empty);
        }
    }
}
