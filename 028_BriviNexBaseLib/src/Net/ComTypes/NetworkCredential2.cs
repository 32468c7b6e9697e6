using System;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Net;
using System.Runtime.InteropServices;

using JetBrains.Annotations;

using BriviNex.BaseLib.Annotations;

namespace BriviNex.BaseLib.Net.ComTypes
{
    #region Interface _NetworkCredential2

    /// <summary>
    /// COM-visible interface for <see cref="NetworkCredential2"/>.
    /// </summary>
    /// <remarks>
    /// Use this interface as a [default] interface for VisualBASIC-classic or scripting-language clients to avoid
    /// 'DISP_E_BADINDEX' or 'Type mismatch' errors.
    /// </remarks>
#if VISUALBASIC6
    [ComVisible(false)]
#else
    [ComVisible(true)]
    [Guid("3960DBAD-819D-428E-8918-76D0939CE09E")]
    [InterfaceKind(ComInterfaceKind.Object)]
#endif // VISUALBASIC6
    [Description(@"Provides credentials for password-based authentication schemes such as basic, digest, NTLM and Kerberos.")]
    [SuppressMessage("Microsoft.Naming", "CA1707:IdentifiersShouldNotContainUnderscores")]
    [SuppressMessage("Microsoft.Naming", "CA1711:IdentifiersShouldNotHaveIncorrectSuffix")]
    [SuppressMessage("Microsoft.Naming", "CA1715:IdentifiersShouldHaveCorrectPrefix", MessageId = "I")]
    public interface _NetworkCredential2
    {
        #region Object Members

        /// <summary>
        /// Returns a string that represents the current object.
        /// </summary>
        /// <returns>
        /// A string that represents the current object.
        /// </returns>
        [CanBeNull]
        [Description(@"Returns a string that represents the current object.")]
        string ToString();

        /// <summary>
        /// Determines whether the specified object is equal to the current object.
        /// </summary>
        /// <param name="obj">The object to compare with the current object.</param>
        /// <returns>
        /// <c>true</c> if the specified object is equal to the current object; otherwise, <c>false</c>.
        /// </returns>
        [Description(@"Determines whether the specified object is equal to the current object.")]
        [SuppressMessage("Microsoft.Naming", "CA1720:IdentifiersShouldNotContainTypeNames", MessageId = "obj")]
        bool Equals([CanBeNull] object obj);

        /// <summary>
        /// Returns a hash code for the current object.
        /// </summary>
        /// <returns>
        /// A hash code for the current object.
        /// </returns>
        [Description(@"Returns a hash code for the current object.")]
        int GetHashCode();

        /// <summary>
        /// Gets the Type of the current instance.
        /// </summary>
        /// <returns>
        /// The exact runtime type of the current instance.
        /// </returns>
        [CanBeNull]
        [Description(@"Gets the Type of the current instance.")]
        [SuppressMessage("Microsoft.Design", "CA1024:UsePropertiesWhereAppropriate")]
        [SuppressMessage("Microsoft.Naming", "CA1716:IdentifiersShouldNotMatchKeywords", MessageId = "GetType")]
        Type GetType();

        /// <summary>
        /// The display string for the current object.
        /// </summary>
        [DispId(0)]
        [CanBeNull]
        string DisplayString { [Description(@"The display string for the current object.")] get; }

        #endregion

        #region Public Properties

        /// <summary>
        /// The user name associated with this credential.
        /// </summary>
        /// <returns>
        /// A <see cref="string"/> containing the user name associated with the credentials.
        /// </returns>
        [CanBeNull]
        string UserName { [Description(@"The user name associated with this credential.")] get; set; }

        /// <summary>
        /// The password for the user name.
        /// </summary>
        /// <returns>
        /// A <see cref="string"/> containing the password for the <see cref="UserName"/>.
        /// </returns>
        [CanBeNull]
        string Password { [Description(@"The password for the user name.")] get; set; }

        /// <summary>
        /// The machine name that verifies the credentials. Usually this is the host machine.
        /// </summary>
        /// <returns>
        /// A <see cref="string"/> containing the host and domain name to which these credentials apply.
        /// </returns>
        [CanBeNull]
        string Domain { [Description(@"The machine name that verifies the credentials. Usually this is the host machine.")] get; set; }

        #endregion

        #region Public Methods

        /// <summary>
        /// Returns a NetworkCredential object that is associated with the specified URI, and authentication type.
        /// </summary>
        /// <param name="uriString">
        /// The server IP address, or name, that the client is providing authentication for.
        /// </param>
        /// <param name="authType">
        /// The authentication scheme such as BASIC, DIGEST, and NTLM used by the server to
        /// authenticate the client. See System.Net.AuthenticationSchemes
        /// </param>
        /// <returns>
        /// The <see cref="NetworkCredential"/> object instance that is associated with a
        /// uniform resource identifier contained in String, and the authentication type, or null
        /// if there is no matching credential in the System.Net.CredentialCache instance.
        /// </returns>
        [Description(@"Returns a NetworkCredential object that is associated with the specified URI, and authentication type.")]
        [CanBeNull]
        [SuppressMessage("Microsoft.Naming", "CA1720:IdentifiersShouldNotContainTypeNames", MessageId = "string")]
        [SuppressMessage("Microsoft.Design", "CA1054:UriParametersShouldNotBeStrings", MessageId = "0#")]
        [SuppressMessage("Microsoft.Naming", "CA1704:IdentifiersShouldBeSpelledCorrectly", MessageId = "auth")]
        [SuppressMessage("BriviNex.VSI", "CX5202:DescriptionTextMeetsStandard", MessageId = "CheckSpelling_NetworkCredential")]
        NetworkCredential2 GetCredential([CanBeNull] string uriString, [CanBeNull] string authType);

        /// <summary>
        /// Returns the credential for the specified host, port, and authentication protocol.
        /// </summary>
        /// <param name="host">
        /// The host computer that is authenticating the client. Can be a hostname (including fully qualified names), 
        /// IP address, or a null string.
        /// </param>
        /// <param name="port">
        /// The port to which the client is connecting.
        /// </param>
        /// <param name="authenticationType">
        /// The authentication type. Should be one of these: Basic, Digest, NTLM, or the empty string.
        /// If the authentication type is omitted or &quot;all&quot; is specified, then all authentication schemes are allowed for this
        /// credential.
        /// </param>
        /// <returns>
        /// The credential for the current host and port and authentication type that corresponds to
        /// the <see cref="NetworkCredential2"/> class.
        /// </returns>
        [Description(@"Returns the credential for the specified host, port, and authentication protocol.")]
        [CanBeNull]
        NetworkCredential2 GetCredentialByHost([CanBeNull] string host, int port, [CanBeNull] string authenticationType);

        #endregion
    }
    #endregion
}
