using System;
using System.Runtime.InteropServices;
using JetBrains.Annotations;
using BriviNex.BaseLib.OperationModel;

namespace BriviNex.BaseLib.Interaction
{
    /// <summary>
    /// An interface implemented by user interface factory that provide controls.
    /// </summary>
    [CLSCompliant(true)]
    [ComVisible(false)]
    public interface IProvideControl
    {
        /// <summary>
        /// Creates an object source control.
        /// </summary>
        /// <param name="controlType">Specifies the type of the control to instantiate and return.</param>
        /// <param name="elementType">Specifies the type of the elements provided by the source of the values.</param>
        /// <param name="innerControl">
        /// An inner control, which represents an actual implementation of a source of values.
        /// </param>
        /// <param name="bindingList">
        /// A <strong>IBindingList&lt;<paramref name="elementType"/>&gt;</strong> object representing
        /// a collection of values.
        /// </param>
        /// <remarks>
        /// This method creates a control that adapts an object that knows how to provide
        /// a collection of values – the <paramref name="innerControl"/> – to the requested
        /// <paramref name="controlType"/>, which typically has additional binding APIs.
        /// </remarks>
        [NotNull]
        ValueResult CreateObjectSourceControl([NotNull] Type controlType, [NotNull] Type elementType,
            [NotNull] object innerControl, [NotNull] object bindingList);

        /// <summary>
        /// Returns a control that is capable to display and/or edit a value of a specified type.
        /// </summary>
        /// <param name="controlType">
        /// Specifies the type of the control to find or create.
        /// </param>
        /// <param name="editType">
        /// Specifies the type of the value that the caller wants to edit or display as a string.
        /// </param>
        /// <param name="pageId">Specifies the identifier of the requested page or section of controls, if any.</param>
        /// <param name="nullable">Specifies whether null value should be allowed to be edited.</param>
        /// <param name="polymorphic">Specifies whether a value of a type derived from <paramref name="editType"/> should be allowed to be edited.</param>
        /// <param name="readWrite">Specifies whether a value of the requested type will be writeable.</param>
        /// <param name="exportedOnly">If <strong>true</strong>, only controls that are exported will be offered.
        /// </param>
        [NotNull]
        ValueResult FindSatisfyingValueControl([NotNull] Type controlType, [NotNull] Type editType, int pageId, bool nullable,
            bool polymorphic, bool readWrite, bool exportedOnly);
    }
}
