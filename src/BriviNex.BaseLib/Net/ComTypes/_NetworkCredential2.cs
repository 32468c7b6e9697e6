using System;
using System.ComponentModel;
using System.Runtime.InteropServices;
using JetBrains.Annotations;
using BriviNex.BaseLib.Annotations;

namespace BriviNex.BaseLib.Net.ComTypes;

#nullable disable

/// <summary>
/// System.Net.NetworkCredential -- COM Interface _NetworkCredential2
/// </summary>

#region COM GUIDs
[Guid("3960DBAD-819D-428E-8918-76D0939CE09E")]
#endregion
[ComVisible(true)]
[Description("Provides credentials for password-based authentication schemes such as basic, digest, NTLM and Kerberos.")]
[InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
[InterfaceKind(ComInterfaceKind.Object)]
public interface _NetworkCredential2
{
    #region Information About the Instance of the Object
    /// <summary>
    /// Returns a string that represents the current object.
    /// </summary>
    [NotNull]
    [Description("Returns a string that represents the current object.")]
    string ToString();
    /// <summary>
    /// Determines whether the specified object is equal to the current object.
    /// </summary>
    [Description("Determines whether the specified object is equal to the current object.")]
    bool Equals([CanBeNull] object obj);
    /// <summary>
    /// Serves as a hash function for a particular type.
    /// </summary>
    /// <returns>A hash code for the current Object.</returns>
    [Description("Returns a hash code for the current object.")]
    int GetHashCode();
    /// <summary>
    /// Gets the Type of the current instance.
    /// </summary>
    /// <returns>The exact runtime type of the current instance.</returns>
    [CanBeNull]
    [Description("Gets the Type of the current instance.")]
    [ThrowsNothing]
    Type GetType();
    /// <summary>
    /// Gets the display string for the current object.
    /// </summary>
    /// <remarks>The display string is useful for customer presentation as well as for debugging.</remarks>
    [CanBeNull]
    [DispId(0), ImplementedThrough(typeof(Object), nameof(Object.ToString))]
    string DisplayString { [Description("The display string for the current object.")] get; }
    #endregion
    #region Public properties
    #region Public properties - accessors
    /// <summary>
    /// The user name associated with this credential.
    /// </summary>
    /// <value>The credential's user name.</value>
    [CanBeNull]
    string UserName { [Description("The user name associated with this credential.")] get; set; }
    
    /// <summary>
    /// The password for the user name.
    /// </summary>
    /// <value>The credential's password.</value>
    [CanBeNull]
    string Password { [Description("The password for the user name.")] get; set; }
    
    /// <summary>
    /// The machine name that verifies the credentials. Usually this is the host machine.
    /// </summary>
    /// <value>
    /// The credential's domain.
    /// </value>
    [CanBeNull]
    string Domain { [Description("The machine name that verifies the credentials. Usually this is the host machine.")] get; set; }
    #endregion
    #endregion
    #region Public methods
    /// <summary>
    /// Returns a NetworkCredential object that is associated with the specified URI, and authentication type.
    /// </summary>
    /// <param name="uriString">The URI that the client is providing authentication for.</param>
    /// <param name="authType">The  authentication type as defined in the IAuthenticationModule.AuthenticationType property.</param>
    /// <returns>A NetworkCredential object or null if there are no credentials for this URI and authType.</returns>
    [CanBeNull]
    [Description("Returns a NetworkCredential object that is associated with the specified URI, and authentication type.")]
    NetworkCredential2 GetCredential([CanBeNull] string uriString, [CanBeNull] string authType);
    
    /// <summary>
    /// Returns the credential for the specified host, port, and authentication protocol.
    /// </summary>
    /// <param name="host">Host name.</param>
    /// <param name="port">Port number to be authenticated.</param>
    /// <param name="authenticationType">Authentication type.</param>
    [CanBeNull]
    [Description("Returns the credential for the specified host, port, and authentication protocol.")]
    NetworkCredential2 GetCredentialByHost([CanBeNull] [ValueDomain(typeof(BaseLib.Networking.ValueDomains.DnsComputerNameValueDomain))] string host, int port, [CanBeNull] string authenticationType);
    #endregion
}
