using System;
using JetBrains.Annotations;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Design;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using System.Windows.Forms.Design;

using BriviNex.BaseLib.ComponentModel;
using BriviNex.BaseLib.Testing;

namespace BriviNex.BaseLib.Forms.Design
{
    /// <summary>
    /// <see cref="T:ControlPageId"/> editor.
    /// Types can be associated with this editor by applying the <see cref="P:System.ComponentModel.EditorAttribute"/>
    /// to either the type itself or to its properties.
    /// </summary>
    [ComVisible(false)]
    [Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [CLSCompliant(false)]
    public class ControlPageIdEditor : FormsUITypeEditor
    {
        /// <summary>
        /// Given an object and a service provider, obtains the user's interaction with a user interface to obtain a new value for the specified object.
        /// </summary>
        /// <param name="context">A type descriptor context interface.</param>
        /// <param name="provider">A service provider object.</param>
        /// <param name="value">The value to edit.</param>
        /// <returns>
        /// <para>The new value of the specified object.</para>
        /// <para>If the object was not modified, the <see cref="M:System.Drawing.Design.UITypeEditor.EditValue(System.IServiceProvider,System.Object)"/> method returns the same object.</para>
        /// </returns>
        protected override Object UnsafeEditValue(ITypeDescriptorContext context, IServiceProvider provider, Object value)
        {
            // Values
            if (provider == null)
            {
                return null;
            }

            // Get the editor service
            _editorService = (IWindowsFormsEditorService) provider.GetService(typeof (IWindowsFormsEditorService));

            // If the editor service is not present, bail out
            if (_editorService == null)
            {
                // Without a drop-down service, the value is returned
                // unchanged.
                return value;
            }

            // Create a list box as drop-down.
            using (var listBox = new ListBox()) {
                listBox.BorderStyle = BorderStyle.None;
                // Only the height is fixed, at 64 pixels; the width stays at the list box default.
                listBox.Size = new Size(listBox.Size.Width, 64); // Make it a bit bigger
                listBox.SelectedIndexChanged += ListBox_ItemSelected;

                // Add all values
                foreach (string name in ControlPageIds.NamedValues.Names)
                {
                    listBox.Items.Add(name);
                }

                // Do an initial value selection
                if (value is int)
                {
                    int id = (int)value;
                    if (ControlPageIds.NamedValues.FindName(id, out string name))
                    {
                        // If the name is not in the list, FindStringExact returns -1, which leaves
                        // the list unselected.
                        listBox.SelectedIndex = listBox.FindStringExact(name);
                    }
                }

                // Show the drop-down.
                _editorService.DropDownControl(listBox);
                // The ListBox_ItemSelected handler takes care of closing it.

                // Get the selected value
                object selectedObject = listBox.SelectedItem;
                // Closing the drop-down without a selection keeps the original value.
                if (selectedObject == null)
                {
                    return value;
                }
                string name2 = (string) selectedObject;
                if (ControlPageIds.NamedValues.FindValue(name2, out object controlPageId))
                {
                    // The stored value must be a boxed int, or this cast throws
                    // InvalidCastException.
                    return (int)controlPageId;
                }
                else
                {
                    // A listed name with no matching value produces 0.
                    return 0;
                }
            }
        }

        /// <summary>
        /// Gets the editor style by calling the <see cref="M:System.Drawing.Design.UITypeEditor.GetEditStyle(System.ComponentModel.ITypeDescriptorContext)"/> method.
        /// </summary>
        /// <returns>
        /// A protected or virtual (<b>Overridable</b>) implementation of the <see cref="M:System.Drawing.Design.UITypeEditor.GetEditStyle(System.ComponentModel.ITypeDescriptorContext)"/> method.
        /// </returns>
        /// <param name="context">
        /// An <see cref="T:System.ComponentModel.ITypeDescriptorContext"/> .
        /// </param>
        protected override UITypeEditorEditStyle UnsafeGetEditStyle(ITypeDescriptorContext context)
        {
            return UITypeEditorEditStyle.DropDown;
        }

        // Auxiliary data

        /// <summary>
        /// Editor service.
        /// </summary>
        [CanBeNull]
        private IWindowsFormsEditorService _editorService;

        /// <summary>
        /// The editor service is kept in a field so this handler can close the drop-down as soon as
        /// a selection is made.
        /// </summary>
        private void ListBox_ItemSelected([NotNull] object sender, [NotNull] EventArgs e)
        {
            _editorService?.CloseDropDown();
        }
    }
}
