using System.ComponentModel;
using System.Runtime.InteropServices;
using JetBrains.Annotations;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Diagnostics.Contracts;
using BriviNex.BaseLib.Facets;
using BriviNex.BaseLib.Forms.Extensions;
using BriviNex.BaseLib.Forms.Facets;
using BriviNex.BaseLib.Testing;

namespace BriviNex.BaseLib.Forms.Browsing
{
    /// <exclude />
    // ReSharper disable once ExceptionNotDocumented
    [ComVisible(false)]
    [Designable]
    [Description("Displays a dialog with various nodes from which the user can select.")]
    [Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.40.251.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [ToolboxItem(false)]
    [System.Diagnostics.CodeAnalysis.SuppressMessage("BriviNex.Design", "CX1006:SingleCtorCallingBase")]
    [System.Diagnostics.CodeAnalysis.SuppressMessage("BriviNex.Interoperability", "CX1417:ComVisibilityFromInterface")]
    public class BrowseDialog : SizableCommonDialog
    {
        #region Construction

        /// <summary>
        /// Creates an instance of <see cref="BrowseDialog"/>.
        /// </summary>
        // ReSharper disable once ExceptionNotDocumented
        // ReSharper disable once ExceptionNotDocumentedOptional
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
        public BrowseDialog()
        {
            // All setup lives in Construct, which creates the components container and the default
            // browse support.
            Construct();
        }

        /// <summary>
        /// Creates an instance of <see cref="BrowseDialog"/>.
        /// </summary>
        /// <param name="container">An <see cref="System.ComponentModel.IContainer"/> object.</param>
        // ReSharper disable once ExceptionNotDocumented
        // ReSharper disable once ExceptionNotDocumentedOptional
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
        public BrowseDialog([NotNull] System.ComponentModel.IContainer container)
        {
            // This constructor checks its argument, adds the dialog to the container and then runs
            // the same setup as the default constructor.
            ContractUtils.RequiresNotNull(container, nameof(container));
            container.Add(this);
            Construct();
        }

        #endregion

        #region Protected Properties

        /// <summary>
        /// Gets or sets a reference to a <see cref="IBrowseSupport"/> object.  This is needed for remote
        /// connections.
        /// </summary>
        [NotNull]
        protected IBrowseSupport BrowseSupport
        {
            get
            {
                ContractUtils.EnsuresNotNullResult<IBrowseSupport>();
                return _browseSupport;
            }
            set
            {
                ContractUtils.RequiresNotNull(value, "value");
                _browseSupport = value;
            }
        }

        #endregion

        #region Protected Methods

        /// <summary>
        /// Creates an implementation of facet provider to be set to the facet collection.
        /// </summary>
        /// <returns> A reference to <see cref="BriviNex.BaseLib.Facets.IFacetProvider{ControlFacet}"/> object. </returns>
        [NotNull]
        protected virtual IFacetProvider<ControlFacet> CreateInspectorFacetProvider()
        {
            // Providers are wrapped innermost first: parent control, then the browse engine's
            // facets, then the inspector facets on the outside.
            ContractUtils.EnsuresNotNullResult<IFacetProvider<ControlFacet>>();

            IFacetProvider<ControlFacet> result = new ParentControlFacetProvider();
            result = new CooperativeFacetProvider<ControlFacet>(_browseNodesForm.BrowseEngine.BrowseFacetProvider, result);
            result = new CooperativeFacetProvider<ControlFacet>(InspectorFacetProvider, result);
            return result;
        }

        #endregion

        #region Implementation of BaseDialog

        /// <summary>
        /// Releases unmanaged resources and optionally releases managed resources.
        /// </summary>
        /// <param name="disposing"> true to release both managed and unmanaged resources; false to release only unmanaged resources.
        /// </param>
        protected override void Dispose(bool disposing)
        {
            // Managed components are released only on an explicit dispose, not from the finalizer
            // path.
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
            // The browse support is disposed on both paths, before the base class cleans up.
            _browseSupport.Dispose();
            base.Dispose(disposing);
        }

        #endregion

        #region Private Methods

        /// <summary>
        /// Retrieve results from the browse form.
        /// </summary>
        /// <param name="browseNodesForm"> A <see cref="BrowseNodesForm"/> object. </param>
        protected virtual void RetrieveResults([NotNull] BrowseNodesForm browseNodesForm)
        {
            ContractUtils.RequiresNotNull(browseNodesForm, nameof(browseNodesForm));
        }

        /// <summary>
        /// Runs the common dialog box specifying the handle of the owner window.
        /// </summary>
        protected override bool RunDialog(System.IntPtr hwndOwner)
        {
            // The form is prepared before every show, so settings changed between runs apply to
            // it.
            SetupForm(_browseNodesForm, AppearanceNeedsRefresh);

            // Anything other than OK, including Cancel or closing the window, leaves results
            // untouched and reports failure.
            if (_browseNodesForm.ShowDialog(hwndOwner) != System.Windows.Forms.DialogResult.OK)
            {
                return false;
            }

            // Results are read only after OK, while the form still holds the user's selection.
            RetrieveResults(_browseNodesForm);
            return true;
        }

        /// <summary>
        /// Prepare the form for the client.
        /// </summary>
        /// <param name="browseNodesForm"> A <see cref="BrowseNodesForm"/> object. </param>
        /// <param name="refreshAppearance"> A boolean value. </param>
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        protected virtual void SetupForm([NotNull] BrowseNodesForm browseNodesForm, bool refreshAppearance)
        {
            ContractUtils.RequiresNotNull(browseNodesForm, nameof(browseNodesForm));
        }

        /// <summary>
        /// Constructs the object.
        /// </summary>
        // ReSharper disable once ExceptionNotDocumented
        private void Construct()
        {
            // Runs before the browse support is assigned, so components exists first.
            InitializeComponent();
            _browseSupport = new DefaultBrowseSupport();
        }

        #endregion

        #region Object Invariant

        [System.Diagnostics.Contracts.ContractInvariantMethod]
        [UsedImplicitly]
        private void ObjectInvariant()
        {
            // The form is created in its field initializer and is readonly, so it exists for every
            // constructor.
            System.Diagnostics.Contracts.Contract.Invariant(this._browseNodesForm != null);
            System.Diagnostics.Contracts.Contract.Invariant(this._browseSupport != null);
        }

        #endregion

        #region Visual Studio

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
        }

        #endregion

        #region Private Fields

        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        [NotNull]
        private IBrowseSupport _browseSupport;

        [CanBeNull]
        private System.ComponentModel.IContainer components;
        [NotNull]
        private readonly BrowseNodesForm _browseNodesForm = new BrowseNodesForm();

        #endregion
    }
}
