using System;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Drawing;
using System.Drawing.Design;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using System.Windows.Forms.Design;
using JetBrains.Annotations;
using Microsoft.Extensions.DependencyInjection;
using BriviNex.BaseLib.Connectivity;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Forms.Connectivity;
using BriviNex.BaseLib.Forms.Extensions;
using BriviNex.BaseLib.LiveBinding;
using BriviNex.BaseLib.Reflection.Extensions;
using BriviNex.BaseLib.Testing;

namespace BriviNex.BaseLib.Forms.Design
{
    /// <summary>
    /// Type editor for editing points using an interactive user interface.
    /// </summary>
    /// <seealso cref="FormsUITypeEditor" />
    /// <seealso cref="ObjectEditor"/>
    /// <seealso cref="PointEditor"/>
    /// <seealso href="0b13fb5b-ab86-4dfb-b9fb-a00196503105"/>
    [SuppressMessage("Microsoft.Interoperability", "CA1405:ComVisibleTypeBaseTypesShouldBeComVisible",
        Justification = "The issue is with System.Drawing.Design.UITypeEditor in wrappers.")]
    [CLSCompliant(false)]
    [ComVisible(false)]
    [Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib")]
    public class PointEditor : FormsUITypeEditor
    {
        /// <summary>
        /// Edits a point.
        /// </summary>
        /// <param name="editorService">The editor service to be used.</param>
        /// <param name="connectivity">The connectivity to be used to together with the point.</param>
        /// <param name="point">The initial value of the point.</param>
        /// <returns>Edit value. Can be <c>null</c> if the edit was cancelled.</returns>
        [CanBeNull]
        public object EditPoint([CanBeNull] IWindowsFormsEditorService editorService,
            [CanBeNull] IConnectivity connectivity, [CanBeNull] object point)
        {
            // Without a connectivity there is nothing to browse, so the edit is treated as
            // cancelled.
            if (connectivity == null)
                return null;

            // Test the connectivity health
            connectivity.GetService<Diagnostics.Health.IComponentHealth>()?.TestHealth();

            var isAttached = false;
            // A cloneable point is edited as a copy, so a cancelled dialog leaves the caller's
            // object untouched. A non-cloneable point is handed over as is and flagged as
            // attached.
            if (point != null)
            {
                var asCloneable = point as ICloneable;
                isAttached = (asCloneable == null);
                if (asCloneable != null)
                    point = asCloneable.Clone();
            } //if

            // ---- 
            PointEditorControl pointEditorControl = CreatePointEditorControl();
            pointEditorControl.Connectivity = connectivity;
            pointEditorControl.Point = point;
            pointEditorControl.PointIsAttached = isAttached;

            using (var form = pointEditorControl.CreateDialogForm("Point Editor",
                new[] { DialogResult.OK, DialogResult.Cancel }, DialogResult.OK))
            {
                // The editor service hosts the dialog when there is one; otherwise the form runs
                // its own modal loop. Any result other than OK gives null.
                return ((editorService?.ShowDialog(form) ?? form.ShowDialog()) != DialogResult.OK)
                    ? null
                    : pointEditorControl.Point;
            }
        } //EditPoint
 
        /// <summary>
        /// Edits a point.
        /// </summary>
        /// <param name="editorService">The editor service to be used.</param>
        /// <param name="component">The component to base connectivity on.</param>
        /// <param name="container">Not used, may be <c>null</c>.</param>
        /// <param name="point">The initial value of the point.</param>
        /// <returns>Edit value. Can be <c>null</c> if the edit was cancelled.</returns>
        [CanBeNull]
        public object EditPoint([CanBeNull] IWindowsFormsEditorService editorService,
            [CanBeNull] IComponent component, [CanBeNull] IContainer container, [CanBeNull] object point)
        {
            // Wildly experimental - seems quite suitable for a point attached to a PointBinding
            IConnectivity connectivity = (component as PointBinding)?.CurrentConnectivity;

            // Only a PointBinding supplies a connectivity. Any other component, or null, makes
            // EditPoint return null at once. The container is not used.
            return EditPoint(editorService, connectivity, point);
        } //EditPoint 

        /// <summary>
        /// Creates the point editor control to be used.
        /// </summary>
        /// <returns>Point editor control to be used.</returns>
        [NotNull]
        protected virtual PointEditorControl CreatePointEditorControl()
        {
            return new PointEditorControl();
        } //CreatePointEditorControl

        /// <summary>
        /// Edits the specified value using the editor style indicated by the <see cref="UITypeEditor.GetEditStyle()" /> method.
        /// </summary>
        /// <param name="context">An <see cref="System.ComponentModel.ITypeDescriptorContext" /> that can be used to gain additional context information.</param>
        /// <param name="provider">A service provider object through which editing services may be obtained.</param>
        /// <param name="value">An instance of the value being edited.</param>
        /// <returns>
        /// An instance of the value
        /// that may have been modified.
        /// </returns>
        /// <exception cref="ArgumentException">
        /// <paramref name="value" /> is not a valid value for the editor.
        /// </exception>
        /// <exception cref="InvalidOperationException">
        /// The method is called without having first called <see cref="UITypeEditor.GetEditStyle()" />. 
        /// -or-
        /// The <see cref="UITypeEditor.EditValue(System.Object)" />value does not
        /// return a value of correct type (in Debug build).
        /// </exception>
        /// <exception cref="ArgumentNullException">
        /// A required argument has a <c>null</c> value.
        /// </exception>
        protected override object UnsafeEditValue(ITypeDescriptorContext context,
            IServiceProvider provider, object value)
        {
            // Without a provider or an editor service, the value comes back unchanged and no
            // dialog is shown.
            if (provider == null)
                return value;

            var windowsFormsEditorService = provider.GetService<IWindowsFormsEditorService>();
            if (windowsFormsEditorService == null)
                return value;

            var component = context?.Instance as IComponent;
            IContainer container = context?.Container;
            var point = value;

            object newValue = EditPoint(windowsFormsEditorService, component, container, point);
            // A null from EditPoint, from a cancel or a missing connectivity, keeps the original
            // point.
            return newValue ?? point;
        } //UnsafeEditValue

        /// <summary>
        /// Gets the editor style used by the <see cref="UITypeEditor.EditValue(System.Object)" />
        /// method.
        /// </summary>
        /// <param name="context">An <see cref="System.ComponentModel.ITypeDescriptorContext" /> that can be used to gain additional context information.</param>
        /// <returns>
        /// A <see cref="System.Drawing.Design.UITypeEditorEditStyle" /> value that indicates the style of editor used by <see cref="UITypeEditor.EditValue(ITypeDescriptorContext, IServiceProvider, object)">EditValue</see>.
        /// </returns>
        protected override UITypeEditorEditStyle UnsafeGetEditStyle(ITypeDescriptorContext context)
        {
            // Modal editing is offered only when there is an instance to take a connectivity from.
            // Otherwise the base decides.
            if ((context != null) && (context.Instance != null))
                return UITypeEditorEditStyle.Modal;

            return base.UnsafeGetEditStyle(context);
        } //UnsafeGetEditStyle

        /// <summary>
        /// Gets a value indicating whether to draw a value thumbnail.
        /// </summary>
        /// <param name="context">If the method returns true, the context information; otherwise <c>null</c>.</param>
        /// <returns><c>true</c> if the <see cref="UnsafePaintValue"/> method is supported; otherwise <c>false</c>.</returns>
        protected override bool UnsafeGetPaintValueSupported(ITypeDescriptorContext context)
        {
            // Painting is always claimed. UnsafePaintValue falls back to the base painter when
            // there is no value, no ToolboxBitmap attribute or no image.
            return true;
        } //UnsafeGetPaintValueSupported

        /// <summary>
        /// Draws a thumbnail representation of the current value.
        /// </summary>
        /// <param name="e">
        /// A <see cref="PaintValueEventArgs"/> that represents the event arguments containing the
        /// required information: the context information, graphics surface, the rectangle indicating the
        /// surface, and the data to display details about.
        /// </param>
        /// <exception cref="ArgumentNullException">
        /// <paramref name="e" /> has a <see langword="null" /> value.
        /// </exception>
        protected override void UnsafePaintValue(PaintValueEventArgs e)
        {
            Always.RequiresNotNull(e, nameof(e));

            object value = e.Value;
            if (value == null)
            {
                base.UnsafePaintValue(e);
                return;
            } //if

            var attribute = value.GetType().SelectSingleCustomAttribute<ToolboxBitmapAttribute>();
            if (attribute == null)
            {
                base.UnsafePaintValue(e);
                return;
            } //if

            Image image = attribute.GetImage(value);
            if (image == null)
            {
                base.UnsafePaintValue(e);
                return;
            } //if

            Rectangle bounds = e.Bounds;
            // This makes a square the height of the cell, centred across its width. For example,
            // bounds at left 0, width 20 and height 16 give left 2 and a 16 x 16 square.
            bounds = new Rectangle(bounds.Left + (bounds.Width - bounds.Height) / 2, bounds.Top, bounds.Height, bounds.Height);

            if (e.Graphics == null)
            {
                base.UnsafePaintValue(e);
                return;
            } //if

            e.Graphics.DrawImage(image, bounds);
        } //UnsafePaintValue
    } //PointEditor
} //BriviNex.BaseLib.Forms.Design
