using System.ComponentModel;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.Diagnostics.Contracts;
using System.Runtime.InteropServices;
using System.Windows.Forms;

using JetBrains.Annotations;

using BriviNex.BaseLib.Connectivity;
using BriviNex.BaseLib.Diagnostics.Contracts;
using BriviNex.BaseLib.Drawing.Extensions;
using BriviNex.BaseLib.Forms.Extensions;
using BriviNex.BaseLib.Testing;

namespace BriviNex.BaseLib.Forms.Connectivity.Browsing
{
    /// <summary>
    /// Represents a simple form dialog that enable to edit a point.
    /// </summary>
    [SuppressMessage("BriviNex.Design", "CX1006:SingleCtorCallingBase")]
    [SuppressMessage("BriviNex.Interoperability", "CX1417:ComVisibilityFromInterface")]
    [Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.40.251.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [ComVisible(false)]
    public class PointEditorDialog : SizableCommonDialog
    {
        /// <summary>
        /// One shared EmptyConnectivity instance serves as the default, and
        /// ShouldSerializeConnectivity compares against this same instance.
        /// </summary>
        [SuppressMessage("BriviNex.Contracts", "CX5103:FieldNotNullInvariant")]
        [NotNull]
        private static readonly IConnectivity DefaultConnectivity = new EmptyConnectivity();

        // ====================================================================
        // Components

        [CanBeNull]
        private IContainer components;

        // ====================================================================
        // Members

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [NotNull]
        private IConnectivity _connectivity = DefaultConnectivity;

        /// <summary>
        /// The editor form is built only on first access, so a dialog that is never run never
        /// creates it.
        /// </summary>
        [NotNull]
        private readonly System.Lazy<PointEditorForm> _lazyPointEditorForm = new System.Lazy<PointEditorForm>();

        // ====================================================================
        // Constructors and destructor

        /// <summary>
        /// Initializes a new instance of the <see cref="PointEditorDialog"/> class with
        /// default settings.
        /// </summary>
        [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
        public PointEditorDialog()
        {
            // Construct ends with ResetArguments, which resets Connectivity and Point through
            // their setters; the container overload does not call it and only checks its argument.
            Construct();
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="PointEditorDialog"/> class with
        /// a specified container.
        /// </summary>
        /// <param name="container">The container for the dialog.</param>
        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
        public PointEditorDialog([NotNull] IContainer container)
        {
            // Check arguments
            ContractUtils.RequiresNotNull(container, "container");
        }

        #region Invariant

        /// <summary>
        /// This type has no static state to check; the instance rules are in ObjectInvariant.
        /// </summary>
        [ContractInvariantMethod]
        [UsedImplicitly]
        private static void ClassInvariant()
        {
        }

        #endregion

        // ====================================================================
        // Properties

        /// <summary>
        /// Gets or sets the connectivity to be used with this dialog.
        /// </summary>
        [Description("The connectivity to be used with this dialog.")]
        [NotNull]
        [InvalidValue(null, typeof(System.ArgumentNullException))]
        [SuppressMessage("BriviNex.VSI", "CX5203:PublicPropertiesDesignable")]
        public IConnectivity Connectivity
        {
            get
            {
                ContractUtils.EnsuresNotNullResult<IConnectivity>();
                return _connectivity;
            }
            set
            {
                // Check arguments
                ContractUtils.RequiresNotNull(value, "value");

                // A null value never gets this far, so the getter can promise a non-null result.
                _connectivity = value;
            }
        }

        /// <summary>
        /// Gets or sets the edited point.
        /// </summary>
        /// <value>
        /// The point.
        /// </value>
        [Description("The point to be edited.")]
        [DefaultValue(null)]
        [CanBeNull]
        public object Point { get; set; }

        // ====================================================================
        // Methods

        /// <summary>
        /// Resets all properties and fields to their default values.
        /// </summary>
        public override void Reset()
        {
            // Only the connectivity and the point are reset; the editor form and its size are left
            // as they are.
            ResetArguments();
        }

        /// <summary>
        /// Gets the point editor form.
        /// </summary>
        [NotNull]
        protected PointEditorForm PointEditorForm
        {
            get
            {
                ContractUtils.EnsuresNotNullResult<PointEditorForm>();
                return _lazyPointEditorForm.Value;
            }
        }

        /// <exclude/>
        protected override bool RunDialog(System.IntPtr hwndOwner)
        {
            // Clone the point object to be sure that nothing gets broken if the dialog is cancelled
            object pointObject = Point;
            // A point that cannot be cloned is given to the form as is, so edits apply to the
            // caller's object even when the dialog is cancelled; PointIsAttached tells the form
            // this.
            bool pointIsAttached = false;
            if (pointObject != null)
            {
                System.ICloneable clonable = pointObject as System.ICloneable;
                pointIsAttached = (clonable == null);
                // A clone isolates a cancelled edit; Point is replaced only when the dialog
                // returns OK.
                if (clonable != null)
                    pointObject = clonable.Clone();
            }

            // All settings go in between BeginInit and EndInit so the form can apply them
            // together.
            this.PointEditorForm.BeginInit();
            // When the appearance needs refreshing, the form is centred at 1024x768 scaled by
            // SizeFactor, for example 1536x1152 at 1.5; otherwise it keeps the position and size
            // left from its last showing.
            this.PointEditorForm.StartPosition = AppearanceNeedsRefresh ?
                FormStartPosition.CenterParent : FormStartPosition.Manual;
            if (AppearanceNeedsRefresh)
                this.PointEditorForm.Size = new System.Drawing.Size(1024, 768).Multiply(SizeFactor);

            // The connectivity is set and invalidated before the point, so the point is shown
            // against the current connection and not one cached from an earlier run.
            this.PointEditorForm.Connectivity = this.Connectivity;
            this.PointEditorForm.InvalidateConnectivity();
            this.PointEditorForm.Point = pointObject;
            this.PointEditorForm.PointIsAttached = pointIsAttached;

            this.PointEditorForm.EndInit();

            // On any result other than OK, Point keeps its previous reference.
            if (this.PointEditorForm.ShowDialog(hwndOwner) != DialogResult.OK)
                return false;

            // On OK the property takes the form's point, which may be the clone rather than the
            // object originally assigned.
            Point = this.PointEditorForm.Point;
            return true;
        }

        private void Construct()
        {
            // The components container must exist before the resets, and before Dispose could need
            // it.
            InitializeComponent();

            ResetArguments();
        }

        [ContractInvariantMethod]
        [UsedImplicitly]
        private void ObjectInvariant()
        {
            Contract.Invariant(_connectivity != null);
            Contract.Invariant(_lazyPointEditorForm != null);
        }

        /// <summary>
        /// Connectivity goes through its setter, which rejects null; the default instance is
        /// non-null, so this always passes.
        /// </summary>
        private void ResetArguments()
        {
            ResetConnectivity();
            Point = null;
        }

        /// <summary>
        /// Resets the connectivity.
        /// </summary>
        protected void ResetConnectivity()
        {
            Connectivity = DefaultConnectivity;
        }

        /// <summary>
        /// Determines whether the connectivity should be serialized.
        /// </summary>
        protected bool ShouldSerializeConnectivity()
        {
            // Equals is used against the shared default, so only a connectivity that differs from
            // it is serialized by the designer.
            return !(Connectivity.Equals(DefaultConnectivity));
        }

        /// <summary>
        /// Releases unmanaged and - optionally - managed resources
        /// </summary>
        /// <param name="disposing"><c>true</c> to release both managed and unmanaged resources; <c>false</c> to release only unmanaged resources.</param>
        protected override void Dispose(bool disposing)
        {
            // Only managed components are released when disposing; the base class gets the call in
            // both cases.
            if (disposing && (components != null))
                components.Dispose();
            if (disposing && _lazyPointEditorForm.IsValueCreated)
                _lazyPointEditorForm.Value.Dispose();
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            // Set up the dialog
            components = new System.ComponentModel.Container();
        }

        #endregion
    }
}
