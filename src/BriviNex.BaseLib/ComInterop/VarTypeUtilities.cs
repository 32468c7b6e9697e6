using JetBrains.Annotations;

namespace BriviNex.BaseLib.ComInterop;

/// <summary>
/// Utility methods to handle <see cref="VarType"/> data type.
/// </summary>
[ComVisible(false)]
[SuppressMessage("Microsoft.Naming", "CA1704:IdentifiersShouldBeSpelledCorrectly", MessageId = "Var")]
public static class VarTypeUtilities
{
	/// <summary>
	/// The bits that may be set in a VARTYPE encoded into a COM VARIANT: the low six bits of the type code, and the
	/// four flag bits (vector, array, by-reference, reserved).
	/// </summary>
	private const int ValidInVariantMask = 0xF03F;

	/// <summary>
	/// Determines whether the specified <see cref="VarType"/> value can be encoded into a COM VARIANT.
	/// </summary>
	/// <param name="varType">The Var type value.</param>
	/// <returns>True if the value can be encoded into a COM VARIANT, False otherwise.</returns>
	[Pure]
	public static bool IsValidInVariant([NotNull] VarType varType)
	{
		Always.RequiresNotNull(varType, nameof(varType));

		return (varType.NumericalValue & ~ValidInVariantMask) == 0;
	}

	/// <summary>
	/// Finds the <see cref="VarType"/> that represents the specified .NET type.
	/// </summary>
	/// <param name="type">The type to find a <see cref="VarType"/> for.</param>
	/// <param name="varType">The <see cref="VarType"/> found, or <b>null</b> if there is none.</param>
	/// <returns><b>true</b> if a <see cref="VarType"/> was found; <b>false</b> if the type has no COM equivalent.</returns>
	public static bool FindVarType([NotNull] Type type, [CanBeNull] out VarType varType)
	{
		Always.RequiresNotNull(type, nameof(type));

		// Only one-dimensional arrays of a type with a VARTYPE are represented, by the array flag.
		bool isArray = type.IsArray && type.GetArrayRank() == 1;
		Type finalType = isArray ? type.GetElementType()! : type;
		if (!FindPrimitiveVarTypes(finalType, out VarTypes varTypes))
		{
			varType = null;
			return false;
		}

		varType = isArray ? new VarType(varTypes).MakeArrayType() : new VarType(varTypes);
		return true;
	}

	/// <summary>
	/// Returns a new <see cref="VarType"/> object representing the .NET type passed as a parameter.
	/// </summary>
	/// <param name="type">The type to create a <see cref="VarType"/> for.</param>
	/// <returns>The result of the conversion; <see cref="VarTypes.Empty"/> when the type has no COM equivalent.</returns>
	[NotNull]
	public static VarType VarTypeFromType([NotNull] Type type)
	{
		Always.RequiresNotNull(type, nameof(type));

		return FindVarType(type, out VarType varType) ? varType! : new VarType(VarType.DefaultNumericalValue);
	}

	/// <summary>
	/// Returns a <see cref="System.Type"/> object representing the VARTYPE code passed as a parameter.
	/// </summary>
	/// <param name="varType">VARTYPE specifying the type whose .NET compatible type is returned.</param>
	/// <returns>.NET type compatible with the VARTYPE.</returns>
	[NotNull]
	public static Type TypeFromVarType([NotNull] VarType varType)
	{
		Always.RequiresNotNull(varType, nameof(varType));

		int numericalValue = varType.NumericalValue;
		// The array bit is stripped and the element code is resolved on its own, then wrapped as a
		// one-dimensional .NET array.
		if ((numericalValue & (int)VarTypes.Array) != 0)
			return TypeFromPrimitiveVarTypes((VarTypes)(numericalValue & ~(int)VarTypes.Array)).MakeArrayType();

		return TypeFromPrimitiveVarTypes(varType.InternalValue);
	}

