using System;
using JetBrains.Annotations;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Diagnostics.Contracts;
using System.Runtime.InteropServices;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Security;
using BriviNex.BaseLib.Testing;

namespace BriviNex.BaseLib.IdentityModel.User
{
    /// <summary>Contract for <see cref="KerberosTokenInfo"/></summary>
    [CLSCompliant(false)]
    [ComVisible(true)]
    [Description("A Kerberos (issued) token info.")]
    [Guid("640E8379-8450-464B-9A92-4FA29CBDEB9A")]
    [InterfaceKind(ComInterfaceKind.Object)]
    [InterfaceType(ComInterfaceType.InterfaceIsDual)]
    [MembersFrom(typeof(_Parameters))]
    [ContractClass(typeof(_KerberosTokenInfoContract))]
    [SuppressMessage("Microsoft.Naming", "CA1707:IdentifiersShouldNotContainUnderscores")]
    [SuppressMessage("Microsoft.Naming", "CA1711:IdentifiersShouldNotHaveIncorrectSuffix")]
    [SuppressMessage("Microsoft.Naming", "CA1715:IdentifiersShouldHaveCorrectPrefix", MessageId = "I")]
    public interface _KerberosTokenInfo
    {
        /// <summary>Gets the <see cref="T:System.Type"/> of the current instance.</summary>
        /// <returns>
        /// The exact runtime type of the current instance.
        /// </returns>
        [CanBeNull, SuppressMessage("Microsoft.Naming", "CA1716:IdentifiersShouldNotMatchKeywords", MessageId = "GetType"), SuppressMessage("Microsoft.Design", "CA1024:UsePropertiesWhereAppropriate"), Description("Gets the Type of the current instance.")]
        Type GetType();

        /// <summary><em>Property</em> representing the display string for the current object.</summary>
        /// <seealso cref="P:BriviNex.BaseLib.IdentityModel.User.KerberosTokenInfo.DisplayString"/>
        [DispId(0)]
        [CanBeNull]
        string DisplayString { [Description("The display string for the current object.")] get; }

        /// <summary><em>Property</em> representing a symbolic name of the current parameter combination if it has a standard name. Empty otherwise.</summary>
        /// <seealso cref="P:BriviNex.BaseLib.IdentityModel.User.KerberosTokenInfo.StandardName"/>
        [NotNull]
        string StandardName { [Description("A symbolic name of the current parameter combination if it has a standard name. Empty otherwise.")] get; [CanBeNull] set; }

        /// <summary><em>Property</em> representing the display string for the current object.</summary>
        /// <seealso cref="P:BriviNex.BaseLib.IdentityModel.User.KerberosTokenInfo.TokenProfile"/>
        [InvalidValue(null, typeof(ArgumentNullException))]
        [NotNull]
        string TokenProfile { [Description("The display string for the current object.")] get; }

        /// <summary><em>Property</em> representing determines whether Kerberos token is (sufficiently) configured.</summary>
        /// <seealso cref="P:BriviNex.BaseLib.IdentityModel.User.KerberosTokenInfo.IsConfigured"/>
        bool IsConfigured { [Description("Determines whether Kerberos token is (sufficiently) configured.")] get; }

        /// <summary><em>Property</em> representing determines whether this Kerberos token is a null token.</summary>
        /// <seealso cref="P:BriviNex.BaseLib.IdentityModel.User.KerberosTokenInfo.IsNull"/>
        bool IsNull { [Description("Determines whether this Kerberos token is a null token.")] get; }

        /// <summary><em>Property</em> representing security settings representing the identity of the token.</summary>
        /// <seealso cref="P:BriviNex.BaseLib.IdentityModel.User.KerberosTokenInfo.NetworkSecurity"/>
        [InvalidValue(null, typeof(ArgumentNullException))]
        [NotNull]
        NetworkSecurity NetworkSecurity { [Description("Security settings representing the identity of the token.")] get; set; }
    }
}
