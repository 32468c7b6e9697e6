using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Runtime.InteropServices;
using Opc.Ua;
using BriviNex.BaseLib;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Collections.Generic.Utilities;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.EasyOpc.UA.Sdk;
using JetBrains.Annotations;
using BriviNex.BaseLib.Testing;

namespace BriviNex.EasyOpc.UA.Toolkit.PubSub.Sdk
{

/// <summary>
/// Represents a set of custom properties of a data set reader data used by this Toolkit.
/// </summary>
[PublicAPI]
[Serializable]
[CLSCompliant(false)]
[ComVisible(false)]
[Designable(false)]
[DisplayName("Toolkit Dataset Reader Data Custom Properties")]
public class ToolkitDataSetReaderDataCustomProperties : Info
{
    /// <summary>
    /// Initializes a new instance of this class, with the specified arguments.
    /// </summary>
    /// <param name="dataTypeSchemaHeader"></param>
    /// <param name="dataSetReaderData"></param>
    public ToolkitDataSetReaderDataCustomProperties([NotNull] DataTypeSchemaHeader dataTypeSchemaHeader,
        [NotNull] DataSetReaderDataType dataSetReaderData)
    {
        Always.RequiresNotNull(dataTypeSchemaHeader, nameof(dataTypeSchemaHeader));
        Always.RequiresNotNull(dataSetReaderData, nameof(dataSetReaderData));

        // Settings are read from the reader's property list, and the namespace table from the
        // schema header is kept so qualified property names can be resolved; both arguments are
        // required.
        PropertyMap = PropertyMap.Create(dataSetReaderData.DataSetReaderProperties, dataTypeSchemaHeader.Namespaces);
    }

    /// <summary>
    /// Initializes a new instance of this class, copying values from another instance.
    /// </summary>
    /// <param name="toolkitDataSetReaderDataCustomProperties">
    /// The instance from which the values as all taken.
    /// </param>
    public ToolkitDataSetReaderDataCustomProperties([NotNull] ToolkitDataSetReaderDataCustomProperties
        toolkitDataSetReaderDataCustomProperties) : base(
        Always.PassThroughNonNull(toolkitDataSetReaderDataCustomProperties,
            nameof(toolkitDataSetReaderDataCustomProperties)))
    {
        // The copy starts from an empty map that shares only the namespaces; every setting is then
        // re-set one by one below, so a setting added to this class must also be copied here or
        // the copy silently falls back to its default.
        PropertyMap = new PropertyMap(toolkitDataSetReaderDataCustomProperties.PropertyMap.Namespaces);

        ApplicationQueueName = toolkitDataSetReaderDataCustomProperties.ApplicationQueueName;
        AssumeTopicTree = toolkitDataSetReaderDataCustomProperties.AssumeTopicTree;
        CaptureMode = toolkitDataSetReaderDataCustomProperties.CaptureMode;
        ConnectionQueueName = toolkitDataSetReaderDataCustomProperties.ConnectionQueueName;
        DataSetIndex = toolkitDataSetReaderDataCustomProperties.DataSetIndex;
        DataSetWriterName = toolkitDataSetReaderDataCustomProperties.DataSetWriterName;
        EndpointsQueueName = toolkitDataSetReaderDataCustomProperties.EndpointsQueueName;
        JsonReorderingAreaSize = toolkitDataSetReaderDataCustomProperties.JsonReorderingAreaSize;
        JsonSequenceRestartThreshold = toolkitDataSetReaderDataCustomProperties.JsonSequenceRestartThreshold;
        MessageOriginFilter = toolkitDataSetReaderDataCustomProperties.MessageOriginFilter;
        OriginPattern = toolkitDataSetReaderDataCustomProperties.OriginPattern;
        {
            // The promoted fields filter is rebuilt pair by pair with each pair cloned, so later
            // changes to a pair in the copy do not reach the source instance; null pairs stay
            // null.
            var value = toolkitDataSetReaderDataCustomProperties.PromotedFieldsFilter;
            PromotedFieldsFilter = value == null ? null : new KeyValuePairCollection(value
                .Select(pair => (KeyValuePair)pair?.Clone()));
        }
        StatusQueueName = toolkitDataSetReaderDataCustomProperties.StatusQueueName;
        // The array is cloned so that writing into the copy's prefix array cannot alter the
        // source. The getter here never returns null, because a stored null becomes an empty
        // array.
        TopicPrefixes = (string[])toolkitDataSetReaderDataCustomProperties.TopicPrefixes.Clone();
        UadpReorderingAreaSize = toolkitDataSetReaderDataCustomProperties.UadpReorderingAreaSize;
        UadpSequenceRestartThreshold = toolkitDataSetReaderDataCustomProperties.UadpSequenceRestartThreshold;
        WriterGroupName = toolkitDataSetReaderDataCustomProperties.WriterGroupName;
    }

