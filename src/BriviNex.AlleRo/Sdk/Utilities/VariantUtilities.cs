/*
 * Creates OPC UA Variant values from CLR objects and from text of the form [<type>]<value>. Parse
 * splits the input at the first closing bracket and resolves the bracketed name to a BuiltInType
 * through EnumUtilities.Parse, passing on the ignoreCase and abbreviations flags. It then parses
 * the rest with invariant culture according to that type. The abstract types Number, Integer and
 * UInteger pick the narrowest CLR type that holds the value through the TryParse helpers and wrap
 * it through Create. Types with no text form throw via CreateFormatNotImplementedException.
 */
using System;
using System.Globalization;
using JetBrains.Annotations;
using Opc.Ua;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Extensions.Internal;
using BriviNex.BaseLib.Text.Extensions;
using BriviNex.BaseLib.Utilities.Internal;

namespace BriviNex.EasyOpc.UA.Sdk.Utilities;

/// <summary>
/// Contains utilities related to OPC UA variants.
/// </summary>
[CLSCompliant(false)]
[System.Runtime.InteropServices.ComVisible(false)]
public static class VariantUtilities
{
	/// <summary>
	/// Appended to both bracket errors so the message shows the expected form.
	/// </summary>
	private const string CorrectSyntaxHint = "The correct syntax is [<uaBuiltInType>]<value>, e.g. [String]SomeValue.";

	/// <summary>
	/// Create a new Variant from an arbitrary value.
	/// </summary>
	/// <param name="value">Value to store in the Variant.</param>
	/// <returns>New Variant instance.</returns>
	[BaseLib.Annotations.Throws(typeof(ServiceResultException))]
	public static Variant Create([CanBeNull] object value)
	{
		try
		{
			// An InvalidCastException from the Variant constructor is rethrown as
			// ServiceResultException naming the CLR type, with an empty type name when value is
			// null.
			return new Variant(value);
		}
		catch (InvalidCastException exception)
		{
			throw new ServiceResultException($"Unexpected exception creating a variant from an object of type \"{value?.GetType()}\".", exception).SetErrorId("BriviNex.{2B00B0A9}");
		}
	}

