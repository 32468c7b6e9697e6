using System;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.InteropServices;

using JetBrains.Annotations;

using BriviNex.BaseLib.Testing;

namespace BriviNex.BaseLib.IdentityModel.User.ComTypes
{
    /// <summary>
    /// A token info represented by an X.509 certificate.
    /// </summary>
    /// <seealso cref="User._X509CertificateTokenInfo"/>
    [CLSCompliant(false)]
    [ComVisible(true)]
    [System.Diagnostics.Contracts.ContractClass(typeof(_X509CertificateTokenInfoContract))]
    [Description("A token info represented by an X.509 certificate.")]
    [Guid("ECC7A2FB-7AF9-4736-ABB1-84D6E7DAD05A")]
    [BriviNex.BaseLib.Annotations.InterfaceKind(BriviNex.BaseLib.Annotations.ComInterfaceKind.Object)]
    [InterfaceType(ComInterfaceType.InterfaceIsDual)]
    [BriviNex.BaseLib.Annotations.MembersFrom(typeof(BriviNex.BaseLib.ComTypes._Parameters))]
    [SuppressMessage("Microsoft.Naming", "CA1707:IdentifiersShouldNotContainUnderscores")]
    [SuppressMessage("Microsoft.Naming", "CA1711:IdentifiersShouldNotHaveIncorrectSuffix")]
    [SuppressMessage("Microsoft.Naming", "CA1715:IdentifiersShouldHaveCorrectPrefix", MessageId = "I")]
    public interface _X509CertificateTokenInfo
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
            // An empty string, never null, stands for "no standard name". The getter side must
            // keep the NotNull promise of the property.
            [Description("A symbolic name of the current parameter combination if it has a standard name. Empty otherwise.")]
            get;
            // Null is accepted on assignment, yet later reads must still return a non-null string,
            // per the NotNull mark on the property.
            [CanBeNull]
            set;
        }

        /// <summary>
        /// Gets a token info profile represented by a string.
        /// </summary>
        [NotNull]
        [InvalidValue((string)null, typeof(ArgumentNullException))]
        string TokenProfile { [Description("The display string for the current object.")] get; }

        /// <summary>
        /// Gets or sets the name of an X.509 certificate file.
        /// </summary>
        /// <value>
        /// The name of the file.
        /// </value>
        [NotNull]
        string FileName
        {
            // Reads never return null. An unset file name therefore shows up as a non-null value,
            // and whether the token can be used is reported by IsConfigured, not by a null here.
            [Description("The name of a certificate file.")]
            get;
            // Null may be assigned to clear the file name. The getter must still honour the
            // NotNull mark on the property afterwards.
            [CanBeNull]
            set;
        }

        /// <summary>
        /// Determines whether the token info is (sufficiently) configured.
        /// </summary>
        bool IsConfigured { [Description("Determines whether the token info is (sufficiently) configured.")] get; }

        /// <summary>
        /// Determines whether the token info is a null token info.
        /// </summary>
        bool IsNull { [Description("Determines whether the token info is a null token info.")] get; }

        /// <summary>
        /// Gets or sets the password.
        /// </summary>
        [NotNull]
        string Password
        {
            // The certificate password can be read back through this interface, and the getter
            // never returns null even when no password was given.
            [Description("Gets or sets the password.")]
            get;
            // Null is accepted on assignment, but the value read back must be a non-null string,
            // matching the NotNull mark on the property.
            [CanBeNull]
            set;
        }
    }
}