    /// <summary>
    /// Determines whether two <see cref="ToolkitDataSetReaderDataCustomProperties"/> are equal.
    /// </summary>
    /// <param name="left">
    /// The left operand.
    /// </param>
    /// <param name="right">
    /// The right operand.
    /// </param>
    /// <returns>
    /// true if <paramref name="left"/> and <paramref name="right"/> are equal; otherwise, false.
    /// </returns>
    public static bool operator ==([CanBeNull] ToolkitDataSetReaderDataCustomProperties? left,
        [CanBeNull] ToolkitDataSetReaderDataCustomProperties? right)
    {
        // Uses the static object Equals, which treats two nulls as equal, one null as unequal, and
        // otherwise calls the overridden Equals.
        return Equals(left, right);
    }

    /// <summary>
    /// Determines whether two <see cref="ToolkitDataSetReaderDataCustomProperties"/> are not equal.
    /// </summary>
    /// <param name="left">
    /// The left operand.
    /// </param>
    /// <param name="right">
    /// The right operand.
    /// </param>
    /// <returns>
    /// true if <paramref name="left"/> and <paramref name="right"/> are not equal; otherwise, false.
    /// </returns>
    public static bool operator !=([CanBeNull] ToolkitDataSetReaderDataCustomProperties? left,
        [CanBeNull] ToolkitDataSetReaderDataCustomProperties? right)
    {
        return !Equals(left, right);
    }

    /// <summary>
    /// Gets or sets the queue name to be used by the application for receiving messages that match the filter.
    /// </summary>
    [CanBeNull]
    [DefaultValue(null)]
    [DisplayName("Application Queue Name")]
    [PropertyBehavior(enableXmlSerialization: true)]
    public string? ApplicationQueueName
    {
        get => PropertyMap.GetStringValueOrNull(ToolkitDataSetReaderDataCustomPropertyNames.ApplicationQueueName);
        set => PropertyMap.SetValue(ToolkitDataSetReaderDataCustomPropertyNames.ApplicationQueueName, value);
    }

    /// <summary>
    /// Gets or sets a value indicating whether PubSub Toolkit assumes that the topic is
    /// organized in a topic tree.
    /// </summary>
    [DefaultValue(false)]
    [DisplayName("Assume Topic Tree")]
    [PropertyBehavior(enableXmlSerialization: true)]
    public bool AssumeTopicTree
    {
        // When the property is absent the reader assumes a flat topic, i.e. false.
        get => PropertyMap.GetBooleanValueWithDefault(ToolkitDataSetReaderDataCustomPropertyNames.AssumeTopicTree,
            false);
        set => PropertyMap.SetValue(ToolkitDataSetReaderDataCustomPropertyNames.AssumeTopicTree, value);
    }

    /// <summary>
    /// Gets or sets a value indicating whether the connection should run in a capture mode.
    /// </summary>
    [DefaultValue(false)]
    [DisplayName("Capture Mode")]
    [PropertyBehavior(enableXmlSerialization: true)]
    public bool CaptureMode
    {
        get => PropertyMap.GetBooleanValueWithDefault(ToolkitDataSetReaderDataCustomPropertyNames.CaptureMode, false);
        set => PropertyMap.SetValue(ToolkitDataSetReaderDataCustomPropertyNames.CaptureMode, value);
    }

