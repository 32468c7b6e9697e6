using BriviNex.BaseLib.Diagnostics;

namespace BriviNex.BaseLib.Utilities.Internal;

/// <summary>
/// Contains methods for converting values between types and forms.
/// </summary>
[ComVisible(false)]
public static class ConvertUtilities
{
	/// <summary>
	/// Converts a value to the specified type, with exceptions that tell the value and the type.
	/// </summary>
	/// <param name="value">The value to convert.</param>
	/// <param name="conversionType">The type to convert to.</param>
	/// <param name="provider">Culture-specific formatting information, or <c>null</c>.</param>
	/// <exception cref="ArgumentException">The value cannot be converted to the type.</exception>
	/// <exception cref="FormatException">The value is not in a format recognized by the type.</exception>
	/// <exception cref="OverflowException">The value is out of the range of the type.</exception>
	[CanBeNull]
	public static object CheckedChangeType([CanBeNull] object value, [NotNull] Type conversionType,
		[CanBeNull] IFormatProvider provider)
	{
		Always.RequiresNotNull(conversionType, nameof(conversionType));
		try
		{
			return Convert.ChangeType(value, conversionType, provider);
		}
		catch (Exception exception) when (exception is InvalidCastException or ArgumentOutOfRangeException)
		{
			throw new ArgumentException(
				string.Format(CultureInfo.CurrentCulture, "The value \"{0}\" cannot be converted to type '{1}'.", value, conversionType),
				nameof(value), exception);
		}
		catch (FormatException exception)
		{
			throw new FormatException(
				string.Format(CultureInfo.CurrentCulture, "The value \"{0}\" is not in a format recognized by type '{1}'.", value, conversionType),
				exception);
		}
		catch (OverflowException exception)
		{
			throw new OverflowException(
				string.Format(CultureInfo.CurrentCulture, "The value \"{0}\" is out of the range of type '{1}'.", value, conversionType),
				exception);
		}
	}

	/// <summary>
	/// Attempts to convert a value to the specified type (see <see cref="CheckedChangeType"/>).
	/// </summary>
	/// <param name="value">The value to convert.</param>
	/// <param name="conversionType">The type to convert to.</param>
	/// <param name="provider">Culture-specific formatting information, or <c>null</c>.</param>
	/// <param name="result">The converted value, or <c>null</c> if the conversion has failed.</param>
	/// <returns><c>null</c> on success; otherwise the exception that tells why the conversion has failed.</returns>
	[CanBeNull]
	public static Exception TryCheckedChangeType([CanBeNull] object value, [NotNull] Type conversionType,
		[CanBeNull] IFormatProvider provider, [CanBeNull] out object result)
	{
		try
		{
			result = CheckedChangeType(value, conversionType, provider);
			return null;
		}
		catch (Exception exception) when (exception is ArgumentException or FormatException or OverflowException)
		{
			result = null;
			return exception;
		}
	}

	/// <summary>
	/// Converts a value to the specified type; a value that cannot be cast to the type gives an
	/// <see cref="ArgumentException"/> that tells the value and the type.
	/// </summary>
	/// <param name="value">The value to convert.</param>
	/// <param name="conversionType">The type to convert to.</param>
	/// <param name="provider">Culture-specific formatting information, or <c>null</c>.</param>
	/// <exception cref="ArgumentException">The value cannot be converted to the type.</exception>
	/// <exception cref="FormatException">The value is not in a format recognized by the type.</exception>
	/// <exception cref="OverflowException">The value is out of the range of the type.</exception>
	[CanBeNull]
	public static object EnrichedChangeType([CanBeNull] object value, [NotNull] Type conversionType,
		[CanBeNull] IFormatProvider provider)
	{
		Always.RequiresNotNull(conversionType, nameof(conversionType));
		try
		{
			return Convert.ChangeType(value, conversionType, provider);
		}
		catch (Exception exception) when (exception is InvalidCastException or ArgumentOutOfRangeException)
		{
			throw new ArgumentException(
				string.Format(CultureInfo.CurrentCulture, "The value \"{0}\" cannot be converted to type '{1}'.", value, conversionType),
				nameof(value), exception);
		}
	}

