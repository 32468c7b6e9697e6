/*
 * Wraps one reusable BrowseNodesForm in a common-dialog component. RunDialog lets SetupForm
 * prepare the form, shows it modally over the owner window, and calls RetrieveResults only when
 * the user confirms with OK. Both constructors go through Construct, which creates the designer
 * container and installs a DefaultBrowseSupport. Derived classes can replace that object through
 * BrowseSupport and override SetupForm, RetrieveResults and CreateInspectorFacetProvider. Dispose
 * releases the container and the browse-support object.
 */
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Diagnostics.Contracts;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using System.Diagnostics.CodeAnalysis;
using JetBrains.Annotations;

using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Diagnostics.Contracts;
using BriviNex.BaseLib.Facets;
using BriviNex.BaseLib.Forms.Browsing.Parts;
using BriviNex.BaseLib.Forms.Extensions;
using BriviNex.BaseLib.Forms.Facets;
using BriviNex.BaseLib.Testing;

namespace BriviNex.BaseLib.Forms.Browsing.Generalized
{
    /// <summary>
    /// Displays a dialog with various nodes from which the user can select.
    /// </summary>
    [SuppressMessage("BriviNex.Interoperability", "CX1417:ComVisibilityFromInterface")]
    [ToolboxItem(false)]
    [ComVisible(false)]
    [Description("Displays a dialog with various nodes from which the user can select.")]
    [SuppressMessage("BriviNex.Design", "CX1006:SingleCtorCallingBase")]
    [Designable]
    [Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    public class BrowseDialog : SizableCommonDialog
    {
        #region Constructors

        /// <summary>
        ///     Default constructor.
        /// </summary>
        [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
        public BrowseDialog()
        {
            Construct();
        }

        /// <summary>
        ///     Constructor taking a container as an argument.
        /// </summary>
        /// <param name="container">
        ///     The container.
        /// </param>
        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
        public BrowseDialog([NotNull] IContainer container)
        {
            ContractUtils.RequiresNotNull(container, "container");

            // Adding this dialog to the container before Construct means the container owns it, so
            // disposing the container also disposes this dialog.
            container.Add(this);
            Construct();
        }

        #endregion

        #region Protected Properties

        /// <summary>
        ///     The object that supports the browsing.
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
                // Rejecting null keeps the rule that _browseSupport is never null; the object
                // being replaced is not disposed here.
                ContractUtils.RequiresNotNull(value, "value");
                _browseSupport = value;
            }
        }

        #endregion

        #region Protected Methods

        /// <summary>
        ///     When overridden in a derived class, creates and returns a facet provider
        ///     for the <see cref="InspectorFacet"/>.
        /// </summary>
        /// <returns>
        ///     New instance of a facet provider for the <see cref="InspectorFacet"/>.
        /// </returns>
        [NotNull]
        protected virtual IFacetProvider<InspectorFacet> CreateInspectorFacetProvider()
        {
            ContractUtils.EnsuresNotNullResult<IFacetProvider<InspectorFacet>>();

            return new DefaultBrowseInspectorFacetProvider();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
                components.Dispose();
            // Unlike components, the browse-support object is disposed even when disposing is
            // false.
            _browseSupport.Dispose();

            // Call Base
            base.Dispose(disposing);
        }

        /// <summary>
        /// RunDialog calls this only after the form closed with OK; the base version just checks
        /// the argument, so derived classes override it to read the user's selection from the form.
        /// </summary>
        protected virtual void RetrieveResults([NotNull] BrowseNodesForm browseNodesForm)
        {
            ContractUtils.RequiresNotNull(browseNodesForm, "browseNodesForm");
        }

        protected override bool RunDialog(IntPtr hwndOwner)
        {
            // The inherited AppearanceNeedsRefresh flag is passed through so an override can
            // decide whether to reapply appearance settings before the form is shown.
            SetupForm(_browseNodesForm, AppearanceNeedsRefresh);
            // Any result other than OK, such as Cancel, returns false and leaves the form's
            // results unread.
            if (_browseNodesForm.ShowDialog(hwndOwner) != DialogResult.OK)
                return false;
            RetrieveResults(_browseNodesForm);
            return true;
        }

        /// <summary>
        /// Runs before every display of the same form instance; the base version only checks the
        /// argument, so overrides load their state into the form here.
        /// </summary>
        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        protected virtual void SetupForm([NotNull] BrowseNodesForm browseNodesForm, bool refreshAppearance)
        {
            ContractUtils.RequiresNotNull(browseNodesForm, "browseNodesForm");
        }

        #endregion

        #region Private Methods

        /// <summary>
        /// Both constructors share this so each leaves the dialog with a components container and a
        /// default browse-support object.
        /// </summary>
        private void Construct()
        {
            // This call is required by the designer.
            InitializeComponent();

            // Add any constructor code after InitializeComponent call
            _browseSupport = new DefaultBrowseSupport();
        }

        [ContractInvariantMethod]
        [UsedImplicitly]
        private void ObjectInvariant()
        {
            // Code Contracts invariants: the owned form and the browse-support object must never
            // be null.
            Contract.Invariant(_browseNodesForm != null);
            Contract.Invariant(_browseSupport != null);
        }

        #endregion

        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
            components = new Container();
        }

        #endregion

        #region Fields

        /// <summary>
        ///     The owned form.
        /// </summary>
        [NotNull]
        private readonly BrowseNodesForm _browseNodesForm = new BrowseNodesForm();

        /// <summary>
        ///     Backing field for the <see cref="BrowseSupport"/> property.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [NotNull]
        private IBrowseSupport _browseSupport;

        /// <summary>
        /// Created by InitializeComponent and disposed only when Dispose is called with disposing
        /// set to true.
        /// </summary>
        [CanBeNull]
        private IContainer components;
        #endregion

    }
}
