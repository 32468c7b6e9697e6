/*
 * Represents one OPC-DA property reached while browsing. It holds the server, the node that owns
 * the property, the property's descriptor and, optionally, a property element. All four values are
 * set once through a constructor chain that ends in the private constructor, and only
 * PropertyElement may be null. Equality is by value over those four properties: GetHashCode
 * combines the same four so that equal nodes hash alike, and the == and != operators route through
 * the same Equals. ToString shows the property descriptor's text.
 */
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

[Designable]
[ComVisible(false)]
[Tester("BriviNex.UnitTestLib.Testers.DefaultValueDataMemberTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
[TypeConverter(typeof(ExpandableObjectConverter))]
[SuppressMessage("ReSharper", "AutoPropertyCanBeMadeGetOnly.Local")]
public class DAPropertyBrowseNode : IDAPropertyBrowseNode
{
    #region Construction

    /// <summary>
    /// Public entry for callers that have only a descriptor. PropertyElement is left null, so it
    /// contributes 0 to GetHashCode.
    /// </summary>
    public DAPropertyBrowseNode([JetBrains.Annotations.NotNull] ServerDescriptor serverDescriptor,
        [JetBrains.Annotations.NotNull] DANodeDescriptor nodeDescriptor,
        [JetBrains.Annotations.NotNull] DAPropertyDescriptor propertyDescriptor)
        : this(serverDescriptor, nodeDescriptor, propertyDescriptor, null)
    {
        ContractUtils.RequiresNotNull(serverDescriptor, nameof(serverDescriptor));
        ContractUtils.RequiresNotNull(nodeDescriptor, nameof(nodeDescriptor));
        ContractUtils.RequiresNotNull(propertyDescriptor, nameof(propertyDescriptor));
    }

    /// <summary>
    /// Builds the node from a full element. The same object is passed both as the descriptor and as
    /// the element, so a DAPropertyElement is accepted where a DAPropertyDescriptor is expected,
    /// and PropertyElement is non-null afterwards.
    /// </summary>
    internal DAPropertyBrowseNode([JetBrains.Annotations.NotNull] ServerDescriptor serverDescriptor,
        [JetBrains.Annotations.NotNull] DANodeDescriptor nodeDescriptor,
        [JetBrains.Annotations.NotNull] DAPropertyElement propertyElement)
        : this(serverDescriptor, nodeDescriptor, propertyElement, propertyElement)
    {
        ContractUtils.RequiresNotNull(serverDescriptor, nameof(serverDescriptor));
        ContractUtils.RequiresNotNull(nodeDescriptor, nameof(nodeDescriptor));
        ContractUtils.RequiresNotNull(propertyElement, nameof(propertyElement));
    }

    /// <summary>
    /// Every other constructor chains here, so this is the single place where the four properties
    /// are assigned; the private setters keep them fixed afterwards.
    /// </summary>
    private DAPropertyBrowseNode([JetBrains.Annotations.NotNull] ServerDescriptor serverDescriptor,
        [JetBrains.Annotations.NotNull] DANodeDescriptor nodeDescriptor,
        [JetBrains.Annotations.NotNull] DAPropertyDescriptor propertyDescriptor,
        [JetBrains.Annotations.CanBeNull] DAPropertyElement? propertyElement)
    {
        // propertyElement is not checked, because null is its valid "no element" state.
        ContractUtils.RequiresNotNull(serverDescriptor, nameof(serverDescriptor));
        ContractUtils.RequiresNotNull(nodeDescriptor, nameof(nodeDescriptor));
        ContractUtils.RequiresNotNull(propertyDescriptor, nameof(propertyDescriptor));
        ServerDescriptor = serverDescriptor;
        NodeDescriptor = nodeDescriptor;
        PropertyDescriptor = propertyDescriptor;
        PropertyElement = propertyElement;
    }

    #endregion

    #region ValueHashObject Overridden Methods

    /// <summary>
    /// Determines whether the specified <see cref="T:System.Object"/> is equal to the current <see cref="T:System.Object"/>.
    /// </summary>
    /// <returns>
    /// true if the specified object  is equal to the current object; otherwise, false.
    /// </returns>
    /// <param name="obj">The object to compare with the current object. </param>
    public override bool Equals([JetBrains.Annotations.CanBeNull] object? obj)
    {
        // A null argument is never equal, and returning here also keeps the GetType call below
        // from throwing.
        if (obj is null)
            return false;

        // Same instance: return early without comparing the properties.
        if (ReferenceEquals(this, obj))
            return true;

        // Requires an exact runtime type match, so an instance of a derived class never equals a
        // DAPropertyBrowseNode even with the same four values; this keeps Equals symmetric.
        if (obj.GetType() != GetType())
            return false;

        // The cast cannot fail after the type check, and it selects the protected overload rather
        // than this override.
        return Equals((DAPropertyBrowseNode)obj);
    }

    /// <summary>
    /// Serves as a hash function for a particular type. 
    /// </summary>
    /// <returns>
    /// A hash code for the current <see cref="T:System.Object"/>.
    /// </returns>
    public override int GetHashCode()
    {
        // Starts from the element's hash, or from 0 when there is no element, then folds in each
        // descriptor by multiplying by 397 and XOR-ing. Int arithmetic wraps on overflow in the
        // default unchecked context. Example: with no element and a property descriptor hash of 5,
        // the next line gives 0*397 ^ 5 = 5.
        var result = (PropertyElement?.GetHashCode() ?? 0);
        result = (result*397) ^ PropertyDescriptor.GetHashCode();
        result = (result*397) ^ ServerDescriptor.GetHashCode();
        result = (result*397) ^ NodeDescriptor.GetHashCode();

        return result;
    }

    /// <summary>
    /// Returns a <see cref="T:System.String"/> that represents the current <see cref="T:System.Object"/>.
    /// </summary>
    public override string ToString()
    {
        // Falls back to an empty string if the descriptor's ToString yields null, so this method
        // never returns null.
        return PropertyDescriptor.ToString() ?? "";
    }

    #endregion    

    #region Public Operator Overloading Methods

    [SuppressMessage("Microsoft.Usage", "CA2225:OperatorOverloadsHaveNamedAlternates")]
    public static bool operator ==([JetBrains.Annotations.CanBeNull] DAPropertyBrowseNode left,
        [JetBrains.Annotations.CanBeNull] DAPropertyBrowseNode right)
    {
        // Static object.Equals returns true for the same reference or for two nulls and false when
        // only one side is null; otherwise it calls the virtual Equals(object) above.
        return Equals(left, right);
    }

    [SuppressMessage("Microsoft.Usage", "CA2225:OperatorOverloadsHaveNamedAlternates")]
    public static bool operator !=([JetBrains.Annotations.CanBeNull] DAPropertyBrowseNode left,
        [JetBrains.Annotations.CanBeNull] DAPropertyBrowseNode right)
    {
        // Negates the same check as ==, so the two operators always disagree.
        return !Equals(left, right);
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
    /// Gets the OPC-DA property descriptor.
    /// </summary>
    [Description("Gets the OPC-DA property descriptor.")]
    [SuppressMessage("BriviNex.VSI", "CX5201:DefaultValueSupport")]
    public DAPropertyDescriptor PropertyDescriptor { get; private set; }

    /// <summary>
    /// Gets information about the OPC-DA property.
    /// </summary>
    [Description("Gets the information about the OPC-DA property.")]
    [JetBrains.Annotations.CanBeNull]
    [DefaultValue(null)]
    public DAPropertyElement? PropertyElement { get; private set; }

    #endregion

    #region Public Methods

    /// <summary>
    /// Static Equals on each pair lets two null PropertyElement values count as equal and avoids
    /// calling a method on null.
    /// </summary>
    [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
    protected bool Equals([JetBrains.Annotations.NotNull] DAPropertyBrowseNode other)
    {
        // Inside this class the argument comes from Equals(object), which has already excluded
        // null and other types.
        ContractUtils.RequiresNotNull(other, nameof(other));

        // The same four properties as in GetHashCode.
        return Equals(PropertyElement, other.PropertyElement) && Equals(PropertyDescriptor, other.PropertyDescriptor) &&
               Equals(ServerDescriptor, other.ServerDescriptor) && Equals(NodeDescriptor, other.NodeDescriptor);
    }

    #endregion

    #region Private Methods

    /// <summary>
    /// Code Contracts invariant: the three descriptors must stay non-null, while PropertyElement is
    /// left out because null is allowed.
    /// </summary>
    [ContractInvariantMethod]
    [UsedImplicitly]
    private void ObjectInvariant()
    {
        Contract.Invariant(NodeDescriptor != null);
        Contract.Invariant(ServerDescriptor != null);
        Contract.Invariant(PropertyDescriptor != null);
    }

    #endregion    
}
