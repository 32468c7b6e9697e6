using System;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.InteropServices;

using JetBrains.Annotations;

using BriviNex.BaseLib.Testing;

namespace BriviNex.BaseLib.IdentityModel.User.ComTypes
{
    /// <summary>
    /// Specifies user's identity, using one or more token infos, such as anonymous, user name, Kerberos, or X.509 certificate.
    /// </summary>
    /// <seealso cref="User._UserIdentity"/>
    [CLSCompliant(false)]
    [ComVisible(true)]
    [System.Diagnostics.Contracts.ContractClass(typeof(_UserIdentityContract))]
    [Description("Specifies user's identity, using one or more token infos, such as anonymous, user name, Kerberos, or X.509 certificate.")]
    [Guid("540EFA45-46A8-4731-BB08-77012A0BE794")]
    [BriviNex.BaseLib.Annotations.InterfaceKind(BriviNex.BaseLib.Annotations.ComInterfaceKind.Object)]
    [InterfaceType(ComInterfaceType.InterfaceIsDual)]
    [BriviNex.BaseLib.Annotations.MembersFrom(typeof(BriviNex.BaseLib.ComTypes._Parameters))]
    [SuppressMessage("Microsoft.Naming", "CA1707:IdentifiersShouldNotContainUnderscores")]
    [SuppressMessage("Microsoft.Naming", "CA1711:IdentifiersShouldNotHaveIncorrectSuffix")]
    [SuppressMessage("Microsoft.Naming", "CA1715:IdentifiersShouldHaveCorrectPrefix", MessageId = "I")]
    [SuppressMessage("BriviNex.VSI", "CX5202:DescriptionTextMeetsStandard", MessageId = "CheckSpelling_infos")]
    public interface _UserIdentity
    {
        /// <summary>
        /// Gets the Type of the current instance.
        /// </summary>
        [CanBeNull]
        [SuppressMessage("Microsoft.Design", "CA1024:UsePropertiesWhereAppropriate")]
        [SuppressMessage("Microsoft.Naming", "CA1716:IdentifiersShouldNotMatchKeywords", MessageId = "GetType")]
        [Description("Gets the Type of the current instance.")]
        Type GetType();

        /// <summary>
        /// Gets the display string for the current object.
        /// </summary>
        [DispId(0)]
        [CanBeNull]
        string DisplayString { [Description("The display string for the current object.")] get; }

        /// <summary>
        /// Creates a new object that is a copy of the current instance.
        /// </summary>
        /// <returns>
        /// A new object that is a copy of this instance.
        /// </returns>
        [NotNull]
        [Description("Creates a new object that is a copy of the current instance.")]
        object Clone();

        /// <summary>
        /// Gets or sets a symbolic name of the current parameter combination.
        /// </summary>
        [NotNull]
        string StandardName
        {
            // The getter returns empty, never null, when the identity has no standard name. This
            // matches the NotNull mark on the property, so consumers may compare it to a name
            // directly.
            [Description("A symbolic name of the current parameter combination if it has a standard name. Empty otherwise.")]
            get;
            // Null is an accepted input here, unlike the four token info properties below, which
            // reject null with ArgumentNullException. After a null is set, reads must still yield
            // a non-null string, so the two sides of this property carry different nullability
            // rules.
            [CanBeNull]
            set;
        }

        /// <summary>
        /// Gets or sets an anonymous token info.
        /// </summary>
        [NotNull]
        [InvalidValue((string)null, typeof(ArgumentNullException))]
        AnonymousTokenInfo AnonymousTokenInfo { [Description("An anonymous token info.")] get; set; }

        /// <summary>
        /// Gets or sets a Kerberos token info.
        /// </summary>
        [NotNull]
        [InvalidValue((string)null, typeof(ArgumentNullException))]
        KerberosTokenInfo KerberosTokenInfo { [Description("A Kerberos (issued) token info.")] get; set; }

        /// <summary>
        /// Gets or sets a user name token info.
        /// </summary>
        [NotNull]
        [InvalidValue((string)null, typeof(ArgumentNullException))]
        UserNameTokenInfo UserNameTokenInfo { [Description("A user name token info (with optional password).")] get; set; }

        /// <summary>
        /// Gets or sets an X.509 certificate token info.
        /// </summary>
        [NotNull]
        [InvalidValue((string)null, typeof(ArgumentNullException))]
        X509CertificateTokenInfo X509CertificateTokenInfo { [Description("A token info represented by an X.509 certificate.")] get; set; }
    }
}