	/// <summary>
	/// Parse an OPC UA variant string representation into a Variant.
	/// </summary>
	/// <param name="input">String representation of an OPC UA variant, e.g. [String]SomeValue</param>
	/// <returns>New Variant instance.</returns>
	[BaseLib.Annotations.Throws(typeof(ArgumentException))]
	[BaseLib.Annotations.Throws(typeof(ArgumentNullException))]
	[BaseLib.Annotations.Throws(typeof(FormatException))]
	[BaseLib.Annotations.Throws(typeof(OverflowException))]
	public static Variant Parse([NotNull] string input, bool ignoreCase, bool abbreviations)
	{
		Always.RequiresNotNull(input, "input");

		// Input has passed the null check, so this rejects the empty string and any text not
		// opening with '['.
		if (string.IsNullOrEmpty(input) || input[0] != '[')
		{
			throw new FormatException(
					"The OPC UA Variant \"" + input + "\" does not start with '['. " + CorrectSyntaxHint).
				SetErrorId("BriviNex.{5BB27B5E}");
		}

		// The first ']' ends the type name, so the value may itself contain ']', e.g.
		// "[String]a]b" gives the value a]b.
		var closingDelimiterIndex = input.IndexOf(']');
		if (closingDelimiterIndex == -1)
		{
			throw new FormatException(
					"In OPC UA Variant \"" + input + "\", a closing square bracket ']' is missing. " +
					CorrectSyntaxHint)
				.SetErrorId("BriviNex.{D06B29BE}");
		}

		// For "[Int32]42" the bracket is at index 6, giving typeName Int32 and valueString 42.
		var typeName = input.Mid(1, closingDelimiterIndex - 1);
		var valueString = input.Mid(closingDelimiterIndex + 1);

		// Parse the built-in type
		var builtInType = EnumUtilities.Parse<BuiltInType>(typeName, ignoreCase, abbreviations);

		// Parse the value depending on the built-in type
		switch (builtInType)
		{
			// A Null type ignores any value text, e.g. [Null]xyz still gives Variant.Null.
			case BuiltInType.Null:
				return Variant.Null;
			// bool.Parse takes True or False in any letter case, but not 1 or 0.
			case BuiltInType.Boolean:
				return new Variant(bool.Parse(valueString));
			case BuiltInType.SByte:
				return new Variant(sbyte.Parse(valueString, CultureInfo.InvariantCulture));
			case BuiltInType.Byte:
				return new Variant(byte.Parse(valueString, CultureInfo.InvariantCulture));
			case BuiltInType.Int16:
				return new Variant(short.Parse(valueString, CultureInfo.InvariantCulture));
			case BuiltInType.UInt16:
				return new Variant(ushort.Parse(valueString, CultureInfo.InvariantCulture));
			case BuiltInType.Int32:
				return new Variant(int.Parse(valueString, CultureInfo.InvariantCulture));
			case BuiltInType.UInt32:
				return new Variant(uint.Parse(valueString, CultureInfo.InvariantCulture));
			case BuiltInType.Int64:
				return new Variant(long.Parse(valueString, CultureInfo.InvariantCulture));
			case BuiltInType.UInt64:
				return new Variant(ulong.Parse(valueString, CultureInfo.InvariantCulture));
			case BuiltInType.Float:
				return new Variant(float.Parse(valueString, CultureInfo.InvariantCulture));
			case BuiltInType.Double:
				return new Variant(double.Parse(valueString, CultureInfo.InvariantCulture));
			// String takes the value text as it stands, including surrounding spaces or an empty
			// value.
			case BuiltInType.String:
				return new Variant(valueString);
			case BuiltInType.DateTime:
				return new Variant(DateTime.Parse(valueString, CultureInfo.InvariantCulture));
			case BuiltInType.Guid:
				return new Variant(Guid.Parse(valueString));
			case BuiltInType.ByteString:
				throw CreateFormatNotImplementedException(input, builtInType);
			case BuiltInType.XmlElement:
				throw CreateFormatNotImplementedException(input, builtInType);
			case BuiltInType.NodeId:
				// SDK parse errors are wrapped as FormatException naming the full input, with the
				// SDK exception kept as the inner exception.
				try
				{
					return new Variant(Opc.Ua.NodeId.Parse(valueString));
				}
				catch (ServiceResultException exception)
				{
					throw new FormatException("An error occurred parsing NodeId in OPC UA Variant \"" + input + "\".", exception).SetErrorId("BriviNex.{65783F1A}");
				}
			case BuiltInType.ExpandedNodeId:
				try
				{
					return new Variant(ExpandedNodeId.Parse(valueString));
				}
				catch (ServiceResultException exception)
				{
					throw new FormatException("An error occurred parsing ExpandedNodeId in OPC UA Variant \"" + input + "\".", exception).SetErrorId("BriviNex.{464BCB4D}");
				}
			// A StatusCode is written in its numeric uint form, e.g. [StatusCode]0 for Good.
			case BuiltInType.StatusCode:
				return new Variant((StatusCode)uint.Parse(valueString, CultureInfo.InvariantCulture));
			case BuiltInType.QualifiedName:
				return new Variant(QualifiedName.Parse(valueString));
			case BuiltInType.LocalizedText:
				throw CreateFormatNotImplementedException(input, builtInType);
			case BuiltInType.ExtensionObject:
				throw CreateFormatNotImplementedException(input, builtInType);
			case BuiltInType.DataValue:
				throw CreateFormatNotImplementedException(input, builtInType);
			// Variant cannot nest inside the text form, so it gets its own message rather than the
			// not-implemented one.
			case BuiltInType.Variant:
				throw new FormatException("'Variant' is an invalid built-in type when parsing OPC UA Variant \"" + input + "\".").
					SetErrorId("BriviNex.{C8CE8629}");
			case BuiltInType.DiagnosticInfo:
				throw CreateFormatNotImplementedException(input, builtInType);
			// Number tries signed integers, then unsigned, then float, then double, so [Number]7
			// yields a short and [Number]1.5 a float.
			case BuiltInType.Number:
				if (!TryParseNumber(valueString, out var number))
				{
					throw new FormatException("Cannot parse OPC UA Variant \"" + input + "\" as a number.").
						SetErrorId("BriviNex.{D103F964}");
				}

				return Create(number);
			// Integer picks the narrowest of short, int and long, e.g. 40000 becomes an int.
			case BuiltInType.Integer:
				if (!TryParseInteger(valueString, out var integer))
				{
					throw new FormatException("Cannot parse OPC UA Variant \"" + input + "\" as a signed integer.").
						SetErrorId("BriviNex.{15FEFD36}");
				}

				return Create(integer);
			// UInteger picks the narrowest of byte, ushort, uint and ulong, e.g. 200 becomes a
			// byte and 70000 a uint.
			case BuiltInType.UInteger:
				if (!TryParseUInteger(valueString, out var unsignedInteger))
				{
					throw new FormatException("Cannot parse OPC UA Variant \"" + input + "\" as an unsigned integer.").
						SetErrorId("BriviNex.{E74C2DA2}");
				}
				return Create(unsignedInteger);
			case BuiltInType.Enumeration:
				// The integer is stored with an explicit Enumeration scalar TypeInfo, since a
				// plain int would be typed Int32.
				return new Variant(int.Parse(valueString, CultureInfo.InvariantCulture), new TypeInfo(BuiltInType.Enumeration, ValueRanks.Scalar));
			default:
				// Reached by BuiltInType values that the switch does not list.
				throw new FormatException(
								$"Unknown built-in type '{builtInType}' encountered when parsing OPC UA Variant \"{input}\".").
							SetErrorId("BriviNex.{E1A35663}");
		}
	}