	private static bool FindPrimitiveVarTypes([NotNull] Type type, out VarTypes varTypes)
	{
		switch (Type.GetTypeCode(type))
		{
			case TypeCode.Boolean: varTypes = VarTypes.Bool; return true;
			case TypeCode.Byte: varTypes = VarTypes.UI1; return true;
			// Char and UInt16 both map to UI2, so converting back yields UInt16, not Char.
			case TypeCode.Char: varTypes = VarTypes.UI2; return true;
			case TypeCode.DateTime: varTypes = VarTypes.Date; return true;
			// DBNull is mapped to Null, which TypeFromVarType maps back to DBNull.
			case TypeCode.DBNull: varTypes = VarTypes.Null; return true;
			case TypeCode.Decimal: varTypes = VarTypes.Decimal; return true;
			case TypeCode.Double: varTypes = VarTypes.R8; return true;
			case TypeCode.Empty: varTypes = VarTypes.Empty; return true;
			case TypeCode.Int16: varTypes = VarTypes.I2; return true;
			case TypeCode.Int32: varTypes = VarTypes.I4; return true;
			case TypeCode.Int64: varTypes = VarTypes.I8; return true;
			case TypeCode.SByte: varTypes = VarTypes.I1; return true;
			case TypeCode.Single: varTypes = VarTypes.R4; return true;
			case TypeCode.String: varTypes = VarTypes.BStr; return true;
			case TypeCode.UInt16: varTypes = VarTypes.UI2; return true;
			case TypeCode.UInt32: varTypes = VarTypes.UI4; return true;
			case TypeCode.UInt64: varTypes = VarTypes.UI8; return true;
		}

		// TypeCode.Object: exactly object is a VARIANT; the COM wrapper types and pointers have their own codes.
		if (type == typeof(object))
			varTypes = VarTypes.Variant;
		else if (type == typeof(CurrencyWrapper))
			varTypes = VarTypes.Cy;
		else if (type == typeof(ErrorWrapper))
			varTypes = VarTypes.Error;
		else if (type == typeof(DispatchWrapper))
			varTypes = VarTypes.Dispatch;
		else if (type == typeof(UnknownWrapper))
			varTypes = VarTypes.Unknown;
		else if (type == typeof(IntPtr))
			varTypes = VarTypes.Int;
		else if (type == typeof(UIntPtr))
			varTypes = VarTypes.UInt;
		else
		{
			varTypes = VarTypes.Empty;
			return false;
		}
		return true;
	}

	[NotNull]
	private static Type TypeFromPrimitiveVarTypes(VarTypes varTypes)
	{
		switch (varTypes)
		{
			case VarTypes.Bool: return typeof(bool);
			// Currency is held by .NET in a decimal.
			case VarTypes.Cy: return typeof(decimal);
			case VarTypes.Date: return typeof(DateTime);
			case VarTypes.Decimal: return typeof(decimal);
			case VarTypes.Dispatch: return typeof(object);
			// SCODE values are held in an Int32.
			case VarTypes.Error: return typeof(int);
			case VarTypes.Unknown: return typeof(object);
			case VarTypes.UserDefined: return typeof(ValueType);
			case VarTypes.Variant: return typeof(object);
			case VarTypes.Empty: return typeof(object);
			case VarTypes.Null: return typeof(DBNull);
			// BStr, LPStr and LPWStr all give string, while string maps back only to BStr.
			case VarTypes.BStr: return typeof(string);
			case VarTypes.I1: return typeof(sbyte);
			case VarTypes.I2: return typeof(short);
			case VarTypes.I4: return typeof(int);
			case VarTypes.I8: return typeof(long);
			case VarTypes.R4: return typeof(float);
			case VarTypes.R8: return typeof(double);
			case VarTypes.UI1: return typeof(byte);
			case VarTypes.UI2: return typeof(ushort);
			case VarTypes.UI4: return typeof(uint);
			case VarTypes.UI8: return typeof(ulong);
			case VarTypes.Int: return typeof(IntPtr);
			case VarTypes.UInt: return typeof(UIntPtr);
			case VarTypes.Void: return typeof(void);
			case VarTypes.LPStr: return typeof(string);
			case VarTypes.LPWStr: return typeof(string);
			case VarTypes.HResult: return typeof(int);
			case VarTypes.Ptr: return typeof(IntPtr);
			case VarTypes.IntPtr: return typeof(IntPtr);
			case VarTypes.UIntPtr: return typeof(UIntPtr);
			case VarTypes.FileTime: return typeof(DateTime);
			case VarTypes.Clsid: return typeof(Guid);
			case VarTypes.Blob: return typeof(byte[]);
			// Other codes (e.g. records, streams and storages) have no specific .NET type.
			default: return typeof(object);
		}
	}
}
