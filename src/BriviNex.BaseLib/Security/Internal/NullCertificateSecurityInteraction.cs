/*
 * Implements the certificate security interaction by refusing both operations. It validates its
 * arguments with the same checks as the memoizing wrapper, then returns false for remote
 * certificate acceptance and null for local certificates, whatever defaultAccept or
 * defaultCertificates say. The class holds no state; a shared Instance exists, but the public
 * constructors and Clone still create separate objects.
 */
using System;
using JetBrains.Annotations;
using BriviNex.BaseLib.Collections.Generic.Internal.Extensions;
using BriviNex.BaseLib.Security.Cryptography.PkiCertificates;
using BriviNex.BaseLib.Testing;
using BriviNex.BaseLib.Threading.Utilities;
using BriviNex.BaseLib.Diagnostics;

namespace BriviNex.BaseLib.Security.Internal
{
#region <NullCertificateSecurityInteraction>

/////////////////////////////////////////////////////////////////////////////////////////////////
/// <summary>
/// Null certificate security interaction.
/// </summary>
/////////////////////////////////////////////////////////////////////////////////////////////////

[System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1053:StaticHolderTypesShouldNotHaveConstructors")]
[System.Runtime.InteropServices.ComVisible(false)]
[Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
[Tester("BriviNex.UnitTestLib.Testers.ICloneableTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
public sealed class NullCertificateSecurityInteraction : ICertificateSecurityInteraction, ICloneable
{
#region Singleton instance

    /// <summary>Singleton instance of the class.</summary>
    [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
    [NotNull]
    public static readonly NullCertificateSecurityInteraction Instance = new NullCertificateSecurityInteraction();

#endregion

    /// <summary>Creates an instance.</summary>
    public NullCertificateSecurityInteraction()
    {
    }

    /// <summary>Creates an instance, copying property values from another instance.</summary>
    public NullCertificateSecurityInteraction([NotNull] NullCertificateSecurityInteraction nullCertificateSecurityInteraction) :
        this()
    {
        // There is nothing to copy; the constructor only enforces the non-null argument rule
        // shared by the other copy constructors.
        Always.RequiresNotNull(nullCertificateSecurityInteraction, nameof(nullCertificateSecurityInteraction));
    }

    #region Implementation of NullCertificateSecurityInteraction

    /// <summary>Never accepts the remote certificate.</summary>
    public bool AcceptRemoteCertificate(IServiceProvider serviceProvider, string caption,
        object target, IPkiCertificate certificate, PkiChain chain, TransportPolicyErrors transportPolicyErrors,
        bool defaultAccept, int millisecondsTimeout)
    {
        // These checks match the ones in the memoizing wrapper, so invalid arguments throw the
        // same exceptions whichever implementation is in use.
        Always.RequiresNotNull(serviceProvider, nameof(serviceProvider));
        Always.RequiresNotNull(caption, nameof(caption));
        Always.RequiresNotNull(target, nameof(target));
        Always.RequiresNotNull(certificate, nameof(certificate));
        Always.RequiresNotNull(chain, nameof(chain));
        // The timeout is validated even though it is never used, keeping the preconditions
        // identical to the other implementations.
        Always.Requires<ArgumentOutOfRangeException>(TimeoutUtilities.IsValidTimeout(millisecondsTimeout),
            nameof(millisecondsTimeout));

        // Not supported.
        return false;
    }

    /// <summary>Supplies no local certificates.</summary>
    public PkiCertificateCollection? SupplyLocalCertificates(
        IServiceProvider serviceProvider, string caption, object target, PkiCertificateCollection defaultCertificates,
        int millisecondsTimeout)
    {
        // Invalid arguments still throw before the null result is returned, so callers cannot
        // count on a null answer to a bad call.
        Always.RequiresNotNull(serviceProvider, nameof(serviceProvider));
        Always.RequiresNotNull(caption, nameof(caption));
        Always.RequiresNotNull(target, nameof(target));
        Always.RequiresAllNotNull(defaultCertificates, nameof(defaultCertificates));
        // As in the other method, the timeout is checked only for validity and is not otherwise
        // used.
        Always.Requires<ArgumentOutOfRangeException>(TimeoutUtilities.IsValidTimeout(millisecondsTimeout),
            nameof(millisecondsTimeout));

        // Not supported.
        return null;
    }

    #endregion

    #region ICloneable

    /// <summary>Creates a copy of the instance.</summary>
    public object Clone()
    {
        // Returns a new instance rather than Instance, so the clone is a different object from the
        // original.
        return DeepClone();
    }

    [NotNull]
    private NullCertificateSecurityInteraction DeepClone()
    {
        return new NullCertificateSecurityInteraction(this);
    }

    #endregion
}

#endregion
}
