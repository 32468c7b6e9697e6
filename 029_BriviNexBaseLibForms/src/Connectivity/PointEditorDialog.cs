/*
 * Shows a modal point editor: RunDialog passes Point and Connectivity to a lazily created
 * PointEditorControl, shows it in a form, and copies the edited point back only on OK. A point
 * implementing ICloneable is edited as a copy, so cancelling leaves the caller's object untouched;
 * any other non-null point is passed uncopied with PointIsAttached set. Construct and Reset both
 * go through ResetArguments, which restores the shared empty connectivity and clears Point.
 */
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.Diagnostics.Contracts;
using System.Runtime.InteropServices;
using JetBrains.Annotations;
using BriviNex.BaseLib.Connectivity;
using BriviNex.BaseLib.Drawing.Extensions;
using BriviNex.BaseLib.Forms.Extensions;
using BriviNex.BaseLib.Testing;
using NotNullAttribute = JetBrains.Annotations.NotNullAttribute;
using BriviNex.BaseLib.Diagnostics.Contracts;

namespace BriviNex.BaseLib.Forms.Connectivity
{
    [ComVisible(false)]
    [SuppressMessage("BriviNex.Interoperability", "CX1417:ComVisibilityFromInterface")]
    [SuppressMessage("BriviNex.Design", "CX1006:SingleCtorCallingBase")]
    [Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    public class PointEditorDialog : SizableCommonDialog
    {
        /// <summary>
        /// Created by InitializeComponent; stays null after the container constructor, which is why
        /// Dispose checks it.
        /// </summary>
        [CanBeNull]
        private IContainer components;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [NotNull]
        private IConnectivity _connectivity = DefaultConnectivity;

        /// <summary>
        /// One EmptyConnectivity instance shared by every dialog; ShouldSerializeConnectivity
        /// compares against it.
        /// </summary>
        [SuppressMessage("BriviNex.Contracts", "CX5103:FieldNotNullInvariant")]
        [NotNull]
        private static readonly IConnectivity DefaultConnectivity = new EmptyConnectivity();

        /// <summary>
        /// Built on first access and then reused for every later run of this dialog.
        /// </summary>
        [NotNull]
        private readonly System.Lazy<PointEditorControl> _lazyPointEditorControl = new System.Lazy<PointEditorControl>();

        [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
        public PointEditorDialog()
        {
            // Creates components, then puts Connectivity and Point into their reset state.
            Construct();
        }

        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
        public PointEditorDialog([NotNull] IContainer container)
        {
            // Only checks the container; Construct is not called, so components stays null while
            // the field initializers still give the default connectivity and a null Point.
            ContractUtils.RequiresNotNull(container, "container");
        }

        [ContractInvariantMethod]
        [UsedImplicitly]
        private static void ClassInvariant()
        {
        }

        [InvalidValue(null, typeof(ArgumentNullException))]
        [NotNull]
        [SuppressMessage("BriviNex.VSI", "CX5203:PublicPropertiesDesignable")]
        [Description("The connectivity to be used with this dialog.")]
        public IConnectivity Connectivity
        {
            get
            {
                ContractUtils.EnsuresNotNullResult<IConnectivity>();
                return _connectivity;
            }
            set
            {
                // Null throws ArgumentNullException; Reset returns the property to the shared
                // default instead.
                ContractUtils.RequiresNotNull(value, "value");
                _connectivity = value;
            }
        }

        /// <summary>
        /// Replaced by the control's point when RunDialog ends with OK.
        /// </summary>
        [CanBeNull]
        [DefaultValue(null)]
        [Description("The point to be edited.")]
        public Object Point { get; set; }

        public override void Reset()
        {
            ResetArguments();
        }

        protected override Boolean RunDialog(IntPtr hwndOwner)
        {
            Object value = Point;

            // Three cases: null stays null, not attached; an ICloneable point is replaced by its
            // clone, not attached; any other object is passed as-is, attached.
            Boolean pointIsAttached = false;
            ICloneable cloneable = value as ICloneable;
            if (value != null)
            {
                pointIsAttached = (cloneable == null);
                if (cloneable != null)
                    value = cloneable.Clone();
            }

            // BeginInit and EndInit bracket the assignments so the control receives them as one
            // batch.
            PointEditorControl.BeginInit();
            if (AppearanceNeedsRefresh)
                PointEditorControl.Size = new System.Drawing.Size(1024, 768).Multiply(SizeFactor);
            PointEditorControl.Connectivity = Connectivity;
            // Invalidated on every run, even when the same connectivity instance is assigned
            // again.
            PointEditorControl.InvalidateConnectivity();
            PointEditorControl.Point = value;
            PointEditorControl.PointIsAttached = pointIsAttached;
            PointEditorControl.EndInit();

            Action<System.Windows.Forms.Form> formConfigureAction = form =>
            {
                // With a refreshed appearance Windows picks the location; otherwise Manual
                // positioning is used.
                form.StartPosition = AppearanceNeedsRefresh
                    ? System.Windows.Forms.FormStartPosition.WindowsDefaultLocation
                    : System.Windows.Forms.FormStartPosition.Manual;
            };

            if (PointEditorControl.ShowInDialog(hwndOwner, "Point Editor", formConfigureAction) != System.Windows.Forms.DialogResult.OK)
            {
                // Any result other than OK leaves Point unchanged; edits to a cloned point are
                // discarded.
                return false;
            }

            // For a cloneable input this is the edited copy, not the original object.
            Point = PointEditorControl.Point;

            return true;
        }

        [NotNull]
        private PointEditorControl PointEditorControl
        {
            get
            {
                ContractUtils.EnsuresNotNullResult<PointEditorControl>();
                // The default Lazy<T> mode creates the control once, even with concurrent first
                // accesses.
                return _lazyPointEditorControl.Value;
            }
        }

        private void Construct()
        {
            InitializeComponent();
            ResetArguments();
        }

        [ContractInvariantMethod]
        [UsedImplicitly]
        private void ObjectInvariant()
        {
            // Both fields must stay non-null after every public member.
            Contract.Invariant(_connectivity != null);
            Contract.Invariant(_lazyPointEditorControl != null);
        }

        private void ResetArguments()
        {
            ResetConnectivity();
            Point = null;
        }

        private void ResetConnectivity()
        {
            // Goes through the setter; the Reset prefix follows the designer's Reset<Property>
            // convention.
            Connectivity = DefaultConnectivity;
        }

        // ReSharper disable UnusedMember.Local
        private Boolean ShouldSerializeConnectivity()
        {
            // Designer convention: Connectivity is serialized only when it is not the shared
            // default; object.Equals lets the connectivity type's own Equals decide.
            return !(Equals(Connectivity, DefaultConnectivity));
        }
        // ReSharper restore UnusedMember.Local

        protected override void Dispose(Boolean disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }

            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            components = new Container();
        }
    }
}
