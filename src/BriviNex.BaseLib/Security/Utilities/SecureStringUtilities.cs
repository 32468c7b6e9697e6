namespace BriviNex.BaseLib.Security.Utilities;

/// <summary>
/// Provides secure string utilities.
/// </summary>
#pragma warning disable CA1052 // Static holder types should be Static or NotInheritable
[ComVisible(false)]
public static class SecureStringUtilities
#pragma warning restore CA1052 // Static holder types should be Static or NotInheritable
{
	/// <summary>
	/// Creates a <see cref="System.Security.SecureString"/> instance from the given string.
	/// </summary>
	/// <param name="s">
	/// String to be secure.
	/// </param>
	/// <returns>
	/// A new instance of <see cref="System.Security.SecureString"/>. If
	/// <paramref name="s"/> is <c>null</c>, <c>null</c> is returned.
	/// </returns>
	[CanBeNull]
	public static SecureString FromString([CanBeNull] string s)
	{
		// Null maps to null instead of an exception. An empty string falls through and yields an
		// empty SecureString with Length 0.
		if (s == null)
			return null;

		var secureString = new SecureString();
		// Characters are appended in string order. The result is not made read-only, so a caller
		// can still append to it, and the caller owns disposing it.
		foreach (var c in s)
			secureString.AppendChar(c);
		return secureString;
	}

	/// <summary>
	/// Creates a <see cref="System.Security.SecureString"/> instance from the given string.
	/// </summary>
	/// <param name="s">
	/// String to be secure.
	/// </param>
	/// <returns>
	/// A new instance of <see cref="System.Security.SecureString"/>.
	/// </returns>
	[NotNull]
	public static SecureString FromStringNotNull([NotNull] string s)
	{
		// FromString returns null only for null input, so this check is what makes the
		// null-forgiving operator below hold.
		Always.RequiresNotNull(s, nameof(s));

		return FromString(s)!;
	}
}
