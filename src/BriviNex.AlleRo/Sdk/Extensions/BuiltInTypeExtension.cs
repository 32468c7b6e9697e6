/*
 * Maps an OPC UA BuiltInType to the CLR type of its elements and to a fixed per-element byte size,
 * and classifies built-in types for padding and numeric subtyping. GetElementTypeAndSize holds the
 * single mapping switch, and GetElementSize keeps only the size half of its result. A size of -1
 * marks a type with no fixed size here, and a null type marks a value the switch does not list.
 * The padding check and IsSubtypeOf do not use the size table and share no state.
 */
using JetBrains.Annotations;
using Opc.Ua;

namespace BriviNex.EasyOpc.UA.Sdk.Extensions;

/// <summary>
/// Provides extension methods for <see cref="BuiltInType"/>.
/// </summary>
static class BuiltInTypeExtension
{
    /// <summary>
    /// Gets size, in bytes, of primitive elements of <paramref name="builtInType"/>.
    /// </summary>
    /// <param name="builtInType">Built-in type.</param>
    /// <param name="maxStringLength">Maximum string length.</param>
    /// <param name="padding">Whether padding (encoding length) is to be used.</param>
    public static long GetElementSize(this BuiltInType builtInType, uint maxStringLength, bool padding)
    {
        // Discards the CLR type, so callers that need both should call GetElementTypeAndSize once
        // instead.
        return GetElementTypeAndSize(builtInType, maxStringLength, padding).Item2;
    }

    /// <summary>
    /// Gets <see cref="System.Type"/> and size, in bytes, of primitive elements of <paramref name="builtInType"/>.
    /// </summary>
    /// <param name="builtInType">Built-in type.</param>
    /// <param name="maxStringLength">Maximum string length.</param>
    /// <param name="padding">Whether padding (encoding length) is to be used.</param>
    public static (Type?, long) GetElementTypeAndSize(this BuiltInType builtInType, uint maxStringLength, bool padding)
    {
        // Both defaults remain for any value the switch does not list, such as Number, Integer and
        // UInteger, giving (null, -1).
        Type? elementType = null;
        // -1 means no fixed size: it stays for XmlElement, NodeId, ExpandedNodeId, QualifiedName,
        // LocalizedText, ExtensionObject, DataValue, Variant and DiagnosticInfo, and for strings
        // without padding.
        long elementSize = -1;
        switch (builtInType)
        {
            // Null carries no payload, so it counts as zero bytes, with object as its type.
            case BuiltInType.Null:
                elementType = typeof(object);
                elementSize = 0;
                break;
            case BuiltInType.Boolean:
                elementType = typeof(bool);
                elementSize = 1;
                break;
            case BuiltInType.SByte:
                elementType = typeof(sbyte);
                elementSize = 1;
                break;
            case BuiltInType.Byte:
                elementType = typeof(byte);
                elementSize = 1;
                break;
            case BuiltInType.Int16:
                elementType = typeof(Int16);
                elementSize = 2;
                break;
            case BuiltInType.UInt16:
                elementType = typeof(UInt16);
                elementSize = 2;
                break;
            case BuiltInType.Int32:
            // Enumeration values are carried as Int32, so they share its type and 4-byte size.
            case BuiltInType.Enumeration:
                elementType = typeof(Int32);
                elementSize = 4;
                break;
            case BuiltInType.UInt32:
                elementType = typeof(UInt32);
                elementSize = 4;
                break;
            case BuiltInType.Int64:
                elementType = typeof(Int64);
                elementSize = 8;
                break;
            case BuiltInType.UInt64:
                elementType = typeof(UInt64);
                elementSize = 8;
                break;
            case BuiltInType.Float:
                elementType = typeof(float);
                elementSize = 4;
                break;
            case BuiltInType.Double:
                elementType = typeof(double);
                elementSize = 8;
                break;
            case BuiltInType.String:
                elementType = typeof(string);
                // A string gets a fixed size only with padding on and a nonzero limit: a 4-byte
                // length prefix plus the maximum length, so maxStringLength 20 gives 4 + 20 = 24.
                // With padding off or a limit of 0 the size stays -1.
                if (padding && maxStringLength != 0)
                {
                    elementSize = 4u + maxStringLength;
                }
                break;
            case BuiltInType.DateTime:
                elementType = typeof(DateTime);
                elementSize = 8;
                break;
            case BuiltInType.Guid:
                elementType = typeof(Guid);
                elementSize = 16;
                break;
            case BuiltInType.ByteString:
                elementType = typeof(byte[]);
                // Same rule as String, with maxStringLength bounding the byte count, so 16 with
                // padding gives 20.
                if (padding && maxStringLength != 0)
                {
                    elementSize = 4u + maxStringLength;
                }
                break;
            case BuiltInType.XmlElement:
                elementType = typeof(System.Xml.XmlElement);
                break;
            case BuiltInType.NodeId:
                elementType = typeof(NodeId);
                break;
            case BuiltInType.ExpandedNodeId:
                elementType = typeof(ExpandedNodeId);
                break;
            // StatusCode is sized as its 32-bit code, unlike the other structured types, which
            // keep -1.
            case BuiltInType.StatusCode:
                elementType = typeof(StatusCode);
                elementSize = 4;
                break;
            case BuiltInType.QualifiedName:
                elementType = typeof(QualifiedName);
                break;
            case BuiltInType.LocalizedText:
                elementType = typeof(LocalizedText);
                break;
            case BuiltInType.ExtensionObject:
                elementType = typeof(ExtensionObject);
                break;
            case BuiltInType.DataValue:
                elementType = typeof(DataValue);
                break;
            case BuiltInType.Variant:
                elementType = typeof(Variant);
                break;
            case BuiltInType.DiagnosticInfo:
                elementType = typeof(DiagnosticInfo);
                break;
        }

        // The tuple is unnamed, so callers read Item1 for the type and Item2 for the size.
        return (elementType, elementSize);
    }

