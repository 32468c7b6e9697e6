/*
 * Declares the vtable-only COM interface for datagram transport settings of PubSub connections,
 * inheriting members from _UAConnectionTransportParameters. Besides StandardName, it exposes the
 * discovery address in two forms: a non-null _NetworkAddress COM object and a nullable BaseLib
 * ResourceAddress. Both forms carry the same description, the address used for discovery probe and
 * announcement messages.
 */
using System;
using System.Runtime.InteropServices;

using JetBrains.Annotations;

using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Networking.ComTypes;

namespace BriviNex.EasyOpc.UA.PubSub.Configuration.ComTypes
{
    #region Interface _UADatagramConnectionTransportParameters

    /// <summary>
    /// Represents the configuration parameters for the datagram transport protocol specific settings of PubSub connections.
    /// </summary>
    [CLSCompliant(false)]
    [ComVisible(true)]
    [System.ComponentModel.Description("Represents the configuration parameters for the datagram transport protocol specific settings of PubSub connections.")]
    [Guid("1119B094-5007-45B6-95E2-FB4AAE0B058D")]
    [InterfaceKind(ComInterfaceKind.Object)]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    [MembersFrom(typeof(_UAConnectionTransportParameters))]
    public interface _UADatagramConnectionTransportParameters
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
        /// Non-null; an empty string stands for no standard name.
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
            // Accepts null, yet is annotated to throw ArgumentException.
            [param: CanBeNull]
            [Throws(typeof(ArgumentException))]
            set;
        }

        /// <summary>
        /// The COM-typed form of the discovery address, annotated never null.
        /// </summary>
        [NotNull]
        _NetworkAddress DiscoveryNetworkAddress
        {
            [System.ComponentModel.Description(
                "Contains the network address information used for the discovery probe and announcement messages."
            )]
            get;
            set;
        }

        /// <summary>
        /// The nullable form, typed as a BaseLib class rather than a COM interface, beside the
        /// non-null _NetworkAddress form above.
        /// </summary>
        [CanBeNull]
        BaseLib.Networking.ResourceAddress DiscoveryResourceAddress
        {
            [System.ComponentModel.Description(
                "Contains the network address information used for the discovery probe and announcement messages."
            )]
            get;
            set;
        }

        #endregion
    }
    #endregion
}
