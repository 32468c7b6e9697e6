using System;
using System.ComponentModel;
using System.Runtime.InteropServices;
using JetBrains.Annotations;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.ComTypes;
using BriviNex.BaseLib.Net;
using BriviNex.BaseLib.Security.Internal;
using BriviNex.BaseLib.Testing;

namespace BriviNex.BaseLib.Security.ComTypes
{
    /// <summary>
    /// Contains parameters that define the behavior related to certificate security.
    /// </summary>
    [ComVisible(true)]
    [Description("Contains parameters that define the behavior related to certificate security.")]
    [Guid("1D8A04B8-CE67-40EA-AE04-DCA56F2821DF")]
    [InterfaceKind(ComInterfaceKind.Object)]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    [MembersFrom(typeof(_Parameters))]
    public interface _CertificateSecurityParameters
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
        /// Specifies whether a handler in the code will be allowed to influence the certificate security behavior.
        /// </summary>
        bool AllowHandler {[Description("Specifies whether a handler in the code will be allowed to influence the certificate security behavior.")] get; set;}

        /// <summary>
        /// Specifies whether a user interaction will be allowed to influence the certificate security behavior.
        /// </summary>
        bool AllowInteraction {[Description("Specifies whether a user interaction will be allowed to influence the certificate security behavior.")] get; set;}

        /// <summary>
        /// Specifies whether a static definition will be allowed to influence the certificate security behavior.
        /// </summary>
        bool AllowStatic {[Description("Specifies whether a static definition will be allowed to influence the certificate security behavior.")] get; set;}

        /// <summary>
        /// Contains parameters for the certificate security interaction.
        /// </summary>
        [NotNull]
        Internal.InteractionCertificateSecurityParameters InteractionCertificateSecurityParameters {[Description("Contains parameters for the certificate security interaction.")] get; set;}

        /// <summary>
        /// Contains parameters that define the certificate security statically.
        /// </summary>
        [NotNull]
        StaticCertificateSecurityParameters StaticCertificateSecurityParameters {[Description("Contains parameters that define the certificate security statically.")] get; set;}
    }
}
