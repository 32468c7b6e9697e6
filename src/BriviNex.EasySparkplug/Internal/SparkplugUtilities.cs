using System;
using System.Linq;

using JetBrains.Annotations;

using BriviNex.BaseLib;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Internal;
using BriviNex.BaseLib.Utilities.Internal;

using SparkplugNet.VersionB.Data;

namespace BriviNex.EasySparkplug.Internal
{
    /// <summary>
    /// Various utilities related to Sparkplug.
    /// </summary>
    [ExceptionContractAnnotation(InvalidEventMemberModificationExceptionsThrown = true)]
    internal static class SparkplugUtilities
    {
        #region Public Constants

        /// <summary>
        /// The name of the metric of the birth/death sequence number.
        /// </summary>
        public const string BirthDeathSequenceMetricName = "bdSeq";

        /// <summary>
        /// The name of the metric of the node control rebirth command.
        /// </summary>
        public const string NodeControlRebirthMetricName = "Node Control/Rebirth";

        #endregion


        #region Public Fields

        /// <summary>
        /// Request Node Rebirth Command.
        /// See "Payloads.adoc", section "Node 'Rebirth' Command". 
        /// </summary>
        [NotNull]
        public static readonly SparkplugMetricData NodeControlRebirthCommandMetricData =
            new SparkplugMetricData(true);

        #endregion


        #region Public Methods

        /// <summary>
        /// Indicates whether a time is valid, i.e. in UTC or a MinValue.
        /// </summary>
        [MustUseReturnValue]
        [Pure]
        [ThrowsNothing]
        public static bool IsValidTime(DateTime time)
        {
            // MinValue is accepted whatever its Kind, so it can act as "no time given".
            return time == DateTime.MinValue || time.Kind == DateTimeKind.Utc;
        }

        /// <summary>
        /// Indicates whether a time is valid, i.e. local or a MinValue.
        /// </summary>
        [MustUseReturnValue]
        [Pure]
        [ThrowsNothing]
        public static bool IsValidTimeLocal(DateTime time)
        {
            // Same rule as IsValidTime, but requires Local kind instead of Utc.
            return time == DateTime.MinValue || time.Kind == DateTimeKind.Local;
        }

        /// <summary>
        /// Checks a time, raising exception with ParamName diagnostics when invalid.
        /// </summary>
        [AssertionMethod]
        [Throws(typeof(ArgumentException))]
        public static void ValidateTime(DateTime time, [InvokerParameterName][NotNull] string paramName)
        {
            // Throws ArgumentException naming paramName when the time is neither UTC nor MinValue.
            Always.Requires(IsValidTime(time), paramName,
                "The date/time must in UTC, or it must be a MinValue.");
        }

        /// <summary>
        /// Checks a time, raising exception with ParamName diagnostics when invalid.
        /// </summary>
        [AssertionMethod]
        [Throws(typeof(ArgumentException))]
        public static void ValidateTimeLocal(DateTime time, [InvokerParameterName][NotNull] string paramName)
        {
            // Throws ArgumentException naming paramName when the time is neither Local nor
            // MinValue.
            Always.Requires(IsValidTimeLocal(time), paramName,
                "The date/time must local, or it must be a MinValue.");
        }

        #endregion

        #region Internal methods

        /// <summary>
        /// Determines the metric's <see cref="SparkplugDataType"/> from its data and optional metadata.
        /// </summary>
        [ThrowsNothing]
        internal static SparkplugDataType DetermineDataTypeFromMetricDataAndMetadata(
            [NotNull] SparkplugMetricData metricData, [CanBeNull] SparkplugMetadata metadata)
        {
            // Order of precedence: an explicit data type first, then the metadata, and only when
            // there is no metadata the CLR type of the value.
            SparkplugDataType sparkplugDataType;

            // Try to determine from the data
            sparkplugDataType = metricData.DataType;

            // Do we need to proceed with checking the optional Metadata?
            if (sparkplugDataType == SparkplugDataType.Unknown)
            {
                // No metadata? Try to determine from the value type.
                if (metadata == null)
                    sparkplugDataType = DetermineDataTypeFromValue(metricData.Value);
                else
                    sparkplugDataType = metadata.DataType;
            }

            // The result can still be Unknown, for example when metadata has Unknown or the value
            // is null.
            return sparkplugDataType;
        }

        /// <summary>
        /// Determines the <see cref="SparkplugDataType"/> from a value.
        /// </summary>
        [ThrowsNothing]
        internal static SparkplugDataType DetermineDataTypeFromValue([CanBeNull] object value)
        {
            // A null value gives a null type, which is handled by DetermineDataTypeFromValueType.
            return DetermineDataTypeFromValueType(value?.GetType());
        }

