/*
 * Modal picker for an installed component. The user types a host and clicks List, which calls the
 * supplied delegate with the trimmed host and the families and fills the list with the components
 * it returns, each shown by its Name. Picking an item enables OK, and the caller reads
 * SelectedObject once the dialog returns OK. An InvalidOperationException from the delegate is
 * shown in the message label; any other exception leaves the handler.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using BeldeLix.Console.Resources.Configuration;

namespace BeldeLix.Console.AdxComponents
{
    /// <summary>Gives the components of the asked families installed on a host.</summary>
    public delegate IList<IAdxComponent> ItemComponentDelegate(string pServerName, string[] pFamilies);

    /// <summary>
    /// Dialog that asks for a host, lists its components of the asked families and gives the
    /// chosen one as SelectedObject, with DialogResult.OK.
    /// Choix d'un composant installé sur un serveur.
    /// </summary>
    public class AdxFrmInstallation : Form
    {
        /// <summary>Who installs: the console's installer is the only kind.</summary>
        public enum InstallationType
        {
            SUPER_INSTALLER
        }

        private readonly ItemComponentDelegate _getItemComponent;

        private readonly string[] _families;

        private readonly TextBox _txtHost = new TextBox { Name = "txtHost", Left = 60, Top = 10, Width = 230 };

        private readonly Button _btnList = new Button { Name = "btnList", Text = "List", Left = 300, Top = 8, Width = 80 };

        private readonly ListBox _lstComponents = new ListBox { Name = "lstComponents", Left = 10, Top = 40, Width = 370, Height = 160 };

        private readonly Label _lblMessage = new Label { Name = "lblMessage", Left = 10, Top = 205, Width = 370, Height = 20 };

        /// <summary>
        /// OK starts disabled and becomes enabled on a selection; because its DialogResult is set,
        /// clicking it closes the modal dialog with OK.
        /// </summary>
        private readonly Button _btnOk = new Button { Name = "btnOk", Text = "OK", Left = 220, Top = 230, Width = 75, Enabled = false, DialogResult = DialogResult.OK };

        private readonly Button _btnCancel = new Button { Name = "btnCancel", Text = "Cancel", Left = 305, Top = 230, Width = 75, DialogResult = DialogResult.Cancel };

        public AdxFrmInstallation(InstallationType pType, string pServerName, ItemComponentDelegate pGetItemComponent,
            string[] pFamilies, string pTitle, bool pMultiSelect, bool pServerEditable, Config pConfig)
        {
            _getItemComponent = pGetItemComponent;
            _families = pFamilies;
            // With no title given, the families are joined, so { "web", "db" } gives "web, db".
            Text = pTitle ?? string.Join(", ", pFamilies);
            ClientSize = new System.Drawing.Size(390, 265);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            StartPosition = FormStartPosition.CenterParent;
            AcceptButton = _btnOk;
            CancelButton = _btnCancel;
            _txtHost.Text = pServerName;
            _txtHost.Enabled = pServerEditable;
            // In multi-select mode SelectedItem, and so SelectedObject, gives only the first
            // selected component.
            _lstComponents.SelectionMode = pMultiSelect ? SelectionMode.MultiExtended : SelectionMode.One;
            // The list shows each item's Name property instead of the object's ToString.
            _lstComponents.DisplayMember = "Name";
            _btnList.Click += BtnList_Click;
            _lstComponents.SelectedIndexChanged += (sender, e) => _btnOk.Enabled = _lstComponents.SelectedItem != null;
            Controls.AddRange(new Control[]
            {
                new Label { Text = "Host", Left = 10, Top = 13, Width = 50 }, _txtHost, _btnList, _lstComponents,
                _lblMessage, _btnOk, _btnCancel
            });
        }

        /// <summary>The chosen component.</summary>
        public object SelectedObject => _lstComponents.SelectedItem;

        private void BtnList_Click(object sender, EventArgs e)
        {
            // The list is cleared before the call, so a failed call leaves it empty with the error
            // text in the label.
            _lstComponents.Items.Clear();
            try
            {
                foreach (IAdxComponent component in _getItemComponent(_txtHost.Text.Trim(), _families))
                {
                    _lstComponents.Items.Add(component);
                }
                // The label reports the count, for example "3 component(s)".
                _lblMessage.Text = _lstComponents.Items.Count + " component(s)";
            }
            catch (InvalidOperationException ex)
            {
                _lblMessage.Text = ex.Message;
            }
        }
    }
}
