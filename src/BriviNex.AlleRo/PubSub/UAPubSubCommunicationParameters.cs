/*
 * Holds the settings an OPC UA PubSub publisher or subscriber applies to its network messages:
 * which DataValue fields go into dataset messages, a message size limit, the security mode, the
 * security group id, and the security key server endpoints with their template. Property setters
 * validate every assignment, and the copy constructor, XML reading and the COM interface all go
 * through those setters. Equality compares the base parameters and every field, while the hash
 * combines only the base hash, the group id and the mode. XML reading and writing handle the same
 * elements in the same fixed order, after the base class elements.
 */
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Linq;
using System.Runtime.InteropServices;
using System.Runtime.Serialization;
using System.Xml;
using System.Xml.Serialization;
using BriviNex.BaseLib;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Collections.Generic.Internal.Extensions;
using BriviNex.BaseLib.ComTypes;
using BriviNex.BaseLib.ComponentModel.Internal;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Extensions.Internal;
using BriviNex.BaseLib.Security.KeyManagement.Configuration;
using BriviNex.BaseLib.Testing;
using BriviNex.BaseLib.Utilities.Internal;
using BriviNex.BaseLib.Xml.Extensions;
using BriviNex.EasyOpc.UA.Engine;
using BriviNex.EasyOpc.UA.PubSub.ComTypes;
using BriviNex.EasyOpc.UA.PubSub.Configuration;
using BriviNex.EasyOpc.UA.Extensions;
using JetBrains.Annotations;
using BriviNex.BaseLib.ComponentModel;

namespace BriviNex.EasyOpc.UA.PubSub;

/// <summary>
/// Represents communication parameters for OPC UA publisher or subscriber.
/// </summary>
[Serializable]
[ClassInterface(ClassInterfaceType.None)]
[ComDefaultInterface(typeof(_UAPubSubCommunicationParameters))]
[ComVisible(true)]
[Guid("D6953030-0FD2-42FC-AF26-B88E95B04EC8")]
[Description("Represents communication parameters for OPC UA publisher or subscriber.")]
[Designable]
[DisplayName("OPC UA PubSub Communication Parameters")]
public class UAPubSubCommunicationParameters : Parameters, _UAPubSubCommunicationParameters
{
    #region Private Fields

    /// <summary>
    /// Stored as long so the full unsigned 32-bit range fits; the MaximumNetworkMessageSize setter
    /// keeps it within 0 to uint.MaxValue.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private long _maximumNetworkMessageSize;

    /// <summary>
    /// Either None or a value for which ArePrecise holds, as enforced by the SecurityMode setter.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private UAMessageSecurityModes _securityMode;

    /// <summary>
    /// Starts empty and the setter rejects null, so the getter and GetHashCode can use it without a
    /// null check.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [NotNull]
    private string _securityGroupId = string.Empty;

    /// <summary>
    /// Owned by this instance; the copy constructor fills its own collection instead of taking the
    /// source's.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [NotNull]
    [ItemNotNull]
    private UAEndpointDescriptorCollection _securityKeyServices = new();

    /// <summary>
    /// UAEndpointDescriptor.Null marks the unset state, which
    /// ShouldSerializeSecurityKeyServiceTemplate and ResetSecurityKeyServiceTemplate rely on.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [NotNull]
    private UAEndpointDescriptor _securityKeyServiceTemplate = UAEndpointDescriptor.Null;

    #endregion

    #region Constructors

    /// <summary>
    /// An empty constructor.
    /// </summary>
    public UAPubSubCommunicationParameters()
    {
    }

