/*
 * Exposes a dataset reader's custom properties as typed .NET properties backed by one PropertyMap.
 * One constructor builds that map from a DataSetReaderDataType's DataSetReaderProperties and a
 * DataTypeSchemaHeader's namespaces. Each getter then reads the entry keyed by a
 * UADataSetReaderDataCustomPropertyNames constant and falls back to a fixed default when it is
 * absent; each setter validates where needed and writes the entry back. Cloning runs Clone, then
 * DeepClone, then the copy constructor, which refills a fresh map through the setters. Equality
 * and hashing use getter results, so an absent entry and one holding the default compare equal.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using JetBrains.Annotations;
using BriviNex.BaseLib;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Collections.Generic.Internal.Extensions;
using BriviNex.BaseLib.Collections.Generic.Utilities;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.EasyOpc.UA.PubSub.Configuration;
using BriviNex.EasyOpc.UA.Sdk;
using BriviNex.EasyOpc.UA.Sdk.Utilities;
using BriviNex.BaseLib.Testing;

namespace BriviNex.EasyOpc.UA.Toolkit.PubSub.Sdk
{
    //DOC:UA_Stack_configuration_through_custom_properties

    /// <summary>
    /// Toolkit-specific UADataSetReaderDataCustomProperties
    /// </summary>
    /// <remarks>
    /// <para>
    /// <i>Toolkit</i> overrides the UA Stack. If the properties deal with a setting that is part of UA specification,
    /// the type UAPubSubCustomPropertiesInfo should be used instead, or a combination of both types.
    /// </para>
    /// </remarks>
    [Serializable]
    [CLSCompliant(false)]
    [System.Runtime.InteropServices.ComVisible(false)]
    [Designable(false)]
    [DisplayName("Toolkit Dataset Reader Data Custom Properties")]
    public class ToolkitDataSetReaderDataCustomProperties : Info
    {
        // --- Defaults ---
        public const int DefaultUadpSequenceRestartThreshold = 20;
        /// <summary>
        /// These constants are the values the matching getters return when the map has no entry for
        /// their name, and the DefaultValue attributes below refer to them. The UADP sequence
        /// restart threshold on the previous line is 20, the same as the JSON one.
        /// </summary>
        public const int DefaultUadpReorderingAreaSize = 10;
        public const int DefaultJsonSequenceRestartThreshold = 20;
        /// <summary>
        /// Zero is the JSON default while UADP uses 10; the reordering-size setters accept 0, so
        /// this default lies inside the range they allow.
        /// </summary>
        public const int DefaultJsonReorderingAreaSize = 0;

        // --- Convenience methods ---

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="dataTypeSchemaHeader">Type schema header.</param>
        /// <param name="dataSetReaderData">Dataset reader data.</param>
        public ToolkitDataSetReaderDataCustomProperties([NotNull] Opc.Ua.DataTypeSchemaHeader dataTypeSchemaHeader, [NotNull] Opc.Ua.DataSetReaderDataType dataSetReaderData)
        {
            // Both arguments are checked before either is dereferenced, so a null header or reader
            // data is rejected here and PropertyMap.Create is never reached.
            Always.RequiresNotNull(dataTypeSchemaHeader, nameof(dataTypeSchemaHeader));
            Always.RequiresNotNull(dataSetReaderData, nameof(dataSetReaderData));

            // The map gets the reader's own property list together with the header's namespace
            // table; the copy constructor later hands those same Namespaces to each copy's fresh
            // map.
            PropertyMap = PropertyMap.Create(dataSetReaderData.DataSetReaderProperties, dataTypeSchemaHeader.Namespaces);
        }

        /// <summary>
        /// Not documented.
        /// </summary>
        public ToolkitDataSetReaderDataCustomProperties([NotNull] ToolkitDataSetReaderDataCustomProperties toolkitDataSetReaderDataCustomProperties) :
            base(Always.PassThroughNonNull(toolkitDataSetReaderDataCustomProperties, nameof(toolkitDataSetReaderDataCustomProperties)))
        {
            // The copy gets a new map that shares only the source's Namespaces and starts without
            // its entries; the lines below fill it through the public setters. Each value comes
            // from a source getter, so a default returned for a missing entry (DataSetIndex as -1,
            // for example) is passed on as an explicit value, and the setter checks run again on
            // it.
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
            // MessageOriginFilter's getter falls back to an empty string and so never returns
            // null, which means the setter's null check cannot fail here.
            MessageOriginFilter = toolkitDataSetReaderDataCustomProperties.MessageOriginFilter;
            OriginPattern = toolkitDataSetReaderDataCustomProperties.OriginPattern;
            var promotedFieldsFilter = toolkitDataSetReaderDataCustomProperties.PromotedFieldsFilter;
            // The collection is rebuilt with each pair cloned, so editing pairs in the copy leaves
            // the source's pairs untouched; a null collection stays null, and the ?. keeps null
            // items as null items.
            PromotedFieldsFilter = promotedFieldsFilter == null ? null : new Opc.Ua.KeyValuePairCollection(promotedFieldsFilter.Select(pair => (Opc.Ua.KeyValuePair)pair?.Clone()));
            StatusQueueName = toolkitDataSetReaderDataCustomProperties.StatusQueueName;
            // The getter turns a missing array into an empty one and null items into empty
            // strings, so the cast and Clone never meet null and the setter's all-items check
            // passes.
            TopicPrefixes = (string[])toolkitDataSetReaderDataCustomProperties.TopicPrefixes.Clone();
            UadpReorderingAreaSize = toolkitDataSetReaderDataCustomProperties.UadpReorderingAreaSize;
            UadpSequenceRestartThreshold = toolkitDataSetReaderDataCustomProperties.UadpSequenceRestartThreshold;
            WriterGroupName = toolkitDataSetReaderDataCustomProperties.WriterGroupName;
        }

        /// <summary>
        /// Equality operator.
        /// </summary>
        public static bool operator ==([CanBeNull] ToolkitDataSetReaderDataCustomProperties left,
            [CanBeNull] ToolkitDataSetReaderDataCustomProperties right)
        {
            // object.Equals(left, right) returns true for two nulls, false when only one side is
            // null, and otherwise calls the virtual Equals(object) below.
            return Equals(left, right);
        }

        /// <summary>
        /// Inequality operator.
        /// </summary>
        public static bool operator !=([CanBeNull] ToolkitDataSetReaderDataCustomProperties left,
            [CanBeNull] ToolkitDataSetReaderDataCustomProperties right)
        {
            // Defined as the exact negation of the same call used by ==, so the two operators
            // never disagree.
            return (!Equals(left, right));
        }

        //DOC:Capture_mode_via_custom_properties

        // --- Properties ---

        #region Property ApplicationQueueName
        /// <summary>
        /// Application queue name
        /// </summary>
        [DefaultValue(null)]
        [DisplayName("Application Queue Name")]
        [CanBeNull]
        [PropertyBehavior(true)]
        public string ApplicationQueueName
        {
            // Each accessor turns the UA qualified-name constant into a portable qualified name
            // and uses it as the map key; a missing entry reads as null.
            get => PropertyMap.GetStringValueOrNull(PortableQualifiedNameUtilities.FromUAQualifiedName(UADataSetReaderDataCustomPropertyNames.ApplicationQueueName));
            set => PropertyMap.SetValue(PortableQualifiedNameUtilities.FromUAQualifiedName(UADataSetReaderDataCustomPropertyNames.ApplicationQueueName), value);
        }
        #endregion


        #region Property AssumeTopicTree
        /// <summary>
        /// Assume topic tree
        /// </summary>
        [DefaultValue(false)]
        [DisplayName("Assume Topic Tree")]
        [PropertyBehavior(true)]
        public bool AssumeTopicTree
        {
            // A missing entry reads as false, matching the DefaultValue attribute; the property
            // takes part in both Equals and GetHashCode.
            get => PropertyMap.GetBooleanValueWithDefault(PortableQualifiedNameUtilities.FromUAQualifiedName(UADataSetReaderDataCustomPropertyNames.AssumeTopicTree), false);
            set => PropertyMap.SetValue(PortableQualifiedNameUtilities.FromUAQualifiedName(UADataSetReaderDataCustomPropertyNames.AssumeTopicTree), value);
        }
        #endregion


        #region Property CaptureMode
        /// <summary>
        /// Capture mode
        /// </summary>
        [DefaultValue(false)]
        [DisplayName("Capture Mode")]
        [PropertyBehavior(true)]
        public bool CaptureMode
        {
            // Like AssumeTopicTree, a missing entry reads as false, and this value is one of the
            // two booleans mixed into GetHashCode.
            get => PropertyMap.GetBooleanValueWithDefault(PortableQualifiedNameUtilities.FromUAQualifiedName(UADataSetReaderDataCustomPropertyNames.CaptureMode), false);
            set => PropertyMap.SetValue(PortableQualifiedNameUtilities.FromUAQualifiedName(UADataSetReaderDataCustomPropertyNames.CaptureMode), value);
        }
        #endregion


        #region Property ConnectionQueueName
        /// <summary>
        /// Connection queue name
        /// </summary>
        [DefaultValue(null)]
        [DisplayName("Connection Queue Name")]
        [CanBeNull]
        [PropertyBehavior(true)]
        public string ConnectionQueueName
        {
            get => PropertyMap.GetStringValueOrNull(PortableQualifiedNameUtilities.FromUAQualifiedName(UADataSetReaderDataCustomPropertyNames.ConnectionQueueName));
            set => PropertyMap.SetValue(PortableQualifiedNameUtilities.FromUAQualifiedName(UADataSetReaderDataCustomPropertyNames.ConnectionQueueName), value);
        }
        #endregion


        #region Property DataSetIndex
        /// <summary>
        /// Dataset index
        /// </summary>
        [DefaultValue(-1)]
        [DisplayName("Dataset Index")]
        [PropertyBehavior(true)]
        public int DataSetIndex
        {
            // -1 is returned when the map has no entry, matching DefaultValue(-1); the setter has
            // no range check, so any int, including other negatives, is passed to the map.
            get => PropertyMap.GetInt32ValueWithDefault(PortableQualifiedNameUtilities.FromUAQualifiedName(UADataSetReaderDataCustomPropertyNames.DataSetIndex), -1);
            set => PropertyMap.SetValue(PortableQualifiedNameUtilities.FromUAQualifiedName(UADataSetReaderDataCustomPropertyNames.DataSetIndex), value);
        }
        #endregion


        #region Property DataSetWriterName
        /// <summary>
        /// Dataset writer name
        /// </summary>
        [DefaultValue(null)]
        [DisplayName("Dataset Writer Name")]
        [CanBeNull]
        [PropertyBehavior(true)]
        public string DataSetWriterName
        {
            get => PropertyMap.GetStringValueOrNull(PortableQualifiedNameUtilities.FromUAQualifiedName(UADataSetReaderDataCustomPropertyNames.DataSetWriterName));
            set => PropertyMap.SetValue(PortableQualifiedNameUtilities.FromUAQualifiedName(UADataSetReaderDataCustomPropertyNames.DataSetWriterName), value);
        }
        #endregion


        #region Property EndpointsQueueName
        /// <summary>
        /// Endpoints queue name
        /// </summary>
        [DefaultValue(null)]
        [DisplayName("Endpoints Queue Name")]
        [CanBeNull]
        [PropertyBehavior(true)]
        public string EndpointsQueueName
        {
            get => PropertyMap.GetStringValueOrNull(PortableQualifiedNameUtilities.FromUAQualifiedName(UADataSetReaderDataCustomPropertyNames.EndpointsQueueName));
            set => PropertyMap.SetValue(PortableQualifiedNameUtilities.FromUAQualifiedName(UADataSetReaderDataCustomPropertyNames.EndpointsQueueName), value);
        }
        #endregion


        #region Property JsonReorderingAreaSize
        /// <summary>
        /// JSON reordering area size
        /// </summary>
        [DefaultValue(DefaultJsonReorderingAreaSize)]
        [DisplayName("JSON Reordering Area Size")]
        [PropertyBehavior(true)]
        public int JsonReorderingAreaSize
        {
            // Reads fall back to DefaultJsonReorderingAreaSize, which is 0, when no entry exists.
            get => PropertyMap.GetInt32ValueWithDefault(PortableQualifiedNameUtilities.FromUAQualifiedName(UADataSetReaderDataCustomPropertyNames.JsonReorderingAreaSize), DefaultJsonReorderingAreaSize);
            set
            {
                // A negative size throws ArgumentOutOfRangeException before the map is touched, so
                // a rejected value leaves the previous entry as it was; 0 is accepted.
                Always.Requires<ArgumentOutOfRangeException>(value >= 0, nameof(value));
                PropertyMap.SetValue(PortableQualifiedNameUtilities.FromUAQualifiedName(UADataSetReaderDataCustomPropertyNames.JsonReorderingAreaSize), value);
            }
        }
        #endregion


        #region Property JsonSequenceRestartThreshold
        /// <summary>
        /// JSON sequence restart threshold
        /// </summary>
        [DefaultValue(DefaultJsonSequenceRestartThreshold)]
        [DisplayName("JSON Sequence Restart Threshold")]
        [PropertyBehavior(true)]
        public int JsonSequenceRestartThreshold
        {
            get => PropertyMap.GetInt32ValueWithDefault(PortableQualifiedNameUtilities.FromUAQualifiedName(UADataSetReaderDataCustomPropertyNames.JsonSequenceRestartThreshold), DefaultJsonSequenceRestartThreshold);
            // Unlike the reordering sizes, this threshold has no range check, so 0 or negative
            // values are passed through to the map as given.
            set => PropertyMap.SetValue(PortableQualifiedNameUtilities.FromUAQualifiedName(UADataSetReaderDataCustomPropertyNames.JsonSequenceRestartThreshold), value);
        }
        #endregion


        #region Property MessageOriginFilter
        /// <summary>
        /// Message origin filter
        /// </summary>
        [DefaultValue("")]
        [InvalidValue(null, typeof(ArgumentNullException))]
        [NotNull]
        [DisplayName("Message Origin Filter")]
        [PropertyBehavior(true)]
        public string MessageOriginFilter
        {
            // A missing entry reads as an empty string rather than null, so the getter never
            // returns null.
            get => PropertyMap.GetStringValueWithDefault(PortableQualifiedNameUtilities.FromUAQualifiedName(UADataSetReaderDataCustomPropertyNames.MessageOriginFilter), string.Empty);
            set
            {
                // Null is rejected, as the InvalidValue attribute declares; to clear the filter,
                // assign an empty string.
                Always.RequiresNotNull(value, nameof(value));
                PropertyMap.SetValue(PortableQualifiedNameUtilities.FromUAQualifiedName(UADataSetReaderDataCustomPropertyNames.MessageOriginFilter), value);
            }
        }
        #endregion


        #region Property OriginPattern
        /// <summary>
        /// Origin pattern
        /// </summary>
        [DefaultValue(null)]
        [DisplayName("Origin Pattern")]
        [CanBeNull]
        [PropertyBehavior(true)]
        public string OriginPattern
        {
            // No fallback value: a missing entry reads as null, and the setter passes null through
            // unchecked.
            get => PropertyMap.GetStringValueOrNull(PortableQualifiedNameUtilities.FromUAQualifiedName(UADataSetReaderDataCustomPropertyNames.OriginPattern));
            set => PropertyMap.SetValue(PortableQualifiedNameUtilities.FromUAQualifiedName(UADataSetReaderDataCustomPropertyNames.OriginPattern), value);
        }
        #endregion


        #region Property PromotedFieldsFilter
        /// <summary>
        /// Promoted fields filter (PublisherId, WriterGroupId, DataSetWriterId)
        /// </summary>
        [DefaultValue(null)]
        [DisplayName("Promoted Fields Filter")]
        [CanBeNull]
        [ItemCanBeNull]
        [PropertyBehavior(true)]
        public Opc.Ua.KeyValuePairCollection PromotedFieldsFilter
        {
            // The getter returns whatever collection the map yields for the key, which may be
            // null; Equals treats null the same as an empty collection.
            get => PropertyMap.GetKeyValuePairCollectionValue(PortableQualifiedNameUtilities.FromUAQualifiedName(UADataSetReaderDataCustomPropertyNames.PromotedFieldsFilter));
            set => PropertyMap.SetValue(PortableQualifiedNameUtilities.FromUAQualifiedName(UADataSetReaderDataCustomPropertyNames.PromotedFieldsFilter), value);
        }
        #endregion


        #region Property StatusQueueName
        /// <summary>
        /// Status queue name
        /// </summary>
        [DefaultValue(null)]
        [DisplayName("Status Queue Name")]
        [CanBeNull]
        [PropertyBehavior(true)]
        public string StatusQueueName
        {
            get => PropertyMap.GetStringValueOrNull(PortableQualifiedNameUtilities.FromUAQualifiedName(UADataSetReaderDataCustomPropertyNames.StatusQueueName));
            set => PropertyMap.SetValue(PortableQualifiedNameUtilities.FromUAQualifiedName(UADataSetReaderDataCustomPropertyNames.StatusQueueName), value);
        }
        #endregion


        #region Property TopicPrefixes
        /// <summary>
        /// Topic prefixes
        /// </summary>
        [DisplayName("Topic Prefixes")]
        [ItemNotNull]
        [InvalidValue(null, typeof(ArgumentNullException))]
        [NotNull]
        [PropertyBehavior(true)]
        public string[] TopicPrefixes
        {
            // The stored value is normalized in two steps: a missing array becomes an empty one,
            // and each null item becomes an empty string. A stored { "a", null } therefore reads
            // as { "a", "" }. ToArray builds a new array on every read, so changing the returned
            // array does not change the map.
            get => (PropertyMap.GetArrayOfStringValueOrNull(PortableQualifiedNameUtilities.FromUAQualifiedName(UADataSetReaderDataCustomPropertyNames.TopicPrefixes)) ?? Array.Empty<string>()).Select(s => s ?? string.Empty).ToArray();
            set
            {
                // Every item must be non-null, and the InvalidValue attribute declares null for
                // the array itself invalid, so values written here contain no nulls for the getter
                // to replace.
                Always.RequiresAllNotNull(value, nameof(value));
                PropertyMap.SetValue(PortableQualifiedNameUtilities.FromUAQualifiedName(UADataSetReaderDataCustomPropertyNames.TopicPrefixes), value);
            }
        }
        #endregion


        #region Property UadpReorderingAreaSize
        /// <summary>
        /// UADP reordering area size
        /// </summary>
        [DefaultValue(DefaultUadpReorderingAreaSize)]
        [DisplayName("UADP Reordering Area Size")]
        [PropertyBehavior(true)]
        public int UadpReorderingAreaSize
        {
            // Reads fall back to DefaultUadpReorderingAreaSize, 10, when the map has no entry.
            get => PropertyMap.GetInt32ValueWithDefault(PortableQualifiedNameUtilities.FromUAQualifiedName(UADataSetReaderDataCustomPropertyNames.UadpReorderingAreaSize), DefaultUadpReorderingAreaSize);
            set
            {
                // Same rule as the JSON size: negatives throw before the map changes, and 0 is
                // accepted.
                Always.Requires<ArgumentOutOfRangeException>(value >= 0, nameof(value));
                PropertyMap.SetValue(PortableQualifiedNameUtilities.FromUAQualifiedName(UADataSetReaderDataCustomPropertyNames.UadpReorderingAreaSize), value);
            }
        }
        #endregion


        #region Property UadpSequenceRestartThreshold
        /// <summary>
        /// UADP sequence restart threshold
        /// </summary>
        [DefaultValue(DefaultUadpSequenceRestartThreshold)]
        [DisplayName("UADP Sequence Restart Threshold")]
        [PropertyBehavior(true)]
        public int UadpSequenceRestartThreshold
        {
            // Falls back to DefaultUadpSequenceRestartThreshold, 20; like the JSON threshold, the
            // setter takes any int without a range check.
            get => PropertyMap.GetInt32ValueWithDefault(PortableQualifiedNameUtilities.FromUAQualifiedName(UADataSetReaderDataCustomPropertyNames.UadpSequenceRestartThreshold), DefaultUadpSequenceRestartThreshold);
            set => PropertyMap.SetValue(PortableQualifiedNameUtilities.FromUAQualifiedName(UADataSetReaderDataCustomPropertyNames.UadpSequenceRestartThreshold), value);
        }
        #endregion


        #region Property WriterGroupName
        /// <summary>
        /// Writer group name
        /// </summary>
        [DefaultValue(null)]
        [DisplayName("Writer Group Name")]
        [CanBeNull]
        [PropertyBehavior(true)]
        public string WriterGroupName
        {
            get => PropertyMap.GetStringValueOrNull(PortableQualifiedNameUtilities.FromUAQualifiedName(UADataSetReaderDataCustomPropertyNames.WriterGroupName));
            set => PropertyMap.SetValue(PortableQualifiedNameUtilities.FromUAQualifiedName(UADataSetReaderDataCustomPropertyNames.WriterGroupName), value);
        }
        #endregion
        #region Clone, Equals, GetHashCode
        /// <summary>
        /// Creates a copy of the object.
        /// </summary>
        public override object Clone()
        {
            // Goes through DeepClone to the copy constructor, so the result has its own map and
            // its own copies of the promoted-field pairs and topic prefixes.
            return DeepClone();
        }

        /// <summary>
        /// Determines whether the specified System.Object is equal to this instance.
        /// </summary>
        public override bool Equals(object obj)
        {
            if (obj is null) return false;
            if (ReferenceEquals(this, obj)) return true;
            // The runtime types must match exactly, so an instance of a derived class never equals
            // a base instance here even when every property matches, and the cast below cannot
            // fail.
            if (obj.GetType() != GetType()) return false;
            return Equals((ToolkitDataSetReaderDataCustomProperties)obj);
        }

        /// <summary>
        /// Returns a hash code (a 32-bit signed integer hash value) for this instance.
        /// </summary>
        public override int GetHashCode()
        {
            // Only the base hash, the two booleans and the topic prefix items go into the hash.
            // Each of these is also compared in Equals, so equal instances get equal hashes, while
            // instances that differ only in, say, queue names produce the same hash.
            return HashCode.Combine(
                base.GetHashCode(),
                AssumeTopicTree,
                CaptureMode,
                TopicPrefixes.HashCodeOfElements());
        }

        /// <summary>
        /// This is the only store behind every property. It is assigned only in the constructors
        /// and never replaced, though the setters change its entries, and derived classes reach the
        /// raw map through it.
        /// </summary>
        [NotNull]
        protected PropertyMap PropertyMap { get; }

        /// <summary>
        /// Determines whether the specified <see cref="ToolkitDataSetReaderDataCustomProperties"/> is equal to this instance.
        /// </summary>
        protected bool Equals([NotNull] ToolkitDataSetReaderDataCustomProperties other)
        {
            // Equals(object) calls this only after ruling out null and a type mismatch, so this
            // check matters for other callers such as derived classes.
            Always.RequiresNotNull(other, nameof(other));
            // Compares getter results rather than raw entries: an instance without a DataSetIndex
            // entry equals one holding -1. A null PromotedFieldsFilter equals an empty one, since
            // both sides become an empty collection before SequenceEqual. Topic prefixes are
            // compared item by item in order, after the getter has turned null items into empty
            // strings.
            return base.Equals(other) &&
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
                   (PromotedFieldsFilter ?? new Opc.Ua.KeyValuePairCollection()).SequenceEqual(other.PromotedFieldsFilter ?? new Opc.Ua.KeyValuePairCollection()) &&
                   StatusQueueName == other.StatusQueueName &&
                   TopicPrefixes.SequenceEqual(other.TopicPrefixes) &&
                   UadpReorderingAreaSize == other.UadpReorderingAreaSize &&
                   UadpSequenceRestartThreshold == other.UadpSequenceRestartThreshold &&
                   WriterGroupName == other.WriterGroupName;
        }

        /// <summary>
        /// Creates a deep copy of the object.
        /// </summary>
        [NotNull]
        private ToolkitDataSetReaderDataCustomProperties DeepClone()
        {
            // Delegates to the copy constructor, which refills a new map through the setters and
            // clones the promoted-field pairs and the topic prefix array.
            return new ToolkitDataSetReaderDataCustomProperties(this);
        }
        #endregion
    }
}