    /// <summary>
    /// Returns false for the eight types named in the pattern and true for every other value,
    /// including ExtensionObject, String and ByteString.
    /// </summary>
    public static bool IsAllowedWithPaddingForTerminals(this BuiltInType builtInType)
    {
        return builtInType
            is not (BuiltInType.NodeId
            or BuiltInType.ExpandedNodeId
            or BuiltInType.QualifiedName
            or BuiltInType.LocalizedText
            or BuiltInType.XmlElement
            or BuiltInType.DataValue
            or BuiltInType.Variant
            or BuiltInType.DiagnosticInfo);
    }

    /// <summary>
    /// Determines whether the current instance is a sub-type of another instance.
    /// </summary>
    /// <param name="builtInType">An instance.</param>
    /// <param name="other">An instance to compare with the current instance.</param>
    public static bool IsSubtypeOf(this BuiltInType builtInType, BuiltInType other)
    {
        // Only the numeric hierarchy is modelled: signed integers fall under Integer and Number,
        // unsigned ones under UInteger and Number, floating point only under Number.
        switch (builtInType)
        {
            case BuiltInType.SByte:
            case BuiltInType.Int16:
            case BuiltInType.Int32:
            case BuiltInType.Int64:
                return other == BuiltInType.Integer || other == BuiltInType.Number;

            case BuiltInType.Byte:
            case BuiltInType.UInt16:
            case BuiltInType.UInt32:
            case BuiltInType.UInt64:
                return other == BuiltInType.Number || other == BuiltInType.UInteger;

            case BuiltInType.Float:
            case BuiltInType.Double:
                return other == BuiltInType.Number;
        }

        // Every other type, and any type compared with itself, yields false:
        // Int32.IsSubtypeOf(Int32) is false, and so is Integer.IsSubtypeOf(Number).
        return false;
    }
}
