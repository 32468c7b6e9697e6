using System;
using System.Diagnostics.CodeAnalysis;
using System.Diagnostics.Contracts;
using JetBrains.Annotations;


namespace BriviNex.BaseLib.Contracts
{
	/// <summary>
	/// A set of abbreviators (I know, it should be in Expressions)
	/// </summary>
	// ReSharper disable once InconsistentNaming
	internal static class ContractUtils
	{
		public const string ContractExceptionTypeName = "ContractException";
		/// <summary>
		/// The full name refers to the exception type nested inside __ContractsRuntime.
		/// </summary>
		public const string ContractExceptionTypeFullName = "System.Diagnostics.Contracts.__ContractsRuntime+ContractException";

		/// <summary>
		/// ContractAbbreviator lets the contracts tooling treat this method as a reusable contract;
		/// T is limited to reference types, so a null result is possible.
		/// </summary>
		[ContractAbbreviator]
		[SuppressMessage("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
		public static void EnsuresNotNullResult<T>() where T : class
		{
		}

		/// <summary>
		/// Marked Obsolete so callers get a warning steering them to the overload that takes
		/// paramName.
		/// </summary>
		[ContractAbbreviator]
		[AssertionMethod]
		[Obsolete("Always specify paramName with RequiresNotNull.")]
		[SuppressMessage("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
		[SuppressMessage("Microsoft.Usage", "CA1801:ReviewUnusedParameters")]
		[SuppressMessage("Microsoft.Usage", "CA2208:InstantiateArgumentExceptionsCorrectly")]
#pragma warning disable 1573  // Contract inheritance seems not to work right. http://channel9.msdn.com/Forums/Coffeehouse/New-Code-Contracts-Rules-Are-Stupid
		public static void RequiresNotNull([AssertionCondition(AssertionConditionType.IS_NOT_NULL), ValidatedNotNull] object value)
#pragma warning restore 1573
		{
		}

		[ContractAbbreviator]
		[AssertionMethod]
		[SuppressMessage("Microsoft.Naming", "CA1704:IdentifiersShouldBeSpelledCorrectly")]
		[SuppressMessage("Microsoft.Usage", "CA1801:ReviewUnusedParameters")]
		[SuppressMessage("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
		public static void RequiresNotNull([AssertionCondition(AssertionConditionType.IS_NOT_NULL), ValidatedNotNull] object value, [NotNull, InvokerParameterName, LocalizationRequired(false)] string paramName)
		{
		}

		/// <summary>
		/// Obsolete for the same reason, steering callers to the overload that takes a message.
		/// </summary>
		[ContractAbbreviator]
		[AssertionMethod]
		[Obsolete("Always specify message with RequiresNotNullState.")]
		[SuppressMessage("Microsoft.Usage", "CA1801:ReviewUnusedParameters")]
		[SuppressMessage("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
		[SuppressMessage("Microsoft.Usage", "CA2208:InstantiateArgumentExceptionsCorrectly")]
		public static void RequiresNotNullState([AssertionCondition(AssertionConditionType.IS_NOT_NULL), ValidatedNotNull] object value)
		{
		}

		/// <summary>
		/// ValidatedNotNull and the IS_NOT_NULL assertion condition let analyzers treat value as
		/// checked for null after this call.
		/// </summary>
		[ContractAbbreviator]
		[AssertionMethod]
		[SuppressMessage("Microsoft.Naming", "CA1704:IdentifiersShouldBeSpelledCorrectly")]
		[SuppressMessage("Microsoft.Usage", "CA1801:ReviewUnusedParameters")]
		[SuppressMessage("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
		public static void RequiresNotNullState([AssertionCondition(AssertionConditionType.IS_NOT_NULL), ValidatedNotNull] object value, [NotNull, LocalizationRequired(true)] string message)
		{
		}
	}
}
