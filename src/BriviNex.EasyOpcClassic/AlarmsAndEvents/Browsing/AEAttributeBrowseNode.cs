using System;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.Diagnostics.CodeAnalysis;
using System.Diagnostics.Contracts;
using System.Globalization;
using System.Runtime.InteropServices;
using JetBrains.Annotations;
using BriviNex.BaseLib;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Diagnostics.Contracts;
using BriviNex.BaseLib.Facets;
using BriviNex.BaseLib.Testing;
using BriviNex.EasyOpc.AlarmsAndEvents.AddressSpace;

namespace BriviNex.EasyOpc.AlarmsAndEvents.Browsing
{
/// <summary>
/// OPC-A&amp;E attribute browse node.
/// </summary>
/// <exclude />
[ComVisible(false)]
[Designable]
[Facet("BriviNex.EasyOpc.AlarmsAndEvents.Forms.Browsing.Internal.AEAttributeBrowseNodeContent, BriviNex.EasyOpcForms, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409",
    typeof(BriviNex.BaseLib.Media.IContent),
    "{A1DB0591-3E22-43A2-A072-2B76C04BE0C0}")]
[Tester("BriviNex.UnitTestLib.Testers.DefaultValueDataMemberTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
[TypeConverter(typeof(ExpandableObjectConverter))]
[SuppressMessage("ReSharper", "AutoPropertyCanBeMadeGetOnly.Local")]
public class AEAttributeBrowseNode : IAECategoryBrowseNode
{
    /// <summary>
    /// OPC-A&amp;E attribute browse node constructor.
    /// </summary>
    /// <param name="serverDescriptor">
    ///   OPC server descriptor. Must not be <c>null</c>.
    /// </param>
    public AEAttributeBrowseNode([NotNull] ServerDescriptor serverDescriptor, long categoryId, long attributeId)
        : this(serverDescriptor, categoryId, attributeId, default(BriviNex.EasyOpc.AlarmsAndEvents.AddressSpace.AEAttributeElement))
    {
        // The null check here runs only after the chained constructor, which checks the same
        // argument itself.
        ContractUtils.RequiresNotNull(serverDescriptor, nameof(serverDescriptor));
    }

    /// <summary>
    /// OPC-A&amp;E attribute browse node constructor.
    /// </summary>
    /// <param name="serverDescriptor">
    ///   OPC server descriptor. Must not be <c>null</c>.
    /// </param>
    /// <param name="attributeElement">
    ///   Attribute information. Must not be <c>null</c>.
    /// </param>
    internal AEAttributeBrowseNode([NotNull] ServerDescriptor serverDescriptor, long categoryId,
        [NotNull] AEAttributeElement attributeElement)
        : this(serverDescriptor, categoryId, attributeElement.AttributeId, attributeElement)
    {
        ContractUtils.RequiresNotNull(serverDescriptor, nameof(serverDescriptor));
        ContractUtils.RequiresNotNull(attributeElement, nameof(attributeElement));
    }

    /// <summary>
    /// OPC-A&amp;E attribute browse node constructor.
    /// </summary>
    /// <param name="serverDescriptor">
    ///   OPC server descriptor. Must not be <c>null</c>.
    /// </param>
    /// <param name="attributeId">
    ///   The attribute ID.
    /// </param>
    /// <param name="attributeElement">
    ///   Attribute information. Can be <c>null</c>.
    /// </param>
    private AEAttributeBrowseNode([NotNull] ServerDescriptor serverDescriptor, long categoryId,
        long attributeId, [CanBeNull] AEAttributeElement attributeElement)
    {
        ContractUtils.RequiresNotNull(serverDescriptor, nameof(serverDescriptor));

        ServerDescriptor = serverDescriptor;
        CategoryId = categoryId;
        AttributeId = attributeId;
        // The element may be null; in that case only the IDs identify the attribute.
        AttributeElement = attributeElement;
    }

    /// <summary>
    /// Equality operator.
    /// </summary>
    public static bool operator ==([CanBeNull] AEAttributeBrowseNode left, [CanBeNull] AEAttributeBrowseNode right)
    {
        return Equals(left, right);
    }

    /// <summary>
    /// Inequality operator.
    /// </summary>
    public static bool operator !=([CanBeNull] AEAttributeBrowseNode left, [CanBeNull] AEAttributeBrowseNode right)
    {
        return !Equals(left, right);
    }

    /// <summary>
    /// The event category ID.
    /// </summary>
    [InvalidValue(long.MinValue, typeof(ArgumentOutOfRangeException))]
    [InvalidValue(int.MinValue, typeof(ArgumentOutOfRangeException))]
    [InvalidValue(-2000, typeof(ArgumentOutOfRangeException))]
    [InvalidValue(-1, typeof(ArgumentOutOfRangeException))]
    [InvalidValue(0x100000000, typeof(ArgumentOutOfRangeException))]
    [InvalidValue(0x7fffffffffffffff, typeof(ArgumentOutOfRangeException))]
    [ValidValue(0L)]
    [ValidValue(1L)]
    [ValidValue(1000L)]
    [ValidValue(99999999L)]
    [ValidValue(0xfffffffeL)]
    [ValidValue(0xffffffffL)]
    [SuppressMessage("BriviNex.VSI", "CX5201:DefaultValueSupport")]
    [Description("Gets the event category ID.")]
    public long CategoryId { get; private set; }

    /// <summary>
    /// Get the information about the OPC-A&amp;E category.
    /// </summary>
    [Description("Gets the information about the OPC-A&amp;E category.")]
    [DefaultValue(null)]
    public AECategoryElement CategoryElement => null;

    /// <summary>
    /// Gets the OPC server descriptor.
    /// </summary>
    [NotNull]
    [SuppressMessage("BriviNex.VSI", "CX5201:DefaultValueSupport")]
    [Description("Gets the OPC server descriptor.")]
    public ServerDescriptor ServerDescriptor { get; private set; }

    /// <summary>
    /// Get the information about the OPC-A&amp;E attribute.
    /// </summary>
    [Description("Gets the information about the OPC-A&amp;E attribute.")]
    [DefaultValue(null)]
    [CanBeNull]
    public AEAttributeElement AttributeElement { get; private set; }

    /// <summary>
    /// The event attribute ID.
    /// </summary>
    [InvalidValue(long.MinValue, typeof(ArgumentOutOfRangeException))]
    [InvalidValue(int.MinValue, typeof(ArgumentOutOfRangeException))]
    [InvalidValue(-2000, typeof(ArgumentOutOfRangeException))]
    [InvalidValue(-1, typeof(ArgumentOutOfRangeException))]
    [InvalidValue(0x100000000, typeof(ArgumentOutOfRangeException))]
    [InvalidValue(0x7fffffffffffffff, typeof(ArgumentOutOfRangeException))]
    [ValidValue(0L)]
    [ValidValue(1L)]
    [ValidValue(1000L)]
    [ValidValue(99999999L)]
    [ValidValue(0xfffffffeL)]
    [ValidValue(0xffffffffL)]
    [SuppressMessage("BriviNex.VSI", "CX5201:DefaultValueSupport")]
    [Description("Gets the event attribute ID.")]
    public long AttributeId { get; private set; }

    /// <summary>
    /// Returns the attribute ID of this instance as a string.
    /// </summary>
    public override string ToString()
    {
        // The ID is formatted in the current culture, so the text can differ from one machine to
        // another.
        return AttributeId.ToString(CultureInfo.CurrentCulture);
    }

    /// <summary>
    /// Returns a value indicating whether this instance is equal to a specified <see cref="System.Object"/> value.
    /// </summary>
    /// <param name="obj">An object to compare to this instance.</param>
    /// <returns>
    ///   <c>true</c> if <paramref name="obj"/> is an instance of <see cref="AEAttributeBrowseNode"/>
    ///   and equals the value of this instance; otherwise, <c>false</c>.
    /// </returns>
    public override bool Equals([CanBeNull] object obj)
    {
        if (obj == null)
            return false;

        if (ReferenceEquals(this, obj))
            return true;

        // An exact type check, as in AENodeBrowseFilter, so instances of a derived type never
        // equal base instances.
        if (obj.GetType() != GetType())
            return false;

        return Equals((AEAttributeBrowseNode) obj);
    }

    /// <summary>
    /// Returns the hash code for this instance.
    /// </summary>
    /// <returns>A 32-bit signed integer that is the hash code for this instance.</returns>
    public override int GetHashCode()
    {
        // unchecked lets the multiply by 397 wrap instead of throwing when overflow checking is
        // on; each step mixes in one more field.
        unchecked
        {
            int hashCode = ServerDescriptor.GetHashCode();
            hashCode = (hashCode*397) ^ CategoryId.GetHashCode();
            hashCode = (hashCode*397) ^ AttributeId.GetHashCode();
            // A null element adds 0, so two nodes with equal IDs and no element hash alike,
            // matching Equals.
            hashCode = (hashCode*397) ^ (AttributeElement?.GetHashCode() ?? 0);
            return hashCode;
        }
    }

    /// <summary>
    /// Determines whether the specified <see cref="System.Object"/> is equal to a specified object.
    /// </summary>
    /// <param name="other">An object to compare with this instance.</param>
    /// <returns>
    ///   <c>true</c> if the specified <paramref name="other"/> object is equal to this instance; otherwise, <c>false</c>.
    /// </returns>
    [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
    protected bool Equals([NotNull] AEAttributeBrowseNode other)
    {
        ContractUtils.RequiresNotNull(other, nameof(other));

        // The element takes part in equality, so a node built from IDs alone does not equal one
        // built from an element with the same IDs.
        return
            // Instance members
            (AttributeId == other.AttributeId) &&
                (CategoryId == other.CategoryId) &&
                (ServerDescriptor == other.ServerDescriptor) &&
                 Equals(AttributeElement, other.AttributeElement)
            ;
    }

    /// <summary>
    /// The object invariant method.
    /// </summary>
    [ContractInvariantMethod]
    [UsedImplicitly]
    private void ObjectInvariant()
    {
        Contract.Invariant(ServerDescriptor != null);
    }
}

} // namespace BriviNex.EasyOpc.AlarmsAndEvents.Browsing