        /// <summary>
        /// Determines the <see cref="SparkplugDataType"/> from a value type.
        /// </summary>
        [ThrowsNothing]
        internal static SparkplugDataType DetermineDataTypeFromValueType([CanBeNull] Type valueType)
        {
            // The TypeCode value is used as an index into ScalarDataTypeArray. Its values run from
            // 0 to 18, which covers the whole array of 19 entries.
            var typeCode = TypeCodeUtilities.FromType(valueType);
            var sparkplugDataType = ScalarDataTypeArray[(int)typeCode];
            // A known scalar mapping wins, e.g. TypeCode.Int32 (9) gives Int32.
            if (sparkplugDataType != SparkplugDataType.Unknown)
            {
                return sparkplugDataType;
            }

            // Non-object codes that map to Unknown, such as Decimal, DBNull and Empty, stop here
            // as Unknown.
            if (typeCode != TypeCode.Object)
            {
                return sparkplugDataType;
            }

            if (valueType == typeof(Guid))
            {
                return SparkplugDataType.Uuid;
            }
            if (valueType == typeof(sbyte[]))
            {
                return SparkplugDataType.Int8Array;
            }
            if (valueType == typeof(short[]))
            {
                return SparkplugDataType.Int16Array;
            }
            if (valueType == typeof(int[]))
            {
                return SparkplugDataType.Int32Array;
            }
            if (valueType == typeof(long[]))
            {
                return SparkplugDataType.Int64Array;
            }
            // A byte[] maps to Bytes rather than UInt8Array, so a round trip through TypeArray
            // index 26 would not come back as the same type.
            if (valueType == typeof(byte[]))
            {
                return SparkplugDataType.Bytes;
            }
            if (valueType == typeof(ushort[]))
            {
                return SparkplugDataType.UInt16Array;
            }
            if (valueType == typeof(uint[]))
            {
                return SparkplugDataType.UInt32Array;
            }
            if (valueType == typeof(ulong[]))
            {
                return SparkplugDataType.UInt64Array;
            }
            if (valueType == typeof(float[]))
            {
                return SparkplugDataType.FloatArray;
            }
            if (valueType == typeof(double[]))
            {
                return SparkplugDataType.DoubleArray;
            }
            if (valueType == typeof(bool[]))
            {
                return SparkplugDataType.BooleanArray;
            }
            if (valueType == typeof(string[]))
            {
                return SparkplugDataType.StringArray;
            }
            if (valueType == typeof(DateTime[]))
            {
                return SparkplugDataType.DateTimeArray;
            }

            // Any other object type, including jagged arrays and lists, is Unknown.
            return SparkplugDataType.Unknown;
        }

        /// <summary>
        /// Determines the template definition name.
        /// </summary>
        [NotNull]
        [ThrowsNothing]
        internal static string DetermineTemplateDefinitionNameFromMetricDataAndMetadata(
            [NotNull] SparkplugMetricData metricData, [CanBeNull] SparkplugMetadata metadata)
        {
            // Act on null metadata
            if (metadata == null)
                return string.Empty;

            // Check the data type of the metric
            var sparkplugDataType = DetermineDataTypeFromMetricDataAndMetadata(metricData, metadata);
            // Only Template metrics have a definition name; for all other types the result is
            // empty.
            if (sparkplugDataType != SparkplugDataType.Template)
                return string.Empty;

            // Template definition has precedence from the value
            var templateDefinitionName = metricData.TemplateDefinitionName;
            // The name on the data wins; the metadata name is used only when the data name is null
            // or empty.
            if (string.IsNullOrEmpty(templateDefinitionName))
                templateDefinitionName = metadata.TemplateDefinitionName;

            return templateDefinitionName;
        }

        /// <summary>
        /// Determines the <see cref="System.Type"/> for a given <see cref="SparkplugDataType"/>.
        /// </summary>
        [CanBeNull]
        [ThrowsNothing]
        internal static Type DetermineTypeFromDataType(SparkplugDataType dataType)
        {
            // Guards against enum values outside the table, which give null instead of throwing.
            int index = (int)dataType;
            return (index >= 0 && index < TypeArray.Length) ? TypeArray[index] : null;
        }

        /// <summary>
        /// Tries to convert a value to the specified metric data.
        /// </summary>
        [CanBeNull]
        [ThrowsNothing]
        internal static Exception TryConvertMetricData(
            [NotNull] SparkplugMetricData metricData,
            SparkplugDataType dataType, [CanBeNull] out SparkplugMetricData convertedMetricData)
        {
            // When the types already match, the same instance is returned without a copy.
            if (metricData.DataType == dataType)
            {
                convertedMetricData = metricData;
                return null;
            }
            var exception = TryConvertValue(metricData.Value, dataType, out var value);
            if (exception != null)
            {
                // On failure the output is null, and the exception is returned instead of thrown.
                convertedMetricData = null;
                return exception;
            }
            // A copy of the original metric data, with only its type and value replaced.
            convertedMetricData = new SparkplugMetricData(metricData)
            {
                DataType = dataType,
                Value = value,
            };
            return null;
        }

