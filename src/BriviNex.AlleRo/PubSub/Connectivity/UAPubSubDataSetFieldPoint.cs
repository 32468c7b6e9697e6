using System;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.Diagnostics;
using System.Drawing;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Runtime.Serialization;
using JetBrains.Annotations;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Extensions.Internal;
using BriviNex.BaseLib.Runtime.Serialization.Extensions;
using BriviNex.BaseLib.Testing;
using BriviNex.BaseLib.Utilities.Internal;
using BriviNex.BaseLib.Xml.Extensions;
using BriviNex.EasyOpc.UA.PubSub.Connectivity.Implementation;

namespace BriviNex.EasyOpc.UA.PubSub.Connectivity;

/// <summary>
/// An OPC-UA PubSub dataset field point.
/// </summary>
[Serializable]

[CLSCompliant(true)]
[ComVisible(false)]

[Description("An OPC-UA PubSub dataset field point.")]
[Designable]
[DisplayName("OPC-UA PubSub DataSet Field Point")]
[Tester("BriviNex.UnitTestLib.Testers.ShouldSerializeTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
[ToolboxBitmap(typeof(UAPubSubDataSetFieldPoint))]
[TypeConverter(typeof(UAPubSubDataSetFieldPointTypeConverter))]
[ValueControl("BriviNex.EasyOpc.UA.Forms.Connectivity.PubSub.UAPubSubDataSetFieldPointControl, BriviNex.EasyOpcForms, Version=5.84.374.1, Culture=neutral, PublicKeyToken=6faddca41dacb409", PageId = 0, Export = true)]
public class UAPubSubDataSetFieldPoint : BriviNex.BaseLib.Connectivity.Point.CommonPoint, IFormattable, INotifyPropertyChanged
{
    #region Construction

    /// <summary>
    /// Default constructor.
    /// </summary>
    public UAPubSubDataSetFieldPoint()
        : this(UADataSetSubscriptionDescriptor.Null, "")
    {
    }

    /// <summary>
    /// Constructor.
    /// </summary>
    /// <param name="dataSetFieldDescriptor">
    /// The descriptor of the dataset field to subscribe to.
    /// </param>
    public UAPubSubDataSetFieldPoint([NotNull] UADataSetFieldDescriptor dataSetFieldDescriptor)
    {
        Always.RequiresNotNull(dataSetFieldDescriptor);

        // With only a field descriptor given, the point gets a fresh subscription descriptor of
        // its own, not a shared one.
        _dataSetSubscriptionDescriptor = new UADataSetSubscriptionDescriptor();
        _dataSetFieldDescriptor = dataSetFieldDescriptor;
    }

    /// <summary>
    /// Constructor.
    /// </summary>
    /// <param name="dataSetSubscriptionDescriptor">
    /// The descriptor of the dataset to subscribe to.
    /// </param>
    /// <param name="dataSetFieldDescriptor">
    /// The descriptor of the dataset field to subscribe to.
    /// </param>
    public UAPubSubDataSetFieldPoint([NotNull] UADataSetSubscriptionDescriptor dataSetSubscriptionDescriptor, [NotNull] UADataSetFieldDescriptor dataSetFieldDescriptor)
    {
        Always.RequiresNotNull(dataSetSubscriptionDescriptor);
        Always.RequiresNotNull(dataSetFieldDescriptor);

        _dataSetSubscriptionDescriptor = dataSetSubscriptionDescriptor;
        _dataSetFieldDescriptor = dataSetFieldDescriptor;
    }

    /// <summary>
    /// Constructor from another instance.
    /// </summary>
    /// <param name="pubSubDataSetFieldPoint">
    /// The point to initialize this instance from.
    /// </param>
    public UAPubSubDataSetFieldPoint([NotNull] UAPubSubDataSetFieldPoint pubSubDataSetFieldPoint)
        : base(Always.PassThroughNonNull(pubSubDataSetFieldPoint))
    {
        // Both descriptors are rebuilt through their copy constructors, so the new point does not
        // share descriptor instances with the source. Clone relies on this for its deep copy.
        _dataSetSubscriptionDescriptor = new UADataSetSubscriptionDescriptor(pubSubDataSetFieldPoint.DataSetSubscriptionDescriptor);
        _dataSetFieldDescriptor = new UADataSetFieldDescriptor(pubSubDataSetFieldPoint.DataSetFieldDescriptor);
    }

    /// <summary>
    /// Constructor from serialization info and streaming context.
    /// </summary>
    /// <param name="info">
    /// The serialization info to create the instance from.
    /// </param>
    /// <param name="context">
    /// The serialization context to create the instance from.
    /// </param>
    protected UAPubSubDataSetFieldPoint([NotNull] SerializationInfo info, StreamingContext context)
        : base(Always.PassThroughNonNull(info), context)
    {
        // The keys are the property names, matching the names GetObjectData writes. Renaming
        // either property changes the key, and data saved under the old name then no longer loads.
        _dataSetSubscriptionDescriptor = info.GetObjectNotNull<UADataSetSubscriptionDescriptor>(nameof(DataSetSubscriptionDescriptor));
        _dataSetFieldDescriptor = info.GetObjectNotNull<UADataSetFieldDescriptor>(nameof(DataSetFieldDescriptor));
    }

    #endregion

    #region Operators

    /// <summary>
    /// Test whether two members of this type are equivalent.
    /// </summary>
    /// <param name="point1">
    /// The left operand of the comparison.
    /// </param>
    /// <param name="point2">
    /// The right operand of the comparison.
    /// </param>
    /// <returns>
    /// True if the objects are equivalent, false otherwise.
    /// </returns>
    public static bool operator ==([CanBeNull] UAPubSubDataSetFieldPoint point1, [CanBeNull] UAPubSubDataSetFieldPoint point2)
    {
        // This also covers both operands being null, which counts as equal.
        if (ReferenceEquals(point1, point2))
            return true;
        // Casting to object forces reference comparison here. Using == on the typed operands would
        // call this operator again and recurse.
        if (((object) point1 == null) || ((object) point2 == null))
            return false;
        return point1.Equals(point2);
    }

    /// <summary>
    /// Test whether two members of this type differ.
    /// </summary>
    /// <param name="point1">
    /// The left operand of the comparison.
    /// </param>
    /// <param name="point2">
    /// The right operand of the comparison.
    /// </param>
    /// <returns>
    /// True if the objects are not equivalent, false otherwise.
    /// </returns>
    public static bool operator !=([CanBeNull] UAPubSubDataSetFieldPoint point1, [CanBeNull] UAPubSubDataSetFieldPoint point2)
    {
        // Defined through == so both operators always agree on null handling and equality.
        return !(point1 == point2);
    }

    #endregion

    #region Properties

    #region Primary

    /// <inheritdoc />
    [Browsable(false)]
    [Category("[Advanced]")]
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [DefaultValue(true)]
    [Description("Specifies whether values extracted at the consumer side are writable using the read/modify/write algorithm. When disabled, the extracted point will be always read-only.")]
    [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
    [Display(AutoGenerateField = false, Order = 1007, ShortName = "Allow Read/Modify/Write")]
    [DisplayName("Allow Read/Modify/Write")]
    [EditorBrowsable(EditorBrowsableState.Never)]
    [PropertyBehavior(true)]
    [ValidValues(typeof(bool))]
    public bool AllowReadModifyAndWrite
    {
        // This only re-declares the base property, so its designer attributes can hide it from
        // browsing and designer serialization. Both accessors forward to the base unchanged.
        get => base.AllowReadModifyAndWrite;
        set => base.AllowReadModifyAndWrite = value;
    }

    /// <summary>
    /// The dataset field descriptor.
    /// </summary>
    [Category("General")]
    [Description("The dataset field descriptor.")]
    [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
    [DisplayName("DataSet Field Descriptor")]
    [PropertyBehavior(true)]
    [InvalidValue(null, typeof(ArgumentNullException))]
    [NotNull]
    public UADataSetFieldDescriptor DataSetFieldDescriptor
    {
        get => _dataSetFieldDescriptor;
        // Null is rejected, which keeps the non-null rule that ObjectInvariant asserts.
        set => _dataSetFieldDescriptor = Always.PassThroughNonNull(value);
    }

    /// <summary>
    /// The dataset subscription descriptor.
    /// </summary>
    [Category("General")]
    [Description("Describes the dataset to be subscribed to, in physical or logical terms.")]
    [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
    [DisplayName("Dataset Subscription Descriptor")]
    [PropertyBehavior(true)]
    [InvalidValue(null, typeof(ArgumentNullException))]
    [NotNull]
    public UADataSetSubscriptionDescriptor DataSetSubscriptionDescriptor
    {
        get => _dataSetSubscriptionDescriptor;
        // Null is rejected here too. Resetting goes through the Null descriptor, never a null
        // reference.
        set => _dataSetSubscriptionDescriptor = Always.PassThroughNonNull(value);
    }

    #endregion

    #endregion

    #region Methods

    #region Public Methods

    /// <summary>
    /// Test whether this instance is equivalent to another object instance.
    /// </summary>
    /// <param name="obj">
    /// The object to compare with this instance.
    /// </param>
    /// <returns>
    /// True if the objects are equivalent, false otherwise.
    /// </returns>
    public override bool Equals(object obj)
    {
        // The exact runtime type must match, not just assignability, so a derived point never
        // equals a base-typed one even when the shared fields agree.
        if ((obj == null) || (GetType() != obj.GetType()))
            return false;
        var other = (UAPubSubDataSetFieldPoint) obj;
        return Equals(other);
    }

    /// <summary>
    /// Test whether this instance is equivalent to another instance of this type.
    /// </summary>
    /// <param name="other">
    /// The object to compare with this instance.
    /// </param>
    /// <returns>
    /// True if the objects are equivalent, false otherwise.
    /// </returns>
    public bool Equals([CanBeNull] UAPubSubDataSetFieldPoint other)
    {
        if (other == null)
            return false;
        // Equality needs the base point state and both descriptors to match, compared with the
        // descriptor types' own == operators. GetHashCode hashes only the two descriptors, a
        // subset of these, so points that compare equal still share a hash code.
        return (base.Equals(other))
               && (other.DataSetSubscriptionDescriptor == DataSetSubscriptionDescriptor)
               && (other.DataSetFieldDescriptor == DataSetFieldDescriptor)
            ;
    }

    /// <summary>
    /// Serves as a hash function for a particular type.
    /// </summary>
    /// <returns>
    /// A hash code for this instance that is suitable for use in hashing algorithms and data structures such as a hash table.
    /// </returns>
    public override int GetHashCode()
    {
        // The hash XORs the two descriptor hashes. The base point state is left out, so points
        // that differ only there collide but stay consistent with Equals. The trailing XOR with 0
        // changes nothing.
        return
            DataSetSubscriptionDescriptor.GetHashCode()
            ^ DataSetFieldDescriptor.GetHashCode()
            ^ 0
            ;
    }

    /// <summary>
    /// Returns a string that represents the current object.
    /// </summary>
    /// <returns>
    /// A string that represents the current object.
    /// </returns>
    public override string ToString()
    {
        // A null format takes the long form, subscription descriptor plus field descriptor.
        return ToString(null, null);
    }

    /// <summary>
    /// Returns a string that represents the current object.
    /// </summary>
    /// <param name="format">
    /// Format in which to express the method's result.
    /// </param>
    /// <returns>
    /// A string that represents the current object.
    /// </returns>
    [NotNull]
    public string ToString([CanBeNull] string format)
    {
        return ToString(format, null);
    }

    #endregion

    #region Implementation of ICloneable

    /// <summary>
    /// Creates a new object that is a deep copy of the current instance.
    /// </summary>
    /// <returns>
    /// A new object that is a deep copy of this instance.
    /// </returns>
    public override object Clone()
    {
        return DeepClone();
    }

    #endregion

    #region Implementation of IFormattable

    /// <summary>
    /// Returns a string that represents the current object.
    /// </summary>
    /// <param name="format">
    /// Format in which to express the method's result.
    /// </param>
    /// <param name="formatProvider">
    /// Format provider.
    /// </param>
    /// <returns>
    /// A string that represents the current object.
    /// </returns>
    public string ToString([CanBeNull] string format, [CanBeNull] IFormatProvider formatProvider)
    {
        // With format "S" only the field descriptor text is returned. Any other format, including
        // null, prefixes the short form of the subscription descriptor, joined by "; ". For
        // example, a subscription text "A" and a field text "B" give "A; B".
        string dataSetFieldDescriptorString = DataSetFieldDescriptor.ToString(null, formatProvider);

        // "S" - short
        if (format == "S")
            return dataSetFieldDescriptorString;

        // Otherwise
        return DataSetSubscriptionDescriptor.ToString("S", formatProvider)
               + "; " + dataSetFieldDescriptorString;
    }

    #endregion

    #region Implementation of INotifyPropertyChanged interface

    /// <summary>
    /// Notify the client about a property change.
    /// </summary>
    [field: NonSerialized]
    [Browsable(false)]
    public event PropertyChangedEventHandler PropertyChanged;

    #endregion

    #region Protected Methods

    #region Overridables of BriviNex.BaseLib.Connectivity.Point.Point

    /// <summary>
    /// Populates a serialization info with the data needed to serialize the target object.
    /// </summary>
    /// <param name="info">
    /// The serialization info.
    /// </param>
    /// <param name="context">
    /// The serialization context.
    /// </param>
    public override void GetObjectData(SerializationInfo info, StreamingContext context)
    {
        Always.RequiresNotNull(info);

        base.GetObjectData(info, context);
        // The keys must stay the same as those read by the deserialization constructor.
        info.AddValue(nameof(DataSetSubscriptionDescriptor), DataSetSubscriptionDescriptor);
        info.AddValue(nameof(DataSetFieldDescriptor), DataSetFieldDescriptor);
    }

    /// <summary>
    /// Reads information about the point from the element.
    /// </summary>
    /// <param name="reader">
    /// The XML reader.
    /// </param>
    protected override void ReadXmlElement(System.Xml.XmlReader reader)
    {
        Always.RequiresNotNull(reader);

        // The base point's elements are read before this type's, in the same order WriteXmlElement
        // writes them. The reader is sequential, so the two orders must match.
        base.ReadXmlElement(reader);

        // A missing element falls back to the Null descriptor, the same value WriteXmlElement
        // leaves out. The round trip therefore restores omitted descriptors and never assigns
        // null, which the setters would reject.
        DataSetSubscriptionDescriptor = reader.DeserializeWithDefault<UADataSetSubscriptionDescriptor>("DataSetSubscriptionDescriptor", XmlNs, UADataSetSubscriptionDescriptor.Null);
        DataSetFieldDescriptor = reader.DeserializeWithDefault<UADataSetFieldDescriptor>("DataSetFieldDescriptor", XmlNs, UADataSetFieldDescriptor.Null);
    }

    /// <summary>
    /// Writes information about the point to the element.
    /// </summary>
    /// <param name="writer">
    /// The XML writer.
    /// </param>
    protected override void WriteXmlElement(System.Xml.XmlWriter writer)
    {
        Always.RequiresNotNull(writer);

        // The base elements come first, then the subscription descriptor, then the field
        // descriptor. ReadXmlElement consumes them in this order.
        base.WriteXmlElement(writer);

        // A descriptor equal to its Null default is not written. ReadXmlElement supplies the same
        // default when the element is absent.
        writer.SerializeWithDefault("DataSetSubscriptionDescriptor", XmlNs, DataSetSubscriptionDescriptor, UADataSetSubscriptionDescriptor.Null);
        writer.SerializeWithDefault("DataSetFieldDescriptor", XmlNs, DataSetFieldDescriptor, UADataSetFieldDescriptor.Null);
    }

    #endregion

    #region Implementation of IStringListStreamable

    /// <summary>
    /// Redirects to a non-supported method, since this component is not supposed to be serialized this way.
    /// </summary>
    /// <param name="stringList">
    /// List of strings to read the parameters from.
    /// </param>
    /// <exception cref="BriviNex.BaseLib.Runtime.Serialization.NotSupportedSerializationException">
    /// This method is not supported.
    /// </exception>
    public override void ReadStringList(System.Collections.Generic.IList<string> stringList)
    {
        Always.RequiresAllNotNull(stringList);

        // String-list streaming always throws for this type. The argument is still checked first,
        // so a null list fails argument validation before reaching this exception.
        throw new BriviNex.BaseLib.Runtime.Serialization.NotSupportedSerializationException().SetErrorId("BriviNex.{CDF8C210}");
    }

    /// <summary>
    /// Redirects to a non-supported method, since this component is not supposed to be serialized this way.
    /// </summary>
    /// <param name="stringList">
    /// List of strings to write the parameters to.
    /// </param>
    /// <param name="isLast">
    /// Specifies whether this is the last item on the string list.
    /// </param>
    /// <exception cref="BriviNex.BaseLib.Runtime.Serialization.NotSupportedSerializationException">
    /// This method is not supported.
    /// </exception>
    public override void WriteStringList(System.Collections.Generic.IList<string> stringList, bool isLast)
    {
        Always.RequiresAllNotNull(stringList);

        // Writing to a string list always throws, after the same argument check as ReadStringList.
        throw new BriviNex.BaseLib.Runtime.Serialization.NotSupportedSerializationException().SetErrorId("BriviNex.{972673CE}");
    }

    #endregion

    #region For internal use only

    /// <summary>
    /// Used to notify the client about a property change.
    /// </summary>
    /// <param name="propertyName">
    /// The optional name of the property
    /// </param>
    protected void OnPropertyChanged([CanBeNull, CallerMemberName] string propertyName = null)
    {
        // The propertyName parameter takes the caller's member name when it is omitted. Nothing is
        // raised when there are no subscribers.
        PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
    }

    #endregion

    #endregion

    #region Private Methods

    /// <summary>
    /// The host XML namespace.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [NotNull]
    private string XmlNs => this.DataContractStaticNamespace();

    /// <summary>
    /// Make a deep copy of this instance.
    /// </summary>
    /// <returns>
    /// A new object that is a deep copy of this instance.
    /// </returns>
    [NotNull]
    private UAPubSubDataSetFieldPoint DeepClone()
    {
        // The copy constructor performs the deep copy of both descriptors.
        return new UAPubSubDataSetFieldPoint(this);
    }

    /// <summary>
    /// The contract tooling reaches this method only by name, so it stays even with no visible
    /// callers.
    /// </summary>
    [UsedImplicitly]
    private void ObjectInvariant()
    {
        // Every constructor and setter must leave both descriptor fields non-null.
        Debug.Assert(_dataSetSubscriptionDescriptor != null);
        Debug.Assert(_dataSetFieldDescriptor != null);
    }

    #region For internal use only

    // Property reset and "ShouldSerialize" methods for PropertyGrid
    // ReSharper disable UnusedMember.Local

    private void ResetDataSetFieldDescriptor()
    {
        // PropertyGrid calls this through a name-based convention. It resets the field descriptor
        // to its Null value, not to null.
        DataSetFieldDescriptor = UADataSetFieldDescriptor.Null;
    }

    private bool ShouldSerializeDataSetFieldDescriptor()
    {
        // PropertyGrid shows the value as changed, and persists it, only when it is not the Null
        // descriptor.
        return !DataSetFieldDescriptor.IsNull;
    }

    private void ResetDataSetSubscriptionDescriptor()
    {
        DataSetSubscriptionDescriptor = UADataSetSubscriptionDescriptor.Null;
    }

    /// <summary>
    /// The test uses the descriptor type's != operator against Null.
    /// </summary>
    private bool ShouldSerializeDataSetSubscriptionDescriptor()
    {
        return DataSetSubscriptionDescriptor != UADataSetSubscriptionDescriptor.Null;
    }

    // ReSharper restore UnusedMember.Local

    #endregion

    #endregion

    #endregion

    #region Instance Fields

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [NotNull]
    private UADataSetSubscriptionDescriptor _dataSetSubscriptionDescriptor;

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [NotNull]
    private UADataSetFieldDescriptor _dataSetFieldDescriptor;

    #endregion
}
