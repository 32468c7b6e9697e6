/*
 * Maps UABuiltInType values to two other forms: the standard OPC UA node ID of the data type, and
 * the .NET type used to hold such a value. Both methods throw InvalidEnumArgumentException for
 * values the enumeration does not declare, each tagged with its own error ID so the failing method
 * can be told apart. They are independent and need no call order or shared state.
 */
using System;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.InteropServices;
using JetBrains.Annotations;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Extensions.Internal;
using BriviNex.BaseLib.Utilities.Internal;
using BriviNex.EasyOpc.UA.AddressSpace;

namespace BriviNex.EasyOpc.UA.Internal.Extensions
{
    /// <summary>
    /// Extension methods for the <see cref="UABuiltInType"/> type.
    /// </summary>
    [ComVisible(false)]
    public static class UABuiltInTypeExtension
    {
        /// <summary>
        /// Converts a value of <see cref="UABuiltInType"/> to an instance of <see cref="UANodeId"/>.
        /// </summary>
        /// <param name="builtInType">The <see cref="UABuiltInType"/> to convert.</param>
        /// <returns>An instance of <see cref="UANodeId"/> corresponding to the specified
        /// <see cref="UABuiltInType"/> value.</returns>
        [Throws(typeof(InvalidEnumArgumentException))]
        [JetBrains.Annotations.NotNull]
        public static UANodeId ToUADataTypeId(this UABuiltInType builtInType)
        {
            // Rejects integers cast to UABuiltInType that match no declared member, so
            // CreateStandard below never receives a number the enumeration does not name.
            if (!EnumUtilities.IsDefined(builtInType))
            {
                // The exception carries the raw integer value, which helps diagnose out-of-range
                // casts.
                throw new InvalidEnumArgumentException(nameof(builtInType), (int)builtInType,
                    typeof(UABuiltInType)).SetErrorId("BriviNex.{91BF831D}");
            }

            // Null gets UANodeId.Null rather than a standard ID. Any other member's numeric value
            // is used directly as the standard node ID number, so the enumeration's numbering must
            // match the standard data type IDs for this to be correct.
            return builtInType == UABuiltInType.Null ? UANodeId.Null :
                UANodeId.CreateStandard((uint)builtInType);
        }

        /// <summary>
        /// Converts a value of <see cref="UABuiltInType"/> to a corresponding .NET type.
        /// </summary>
        /// <param name="builtInType">The <see cref="UABuiltInType"/> to convert.</param>
        /// <returns>A .NET type corresponding to the specified <see cref="UABuiltInType"/> value.</returns>
        // ReSharper disable once CyclomaticComplexity
        [SuppressMessage("ReSharper", "CyclomaticComplexity")]
        [Throws(typeof(InvalidEnumArgumentException))]
        [JetBrains.Annotations.NotNull]
        public static Type ToType(this UABuiltInType builtInType)
        {
            // There is no IsDefined check here: undeclared values, and any declared member without
            // a case, reach the default branch and throw. Adding a member to UABuiltInType
            // therefore requires adding a case here.
            switch (builtInType)
            {
            // Null, ExtensionObject, Variant, DiagnosticInfo, Number, Integer and UInteger all map
            // to object, so the returned Type cannot be mapped back to a single built-in type.
            case UABuiltInType.Null:
                return typeof(object);
            case UABuiltInType.Boolean:
                return typeof(bool);
            case UABuiltInType.SByte:
                return typeof(sbyte);
            case UABuiltInType.Byte:
                return typeof(byte);
            case UABuiltInType.Int16:
                return typeof(short);
            case UABuiltInType.UInt16:
                return typeof(ushort);
            case UABuiltInType.Int32:
                return typeof(int);
            case UABuiltInType.UInt32:
                return typeof(uint);
            case UABuiltInType.Int64:
                return typeof(long);
            case UABuiltInType.UInt64:
                return typeof(ulong);
            case UABuiltInType.Float:
                return typeof(float);
            case UABuiltInType.Double:
                return typeof(double);
            case UABuiltInType.String:
                return typeof(string);
            case UABuiltInType.DateTime:
                return typeof(DateTime);
            case UABuiltInType.Guid:
                return typeof(Guid);
            case UABuiltInType.ByteString:
                return typeof(byte[]);
            case UABuiltInType.XmlElement:
                return typeof(System.Xml.XmlElement);
            case UABuiltInType.NodeId:
                return typeof(UANodeId);
            // ExpandedNodeId shares UANodeId with NodeId, so the two cannot be told apart by the
            // returned Type.
            case UABuiltInType.ExpandedNodeId:
                return typeof(UANodeId);
            case UABuiltInType.StatusCode:
                return typeof(UAStatusCode);
            case UABuiltInType.QualifiedName:
                return typeof(UAQualifiedName);
            // LocalizedText maps to string, the same type as String.
            case UABuiltInType.LocalizedText:
                return typeof(string);
            case UABuiltInType.ExtensionObject:
                return typeof(object);
            // DataValue maps to UAAttributeData, not to a data value type.
            case UABuiltInType.DataValue:
                return typeof(UAAttributeData);
            case UABuiltInType.Variant:
                return typeof(object);
            case UABuiltInType.DiagnosticInfo:
                return typeof(object);
            case UABuiltInType.Number:
                return typeof(object);
            case UABuiltInType.Integer:
                return typeof(object);
            case UABuiltInType.UInteger:
                return typeof(object);

            // Others; not `UABuiltInType`s, but appear in "Built In Type" enumeration as well.
            case UABuiltInType.Enumeration:
                // Enumeration is not a true built-in type, but its values are held as int.
                return typeof(int);

            default:
                throw new InvalidEnumArgumentException(nameof(builtInType), (int)builtInType,
                    typeof(UABuiltInType)).SetErrorId("BriviNex.{E3CED656}");
            }
        }
    }
}
