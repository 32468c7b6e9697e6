using System;
using System.ComponentModel;
using System.Runtime.InteropServices;
using JetBrains.Annotations;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.ComTypes;

namespace BriviNex.BaseLib.Security.ComTypes
{
    /// <summary>
    /// Contains parameters for the certificate security interaction.
    /// </summary>
    [CLSCompliant(false)]
    [ComVisible(true)]
    [Description("Contains parameters for the certificate security interaction.")]
    [Guid("57F7D8F6-0096-462D-9AF9-1600C89A96B7")]
    [InterfaceKind(ComInterfaceKind.Object)]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    [MembersFrom(typeof(_Parameters))]
    public interface _InteractionCertificateSecurityParameters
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
        /// A symbolic name of the current parameter combination if it has a standard name. Empty otherwise.
        /// </summary>
        /// <exception cref="ArgumentException">
        /// Attempting to set the property to a name that is not a standard name.
        /// </exception>
        [NotNull]
        string StandardName {[Description("A symbolic name of the current parameter combination if it has a standard name. Empty otherwise."), ThrowsNothing] get; [CanBeNull, Throws(typeof(ArgumentException))] set;}

        /// <summary>
        /// Maximum time to wait for the user to supply local certificates. In milliseconds.
        /// </summary>
        int GetLocalCertificatesTimeout { [Description("Maximum time to wait for the user to supply local certificates. In milliseconds.")] get; set; }

        /// <summary>
        /// Maximum time to wait for the user to accept or reject the remote certificate. In milliseconds.
        /// </summary>
        int ValidateRemoteCertificateTimeout { [Description("Maximum time to wait for the user to accept or reject the remote certificate. In milliseconds.")] get; set; }
    }
}