    /// <summary>
    /// Gets or sets the queue name for receiving connection-related status changes.
    /// </summary>
    [CanBeNull]
    [DefaultValue(null)]
    [DisplayName("Connection Queue Name")]
    [PropertyBehavior(enableXmlSerialization: true)]
    public string? ConnectionQueueName
    {
        get => PropertyMap.GetStringValueOrNull(ToolkitDataSetReaderDataCustomPropertyNames.ConnectionQueueName);
        set => PropertyMap.SetValue(ToolkitDataSetReaderDataCustomPropertyNames.ConnectionQueueName, value);
    }

    /// <summary>
    /// Gets or sets the dataset index to use when the PayloadEncodedIdentifier is not unique.
    /// Consult <see href="https://reference.opcfoundation.org/v104/Core/docs/Part14/7.2.4.4.11.2/">7.2.4.4.11.2
    /// PayloadEncodedIdentifierBrowseName (UADP NetworkMessage Header) in OPC UA PubSub Specification</see> for more detail.
    /// </summary>
    [DefaultValue(-1)]
    [DisplayName("Dataset Index")]
    [PropertyBehavior(enableXmlSerialization: true)]
    public int DataSetIndex
    {
        // -1 is returned when no index has been stored and means that no dataset index is
        // selected.
        get => PropertyMap.GetInt32ValueWithDefault(ToolkitDataSetReaderDataCustomPropertyNames.DataSetIndex, -1);
        set => PropertyMap.SetValue(ToolkitDataSetReaderDataCustomPropertyNames.DataSetIndex, value);
    }

    /// <summary>
    /// Gets or sets the dataset writer name to use when the PayloadEncodedIdentifier is not unique.
    /// Consult <see href="https://reference.opcfoundation.org/v104/Core/docs/Part14/7.2.4.4.11.2/">7.2.4.4.11.2
    /// PayloadEncodedIdentifierBrowseName (UADP NetworkMessage Header) in OPC UA PubSub Specification</see> for more detail.
    /// </summary>
    [CanBeNull]
    [DefaultValue(null)]
    [DisplayName("Dataset Writer Name")]
    [PropertyBehavior(enableXmlSerialization: true)]
    public string? DataSetWriterName
    {
        get => PropertyMap.GetStringValueOrNull(ToolkitDataSetReaderDataCustomPropertyNames.DataSetWriterName);
        set => PropertyMap.SetValue(ToolkitDataSetReaderDataCustomPropertyNames.DataSetWriterName, value);
    }

    /// <summary>
    /// Gets or sets the queue name for receiving available endpoints.
    /// </summary>
    [CanBeNull]
    [DefaultValue(null)]
    [DisplayName("Endpoints Queue Name")]
    [PropertyBehavior(enableXmlSerialization: true)]
    public string? EndpointsQueueName
    {
        get => PropertyMap.GetStringValueOrNull(ToolkitDataSetReaderDataCustomPropertyNames.EndpointsQueueName);
        set => PropertyMap.SetValue(ToolkitDataSetReaderDataCustomPropertyNames.EndpointsQueueName, value);
    }

    /// <summary>
    /// Gets or sets reordering area size for JSON-encoded messages.
    /// Consult <see href="https://reference.opcfoundation.org/Core/docs/Part14/8.2.28/">8.2.28
    /// Handling out-of-order messages in OPC UA PubSub Specification</see> for more detail.
    /// </summary>
    [DefaultValue(0)]
    [DisplayName("JSON Reordering Area Size")]
    [PropertyBehavior(enableXmlSerialization: true)]
    public int JsonReorderingAreaSize
    {
        // When absent the JSON reordering area is 0, so JSON messages are not held back for
        // reordering unless a size is set.
        get => PropertyMap.GetInt32ValueWithDefault(ToolkitDataSetReaderDataCustomPropertyNames.JsonReorderingAreaSize, DefaultJsonReorderingAreaSize);
        set
        {
            // Negative sizes are rejected; 0 is allowed. The getter has no such check, so a
            // negative value already in the source properties can still be read.
            Always.Requires<ArgumentOutOfRangeException>(value >= 0, nameof(value));
            PropertyMap.SetValue(ToolkitDataSetReaderDataCustomPropertyNames.JsonReorderingAreaSize, value);
        }
    }

