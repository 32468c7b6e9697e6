using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.Diagnostics.Contracts;
using System.Drawing.Design;
using System.Linq.Expressions;
using System.Runtime.InteropServices;
using System.Windows.Forms;

using JetBrains.Annotations;

using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.ComponentModel;
using BriviNex.BaseLib.Facets;
using BriviNex.BaseLib.Forms.Extensions;
using BriviNex.BaseLib.Forms.Facets;
using BriviNex.BaseLib.Testing;


namespace BriviNex.BaseLib.Forms.Browsing
{
    /// <summary>
    /// Displays a dialog with various nodes from which the user can select.
    /// </summary>
    [Tester(ReflectionTesterRepository.DefaultCtorTesterText)]
    [ComVisible(false)]
    [Designable]
    [SuppressMessage("BriviNex.Interoperability", "CX1417:ComVisibilityFromInterface")]
    [SuppressMessage("BriviNex.Design", "CX1006:SingleCtorCallingBase")]
    [Description("Displays a dialog with various nodes from which the user can select.")]
    [ToolboxItem(false)]
    public class BrowseDialog : SizableCommonDialog
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="BrowseDialog"/> class.
        /// </summary>
        [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
        public BrowseDialog()
        {
            Construct();
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="BrowseDialog"/> class.
        /// </summary>
        /// <param name="container">An <see cref="IContainer"/> object.</param>
        [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        public BrowseDialog(
            [NotNull] IContainer container)
        {
            if (container == null) throw new ArgumentNullException("container");
            Contract.EndContractBlock();

            // Construct must run before the dialog is added to the container so that components
            // and browse support exist first.
            Construct();

            container.Add(this);
        }


        /// <summary>
        /// Assigned only by Construct and the BrowseSupport setter, which rejects null, so it is
        /// never null after construction.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [NotNull]
        private IBrowseSupport _browseSupport;


        /// <summary>
        /// Gets or sets the <see cref="IBrowseSupport"/> object.
        /// </summary>
        [NotNull]
        protected IBrowseSupport BrowseSupport
        {
            get { return _browseSupport; }
            set
            {
                if (value == null) throw new ArgumentNullException("value");
                Contract.EndContractBlock();

                _browseSupport = value;
            }
        }

        /// <summary>
        /// Creates default facet provider for the inspector.
        /// </summary>
        [NotNull]
        protected virtual IFacetProvider<ControlFacet> CreateInspectorFacetProvider()
        {
            return new ContentToControlFacetProvider(
                new AttributedFacetProvider<IContent>(),
                "Info"
                );
        }

        /// <summary>
        /// Releases the unmanaged resources used by the <see cref="T:System.Windows.Forms.CommonDialog" /> and optionally releases the managed resources.
        /// </summary>
        /// <param name="disposing">true to release both managed and unmanaged resources; false to release only unmanaged resources.</param>
        /// <filterpriority>2</filterpriority>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null)
                    components.Dispose();
                _browseNodesForm.Dispose();
            }

            // Runs whether or not disposing is true, so the browse support is also released on the
            // finalizer path.
            _browseSupport.Dispose();

            base.Dispose(disposing);
        }


        [NotNull]
        private readonly BrowseNodesForm _browseNodesForm = new BrowseNodesForm();

        /// <summary>
        /// The base version only validates its argument; derived dialogs override it to copy
        /// selections off the form.
        /// </summary>
        protected virtual void RetrieveResults(
            [NotNull] BrowseNodesForm browseNodesForm)
        {
            if (browseNodesForm == null) throw new ArgumentNullException("browseNodesForm");
            Contract.EndContractBlock();
        }

        /// <summary>
        /// Runs a standard Windows dialog box when overridden in a derived class.
        /// </summary>
        /// <param name="hwndOwner">An <see cref="IntPtr"/> value that represents the window handle of the window that owns the dialog box.</param>
        /// <returns>
        /// True if the dialog was successfully complete, false otherwise.
        /// </returns>
        protected override bool RunDialog(IntPtr hwndOwner)
        {
            // The form is reconfigured from BrowseSupport on every run, so changes to the support
            // between runs take effect.
            SetupForm(_browseNodesForm, AppearanceNeedsRefresh);

            // The dialog
            if (_browseNodesForm.ShowDialog(hwndOwner) != DialogResult.OK)
                return false;  // User cancelled
            // Results are read only after an OK result; any other dialog result leaves them
            // untouched.
            RetrieveResults(_browseNodesForm);
            return true;
        }

        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        protected virtual void SetupForm(
            [NotNull] BrowseNodesForm browseNodesForm,
            bool refreshAppearance)
        {
            if (browseNodesForm == null) throw new ArgumentNullException("browseNodesForm");
            Contract.EndContractBlock();

            // A fresh browseable and fresh presentations are created for each run, while the other
            // settings are copied as they stand.
            browseNodesForm.Browseable = BrowseSupport.CreateBrowseable();
            browseNodesForm.MultiSelect = BrowseSupport.MultiSelect;
            browseNodesForm.CurrentPath = BrowseSupport.CurrentPath;
            browseNodesForm.MinimumLevel = BrowseSupport.MinimumLevel;
            browseNodesForm.SelectableFilter = BrowseSupport.SelectableFilter;
            browseNodesForm.NodePresentation = BrowseSupport.CreateNodePresentation();
            browseNodesForm.SelectedNodePaths = BrowseSupport.SelectedNodePaths;
            browseNodesForm.TerminalNodePlace = BrowseSupport.TerminalNodePlace;
            browseNodesForm.BrowsePresentation = BrowseSupport.CreateBrowsePresentation();

            browseNodesForm.Options = BrowseSupport.CreateControlOptions();

            // The inspector panel is forced off here even though an inspector facet provider can
            // be created.
            browseNodesForm.ShowInspectorPanel = false;

            // When the appearance needs a refresh, Windows picks the location; otherwise the form
            // keeps the position it was given manually.
            browseNodesForm.StartPosition = (refreshAppearance) ? FormStartPosition.WindowsDefaultLocation
                : FormStartPosition.Manual;
        }

        private void Construct()
        {
            InitializeComponent();
            // Both constructors end up with the default browse support until a derived class sets
            // BrowseSupport.
            _browseSupport = new DefaultBrowseSupport();
        }

        private void InitializeComponent()
        {
            components = new System.ComponentModel.Container();
        }

        [JetBrains.Annotations.CanBeNull]
        private System.ComponentModel.IContainer components;
    }
}
