using System;
using JetBrains.Annotations;
using System.ComponentModel;
using System.Drawing.Design;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using System.Windows.Forms.Design;

using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Extensions.Internal;
using BriviNex.BaseLib.Portable;
using BriviNex.BaseLib.Testing;

namespace BriviNex.BaseLib.Forms.Design
{
    // ====================================================================

    /// <summary>
    /// Create new object editor.
    /// Types can be associated with this editor by applying the <see cref="P:System.ComponentModel.EditorAttribute"/>
    /// to either the type itself or to its properties.
    /// </summary>
    [ComVisible(false)]
    [Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [CLSCompliant(false)]
    public class CreateNewObjectEditor : FormsUITypeEditor
    {
        /// <summary>
        /// Serves as a <b>"virtual constructor"</b> for new object creator form.
        /// </summary>
        /// <param name="type">Type of the object to create.</param>
        /// <returns>The newly created editing object.</returns>
        /// <exception cref="T:ArgumentNullException">
        /// Argument is a null reference.
        /// </exception>
        [NotNull]
        protected virtual Object CreateEditObject([NotNull] Type type)
        {
            // The type must have a public parameterless constructor; abstract or interface types
            // make Activator throw.
            Always.RequiresNotNull(type, nameof(type));

            // Class type
            object editObject = Activator.CreateInstance(type);
            // Activator.CreateInstance returns null for a Nullable<T> type, for example int?, so
            // such property types end in this exception.
            if (editObject == null) {
                throw new CustomException("A null instance has been created").SetErrorId("BriviNex.{20584000}");
            }
            return editObject;
        }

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
            Type type;
            object newValue;

            // All four are required: the instance and descriptor show that the property grid is
            // editing, and the descriptor provides the type to create.
            if ((context != null) && (context.Instance != null) && (context.PropertyDescriptor != null) && (provider != null))
            {
                // Check if the editor service is available
                // Note: this actually checks whether we are editing from the Property Window and not from Code Editor.
                _editorService = (IWindowsFormsEditorService) provider.GetService(typeof (IWindowsFormsEditorService));
                // Without a drop-down service the result is null, not the incoming value.
                if (_editorService != null)
                {
                    // Create the form hosted in drop-down.
                    using var createNewForm = new CreateNewForm();
                    // Closing the form must close the drop-down, or DropDownControl would not
                    // return and no result could be read.
                    createNewForm.Closed += CreateNewFormOnClosed;
                    _editorService.DropDownControl(createNewForm);

                    // Make the initialization according to branch chosen.
                    if (createNewForm.DialogResult == DialogResult.Yes)
                    {
                        // The object created has the declared property type, not the runtime type
                        // of the current value.
                        type = context.PropertyDescriptor.PropertyType;
                        newValue = CreateEditObject(type);
                    }
                    else
                    {
                        newValue = value;
                    }
                }
                else
                {
                    return null;
                }
            }
            else
            {
                return null;
            }

            return newValue;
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
            // Returning DropDown, as we will show a dropdown control.
            return UITypeEditorEditStyle.DropDown;
        }


        // Auxiliary data

        /// <summary>
        /// Editor service.
        /// </summary>
        [CanBeNull]
        private IWindowsFormsEditorService _editorService;


        // Event handlers

        private void CreateNewFormOnClosed([NotNull] object sender, [NotNull] EventArgs eventArgs)
        {
            if (_editorService != null)
            {
                _editorService.CloseDropDown();
            }
        }
    }
}