    /// <summary>
    /// Gets or sets sequence restart reception count threshold for JSON-encoded messages.
    /// Consult <see href="https://reference.opcfoundation.org/Core/docs/Part14/8.2.29/">8.2.29
    /// Handling restart of SequenceNumber with Major/Minor Version in OPC UA PubSub Specification</see>
    /// for more detail.
    /// </summary>
    [DefaultValue(DefaultJsonSequenceRestartThreshold)]
    [DisplayName("JSON Sequence Restart Threshold")]
    [PropertyBehavior(enableXmlSerialization: true)]
    public int JsonSequenceRestartThreshold
    {
        get => PropertyMap.GetInt32ValueWithDefault(ToolkitDataSetReaderDataCustomPropertyNames.JsonSequenceRestartThreshold, DefaultJsonSequenceRestartThreshold);
        // Unlike the reordering sizes, the restart thresholds accept any value, including zero and
        // negatives.
        set => PropertyMap.SetValue(ToolkitDataSetReaderDataCustomPropertyNames.JsonSequenceRestartThreshold, value);
    }

    /// <summary>
    /// Gets or sets what value the MessageOrigin must have for the data set reader to return
    /// messages with that origin.
    /// </summary>
    [DefaultValue("")]
    [DisplayName("Message Origin Filter")]
    [NotNull]
    [PropertyBehavior(enableXmlSerialization: true)]
    [InvalidValue(null, typeof(ArgumentNullException))]
    public string MessageOriginFilter
    {
        // Reads as an empty string when absent, so this property never returns null.
        get => PropertyMap.GetStringValueWithDefault(ToolkitDataSetReaderDataCustomPropertyNames.MessageOriginFilter, string.Empty);
        set
        {
            // Null is rejected to keep the non-null contract of the getter; clear the filter with
            // an empty string instead.
            Always.RequiresNotNull(value, nameof(value));
            PropertyMap.SetValue(ToolkitDataSetReaderDataCustomPropertyNames.MessageOriginFilter, value);
        }
    }

    /// <summary>
    /// Gets or sets a Regular Expression 2.0 pattern that is expected to match the
    /// MessageOrigin property of the DataSetReader as defined by OPC  UA PubSub specification.
    /// </summary>
    [CanBeNull]
    [DefaultValue(null)]
    [DisplayName("Origin Pattern")]
    [PropertyBehavior(enableXmlSerialization: true)]
    public string? OriginPattern
    {
        get => PropertyMap.GetStringValueOrNull(ToolkitDataSetReaderDataCustomPropertyNames.OriginPattern);
        set => PropertyMap.SetValue(ToolkitDataSetReaderDataCustomPropertyNames.OriginPattern, value);
    }

    /// <summary>
    /// Gets or sets a collection of Promoted Fields with their values that are used to
    /// determine if the data set shall be processed.
    /// </summary>
    /// <value>
    /// The name-value pair collection.
    /// </value>
    [CanBeNull]
    [DefaultValue(null)]
    [DisplayName("Promoted Fields Filter")]
    [ItemCanBeNull]
    [PropertyBehavior(enableXmlSerialization: true)]
    public KeyValuePairCollection? PromotedFieldsFilter
    {
        // Returns null when no filter has been stored; a null filter and an empty one are told
        // apart by the equality check below.
        get => PropertyMap.GetKeyValuePairCollectionValue(ToolkitDataSetReaderDataCustomPropertyNames.PromotedFieldsFilter);
        set => PropertyMap.SetValue(ToolkitDataSetReaderDataCustomPropertyNames.PromotedFieldsFilter, value);
    }

    /// <summary>
    /// Gets or sets the queue name for status messages.
    /// </summary>
    [CanBeNull]
    [DefaultValue(null)]
    [DisplayName("Status Queue Name")]
    [PropertyBehavior(enableXmlSerialization: true)]
    public string? StatusQueueName
    {
        get => PropertyMap.GetStringValueOrNull(ToolkitDataSetReaderDataCustomPropertyNames.StatusQueueName);
        set => PropertyMap.SetValue(ToolkitDataSetReaderDataCustomPropertyNames.StatusQueueName, value);
    }