        #endregion

        #region Private Methods

        /// <summary>
        /// Tries to convert a value to a specified Sparkplug data type.
        /// </summary>
        [CanBeNull]
        [ThrowsNothing]
        private static Exception TryConvertValue(
            [CanBeNull] object value, SparkplugDataType dataType, [CanBeNull] out object convertedValue)
        {
            // Types with no CLR mapping, such as Template and DataSet, convert to VoidObject.
            var type = DetermineTypeFromDataType(dataType) ?? typeof(VoidObject);
            return ConvertUtilities.TryEnrichedChangeType(value, type, null, out convertedValue);
        }

        #endregion

        #region Private Fields

        /// <summary>
        /// Indexed by (int)TypeCode; the order must follow the TypeCode enum, including the unused
        /// slot 17.
        /// </summary>
        [NotNull]
        private static readonly SparkplugDataType[] ScalarDataTypeArray =
        {
            /* 00 TypeCode.Empty */ SparkplugDataType.Unknown,
            /* 01 TypeCode.Object */ SparkplugDataType.Unknown,
            /* 02 TypeCode.DBNull */ SparkplugDataType.Unknown,
            /* 03 TypeCode.Boolean */ SparkplugDataType.Boolean,
            /* 04 TypeCode.Char */ SparkplugDataType.String,
            /* 05 TypeCode.SByte */ SparkplugDataType.Int8,
            /* 06 TypeCode.Byte */ SparkplugDataType.UInt8,
            /* 07 TypeCode.Int16 */ SparkplugDataType.Int16,
            /* 08 TypeCode.UInt16 */ SparkplugDataType.UInt16,
            /* 09 TypeCode.Int32 */ SparkplugDataType.Int32,
            /* 0A TypeCode.UInt32 */ SparkplugDataType.UInt32,
            /* 0B TypeCode.Int64 */ SparkplugDataType.Int64,
            /* 0C TypeCode.UInt64 */ SparkplugDataType.UInt64,
            /* 0D TypeCode.Single */ SparkplugDataType.Float,
            /* 0E TypeCode.Double */ SparkplugDataType.Double,
            /* 0F TypeCode.Decimal */ SparkplugDataType.Unknown,
            /* 10 TypeCode.DateTime */ SparkplugDataType.DateTime,
            /* 11 (unused) */ SparkplugDataType.Unknown,
            /* 12 TypeCode.String */ SparkplugDataType.String,
        };

        /// <summary>
        /// Indexed by (int)SparkplugDataType; the order must follow the enum values shown. A null
        /// entry means there is no direct CLR type.
        /// </summary>
        [NotNull, ItemCanBeNull]
        private static readonly Type[] TypeArray =
        {
            /* Unknown = 0 */ null,
            /* Int8 = 1 */ typeof(sbyte),
            /* Int16 = 2 */ typeof(short),
            /* Int32 = 3 */ typeof(int),
            /* Int64 = 4 */ typeof(long),
            /* UInt8 = 5 */ typeof(byte),
            /* UInt16 = 6 */ typeof(ushort),
            /* UInt32 = 7 */ typeof(uint),
            /* UInt64 = 8 */ typeof(ulong),
            /* Float = 9 */ typeof(float),
            /* Double = 10 */ typeof(double),
            /* Boolean = 11 */ typeof(bool),
            /* String = 12 */ typeof(string),
            /* DateTime = 13 */ typeof(DateTime),
            /* Text = 14 */ typeof(string),
            /* Uuid = 15 */ typeof(Guid),
            /* DataSet = 16 */ null,
            /* Bytes = 17 */ typeof(byte[]),
            /* File = 18 */ typeof(byte[]),
            /* Template = 19 */ null,
            /* PropertySet = 20 */ null,
            /* PropertySetList = 21 */ null,
            /* Int8Array = 22 */ typeof(sbyte[]),
            /* Int16Array = 23 */ typeof(short[]),
            /* Int32Array = 24 */ typeof(int[]),
            /* Int64Array = 25 */ typeof(long[]),
            /* UInt8Array = 26 */ typeof(byte[]),
            /* UInt16Array = 27 */ typeof(ushort[]),
            /* UInt32Array = 28 */ typeof(uint[]),
            /* UInt64Array = 29 */ typeof(ulong[]),
            /* FloatArray = 30 */ typeof(float[]),
            /* DoubleArray = 31 */ typeof(double[]),
            /* BooleanArray = 32 */ typeof(bool[]),
            /* StringArray = 33 */ typeof(string[]),
            /* DateTimeArray = 34 */ typeof(DateTime[])
        };

        #endregion
    }
}
