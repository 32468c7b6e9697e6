namespace BriviNex.EasyOpc.UA.PubSub;

using System;
using System.Runtime.InteropServices;
using System.Diagnostics;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using System.Xml;
using System.Xml.Serialization;
using JetBrains.Annotations;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Testing;
using BriviNex.BaseLib.Utilities.Internal;
using BriviNex.BaseLib.Xml.Extensions;
using BriviNex.EasyOpc.UA.AddressSpace;
using BriviNex.EasyOpc.UA.PubSub.Configuration;
using BriviNex.EasyOpc.UA.PubSub.ComTypes;

/// <summary>
/// Descriptor for a dataset writer (using a physical Id, or logical name).
/// </summary>
[ComDefaultInterface(typeof(_UADataSetWriterDescriptor))]
[ClassInterface(ClassInterfaceType.None)]
[ComVisible(true)]
[DesignableAttribute]
[Description("Descriptor for a dataset writer (using a physical Id, or logical name).")]
[DisplayName("OPC UA DataSet Writer Descriptor")]
[Guid("A41F2B7E-1CA2-4C35-ADC8-F53CEDDB4B30")]
[Serializable]
[TypeConverter(typeof(BriviNex.EasyOpc.UA.PubSub.Implementation.UADataSetWriterDescriptorConverter))]
public sealed class UADataSetWriterDescriptor : UAPubSubObjectDescriptor, _UADataSetWriterDescriptor
{
    /// <summary>
    /// Constructor.
    /// </summary>
    public UADataSetWriterDescriptor()
    {
    }
        
    /// <summary>
    /// Constructor.
    /// </summary>
    public UADataSetWriterDescriptor(int dataSetWriterId) : this("", dataSetWriterId)
    {
    }

    /// <summary>
    /// Constructor.
    /// </summary>
    public UADataSetWriterDescriptor([NotNull] string name) : base(Always.PassThroughNonNull(name, nameof(name)))
    {
    }

    /// <summary>
    /// Constructor.
    /// </summary>
    [Throws(typeof(ArgumentOutOfRangeException))]
    public UADataSetWriterDescriptor([NotNull] string name, [ValueLimits(0, 65535)] int dataSetWriterId) : base(Always.PassThroughNonNull(name, nameof(name)))
    {
        // Writer IDs are limited to 16 bits; 0 is allowed but means the descriptor has no physical
        // ID.
        Always.Requires<ArgumentOutOfRangeException>(dataSetWriterId is >= 0 and <= 65535, nameof(dataSetWriterId));
        _dataSetWriterId = dataSetWriterId;
    }

    /// <summary>
    /// Constructor.
    /// </summary>
    public UADataSetWriterDescriptor([NotNull] UADataSetWriterDescriptor dataSetWriterDescriptor) : base(Always.PassThroughNonNull(dataSetWriterDescriptor, nameof(dataSetWriterDescriptor)))
    {
        // The base constructor copies the shared data; only the ID needs copying here.
        _dataSetWriterId = dataSetWriterDescriptor.DataSetWriterId;
    }

    internal UADataSetWriterDescriptor([NotNull] UADataSetWriterElement dataSetWriterElement) : base((UAPubSubObjectElement)Check.PassThroughNonNull(dataSetWriterElement, nameof(dataSetWriterElement)))
    {
        // Goes through the property setter, so an element ID outside 0..65535 throws
        // ArgumentOutOfRangeException.
        DataSetWriterId = dataSetWriterElement.DataSetWriterId;
    }

    /// <summary>
    /// Represents a null dataset writer descriptor.
    /// </summary>
    [NotNull]
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public static UADataSetWriterDescriptor Null => new UADataSetWriterDescriptor();

    /// <summary>
    /// Overloaded equality operator.
    /// </summary>
    public static bool operator ==([CanBeNull] UADataSetWriterDescriptor left, [CanBeNull] UADataSetWriterDescriptor right)
    {
        return Equals(left, right);
    }

    /// <summary>
    /// Overloaded inequality operator.
    /// </summary>
    public static bool operator !=([CanBeNull] UADataSetWriterDescriptor left, [CanBeNull] UADataSetWriterDescriptor right)
    {
        return !Equals(left, right);
    }

