using System;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Diagnostics;
using System.Runtime.InteropServices;

using JetBrains.Annotations;

using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.ComponentModel;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Extensions;
using BriviNex.BaseLib.Facets;
using BriviNex.BaseLib.Forms.Browsing.Generalized.Internal;
using BriviNex.BaseLib.Forms.Browsing.Parts;
using BriviNex.BaseLib.Forms.Extensions;
using BriviNex.BaseLib.Forms.Facets;
using BriviNex.BaseLib.Media;
using BriviNex.BaseLib.Testing;

namespace BriviNex.BaseLib.Forms.Browsing.Generalized
{
    /// <summary>
    /// CommonDialog class for browsing nodes.
    /// </summary>
    [System.Runtime.InteropServices.ComVisible(false)]
    [ToolboxItem(false)]
    [DisplayName("Browse Dialog")]
    [Description("Displays a dialog with various nodes from which the user can select.")]
    [TesterAttribute("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [Designable]
    public class BrowseDialog : SizableCommonDialog
    {
        /// <summary>
        /// One form instance is reused for every run of the dialog. SetupForm reassigns its inputs
        /// before each showing.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [NotNull]
        private readonly BrowseNodesForm _browseNodesForm = new BrowseNodesForm();

        /// <summary>
        /// This is never null once constructed, because Construct assigns a default and the
        /// BrowseSupport setter rejects null.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [NotNull]
        private IBrowseSupport _browseSupport;

        [CanBeNull]
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private IContainer components;
        /// <summary>
        /// Constructs the object.
        /// </summary>
        public BrowseDialog()
        {
            Construct();
        }

        /// <summary>
        /// Constructs the object with given <see cref="IContainer"/>.
        /// </summary>
        /// <param name="container"><see cref="IContainer"/> that the constructed object will be added to.</param>
        public BrowseDialog([NotNull] IContainer container)
        {
            // The check runs before Construct, so a null container fails before any components are
            // created.
            Always.RequiresNotNull(container, "container");

            // The dialog is fully initialized before it is added to the container.
            Construct();
            container.Add(this);
        }

        /// <summary>
        /// Gets or sets the <see cref="IBrowseSupport"/> instance that supports browsing.
        /// </summary>
        [NotNull]
        protected IBrowseSupport BrowseSupport
        {
            get => _browseSupport;
            set
            {
                // This keeps the field non-null, which Dispose and SetupForm rely on without
                // checking.
                Always.RequiresNotNull(value, "value");

                _browseSupport = value;
            }
        }

        /// <summary>
        /// Creates a facet provider for the <see cref="InspectorFacet"/>.
        /// </summary>
        /// <returns>The created <see cref="IFacetProvider{TFacet}"/>.</returns>
        [NotNull]
        protected virtual IFacetProvider<InspectorFacet> CreateInspectorFacetProvider()
        {
            return new ContentToInspectorFacetProvider(new AttributeBasedFacetProvider<IContent>(), "Info");
        }

        /// <summary>
        /// Disposes the object.
        /// </summary>
        /// <param name="disposing">Indicates whether the object is being disposed of (true), or is
        /// being finalized (false).</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null)
                    components.Dispose();
                _browseNodesForm.Dispose();
            }
            // The browse support is disposed on both the dispose and the finalize path. The
            // instance disposed is whichever one is current at that moment.
            _browseSupport.Dispose();
            base.Dispose(disposing);
        }

        /// <summary>
        /// Retrieves the results (selected nodes) from the child form to this class' properties.
        /// </summary>
        /// <param name="browseNodesForm">Child form.</param>
        protected virtual void RetrieveResults([NotNull] BrowseNodesForm browseNodesForm)
        {
            // The base implementation only validates the argument. Overrides copy the selection
            // out of the form.
            Always.RequiresNotNull(browseNodesForm, "browseNodesForm");
        }

        /// <summary>
        /// Runs this dialog instance.
        /// </summary>
        /// <param name="hwndOwner">Handle to the owner window.</param>
        /// <returns>True if the dialog box was successfully run, otherwise false.</returns>
        protected override bool RunDialog(IntPtr hwndOwner)
        {
            // Setup runs on every call, so changes made to the browse support since the last run
            // take effect. A new browseable and new presentations are created each time.
            SetupForm(_browseNodesForm, AppearanceNeedsRefresh);
            // Retrieve data back
            if (_browseNodesForm.ShowDialog(hwndOwner) != System.Windows.Forms.DialogResult.OK)
                return false;
            // This is reached only on OK. On cancel or any other result, the dialog's properties
            // keep their previous values.
            RetrieveResults(_browseNodesForm);

            return true;
        }

        /// <summary>
        /// Prepares a form for showing, given a provided overall form instance.
        /// </summary>
        /// <param name="browseNodesForm">The form.</param>
        /// <param name="refreshAppearance">Indication whether to refresh the
        /// appearance as well.</param>
        protected virtual void SetupForm([NotNull] BrowseNodesForm browseNodesForm, bool refreshAppearance)
        {
            Always.RequiresNotNull(browseNodesForm, "browseNodesForm");

            browseNodesForm.Browseable = _browseSupport.CreateBrowseable();
            browseNodesForm.MultiSelect = _browseSupport.MultiSelect;

            // Node paths
            browseNodesForm.CurrentPath = _browseSupport.CurrentPath;
            browseNodesForm.MinimumLevel = _browseSupport.MinimumLevel;

            browseNodesForm.SelectableFilter = _browseSupport.SelectableFilter;

            // Presentation
            browseNodesForm.NodePresentation = _browseSupport.CreateNodePresentation();
            browseNodesForm.SelectedNodePaths = _browseSupport.SelectedNodePaths;
            browseNodesForm.TerminalNodePlace = _browseSupport.TerminalNodePlace;
            browseNodesForm.BrowsePresentation = _browseSupport.CreateBrowsePresentation();

            browseNodesForm.Options = _browseSupport.CreateControlOptions();
            // The inspector panel stays hidden whatever the options from CreateControlOptions say,
            // because this is assigned after them.
            browseNodesForm.ShowInspectorPanel = false;

            // When the appearance needs refreshing the form is centered. Otherwise Manual keeps
            // the location the form already has.
            browseNodesForm.StartPosition = refreshAppearance ? System.Windows.Forms.FormStartPosition.CenterScreen : System.Windows.Forms.FormStartPosition.Manual;
        }

        /// <summary>
        /// Constructs the object.
        /// </summary>
        private void Construct()
        {
            InitializeComponent();
            // The default support satisfies the non-null rule on the field. Derived classes can
            // replace it through BrowseSupport.
            _browseSupport = new DefaultBrowseSupport();
        }

        [UsedImplicitly]
        private void ObjectInvariant()
        {
        }

        private void InitializeComponent()
        {
            components = new System.ComponentModel.Container();
        }
    }
}
