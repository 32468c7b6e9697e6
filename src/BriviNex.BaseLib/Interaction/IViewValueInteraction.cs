using System;
using System.Runtime.InteropServices;
using JetBrains.Annotations;

namespace BriviNex.BaseLib.Interaction
{
    /// <summary>
    /// An interface through which viewing of a value can be requested.
    /// </summary>
    [ComVisible(false)]
    public interface IViewValueInteraction : IInteraction, ICloneable
    {
        /// <summary>
        /// Shows a value in a modal editor dialog.
        /// </summary>
        /// <param name="serviceProvider">A service provider.</param>
        /// <param name="value">The current value of the object.</param>
        /// <param name="showType">
        /// A type of the value to be shown when the dialog is displayed.
        /// The value is not required to be of the type implied by this parameter;
        /// this parameter just provides a hint to the dialog on what should be shown
        /// and how it should look like;
        /// the <paramref name="value"/> actually encountered may or may not conform to that type.
        /// </param>
        /// <param name="title">
        /// A title to be used by the top-level object editing dialog.
        /// </param>
        /// <param name="allowCancel">Specifies whether the dialog will allow the user to cancel the operation.</param>
        /// <returns>A Boolean value indicating the outcome of the dialog.</returns>
        bool ViewValue([NotNull] IServiceProvider serviceProvider, [CanBeNull] Object value,
            [CanBeNull] Type showType, [NotNull] string title, bool allowCancel);
    }
}