    /// <summary>
    /// Implicit conversion from Int32.
    /// </summary>
    [CanBeNull]
    [Throws(typeof(ArgumentOutOfRangeException))]
    public static implicit operator UADataSetWriterDescriptor([ValueLimits(0, 65535)] int dataSetWriterId)
    {
        Always.Requires<ArgumentOutOfRangeException>(dataSetWriterId is >= 0 and <= 65535, nameof(dataSetWriterId));

        return FromInt32(dataSetWriterId);
    }

    /// <summary>
    /// Implicit conversion from a (possibly null) String.
    /// </summary>
    [CanBeNull]
    [ContractAnnotation("null => null; notnull => notnull")]
    public static implicit operator UADataSetWriterDescriptor([CanBeNull] string name)
    {
        return FromString(name);
    }

    /// <summary>
    /// Conversion from Int32.
    /// </summary>
    [NotNull]
    [Throws(typeof(ArgumentOutOfRangeException))]
    public static UADataSetWriterDescriptor FromInt32([ValueLimits(0, 65535)] int dataSetWriterId)
    {
        Always.Requires<ArgumentOutOfRangeException>(dataSetWriterId is >= 0 and <= 65535, nameof(dataSetWriterId));

        return new UADataSetWriterDescriptor(dataSetWriterId);
    }

    /// <summary>
    /// Conversion from a (possibly null) String.
    /// </summary>
    [CanBeNull]
    [ContractAnnotation("null => null; notnull => notnull")]
    public static UADataSetWriterDescriptor FromString([CanBeNull] string name)
    {
        // Null maps to null rather than to an empty descriptor, as the contract annotation states.
        return name == null ? null : new UADataSetWriterDescriptor(name);
    }

    /// <summary>
    /// The (physical, numerical) dataset writer Id, if available.
    /// </summary>
    /// <remarks>
    /// <para>
    /// Dataset writer Id is physical identifier of a dataset writer on a PubSub connection.
    /// </para>
    /// </remarks>
    /// <seealso cref="HasDataSetWriterId"/>
    [Category("General")]
    [DefaultValue(0)]
    [Description("The (physical, numerical) dataset writer Id, if available.")]
    [DisplayName("Dataset Writer Id")]
    [PropertyBehavior(true)]
    [ValueLimits(0, 65535)]
    public int DataSetWriterId
    {
        get => _dataSetWriterId;

        [Throws(typeof(ArgumentOutOfRangeException))]
        set
        {
            Always.Requires<ArgumentOutOfRangeException>(value is >= 0 and <= 65535, nameof(value));
            _dataSetWriterId = value;
        }
    }
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private int _dataSetWriterId;

    /// <summary>
    /// Determines whether there is a physical dataset writer Id in this dataset writer descriptor.
    /// </summary>
    /// <remarks>
    /// <para>
    /// Dataset writer Id is physical identifier of a dataset writer on a PubSub connection.
    /// </para>
    /// </remarks>
    [Category("Classification")]
    [DefaultValue(false)]
    [Description("Determines whether there is a physical dataset writer Id in this dataset writer descriptor.")]
    [DisplayName("Has Dataset Writer Id")]
    public bool HasDataSetWriterId => DataSetWriterId != 0;

    /// <summary>
    /// Determines whether this object represents a null dataset writer descriptor.
    /// </summary>
    [Category("Classification")]
    [DefaultValue(true)]
    [Description("Determines whether this object represents a null dataset writer descriptor.")]
    [DisplayName("Is Null")]
    public override bool IsNull => base.IsNull && !HasDataSetWriterId && !HasDataSetIndex;

    /// <summary>
    /// Determines whether the specified System.Object is equal to the current System.Object.
    /// </summary>
    public override bool Equals(object obj)
    {
        if (obj == null)
        {
            return false;
        }
        if (ReferenceEquals(this, obj))
        {
            return true;
        }

        // Only exact descriptor instances compare equal; the class is sealed, so no subclass can
        // take part.
        if (!(obj is UADataSetWriterDescriptor other))
        {
            return false;
        }
        return Equals(other);
    }

