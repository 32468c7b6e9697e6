using System;
using System.Runtime.InteropServices;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Net;
using BriviNex.BaseLib.Security;

namespace BriviNex.EasyOpc.UA.Extensions;

/// <summary>
/// Provides extension methods for <see cref="T:BriviNex.EasyOpc.UA.UAEndpointDescriptor"/>.
/// </summary>
[ComVisible(false)]
public static class UAEndpointDescriptorExtension
{
    /// <summary>
    /// Returns an <see cref="T:BriviNex.EasyOpc.UA.UAEndpointDescriptor"/> with a differentiator, yielding a separate session.
    /// </summary>
    /// <param name="endpointDescriptor">The endpoint descriptor.</param>
    /// <returns></returns>
    [JetBrains.Annotations.NotNull]
    public static UAEndpointDescriptor Differentiate(
        [JetBrains.Annotations.NotNull] this UAEndpointDescriptor endpointDescriptor)
    {
        // The copy keeps all of the original's settings; only the differentiator changes, so the
        // input descriptor is left as it was.
        Always.RequiresNotNull(endpointDescriptor, nameof(endpointDescriptor));

        // Appending a fresh braced GUID with a backslash makes every call unique, so each result
        // gets its own session even when the input is differentiated already, e.g. "a" becomes
        // "a\{guid}".
        return new UAEndpointDescriptor(endpointDescriptor)
        {
            Differentiator = string.Join("\\", endpointDescriptor.Differentiator, Guid.NewGuid().ToString("B")),
        };
    } // Differentiate

    /// <summary>
    /// Returns an <see cref="T:BriviNex.EasyOpc.UA.UAEndpointDescriptor"/> with user identity syntethized from an alias.
    /// </summary>
    /// <param name="endpointDescriptor">The endpoint descriptor.</param>
    /// <param name="aliasName">The alias name.</param>
    /// <returns></returns>
    [JetBrains.Annotations.NotNull]
    public static UAEndpointDescriptor WithIdentityAlias(
        [JetBrains.Annotations.NotNull] this UAEndpointDescriptor endpointDescriptor,
        [JetBrains.Annotations.NotNull] string aliasName)
    {
        // The null checks happen inside the argument list, before the copy constructor runs.
        return new UAEndpointDescriptor(Always.PassThroughNonNull(endpointDescriptor, nameof(endpointDescriptor)))
        {
            // This nested initializer sets properties on the copy's existing identity object
            // rather than creating a new one, so the other identity settings carry over from the
            // source.
            UserIdentityInfo =
                {AliasName = Always.PassThroughNonNull(aliasName, nameof(aliasName))},
        };
    } // WithIdentityAlias

    /// <summary>
    /// Returns an <see cref="T:BriviNex.EasyOpc.UA.UAEndpointDescriptor"/> with anonymous user identity.
    /// </summary>
    /// <param name="endpointDescriptor">The endpoint descriptor.</param>
    /// <returns></returns>
    [JetBrains.Annotations.NotNull]
    public static UAEndpointDescriptor WithAnonymousIdentity(
        [JetBrains.Annotations.NotNull] this UAEndpointDescriptor endpointDescriptor)
    {
        // Only the anonymous token is switched on; any other token settings copied from the source
        // stay as they were.
        Always.RequiresNotNull(endpointDescriptor, nameof(endpointDescriptor));

        return new UAEndpointDescriptor(endpointDescriptor)
        {
            UserIdentityInfo =
                {AnonymousTokenInfo = {IsEnabled = true}},
        };
    } // WithAnonymousIdentity

    /// <summary>
    /// Returns an <see cref="T:BriviNex.EasyOpc.UA.UAEndpointDescriptor"/> with Kerberos user identity.
    /// </summary>
    /// <param name="endpointDescriptor">The endpoint descriptor.</param>
    /// <returns></returns>
    [JetBrains.Annotations.NotNull]
    public static UAEndpointDescriptor WithKerberosIdentity(
        [JetBrains.Annotations.NotNull] this UAEndpointDescriptor endpointDescriptor)
    {
        // Clearing the custom-credential flag selects the process's own credentials; a credential
        // object copied from the source is left in place but no longer applies.
        Always.RequiresNotNull(endpointDescriptor, nameof(endpointDescriptor));

        return new UAEndpointDescriptor(endpointDescriptor)
        {
            UserIdentityInfo =
                {KerberosTokenInfo = {NetworkSecurity = {CustomNetworkCredential = false}}},
        };
    } // WithKerberosIdentity