    /// <summary>
    /// Gets or sets the topic prefixes that PubSub connection uses as an attempt to limit the scope of incoming messages.
    /// </summary>
    [DisplayName("Topic Prefixes")]
    [ItemNotNull]
    [InvalidValue(null, typeof(ArgumentNullException))]
    [NotNull]
    [PropertyBehavior(enableXmlSerialization: true)]
    public string[] TopicPrefixes
    {
        // A missing value reads as an empty array and any null element reads as an empty string,
        // so callers never see null here. A new array is built on every read, so changing an
        // element of the result does not change the stored value; assign the property again
        // instead.
        get => (PropertyMap.GetArrayOfStringValueOrNull(ToolkitDataSetReaderDataCustomPropertyNames.TopicPrefixes) ??
            Array.Empty<string>()).Select(s => s ?? string.Empty).ToArray();
        set
        {
            // Both the array and each of its elements must be non-null; this keeps the stored
            // value in line with the non-null items the getter promises.
            Always.RequiresAllNotNull(value, nameof(value));
            PropertyMap.SetValue(ToolkitDataSetReaderDataCustomPropertyNames.TopicPrefixes, value);
        }
    }

    /// <summary>
    /// Gets or sets reordering area size for UADP-encoded messages.
    /// Consult <see href="https://reference.opcfoundation.org/Core/docs/Part14/8.2.28/">8.2.28
    /// Handling out-of-order messages in OPC UA PubSub Specification</see> for more detail.
    /// </summary>
    [DefaultValue(DefaultUadpReorderingAreaSize)]
    [DisplayName("UADP Reordering Area Size")]
    [PropertyBehavior(enableXmlSerialization: true)]
    public int UadpReorderingAreaSize
    {
        // When absent the UADP reordering area holds 10 messages, whereas the JSON area defaults
        // to 0.
        get => PropertyMap.GetInt32ValueWithDefault(ToolkitDataSetReaderDataCustomPropertyNames.UadpReorderingAreaSize, DefaultUadpReorderingAreaSize);
        set
        {
            // Same rule as the JSON size: zero or more.
            Always.Requires<ArgumentOutOfRangeException>(value >= 0, nameof(value));
            PropertyMap.SetValue(ToolkitDataSetReaderDataCustomPropertyNames.UadpReorderingAreaSize, value);
        }
    }

    /// <summary>
    /// Gets or sets sequence restart reception count threshold for UADP-encoded messages.
    /// Consult <see href="https://reference.opcfoundation.org/Core/docs/Part14/8.2.29/">8.2.29
    /// Handling restart of SequenceNumber with Major/Minor Version in OPC UA PubSub Specification</see>
    /// for more detail.
    /// </summary>
    [DefaultValue(DefaultUadpSequenceRestartThreshold)]
    [DisplayName("UADP Sequence Restart Threshold")]
    [PropertyBehavior(enableXmlSerialization: true)]
    public int UadpSequenceRestartThreshold
    {
        get => PropertyMap.GetInt32ValueWithDefault(ToolkitDataSetReaderDataCustomPropertyNames.UadpSequenceRestartThreshold, DefaultUadpSequenceRestartThreshold);
        set => PropertyMap.SetValue(ToolkitDataSetReaderDataCustomPropertyNames.UadpSequenceRestartThreshold, value);
    }

    /// <summary>
    /// Gets or sets the WriterGroup name field for the PubSub connection.
    /// </summary>
    [CanBeNull]
    [DefaultValue(null)]
    [DisplayName("Writer Group Name")]
    [PropertyBehavior(enableXmlSerialization: true)]
    public string? WriterGroupName
    {
        get => PropertyMap.GetStringValueOrNull(ToolkitDataSetReaderDataCustomPropertyNames.WriterGroupName);
        set => PropertyMap.SetValue(ToolkitDataSetReaderDataCustomPropertyNames.WriterGroupName, value);
    }

    /// <inheritdoc />
    public override object Clone()
    {
        // Clone always yields a full independent copy through the copy constructor, not a shallow
        // member-wise copy.
        return DeepClone();
    }