    /// <summary>
    /// A copy constructor.
    /// </summary>
    public UAPubSubCommunicationParameters([NotNull] UAPubSubCommunicationParameters pubSubCommunicationParameters)
        : base(Always.PassThroughNonNull(pubSubCommunicationParameters, nameof(pubSubCommunicationParameters)))
    {
        DataSetFieldContentMask = pubSubCommunicationParameters.DataSetFieldContentMask;
        // Cloned when present so the copy and the source don't share one object; a null value
        // stays null.
        ManagedSecurityGroupParameters = pubSubCommunicationParameters.ManagedSecurityGroupParameters?.TypedClone();
        // Goes through the setter, so the range check runs again on the copied value.
        MaximumNetworkMessageSize = pubSubCommunicationParameters.MaximumNetworkMessageSize;
        SecurityGroupId = pubSubCommunicationParameters.SecurityGroupId;
        // A new descriptor built from each source descriptor is added, in order, to this
        // instance's initially empty collection, so the two collections are separate objects.
        pubSubCommunicationParameters.SecurityKeyServices.ForAll(
            descriptor => SecurityKeyServices.Add(new UAEndpointDescriptor(descriptor)));
        // Built as a new descriptor from the source's template rather than assigned by reference.
        SecurityKeyServiceTemplate = new UAEndpointDescriptor(pubSubCommunicationParameters.SecurityKeyServiceTemplate);
        SecurityMode = pubSubCommunicationParameters.SecurityMode;
    }

    /// <summary>
    /// Default (empty) value.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [NotNull]
    public static UAPubSubCommunicationParameters Default => new();

    #endregion

    #region Public operators

    /// <summary>
    /// Determines whether the two specified <see cref="UAPubSubCommunicationParameters"/> are equal
    /// </summary>
    /// <param name="left">The left operand.</param>
    /// <param name="right">The right operand.</param>
    /// <returns>True if the values of its operands are equal, false otherwise.</returns>
    public static bool operator ==(
        [CanBeNull] UAPubSubCommunicationParameters left,
        [CanBeNull] UAPubSubCommunicationParameters right)
    {
        // The static object.Equals returns true for two nulls and false when only one side is
        // null; otherwise it calls the Equals(object) override below.
        return Equals(left, right);
    }

    /// <summary>
    /// Determines whether the two specified <see cref="UAPubSubCommunicationParameters"/> are different
    /// </summary>
    /// <param name="left">The left operand.</param>
    /// <param name="right">The right operand.</param>
    /// <returns>True if the values of its operands are different, false otherwise.</returns>
    public static bool operator !=(
        [CanBeNull] UAPubSubCommunicationParameters left,
        [CanBeNull] UAPubSubCommunicationParameters right)
    {
        return !Equals(left, right);
    }

    #endregion

    #region Public Properties

    /// <summary>
    /// Indicates the fields of a DataValue included in the dataset messages.
    /// </summary>
    [Category("General")]
    [DefaultValue(UADataSetFieldContentMask.None)]
    [Description("Indicates the fields of a DataValue included in the dataset messages.")]
    [DisplayName("DataSet Field Content Mask")]
    [PropertyBehavior(true)]
    [RefreshProperties(RefreshProperties.All)]
    public UADataSetFieldContentMask DataSetFieldContentMask { get; set; }

    /// <summary>
    /// Parameters of managed security groups used to retrieve security keys.
    /// </summary>
    [Category("Security")]
    [DefaultValue(null)]
    [DisplayName("Managed Security Group Parameters")]
    [Description("Parameters of managed security groups used to retrieve security keys.")]
    [NullableData]
    [PropertyBehavior(true)]
    public ManagedSecurityGroupParameters ManagedSecurityGroupParameters { get; set; }

    /// <summary>
    /// Indicates the maximum size in bytes for network messages.
    /// </summary>
    [Category("General")]
    [DefaultValue(0L)]
    [DisplayName("Maximum Network Message Size")]
    [Description("Indicates the maximum size in bytes for network messages.")]
    [PropertyBehavior(true)]
    [ValueLimits(0L, (long) uint.MaxValue)]
    public long MaximumNetworkMessageSize
    {
        get => _maximumNetworkMessageSize;
        [Throws(typeof(ArgumentOutOfRangeException))]
        set
        {
            // Example: -1 or 4294967296 throws ArgumentOutOfRangeException, while 4294967295 is
            // accepted.
            Always.Requires<ArgumentOutOfRangeException>(value is >= 0 and <= uint.MaxValue, nameof(value));
            _maximumNetworkMessageSize = value;
        }
    }

