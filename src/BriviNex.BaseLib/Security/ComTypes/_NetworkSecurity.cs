using System;
using System.ComponentModel;
using System.Runtime.InteropServices;
using JetBrains.Annotations;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.ComTypes;
using BriviNex.BaseLib.Collections.ObjectModel;
using BriviNex.BaseLib.Net;
using BriviNex.BaseLib.Testing;

namespace BriviNex.BaseLib.Security.ComTypes
{
    /// <summary>
    /// Security settings based on a network credential information.
    /// </summary>
    [ComVisible(true)]
    [Description("Security settings based on a network credential information.")]
    [Guid("D970048B-393C-41B5-A5D0-A187F5B03D25")]
    [InterfaceKind(ComInterfaceKind.Object)]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    [MembersFrom(typeof(_Info))]
    public interface _NetworkSecurity
    {
        /// <summary>
        /// Returns a string that represents the current object.
        /// </summary>
        [NotNull, Description("Returns a string that represents the current object.")]
        string ToString();

        /// <summary>
        /// Determines whether the specified object is equal to the current object.
        /// </summary>
        [Description("Determines whether the specified object is equal to the current object.")]
        bool Equals([CanBeNull] object obj);

        /// <summary>
        /// Returns a hash code for the current object.
        /// </summary>
        [Description("Returns a hash code for the current object.")]
        int GetHashCode();

        /// <summary>
        /// Gets the Type of the current instance.
        /// </summary>
        /// <returns>
        /// The exact runtime type of the current instance.
        /// </returns>
        [CanBeNull, Description("Gets the Type of the current instance."), ThrowsNothing]
        Type GetType();

        /// <summary>
        /// The display string for the current object.
        /// </summary>
        [CanBeNull, DispId(0), ImplementedThrough(typeof(object), nameof(ToString))]
        string DisplayString {[Description("The display string for the current object.")] get;}

        /// <summary>
        /// Creates a new object that is a copy of the current instance.
        /// </summary>
        /// <returns>
        /// A new object that is a copy of this instance.
        /// </returns>
        [NotNull, Description("Creates a new object that is a copy of the current instance.")]
        object Clone();

        /// <summary>
        /// Determines whether a client identity specified by <see cref="NetworkCredential"/> will be used to impersonate the client.
        /// </summary>
        bool CustomNetworkCredential {[Description("Determines whether a client identity specified by NetworkCredential will be used to impersonate the client.")] get; set;}

        /// <summary>
        /// Determines whether the network security is (sufficiently) configured.
        /// </summary>
        bool IsConfigured {[Description("Determines whether the network security is (sufficiently) configured.")] get;}

        /// <summary>
        /// Determines whether this network security is a null security.
        /// </summary>
        bool IsNull {[Description("Determines whether this network security is a null security.")] get;}

        /// <summary>
        /// The identity of the security token.
        /// </summary>
        /// <exception cref="ArgumentNullException">
        /// Attempting to set the property to <b>null</b>.
        /// </exception>
        [InvalidValue((string)null, typeof(ArgumentNullException))]
        [NotNull]
        NetworkCredential2 NetworkCredential {[Description("The identity of the security token.")] get; set;}

        /// <summary>
        /// Deconfigures the network security.
        /// </summary>
        [Description("Deconfigures the network security.")]
        void Deconfigure();
    }
}