	[NotNull]
	private static FormatException CreateFormatNotImplementedException([NotNull] string input, BuiltInType builtInType)
	{
		return new FormatException($"Built-in type '{builtInType}' is not implemented in parsing OPC UA Variant \"{Check.PassThroughNonNull(input, "input")}\".").SetErrorId("BriviNex.{66E448F0}");
	}

	/// <summary>
	/// Tries short, int, then long, and returns the first that parses, boxed. NumberStyles.Integer
	/// allows surrounding whitespace and a leading sign, so -5 gives a short and 3000000000 a long.
	/// </summary>
	private static bool TryParseInteger([NotNull] string input, [CanBeNull] out object result)
	{
		if (short.TryParse(input, NumberStyles.Integer, CultureInfo.InvariantCulture, out var int16Value))
		{
			result = int16Value;
			return true;
		}
		if (int.TryParse(input, NumberStyles.Integer, CultureInfo.InvariantCulture, out var int32Value))
		{
			result = int32Value;
			return true;
		}
		if (long.TryParse(input, NumberStyles.Integer, CultureInfo.InvariantCulture, out var int64Value))
		{
			result = int64Value;
			return true;
		}
		result = null;
		return false;
	}

	/// <summary>
	/// Integers are tried first, so unsigned parsing only matters for values above long's range,
	/// e.g. 18446744073709551615 becomes a ulong. The float and double styles allow decimals,
	/// exponents and thousands separators, so 1e3 fails both integer steps and ends up as the float
	/// 1000.
	/// </summary>
	private static bool TryParseNumber([NotNull] string input, [CanBeNull] out object result)
	{
		if (TryParseInteger(input, out var integer))
		{
			result = integer;
			return true;
		}
		if (TryParseUInteger(input, out var unsignedInteger))
		{
			result = unsignedInteger;
			return true;
		}
		if (float.TryParse(input,
				NumberStyles.AllowLeadingWhite | NumberStyles.AllowTrailingWhite | NumberStyles.AllowLeadingSign |
				NumberStyles.AllowDecimalPoint | NumberStyles.AllowThousands | NumberStyles.AllowExponent,
				CultureInfo.InvariantCulture, out var singleValue))
		{
			result = singleValue;
			return true;
		}
		if (double.TryParse(input,
				NumberStyles.AllowLeadingWhite | NumberStyles.AllowTrailingWhite | NumberStyles.AllowLeadingSign |
				NumberStyles.AllowDecimalPoint | NumberStyles.AllowThousands | NumberStyles.AllowExponent,
				CultureInfo.InvariantCulture, out var doubleValue))
		{
			result = doubleValue;
			return true;
		}
		result = null;
		return false;
	}

	/// <summary>
	/// Tries byte, ushort, uint, then ulong. NumberStyles.Integer allows a leading sign, so -0
	/// parses as byte 0 while -1 fails every step.
	/// </summary>
	private static bool TryParseUInteger([NotNull] string input, [CanBeNull] out object result)
	{
		if (byte.TryParse(input, NumberStyles.Integer, CultureInfo.InvariantCulture, out var byteValue))
		{
			result = byteValue;
			return true;
		}
		if (ushort.TryParse(input, NumberStyles.Integer, CultureInfo.InvariantCulture, out var uint16Value))
		{
			result = uint16Value;
			return true;
		}
		if (uint.TryParse(input, NumberStyles.Integer, CultureInfo.InvariantCulture, out var uint32Value))
		{
			result = uint32Value;
			return true;
		}
		if (ulong.TryParse(input, NumberStyles.Integer, CultureInfo.InvariantCulture, out var uint64Value))
		{
			result = uint64Value;
			return true;
		}
		result = null;
		return false;
	}
}
