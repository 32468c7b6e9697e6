/*
 * Supplies an internal Contract class in the System.Diagnostics.Contracts namespace whose methods
 * accept the usual arguments and do nothing, so contract calls elsewhere compile and have no
 * runtime effect.
 */
using System;

#pragma warning disable 1591
#pragma warning disable 1570

// Named according to the appropriate .NET 4.0 namespace.
namespace System.Diagnostics.Contracts
{
	/// <summary>
	/// Implements a mock for System.Diagnostics.Contracts.Contract class.
	/// https://msdn.microsoft.com/en-us/library/system.diagnostics.contracts.contract
	/// </summary>
	internal sealed class Contract
	{
		/// <summary>
		/// The caller evaluates the condition, but it is never checked, so a false invariant throws
		/// nothing.
		/// </summary>
		public static void Invariant(bool condition, String userSuppliedString, String sourceText)
		{
		}

		public static void Ensures(bool condition, String userSuppliedString, String sourceText)
		{
		}

		public static void Requires<TException>(bool condition,
			String userSuppliedString, String sourceText)
		{
		}

		public static void Requires(bool condition,
			String userSuppliedString, String sourceText)
		{
		}

		public static void EnsuresOnThrow<TException>(bool condition,
			String userSuppliedString, String sourceText)
		{
		}

		public static void Assert(bool condition,
			String userSuppliedString, String sourceText)
		{
		}
	}
}