    /// <summary>
    /// Serves as the default hash function. 
    /// </summary>
    public override int GetHashCode()
    {
        unchecked
        {
            // The base hash is multiplied by 397 and XORed with the ID; unchecked lets the
            // multiplication wrap instead of throwing on overflow.
            return base.GetHashCode() * 397 ^ _dataSetWriterId;
        }
    }

    /// <summary>
    /// Determines whether this PubSub object descriptor is strictly physical with specified transport profile URI string.
    /// </summary>
    [Category("Classification")]
    [DefaultValue(true)]
    [Description("Determines whether this PubSub object descriptor is strictly physical with specified transport profile URI string.")]
    [DisplayName("Is Strictly Physical")]
    [MustUseReturnValue]
    [Pure]
    [Throws(typeof(ArgumentNullException))]
    public override bool IsStrictlyPhysical(string transportProfileUriString, bool assumeTopicTree)
    {
        Always.RequiresNotNull(transportProfileUriString, nameof(transportProfileUriString));

        if (assumeTopicTree)
        {
            // Under a topic tree the descriptor counts as physical whatever it holds.
            return true;
        }

        // Note: We could write transportProfileUriString.IsAnyOf(...), but that would not completely inline.
        if (UAPubSubUtilities.TransportPossiblyUsesJson(transportProfileUriString))
        {
            // JSON transports carry the name as well, so a name alone still counts as physical.
            return true;
        }

        // Else default.
        return base.IsStrictlyPhysical(transportProfileUriString, assumeTopicTree);
    }

    /// <summary>
    /// Makes this descriptor logical.
    /// </summary>
    public void Logicalize()
    {
        // ID 0 is the "no ID" value, so afterwards only the name or index can identify the writer.
        DataSetWriterId = 0;
    }

    /// <summary>
    /// Makes this descriptor physical.
    /// </summary>
    [Throws(typeof(ArgumentNullException))]
    [Throws(typeof(InvalidOperationException))]
    public override void Physicalize(string transportProfileUriString, bool assumeTopicTree, bool force)
    {
        Always.RequiresNotNull(transportProfileUriString, nameof(transportProfileUriString));
        // Unless forced, a descriptor that still needs resolution cannot be made physical, because
        // dropping the name would leave it with no identity.
        Always.RequiresState(force || !RequiresResolution(transportProfileUriString, assumeTopicTree));

        if (assumeTopicTree)
        {
            // Under a topic tree the name is part of the physical address, so nothing is removed.
            return;
        }

        // Force name removal by default; however not when using JSON encodings, where name actually makes it through the physical identification.
        if (!UAPubSubUtilities.TransportPossiblyUsesJson(transportProfileUriString))
        {
            // With a transport that cannot carry JSON, the name is cleared so that only the
            // numeric ID identifies the writer; JSON transports keep the name.
            Name = string.Empty;
        }
    }

    /// <summary>
    /// Determines whether this descriptor requires a (non-trivial) resolution.
    /// </summary>
    [Category("Classification")]
    [DefaultValue(false)]
    [MustUseReturnValue]
    public override bool RequiresResolution(string transportProfileUriString, bool assumeTopicTree)
    {
        Always.RequiresNotNull(transportProfileUriString, nameof(transportProfileUriString));

        // If name is available, and not assumed to be a MQTT topic tree broken into objects, resolution is still needed.
        return HasName && !HasDataSetWriterId && !assumeTopicTree;
    }

    /// <summary>
    /// Creates a duplicate of the current object.
    /// </summary>
    public override object Clone()
    {
        return DeepClone();
    }

