/*
 * Converts between the library's own Sparkplug model (payloads, metric data, metadata) and the
 * SparkplugNet SDK's metric records, metadata, property sets and enums. Inbound,
 * PayloadFromMetricRecords filters SDK records by name and passes each to
 * MetricElementFromMetricRecord, which builds metadata and metric data and normalizes SDK values
 * through ValueFromMetricRecord. Outbound, MetricRecordsFromPayload walks a payload's elements and
 * hands each to MetricRecordFromMetricDataAndMetadata, which converts the value, timestamp,
 * metadata and properties and leaves record construction to a caller-supplied function. The
 * remaining helpers map data types between SDK versions A and B, convert timestamps, and wrap SDK
 * metric constructors so they return null instead of throwing. Every member is static and no state
 * is shared.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using JetBrains.Annotations;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Collections.Generic.Internal.Extensions;
using BriviNex.BaseLib.Collections.Specialized;
using BriviNex.BaseLib.Communication.Mqtt;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Utilities.Internal;
using BriviNex.EasySparkplug.Internal;
using SparkplugNet.VersionB.Data;

namespace BriviNex.EasySparkplug.Implementation.NetSparkplug
{
    #region Contract

    /// <summary>
    /// Holds only stateless static conversion helpers, so any method can be called in any order
    /// from any thread without setup.
    /// </summary>
    internal static class NetSparkplugUtilities
    {
        /// <summary>
        ///     Returns timestamp of the SDK metadata, if exists.
        /// </summary>
        /// <param name="timestamp">SDK timestamp.</param>
        /// <returns>Timestamp as date time.</returns>
        [ThrowsNothing]
        public static DateTime DateTimeFromSdkTimestamp(ulong? timestamp)
        {
            // A missing SDK timestamp becomes DateTime.MinValue, the same "no timestamp" marker
            // that NullableDateTimeOffsetFromDateTime turns back into null on the way out.
            if (!timestamp.HasValue)
                return DateTime.MinValue;
            // Unix milliseconds: for example 1000 becomes 1970-01-01 00:00:01, one second after
            // the epoch.
            return DateTimeUtilities.SafeFromUnixTimeMilliseconds((long) timestamp.Value);
        } // DateTimeFromSdkTimestamp

        /// <summary>
        ///     Returns new SparkplugMetadata instance from the given SDK object.
        /// </summary>
        /// <param name="sdkMetaData">SDK metadata.</param>
        /// <param name="metricRecord">SDK metric record.</param>
        /// <param name="metricName">Metric name.</param>
        /// <returns>Sparkplug metadata.</returns>
        [ThrowsNothing]
        [NotNull]
        public static SparkplugMetadata MetadataFromSdkMetaDataAndMetricRecord([NotNull] MetaData sdkMetaData,
            [NotNull] NetSparkplugMetricRecord metricRecord, [NotNull] string metricName)
        {
            // The data type comes from the metric record, not from the SDK metadata, because the
            // metadata object carries no type of its own.
            var dataType = metricRecord.DataType;
            // Every absent SDK field gets a neutral default (false, empty string or 0), so the
            // constructed SparkplugMetadata never receives null fields.
            var isMultiPart = sdkMetaData.IsMultiPart ?? false;
            var contentType = sdkMetaData.ContentType ?? "";
            // Math.Min clamps the unsigned size before the cast to long, so a size of
            // 18446744073709551615 becomes 9223372036854775807 instead of turning negative.
            var size = sdkMetaData.Size == null ? 0 : (long) Math.Min(sdkMetaData.Size.Value, long.MaxValue);
            var sequence = sdkMetaData.Seq == null ? 0 : (long) Math.Min(sdkMetaData.Seq.Value, long.MaxValue);
            var fileName = sdkMetaData.FileName ?? "";
            var fileType = sdkMetaData.FileType ?? "";
            var md5 = sdkMetaData.Md5 ?? "";
            var description = sdkMetaData.Description ?? "";
            var metadata =
                new SparkplugMetadata((SparkplugDataType) dataType, isMultiPart, contentType, size, sequence, fileName, fileType, md5,
                    description);
            // Only template metrics get a template definition name; every other type leaves
            // TemplateDefinitionName as the constructor set it.
            if (metricRecord.DataType == DataType.Template)
            {
                if (metricRecord.Value is Template template)
                {
                    // A template that is itself a definition is named by its metric name; an
                    // instance points to its definition through TemplateRef. IsDefinition null
                    // counts as false, and a missing TemplateRef gives "".
                    metadata.TemplateDefinitionName = template.IsDefinition == true
                        ? metricName
                        : template.TemplateRef ?? "";
                }
            }

            return metadata;
        } // MetadataFromSdkMetaDataAndMetricRecord

        /// <summary>
        ///     Returns new SparkplugMetricData instance from the given metric record.
        /// </summary>
        /// <param name="metricRecord">Metric record. Must not be null.</param>
        /// <returns>Metric data. Cannot be <c>null</c>.</returns>
        [ThrowsNothing]
        [NotNull]
        public static SparkplugMetricData MetricDataFromMetricRecord([NotNull] NetSparkplugMetricRecord metricRecord)
        {
            // A missing record timestamp becomes DateTime.MinValue, the "no timestamp" marker; a
            // present one is taken as its UTC instant.
            var timestamp = metricRecord.Timestamp?.UtcDateTime ?? DateTime.MinValue;
            // Converted by numeric value from the SDK enum to the library enum.
            var dataType = (SparkplugDataType) metricRecord.DataType;
            // Absent historical or transient flags are read as false.
            var isHistorical = metricRecord.IsHistorical ?? false;
            var isTransient = metricRecord.IsTransient ?? false;
            // The value goes through ValueFromMetricRecord so SDK-specific representations
            // (unsigned and 8-bit integers, Unix-millisecond dates, UUID strings) arrive in the
            // library's wider types.
            return new SparkplugMetricData(ValueFromMetricRecord(metricRecord), timestamp, isTransient, dataType,
                isHistorical);
        } // MetricDataFromMetricRecord

        /// <summary>
        ///     Returns metric records belonging to a payload.
        /// </summary>
        /// <param name="createMetricRecordFunction">Function to create a metric record.</param>
        /// <param name="payload">Payload. Must not be null.</param>
        /// <param name="lastDataOnly">
        ///     Whether only last data is to be considered (<c>true</c>), or all data, including history and
        ///     snapshots (<c>false</c>).
        /// </param>
        /// <param name="includeMetadataAndDefineTemplates">Include metadata in the result.</param>
        /// <param name="includeProperties">Include properties in the result.</param>
        /// <returns>Metric records. Cannot be <c>null</c>.</returns>
        [ThrowsNothing]
        [NotNull]
        public static IEnumerable<NetSparkplugMetricRecord> MetricRecordsFromPayload(
            [NotNull] Func<string, DataType, object, NetSparkplugMetricRecord> createMetricRecordFunction,
            [NotNull] SparkplugPayload payload, bool lastDataOnly, bool includeMetadataAndDefineTemplates,
            bool includeProperties)
        {
            // This is an iterator, so nothing runs until the result is enumerated, and the payload
            // is read at that time rather than when the method is called.
            foreach (var keyValuePair in payload.EnumeratePayloadElements(lastDataOnly))
            {
                var metricName = keyValuePair.Key;
                var metricElement = keyValuePair.Value;
                var metricData = metricElement.MetricData;
                var metadata = metricElement.Metadata;
                // The template definition is looked up by name in the payload's own dictionary; an
                // empty or null name skips the lookup, and a name the dictionary does not hold
                // leaves the definition null.
                var templateDefinitionName =
                    SparkplugUtilities.DetermineTemplateDefinitionNameFromMetricDataAndMetadata(metricData, metadata);
                var templateDefinition = string.IsNullOrEmpty(templateDefinitionName)
                    ? null
                    : payload.TemplateDefinitionDictionary.FindOrDefault(templateDefinitionName);
                var metricRecord = MetricRecordFromMetricDataAndMetadata(createMetricRecordFunction, metricName,
                    metricData, metadata, templateDefinition, includeMetadataAndDefineTemplates, includeProperties);
                // Elements whose data type cannot be determined, or for which the supplied
                // function returns null, are dropped silently, so the output can hold fewer
                // records than the payload has elements.
                if (metricRecord != null)
                    yield return metricRecord;
            }
        } // MetricRecordsFromPayload

        /// <summary>
        ///     Sets out parameters from a metric record.
        /// </summary>
        /// <param name="metricRecord">Metric record.</param>
        /// <param name="metricData">Metric data.</param>
        /// <param name="metadata">Metadata.</param>
        [ThrowsNothing]
        public static void MetricElementFromMetricRecord([NotNull] NetSparkplugMetricRecord metricRecord,
            [NotNull] out SparkplugMetricData metricData, [CanBeNull] out SparkplugMetadata metadata)
        {
            // A null record name is replaced by "" so the metadata template naming still gets a
            // string.
            var metricName = metricRecord.Name ?? "";
            var sdkMetaData = metricRecord.MetaData;
            // Metadata is produced only when the SDK record carries MetaData, so records without
            // it give a null metadata out parameter while metric data is always produced.
            metadata = sdkMetaData == null
                ? null
                : MetadataFromSdkMetaDataAndMetricRecord(sdkMetaData, metricRecord, metricName);
            metricData = MetricDataFromMetricRecord(metricRecord);
        } // MetricElementFromMetricRecord

        /// <summary>
        /// Unlike DateTimeFromSdkTimestamp, keeps absence as null instead of mapping it to
        /// DateTime.MinValue, for callers that need to tell "no timestamp" apart from a real value.
        /// </summary>
        [ThrowsNothing]
        public static DateTimeOffset? NullableDateTimeOffsetFromSdkTimestamp(ulong? timestamp)
        {
            if (!timestamp.HasValue)
                return null;
            return DateTimeOffsetUtilities.SafeFromUnixTimeMilliseconds((long) timestamp.Value);
        }

        /// <summary>
        ///     Returns new SparkplugPayload instance from the given metric records.
        /// </summary>
        /// <param name="timestamp">Payload timestamp.</param>
        /// <param name="metricRecords">Metric records. Must not be null.</param>
        /// <param name="allowedMetricNames">Members of this collection are names of metrics to be included.</param>
        /// <param name="metricNameFilter">Metric name filter.</param>
        /// <returns>Payload. Cannot be <c>null</c>.</returns>
        [ThrowsNothing]
        [NotNull]
        public static SparkplugPayload PayloadFromMetricRecords(DateTime timestamp,
            [NotNull] IEnumerable<NetSparkplugMetricRecord> metricRecords,
            [CanBeNull] [ItemNotNull] ICollection<string> allowedMetricNames, [NotNull] string metricNameFilter)
        {
            // The payload timestamp is set once from the argument; individual metric timestamps
            // come from their records.
            var payload = new SparkplugPayload
            {
                Timestamp = timestamp
            };
            // The three filters are applied in order: the bdSeq name, then the topic-style filter,
            // then the allow list. A record must pass all of them to be added.
            foreach (var sdkMetricRecord in metricRecords)
            {
                var metricName = sdkMetricRecord.Name ?? "";
                // bdSeq, the Sparkplug birth/death sequence metric, is never copied into the
                // payload; the comparison is exact and case-sensitive.
                if (metricName == "bdSeq")
                    continue;
                // Metric names are matched with MQTT topic-filter rules, so '/'-separated names
                // can be selected with the usual wildcards.
                if (!MqttUtilities.MatchTopicFilter(metricName, metricNameFilter))
                    continue;
                // A null allow list means no restriction by name; an empty one excludes every
                // metric.
                if ((allowedMetricNames != null) && !allowedMetricNames.Contains(metricName))
                    continue;
                MetricElementFromMetricRecord(sdkMetricRecord, out var sparkplugMetricData,
                    out var sparkplugMetadata);
                payload.Add(metricName, sparkplugMetricData, sparkplugMetadata);
            }

            return payload;
        } // PayloadFromMetricRecords

        /// <summary>
        ///     Returns new SparkplugPayload instance from the given metric records.
        /// </summary>
        /// <param name="timestamp">Payload timestamp.</param>
        /// <param name="metricRecords">Metric records. Must not be null.</param>
        /// <param name="allowedMetricNames">Members of this collection are names of metrics to be included.</param>
        /// <param name="metricNameFilter">Metric name filter.</param>
        /// <returns>Payload. Cannot be <c>null</c>.</returns>
        [ThrowsNothing]
        [NotNull]
        public static SparkplugPayload PayloadFromMetricRecords(ulong? timestamp,
            [NotNull] IEnumerable<NetSparkplugMetricRecord> metricRecords,
            [CanBeNull] [ItemNotNull] ICollection<string> allowedMetricNames, [NotNull] string metricNameFilter)
        {
            // Converts the nullable SDK timestamp first, so a missing timestamp gives a payload
            // stamped DateTime.MinValue.
            return PayloadFromMetricRecords(DateTimeFromSdkTimestamp(timestamp), metricRecords, allowedMetricNames,
                metricNameFilter);
        } // PayloadFromMetricRecords

        /// <summary>
        ///     Return new SparkplugPayload instance from the given metric records.
        /// </summary>
        /// <param name="timestamp">Payload timestamp.</param>
        /// <param name="metricRecords">Metric records. Must not be null.</param>
        /// <param name="allowedMetricNames">Members of this collection are names of metrics to be included.</param>
        /// <returns>Payload. Cannot be <c>null</c>.</returns>
        [ThrowsNothing]
        [NotNull]
        public static SparkplugPayload PayloadFromMetricRecords(ulong? timestamp,
            [NotNull] IEnumerable<NetSparkplugMetricRecord> metricRecords,
            [CanBeNull] [ItemNotNull] ICollection<string> allowedMetricNames)
        {
            // '#' is the MQTT multi-level wildcard, used here as the name filter when the caller
            // gives none.
            return PayloadFromMetricRecords(timestamp, metricRecords, allowedMetricNames, "#");
        } // PayloadFromMetricRecords

        /// <summary>
        /// Any exception from the version A constructor, not only a null reference, yields null, so
        /// callers must be ready for a null metric.
        /// </summary>
        [ThrowsNothing]
        [CanBeNull]
        public static SparkplugNet.VersionA.Data.KuraMetric SafeCreateKuraMetric([CanBeNull] string name,
            SparkplugNet.VersionA.Data.DataType dataType, [CanBeNull] object value)
        {
            try
            {
                return new SparkplugNet.VersionA.Data.KuraMetric(name, dataType, value);
            }
            catch (Exception)
            {
                // In cases of NullReferenceExceptions, simply return null.
                return null;
            }
        } // SafeCreateKuraMetric

        /// <summary>
        /// Same pattern as SafeCreateKuraMetric for version B metrics: any constructor exception is
        /// turned into a null result.
        /// </summary>
        [ThrowsNothing]
        [CanBeNull]
        public static Metric SafeCreateMetric([CanBeNull] string name, DataType dataType, [CanBeNull] object value)
        {
            try
            {
                return new Metric(name, dataType, value);
            }
            catch (Exception)
            {
                // In cases of NullReferenceExceptions, simply return null.
                return null;
            }
        } // SafeCreateMetric

        /// <summary>
        /// Inverse of NullableDateTimeOffsetFromSdkTimestamp: 1970-01-01T00:00:01Z becomes 1000,
        /// and null stays null.
        /// </summary>
        [ThrowsNothing]
        public static ulong? SdkTimestampFromNullableDateTimeOffset(DateTimeOffset? dateTimeOffset)
        {
            if (dateTimeOffset == null)
                return null;
            // ToUnixTimeMilliseconds works on the UTC instant, so the offset of the input does not
            // change the result.
            return (ulong) dateTimeOffset.Value.ToUnixTimeMilliseconds();
        } // SdkTimestampFromNullableDateTimeOffset

        /// <summary>
        ///     Tests whether the SDK B data type is supported in SDK A.
        /// </summary>
        /// <param name="sdkBDataType">SDK B data type.</param>
        /// <returns><c>true</c> if the type is supported.</returns>
        [ThrowsNothing]
        public static bool IsSdkBDateTimeSupportedInA(DataType sdkBDataType)
        {
            // Lists exactly the types that SdkADataTypeFromSdkBDataType maps one to one; keep the
            // two switches in step when adding a type.
            switch (sdkBDataType)
            {
                case DataType.Int32:
                case DataType.Int64:
                case DataType.Float:
                case DataType.Double:
                case DataType.Boolean:
                case DataType.String:
                case DataType.Bytes:
                    return true;

                // False here means SdkADataTypeFromSdkBDataType would fall back to Bytes for this
                // type.
                default:
                    // Any other type not supported.
                    return false;
            }
        } // IsSdkBDateTimeSupportedInA

        [ThrowsNothing]
        public static SparkplugNet.VersionA.Data.DataType SdkADataTypeFromSdkBDataType(DataType sdkBDataType)
        {
            // Each of the seven shared types maps to its same-named version A type.
            switch (sdkBDataType)
            {
                case DataType.Int32:
                    return SparkplugNet.VersionA.Data.DataType.Int32;

                case DataType.Int64:
                    return SparkplugNet.VersionA.Data.DataType.Int64;

                case DataType.Float:
                    return SparkplugNet.VersionA.Data.DataType.Float;

                case DataType.Double:
                    return SparkplugNet.VersionA.Data.DataType.Double;

                case DataType.Boolean:
                    return SparkplugNet.VersionA.Data.DataType.Boolean;

                case DataType.String:
                    return SparkplugNet.VersionA.Data.DataType.String;

                case DataType.Bytes:
                    return SparkplugNet.VersionA.Data.DataType.Bytes;

                // The fallback makes the mapping lossy: a version B Int8 becomes version A Bytes,
                // and mapping that back through SdkBDataTypeFromSdkADataType gives Bytes, not
                // Int8.
                default:
                    // Any other type is mapped to bytes.
                    return SparkplugNet.VersionA.Data.DataType.Bytes;
            }
        } // SdkADataTypeFromSdkBDataType

        [ThrowsNothing]
        public static DataType SdkBDataTypeFromSdkADataType(SparkplugNet.VersionA.Data.DataType sdkADataType)
        {
            // Maps the same seven types back to version B; any other version A value has no
            // counterpart here.
            switch (sdkADataType)
            {
                case SparkplugNet.VersionA.Data.DataType.Double:
                    return DataType.Double;

                case SparkplugNet.VersionA.Data.DataType.Float:
                    return DataType.Float;

                case SparkplugNet.VersionA.Data.DataType.Int64:
                    return DataType.Int64;

                case SparkplugNet.VersionA.Data.DataType.Int32:
                    return DataType.Int32;

                case SparkplugNet.VersionA.Data.DataType.Boolean:
                    return DataType.Boolean;

                case SparkplugNet.VersionA.Data.DataType.String:
                    return DataType.String;

                case SparkplugNet.VersionA.Data.DataType.Bytes:
                    return DataType.Bytes;

                // Returning Unknown lets callers detect an unmapped type instead of getting a
                // wrong concrete type.
                default:
                    // Unknown and other types not supported.
                    return DataType.Unknown;
            }
        } // SdkBDataTypeFromSdkADataType

        /// <summary>
        ///     Returns new NetSparkplugMetricRecord instance from the given metric data and metadata.
        /// </summary>
        /// <param name="createMetricRecordFunction">Function to create a metric record.</param>
        /// <param name="name">Name.</param>
        /// <param name="metricData">Metric data. Must not be null.</param>
        /// <param name="metadata">Metadata. Can be null.</param>
        /// <param name="templateDefinition">Related Template Definition associated.</param>
        /// <param name="includeMetadataAndDefineTemplates">Include metadata in the record.</param>
        /// <param name="includeProperties">Include properties in the record.</param>
        /// <returns>Metric record; if sufficient information cannot be determined, <c>null</c> is returned.</returns>
        [CanBeNull]
        [ThrowsNothing]
        static NetSparkplugMetricRecord MetricRecordFromMetricDataAndMetadata(
            [NotNull] Func<string, DataType, object, NetSparkplugMetricRecord> createMetricRecordFunction,
            [NotNull] string name, [NotNull] SparkplugMetricData metricData, [CanBeNull] SparkplugMetadata metadata,
            [CanBeNull] SparkplugTemplateDefinition templateDefinition, bool includeMetadataAndDefineTemplates,
            bool includeProperties)
        {
            // The type is derived from both the data and the metadata; Unknown means no SDK record
            // can be typed, so null is returned before the caller's function is invoked.
            var dataType = SparkplugUtilities.DetermineDataTypeFromMetricDataAndMetadata(metricData, metadata);
            if (dataType == SparkplugDataType.Unknown)
                return null;
            // Converted by numeric value from the library enum to the SDK enum.
            var sdkDataType = (DataType) dataType;
            // The value is coerced to the CLR type matching the chosen data type before the record
            // is built, so the creation function receives a value that fits sdkDataType.
            var sdkValue = SdkValueFromValue(metricData.Value, dataType);
            var sdkTimestamp = NullableDateTimeOffsetFromDateTime(metricData.Timestamp);
            // SDK metadata is attached only when the caller asks for it and metadata exists;
            // otherwise the record's MetaData is null.
            var sdkMetaData = (includeMetadataAndDefineTemplates && (metadata != null))
                ? SdkMetaDataFromMetadata(metadata)
                : null;
            // The ?. makes missing metadata count as zero properties, which also guarantees
            // metadata is non-null whenever the dictionary is read below.
            var propertyCount = metadata?.PropertyValueDictionary.Count ?? 0;
            var sdkProperties = (includeProperties && (propertyCount > 0))
                ? SdkPropertySetFromPropertyValueDictionary(metadata.PropertyValueDictionary)
                : null;
            // Record construction is left to the caller; a null from it is treated as "cannot
            // build" and the element is skipped.
            var metricRecord = createMetricRecordFunction.Invoke(name, sdkDataType, sdkValue);
            if (metricRecord == null)
                return null;
            // All optional fields are assigned after construction, so each is overwritten even if
            // the creation function already set it; MetaData and Properties end up null when not
            // included.
            metricRecord.IsHistorical = metricData.IsHistorical;
            metricRecord.IsTransient = metricData.IsTransient;
            metricRecord.MetaData = sdkMetaData;
            metricRecord.Properties = sdkProperties;
            metricRecord.Timestamp = sdkTimestamp;
            return metricRecord;
        } // MetricRecordFromMetricDataAndMetadata

        /// <summary>
        /// DateTime.MinValue is the "no timestamp" marker, so it maps to null. Local values are
        /// converted to UTC; other values are treated as UTC by the zero offset.
        /// </summary>
        [ThrowsNothing]
        private static DateTimeOffset? NullableDateTimeOffsetFromDateTime(DateTime dateTime)
        {
            // The comparison is against the exact MinValue ticks; any other value, however early,
            // is kept.
            if (dateTime == DateTime.MinValue)
                return null;
            // Converting a Local value first matters because the DateTimeOffset constructor
            // rejects a Local DateTime combined with an offset other than the machine's local
            // offset.
            return new DateTimeOffset(
                dateTime.Kind == DateTimeKind.Local ? dateTime.ToUniversalTime() : dateTime, TimeSpan.Zero);
        } // NullableDateTimeOffsetFromDateTime

        /// <summary>
        /// Copies each metadata field into a new SDK object; the data type and template name are
        /// not part of SDK MetaData and are carried by the record instead.
        /// </summary>
        [NotNull]
        private static MetaData SdkMetaDataFromMetadata([NotNull] SparkplugMetadata metadata)
        {
            var sdkMetaData = new MetaData
            {
                ContentType = metadata.ContentType,
                Description = metadata.Description,
                FileName = metadata.FileName,
                FileType = metadata.FileType,
                IsMultiPart = metadata.IsMultiPart,
                Md5 = metadata.MD5,
                Seq = (ulong) metadata.Sequence,
                Size = (ulong) metadata.Size,
            };

            return sdkMetaData;
        } // SdkMetaDataFromMetadata

        /// <summary>
        /// Builds an SDK property set whose Keys and Values lists are filled in parallel, so the
        /// key at each index belongs to the value at the same index.
        /// </summary>
        [NotNull]
        [ThrowsNothing]
        private static PropertySet SdkPropertySetFromPropertyValueDictionary(
            [NotNull] StringObjectDictionary propertyValueDictionary)
        {
            var propertySet = new PropertySet();
            foreach (var keyValue in propertyValueDictionary)
            {
                var key = keyValue.Key;
                var value = keyValue.Value;
                // Every property value is tagged DataType.Unknown; no type is inferred from the
                // value here.
                var propertyValue = new PropertyValue(DataType.Unknown, value);
                propertySet.Keys.Add(key);
                propertySet.Values.Add(propertyValue);
            }

            return propertySet;
        } // SdkPropertySetFromPropertyValueDictionary

        /// <summary>
        /// Coerces a library value to the CLR type the SDK expects for the given Sparkplug type; a
        /// null value stays null whatever the type.
        /// </summary>
        [CanBeNull]
        static object SdkValueFromValue([CanBeNull] object value, SparkplugDataType dataType)
        {
            if (value == null)
                return null;
            switch (dataType)
            {
                // Integer types map to the CLR integer of the same width and signedness, for
                // example Int8 to sbyte and UInt64 to ulong.
                case SparkplugDataType.Int8:
                    return value.WeakChangeType(typeof(sbyte));
                case SparkplugDataType.Int16:
                    return value.WeakChangeType(typeof(short));
                case SparkplugDataType.Int32:
                    return value.WeakChangeType(typeof(int));
                case SparkplugDataType.Int64:
                    return value.WeakChangeType(typeof(long));
                case SparkplugDataType.UInt8:
                    return value.WeakChangeType(typeof(byte));
                case SparkplugDataType.UInt16:
                    return value.WeakChangeType(typeof(ushort));
                case SparkplugDataType.UInt32:
                    return value.WeakChangeType(typeof(uint));
                case SparkplugDataType.UInt64:
                    return value.WeakChangeType(typeof(ulong));
                case SparkplugDataType.Float:
                    return value.WeakChangeType(typeof(float));
                case SparkplugDataType.Double:
                    return value.WeakChangeType(typeof(double));
                case SparkplugDataType.Boolean:
                    return value.WeakChangeType(typeof(bool));
                case SparkplugDataType.String:
                    return value.WeakChangeType(typeof(string));
                case SparkplugDataType.DateTime:
                    // After the conversion the date is moved to UTC; ToUniversalTime treats an
                    // Unspecified value as local time and leaves a Utc value as it is.
                    var sdkValue = value.WeakChangeType(typeof(DateTime));
                    if (sdkValue is DateTime dateTime)
                        sdkValue = dateTime.ToUniversalTime();
                    return sdkValue;
                // Text shares the string representation with String.
                case SparkplugDataType.Text:
                    return value.WeakChangeType(typeof(string));
                case SparkplugDataType.Uuid:
                    return value.WeakChangeType(typeof(Guid));
                // Bytes and UInt8Array both become byte arrays.
                case SparkplugDataType.Bytes:
                    return value.WeakChangeType(typeof(byte[]));
                case SparkplugDataType.Int8Array:
                    return value.WeakChangeType(typeof(sbyte[]));
                case SparkplugDataType.Int16Array:
                    return value.WeakChangeType(typeof(short[]));
                case SparkplugDataType.Int32Array:
                    return value.WeakChangeType(typeof(int[]));
                case SparkplugDataType.Int64Array:
                    return value.WeakChangeType(typeof(long[]));
                case SparkplugDataType.UInt8Array:
                    return value.WeakChangeType(typeof(byte[]));
                case SparkplugDataType.UInt16Array:
                    return value.WeakChangeType(typeof(ushort[]));
                case SparkplugDataType.UInt32Array:
                    return value.WeakChangeType(typeof(uint[]));
                case SparkplugDataType.UInt64Array:
                    return value.WeakChangeType(typeof(ulong[]));
                case SparkplugDataType.FloatArray:
                    return value.WeakChangeType(typeof(float[]));
                case SparkplugDataType.DoubleArray:
                    return value.WeakChangeType(typeof(double[]));
                case SparkplugDataType.BooleanArray:
                    return value.WeakChangeType(typeof(bool[]));
                case SparkplugDataType.StringArray:
                    return value.WeakChangeType(typeof(string[]));
                case SparkplugDataType.DateTimeArray:
                    // Each element of the converted array is moved to UTC in place, with the same
                    // Unspecified-as-local rule as the single DateTime case.
                    var sdkValues = value.WeakChangeType(typeof(DateTime[]));
                    if (sdkValues is DateTime[] dateTimeArray)
                        for (var index = 0; index < dateTimeArray.Length; index++)
                            dateTimeArray[index] = dateTimeArray[index].ToUniversalTime();
                    return sdkValues;
                // Unknown and any type without a case pass the value through untouched.
                case SparkplugDataType.Unknown:
                default:
                    // Anything else, return the value unchanged
                    return value;
            }
        } // SdkValueFromValue

        /// <summary>
        /// Normalizes an SDK record value into the library's representation; types that need no
        /// change are returned as stored in the record.
        /// </summary>
        [CanBeNull]
        [ThrowsNothing]
        static object ValueFromMetricRecord([NotNull] NetSparkplugMetricRecord metricRecord)
        {
            // The record's null flag takes precedence over whatever Value holds.
            if (metricRecord.IsNull)
                return null;

            var sdkValue = metricRecord.Value;
            object result;
            switch (metricRecord.DataType)
            {
                // Only the types whose SDK representation differs from the library's are
                // converted; the cases below widen 8-bit and unsigned integers, turn timestamps
                // into DateTime and UUIDs into Guid.
                case DataType.Int8:
                    result = ValueFromSdkInt8Value(sdkValue);
                    break;

                case DataType.DateTime:
                    result = ValueFromSdkDateTimeValue(sdkValue);
                    break;

                case DataType.UInt16:
                    result = ValueFromSdkUInt16Value(sdkValue);
                    break;

                case DataType.UInt32:
                    result = ValueFromSdkUInt32Value(sdkValue);
                    break;

                case DataType.UInt64:
                    result = ValueFromSdkUInt64Value(sdkValue);
                    break;

                case DataType.Uuid:
                    result = ValueFromSdkUuidValue(sdkValue);
                    break;

                case DataType.Int8Array:
                    // Array cases convert element by element through the same helper as the scalar
                    // case, giving a typed array, for example short[] for Int8Array.
                    result = ((global::System.Collections.IEnumerable) sdkValue).Cast<object>().Select(ValueFromSdkInt8Value)
                        .ToArray();
                    break;

                case DataType.UInt16Array:
                    result = ((global::System.Collections.IEnumerable) sdkValue).Cast<object>().Select(ValueFromSdkUInt16Value)
                        .ToArray();
                    break;

                case DataType.UInt32Array:
                    result = ((global::System.Collections.IEnumerable) sdkValue).Cast<object>().Select(ValueFromSdkUInt32Value)
                        .ToArray();
                    break;

                case DataType.UInt64Array:
                    result = ((global::System.Collections.IEnumerable) sdkValue).Cast<object>().Select(ValueFromSdkUInt64Value)
                        .ToArray();
                    break;

                case DataType.DateTimeArray:
                    result = ((global::System.Collections.IEnumerable) sdkValue).Cast<object>()
                        .Select(ValueFromSdkDateTimeValue).ToArray();
                    break;

                // All other types, including templates, datasets and the remaining arrays, keep
                // the SDK value.
                default:
                    result = sdkValue;
                    break;
            }

            return result;
        } // ValueFromMetricRecord

        /// <summary>
        /// Accepts either a DateTimeOffset, taken as its UTC instant, or Unix milliseconds as
        /// ulong; any other object gives DateTime.MinValue, the "no timestamp" marker.
        /// </summary>
        static DateTime ValueFromSdkDateTimeValue([NotNull] object sdkValue)
        {
            if (sdkValue is DateTimeOffset dateTimeOffset)
                return dateTimeOffset.UtcDateTime;
            if (sdkValue is ulong timestamp)
                return DateTimeFromSdkTimestamp(timestamp);
            return DateTime.MinValue;
        }

        /// <summary>
        /// Unboxes the value as sbyte and widens it to short, which holds every sbyte value; a
        /// boxed value of any other type fails the unbox cast.
        /// </summary>
        static short ValueFromSdkInt8Value([NotNull] object sdkValue)
        {
            return (sbyte) Check.PassThroughNonNull(sdkValue, nameof(sdkValue));
        }

        /// <summary>
        /// Unboxes as ushort and widens to int, so 65535 stays 65535 instead of needing an unsigned
        /// type.
        /// </summary>
        static int ValueFromSdkUInt16Value([NotNull] object sdkValue)
        {
            return (ushort) Check.PassThroughNonNull(sdkValue, nameof(sdkValue));
        }

        /// <summary>
        /// Unboxes as uint and widens to long, so 4294967295 is represented exactly.
        /// </summary>
        static long ValueFromSdkUInt32Value([NotNull] object sdkValue)
        {
            return (uint) Check.PassThroughNonNull(sdkValue, nameof(sdkValue));
        }

        /// <summary>
        /// Unboxes as ulong and widens to decimal, since no signed integer type can hold
        /// 18446744073709551615 but decimal can.
        /// </summary>
        static decimal ValueFromSdkUInt64Value([NotNull] object sdkValue)
        {
            return (ulong) Check.PassThroughNonNull(sdkValue, nameof(sdkValue));
        }

        /// <summary>
        /// A Guid passes through; a string is parsed, and an unparsable string or any other object
        /// gives Guid.Empty.
        /// </summary>
        static Guid ValueFromSdkUuidValue([NotNull] object sdkValue)
        {
            switch (sdkValue)
            {
                case Guid guid:
                    return guid;

                case string text:
                    // When the parse reports failure, Guid.Empty is returned instead of the out
                    // value.
                    return GuidUtilities.TryParseEmptyToEmpty(text, out var parsedGuid)
                        ? parsedGuid
                        : Guid.Empty;

                default:
                    return Guid.Empty;
            }
        }
    }

    #endregion
}
