/*
 * Declares the interaction callbacks that hand certificate decisions to an interaction layer:
 * whether to accept a remote certificate, and which local certificates to supply. The interface
 * extends IInteraction and ICloneable and is hidden from COM.
 */
using System;
using System.Runtime.InteropServices;
using JetBrains.Annotations;
using BriviNex.BaseLib.Interaction;
using BriviNex.BaseLib.Security.Cryptography.PkiCertificates;

namespace BriviNex.BaseLib.Security.Internal;

[System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Maintainability", "CA1506:AvoidExcessiveClassCoupling")]
[ComVisible(false)] // Interaction interfaces are not visible to scripting language clients
public interface ICertificateSecurityInteraction : IInteraction, ICloneable
{
    /// <summary>
    /// Receives the certificate, its chain, the transport policy errors, a default answer and a
    /// timeout in milliseconds. Returns whether to accept.
    /// </summary>
    bool AcceptRemoteCertificate([NotNull] IServiceProvider serviceProvider, [NotNull] string caption,
        [NotNull] object target, [NotNull] IPkiCertificate certificate, [NotNull] PkiChain chain,
        TransportPolicyErrors transportPolicyErrors,
        bool defaultAccept, int millisecondsTimeout);

    /// <summary>
    /// May return null. The non-null defaults are offered together with a timeout in milliseconds.
    /// </summary>
    [ItemNotNull]
    [CanBeNull]
    PkiCertificateCollection SupplyLocalCertificates([NotNull] IServiceProvider serviceProvider, [NotNull] string caption,
        [NotNull] object target, [ItemNotNull] [NotNull] PkiCertificateCollection defaultCertificates, int millisecondsTimeout);
}
