/*
 * Declares the vtable-only COM interface for datagram transport settings of writer groups,
 * inheriting members from _UAWriterGroupTransportParameters. Besides StandardName, it holds the
 * non-null network address of the communication middleware and two repeat settings. These are how
 * many times each network message is repeated, and the delay between repeats in milliseconds.
 */
using System;
using System.Runtime.InteropServices;

using JetBrains.Annotations;

using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Networking.ComTypes;

namespace BriviNex.EasyOpc.UA.PubSub.Configuration.ComTypes
{
    #region Interface _UADatagramWriterGroupTransportParameters

    /// <summary>
    /// Represents the datagram specific transport mapping parameters for writer groups.
    /// </summary>
    [CLSCompliant(false)]
    [ComVisible(true)]
    [System.ComponentModel.Description("Represents the datagram specific transport mapping parameters for writer groups.")]
    [Guid("26724D20-A513-4066-83BA-6E498C83DBDD")]
    [InterfaceKind(ComInterfaceKind.Object)]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    [MembersFrom(typeof(_UAWriterGroupTransportParameters))]
    public interface _UADatagramWriterGroupTransportParameters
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
        /// Returns object, so callers cast the copy back.
        /// </summary>
        [System.ComponentModel.Description("Creates a new object that is a copy of the current instance.")]
        [NotNull]
        object Clone();

        /// <summary>
        /// Non-null; an empty string means no standard name applies.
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
            // Accepts null but is annotated to throw ArgumentException.
            [param: CanBeNull]
            [Throws(typeof(ArgumentException))]
            set;
        }

        /// <summary>
        /// NotNull with no CanBeNull on the setter, so an address object is expected at all times.
        /// </summary>
        [NotNull]
        _NetworkAddress Address { [System.ComponentModel.Description("Contains the network address information for the communication middleware.")] get; set; }

        /// <summary>
        /// The byte type alone limits the count to 0 through 255, which is why no ValueLimits
        /// annotation appears here.
        /// </summary>
        byte MessageRepeatCount { [System.ComponentModel.Description("Defines how many times every network message is repeated.")] get; set; }

        /// <summary>
        /// Milliseconds, from 0.0 upward per ValueLimits; a value such as -1.5 falls outside.
        /// </summary>
        [ValueLimits(0.0, double.MaxValue)]
        double MessageRepeatDelay
        {
            [System.ComponentModel.Description("Defines the time between network message repeats, in milliseconds.")]
            get;
            // Annotated to throw ArgumentOutOfRangeException for values below 0.0.
            [Throws(typeof(ArgumentOutOfRangeException))]
            set;
        }

        #endregion
    }
    #endregion
}
