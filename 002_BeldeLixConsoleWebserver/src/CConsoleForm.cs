/*
 * Builds the console window around one module and its scope pane. The constructor lays out the
 * controls, joins the pane to this window, and hooks both the pane's and the module's Changed
 * events to Redraw. Redraw rebuilds the menu and both toolbars every time, but rebuilds the tree
 * only when the pane hands it a new elements array. A user's select or double-click on a node goes
 * to that node's element, which raises its own event. Closing the window first asks the pane's
 * ScopePaneUnload whether it may close.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using BeldeLix.Console.Modules;

namespace BeldeLix.Console
{
    /// <summary>
    /// The console window: the module's menu and toolbar, the scope pane's toolbar and tree of
    /// elements, the module panel on the right and a status bar. It redraws when the pane or
    /// the module replaces what it shows; closing it unloads the pane.
    /// Fenêtre de la console.
    /// </summary>
    public class CConsoleForm : Form, IConsole, IFastDialog
    {
        private readonly IModule _module;

        private readonly CModuleScopePane _pane;

        private readonly MenuStrip _menu = new MenuStrip();

        private readonly ToolStrip _moduleToolBar = new ToolStrip { ImageScalingSize = new Size(32, 32) };

        private readonly ToolStrip _scopeToolBar = new ToolStrip();

        private readonly ToolStripStatusLabel _status = new ToolStripStatusLabel();

        private readonly ImageList _images = new ImageList();

        private readonly Panel _modulePanel = new Panel { Dock = DockStyle.Fill };

        private readonly Label _alert = new Label
        {
            Dock = DockStyle.Top, Height = 24, Visible = false, BackColor = SystemColors.Info, TextAlign = ContentAlignment.MiddleLeft
        };

        /// <summary>
        /// The elements array drawn last. Redraw compares it by reference with the pane's Elements,
        /// so changing that same array in place does not rebuild the tree.
        /// </summary>
        private CModuleScopeElement[] _drawnElements;

        public CConsoleForm(IModule pModule, CModuleScopePane pPane)
        {
            _module = pModule;
            _pane = pPane;
            Text = "BeldeLix console - " + pModule.ModuleText;
            Size = new Size(1000, 650);
            Tree = new TreeView { Dock = DockStyle.Fill, ImageList = _images, ShowNodeToolTips = true, HideSelection = false };
            Tree.AfterSelect += (sender, e) =>
            {
                // Selections made by code, such as the one in AddNodes, come with Unknown and do
                // not raise the element's Select; only selections made with the mouse or keyboard
                // reach UserSelect.
                if (e.Action != TreeViewAction.Unknown)
                {
                    UserSelect(e.Node);
                }
                else if (e.Node.Tag != _pane.SelectedElement)
                {
                    // The TreeView selects its first node by itself: a node looks selected only
                    // when it is the pane's, so that a click on it raises AfterSelect.
                    Tree.SelectedNode = null;
                }
            };
            Tree.NodeMouseDoubleClick += (sender, e) => UserDoubleClick(e.Node);
            var split = new SplitContainer { Dock = DockStyle.Fill };
            // The tree side starts 360 pixels wide; the width is set on Load, once the docked
            // split container has the form's size.
            Load += (sender, e) => split.SplitterDistance = 360;
            split.Panel1.Controls.Add(Tree);
            split.Panel1.Controls.Add(_scopeToolBar);
            split.Panel2.Controls.Add(_modulePanel);
            split.Panel2.Controls.Add(_alert);
            var statusBar = new StatusStrip();
            statusBar.Items.Add(_status);
            // Docking works from the last added control inward. The status bar goes to the bottom
            // edge and the menu to the top edge, the module toolbar sits under the menu, and the
            // split fills the rest. In the panels, the toolbar sits above the tree and the alert
            // above the module panel in the same way.
            Controls.Add(split);
            Controls.Add(_moduleToolBar);
            Controls.Add(_menu);
            Controls.Add(statusBar);
            MainMenuStrip = _menu;
            // The pane gets its console before the first Redraw, so its handlers can already call
            // SetStatusText or SetModulePanel.
            _pane.Console = this;
            _pane.Changed += (sender, e) => Redraw();
            _module.Changed += (sender, e) => Redraw();
            FormClosing += (sender, e) => e.Cancel = !_pane.ScopePaneUnload();
            // _drawnElements starts null while the pane's Elements is never null, so this first
            // Redraw always builds the tree.
            Redraw();
        }

        public TreeView Tree { get; }

        public IModule Module => _module;

        public CModuleScopePane ScopePane => _pane;

        public MenuStrip ModuleMenuStrip => _menu;

        public ToolStrip ModuleToolBar => _moduleToolBar;

        public ToolStrip ScopeToolBar => _scopeToolBar;

        public string StatusText => _status.Text;

        /// <summary>
        /// This is the single view put in by SetModulePanel, or null after it was cleared with
        /// null.
        /// </summary>
        public Control ModulePanel => _modulePanel.Controls.Count == 0 ? null : _modulePanel.Controls[0];

        public string AlertText => _alert.Visible ? _alert.Text : null;

        public IFastDialog FastDialog => this;

        public void Alert(IConsoleAlertIcon pIcon, string pText)
        {
            _alert.Text = pText;
            _alert.Visible = true;
            // Refresh paints the notice at once, so it shows even while the command keeps the UI
            // thread busy.
            _alert.Refresh();
        }

        public void CloseAlert()
        {
            _alert.Visible = false;
        }

        public void SetStatusText(string pText)
        {
            _status.Text = pText;
        }

        public bool SetModulePanel(Control pPanel)
        {
            // The previous view is removed, not disposed, so a view that is shown again can be
            // reused.
            _modulePanel.Controls.Clear();
            if (pPanel != null)
            {
                pPanel.Dock = DockStyle.Fill;
                _modulePanel.Controls.Add(pPanel);
            }
            return true;
        }

        /// <summary>The user selected a node: its element's Select is raised.</summary>
        public void UserSelect(TreeNode pNode)
        {
            // Each node's Tag holds the CModuleScopeElement that AddNodes put there.
            Tree.SelectedNode = pNode;
            ((CModuleScopeElement)pNode.Tag).RaiseSelect();
        }

        /// <summary>The user double-clicked a node: its element's DoubleClick is raised.</summary>
        public void UserDoubleClick(TreeNode pNode)
        {
            ((CModuleScopeElement)pNode.Tag).RaiseDoubleClick();
        }

        private void Redraw()
        {
            // Menus and toolbars are rebuilt from the module's and pane's current arrays on every
            // call; a null array counts as empty.
            _menu.Items.Clear();
            foreach (IMenuEntry entry in _module.ModuleMenu ?? new IMenuEntry[0])
            {
                _menu.Items.Add(NewMenuItem(entry));
            }
            FillToolBar(_moduleToolBar, _module.ModuleToolBar);
            FillToolBar(_scopeToolBar, _pane.ScopeSmallToolBar);
            // The tree is rebuilt only when the pane publishes new elements, so a selection made
            // by the user is not lost when only the menus change.
            if (_drawnElements != _pane.Elements)
            {
                _drawnElements = _pane.Elements;
                // BeginUpdate and EndUpdate hold back repainting until every node is in place.
                Tree.BeginUpdate();
                Tree.Nodes.Clear();
                AddNodes(Tree.Nodes, _drawnElements);
                Tree.EndUpdate();
            }
        }

        private void AddNodes(TreeNodeCollection pNodes, CModuleScopeElement[] pElements)
        {
            foreach (CModuleScopeElement elem in pElements ?? new CModuleScopeElement[0])
            {
                var node = new TreeNode(elem.ElementText) { Tag = elem, ToolTipText = elem.ToolTip };
                if (elem.ElementIcon != null)
                {
                    // The same Icon instance always gives the same key, so its image is added to
                    // the list only once and then shared by later nodes.
                    string key = elem.ElementIcon.GetHashCode().ToString();
                    if (!_images.Images.ContainsKey(key))
                    {
                        _images.Images.Add(key, elem.ElementIcon);
                    }
                    node.ImageKey = node.SelectedImageKey = key;
                }
                pNodes.Add(node);
                // Children are added before Expand, so the node has nodes to show when it opens.
                AddNodes(node.Nodes, elem.Childs);
                if (elem.Expanded)
                {
                    node.Expand();
                }
                // The pane's selection is matched by reference. Selecting the node here raises
                // AfterSelect with Unknown, and because it matches the pane's element it stays
                // selected.
                if (elem == _pane.SelectedElement)
                {
                    Tree.SelectedNode = node;
                }
            }
        }

        private ToolStripMenuItem NewMenuItem(IMenuEntry pEntry)
        {
            var item = new ToolStripMenuItem(pEntry.Text, pEntry.Icon?.ToBitmap());
            item.Click += (sender, e) => pEntry.Handler?.Invoke(pEntry, EventArgs.Empty);
            foreach (IMenuEntry child in pEntry.Childs ?? new IMenuEntry[0])
            {
                // A separator child becomes a ToolStripSeparator, while every other child
                // recurses, so sub-menus nest to any depth.
                item.DropDownItems.Add(child.Separator ? new ToolStripSeparator() : (ToolStripItem)NewMenuItem(child));
            }
            return item;
        }

        private void FillToolBar(ToolStrip pToolStrip, IToolBarButton[] pButtons)
        {
            pToolStrip.Items.Clear();
            foreach (IToolBarButton button in pButtons ?? new IToolBarButton[0])
            {
                if (button.Separator)
                {
                    pToolStrip.Items.Add(new ToolStripSeparator());
                    continue;
                }
                // Placeholder icons are blank, so a button without text shows its tooltip.
                var item = new ToolStripButton(button.Text ?? button.ToolTipText, button.Icon?.ToBitmap())
                {
                    ToolTipText = button.ToolTipText, Checked = button.Pushed, DisplayStyle = ToolStripItemDisplayStyle.ImageAndText
                };
                item.Click += (sender, e) =>
                {
                    // Only the clicked button stays Pushed; every other button in the array,
                    // separators included, becomes unpushed. With A, B and C and a click on B,
                    // only B shows checked after the redraw.
                    foreach (IToolBarButton other in pButtons)
                    {
                        other.Pushed = other == button;
                    }
                    button.Handler?.Invoke(button, EventArgs.Empty);
                    // Redraw runs after the handler, so the toolbars are rebuilt from any arrays
                    // the handler put in place.
                    Redraw();
                };
                pToolStrip.Items.Add(item);
            }
        }
    }
}
