/*
 * Edits one point object against a connectivity by hosting a lazily created PointEditorForm inside
 * a common dialog. RunDialog copies the point when it can, fills the form's properties between
 * BeginInit and EndInit, shows it modally and, on OK, takes the form's point back into Point.
 * Connectivity falls back to one shared EmptyConnectivity, which Construct, Reset and
 * ShouldSerializeConnectivity all compare against or restore.
 */
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.Diagnostics.Contracts;
using System.Drawing;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using JetBrains.Annotations;
using BriviNex.BaseLib.Connectivity;
using BriviNex.BaseLib.Drawing.Extensions;
using BriviNex.BaseLib.Forms.Extensions;
using BriviNex.BaseLib.Testing;

namespace BriviNex.BaseLib.Forms.Connectivity.Browsing
{
    /// <summary>
    /// Provides a user interface for editing points on connected entities.
    /// </summary>
    /// <seealso cref="ConnectivityBrowsingExtension.EditPoint"/>
    /// <seealso cref="SelectPointCollectionDialog"/>
    [ComVisible(false)]
    [SuppressMessage("BriviNex.Design", "CX1006:SingleCtorCallingBase")]
    [SuppressMessage("BriviNex.Interoperability", "CX1417:ComVisibilityFromInterface")]
    [Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.41.1275.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    public partial class PointEditorDialog : SizableCommonDialog
    {
        private object _point;
        /// <summary>
        /// Shared empty default, so Connectivity never holds null and its value can be compared by
        /// equality to decide serialization.
        /// </summary>
        [SuppressMessage("BriviNex.Contracts", "CX5103:FieldNotNullInvariant")]
        [NotNull]
        private static readonly IConnectivity DefaultConnectivity = new EmptyConnectivity();

        [NotNull]
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private IConnectivity _connectivity;

        /// <summary>
        /// Holds the hosted form, which is created only when PointEditorForm is first read.
        /// </summary>
        [NotNull]
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private readonly Lazy<PointEditorForm> _lazyPointEditorForm;

        /// <summary>
        /// The connectivity to be used with this dialog.
        /// </summary>
        [Description("The connectivity to be used with this dialog.")]
        [InvalidValue(null, typeof(ArgumentNullException))]
        [SuppressMessage("BriviNex.VSI", "CX5203:PublicPropertiesDesignable")]
        [NotNull]
        public IConnectivity Connectivity
        {
            get
            {
                Contract.Ensures(Contract.Result<IConnectivity>() != null);
                return _connectivity;
            }
            set
            {
                // Null is refused here, which keeps the invariant that _connectivity is never
                // null.
                Contract.Requires<ArgumentNullException>(value != null, "value");
                _connectivity = value;
            }
        }

        /// <summary>
        /// The point to be edited.
        /// </summary>
        [DefaultValue(null)]
        [Description("The point to be edited.")]
        [CanBeNull]
        public object Point
        {
            get { return _point; }
            set
            {
                _point = value;
            }
        }

        /// <summary>
        /// Resets the properties of this dialog to their default values.
        /// </summary>
        public override void Reset()
        {
            // Only the dialog's own arguments are reset, back to the empty connectivity and no
            // point.
            ResetArguments();
        }

        /// <summary>
        /// Runs the dialog.
        /// </summary>
        protected override bool RunDialog(IntPtr hwndOwner)
        {
            // Get point clone
            object pointClone = Point;
            // Stays false for a null point and for any cloneable point; only a non-cloneable
            // object is flagged as attached.
            bool pointIsAttached = false;
            if (pointClone != null)
            {
                ICloneable cloneable = pointClone as ICloneable;
                // A non-cloneable point cannot be copied, so the form gets the original instance
                // and is told it is attached.
                pointIsAttached = cloneable == null;
                if (cloneable != null)
                    pointClone = cloneable.Clone();
            }

            // Setup the form
            PointEditorForm.BeginInit();
            // If the appearance needs a refresh, Windows chooses the location and the size below
            // is scaled by SizeFactor; otherwise the form keeps its previous position.
            PointEditorForm.StartPosition = AppearanceNeedsRefresh ?
                FormStartPosition.WindowsDefaultLocation : FormStartPosition.Manual;
            if (AppearanceNeedsRefresh)
                PointEditorForm.Size = new Size(1024, 768).Multiply(SizeFactor);
            PointEditorForm.Connectivity = Connectivity;
            // Invalidated after assignment so the form re-reads the connectivity even when the
            // same instance is set again.
            PointEditorForm.InvalidateConnectivity();
            PointEditorForm.Point = pointClone;
            PointEditorForm.PointIsAttached = pointIsAttached;
            PointEditorForm.EndInit();
            // On Cancel Point keeps its old value; for a cloned point, any edits stay in the
            // discarded copy.
            if (PointEditorForm.ShowDialog(hwndOwner) != DialogResult.OK)
                return false;

            // Save the results
            Point = PointEditorForm.Point;
            return true;
        }

        /// <summary>
        /// Code Contracts invariant checked at the end of public members.
        /// </summary>
        [ContractInvariantMethod]
        protected virtual void ObjectInvariant()
        {
            // ReSharper disable once InvocationIsSkipped
            Contract.Invariant(_connectivity != null);
            // ReSharper disable once InvocationIsSkipped
            Contract.Invariant(_lazyPointEditorForm != null);
        }

        [NotNull]
        private PointEditorForm PointEditorForm
        {
            get
            {
                var result = _lazyPointEditorForm.Value;
                // Lazy gives no non-null guarantee for the contract checker, so it is assumed
                // here.
                Contract.Assume(result != null);
                // ReSharper disable once AssignNullToNotNullAttribute
                Contract.Ensures(Contract.Result<PointEditorForm>() != null);
                return result;
            }
        }


        /// <summary>
        /// Must run before the dialog is used, because ResetArguments goes through the Connectivity
        /// setter and needs the designer container in place.
        /// </summary>
        private void Construct()
        {
            InitializeComponent();
            ResetArguments();
        }

        private void ResetArguments()
        {
            ResetConnectivity();
            Point = null;
        }

        private void ResetConnectivity()
        {
            Connectivity = DefaultConnectivity;
        }

        private bool ShouldSerializeConnectivity()
        {
            // Serialized only when it differs from the shared empty default, which is also what
            // ResetConnectivity restores.
            return !Connectivity.Equals(DefaultConnectivity);
        }
    }
}
