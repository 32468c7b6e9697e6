using System;
using System.Windows.Forms;
using JetBrains.Annotations;
using Microsoft.Extensions.DependencyInjection;
using BriviNex.BaseLib.Forms.Common;
using BriviNex.BaseLib.Testing;
using BriviNex.BaseLib.Interaction;
using BriviNex.BaseLib.Drawing.Extensions;
using BriviNex.BaseLib.Reflection.Extensions;
using System.Drawing;
using System.Windows.Forms.Design;
using System.Collections.Generic;
using BriviNex.BaseLib.Forms.Extensions;

namespace BriviNex.BaseLib.Forms.Interaction
{
    /// <summary>
    /// Windows-Forms interaction on the client.
    /// </summary>
    [Tester("BriviNex.UnitTestLib.Testers.ICloneableTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    internal class WindowsFormsControlInteraction : IControlInteraction<Control>
    {
        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="WindowsFormsControlInteraction" /> class.
        /// </summary>
        public WindowsFormsControlInteraction()
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="WindowsFormsControlInteraction"/> class.
        /// </summary>
        /// <param name="windowsFormsControlInteraction">The Windows-Forms control interaction to use as a template.</param>
        public WindowsFormsControlInteraction([NotNull] WindowsFormsControlInteraction windowsFormsControlInteraction)
        {
        }

        #endregion

        #region Request envelopes

        /// <summary>
        /// Shows the specified control embedded inside a dialog box.
        /// </summary>
        /// <param name="serviceProvider">Service provider. Must not be <c>null</c>.</param>
        /// <param name="control">The <see cref="T:System.Windows.Forms.Control" />. Must not be <c>null</c>.</param>
        /// <param name="title">Content of the title bar of the dialog box. Must not be <c>null</c>.</param>
        /// <param name="iconType">The type whose <see cref="System.Drawing.ToolboxBitmapAttribute"/> will provide the icon. Can be <c>null</c>.</param>
        /// <param name="allowCancel"><c>True</c> to allow cancel, <c>false</c> otherwise.</param>
        /// <returns>
        /// <c>true</c> if the dialog box was closed with <see cref="F:System.Windows.Forms.DialogResult.OK" />, <c>false</c> otherwise.
        /// </returns>
        public bool ShowInDialog(
            IServiceProvider serviceProvider, Control control, string title,
            Type? iconType, bool allowCancel)
        {
            // Retrieve the needed services.
            IWindowsFormsEditorService? windowsFormsEditorService = (serviceProvider.GetService<IWindowsFormsEditorService>());

            // GetService returns null when no editor service is registered, and that null is
            // passed on unchanged. The scope is disposed when the method returns, after the dialog
            // has closed.
            using var serviceScopeControl = new ServiceScopeControl(control, serviceProvider);

            // The icon is null when iconType is null, carries no ToolboxBitmapAttribute, or yields
            // no image; the form then keeps its default icon.
            Icon? icon = (iconType?.SelectSingleCustomAttribute<ToolboxBitmapAttribute>()?
                .GetImage(iconType, false) as Bitmap)?.ToIcon();
            // OK is always an accepted result, while Cancel is accepted only when allowCancel is
            // set. Any result other than OK makes the method return false.
            var resultValues = new List<DialogResult>() { DialogResult.OK };
            if (allowCancel)
            {
                resultValues.Add(DialogResult.Cancel);
            }

            return serviceScopeControl.ShowInDialog(windowsFormsEditorService, title, resultValues, DialogResult.OK, form =>
            {
                form.Icon = icon;
                // Taking the minimum size from the initial size lets the user enlarge the dialog
                // but not shrink it below the size it first opened at.
                form.MinimumSize = form.Size;
            }) == DialogResult.OK;
        }
        #endregion

        #region ICloneable Members

        /// <summary>
        /// Creates a new object that is a copy of the current instance.
        /// </summary>
        /// <returns>A new object that is a copy of the current instance.</returns>
        public virtual object Clone()
        {
            return DeepClone();
        }

        #endregion

        #region Private Methods

        /// <summary>Deep clone.</summary>
        /// <returns>
        /// New instance that is a deep clone of this instance.
        /// </returns>
        [NotNull]
        private WindowsFormsControlInteraction DeepClone()
        {
            // The copy constructor copies nothing because this class holds no state; any field
            // added later must be copied there.
            return new WindowsFormsControlInteraction(this);
        }

        #endregion
    }
}
