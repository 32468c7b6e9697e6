using System;
using System.Collections;
using System.Runtime.InteropServices;
using JetBrains.Annotations;

namespace BriviNex.BaseLib.Interaction
{
    /// <summary>
    /// An interface through which object interaction can be requested.
    /// </summary>
    [ComVisible(false)]
    public interface IObjectInteraction : IInteraction, ICloneable
    {
        /// <summary>
        /// Views a sequence of objects.
        /// </summary>
        /// <param name="serviceProvider">A service provider.</param>
        /// <param name="elementType">A type of the objects in the <paramref name="sequence"/>.
        /// Some implementations may use the more concrete type to optimize the layout and behaviour
        /// of the user interface.</param>
        /// <param name="sequence">The sequence of objects to be viewed.</param>
        /// <param name="title">A title to be used by the top-level object viewing window.</param>
        void ViewSequence([NotNull] IServiceProvider serviceProvider, [NotNull] Type elementType,
            [NotNull] IEnumerable sequence, [NotNull] string title);

        /// <summary>
        /// Shows a value in a modal editor dialog and allows for its editing.
        /// </summary>
        /// <param name="serviceProvider">A service provider.</param>
        /// <param name="value">The current value of the object.</param>
        /// <param name="isNullable">Specifies whether it is allowed for the object to be <strong>null</strong>.</param>
        /// <param name="isPolymorphic">Specifies whether it is allowed for <paramref name="value"/> or the value that will be returned by the method to have a more-derived runtime type than <paramref name="editType"/>.</param>
        /// <param name="isReadWrite">Specifies whether the value is writeable (<strong>true</strong>) or just can be viewed (<strong>false</strong>).</param>
        /// <param name="showType">
        /// A type of the value to be shown when the dialog is displayed.
        /// The value is not required to be of the type implied by this parameter;
        /// this parameter just provides a hint to the dialog on what should be shown
        /// and how it should look like;
        /// the <paramref name="value"/> actually encountered may or may not conform to that type.
        /// </param>
        /// <param name="editType">A type of the value that will be returned when the dialog is closed.
        /// </param>
        /// <param name="title">
        /// A title to be used by the top-level object editing dialog.
        /// </param>
        /// <param name="allowCancel">Specifies whether the dialog will allow the user to cancel the operation.</param>
        /// <param name="newValue">
        /// The new value as specified by the operator, or <strong>null</strong>
        /// if the operator canceled the operation.
        /// </param>
        /// <returns><strong>True</strong> if the operation completed successfully, <strong>false</strong> otherwise.</returns>
        bool ShowValue([NotNull] IServiceProvider serviceProvider, [CanBeNull] Object value,
            bool isNullable, bool isPolymorphic, bool isReadWrite, [CanBeNull] Type showType,
            [NotNull] Type editType, [NotNull] string title, bool allowCancel, [CanBeNull] out Object newValue);
    }
}
