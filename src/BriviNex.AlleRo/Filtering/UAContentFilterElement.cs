using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Globalization;
using System.Linq;
using System.Runtime.InteropServices;
using System.Runtime.Serialization;
using System.Xml;
using System.Xml.Serialization;
using JetBrains.Annotations;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Collections.Generic.Internal.Extensions;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Runtime.Serialization.Extensions;
using BriviNex.BaseLib.Testing;
using BriviNex.BaseLib.Utilities.Internal;
using BriviNex.BaseLib.Xml.Extensions;

namespace BriviNex.EasyOpc.UA.Filtering;

/// <summary>
/// The filter criteria (an operator and its operands).
/// </summary>
[Serializable]
[ClassInterface(ClassInterfaceType.None)]
[ComDefaultInterface(typeof(ComTypes._UAContentFilterElement))]
[ComVisible(true)]
[CLSCompliant(true)]
[Description("The filter criteria (an operator and its operands).")]
[Designable]
[DisplayName("OPC-UA Content Filter Element")]
[XmlInclude(typeof(UAAttributeOperand))]
[XmlInclude(typeof(UALiteralOperand))]
[XmlInclude(typeof(UASimpleAttributeOperand))]
[KnownType(typeof(UAAttributeOperand))]
[KnownType(typeof(UALiteralOperand))]
[KnownType(typeof(UASimpleAttributeOperand))]
[Guid("8338C5EA-B5A1-4941-B0CF-D7471B8FF80B")]
[Instances("BriviNex.EasyOpcFactory.UA.Filtering.UAContentFilterElementInstances, BriviNex.EasyOpcFactory, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
[Tester("BriviNex.UnitTestLib.Testers.BinarySerializationTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
[Tester("BriviNex.UnitTestLib.Testers.CopyCtorTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
[Tester("BriviNex.UnitTestLib.Testers.DataContractSerializationTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
[Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
[Tester("BriviNex.UnitTestLib.Testers.DefaultValueDataMemberTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
[Tester("BriviNex.UnitTestLib.Testers.EqualityOperatorsTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
[Tester("BriviNex.UnitTestLib.Testers.EquivalenceTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
[Tester("BriviNex.UnitTestLib.Testers.InvalidValueDataMemberTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
[Tester("BriviNex.UnitTestLib.Testers.PropertyBehaviorTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
[Tester("BriviNex.UnitTestLib.Testers.ShouldSerializeTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
[Tester("BriviNex.UnitTestLib.Testers.ValidValueDataMemberTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
[Tester("BriviNex.UnitTestLib.Testers.XamlSerializationTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
[Tester("BriviNex.UnitTestLib.Testers.XmlSerializationTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
[TypeConverter(typeof(ExpandableObjectConverter))]
public sealed class UAContentFilterElement :
    UAFilterOperand,
    ComTypes._UAContentFilterElement
{
    #region Constructors

    /// <summary>
    /// Creates a new instance of the <see cref="UAContentFilterElement"/> class.
    /// </summary>
    public UAContentFilterElement()
        :
        this(DefaultFilterOperator, DefaultFilterOperands)
    {
    }

    /// <summary>
    /// Creates a new instance of the <see cref="UAContentFilterElement"/> class.
    /// </summary>
    /// <param name="contentFilterElement">The other content filter element to construct a key copy of.</param>
    /// <seealso cref="Clone"/>
    /// <remarks>Cannot construct a key copy of a cyclic element.</remarks>
    public UAContentFilterElement([NotNull] UAContentFilterElement contentFilterElement)
        :
        this(
            Always.PassThroughNonNull(contentFilterElement, nameof(contentFilterElement)).FilterOperator,
            new(RequireAcyclic(Always.PassThroughNonNull(contentFilterElement, nameof(contentFilterElement))).FilterOperands
                .Select(operand => (UAFilterOperand)((ICloneable)operand).Clone()).ToList()))
    {
        // The cycle is checked (RequireAcyclic) before the chained constructor clones any operand.
        // Each nested element is copied through this same constructor, so each level is checked as
        // the copy descends.
    }

    /// <summary>
    /// Creates a new instance of the <see cref="UAContentFilterElement"/> class.
    /// </summary>
    /// <param name="filterOperator">Filter operator to be evaluated.</param>
    /// <param name="filterOperands">Operands used by the selected operator.</param>
    public UAContentFilterElement(UAFilterOperator filterOperator, [NotNull, ItemNotNull] UAFilterOperandCollection filterOperands)
    {
        // The collection and every item in it must be non-null. The setter enforces the same rule,
        // so FilterOperands never holds a null.
        Always.RequiresAllNotNull(filterOperands, nameof(filterOperands));

        FilterOperator = filterOperator;
        // The collection is stored by reference, not copied. Later changes the caller makes to it
        // show up in this element.
        _filterOperands = filterOperands;
    }

    /// <summary>
    /// Creates a new instance of the <see cref="UAContentFilterElement"/> class from a <see cref="SerializationInfo"/>.
    /// </summary>
    /// <param name="info">The <see cref="SerializationInfo" /> with data.</param>
    /// <param name="context">The source for this deserialization.</param>
    private
        UAContentFilterElement([NotNull] SerializationInfo info, StreamingContext context)
        :
        base(Check.PassThroughNonNull(info, nameof(info)), context)
    {
        // These keys are the property names, and they must match the names written in
        // GetObjectData. Renaming a property changes the serialized key.
        FilterOperator = info.GetObject<UAFilterOperator>(nameof(FilterOperator));
        // A missing or null operand collection is not accepted here. The result is always a
        // non-null collection.
        _filterOperands = info.GetObjectNotNull<UAFilterOperandCollection>(nameof(FilterOperands));
    }

    #endregion

    #region Public Properties

    /// <summary>
    /// Collection of filter operands default value.
    /// </summary>
    /// <value>The default collection of filter operands.</value>
    [NotNull, ItemNotNull]
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public static UAFilterOperandCollection DefaultFilterOperands => new();

    #region "Set" properties

    /// <summary>
    /// Operands used by the selected operator.
    /// </summary>
    [Description("Operands used by the selected operator.")]
    [DisplayName("Filter Operands")]
    [PropertyBehavior(true)]
    [InvalidValue(null, typeof(ArgumentNullException))]
    [DataMember]
    public UAFilterOperandCollection FilterOperands
    {
        [Pure]
        get => _filterOperands;
        set
        {
            // This applies the same non-null rule as the constructor, for both the collection and
            // its items.
            Always.RequiresAllNotNull(value, nameof(value));

            // Like the constructor, this stores the caller's collection itself, not a copy.
            _filterOperands = value;
        }
    }

    #endregion

    #region "Get" properties

    /// <summary>
    /// Filter operator to be evaluated.
    /// </summary>
    /// <value>The filter element logical operator expressed as <see cref="UAFilterOperator"/>.</value>
    [Description("Filter operator to be evaluated.")]
    [DefaultValue(DefaultFilterOperator)]
    [DisplayName("Filter Operator")]
    [PropertyBehavior(true)]
    [DataMember]
    public UAFilterOperator FilterOperator
    {
        [Pure]
        get => _filterOperator;
        // Any operator value is accepted here without validation.
        set => _filterOperator = value;
    }

    /// <summary>
    /// Determines whether the content filter element contains any cycle.
    /// </summary>
    /// <value><b>True</b> if the current instance contains a cycle; <b>False</b> otherwise.</value>
    [Description("Determines whether the content filter element contains any cycle.")]
    [DisplayName("Is Cyclic")]
    [DefaultValue(false)]
    public bool IsCyclic
    {
        // This is true when this element can be reached again from inside its own operands,
        // directly or through nested elements. An element with no operands is never cyclic.
        [Pure]
        get => Contains(this);
    }

    #endregion

    /// <summary>
    /// Returns the total number of filter elements (of this filter element) that represent valid filter elements (all dependencies are checked).
    /// </summary>
    /// <value>
    /// A number of filter elements.
    /// 0, when filter element has no dependencies.
    /// -1 when filter element is invalid (because a cycle is detected).</value>
    public override int TotalElements
    {
        // A cyclic element reports -1 because summing the nested counts would follow the cycle and
        // never finish. Otherwise the base count is added to each operand's own total.
        [Pure]
        get =>
            (IsCyclic ?
                -1 :
                base.TotalElements + FilterOperands.Sum(operand => operand.TotalElements));
    }

    #endregion

    #region Operators

    /// <summary>
    /// Determines whether two <see cref="UAContentFilterElement"/> instances are equal.
    /// </summary>
    /// <param name="first">The first instance to compare.</param>
    /// <param name="second">The second instance to compare.</param>
    /// <returns><b>true</b> if the instances are equal; otherwise, <b>false</b>.</returns>
    public static bool operator ==([CanBeNull] UAContentFilterElement first, [CanBeNull] UAContentFilterElement second)
    {
        // A reference match also covers the case where both sides are null.
        if (ReferenceEquals(first, second))
        {
            return true;
        }
        // Exactly one side is null here, because two nulls were already handled above.
        if (first is null || second is null)
        {
            return false;
        }
        // Value equality from here on includes the operands of nested elements.
        return first.Equals(second);
    }

    /// <summary>
    /// Determines whether two <see cref="UAContentFilterElement"/> instances are not equal.
    /// </summary>
    /// <param name="first">The first instance to compare.</param>
    /// <param name="second">The second instance to compare.</param>
    /// <returns><b>true</b> if the instances are not equal; otherwise, <b>false</b>.</returns>
    public static bool operator !=([CanBeNull] UAContentFilterElement first, [CanBeNull] UAContentFilterElement second)
    {
        // Defined as the exact negation of ==, so the two operators always agree.
        return !(first == second);
    }

    #endregion

    #region Public Methods

    /// <summary>
    /// Determines whether the specified <see cref="Object" /> is equal to the current <see cref="Object" />.
    /// </summary>
    /// <param name="obj">The <see cref="Object" /> to compare with the current <see cref="Object" />.</param>
    /// <returns>
    ///    <b>true</b> if the specified <see cref="Object" /> is equal to the current <see cref="Object" />; otherwise, <b>false</b>.
    /// </returns>
    /// <remarks>
    /// Two filter elements are considered equal if they have an identical filter operator and identical filter operands. Any sub-filter elements
    /// are considered as well.
    /// </remarks>
    public override bool Equals(object obj)
    {
        if (ReferenceEquals(obj, null))
        {
            return false;
        }
        if (ReferenceEquals(this, obj))
        {
            return true;
        }
        // Only the exact runtime type is accepted. An object of any other type, including another
        // operand kind, is never equal.
        if (obj.GetType() != GetType())
        {
            return false;
        }
        return Equals((UAContentFilterElement)obj);
    }

    /// <summary>
    /// Determines whether the specified <see cref="UAContentFilterElement" /> is equal to the current <see cref="UAContentFilterElement" />.
    /// </summary>
    /// <param name="other">The <see cref="UAContentFilterElement" /> to compare with the current <see cref="UAContentFilterElement" />.</param>
    /// <returns>
    ///   <b>true</b> if the specified <see cref="UAContentFilterElement" /> is equal to the current <see cref="UAContentFilterElement" />; otherwise, <b>false</b>.
    /// </returns>
    /// <remarks>
    /// Two filter elements are considered equal if they have an identical filter operator and identical filter operands. Any sub-filter elements
    /// are considered as well.
    /// </remarks>
    public bool Equals([CanBeNull] UAContentFilterElement other)
    {
        if (other is null)
        {
            return false;
        }

        // Operator and count are compared first because they are cheap. Any mismatch ends the
        // comparison before nested elements are visited.
        if (other.FilterOperator != FilterOperator || other.FilterOperands.Count != FilterOperands.Count)
        {
            return false;
        }

        // When both elements are cyclic, walking the operands with SequenceEqual would follow the
        // cycle and never finish. Two cyclic elements with the same operator and operand count are
        // therefore treated as equal without comparing the operands themselves.
        if (other.IsCyclic && IsCyclic)
        {
            return true;
        }

        // Operands are compared pairwise in order, so the same operands in a different order are
        // not equal.
        return FilterOperands.SequenceEqual(other.FilterOperands);
    }

    /// <summary>
    /// Serves as a hash function for a particular type.
    /// </summary>
    /// <returns>
    /// A hash code for the current <see cref="T:System.Object" />.
    /// </returns>
    public override int GetHashCode()
    {
        // The hash must agree with Equals. Two cyclic elements count as equal on operator and
        // operand count alone, so their hash uses only the count. Hashing the elements of a cyclic
        // collection would also follow the cycle and never finish.
        return
            base.GetHashCode() * 397 ^
            FilterOperator.GetHashCode() ^
            (IsCyclic
                ? FilterOperands.Count.GetHashCode()
                : FilterOperands.HashCodeOfElements()) ^
            0;
    }

    /// <summary>
    /// Returns a <see cref="System.String"/> that represents this instance.
    /// </summary>
    /// <returns>
    /// A <see cref="System.String"/> that represents this instance.
    /// </returns>
    public override string ToString()
    {
        // The result is the operator followed by the operand count, for example "None/0" for a
        // default element. It uses the invariant culture, so the output does not change with
        // locale.
        return string.Format(CultureInfo.InvariantCulture, "{0}/{1}", FilterOperator, FilterOperands.Count);
    }

    /// <summary>
    /// Creates a new <see cref="T:System.Object" /> that is a deep copy of the current instance.
    /// </summary>
    /// <returns>
    /// A new <see cref="T:System.Object" /> that is a deep copy of this instance.
    /// </returns>
    /// <seealso cref="UAContentFilterElement(UAContentFilterElement)"/>
    public override object Clone()
    {
        // This goes through the copy constructor, so it inherits the rule that a cyclic element
        // cannot be copied.
        return DeepClone();
    }

    /// <summary>
    /// Populates a <see cref="SerializationInfo"/> with the data needed to serialize the target object.
    /// </summary>
    /// <param name="info">The <see cref="SerializationInfo"/> to populate with data.</param>
    /// <param name="context">The destination <see cref="StreamingContext"/> for this serialization.</param>
    public override void GetObjectData(SerializationInfo info, StreamingContext context)
    {
        Always.RequiresNotNull(info, nameof(info));

        // The base data is written first, and the deserializing constructor reads the base through
        // the base constructor before these two values.
        base.GetObjectData(info, context);
        // The key written here must match the key read in the deserializing constructor.
        info.AddValue(nameof(FilterOperator), FilterOperator);
        info.AddValue(nameof(FilterOperands), FilterOperands);
    }
    #endregion

    #region Explicitly Implemented Interface Members

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    string ComTypes._UAContentFilterElement.DisplayString
    {
        // COM clients see the same text as ToString.
        get => ToString();
    }

    #region Clone

    object ComTypes._UAContentFilterElement.Clone()
    {
        // COM clients get the same deep copy, with the same rule about cyclic elements.
        return DeepClone();
    }

    #endregion

    #region _Object

    // The base type's GetType is used, so COM clients get the actual runtime type of this object.
    Type ComTypes._UAContentFilterElement.GetType()
    {
        return base.GetType();
    }

    #endregion

    #endregion

    #region Internal & Private Methods

    // Determines whether this filter element nests specified filter element
    internal override bool Contains(UAContentFilterElement contentFilterElement)
    {
        // The base type gets the first chance to report containment before the operands are
        // searched.
        if (base.Contains(contentFilterElement))
        {
            return true;
        }

        // check for a cycle inside the filter operands
        return FilterOperands.Any(operand =>
            ReferenceEquals(operand, contentFilterElement) ||
            operand.Contains(contentFilterElement));
    }

    // Each call builds a new graph, in which every operand is cloned through its own Clone.
    [NotNull]
    private UAContentFilterElement DeepClone() =>
        new(this);

    // Returns the given element after requiring that it contains no cycle.
    [NotNull]
    private static UAContentFilterElement RequireAcyclic([NotNull] UAContentFilterElement contentFilterElement)
    {
        Always.Requires(!contentFilterElement.IsCyclic, "contentFilterElement.IsCyclic");
        return contentFilterElement;
    }

    /// <summary>
    /// Reads content of the current Xml element from the specified <see cref="XmlReader"/>.
    /// </summary>
    /// <param name="reader">An <see cref="XmlReader"/>.</param>
    protected override void ReadXmlElement(XmlReader reader)
    {
        // Elements are read in the order they are written: base content, then FilterOperator, then
        // the optional FilterOperands.
        base.ReadXmlElement(reader);
        // An absent FilterOperator element falls back to None, which matches the writer leaving
        // out the default value.
        FilterOperator = reader.ReadElementContentAsEnumWithDefault<UAFilterOperator>("FilterOperator", XmlNs, DefaultFilterOperator);
        // The writer leaves out an empty operand collection. So a missing FilterOperands element
        // is read as an empty collection, and the current one is cleared in place.
        if (reader.IsStartElement("FilterOperands", XmlNs))
        {
            FilterOperands = reader.DeserializeNotNull<UAFilterOperandCollection>("FilterOperands", XmlNs);
        }
        else
            FilterOperands.Clear();
    }

    /// <summary>
    /// Writes the content of the current Xml element to the specified <see cref="XmlWriter"/>.
    /// </summary>
    /// <param name="writer">An <see cref="XmlWriter"/>.</param>
    protected override void WriteXmlElement(XmlWriter writer)
    {
        // The write order must match the read order in ReadXmlElement.
        base.WriteXmlElement(writer);
        writer.WriteElementStringAsEnumWithDefault("FilterOperator", XmlNs, FilterOperator, DefaultFilterOperator);
        // Empty collections are left out, which keeps the XML minimal. The reader turns the
        // absence back into an empty collection.
        if (ShouldSerializeFilterOperands())
        {
            writer.Serialize("FilterOperands", XmlNs, FilterOperands);
        }
    }

    #endregion

    #region Protected & Private Properties

    // The XML namespace is the data contract namespace of this type, so the XML and data-contract
    // forms share one namespace.
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [NotNull]
    private string XmlNs => this.DataContractStaticNamespace();

    #endregion

    #region Object Invariant

    [UsedImplicitly]
    private void ObjectInvariant()
    {
    }
    #endregion

    #region Event handlers

    [OnDeserializing]
    private void OnDeserializingMethod(StreamingContext context)
    {
        // Constructors do not run during deserialization. Both fields are marked OptionalField, so
        // these defaults are what remain when the stream lacks them. This keeps the operand
        // collection from being left null.
        _filterOperands = DefaultFilterOperands;
        _filterOperator = DefaultFilterOperator;
    }

    #endregion

    #region Private Reset/ShouldSerialize methods for XmlSerializer

    private void ResetFilterOperands()
    {
        // This assigns a fresh empty collection, because DefaultFilterOperands creates a new
        // instance on each access.
        FilterOperands = DefaultFilterOperands;
    }

    // Used by WriteXmlElement to decide whether the operands element is written at all.
    private bool ShouldSerializeFilterOperands()
    {
        // Zero operands means the collection is the default and is not serialized.
        return FilterOperands.Count != 0;
    }

    #endregion

    #region Private Fields

    // None is the operator used by the parameterless constructor, assumed after deserialization,
    // and left out of XML when written.
    public const UAFilterOperator DefaultFilterOperator = UAFilterOperator.None;

    // This is never null after any constructor or deserialization, because every path assigns a
    // non-null collection.
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [NotNull, ItemNotNull]
    [OptionalField]
    private UAFilterOperandCollection _filterOperands;

    // When the field is missing from a stream, it keeps the None value set before deserialization.
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [OptionalField]
    private UAFilterOperator _filterOperator;

    #endregion
}
