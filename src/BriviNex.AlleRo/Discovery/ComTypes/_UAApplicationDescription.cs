using System;
using System.ComponentModel;
using System.Runtime.InteropServices;

using JetBrains.Annotations;

using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Collections.Specialized;

namespace BriviNex.EasyOpc.UA.Discovery.ComTypes
{
    /// <summary>
    /// A COM-visible interface corresponding to class <see cref="UAApplicationDescription"/>.
    /// </summary>
    /// <exclude/>
    [ComVisible(true), Description("Contains OPC UA application description.")]
    [Guid("682D26C9-D9B2-4E2E-8089-DE1F3B57D93C")]
    [InterfaceKind(ComInterfaceKind.ClassInterface)]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    [CLSCompliant(false)]
    [MembersFrom(typeof(BaseLib.ComTypes._Info))]
    public interface _UAApplicationDescription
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
            // Null is accepted on set while the getter is declared never null.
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
            set;
        }
        /// <summary>
        /// Application URI string. A unique identifier for the application instance.
        /// </summary>
        [NotNull]
        string ApplicationUriString
        {
            [Description("Application URI string. A unique identifier for the application instance.")]
            get;
            [param: CanBeNull]
            set;
        }
        /// <summary>
        /// A URI string that identifies the discovery profile supported by the URLs provided.
        /// </summary>
        [NotNull]
        string DiscoveryProfileUriString
        {
            [Description("A URI string that identifies the discovery profile supported by the URLs provided.")]
            get;
            [param: CanBeNull]
            set;
        }
        /// <summary>
        /// The URL strings that can be used to reach the application, using discovery.
        /// </summary>
        [NotNull]
        [ItemNotNull]
        StringCollection DiscoveryUriStrings
        {
            [Description("The URL strings that can be used to reach the application, using discovery.")]
            get;
            // The setter carries no null-check annotation, unlike the same property on the
            // application element.
            set;
        }
        /// <summary>
        /// The URI string of the Gateway Server.
        /// </summary>
        [NotNull]
        string GatewayServerUriString
        {
            [Description("The URI string of the Gateway Server.")]
            get;
            [param: CanBeNull]
            set;
        }
        /// <summary>
        /// Product URI string. A unique identifier for the product.
        /// </summary>
        [NotNull]
        string ProductUriString
        {
            [Description("Product URI string. A unique identifier for the product.")]
            get;
            [param: CanBeNull]
            set;
        }
    }
}
