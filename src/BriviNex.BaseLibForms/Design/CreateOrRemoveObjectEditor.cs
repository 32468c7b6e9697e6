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
    /// Create or remove editor.
    /// Types can be associated with this editor by applying the <see cref="P:System.ComponentModel.EditorAttribute"/>
    /// to either the type itself or to its properties.
    /// </summary>
    [Obsolete("Can be usually better replaced by an ObjectEditor and [Nullable] attribute.")]
    [ComVisible(false)]
    [Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [CLSCompliant(false)]
    public class CreateOrRemoveObjectEditor : FormsUITypeEditor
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
            if (editObject == null) {
                // Activator.CreateInstance returns null for a Nullable<T> type, for example int?,
                // so such property types end in this exception.
                throw new CustomException("A null instance has been created").SetErrorId("BriviNex.{FE26DC5E}");
            }
            return editObject;
        }

        /// <summary>
        /// Checks if the passed value is an edit object of the passed type.
        /// </summary>
        /// <param name="value">Value of the object to check.</param>
        /// <param name="type">Type of the object to check.</param>
        /// <returns>The result of the check.</returns>
        /// <exception cref="T:ArgumentNullException">
        /// Argument is a null reference.
        /// </exception>
        protected virtual bool IsEditObject([CanBeNull] object value, [NotNull] Type type)
        {
            Always.RequiresNotNull(type, nameof(type));

            // Null never counts as an edit object, so a null property always offers Create rather
            // than Remove.
            return (value != null) && value.GetType().IsSameOrSubclassOf(type);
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
            if ((context != null) && (context.Instance != null) && (context.PropertyDescriptor != null) && (provider != null))
            {
                // Check if the editor service is available
                // Note: this actually checks whether we are editing from the Property Window and not from Code Editor.
                _editorService = (IWindowsFormsEditorService) provider.GetService(typeof (IWindowsFormsEditorService));

                if (_editorService != null)
                {
                    // Create the form hosted in drop-down.
                    using var createOrRemoveForm = new CreateOrRemoveForm();
                    // Initialization
                    Type type = context.PropertyDescriptor.PropertyType;
                    // The two flags are always opposites: Create is offered only when no object is
                    // present, and Remove only when one is.
                    createOrRemoveForm.EnableCreate = !IsEditObject(value, type);
                    createOrRemoveForm.EnableRemove = IsEditObject(value, type);
                    // Closing the form must close the drop-down, or DropDownControl would not
                    // return and no result could be read.
                    createOrRemoveForm.Closed += CreateOrRemoveFormOnClosed;
                    _editorService.DropDownControl(createOrRemoveForm);

                    // Make the initialization according to branch chosen.
                    switch (createOrRemoveForm.DialogResult)
                    {
                        // Yes creates an instance of the declared property type and replaces any
                        // current value.
                        case DialogResult.Yes:
                            return CreateEditObject(type);
                        // No removes the object by returning null.
                        case DialogResult.No:
                            return null;
                        // Any other result, for example closing without choosing, keeps the
                        // current value.
                        default:
                            return value;
                    }
                }
            }

            // When context, instance, descriptor, provider or editor service is missing, the
            // incoming value is returned unchanged.
            return value;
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


        // Event handlers

        private void CreateOrRemoveFormOnClosed([NotNull] object sender, [NotNull] EventArgs eventArgs)
        {
            if (_editorService != null)
            {
                _editorService.CloseDropDown();
            }
        }
    }
}
