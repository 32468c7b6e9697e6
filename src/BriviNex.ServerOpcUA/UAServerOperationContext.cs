using System;
using JetBrains.Annotations;
using BriviNex.BaseLib;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Extensions.Internal;
using BriviNex.BaseLib.Security;
using BriviNex.BaseLib.Security.Subject;
using System.Diagnostics;

namespace BriviNex.EasyOpc.UA;

/// <summary>
/// Provides information about the context of an operation performed by the UA Server (and therefore the UA Client).
/// </summary>
[Designable(false)]
public class UAServerOperationContext : Info
{
    /// <summary>
    /// Constructs from specified values.
    /// </summary>
    internal UAServerOperationContext(
        CommunicationSecurityRanking communicationSecurityRanking,
        [NotNull] ISecurityPrincipal securityPrincipal)
    {
        // The ranking is stored as given; it is not copied here.
        this.CommunicationSecurityRanking = communicationSecurityRanking;
        this.SecurityPrincipal = securityPrincipal;
    }

    /// <summary>
    /// Constructs from another instance.
    /// </summary>
    internal UAServerOperationContext([NotNull] UAServerOperationContext serverOperationContext)
        : this(
            Check.PassThroughNonNull(serverOperationContext, nameof(serverOperationContext)).CommunicationSecurityRanking
            .TypedClone(),
            Check.PassThroughNonNull(serverOperationContext, nameof(serverOperationContext)).SecurityPrincipal)
    {
    }

    /// <summary>
    /// Gets the principal associated with client security context.
    /// </summary>
    [NotNull]
    public ISecurityPrincipal SecurityPrincipal { get; }

    /// <summary>
    /// Provides a text representing the context.
    /// </summary>
    public override string ToString()
    {
        // Only the principal appears in the text; the security ranking is left out.
        return $"{this.SecurityPrincipal}";
    }

    //
    // Impementations of the ICloneable interface
    //

    /// <summary>
    /// Returns a clone of this instance.
    /// </summary>
    public override object Clone()
    {
        return this.DeepClone();
    }

    /// <summary>
    /// Gets the communication security ranking.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal CommunicationSecurityRanking CommunicationSecurityRanking { get; }

    /// <summary>
    /// Returns a clone of this instance.
    /// </summary>
    [NotNull]
    private UAServerOperationContext DeepClone()
    {
        // The copy constructor clones the ranking but shares the same principal instance with the
        // original.
        return new UAServerOperationContext(this);
    }
}