	/// <summary>
	/// Attempts to convert a value to the specified type (see <see cref="EnrichedChangeType"/>).
	/// </summary>
	/// <param name="value">The value to convert.</param>
	/// <param name="conversionType">The type to convert to.</param>
	/// <param name="provider">Culture-specific formatting information, or <c>null</c>.</param>
	/// <param name="result">The converted value, or <c>null</c> if the conversion has failed.</param>
	/// <returns><c>null</c> on success; otherwise the exception that tells why the conversion has failed.</returns>
	[CanBeNull]
	public static Exception TryEnrichedChangeType([CanBeNull] object value, [NotNull] Type conversionType,
		[CanBeNull] IFormatProvider provider, [CanBeNull] out object result)
	{
		try
		{
			result = EnrichedChangeType(value, conversionType, provider);
			return null;
		}
		catch (Exception exception) when (exception is ArgumentException or FormatException or OverflowException)
		{
			result = null;
			return exception;
		}
	}

	/// <summary>
	/// Attempts to convert a value to a 32-bit signed integer.
	/// </summary>
	/// <returns><c>null</c> on success; otherwise the exception that tells why the conversion has failed.</returns>
	[CanBeNull]
	public static Exception TryToInt32([CanBeNull] object value, [CanBeNull] IFormatProvider provider, out int result)
	{
		try
		{
			result = Convert.ToInt32(value, provider);
			return null;
		}
		catch (Exception exception) when (exception is FormatException or InvalidCastException or OverflowException)
		{
			result = 0;
			return exception;
		}
	}

	/// <summary>
	/// Attempts to convert a value to a Boolean.
	/// </summary>
	/// <returns><c>null</c> on success; otherwise the exception that tells why the conversion has failed.</returns>
	[CanBeNull]
	public static Exception TryToBoolean([CanBeNull] object value, [CanBeNull] IFormatProvider provider, out bool result)
	{
		try
		{
			result = Convert.ToBoolean(value, provider);
			return null;
		}
		catch (Exception exception) when (exception is FormatException or InvalidCastException or OverflowException)
		{
			result = false;
			return exception;
		}
	}

	/// <summary>
	/// Attempts to convert a value to a double-precision floating-point number.
	/// </summary>
	/// <returns><c>null</c> on success; otherwise the exception that tells why the conversion has failed.</returns>
	[CanBeNull]
	public static Exception TryToDouble([CanBeNull] object value, [CanBeNull] IFormatProvider provider, out double result)
	{
		try
		{
			result = Convert.ToDouble(value, provider);
			return null;
		}
		catch (Exception exception) when (exception is FormatException or InvalidCastException or OverflowException)
		{
			result = 0;
			return exception;
		}
	}

	/// <summary>
	/// Attempts to convert a value to a 64-bit signed integer.
	/// </summary>
	/// <returns><c>null</c> on success; otherwise the exception that tells why the conversion has failed.</returns>
	[CanBeNull]
	public static Exception TryToInt64([CanBeNull] object value, [CanBeNull] IFormatProvider provider, out long result)
	{
		try
		{
			result = Convert.ToInt64(value, provider);
			return null;
		}
		catch (Exception exception) when (exception is FormatException or InvalidCastException or OverflowException)
		{
			result = 0;
			return exception;
		}
	}

	/// <summary>
	/// Attempts to convert a value to a 16-bit unsigned integer.
	/// </summary>
	/// <returns><c>null</c> on success; otherwise the exception that tells why the conversion has failed.</returns>
	[CanBeNull]
	public static Exception TryToUInt16([CanBeNull] object value, [CanBeNull] IFormatProvider provider, out ushort result)
	{
		try
		{
			result = Convert.ToUInt16(value, provider);
			return null;
		}
		catch (Exception exception) when (exception is FormatException or InvalidCastException or OverflowException)
		{
			result = 0;
			return exception;
		}
	}

	/// <summary>
	/// Attempts to convert a value to a 32-bit unsigned integer.
	/// </summary>
	/// <returns><c>null</c> on success; otherwise the exception that tells why the conversion has failed.</returns>
	[CanBeNull]
	public static Exception TryToUInt32([CanBeNull] object value, [CanBeNull] IFormatProvider provider, out uint result)
	{
		try
		{
			result = Convert.ToUInt32(value, provider);
			return null;
		}
		catch (Exception exception) when (exception is FormatException or InvalidCastException or OverflowException)
		{
			result = 0;
			return exception;
		}
	}

	/// <summary>
	/// Attempts to convert a value to a string.
	/// </summary>
	/// <returns><c>null</c> on success; otherwise the exception that tells why the conversion has failed.</returns>
	[CanBeNull]
	public static Exception TryToString([CanBeNull] object value, [CanBeNull] IFormatProvider provider, out string result)
	{
		try
		{
			result = Convert.ToString(value, provider);
			return null;
		}
		catch (Exception exception) when (exception is FormatException or InvalidCastException or OverflowException)
		{
			result = null;
			return exception;
		}
	}

