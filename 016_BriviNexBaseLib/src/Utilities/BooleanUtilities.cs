namespace BriviNex.BaseLib.Utilities
{
/// <summary>
/// Various Boolean-related utility methods.
/// </summary>
[System.Runtime.InteropServices.ComVisible(false)]
public static class BooleanUtilities
{
	/// <summary>
	/// Implements a "pessimistic thread-safe, almost-lazy cache" for boolean values valid for a "class lifetime".
	/// The outer value must be <c>true</c>, which is the previous state of the cached data.
	/// This value will be switched to <c>false</c> when func returns <c>false</c> - until then, func may be evaluated multiple times,
	/// each time cause some time penalty.
	/// </summary>
	/// <param name="cache">Outer, cached boolean value. After func returns <c>false</c>, it is set to <c>false</c> and func is not evaluated again.</param>
	/// <param name="func">Function to be evaluated returning a boolean value of the cached item.</param>
	/// <returns>Boolean value evaluate, or cached value.</returns>
	public static bool CacheFalse(ref bool cache, [JetBrains.Annotations.NotNull] System.Func<bool> func)
	{
		// The cache only moves from true to false, so func runs until it first returns false.
		func.RequiresNotNull(nameof(func));

		// Once the cache is false it stays false and func is never called again.
		if (!cache)
			return false;
		if (!func())
		{
			// The read and write are not synchronized, so concurrent callers may each run func,
			// which only costs repeated work.
			cache = false;
			return false;
		}
		// A true result is not cached, so func runs again on the next call.
		return true;
	}

	/// <summary>
	/// Implements a "pessimistic thread-safe, almost-lazy cache" for boolean values valid for a "class lifetime".
	/// The outer value must be <c>false</c>, which is the previous state of the cached data.
	/// This value will be switched to <c>true</c> when func returns <c>true</c> - until then, func may be evaluated multiple times,
	/// each time cause some time penalty.
	/// </summary>
	/// <param name="cache">Outer, cached boolean value. After func returns <c>true</c>, it is set to <c>true</c> and func is not evaluated again.</param>
	/// <param name="func">Function to be evaluated returning a boolean value of the cached item.</param>
	/// <returns>Boolean value evaluate, or cached value.</returns>
	public static bool CacheTrue(ref bool cache, [JetBrains.Annotations.NotNull] System.Func<bool> func)
	{
		// The mirror of CacheFalse: the cache only moves from false to true.
		func.RequiresNotNull(nameof(func));

		// Once the cache is true it stays true and func is never called again.
		if (cache)
			return true;
		if (func())
		{
			cache = true;
			return true;
		}
		// A false result is not cached, so func runs again on the next call.
		return false;
	}

	/// <summary>
	/// Converts string to Boolean, based on the string is "0" or "1".
	/// </summary>
	/// <param name="value">The string to convert - "0" or "1".</param>
	/// <param name="result">The Boolean value of the value parameter.</param>
	/// <returns>True if value parameter equals either "0" or "1", False otherwise.</returns>
	public static bool TryParse0Or1String([JetBrains.Annotations.NotNull] string value, out bool result)
	{
		// Only the exact strings "0" and "1" are accepted, with no trimming and no other forms
		// such as "true".
		value.RequiresNotNull(nameof(value));

		// Structure picked carefully - see Microsoft's implementation of the Boolean.TryParse().  Principle: do not do equalities with null.
		if (value == "0")
		{
			result = false;
			return true;
		}
		if (value == "1")
		{
			result = true;
			return true;
		}
		// On failure the result is still set to false, as the out parameter requires.
		result = false;
		return false;
	}
}
}
