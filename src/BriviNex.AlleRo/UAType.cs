/*
 * Maps OPC UA data type node ids to .NET types and picks .NET types for values. A static
 * dictionary is filled once by the static constructor and is then only read, by TryGetDataType.
 * The three narrowest-type finders convert the value, or each element visited by DeepForAll when
 * it is an array, to Int64, UInt64 or Double. They keep the widest requirement seen and compose a
 * scalar or an array with the value's rank. GetValueType combines a declared data type, a value
 * rank and an optional sample value into the .NET type a value should have.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.Globalization;
using System.Runtime.InteropServices;
using System.Xml;
using JetBrains.Annotations;

using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Collections.Generic.Internal.Extensions;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Extensions.Internal;
using BriviNex.EasyOpc.UA.AddressSpace;
using BriviNex.EasyOpc.UA.AddressSpace.Standard;

#pragma warning disable 1591

namespace BriviNex.EasyOpc.UA
{

[ComVisible(false)]
public static class UAType
{
    // ReSharper disable once NotNullMemberIsNotInitialized
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [ElementsNotNull]
    [NotNull]
    private static readonly Dictionary<UANodeId, Type> TypeDictionary;

    static UAType()
    {
        // The dictionary must exist before DefineAllDataTypes runs, because each definition adds
        // to it.
        TypeDictionary = new Dictionary<UANodeId, Type>();
        DefineAllDataTypes();
    }

    [NotNull]
    public static Type FindNarrowestIntegerType([NotNull] object value)
    {
        Always.RequiresNotNull(value, nameof(value));

        // rank stays 0 for a non-array value, so the composed type is a scalar.
        int rank = 0;
        int minimumBits = 0;

        if (value.GetType().IsArray)
        {
            Array array = (Array)value;
            rank = array.Rank;

            array.DeepForAll(x =>
            {
                // Convert.ToInt64 throws for values it cannot convert or that overflow Int64. The
                // largest bit count over all elements decides the element type. An empty array
                // leaves minimumBits at 0, which gives an sbyte array of the same rank.
                int xBits = Convert.ToInt64(x, CultureInfo.InvariantCulture).FindMinimumBuiltInTypeBits();
                if (xBits > minimumBits)
                    minimumBits = xBits;
            });
        }
        else
        {
            minimumBits = Convert.ToInt64(value, CultureInfo.InvariantCulture).FindMinimumBuiltInTypeBits();
        }

        // Compose type
        return FindIntegerType(minimumBits).MakeScalarOrVectorOrMultidimensionalArrayType(rank);
    }

    [NotNull]
    public static Type FindNarrowestNumberType([NotNull] object value)
    {
        Always.RequiresNotNull(value, nameof(value));

        int rank = 0;
        bool needsDouble = false;

        if (value.GetType().IsArray)
        {
            Array array = (Array)value;
            rank = array.Rank;

            array.DeepForAll(x =>
            {
                // needsDouble only ever turns true, so a single element that does not fit a float
                // makes the whole array double. An empty array yields a float array.
                if (!Convert.ToDouble(x, CultureInfo.InvariantCulture).FitsToSingle())
                    needsDouble = true;
            });
        }
        else
        {
            needsDouble = !Convert.ToDouble(value, CultureInfo.InvariantCulture).FitsToSingle();
        }

        // Compose type
        return (needsDouble ? typeof(double) : typeof(float)).MakeScalarOrVectorOrMultidimensionalArrayType(rank);
    }

    [NotNull]
    public static Type FindNarrowestUIntegerType([NotNull] object value)
    {
        Always.RequiresNotNull(value, nameof(value));

        int rank = 0;
        int minimumBits = 0;

        if (value.GetType().IsArray)
        {
            Array array = (Array)value;
            rank = array.Rank;

            array.DeepForAll(x =>
            {
                // Negative values make Convert.ToUInt64 throw, so signed inputs must be
                // non-negative here.
                int xBits = Convert.ToUInt64(x, CultureInfo.InvariantCulture).FindMinimumBuiltInTypeBits();
                if (xBits > minimumBits)
                    minimumBits = xBits;
            });
        }
        else
        {
            minimumBits = Convert.ToUInt64(value, CultureInfo.InvariantCulture).FindMinimumBuiltInTypeBits();
        }

        // Compose type
        return FindUIntegerType(minimumBits).MakeScalarOrVectorOrMultidimensionalArrayType(rank);
    }

    [NotNull]
    public static Type GetValueType([NotNull] Type dataType, int valueRank)
    {
        Always.RequiresNotNull(dataType, nameof(dataType));
        Always.Requires(UAUtilities.IsValidValueRank(valueRank), "The value rank is invalid.");
        return GetValueType(dataType, valueRank, null);
    }

    [NotNull]
    public static Type GetValueType([NotNull] Type dataType, int valueRank, [CanBeNull] object valueHint)
    {
        Always.RequiresNotNull(dataType, nameof(dataType));
        Always.Requires(UAUtilities.IsValidValueRank(valueRank), "The value rank is invalid.");

        Type valueType = dataType;
        // -1 means no hint. With a null valueHint it stays -1, and the flexible ranks below fall
        // back to object or object[].
        int? valueRankHint = -1;

        // Obtain value type from object's type
        Type hintType = valueHint?.GetType();
        if (hintType != null)
        {
            // The hint's element type replaces the declared type only when the declared type is
            // object.
            if (valueType == typeof(object))
                valueType = hintType.IsArray ? hintType.GetElementType() ?? typeof(object) : hintType;
            if (hintType.IsArray)
            {
                // A declared type that is itself an array, such as byte[], already accounts for
                // one dimension. For a byte[,] hint with a byte[] data type this gives 2 - 1 = 1.
                // Math.Max keeps the result from going below 0.
                int dataTypeRankHint = (dataType.IsArray && !(hintType.GetElementType()?.IsArray ?? false)) ? dataType.GetArrayRank() : 0;
                valueRankHint = Math.Max(0, hintType.GetArrayRank() - dataTypeRankHint);
            }
            else
                valueRankHint = 0;
        }
        // Compose type
        Type type;
        switch (valueRank)
        {
            case UAValueRank.ScalarOrOneDimension:
            {
                // Only a scalar or one-dimensional hint is honoured here; a 2-D hint, or no hint,
                // gives object.
                if ((valueRankHint == 0) || (valueRankHint == 1))
                    type = valueType.MakeScalarOrVectorOrMultidimensionalArrayType(valueRankHint.GetValueOrDefault());
                else
                    type = typeof(object);
                break;
            }
            case UAValueRank.Any:
            {
                // A missing hint compares as -1 (not >= 0), so the result is object.
                if (valueRankHint >= 0)
                    type = valueType.MakeScalarOrVectorOrMultidimensionalArrayType(valueRankHint.GetValueOrDefault());
                else
                    type = typeof(object);
                break;
            }
            case UAValueRank.Scalar:
            {
                // A scalar rank ignores the hint's shape entirely.
                type = valueType;
                break;
            }
            case UAValueRank.OneOrMoreDimensions:
            {
                // A scalar hint (0) or no hint cannot satisfy one or more dimensions, so object[]
                // is used.
                if (valueRankHint >= 1)
                    type = valueType.MakeVectorOrMultidimensionalArrayType(valueRankHint.GetValueOrDefault());
                else
                    type = typeof(object[]);
                break;
            }
            case UAValueRank.OneDimension:
            {
                // MakeArrayType() without a rank produces a single-dimensional vector type, e.g.
                // int[] rather than int[*].
                type = valueType.MakeArrayType();
                break;
            }
            default:
            {
                // The method MakeArrayType(rank) really only accepts values >= 1, but the
                // following statement also does the arguments validation, for free.
                type = valueType.MakeArrayType(valueRank);
                break;
            }
        }
        return type;
    }

    [UsedImplicitly]
    private static void ClassInvariant()
    {
    }

    static private void DefineAllDataTypes()
    {
        DefineDataType(UADataTypeIds.BaseDataType, typeof(object));
        DefineDataType(UADataTypeIds.Boolean, typeof(bool));
        DefineDataType(UADataTypeIds.Byte, typeof(byte));
        DefineDataType(UADataTypeIds.ByteString, typeof(byte[]));
        DefineDataType(UADataTypeIds.DateTime, typeof(DateTime));
        DefineDataType(UADataTypeIds.Double, typeof(double));
        DefineDataType(UADataTypeIds.Float, typeof(float));
        DefineDataType(UADataTypeIds.Guid, typeof(Guid));
        DefineDataType(UADataTypeIds.Int16, typeof(short));
        DefineDataType(UADataTypeIds.Int32, typeof(int));
        DefineDataType(UADataTypeIds.Int64, typeof(long));
        DefineDataType(UADataTypeIds.LocalizedText, typeof(UALocalizedText));
        DefineDataType(UADataTypeIds.NodeClass, typeof(UANodeClass));
        DefineDataType(UADataTypeIds.NodeId, typeof(UANodeId));
        DefineDataType(UADataTypeIds.QualifiedName, typeof(UAQualifiedName));
        DefineDataType(UADataTypeIds.SByte, typeof(sbyte));
        // ServerState is mapped to plain int rather than to an enum type.
        DefineDataType(UADataTypeIds.ServerState, typeof(int));
        DefineDataType(UADataTypeIds.StatusCode, typeof(UAStatusCode));
        DefineDataType(UADataTypeIds.String, typeof(string));
        DefineDataType(UADataTypeIds.UInt16, typeof(ushort));
        DefineDataType(UADataTypeIds.UInt32, typeof(uint));
        DefineDataType(UADataTypeIds.UInt64, typeof(ulong));
        // UInteger shares ulong with UInt64, so both ids resolve to the same .NET type.
        DefineDataType(UADataTypeIds.UInteger, typeof(ulong));
        DefineDataType(UADataTypeIds.XmlElement, typeof(XmlElement));
    }

    static private void DefineDataType([NotNull] UANodeId dataTypeId, [NotNull] Type dataType)
    {
        // Each id appears once in DefineAllDataTypes, so every key is added exactly once during
        // static construction.
        TypeDictionary.AddNew(dataTypeId, dataType);
    }

    [NotNull]
    private static Type FindIntegerType(int minimumBits)
    {
        // The thresholds round the bit count up to the next built-in width: 9 gives short, 17
        // gives int, 33 gives long.
        if (minimumBits <= 8)
            return typeof(sbyte);
        if (minimumBits <= 16)
            return typeof(short);
        if (minimumBits <= 32)
            return typeof(int);
        return typeof(long);
    }

    [NotNull]
    private static Type FindUIntegerType(int minimumBits)
    {
        // Same thresholds as FindIntegerType, with unsigned counterparts; 0 bits gives byte.
        if (minimumBits <= 8)
            return typeof(byte);
        if (minimumBits <= 16)
            return typeof(ushort);
        if (minimumBits <= 32)
            return typeof(uint);
        return typeof(ulong);
    }

    public static bool TryGetDataType([NotNull] UANodeId dataTypeId, [CanBeNull] out Type dataType)
    {
        Always.RequiresNotNull(dataTypeId, nameof(dataTypeId));

        // A workaround for a situation when a namespace-string-less standard identifier is specified (e.g. "Byte", no "nsu=" present).
        if ((dataTypeId != null) && (!dataTypeId.HasNamespaceUriString) && (dataTypeId.IsStandard))
        {
            // The lookup then uses a new node id that carries the standard namespace URI. The
            // caller's node id object is not modified.
            dataTypeId = new UANodeId(dataTypeId) {NamespaceUriString = "http://opcfoundation.org/UA/"};
        }

        // On a miss, TryGetValue leaves dataType null and false is returned.
        if (!TypeDictionary.TryGetValue(dataTypeId, out dataType))
            return false;
        return true;
    }
}

}
