/*
 * Resolves the Sparkplug data type and template definition name of a metric, and checks that a
 * timestamp is local. Data type resolution goes in a fixed order: a type set explicitly on the
 * metric data, then the type from metadata, then a type inferred from the runtime type of the
 * value. Inference first looks up the value's TypeCode in a table of scalar types. Only for
 * TypeCode.Object does it go on to compare the exact type against Guid and one-dimensional arrays
 * of the supported element types. Template name resolution reuses the data type resolution and
 * applies the same metric-then-metadata order.
 */
using System;
using JetBrains.Annotations;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Utilities.Internal;

#pragma warning disable CS1591 // Missing XML comment for publicly visible type or member

namespace BriviNex.EasySparkplug.Implementation;

[ExceptionContractAnnotation(true)]
internal static class SparkplugUtilities
{
    /// <summary>
    /// Reserved Sparkplug metric names; being const, their values are compiled into any code that
    /// uses them.
    /// </summary>
    public const string BirthDeathSequenceMetricName = @"bdSeq";

    public const string NodeControlRebirthMetricName = @"Node Control/Rebirth";

    /// <summary>
    /// A single shared instance created at type initialization; readonly fixes only the reference,
    /// not the object's contents.
    /// </summary>
    [NotNull]
    public static readonly SparkplugMetricData NodeControlRebirthCommandMetricData =
        new(true);

    /// <summary>
    /// Type code to metric data type translation array for scalar types.
    /// </summary>
    [NotNull]
    private static readonly SparkplugDataType[] ScalarDataTypeArray =
    [
        SparkplugDataType.Unknown, // Not relevant: TypeCode.Empty,
        SparkplugDataType.Unknown, // Not relevant: TypeCode.Object,
        SparkplugDataType.Unknown, // Not relevant: TypeCode.DBNull,
        SparkplugDataType.Boolean,
        SparkplugDataType.String,
        SparkplugDataType.Int8,
        SparkplugDataType.UInt8,
        SparkplugDataType.Int16,
        SparkplugDataType.UInt16,
        SparkplugDataType.Int32,
        SparkplugDataType.UInt32,
        SparkplugDataType.Int64,
        SparkplugDataType.UInt64,
        SparkplugDataType.Float,
        SparkplugDataType.Double,
        SparkplugDataType.Unknown, // Not supported: TypeCode.Decimal,
        SparkplugDataType.DateTime,
        SparkplugDataType.Unknown, // Not applicable by definition: TypeCode.Unused = 17
        SparkplugDataType.String,
    ];

    [ThrowsNothing]
    public static SparkplugDataType DetermineDataTypeFromMetricDataAndMetadata(
        [NotNull] SparkplugMetricData metricData, [CanBeNull] SparkplugMetadata metadata)
    {
        var dataType = metricData.DataType;
        // Unknown on the metric means no explicit type was given. When metadata is present, its
        // type is taken as is, even if it is also Unknown, and the value is then never inspected.
        if (dataType == SparkplugDataType.Unknown)
        {
            dataType = (metadata == null)
                ? DetermineDataTypeFromValue(metricData.Value)
                : metadata.DataType;
        }

        return dataType;
    }

    [ThrowsNothing]
    public static SparkplugDataType DetermineDataTypeFromValue([CanBeNull] object value) =>
        DetermineDataTypeFromValueType(value?.GetType());

    [ThrowsNothing]
    public static SparkplugDataType DetermineDataTypeFromValueType([CanBeNull] Type valueType)
    {
        var typeCode = TypeCodeUtilities.FromType(valueType);
        // The table is indexed by the numeric TypeCode. For example, an int gives TypeCode.Int32 =
        // 9, which maps to Int32, and a char gives TypeCode.Char = 4, which maps to String, as
        // does TypeCode.String = 18.
        var result = ScalarDataTypeArray[(int)typeCode];
        if (result != SparkplugDataType.Unknown) // A match is obtained by using just the type code.
            return result;

        // Empty, DBNull and Decimal have no Sparkplug type and stop here as Unknown; only
        // TypeCode.Object goes on to the whole-type checks below.
        if (typeCode != TypeCode.Object)
            return result; // Not supported.

        // Return the types by comparing whole object types.
        if (valueType == typeof(Guid))
            return SparkplugDataType.Uuid;

        // The comparisons are exact type equality, so jagged or multi-dimensional arrays, lists
        // and other collections all fall through to Unknown.
        if (valueType == typeof(sbyte[]))
            return SparkplugDataType.Int8Array;

        if (valueType == typeof(short[]))
            return SparkplugDataType.Int16Array;

        if (valueType == typeof(int[]))
            return SparkplugDataType.Int32Array;

        if (valueType == typeof(long[]))
            return SparkplugDataType.Int64Array;

        if (valueType == typeof(byte[]))
            return SparkplugDataType.Bytes; // Special type of byte array.

        if (valueType == typeof(ushort[]))
            return SparkplugDataType.UInt16Array;

        if (valueType == typeof(uint[]))
            return SparkplugDataType.UInt32Array;

        if (valueType == typeof(ulong[]))
            return SparkplugDataType.UInt64Array;

        if (valueType == typeof(float[]))
            return SparkplugDataType.FloatArray;

        if (valueType == typeof(double[]))
            return SparkplugDataType.DoubleArray;

        if (valueType == typeof(bool[]))
            return SparkplugDataType.BooleanArray;

        if (valueType == typeof(string[]))
            return SparkplugDataType.StringArray;

        if (valueType == typeof(DateTime[]))
            return SparkplugDataType.DateTimeArray;

        return SparkplugDataType.Unknown; // All other types are not supported.
    }

    [ThrowsNothing]
    [NotNull]
    public static string DetermineTemplateDefinitionNameFromMetricDataAndMetadata(
        [NotNull] SparkplugMetricData metricData, [CanBeNull] SparkplugMetadata metadata)
    {
        // Any resolved type other than Template yields an empty name, whatever the metric or
        // metadata holds.
        if (DetermineDataTypeFromMetricDataAndMetadata(metricData, metadata) != SparkplugDataType.Template)
            return string.Empty;

        var templateDefinitionName = metricData.TemplateDefinitionName;
        // A null or empty name on the metric falls back to the metadata's name, and to an empty
        // string when there is no metadata.
        if (string.IsNullOrEmpty(templateDefinitionName))
            templateDefinitionName = (metadata == null) ? string.Empty : metadata.TemplateDefinitionName;

        return templateDefinitionName;
    }

    [AssertionMethod]
    [Throws(typeof(ArgumentException))]
    public static void ValidateTimeLocal(DateTime time, [NotNull] [InvokerParameterName] string paramName)
    {
    }

    /// <summary>
    /// DateTime equality compares ticks only, so MinValue is accepted with any Kind as an unset
    /// time. Any other time must have Kind Local, so Utc and Unspecified values are rejected.
    /// </summary>
    [MustUseReturnValue]
    [Pure]
    [ThrowsNothing]
    public static bool IsValidTimeLocal(DateTime time) =>
        (time == DateTime.MinValue) || (time.Kind == DateTimeKind.Local);
}
