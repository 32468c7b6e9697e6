using System;
using System.ComponentModel;
using System.Runtime.InteropServices;

using JetBrains.Annotations;

using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Collections.Specialized;

namespace BriviNex.EasyOpc.UA.Discovery.ComTypes
{
    /// <summary>
    /// A COM-visible interface corresponding to class <see cref="UAApplicationElement"/>.
    /// </summary>
    /// <exclude/>
    [ComVisible(true), Description("Contains OPC UA application registration information.")]
    [Guid("5D1D840D-60F0-481C-9DDD-1A9F2DF5CFDA")]
    [InterfaceKind(ComInterfaceKind.ClassInterface)]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    [CLSCompliant(false)]
    [MembersFrom(typeof(BaseLib.ComTypes._Info))]
    public interface _UAApplicationElement
    {
        /// <summary>
        /// Gets a <see cref="String" /> that represents this <see cref="Object" />.
        /// </summary>
        /// <exclude/>
        /// <returns>String representation of the object.</returns>
        [NotNull]
        [Description("Returns a string that represents the current object.")]
        string ToString();

        /// <summary>
        /// Determines whether the specified <see cref="Object" /> is equal to the current <see cref="Object" />.
        /// </summary>
        /// <param name="obj">The object to compare with the current object.</param>
        /// <returns>
        /// <c>true</c> if the specified <see cref="Object" /> is equal to the current
        /// <see cref="Object" />; otherwise, <c>false</c>.
        /// </returns>
        [Description("Determines whether the specified object is equal to the current object.")]
        bool Equals([CanBeNull] object obj);

        /// <summary>
        /// Returns a hash code for the current <see cref="Object" />.
        /// </summary>
        /// <returns>
        /// A hash code for the current <see cref="Object" />, suitable
        /// for use in hashing algorithms and data structures like a hash table.
        /// </returns>
        [Description("Returns a hash code for the current object.")]
        int GetHashCode();

        /// <summary>Gets the <see cref="Type" /> of the current instance.</summary>
        /// <returns>The exact runtime type of the current instance.</returns>
        [CanBeNull]
        [Description("Gets the Type of the current instance.")]
        [ThrowsNothing]
        new Type GetType();

        /// <summary>
        /// The display string for the current <see cref="Object" />.
        /// </summary>
        [DispId(0)]
        [ImplementedThrough(typeof(object), "ToString")]
        [CanBeNull]
        string DisplayString
        {
            // DispId 0 makes this the default COM member, implemented through ToString.
            [Description("The display string for the current object.")]
            get;
        }
        /// <summary>
        /// Creates a new object that is a copy of the current instance.
        /// </summary>
        /// <returns>
        /// A new object that is a copy of this instance.
        /// </returns>
        [Description("Creates a new object that is a copy of the current instance.")]
        [NotNull]
        object Clone();
        /// <summary>
        /// A descriptive name for the application (not necessarily unique).
        /// </summary>
        [NotNull]
        string ApplicationName
        {
            [Description("A descriptive name for the application (not necessarily unique).")]
            get;
            [param: CanBeNull]
            set;
        }
        /// <summary>
        /// The type of application.
        /// </summary>
        UAApplicationTypes ApplicationType
        {
            [Description("The type of application.")]
            get;
            // Setting an application type that the implementation does not accept throws
            // ArgumentException.
            [Throws(typeof(ArgumentException))]
            set;
        }
        /// <summary>
        /// A unique identifier for the application instance.
        /// </summary>
        [NotNull]
        string ApplicationUriString
        {
            [Description("A unique identifier for the application instance.")]
            get;
            [param: CanBeNull]
            set;
        }

        /// <summary>
        /// The URL that can be used to reach the application, using discovery.
        /// </summary>
        [NotNull]
        string DiscoveryUriString
        {
            [Description("The URL that can be used to reach the application, using discovery.")]
            get;
            // Null is accepted here, while the getter never returns null.
            [param: CanBeNull]
            set;
        }
        /// <summary>
        /// The URLs that can be used to reach the application, using discovery.
        /// </summary>
        [NotNull]
        [ItemNotNull]
        StringCollection DiscoveryUriStrings
        {
            [Description("The URLs that can be used to reach the application, using discovery.")]
            get;
            // Assigning a null collection throws ArgumentNullException.
            [Throws(typeof(ArgumentNullException))]
            set;
        }
        /// <summary>
        /// A unique identifier for the product.
        /// </summary>
        [NotNull]
        string ProductUriString
        {
            [Description("A unique identifier for the product.")]
            get;
            [param: CanBeNull]
            set;
        }
        /// <summary>
        /// The Server capabilities supported by the Server.
        /// </summary>
        [NotNull]
        [ItemNotNull]
        StringCollection ServerCapabilities
        {
            [Description("The Server capabilities supported by the Server.")]
            get;
            // Assigning a null collection throws ArgumentNullException.
            [Throws(typeof(ArgumentNullException))]
            set;
        }

        /// <summary>
        /// The set of Server capabilities supported by the Server.
        /// </summary>
        [CanBeNull]
        [ItemNotNull]
        StringSet ServerCapabilitySet
        {
            // Unlike ServerCapabilities this set may be null, and it has no setter.
            [Description("The set of Server capabilities supported by the Server.")]
            get;
        }

        /// <summary>
        /// Converts an application element returned by discovery to an endpoint descriptor.
        /// This exposes the method <see cref="O:BriviNex.EasyOpc.UA.Discovery.UAApplicationElement.ToUAEndpointDescriptor(BriviNex.EasyOpc.UA.UAApplicationIdentity)"/>.
        /// </summary>
        /// <returns>An endpoint descriptor matching the application element but with nulls for unknown values.</returns>
        [Description("Converts an application element returned by discovery to an endpoint descriptor.")]
        [NotNull]
        UAEndpointDescriptor ToUAEndpointDescriptor();
    }
}
