/*
 * Declares the vtable-only COM interface for message mapping specific dataset writer parameters,
 * with members taken from BaseLib's _Parameters. Beyond the restated object members and Clone, it
 * adds only StandardName, a symbolic name for the current parameter combination.
 * UADataSetWriterMessageParameters implements it by forwarding StandardName to its base
 * _Parameters property.
 */
using System;
using System.Runtime.InteropServices;

using JetBrains.Annotations;

using BriviNex.BaseLib.Annotations;

namespace BriviNex.EasyOpc.UA.PubSub.Configuration.ComTypes
{
    #region Interface _UADataSetWriterMessageParameters

    /// <summary>
    /// An abstract base type for message mapping specific dataset writer parameters.
    /// </summary>
    [CLSCompliant(false)]
    [ComVisible(true)]
    [System.ComponentModel.Description("An abstract base type for message mapping specific dataset writer parameters.")]
    [Guid("316714C9-9CD7-456F-B368-8DC48E2F3394")]
    [InterfaceKind(ComInterfaceKind.Object)]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    [MembersFrom(typeof(BaseLib.ComTypes._Parameters))]
    public interface _UADataSetWriterMessageParameters
    {
        #region Standard methods - for COM visibility

        // Methods that do not need specific language mapping

        [NotNull, System.ComponentModel.Description("Returns a string that represents the current object.")]
        string ToString();

        /// <summary>
        /// The comparand may be null per CanBeNull.
        /// </summary>
        [System.ComponentModel.Description("Determines whether the specified object is equal to the current object.")]
        bool Equals([CanBeNull] object obj);

        [System.ComponentModel.Description("Returns a hash code for the current object.")]
        int GetHashCode();

        /// <summary>
        /// Annotated CanBeNull and ThrowsNothing.
        /// </summary>
        [CanBeNull, System.ComponentModel.Description("Gets the Type of the current instance."), ThrowsNothing]
        Type GetType();

        // Properties
        // Don't automatically remap "DisplayString" to "ToString()" because of
        // specifics of Visual Basic porting, see https://github.com/dotnet/docs/issues/37586
        [CanBeNull]
        [DispId(0)]
        [ImplementedThrough(typeof(object), "ToString")]
        string DisplayString { [System.ComponentModel.Description("The display string for the current object.")] get; }

        #endregion

        #region Standard methods and properties on this level

        /// <summary>
        /// Returns object, so callers cast the copy to the concrete parameters type.
        /// </summary>
        [System.ComponentModel.Description("Creates a new object that is a copy of the current instance.")]
        [NotNull]
        object Clone();

        /// <summary>
        /// The property is non-null, so a combination without a standard name reads as an empty
        /// string rather than null.
        /// </summary>
        [NotNull]
        string StandardName
        {
            [System.ComponentModel.Description(
                "A symbolic name of the current parameter combination if it has a standard name. Empty otherwise."
            )]
            [ThrowsNothing]
            [NotNull]
            get;
            // The setter accepts null but is annotated to throw ArgumentException.
            [param: CanBeNull]
            [Throws(typeof(ArgumentException))]
            set;
        }

        #endregion
    }
    #endregion
}
