using System;

namespace BeldeLix.Console.Modules
{
    /// <summary>
    /// Base of a module's scope pane: the elements of the console's tree, the selection, the
    /// toolbars, and the module and console it is joined to. Setting the elements or a toolbar
    /// raises Changed, so the window redraws.
    /// Base du panneau d'espace de travail d'un module.
    /// </summary>
    public abstract class CModuleScopePane
    {
        protected IModule _module;

        protected IConsole _console;

        private CModuleScopeElement[] _elements = new CModuleScopeElement[0];

        private IToolBarButton[] _scopeSmallToolBar;

        private IToolBarButton[] _actionToolBar;

        public event EventHandler Changed;

        public virtual IModule Module
        {
            get => _module;
            set => _module = value;
        }

        public IConsole Console
        {
            get => _console;
            set => _console = value;
        }

        public CModuleScopeElement[] Elements
        {
            get => _elements;
            set => SetAndRedraw(ref _elements, value ?? new CModuleScopeElement[0]);
        }

        public IModuleScopeElement SelectedElement { get; set; }

        public IToolBarButton[] ScopeSmallToolBar
        {
            get => _scopeSmallToolBar;
            set => SetAndRedraw(ref _scopeSmallToolBar, value);
        }

        public IToolBarButton[] ActionToolBar
        {
            get => _actionToolBar;
            set => SetAndRedraw(ref _actionToolBar, value);
        }

        public IModuleScopeElement GetSelectedElement()
        {
            return SelectedElement;
        }

        /// <summary>Called when the console closes; false keeps it open.</summary>
        public virtual bool ScopePaneUnload()
        {
            return true;
        }

        private void SetAndRedraw<T>(ref T pField, T pValue)
        {
            pField = pValue;
            Changed?.Invoke(this, EventArgs.Empty);
        }
    }
}
