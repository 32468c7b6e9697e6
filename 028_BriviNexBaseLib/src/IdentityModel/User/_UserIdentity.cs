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
    /// <summary>Contract for <see cref="UserIdentity"/></summary>
    [CLSCompliant(false)]
    [ComVisible(true)]
    [Description("Specifies user's identity, using one or more token infos, such as anonymous, user name, Kerberos, or X.509 certificate.")]
    [Guid("540EFA45-46A8-4731-BB08-77012A0BE794")]
    [InterfaceKind(ComInterfaceKind.Object)]
    [InterfaceType(ComInterfaceType.InterfaceIsDual)]
    [MembersFrom(typeof(_Parameters))]
    [ContractClass(typeof(_UserIdentityContract))]
    [SuppressMessage("BriviNex.VSI", "CX5202:DescriptionTextMeetsStandard", MessageId = "CheckSpelling_infos")]
    [SuppressMessage("Microsoft.Naming", "CA1707:IdentifiersShouldNotContainUnderscores")]
    [SuppressMessage("Microsoft.Naming", "CA1711:IdentifiersShouldNotHaveIncorrectSuffix")]
    [SuppressMessage("Microsoft.Naming", "CA1715:IdentifiersShouldHaveCorrectPrefix", MessageId = "I")]
    public interface _UserIdentity
    {
        /// <summary>Gets the <see cref="T:System.Type"/> of the current instance.</summary>
        /// <returns>
        /// The exact runtime type of the current instance.
        /// </returns>
        [CanBeNull, SuppressMessage("Microsoft.Naming", "CA1716:IdentifiersShouldNotMatchKeywords", MessageId = "GetType"), SuppressMessage("Microsoft.Design", "CA1024:UsePropertiesWhereAppropriate"), Description("Gets the Type of the current instance.")]
        Type GetType();

        /// <summary><em>Property</em> representing the display string for the current object.</summary>
        /// <seealso cref="P:BriviNex.BaseLib.IdentityModel.User.UserIdentity.DisplayString"/>
        [DispId(0)]
        [CanBeNull]
        string DisplayString { [Description("The display string for the current object.")] get; }

        /// <summary><em>Property</em> representing a symbolic name of the current parameter combination if it has a standard name. Empty otherwise.</summary>
        /// <seealso cref="P:BriviNex.BaseLib.IdentityModel.User.UserIdentity.StandardName"/>
        [NotNull]
        string StandardName { [Description("A symbolic name of the current parameter combination if it has a standard name. Empty otherwise.")] get; [CanBeNull] set; }

        /// <summary><em>Property</em> representing an anonymous token info.</summary>
        /// <seealso cref="P:BriviNex.BaseLib.IdentityModel.User.UserIdentity.AnonymousTokenInfo"/>
        [InvalidValue(null, typeof(ArgumentNullException))]
        [NotNull]
        AnonymousTokenInfo AnonymousTokenInfo { [Description("An anonymous token info.")] get; set; }

        /// <summary><em>Property</em> representing a Kerberos (issued) token info.</summary>
        /// <seealso cref="P:BriviNex.BaseLib.IdentityModel.User.UserIdentity.KerberosTokenInfo"/>
        [InvalidValue(null, typeof(ArgumentNullException))]
        [NotNull]
        KerberosTokenInfo KerberosTokenInfo { [Description("A Kerberos (issued) token info.")] get; set; }

        /// <summary><em>Property</em> representing a user name token info (with optional password).</summary>
        /// <seealso cref="P:BriviNex.BaseLib.IdentityModel.User.UserIdentity.UserNameTokenInfo"/>
        [InvalidValue(null, typeof(ArgumentNullException))]
        [NotNull]
        UserNameTokenInfo UserNameTokenInfo { [Description("A user name token info (with optional password).")] get; set; }

        /// <summary><em>Property</em> representing a token info represented by an X.509 certificate.</summary>
        /// <seealso cref="P:BriviNex.BaseLib.IdentityModel.User.UserIdentity.X509CertificateTokenInfo"/>
        [InvalidValue(null, typeof(ArgumentNullException))]
        [NotNull]
        X509CertificateTokenInfo X509CertificateTokenInfo { [Description("A token info represented by an X.509 certificate.")] get; set; }
    }
}