    /// <summary>
    /// Returns an <see cref="T:BriviNex.EasyOpc.UA.UAEndpointDescriptor"/> with Kerberos user identity using custom network credential.
    /// </summary>
    /// <param name="endpointDescriptor">The endpoint descriptor.</param>
    /// <param name="networkCredential">The network credential.</param>
    /// <returns></returns>
    [JetBrains.Annotations.NotNull]
    public static UAEndpointDescriptor WithKerberosIdentity(
        [JetBrains.Annotations.NotNull] this UAEndpointDescriptor endpointDescriptor,
        [JetBrains.Annotations.NotNull] NetworkCredential2 networkCredential)
    {
        // Unlike the string overloads, this one rejects a null credential object.
        Always.RequiresNotNull(endpointDescriptor, nameof(endpointDescriptor));
        Always.RequiresNotNull(networkCredential, nameof(networkCredential));

        // The given credential is assigned as is, not copied.
        return new UAEndpointDescriptor(endpointDescriptor)
        {
            UserIdentityInfo =
            {
                KerberosTokenInfo = {
                    NetworkSecurity = {
                        CustomNetworkCredential = true,
                        NetworkCredential = networkCredential,
                    },
                },
            },
        };
    } // WithKerberosIdentity

    /// <summary>
    /// Returns an <see cref="T:BriviNex.EasyOpc.UA.UAEndpointDescriptor"/> with Kerberos user identity using custom network credential specified by user name and password.
    /// </summary>
    /// <param name="endpointDescriptor">The endpoint descriptor.</param>
    /// <param name="userName">The user name.</param>
    /// <param name="password">The password.</param>
    /// <returns></returns>
    [JetBrains.Annotations.NotNull]
    public static UAEndpointDescriptor WithKerberosIdentity(
        [JetBrains.Annotations.NotNull] this UAEndpointDescriptor endpointDescriptor,
        [JetBrains.Annotations.CanBeNull] string userName,
        [JetBrains.Annotations.CanBeNull] string password)
    {
        Always.RequiresNotNull(endpointDescriptor, nameof(endpointDescriptor));

        // Null user name or password is passed straight to the credential constructor; no check is
        // made here.
        return new UAEndpointDescriptor(endpointDescriptor)
        {
            UserIdentityInfo =
            {
                KerberosTokenInfo = {
                    NetworkSecurity = {
                        CustomNetworkCredential = true,
                        NetworkCredential = new NetworkCredential2(userName, password),
                    },
                },
            },
        };
    } // WithKerberosIdentity

    /// <summary>
    /// Returns an <see cref="T:BriviNex.EasyOpc.UA.UAEndpointDescriptor"/> with Kerberos user identity using custom network credential specified by user name, password and domain.
    /// </summary>
    /// <param name="endpointDescriptor">The endpoint descriptor.</param>
    /// <param name="userName">The user name.</param>
    /// <param name="password">The password.</param>
    /// <param name="domain">The domain.</param>
    /// <returns></returns>
    [JetBrains.Annotations.NotNull]
    public static UAEndpointDescriptor WithKerberosIdentity(
        [JetBrains.Annotations.NotNull] this UAEndpointDescriptor endpointDescriptor,
        [JetBrains.Annotations.CanBeNull] string userName,
        [JetBrains.Annotations.CanBeNull] string password,
        [JetBrains.Annotations.CanBeNull] string domain)
    {
        Always.RequiresNotNull(endpointDescriptor, nameof(endpointDescriptor));

        // Like the two-argument overload, but also sets the domain; null values are not checked
        // here.
        return new UAEndpointDescriptor(endpointDescriptor)
        {
            UserIdentityInfo =
            {
                KerberosTokenInfo = {
                    NetworkSecurity = {
                        CustomNetworkCredential = true,
                        NetworkCredential = new NetworkCredential2(userName, password, domain),
                    },
                },
            },
        };
    } // WithKerberosIdentity

    /// <summary>
    /// Returns an <see cref="T:BriviNex.EasyOpc.UA.UAEndpointDescriptor"/> with user name (without password) user identity
    /// </summary>
    /// <param name="endpointDescriptor">The endpoint descriptor.</param>
    /// <param name="userName">The user name.</param>
    /// <returns></returns>
    [JetBrains.Annotations.NotNull]
    public static UAEndpointDescriptor WithUserNameIdentity(
        [JetBrains.Annotations.NotNull] this UAEndpointDescriptor endpointDescriptor,
        [JetBrains.Annotations.NotNull] string userName)
    {
        // An empty name is rejected as well as null, because the second check fails on "".
        Always.RequiresNotNull(endpointDescriptor, nameof(endpointDescriptor));
        Always.RequiresNotNull(userName, nameof(userName));
        Always.Requires(!string.IsNullOrEmpty(userName), nameof(userName));

        // Forwards an empty password, so the result holds a user-name token whose password is "".
        return WithUserNameIdentity(endpointDescriptor, userName, "");
    } // WithUserNameIdentity

