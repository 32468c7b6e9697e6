using System;
using System.ComponentModel;
using System.Runtime.InteropServices;
using JetBrains.Annotations;
using BriviNex.BaseLib.Annotations;

namespace BriviNex.EasyOpc.UA.PubSub.Configuration.ComTypes
{
    /// <summary>
    /// Represents transport specific PubSub connection parameters.
    /// </summary>
    [CLSCompliant(false)]
    [ComVisible(true)]
    [Description("An abstract base type for transport mapping specific PubSub connection parameters.")]
    [Guid("E650C346-85FB-49C5-8051-29FEF4A71682")]
    [InterfaceKind(ComInterfaceKind.InterfaceIsIUnknown)]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    [MembersFrom(typeof(BriviNex.BaseLib.ComTypes._Parameters))]
    public interface _UAConnectionTransportParameters
    {
        /// <summary>
        /// Returns a string that represents the current object.
        /// </summary>
        [NotNull]
        [Description("Returns a string that represents the current object.")]
        string ToString();

        /// <summary>
        /// Determines whether the specified object is equal to the current object.
        /// </summary>
        [Description("Determines whether the specified object is equal to the current object.")]
        bool Equals([CanBeNull]object obj);

        /// <summary>
        /// Returns a hash code for the current object.
        /// </summary>
        [Description("Returns a hash code for the current object.")]
        int GetHashCode();

        /// <summary>
        /// Gets the type of the current instance.
        /// </summary>
        [CanBeNull]
        [Description("Gets the Type of the current instance.")]
        [ThrowsNothing]
        Type GetType();

        /// <summary>
        /// Gets the display string for the current object.
        /// </summary>
        [CanBeNull]
        [DispId(0)]
        [ImplementedThrough(typeof(object), nameof(Object.ToString))]
        string DisplayString
        {
            // DispId 0 makes this the default member, and its text comes from Object.ToString.
            [Description("The display string for the current object.")]
            get;
        }

        /// <summary>
        /// Creates a new object that is a copy of the current instance.
        /// </summary>
        [Description("Creates a new object that is a copy of the current instance.")]
        [NotNull]
        object Clone();

        /// <summary>
        /// Gets the transport profile URI (should be <c>http://opcfoundation.org/UA-Profile/Transport/pubsub-direct</c>.)
        /// </summary>
        [NotNull]
        string StandardName
        {
            // The getter returns an empty string, never null, when the parameters have no standard
            // name, and it is declared not to throw.
            [Description("A symbolic name of the current parameter combination if it has a standard name. Empty otherwise."), ThrowsNothing]
            get;
            // Null is accepted here, but a name that is not recognized raises ArgumentException.
            [param: CanBeNull]
            [Throws(typeof(ArgumentException))]
            set;
        }
    }
}
