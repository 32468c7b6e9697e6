/*
 * Converts between .NET types and VarType codes in both directions, and tests whether a code fits
 * a COM VARIANT. VarTypeFromType splits off the array part of a type, maps the element type's
 * TypeCode to a VarTypes member, and adds the Array flag again at the end. TypeFromVarType does
 * the reverse: it clears the Array flag, looks up the element code in TypeFromPrimitiveVarType,
 * and wraps the result with Type.MakeArrayType. Codes that TypeFromPrimitiveVarType does not list
 * are passed to OtherTypeFromPrimitiveVarType.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.InteropServices;
using JetBrains.Annotations;
using BriviNex.BaseLib.Diagnostics.Contracts;
using BriviNex.BaseLib.Identification;

namespace BriviNex.BaseLib.ComInterop
{
    /// <summary>
    /// Utility methods to handle <see cref="VarType"/> data type.
    /// </summary>
    [ComVisible(false)]
    [SuppressMessage("Microsoft.Naming", "CA1704:IdentifiersShouldBeSpelledCorrectly", MessageId = "Var")]
    public static partial class VarTypeUtilities
    {
        /// <summary>
        /// Determines whether the specified <see cref="VarType"/> value can be encoded into a COM
        /// VARIANT.
        /// </summary>
        /// <param name="varType">The Var type value.</param>
        /// <returns>True if the value can be encoded into a COM VARIANT, False otherwise.</returns>
        [System.Diagnostics.Contracts.Pure]
        [JetBrains.Annotations.Pure]
        [SuppressMessage("Microsoft.Naming", "CA1702:CompoundWordsShouldBeCasedCorrectly", MessageId = "InVariant")]
        [SuppressMessage("Microsoft.Naming", "CA1704:IdentifiersShouldBeSpelledCorrectly", MessageId = "var")]
        public static bool IsValidInVariant([NotNull] VarType varType)
        {
            ContractUtils.RequiresNotNull(varType, "varType");

            // The result is true only when every set bit of NumericalValue lies inside 0xF03F or
            // the MaskForCom flags. Any bit outside both masks gives false.
            return (varType.NumericalValue & ~(0xF03F | (int) VarTypes.MaskForCom)) == 0;
        }

        /// <summary>
        /// Returns a new <see cref="VarType"/> object representing the .NET type passed as a parameter.
        /// </summary>
        /// <param name="type">The type to create a <see cref="VarType"/> for.</param>
        /// <returns>The result of the conversion.</returns>
        [NotNull]
        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        [SuppressMessage("Microsoft.Naming", "CA1704:IdentifiersShouldBeSpelledCorrectly", MessageId = "Var")]
        public static VarType VarTypeFromType([NotNull] Type type)
        {
            ContractUtils.RequiresNotNull(type, "type");
            ContractUtils.EnsuresNotNullResult<VarType>();

            bool isArray;
            // The switch below works on finalType, and isArray decides at the end whether the
            // Array flag is added. This keeps the switch free of array cases.
            var finalType = type.CheckArray(out isArray);
            var typeCode = Type.GetTypeCode(finalType);
            VarType varType;
            switch (typeCode)
            {
                case TypeCode.Boolean: varType = VarTypes.Bool; break;
                case TypeCode.Byte: varType = VarTypes.UI1; break;
                // Char and UInt16 both become UI2, and TypeFromPrimitiveVarType maps UI2 back to
                // UInt16, so a char does not survive a round trip.
                case TypeCode.Char: varType = VarTypes.UI2; break;
                case TypeCode.DateTime: varType = VarTypes.Date; break;
                // DBNull is mapped to Null.
                case TypeCode.DBNull: varType = VarTypes.Null; break;
                case TypeCode.Decimal: varType = VarTypes.Decimal; break;
                case TypeCode.Double: varType = VarTypes.R8; break;
                // Type.GetTypeCode returns Empty only for a null argument.
                case TypeCode.Empty: varType = VarTypes.Empty; break;
                case TypeCode.Int16: varType = VarTypes.I2; break;
                case TypeCode.Int32: varType = VarTypes.I4; break;
                case TypeCode.Int64: varType = VarTypes.I8; break;
                case TypeCode.Object:
                    // Only exactly System.Object becomes Variant. Any other Object-coded type
                    // takes its code from Structure.FromType. When that gives no value, it falls
                    // back to DefaultNumericalValue, which is Empty.
                    if (finalType == Typeof.Object)
                    {
                        varType = VarTypes.Variant;
                    }
                    else
                    {
                        var structure = Structure.FromType(finalType);
                        varType = new VarType(structure.VarTypeNumericalValue ?? VarType.DefaultNumericalValue);
                    }
                    break;
                case TypeCode.SByte: varType = VarTypes.I1; break;
                case TypeCode.Single: varType = VarTypes.R4; break;
                case TypeCode.String: varType = VarTypes.BStr; break;
                case TypeCode.UInt16: varType = VarTypes.UI2; break;
                case TypeCode.UInt32: varType = VarTypes.UI4; break;
                case TypeCode.UInt64: varType = VarTypes.UI8; break;
                default: throw new NotSupportedException();
            }
            // MakeArrayType ORs the Array flag onto the element code, so int[] yields I4 combined
            // with Array.
            return isArray ? varType.MakeArrayType() : varType;
        }

        /// <summary>
        /// Returns a <see cref="System.Type"/> object representing the VARTYPE code passed as a
        /// parameter.
        /// </summary>
        /// <param name="varType">VARTYPE specifying the type whose .NET compatible type is
        /// returned.</param>
        /// <returns>.NET type compatible with the VARTYPE.</returns>
        [NotNull]
        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        [SuppressMessage("Microsoft.Naming", "CA1704:IdentifiersShouldBeSpelledCorrectly", MessageId = "Var")]
        [SuppressMessage("Microsoft.Naming", "CA1704:IdentifiersShouldBeSpelledCorrectly", MessageId = "var")]
        public static Type TypeFromVarType([NotNull] VarType varType)
        {
            ContractUtils.RequiresNotNull(varType, "varType");
            ContractUtils.EnsuresNotNullResult<Type>();

            int referenceNumericalValue = varType.NumericalValue;
            int numericalValue = referenceNumericalValue;

            // Only the Array bit is tested and cleared here. Other flag bits stay in the value and
            // go to the primitive lookup unchanged.
            if ((numericalValue & (int) VarTypes.Array) != 0)
            {
                // Array
                var elementType = TypeFromPrimitiveVarType((VarType) (int) (numericalValue & ~(int) VarTypes.Array));
                return elementType.MakeArrayType();
            }

            // A value without the Array bit is passed on as the same object.
            return TypeFromPrimitiveVarType(varType);
        }

        [NotNull]
        private static Type TypeFromPrimitiveVarType([NotNull] VarType varType)
        {
            ContractUtils.RequiresNotNull(varType, "varType");
            ContractUtils.EnsuresNotNullResult<Type>();

            // The switch compares the whole InternalValue, so a member combined with any flag
            // matches no case and reaches the default branch.
            switch (varType.InternalValue)
            {
                case VarTypes.Bool: return Typeof.Bool;
                case VarTypes.Cy: return TypeofExplicit.Cy;
                case VarTypes.Date: return Typeof.DateTime;
                case VarTypes.Decimal: return Typeof.Decimal;
                case VarTypes.DispatchObject: return Typeof.DispatchObject;
                case VarTypes.Error: return TypeofExplicit.Error;
                case VarTypes.Interface: return TypeofExplicit.Interface;
                case VarTypes.Unknown: return Typeof.UnknownObject;
                case VarTypes.UserDefined: return TypeofExplicit.UserDefined;
                case VarTypes.Variant: return Typeof.Object;
                case VarTypes.Empty: return TypeofExplicit.Empty;
                case VarTypes.Null: return TypeofExplicit.Null;
                // BStr, LPStr and LPWStr all map to String. VarTypeFromType turns String back into
                // BStr only.
                case VarTypes.BStr: return Typeof.String;
                case VarTypes.I1: return Typeof.SByte;
                case VarTypes.I2: return Typeof.Int16;
                case VarTypes.I4: return Typeof.Int32;
                case VarTypes.I8: return Typeof.Int64;
                case VarTypes.R4: return Typeof.Single;
                case VarTypes.R8: return Typeof.Double;
                case VarTypes.UI1: return Typeof.Byte;
                case VarTypes.UI2: return Typeof.UInt16;
                case VarTypes.UI4: return Typeof.UInt32;
                case VarTypes.UI8: return Typeof.UInt64;
                // Int and UInt map to the pointer-sized IntPtr and UIntPtr.
                case VarTypes.Int: return Typeof.IntPtr;
                case VarTypes.UInt: return Typeof.UIntPtr;
                case VarTypes.Void: return Typeof.Void;
                case VarTypes.LPStr: return Typeof.String;
                case VarTypes.LPWStr: return Typeof.String;
                // Codes not listed above, including flag combinations, are resolved by
                // OtherTypeFromPrimitiveVarType. This method's non-null postcondition depends on
                // that result.
                default: return OtherTypeFromPrimitiveVarType(varType);
            }
        }
    }
}
