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
    /// <summary>Contract for <see cref="UserNameTokenInfo"/></summary>
    [CLSCompliant(false)]
    [ComVisible(true)]
    [Description("A user name token info (with optional password).")]
    [Guid("1EF84C5C-9F88-4A8D-A1C4-8FEED34A6A78")]
    [InterfaceKind(ComInterfaceKind.Object)]
    [InterfaceType(ComInterfaceType.InterfaceIsDual)]
    [MembersFrom(typeof(_Parameters))]
    [ContractClass(typeof(_UserNameTokenInfoContract))]
    [SuppressMessage("Microsoft.Naming", "CA1707:IdentifiersShouldNotContainUnderscores")]
    [SuppressMessage("Microsoft.Naming", "CA1711:IdentifiersShouldNotHaveIncorrectSuffix")]
    [SuppressMessage("Microsoft.Naming", "CA1715:IdentifiersShouldHaveCorrectPrefix", MessageId = "I")]
    public interface _UserNameTokenInfo
    {
        /// <summary>Gets the <see cref="T:System.Type"/> of the current instance.</summary>
        /// <returns>
        /// The exact runtime type of the current instance.
        /// </returns>
        [CanBeNull, SuppressMessage("Microsoft.Naming", "CA1716:IdentifiersShouldNotMatchKeywords", MessageId = "GetType"), SuppressMessage("Microsoft.Design", "CA1024:UsePropertiesWhereAppropriate"), Description("Gets the Type of the current instance.")]
        Type GetType();

        /// <summary><em>Property</em> representing the display string for the current object.</summary>
        /// <seealso cref="P:BriviNex.BaseLib.IdentityModel.User.UserNameTokenInfo.DisplayString"/>
        [DispId(0)]
        [CanBeNull]
        string DisplayString { [Description("The display string for the current object.")] get; }

        /// <summary><em>Property</em> representing a symbolic name of the current parameter combination if it has a standard name. Empty otherwise.</summary>
        /// <seealso cref="P:BriviNex.BaseLib.IdentityModel.User.UserNameTokenInfo.StandardName"/>
        [NotNull]
        string StandardName { [Description("A symbolic name of the current parameter combination if it has a standard name. Empty otherwise.")] get; [CanBeNull] set; }

        /// <summary><em>Property</em> representing the display string for the current object.</summary>
        /// <seealso cref="P:BriviNex.BaseLib.IdentityModel.User.UserNameTokenInfo.TokenProfile"/>
        [InvalidValue(null, typeof(ArgumentNullException))]
        [NotNull]
        string TokenProfile { [Description("The display string for the current object.")] get; }

        /// <summary><em>Property</em> representing determines whether the user token is (sufficiently) configured.</summary>
        /// <seealso cref="P:BriviNex.BaseLib.IdentityModel.User.UserNameTokenInfo.IsConfigured"/>
        bool IsConfigured { [Description("Determines whether the user token is (sufficiently) configured.")] get; }

        /// <summary><em>Property</em> representing determines whether this user name token is a null token.</summary>
        /// <seealso cref="P:BriviNex.BaseLib.IdentityModel.User.UserNameTokenInfo.IsNull"/>
        bool IsNull { [Description("Determines whether this user name token is a null token.")] get; }

        /// <summary><em>Property</em> representing gets or sets the password.</summary>
        /// <seealso cref="P:BriviNex.BaseLib.IdentityModel.User.UserNameTokenInfo.Password"/>
        [NotNull]
        string Password { [Description("Gets or sets the password.")] get; [CanBeNull] set; }

        /// <summary><em>Property</em> representing gets or sets the user name.</summary>
        /// <seealso cref="P:BriviNex.BaseLib.IdentityModel.User.UserNameTokenInfo.UserName"/>
        [NotNull]
        string UserName { [Description("Gets or sets the user name.")] get; [CanBeNull] set; }
    }
}
