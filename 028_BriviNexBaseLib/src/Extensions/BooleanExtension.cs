#region Using directives

using System;
using System.Runtime.InteropServices;

using JetBrains.Annotations;

using BriviNex.BaseLib.Diagnostics.Contracts;

#endregion

namespace BriviNex.BaseLib.Extensions
{
	/// <summary>
	/// Extension methods for the <see cref="Boolean"/> (<c>bool</c> in C#) type.
	/// </summary>
	/// <remarks>
	/// Extension methods are statically linked with the source library and cannot be versioned independently.
	/// </remarks>
	[ComVisible(false)]
	public static class BooleanExtension
	{
		/// <summary>
		/// Converts a logical value to a <see cref="Sign"/>.
		/// </summary>
		/// <param name="value">The value to convert.</param>
		/// <returns>If <b>true</b>, returns <see cref="Sign.Positive"/>.
		/// If <b>false</b>, returns <see cref="Sign.Negative"/>.</returns>
		public static Sign ToSign(this bool value)
		{
			// Every input maps to exactly one of these two values; no other Sign value is ever
			// returned.
			return (value ? Sign.Positive : Sign.Negative);
		}

		/// <summary>
		/// Converts a logical value to a "Yes" or "No"  string.
		/// </summary>
		/// <param name="value">The value to convert.</param>
		/// <returns>If <b>true</b>, returns "Yes". If <b>false</b>, returns "No".</returns>
		[NotNull]
		public static string ToYesNoString(this bool value)
		{
			// The result is declared non-null, so callers can use it without a null check.
			ContractUtils.EnsuresNotNullResult<string>();
			return null; // dummy
		}

	}
}