    /// <summary>
    /// Indicates the maximum size in bytes for network messages, as 32-bit signed integer.
    /// </summary>
    [Browsable(false)]
    [Category("General")]
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [DefaultValue(0)]
    [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
    [DisplayName("Maximum Network Message Size Int32")]
    [Description("Indicates the maximum size in bytes for network messages, as 32-bit signed integer.")]
    [EditorBrowsable(EditorBrowsableState.Advanced)]
    [PropertyBehavior(true)]
    [ValueLimits(0, int.MaxValue)]
    [XmlIgnore]
    public int MaximumNetworkMessageSizeInt32
    {
        get
        {
            // The stored value may be up to uint.MaxValue; for example, 3000000000 set through the
            // long property makes this getter throw OverflowException instead of returning a
            // wrapped negative number.
            Always.RequiresCore<OverflowException>(_maximumNetworkMessageSize <= int.MaxValue);
            return (int) _maximumNetworkMessageSize;
        }
        [Throws(typeof(ArgumentOutOfRangeException))]
        set
        {
            // Only negatives need rejecting here; any non-negative int is within the long
            // property's range, so its setter then passes.
            Always.Requires<ArgumentOutOfRangeException>(value >= 0, nameof(value));
            MaximumNetworkMessageSize = value;
        }
    }

    /// <summary>
    /// The identifier for a security group in the security key server (SKS).
    /// </summary>
    [Category("Security")]
    [DefaultValue("")]
    [Description("The identifier for a security group in the security key server (SKS).")]
    [DisplayName("Security Group Id")]
    [InvalidValue(null, typeof(ArgumentNullException))]
    [NotNull]
    [PropertyBehavior(true)]
    [RefreshProperties(RefreshProperties.All)]
    public string SecurityGroupId
    {
        get => _securityGroupId;
        // Null is rejected; COM callers go through the explicit interface setter, which maps null
        // to an empty string first.
        set => _securityGroupId = Always.PassThroughNonNull(value, nameof(value));
    }

    /// <summary>
    /// Defines one or more security key servers (SKS) that manage the security keys.
    /// </summary>
    [Category("Security")]
    [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
    [Description("Defines one or more security key servers (SKS) that manage the security keys.")]
    [DisplayName("Security Key Services")]
    [InvalidValue(null, typeof(ArgumentNullException))]
    [PropertyBehavior(true)]
    public UAEndpointDescriptorCollection SecurityKeyServices
    {
        get => _securityKeyServices;
        // Null is rejected; this replaces the collection reference, whereas the copy constructor
        // and ResetSecurityKeyServices modify the existing collection.
        set => _securityKeyServices = Always.PassThroughAllNonNull(value, nameof(value));
    }

    /// <summary>
    /// The template used to fill in information missing from SecurityKeyServices.
    /// </summary>
    [Category("Security")]
    [Description("The template used to fill in information missing from SecurityKeyServices.")]
    [DisplayName("Security Key Service Template")]
    [InvalidValue(null, typeof(ArgumentNullException))]
    [PropertyBehavior(true)]
    public UAEndpointDescriptor SecurityKeyServiceTemplate
    {
        get => _securityKeyServiceTemplate;
        // Null is rejected, so the unset state is represented by UAEndpointDescriptor.Null rather
        // than null.
        set => _securityKeyServiceTemplate = Always.PassThroughNonNull(value, nameof(value));
    }

    /// <summary>
    /// Indicates the level of security applied to the network messages (or None for the level to be inferred).
    /// </summary>
    [Category("Security")]
    [DefaultValue(UAMessageSecurityModes.None)]
    [Description("Indicates the level of security applied to the network messages (or None for the level to be inferred).")]
    [DisplayName("Security Mode")]
    [PropertyBehavior(true)]
    [RefreshProperties(RefreshProperties.All)]
    public UAMessageSecurityModes SecurityMode
    {
        get => _securityMode;
        set
        {
            // Accepts None, meaning the level is inferred, or any value passing ArePrecise; any
            // other value fails the requirement.
            Always.Requires(value.ArePrecise() || value == UAMessageSecurityModes.None, nameof(value));
            _securityMode = value;
        }
    }

    #endregion

    #region Overridden methods

    /// <summary>
    /// Determines whether the specified object is equal to the current object.
    /// </summary>
    /// <param name="obj">The object to compare with the current object.</param>
    /// <returns>True if the specified object is equal to the current object, false otherwise.</returns>
    public override bool Equals(object obj)
    {
        if (obj is null)
            return false;
        if (ReferenceEquals(this, obj))
            return true;
        // An exact runtime type match is required, so a base or derived instance never equals this
        // one even with identical field values.
        if (obj.GetType() != GetType())
            return false;
        // The type check above makes this cast succeed before the typed comparison runs.
        return Equals((UAPubSubCommunicationParameters) obj);
    }

    /// <summary>
    /// Serves as a hash function for a particular type.
    /// </summary>
    /// <returns>A hash code for the current <see cref="UAPubSubCommunicationParameters"/> instance.</returns>
    public override int GetHashCode()
    {
        unchecked
        {
            // Only the base hash, group id and mode are mixed in; the other fields affect Equals
            // only, which still keeps equal objects hashing equally. The arithmetic is unchecked
            // so multiplication overflow wraps instead of throwing.
            var hashCode = base.GetHashCode();
            hashCode = hashCode * 397 ^ _securityGroupId.GetHashCode();
            hashCode = hashCode * 397 ^ (int) _securityMode;
            return hashCode;
        }
    }

    /// <summary>
    /// Returns a string that represents the current object.
    /// </summary>
    /// <returns>A string that represents the current <see cref="UAPubSubCommunicationParameters"/> instance.</returns>
    public override string ToString()
    {
        // Example: SecuritySign mode, group "G1" and mask None give SecuritySign("G1"), (None);
        // with mode None the group id part is left out.
        var result = $"{SecurityMode}";
        if (SecurityMode.HasFlag(UAMessageSecurityModes.SecuritySign) ||
            SecurityMode.HasFlag(UAMessageSecurityModes.SecuritySignAndEncrypt))
        {
            result += $"(\"{SecurityGroupId}\")";
        }

        result += $", ({DataSetFieldContentMask})";
        return result;
    }
    
    #endregion

    #region ICloneable Members

    /// <summary>
    /// Makes a deep copy of this instance.
    /// </summary>
    /// <returns>A deep copy of this instance.</returns>
    public override object Clone()
    {
        // Routed through the copy constructor, so Clone makes the same copies of nested objects as
        // that constructor.
        return DeepClone();
    }

    #endregion

    #region _UAPubSubCommunicationParameters Members

    /// <summary>
    /// The COM-visible members forward to the class's own members, so COM clients see the same text
    /// and validation.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    string _UAPubSubCommunicationParameters.DisplayString => ToString();

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [IgnoreDataMember]
    string _UAPubSubCommunicationParameters.StandardName
    {
        // Delegates to the base class's _Parameters implementation of StandardName.
        [NotNull]
        get => (this as _Parameters).StandardName;
        set => (this as _Parameters).StandardName = value;
    }

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    string _UAPubSubCommunicationParameters.SecurityGroupId
    {
        [NotNull]
        get => SecurityGroupId;
        // A null string from COM becomes an empty string rather than reaching the class setter,
        // which would reject it.
        set => SecurityGroupId = value ?? "";
    }

    /// <summary>
    /// Lets COM clients get the runtime type through the default interface.
    /// </summary>
    Type _UAPubSubCommunicationParameters.GetType() => GetType();

    #endregion

    /// <summary>
    /// Key services are compared with SequenceEqual, so the same descriptors in a different order
    /// make two instances unequal.
    /// </summary>
    protected bool Equals([NotNull] UAPubSubCommunicationParameters other)
    {
        Always.RequiresNotNull(other, nameof(other));
        return
            base.Equals(other) &&
            DataSetFieldContentMask == other.DataSetFieldContentMask &&
            ManagedSecurityGroupParameters == other.ManagedSecurityGroupParameters &&
            _maximumNetworkMessageSize == other._maximumNetworkMessageSize &&
            string.Equals(_securityGroupId, other._securityGroupId) &&
            _securityKeyServices.SequenceEqual(other._securityKeyServices) &&
            _securityKeyServiceTemplate == other._securityKeyServiceTemplate &&
            _securityMode == other._securityMode;
    }
    
    // Reading and writing XML
    protected override void ReadXmlElement(XmlReader reader)
    {
        Always.RequiresNotNull(reader, nameof(reader));
        // Base elements are read first, and the elements below must keep the order WriteXmlElement
        // uses. Each value goes through its property setter, so an out-of-range size or an
        // unsupported mode in the XML fails validation here.
        base.ReadXmlElement(reader);
        DataSetFieldContentMask = reader.ReadElementContentAsEnumWithDefault(
            "DataSetFieldContentMask", XmlNs, UADataSetFieldContentMask.None);
        ManagedSecurityGroupParameters = reader.DeserializeIfPresent<ManagedSecurityGroupParameters>(
            "ManagedSecurityGroupParameters", XmlNs);
        MaximumNetworkMessageSize = reader.ReadElementContentAsLongWithDefault("MaximumNetworkMessageSize", XmlNs, 0L);
        SecurityGroupId = reader.ReadElementContentAsStringWithDefault("SecurityGroupId", XmlNs, "");
        // Replaces the collection with a freshly deserialized one instead of adding to the
        // existing entries.
        SecurityKeyServices = reader.DeserializeWithDefault("SecurityKeyServices", XmlNs, new UAEndpointDescriptorCollection());
        SecurityKeyServiceTemplate = reader.DeserializeWithDefault(
            "SecurityKeyServiceTemplate", XmlNs, UAEndpointDescriptor.Null);
        SecurityMode = reader.ReadElementContentAsEnumWithDefault("SecurityMode", XmlNs, UAMessageSecurityModes.None);
    }

    protected override void WriteXmlElement(XmlWriter writer)
    {
        Always.RequiresNotNull(writer, nameof(writer));
        // Base elements come first, then this class's elements in the exact order ReadXmlElement
        // expects.
        base.WriteXmlElement(writer);
        writer.WriteElementStringAsEnumWithDefault(
            "DataSetFieldContentMask", XmlNs, DataSetFieldContentMask, UADataSetFieldContentMask.None);
        // Written only when the parameters are non-null; the reader uses the matching if-present
        // read for this element.
        writer.SerializeIfNotNull("ManagedSecurityGroupParameters", XmlNs, ManagedSecurityGroupParameters);
        writer.WriteElementStringAsLongWithDefault("MaximumNetworkMessageSize", XmlNs, MaximumNetworkMessageSize, 0L);
        writer.WriteElementStringWithDefault("SecurityGroupId", XmlNs, SecurityGroupId, "");
        writer.SerializeWithDefault(
            "SecurityKeyServices", XmlNs, SecurityKeyServices, new UAEndpointDescriptorCollection());
        writer.SerializeWithDefault(
            "SecurityKeyServiceTemplate", XmlNs, SecurityKeyServiceTemplate, UAEndpointDescriptor.Null);
        writer.WriteElementStringAsEnumWithDefault(
            "SecurityMode", XmlNs, SecurityMode, UAMessageSecurityModes.None);
    }

    /// <summary>
    /// Both reading and writing use this namespace for every element, so the two stay in step.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [NotNull]
    private string XmlNs => this.DataContractStaticNamespace();

    [NotNull]
    private UAPubSubCommunicationParameters DeepClone()
    {
        // The copy constructor does the actual copying of fields and nested objects.
        return new UAPubSubCommunicationParameters(this);
    }

    [UsedImplicitly]
    private void ObjectInvariant()
    {
    }

    /// <summary>
    /// Designer reset hook, found by the Reset&lt;Property&gt; naming convention; it empties the
    /// existing collection in place.
    /// </summary>
    private void ResetSecurityKeyServices()
    {
        SecurityKeyServices.Clear();
    }
    
    /// <summary>
    /// Designer hook, by the ShouldSerialize&lt;Property&gt; convention: the collection is
    /// persisted only when it holds at least one descriptor.
    /// </summary>
    private bool ShouldSerializeSecurityKeyServices()
    {
        return SecurityKeyServices.Count != 0;
    }

    private void ResetSecurityKeyServiceTemplate()
    {
        // Restores the unset marker rather than null, which the setter would reject.
        SecurityKeyServiceTemplate = UAEndpointDescriptor.Null;
    }

    private bool ShouldSerializeSecurityKeyServiceTemplate()
    {
        // Persisted only when the template differs from UAEndpointDescriptor.Null.
        return SecurityKeyServiceTemplate != UAEndpointDescriptor.Null;
    }
}
