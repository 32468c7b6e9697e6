/*
 * Implements the certificate security interaction so that it never accepts a remote certificate
 * and supplies null in place of local certificates. Both methods still check their arguments the
 * same way as the other implementations, so invalid input throws here rather than being ignored.
 * The type holds no state, so the shared Instance and any copy behave identically.
 */
using System.Runtime.InteropServices;
using JetBrains.Annotations;
using BriviNex.BaseLib.Security.Cryptography.PkiCertificates;
using BriviNex.BaseLib.Testing;
using BriviNex.BaseLib.Threading.Utilities;

namespace BriviNex.BaseLib.Security;

/// <summary>
/// For certificate security interaction, supplies a null implementation (no certificates, refuses all remote certificates).
/// </summary>
[ComVisible(false)]
[Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib")]
[Tester("BriviNex.UnitTestLib.Testers.ICloneableTester, BriviNex.UnitTestLib")]
public sealed class NullCertificateSecurityInteraction : ICertificateSecurityInteraction
{
    public NullCertificateSecurityInteraction()
    {
    }

    /// <summary>
    /// Checks the source only for null; with no fields there is nothing to copy.
    /// </summary>
    public NullCertificateSecurityInteraction([NotNull] NullCertificateSecurityInteraction nullCertificateSecurityInteraction)
    {
        Diagnostics.Always.RequiresNotNull(nullCertificateSecurityInteraction, nameof(nullCertificateSecurityInteraction));
    }

    /// <summary>
    /// Neither defaultAccept nor transportPolicyErrors is consulted; the result is false even when
    /// defaultAccept is true.
    /// </summary>
    public bool AcceptRemoteCertificate(
        IServiceProvider serviceProvider,
        string caption,
        object target,
        IPkiCertificate certificate,
        PkiChain chain,
        TransportPolicyErrors transportPolicyErrors,
        bool defaultAccept,
        int millisecondsTimeout)
    {
        Diagnostics.Always.RequiresNotNull(serviceProvider, nameof(serviceProvider));
        Diagnostics.Always.RequiresNotNull(caption, nameof(caption));
        Diagnostics.Always.RequiresNotNull(target, nameof(target));
        Diagnostics.Always.RequiresNotNull(certificate, nameof(certificate));
        Diagnostics.Always.RequiresNotNull(chain, nameof(chain));
        Diagnostics.Always.Requires<ArgumentOutOfRangeException>(TimeoutUtilities.IsValidTimeout(millisecondsTimeout),
            nameof(millisecondsTimeout));

        // Unconditionally refuse all remote certificates

        return false;
    }

    public PkiCertificateCollection SupplyLocalCertificates(
        IServiceProvider serviceProvider,
        string caption,
        object target,
        PkiCertificateCollection defaultCertificates,
        int millisecondsTimeout)
    {
        Diagnostics.Always.RequiresNotNull(serviceProvider, nameof(serviceProvider));
        Diagnostics.Always.RequiresNotNull(caption, nameof(caption));
        Diagnostics.Always.RequiresNotNull(target, nameof(target));
        Diagnostics.Always.RequiresAllNotNull(defaultCertificates, nameof(defaultCertificates));
        Diagnostics.Always.Requires<ArgumentOutOfRangeException>(TimeoutUtilities.IsValidTimeout(millisecondsTimeout),
            nameof(millisecondsTimeout));

        // As there are no known local certificates - return null (a valid null empty collection result)

        return null;
    }

    /// <summary>
    /// Returns a new instance rather than the shared Instance; with no state, the two cannot behave
    /// differently.
    /// </summary>
    public object Clone()
    {
        return DeepClone();
    }

    [NotNull]
    private NullCertificateSecurityInteraction DeepClone()
    {
        return new NullCertificateSecurityInteraction(this);
    }

    /// <summary>
    /// A single shared instance that callers can use instead of constructing new ones.
    /// </summary>
    [NotNull]
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public static readonly NullCertificateSecurityInteraction Instance = new NullCertificateSecurityInteraction();
}
