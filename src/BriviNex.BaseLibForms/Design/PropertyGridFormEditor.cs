using System;
using System.ComponentModel;
using System.Drawing.Design;
using System.Windows.Forms.Design;
using System.Runtime.InteropServices;
using System.Diagnostics.CodeAnalysis;

using JetBrains.Annotations;
using Microsoft.Extensions.DependencyInjection;

using BriviNex.BaseLib.Design;
using BriviNex.BaseLib.Drawing.Extensions;
using BriviNex.BaseLib.Forms.Common;
using BriviNex.BaseLib.Testing;

namespace BriviNex.BaseLib.Forms.Design
{
    #region Public Types

    /// <summary>
    /// An editor providing a simple property grid.
    /// </summary>
    [CLSCompliant(false)]
    [ComVisible(false)]
    [Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    public class PropertyGridFormEditor : FormsUITypeEditor
    {
        #region Construction

        /// <summary>
        /// Initializes a new instance of the class.
        /// </summary>
        public PropertyGridFormEditor()
        {
            this.Parameters.Title = "Object Editor";
        }

        #endregion

        #region Public Properties

        /// <summary>
        /// Gets the parameters.
        /// </summary>
        [NotNull]
        public PropertyGridFormEditorParameters Parameters { get; } = new PropertyGridFormEditorParameters();

        #endregion

        #region Protected Methods

        /// <summary>
        /// Creates the PropertyGrid form.
        /// </summary>
        [NotNull]
        protected virtual PropertyGridForm CreatePropertyGridForm()
        {
            return new PropertyGridForm { Text = this.Parameters.Title };
        }

        /// <summary>
        /// Gets the object to edit.
        /// </summary>
        [CanBeNull]
        [SuppressMessage("Microsoft.Performance", "CA1822:MarkMembersAsStatic")]
        protected virtual object GetGridObject([CanBeNull] object value)
        {
            return value;
        }

        /// <summary>
        /// Opens the UI to allow a user to graphically edit the specified object's value.
        /// </summary>
        /// <returns>The new value of the object.</returns>
        protected override object UnsafeEditValue(ITypeDescriptorContext context,
            IServiceProvider provider, object value)
        {
            // Parameters are refreshed from the context and value before any early return, so the
            // title and size factor match the current property.
            DesignUtilities.RetrieveEditorParameters(context, value, this.Parameters);

            // Check whether we have a service provider interface.
            if (provider == null)
                return value;

            // Get the object to edit. If no object to edit, return.
            object gridObject = GetGridObject(value);
            // A null grid object means there is nothing to show, so the value is returned
            // unchanged and no form is created.
            if (gridObject == null)
                return value;

            // Get the editing service
            IWindowsFormsEditorService editorService = provider.GetService<IWindowsFormsEditorService>();

            // Prepare the form
            PropertyGridForm form = this.CreatePropertyGridForm();
            // The size factor scales the form's default size; for example, 400 by 300 with a
            // factor of 1.5 gives 600 by 450.
            form.Size = form.Size.Multiply(this.Parameters.SizeFactor);
            // The grid edits the object in place, so the method always returns the original
            // reference and the property never receives a new instance.
            form.GridObject = gridObject;

            // Show it
            if (editorService != null)
                editorService.ShowDialog(form);
            else
                form.ShowDialog();
            // The dialog result is ignored; edits made in the grid are kept even if the form is
            // closed by cancelling.
            return value;
        }

        /// <summary>
        /// Gets the editing style of the Edit method.
        /// </summary>
        protected override UITypeEditorEditStyle UnsafeGetEditStyle(ITypeDescriptorContext context)
        {
            // The dialog is offered only when there is a context and an instance; otherwise the
            // base style is used.
            if ((context != null) && (context.Instance != null))
                return UITypeEditorEditStyle.Modal;
            return base.UnsafeGetEditStyle(context);
        }

        #endregion
    }

    #endregion
}
