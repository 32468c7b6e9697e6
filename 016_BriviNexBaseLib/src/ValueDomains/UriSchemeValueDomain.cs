using System;
using System.Runtime.InteropServices;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Testing;
using BriviNex.BaseLib.Utilities;

namespace BriviNex.BaseLib.ValueDomains
{
	/// <summary>
	/// Provides a value domain for URI scheme strings.
	/// </summary>
	[CLSCompliant(true)]
	[ComVisible(false)]
	[Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.83.1181.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
	public class UriSchemeValueDomain : ValueDomain<string>
	{
		// Note: JB tool does not report the annotation inheritance correctly
		// (mostly not seeing ThrowsNothingAttribute and washing off this perspective for our code). Compensate.

		#region Public methods

		/// <summary>
		/// Determines whether the value is permissible.
		/// </summary>
		/// <param name="value">Value being checked.</param>
		/// <returns>True if permissible; false otherwise.</returns>
		/// <preconditions>
		/// <precondition><paramref name="value"/> must not be <c>null</c>.</precondition>
		/// </preconditions>
		public override bool IsPermissibleValue(string value)
		{
			// Preconditions
			Always.RequiresNotNull(value, "value");

			// Reached only once Always.RequiresNotNull has let the value through, so the scheme
			// check never sees null. An empty or malformed scheme string is not an error here;
			// whatever UriUtilities.IsValidScheme returns becomes the answer.
			return UriUtilities.IsValidScheme(value);
		}

		#endregion
	}
}