    /// <summary>
    /// Returns an <see cref="T:BriviNex.EasyOpc.UA.UAEndpointDescriptor"/> with user name and password user identity.
    /// </summary>
    /// <param name="endpointDescriptor">The endpoint descriptor.</param>
    /// <param name="userName">The user name.</param>
    /// <param name="password">The password.</param>
    /// <returns></returns>
    [JetBrains.Annotations.NotNull]
    public static UAEndpointDescriptor WithUserNameIdentity(
        [JetBrains.Annotations.NotNull] this UAEndpointDescriptor endpointDescriptor,
        [JetBrains.Annotations.NotNull] string userName,
        [JetBrains.Annotations.NotNull] string password)
    {
        Always.RequiresNotNull(endpointDescriptor, nameof(endpointDescriptor));
        Always.RequiresNotNull(userName, nameof(userName));
        // Null and empty names are both rejected; the password may be empty but must not be null.
        Always.Requires(!string.IsNullOrEmpty(userName), nameof(userName));
        Always.RequiresNotNull(password, nameof(password));

        return new UAEndpointDescriptor(endpointDescriptor)
        {
            UserIdentityInfo =
            {
                UserNameTokenInfo = {
                    Password = password,
                    UserName = userName,
                },
            },
        };
    } // WithUserNameIdentity

    /// <summary>
    /// Returns an <see cref="T:BriviNex.EasyOpc.UA.UAEndpointDescriptor"/> with X509 certificate user identity loaded from specified file.
    /// </summary>
    /// <param name="endpointDescriptor">The endpoint descriptor.</param>
    /// <param name="fileName">The file name containing the certificate.</param>
    /// <returns></returns>
    /// <exception cref="System.IO.FileNotFoundException">Certificate could not be loaded.</exception>
    [JetBrains.Annotations.NotNull]
    public static UAEndpointDescriptor WithX509CertificateIdentity(
        [JetBrains.Annotations.NotNull] this UAEndpointDescriptor endpointDescriptor,
        [JetBrains.Annotations.NotNull] string fileName)
    {
        // Forwards an empty password for certificate files that are not protected by a password.
        return WithX509CertificateIdentity(Always.PassThroughNonNull(endpointDescriptor, nameof(endpointDescriptor)),
            Always.PassThroughNonNull(fileName, nameof(fileName)), "");
    } // WithX509CertificateIdentity

    /// <summary>
    /// Returns an <see cref="T:BriviNex.EasyOpc.UA.UAEndpointDescriptor"/> with X509 certificate user identity loaded from specified file and password.
    /// </summary>
    /// <param name="endpointDescriptor">The endpoint descriptor.</param>
    /// <param name="fileName">The file name containing the certificate.</param>
    /// <param name="password">The password for the certificate.</param>
    /// <returns></returns>
    /// <exception cref="System.IO.FileNotFoundException">Certificate could not be loaded.</exception>
    [JetBrains.Annotations.NotNull]
    public static UAEndpointDescriptor WithX509CertificateIdentity(
        [JetBrains.Annotations.NotNull] this UAEndpointDescriptor endpointDescriptor,
        [JetBrains.Annotations.NotNull] string fileName,
        [JetBrains.Annotations.NotNull] string password)
    {
        Always.RequiresNotNull(endpointDescriptor, nameof(endpointDescriptor));
        Always.RequiresNotNull(fileName, nameof(fileName));
        Always.RequiresNotNull(password, nameof(password));

        // Only the file name and source are recorded here; the certificate is not read at this
        // point, so a missing file is not reported by this code.
        return new UAEndpointDescriptor(endpointDescriptor)
        {
            UserIdentityInfo =
            {
                X509CertificateTokenInfo = {
                    CertificateQuery = {
                        FileName = fileName,
                        Password = password,
                        SourceTypes = CertificateSourceTypes.File,
                    },
                },
            },
        };
    } // WithX509CertificateIdentity
} // UAEndpointDescriptorExtension
