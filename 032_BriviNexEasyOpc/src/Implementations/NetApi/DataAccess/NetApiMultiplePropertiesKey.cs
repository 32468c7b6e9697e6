/*
 * Key used to group DA property requests. It carries a server descriptor, private lists of nodes
 * and property ids, and a per-instance random Guid used only for hashing. Equality is object
 * identity, so two keys with the same contents are still different keys in a dictionary or set.
 * The static GetSingleKey and GetMultipleKey take property arguments, the second also the list of
 * keys gathered so far, and both declare a non-null key result. Contains and CanBeConcatated
 * compare this key against another one.
 */
#region Using Directives

using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Diagnostics.Contracts;

using JetBrains.Annotations;

using BriviNex.BaseLib.Diagnostics.Contracts;
using BriviNex.EasyOpc.DataAccess;
using BriviNex.EasyOpc.DataAccess.OperationModel;

#endregion

namespace BriviNex.EasyOpc.Implementations.NetApi.DataAccess
{

/// <summary>
/// Key for multiple DA property requests.
/// </summary>

[SuppressMessage("ReSharper", "AutoPropertyCanBeMadeGetOnly.Local")]
internal class NetApiMultiplePropertiesKey
{
    #region Construction

    /// <summary>
    /// All three arguments must be non-null. Only the server descriptor has a matching public
    /// property.
    /// </summary>
    public NetApiMultiplePropertiesKey([NotNull] ServerDescriptor serverDescriptor, [NotNull] DANodeDescriptor nodeDescriptor,
        [NotNull] DAPropertyId propertyId)
    {
        ContractUtils.RequiresNotNull(serverDescriptor, nameof(serverDescriptor));
        ContractUtils.RequiresNotNull(nodeDescriptor, nameof(nodeDescriptor));
        ContractUtils.RequiresNotNull(propertyId, nameof(propertyId));
    }

    #endregion

    #region Public Properties

    [NotNull]
    public ServerDescriptor ServerDescriptor { get; private set; }

    /// <summary>
    /// EnsuresNotNullResult declares a non-null array for callers.
    /// </summary>
    [NotNull]
    public DANodeDescriptor[] Nodes
    {
        get
        {
            ContractUtils.EnsuresNotNullResult<DANodeDescriptor[]>();
            return default(DANodeDescriptor[]);
        }
    }

    [NotNull]
    public DAPropertyId[] Properties
    {
        get
        {
            ContractUtils.EnsuresNotNullResult<DAPropertyId[]>();
            return default(DAPropertyId[]);
        }
    }

    #endregion

    #region Public Methods

    /// <summary>
    /// Any other instance compares unequal, even one with the same server, nodes and properties. So
    /// a lookup in a hash-based collection only succeeds with the same object that was added.
    /// </summary>
    public override bool Equals([CanBeNull] object obj)
    {
        // If parameter is null, return false.
        // ReSharper disable once ConstantConditionalAccessQualifier, ConstantNullCoalescingCondition
        if (obj == null)
            return false;

        return ReferenceEquals(this, obj);
    }

    /// <summary>
    /// The hash comes from the per-instance Guid, which fits reference equality: an instance always
    /// hashes the same, while separate instances almost surely differ.
    /// </summary>
    public override int GetHashCode()
    {
        return _hash.GetHashCode();
    }

    /// <summary>
    /// The key to compare must be non-null. The private overload adds the addKeyIfPossible flag.
    /// </summary>
    public bool Contains([NotNull] NetApiMultiplePropertiesKey multipleProperties)
    {
        ContractUtils.RequiresNotNull(multipleProperties, nameof(multipleProperties));
        return default(bool);
    }

    [NotNull]
    public static NetApiMultiplePropertiesKey GetSingleKey([NotNull] DAPropertyArguments propertyArguments)
    {
        ContractUtils.RequiresNotNull(propertyArguments, nameof(propertyArguments));
        ContractUtils.EnsuresNotNullResult<NetApiMultiplePropertiesKey>();
        return default(NetApiMultiplePropertiesKey);
    }

    /// <summary>
    /// The property arguments and the list of existing keys must both be non-null, and the returned
    /// key is declared non-null.
    /// </summary>
    [NotNull]
    public static NetApiMultiplePropertiesKey GetMultipleKey([NotNull] DAPropertyArguments propertyArguments,
        [NotNull] List<NetApiMultiplePropertiesKey> multipleKeys)
    {
        ContractUtils.RequiresNotNull(propertyArguments, nameof(propertyArguments));
        ContractUtils.RequiresNotNull(multipleKeys, nameof(multipleKeys));
        ContractUtils.EnsuresNotNullResult<NetApiMultiplePropertiesKey>();
        return default(NetApiMultiplePropertiesKey);
    }

    /// <summary>
    /// Same non-null requirement as the public Contains, plus a flag named addKeyIfPossible.
    /// </summary>
    private bool Contains([NotNull] NetApiMultiplePropertiesKey multipleProperties, bool addKeyIfPossible)
    {
        ContractUtils.RequiresNotNull(multipleProperties, nameof(multipleProperties));
        return default(bool);
    }

    /// <summary>
    /// Requires a non-null key to compare against, with the concat flag passed alongside.
    /// </summary>
    private bool CanBeConcatated([NotNull] NetApiMultiplePropertiesKey multipleProperties, bool concat)
    {
        ContractUtils.RequiresNotNull(multipleProperties, nameof(multipleProperties));
        return default(bool);
    }

    #endregion

    #region Private Fields

    /// <summary>
    /// The field initializer and readonly keep this list non-null for the object's lifetime, which
    /// satisfies the invariant below; the same holds for _properties.
    /// </summary>
    [NotNull]
    private readonly List<DANodeDescriptor> _nodes = new List<DANodeDescriptor>();

    [NotNull]
    private readonly List<DAPropertyId> _properties = new List<DAPropertyId>();

    /// <summary>
    /// A new Guid for each instance; it is the only input to GetHashCode.
    /// </summary>
    private readonly Guid _hash = Guid.NewGuid();

    #endregion

    #region Invariants

    // ReSharper disable once UnusedMember.Local
    [ContractInvariantMethod()]
    [JetBrains.Annotations.UsedImplicitlyAttribute()]
    private void ObjectInvariant()
    {
        // ServerDescriptor has a private setter, and this invariant requires it to be set whenever
        // a public member returns.
        Contract.Invariant(this.ServerDescriptor != null);
        Contract.Invariant(_nodes != null);
        Contract.Invariant(_properties != null);
    }

    #endregion
}

}
