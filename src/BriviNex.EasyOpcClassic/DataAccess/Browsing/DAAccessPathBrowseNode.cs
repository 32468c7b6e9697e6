/*
 * Holds one OPC-DA access path found while browsing, together with the server and the node it
 * belongs to. All three values are set once in the constructor, which rejects null for each of
 * them, and the private setters keep them fixed afterwards. The invariant method restates that
 * none of them is null. ToString shows just the access path, so lists of these nodes display by
 * path. Equals and GetHashCode are not overridden, so two instances compare by reference even when
 * all three values match.
 */
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Diagnostics.Contracts;
using System.Runtime.InteropServices;
using JetBrains.Annotations;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Diagnostics.Contracts;

namespace BriviNex.EasyOpc.DataAccess.Browsing;

[Designable]
[ComVisible(false)]
[TypeConverter(typeof(ExpandableObjectConverter))]
[SuppressMessage("ReSharper", "AutoPropertyCanBeMadeGetOnly.Local")]
public class DAAccessPathBrowseNode : IDAAccessPathBrowseNode
{
    #region Construction

    /// <summary>
    /// Only null is rejected: an empty access path string passes the checks and is stored as is.
    /// </summary>
    public DAAccessPathBrowseNode([JetBrains.Annotations.NotNull] ServerDescriptor serverDescriptor,
        [JetBrains.Annotations.NotNull] DANodeDescriptor nodeDescriptor,
        [JetBrains.Annotations.NotNull] string accessPath)
    {
        ContractUtils.RequiresNotNull(serverDescriptor, nameof(serverDescriptor));
        ContractUtils.RequiresNotNull(nodeDescriptor, nameof(nodeDescriptor));
        ContractUtils.RequiresNotNull(accessPath, nameof(accessPath));
        // These are the only assignments to the three properties, so what is stored here is what
        // every later reader sees.
        ServerDescriptor = serverDescriptor;
        NodeDescriptor = nodeDescriptor;
        AccessPath = accessPath;
    }

    #endregion

    #region Public Properties

    /// <summary>
    /// Gets the OPC-DA node descriptor.
    /// </summary>
    [Description("Gets the OPC-DA node descriptor.")]
    [JetBrains.Annotations.NotNull]
    [SuppressMessage("BriviNex.VSI", "CX5201:DefaultValueSupport")]
    public DANodeDescriptor NodeDescriptor { get; private set; }

    /// <summary>
    /// Gets the OPC server descriptor.
    /// </summary>
    [Description("Gets the OPC server descriptor.")]
    [JetBrains.Annotations.NotNull]
    [SuppressMessage("BriviNex.VSI", "CX5201:DefaultValueSupport")]
    public ServerDescriptor ServerDescriptor { get; private set; }

    /// <summary>
    /// Gets the access path.
    /// </summary>
    [Description("Gets the access path.")]
    [SuppressMessage("BriviNex.VSI", "CX5201:DefaultValueSupport")]
    public string AccessPath { get; private set; }

    #endregion

    #region Public Methods

    /// <summary>
    /// Returns a <see cref="T:System.String"/> that represents the current <see cref="T:System.Object"/>.
    /// </summary>
    public override string ToString()
    {
        // Returns the stored string itself, which cannot be null because the constructor refused
        // null.
        return AccessPath;
    }

    #endregion    

    #region Private Methods

    /// <summary>
    /// Code Contracts invariant method: it states that the three values stay non-null for the
    /// object's lifetime.
    /// </summary>
    [ContractInvariantMethod]
    [UsedImplicitly]
    private void ObjectInvariant()
    {
        Contract.Invariant(NodeDescriptor != null);
        Contract.Invariant(ServerDescriptor != null);
        Contract.Invariant(AccessPath != null);
    }

    #endregion    
}