	/// <summary>
	/// Attempts to convert a value to the given type, using <see cref="Convert.ChangeType(object, Type, IFormatProvider)"/>.
	/// </summary>
	/// <returns><c>null</c> on success; otherwise the exception that tells why the conversion has failed.</returns>
	[CanBeNull]
	public static Exception TryChangeType([CanBeNull] object value, [NotNull] Type conversionType, [CanBeNull] IFormatProvider provider,
		[CanBeNull] out object result)
	{
		Always.RequiresNotNull(conversionType, nameof(conversionType));
		try
		{
			result = Convert.ChangeType(value, conversionType, provider);
			return null;
		}
		catch (Exception exception) when (exception is FormatException or InvalidCastException or OverflowException or ArgumentException)
		{
			result = null;
			return exception;
		}
	}

	/// <summary>
	/// Determines whether the string can be a Base64-encoded value: its length (without white space) is a multiple of
	/// four, it consists of Base64 characters only, and it has at most two padding characters, at the end.
	/// </summary>
	[Pure]
	public static bool CanBeBase64String([NotNull] string s)
	{
		Always.RequiresNotNull(s, nameof(s));

		int length = 0;
		int paddingCount = 0;
		foreach (char c in s)
		{
			if (char.IsWhiteSpace(c))
				continue;
			if (c == '=')
				paddingCount++;
			else if (paddingCount != 0 || !(c is >= 'A' and <= 'Z' or >= 'a' and <= 'z' or >= '0' and <= '9' or '+' or '/'))
				return false;
			length++;
		}
		return length % 4 == 0 && paddingCount <= 2;
	}

	/// <summary>
	/// Attempts to convert a Base64-encoded string to bytes.
	/// </summary>
	/// <returns><c>null</c> on success; otherwise the exception that tells why the conversion has failed.</returns>
	[CanBeNull]
	public static Exception TryFromBase64String([NotNull] string s, [CanBeNull] out byte[] bytes)
	{
		Always.RequiresNotNull(s, nameof(s));
		try
		{
			bytes = Convert.FromBase64String(s);
			return null;
		}
		catch (FormatException exception)
		{
			bytes = null;
			return exception;
		}
	}

	/// <summary>
	/// Converts bytes to a string of two uppercase hexadecimal digits per byte, with a separator between the bytes.
	/// </summary>
	/// <param name="bytes">The bytes.</param>
	/// <param name="separator">The separator, e.g. <c>","</c>, or an empty string.</param>
	[NotNull]
	public static string ToHexString([NotNull] byte[] bytes, [NotNull] string separator)
	{
		Always.RequiresNotNull(bytes, nameof(bytes));
		Always.RequiresNotNull(separator, nameof(separator));
		return string.Join(separator, bytes.Select(b => b.ToString("X2", CultureInfo.InvariantCulture)));
	}

	/// <summary>
	/// Converts a string of hexadecimal digits (two per byte, without separators) to bytes.
	/// </summary>
	/// <param name="hexString">The string of hexadecimal digits.</param>
	/// <exception cref="FormatException">The string is not a valid string of hexadecimal digits.</exception>
	[NotNull]
	public static byte[] FromHexString([NotNull] string hexString)
	{
		byte[] bytes = null;
		Exception exception = TryFromHexString(hexString, ref bytes);
		if (exception is not null)
			throw exception;
		return bytes;
	}

	/// <summary>
	/// Attempts to convert a string of hexadecimal digits (two per byte, without separators) to bytes.
	/// </summary>
	/// <param name="hexString">The string of hexadecimal digits.</param>
	/// <param name="bytes">Receives the bytes on success; left unchanged on failure.</param>
	/// <returns><c>null</c> on success; otherwise the exception that tells why the conversion has failed.</returns>
	[CanBeNull]
	public static Exception TryFromHexString([NotNull] string hexString, [CanBeNull] ref byte[] bytes)
	{
		Always.RequiresNotNull(hexString, nameof(hexString));
		if (hexString.Length % 2 != 0)
			return new FormatException("The string of hexadecimal digits must have an even length.");
		var result = new byte[hexString.Length / 2];
		for (int index = 0; index < result.Length; index++)
		{
			if (!byte.TryParse(hexString.Substring(2 * index, 2), NumberStyles.AllowHexSpecifier, CultureInfo.InvariantCulture,
				out result[index]))
				return new FormatException(string.Format(CultureInfo.CurrentCulture,
					"The string contains characters that are not hexadecimal digits, at position {0}.", 2 * index));
		}
		bytes = result;
		return null;
	}
}
