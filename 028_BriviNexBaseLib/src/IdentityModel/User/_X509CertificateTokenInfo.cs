using System;
using JetBrains.Annotations;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Diagnostics.Contracts;
using System.Runtime.InteropServices;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Testing;

namespace BriviNex.BaseLib.IdentityModel.User
{
    /// <summary>Contract for <see cref="X509CertificateTokenInfo"/></summary>
    [CLSCompliant(false)]
    [ComVisible(true)]
    [Description("A token info represented by an X.509 certificate.")]
    [Guid("ECC7A2FB-7AF9-4736-ABB1-84D6E7DAD05A")]
    [InterfaceKind(ComInterfaceKind.Object)]
    [InterfaceType(ComInterfaceType.InterfaceIsDual)]
    [MembersFrom(typeof(_Parameters))]
    [ContractClass(typeof(_X509CertificateTokenInfoContract))]
    [SuppressMessage("Microsoft.Naming", "CA1707:IdentifiersShouldNotContainUnderscores")]
    [SuppressMessage("Microsoft.Naming", "CA1711:IdentifiersShouldNotHaveIncorrectSuffix")]
    [SuppressMessage("Microsoft.Naming", "CA1715:IdentifiersShouldHaveCorrectPrefix", MessageId = "I")]
    public interface _X509CertificateTokenInfo
    {
        /// <summary>Gets the <see cref="T:System.Type"/> of the current instance.</summary>
        /// <returns>
        /// The exact runtime type of the current instance.
        /// </returns>
        [CanBeNull, SuppressMessage("Microsoft.Naming", "CA1716:IdentifiersShouldNotMatchKeywords", MessageId = "GetType"), SuppressMessage("Microsoft.Design", "CA1024:UsePropertiesWhereAppropriate"), Description("Gets the Type of the current instance.")]
        Type GetType();

        /// <summary><em>Property</em> representing the display string for the current object.</summary>
        /// <seealso cref="P:BriviNex.BaseLib.IdentityModel.User.X509CertificateTokenInfo.DisplayString"/>
        [DispId(0)]
        [CanBeNull]
        string DisplayString { [Description("The display string for the current object.")] get; }

        /// <summary><em>Property</em> representing a symbolic name of the current parameter combination if it has a standard name. Empty otherwise.</summary>
        /// <seealso cref="P:BriviNex.BaseLib.IdentityModel.User.X509CertificateTokenInfo.StandardName"/>
        [NotNull]
        string StandardName { [Description("A symbolic name of the current parameter combination if it has a standard name. Empty otherwise.")] get; [CanBeNull] set; }

        /// <summary><em>Property</em> representing the display string for the current object.</summary>
        /// <seealso cref="P:BriviNex.BaseLib.IdentityModel.User.X509CertificateTokenInfo.TokenProfile"/>
        [InvalidValue(null, typeof(ArgumentNullException))]
        [NotNull]
        string TokenProfile { [Description("The display string for the current object.")] get; }

        /// <summary><em>Property</em> representing the name of a certificate file.</summary>
        /// <seealso cref="P:BriviNex.BaseLib.IdentityModel.User.X509CertificateTokenInfo.FileName"/>
        [NotNull]
        string FileName { [Description("The name of a certificate file.")] get; [CanBeNull] set; }

        /// <summary><em>Property</em> representing determines whether the token info is (sufficiently) configured.</summary>
        /// <seealso cref="P:BriviNex.BaseLib.IdentityModel.User.X509CertificateTokenInfo.IsConfigured"/>
        bool IsConfigured { [Description("Determines whether the token info is (sufficiently) configured.")] get; }

        /// <summary><em>Property</em> representing determines whether the token info is a null token info.</summary>
        /// <seealso cref="P:BriviNex.BaseLib.IdentityModel.User.X509CertificateTokenInfo.IsNull"/>
        bool IsNull { [Description("Determines whether the token info is a null token info.")] get; }

        /// <summary><em>Property</em> representing gets or sets the password.</summary>
        /// <seealso cref="P:BriviNex.BaseLib.IdentityModel.User.X509CertificateTokenInfo.Password"/>
        [NotNull]
        string Password { [Description("Gets or sets the password.")] get; [CanBeNull] set; }
    }
}
