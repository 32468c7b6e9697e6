using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Design;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using System.Windows.Forms.Design;
using JetBrains.Annotations;
using Microsoft.Extensions.DependencyInjection;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Drawing;
using BriviNex.BaseLib.Testing;

namespace BriviNex.BaseLib.Forms.Design
{
    /// <summary>
    /// Type editor for editing size factor, using a named list, using a drop-down editor.
    /// </summary>
    [CLSCompliant(false)]
    [ComVisible(false)]
    [Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib")]
    public class SizeFactorEditor : FormsUITypeEditor
    {
        /// <summary>
        /// The <see cref="IWindowsFormsEditorService"/> used by <see cref="UnsafeEditValue"/>.
        /// </summary>
        [CanBeNull]
        private IWindowsFormsEditorService _editorService;
        /// <summary>
        /// Edits the specified value using the editor style indicated by the <see cref="UITypeEditor.GetEditStyle()" /> method.
        /// </summary>
        /// <param name="context">An <see cref="ITypeDescriptorContext" /> that can be used to gain additional context information.</param>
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
        protected override object UnsafeEditValue(ITypeDescriptorContext context, IServiceProvider provider, object value)
        {
            // A null provider yields null rather than the original value.
            if (provider == null)
                return null;

            // The service is kept in a field so that ListBox_ItemSelected can close the drop-down.
            _editorService = provider.GetService<IWindowsFormsEditorService>();
            if (_editorService == null)
                return value; // No editor service is available - the value stays unchanged

            // ---- 
            using (ListBox listBox = new ListBox())
            {
                // Look and feel
                listBox.BorderStyle = BorderStyle.None;
                listBox.Size = new Size(listBox.Size.Width, 64); // To ensure that the scrollbar will be visible
                // Choosing an item closes the drop-down at once, so a single click commits the
                // choice.
                listBox.SelectedIndexChanged += ListBox_ItemSelected;

                // Items
                foreach (var name in SizeFactors.NamedValues.Names)
                    listBox.Items.Add(name);
                // The current value is preselected only when it is a SizeF with a registered name.
                // Otherwise nothing is selected.
                if (value is SizeF)
                {
                    SizeF sizeF = (SizeF)value;
                    string name;
                    if (SizeFactors.NamedValues.FindName(sizeF, out name))
                        listBox.SelectedIndex = listBox.FindStringExact(name);
                } //if

                // Show the list and wait for result
                _editorService.DropDownControl(listBox);

                // Use the selected item
                var selectedItem = listBox.SelectedItem;
                // With no selection, for example when the drop-down is dismissed, the original
                // value is kept.
                if (selectedItem == null)
                    return value;
                var name2 = (string)selectedItem;
                object sizeFactor;
                // A selected name that no longer resolves to a value falls back to
                // SizeFactors.Normal.
                return SizeFactors.NamedValues.FindValue(name2, out sizeFactor)
                    ? (SizeF)sizeFactor
                    : SizeFactors.Normal;
            } //using listBox
        } //UnsafeEditValue

        /// <summary>
        /// Gets the editor style used by the <see cref="UITypeEditor.EditValue(System.Object)" /> method.
        /// In this case, returns <see cref="UITypeEditorEditStyle.DropDown"/>.
        /// </summary>
        /// <param name="context">An <see cref="System.ComponentModel.ITypeDescriptorContext" />
        /// that can be used to gain additional context information.</param>
        /// <returns>
        /// A <see cref="System.Drawing.Design.UITypeEditorEditStyle" /> value that indicates the style of editor
        /// used by <see cref="EditValue(System.ComponentModel.ITypeDescriptorContext,System.IServiceProvider,object)">EditValue</see>.
        /// </returns>
        protected override UITypeEditorEditStyle UnsafeGetEditStyle(ITypeDescriptorContext context)
        {
            return UITypeEditorEditStyle.DropDown;
        } //UnsafeGetEditStyle

        /// <summary>
        /// Called when an item is selected in the list.
        /// </summary>
        /// <param name="sender">The <see cref="ListBox"/> causing the event.</param>
        /// <param name="e">System event data.</param>
        private void ListBox_ItemSelected([NotNull] object sender, [NotNull] EventArgs e)
        {
            // This is a no-op when no editor service was obtained.
            _editorService?.CloseDropDown();
        } //ListBox_ItemSelected
    } //SizeFactorEditor
} //BriviNex.BaseLib.Forms.Design