    /// <inheritdoc />
    public override bool Equals(object? obj)
    {
        if (obj == null) { return false; }
        if (ReferenceEquals(this, obj)) { return true; }
        // Exact type match rather than "is", so an instance of a derived class is never equal to a
        // base instance, and equality stays symmetric.
        if (obj.GetType() != GetType()) { return false; }
        return Equals((ToolkitDataSetReaderDataCustomProperties)obj);
    }

    /// <inheritdoc />
    public override int GetHashCode()
    {
        // Prefixes are hashed in order, matching the ordered SequenceEqual used for equality, so
        // two instances with the same prefixes in a different order are unequal and usually hash
        // differently.
        var topicPrefixesHashCode = new HashCode();
        foreach (string topicPrefix in TopicPrefixes)
            topicPrefixesHashCode.Add(topicPrefix);
        // Only a few settings feed the hash. This is allowed because every one of them is also
        // compared in Equals, so equal instances always get the same hash code; values that differ
        // only in other settings simply collide.
        return HashCode.Combine(base.GetHashCode(), AssumeTopicTree, CaptureMode, topicPrefixesHashCode.ToHashCode());
    }

    /// <summary>
    /// Gets the default value of the JSON reordering area size.
    /// </summary>
    /// <seealso cref="JsonReorderingAreaSize" />
    public const int DefaultJsonReorderingAreaSize = 0;

    /// <summary>
    /// Gets the default value of the JSON sequence restart threshold.
    /// </summary>
    /// <seealso cref="JsonSequenceRestartThreshold" />
    public const int DefaultJsonSequenceRestartThreshold = 20;

    /// <summary>
    /// Gets the default value of the UADP reordering area size.
    /// </summary>
    /// <seealso cref="UadpReorderingAreaSize" />
    public const int DefaultUadpReorderingAreaSize = 10;

    /// <summary>
    /// Gets the default value of the UADP sequence restart threshold.
    /// </summary>
    /// <seealso cref="UadpSequenceRestartThreshold" />
    public const int DefaultUadpSequenceRestartThreshold = 20;

    /// <summary>
    /// The property map.
    /// </summary>
    [NotNull]
    protected PropertyMap PropertyMap { get; }

    /// <summary>
    /// Compares every setting by its read value, not by the raw map content, so a setting that was
    /// never stored and one set to its default compare as equal. Any new setting must be added here
    /// as well as to the copy constructor.
    /// </summary>
    protected bool Equals([NotNull] ToolkitDataSetReaderDataCustomProperties other)
    {
        // Only reached with a non-null argument from the object overload; a direct call with null
        // throws instead of returning false.
        Always.RequiresNotNull(other, nameof(other));
        return
            base.Equals(other) &&
            ApplicationQueueName == other.ApplicationQueueName &&
            AssumeTopicTree == other.AssumeTopicTree &&
            CaptureMode == other.CaptureMode &&
            ConnectionQueueName == other.ConnectionQueueName &&
            DataSetIndex == other.DataSetIndex &&
            DataSetWriterName == other.DataSetWriterName &&
            EndpointsQueueName == other.EndpointsQueueName &&
            JsonReorderingAreaSize == other.JsonReorderingAreaSize &&
            JsonSequenceRestartThreshold == other.JsonSequenceRestartThreshold &&
            MessageOriginFilter == other.MessageOriginFilter &&
            OriginPattern == other.OriginPattern &&
            EnumerableUtilities.SequenceEqual(PromotedFieldsFilter, other.PromotedFieldsFilter) &&
            StatusQueueName == other.StatusQueueName &&
            TopicPrefixes.SequenceEqual(other.TopicPrefixes) &&
            UadpReorderingAreaSize == other.UadpReorderingAreaSize &&
            UadpSequenceRestartThreshold == other.UadpSequenceRestartThreshold &&
            WriterGroupName == other.WriterGroupName;
    }

    [NotNull]
    private ToolkitDataSetReaderDataCustomProperties DeepClone()
    {
        // Goes through the copy constructor, so clone depth is exactly what that constructor
        // copies: the filter pairs and prefix array are new, strings are shared since they cannot
        // change.
        return new ToolkitDataSetReaderDataCustomProperties(this);
    }


}

} // namespace BriviNex.EasyOpc.UA.Toolkit.PubSub.Sdk
