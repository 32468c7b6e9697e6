using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Diagnostics.Contracts;
using System.Runtime.InteropServices;
using JetBrains.Annotations;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Diagnostics.Contracts;
using BriviNex.BaseLib.Testing;
using BriviNex.EasyOpc.DataAccess.AddressSpace;

namespace BriviNex.EasyOpc.DataAccess.Browsing;

/// <summary>
/// Browse result for an OPC-DA node. NodeElement is optional, while the node and server descriptors
/// are required to be non-null.
/// </summary>
[Designable]
[ComVisible(false)]
[Tester("BriviNex.UnitTestLib.Testers.DefaultValueDataMemberTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
[TypeConverter(typeof(ExpandableObjectConverter))]
[SuppressMessage("ReSharper", "AutoPropertyCanBeMadeGetOnly.Local")]
public class DANodeBrowseNode : IDANodeBrowseNode
{
    #region Construction

    /// <summary>
    /// Convenience overload with no node element; it forwards null, which NodeElement allows.
    /// </summary>
    public DANodeBrowseNode([JetBrains.Annotations.NotNull] ServerDescriptor serverDescriptor,
        [JetBrains.Annotations.NotNull] DANodeDescriptor nodeDescriptor)
        : this(serverDescriptor, nodeDescriptor, null)
    {
        // These checks run after the chained constructor, which has already checked the same
        // arguments.
        ContractUtils.RequiresNotNull(serverDescriptor, nameof(serverDescriptor));
        ContractUtils.RequiresNotNull(nodeDescriptor, nameof(nodeDescriptor));
    }

    /// <summary>
    /// nodeElement is not checked because null is a valid value for NodeElement.
    /// </summary>
    public DANodeBrowseNode([JetBrains.Annotations.NotNull] ServerDescriptor serverDescriptor,
        [JetBrains.Annotations.NotNull] DANodeDescriptor nodeDescriptor,
        [JetBrains.Annotations.CanBeNull] DANodeElement nodeElement)
    {
        ContractUtils.RequiresNotNull(serverDescriptor, nameof(serverDescriptor));
        ContractUtils.RequiresNotNull(nodeDescriptor, nameof(nodeDescriptor));
        ServerDescriptor = serverDescriptor;
        NodeDescriptor = nodeDescriptor;
        NodeElement = nodeElement;
    }

    #endregion

    #region Public Operator Overloading Methods

    [SuppressMessage("Microsoft.Usage", "CA2225:OperatorOverloadsHaveNamedAlternates")]
    public static bool operator ==([JetBrains.Annotations.CanBeNull] DANodeBrowseNode left,
        [JetBrains.Annotations.CanBeNull] DANodeBrowseNode right)
    {
        // This calls static object.Equals, so two nulls compare equal, one null compares unequal,
        // and otherwise the virtual Equals decides.
        return Equals(left, right);
    }

    [SuppressMessage("Microsoft.Usage", "CA2225:OperatorOverloadsHaveNamedAlternates")]
    public static bool operator !=([JetBrains.Annotations.CanBeNull] DANodeBrowseNode left,
        [JetBrains.Annotations.CanBeNull] DANodeBrowseNode right)
    {
        return !Equals(left, right);
    }

    #endregion

    #region Public Overridden Methods

    /// <summary>
    /// Determines whether the specified <see cref="T:System.Object"/> is equal to the current <see cref="T:System.Object"/>.
    /// </summary>
    /// <returns>
    /// true if the specified object  is equal to the current object; otherwise, false.
    /// </returns>
    /// <param name="obj">The object to compare with the current object. </param>
    public override bool Equals([JetBrains.Annotations.CanBeNull] object? obj)
    {
        if (obj is null)
            return false;

        if (ReferenceEquals(this, obj))
            return true;

        // An exact type match keeps equality symmetric if a derived class adds fields.
        if (obj.GetType() != GetType())
            return false;

        // The cast cannot fail because the types were just shown to be the same.
        return Equals((DANodeBrowseNode)obj);
    }

    /// <summary>
    /// Serves as a hash function for a particular type. 
    /// </summary>
    /// <returns>
    /// A hash code for the current <see cref="T:System.Object"/>.
    /// </returns>
    public override int GetHashCode()
    {
        // The hash combines all three properties with multiplier 397. A missing NodeElement
        // contributes 0, for example (h*397) ^ 0 = h*397.
        var result = NodeDescriptor.GetHashCode();
        result = (result*397) ^ (NodeElement?.GetHashCode() ?? 0);
        // The NodeDescriptor and ServerDescriptor invariants mean neither dereference here can
        // throw while they hold.
        result = (result*397) ^ ServerDescriptor.GetHashCode();
        return result;
    }

    /// <summary>
    /// Returns a <see cref="T:System.String"/> that represents the current <see cref="T:System.Object"/>.
    /// </summary>
    public override string ToString()
    {
        return NodeDescriptor.ToString();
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
    /// Gets information about the OPC-DA node.
    /// </summary>
    [Description("Gets the information about the OPC-DA node.")]
    [JetBrains.Annotations.CanBeNull]
    [DefaultValue(null)]
    public DANodeElement? NodeElement { get; private set; }

    /// <summary>
    /// Gets the OPC server descriptor.
    /// </summary>
    [Description("Gets the OPC server descriptor.")]
    [JetBrains.Annotations.NotNull]
    [SuppressMessage("BriviNex.VSI", "CX5201:DefaultValueSupport")]
    public ServerDescriptor ServerDescriptor { get; private set; }

    #endregion

    #region Public Methods

    /// <summary>
    /// Typed equality reached from Equals(object) once the null and type checks have passed.
    /// </summary>
    [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
    protected bool Equals([JetBrains.Annotations.NotNull] DANodeBrowseNode other)
    {
        ContractUtils.RequiresNotNull(other, nameof(other));
        // The same three properties as in GetHashCode.
        return Equals(NodeDescriptor, other.NodeDescriptor) && Equals(NodeElement, other.NodeElement) &&
               Equals(ServerDescriptor, other.ServerDescriptor);
    }

    #endregion

    #region Private Methods

    /// <summary>
    /// NodeElement is left out because it may be null.
    /// </summary>
    [ContractInvariantMethod]
    [UsedImplicitly]
    private void ObjectInvariant()
    {
        Contract.Invariant(NodeDescriptor != null);
        Contract.Invariant(ServerDescriptor != null);
    }

    #endregion
}