    /// <summary>
    /// Converts the value of this object to its equivalent string representation.
    /// </summary>
    public override string ToString(string format, IFormatProvider formatProvider)
    {
        if (format == "S")
        {
            // Short form shows the ID when nonzero, otherwise the name in parentheses, e.g. ID 5
            // gives "5" and name "W1" with no ID gives "(W1)".
            string s = HasDataSetWriterId ? DataSetWriterId.ToString(formatProvider) : HasName ? $"({Name})" : string.Empty;
            if (string.IsNullOrEmpty(s) && HasDataSetIndex)
            {
                // Index Has no natural "short value" form, use the whole thing.
                s = ((FormattableString)$"@{DataSetIndex}").ToString(formatProvider);
            }
            return s;
        }

        // General format - this should always parse and resolve.
        {
            // General form joins ID, name and index, e.g. ID 5, name "W1", index 2 gives
            // "5(W1)@2"; name only gives "W1"; index only gives "@2".
            string s = HasDataSetWriterId ? DataSetWriterId.ToString(formatProvider) : string.Empty;
            if (HasName)
            { 
                s = HasDataSetWriterId ? s + ((FormattableString)$"({Name})").ToString(formatProvider) : Name;
            }
            if (HasDataSetIndex)
            {
                s += ((FormattableString)$"@{DataSetIndex}").ToString(formatProvider);
            }
            return s;
        }
    }

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    string _UADataSetWriterDescriptor.DisplayString => ToString();

    bool _UADataSetWriterDescriptor.IsStrictlyPhysical(string transportProfileUriString, bool assumeTopicTree)
    {
        // COM callers may pass null; it is turned into an empty string so the non-null
        // precondition of the public method does not throw.
        return IsStrictlyPhysical(transportProfileUriString ?? "", assumeTopicTree);
    }

    void _UADataSetWriterDescriptor.Physicalize(string transportProfileUriString, bool assumeTopicTree, bool force)
    {
        // Null from COM becomes an empty string, for the same reason as above.
        Physicalize(transportProfileUriString ?? "", assumeTopicTree, force);
    }

    protected override void ReadXmlElement(XmlReader reader)
    {
        base.ReadXmlElement(reader);
        // Base elements are read first; the ID element is read after them and defaults to 0 when
        // absent, so XML must keep this element order.
        DataSetWriterId = reader.ReadElementContentAsIntWithDefault("DataSetWriterId", XmlNs, 0);
    }

    protected override void WriteXmlElement(XmlWriter writer)
    {
        base.WriteXmlElement(writer);
        // An ID of 0 is written as the default, matching the reader's default, so a round trip
        // keeps 0 meaning "no ID".
        writer.WriteElementStringAsIntWithDefault("DataSetWriterId", XmlNs, DataSetWriterId, 0);
    }

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal bool HasDataSetIndex => DataSetIndex != -1;

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal int DataSetIndex
    {
        get
        {
            // The index lives in the custom property dictionary rather than in a field, so it is
            // copied and compared together with the base class data.
            var qualifiedName = new UAQualifiedName(UADataSetReaderDataCustomPropertyNames.DataSetIndex);
            object value;
            if (!CustomPropertyValueDictionary.TryGetValue(qualifiedName, out value))
            {
                return -1;
            }
            if (value is not int i)
            {
                return -1;
            }
            // Missing values, non-integer values and negative values all read as -1, which means
            // "no index".
            return i >= 0 ? i : -1;
        }
        set
        {
            var qualifiedName = new UAQualifiedName(UADataSetReaderDataCustomPropertyNames.DataSetIndex);
            // Any negative value removes the entry, so -1 never gets stored.
            if (value >= 0)
            {
                CustomPropertyValueDictionary[qualifiedName] = value;
            }
            else
            {
                CustomPropertyValueDictionary.Remove(qualifiedName);
            }
        }
    }

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [NotNull]
    private string XmlNs
    {
        get => ObjectUtilities.DataContractStaticNamespace<UADataSetWriterDescriptor>(this);
    }

    [NotNull]
    private UADataSetWriterDescriptor DeepClone()
    {
        return new UADataSetWriterDescriptor(this);
    }

    private bool Equals([NotNull] UADataSetWriterDescriptor other)
    {
        // Two descriptors are equal only when the base data and the ID both match.
        return base.Equals(other) && _dataSetWriterId == other._dataSetWriterId;
    }

    #region [COM Interoperability]

    // ReSharper disable once RedundantOverridenMember
    Type _UADataSetWriterDescriptor.GetType()
    {
        return base.GetType();
    }

    #endregion
}
