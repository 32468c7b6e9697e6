using System;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.Diagnostics.Contracts;
using JetBrains.Annotations;
using ArgumentDestructibleCondition = System.Diagnostics.Contracts.ValidatedNotNullAttribute;

namespace BriviNex.BaseLib.Contracts
{
	/// <summary>
	/// Additional contract utility methods.
	/// This class is not pulic, application code should use the CodeContracts methods.
	/// </summary>
	internal static class ContractUtils
	{
		public const string ContractExceptionTypeName = "ContractException";
		public const string ContractExceptionTypeFullName = "System.Diagnostics.Contracts.__ContractsRuntime+ContractException";

		[ContractAbbreviator]
		[SuppressMessage("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode", Justification = "Used by implementation details.")]
		public static void EnsuresNotNullResult<T>()
			where T: class
		{
			Contract.Ensures(Contract.Result<T>() != null);
		}

		/// <summary>
		/// Checks an argument to ensure it isn't null, if such check is made by default on given platform.
		/// </summary>
		/// <param name="value">Object to check.</param>
		[Obsolete("Always specify paramName with RequiresNotNull.")]
		[SuppressMessage("Microsoft.Usage", "CA1801:ReviewUnusedParameters", Justification = "The condition is checked at compile time.")]
		[SuppressMessage("Microsoft.Usage", "CA2208:InstantiateArgumentExceptionsCorrectly", Justification = "Caller is known to be correct.")]
		[ContractAbbreviator]
		[SuppressMessage("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode", Justification = "Used by implementation details.")]
		[AssertionMethod]
		public static void RequiresNotNull([AssertionCondition(AssertionConditionType.IS_NOT_NULL)][ArgumentDestructibleCondition]object value)
		{
#if !CODECONTRACTS
			if (value == null)
				throw new ArgumentNullException();
#endif
		}

		/// <summary>
		/// Checks an argument to ensure it isn't null.
		/// </summary>
		/// <param name="value">Object to check.</param>
		/// <param name="paramName">Name of the parameter to check (used when throwing exception).</param>
		[SuppressMessage("Microsoft.Usage", "CA1801:ReviewUnusedParameters", Justification = "The condition is checked at compile time.")]
		[ContractAbbreviator]
		[SuppressMessage("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode", Justification = "Used by implementation details.")]
		[AssertionMethod]
		[SuppressMessage("Microsoft.Naming", "CA1704:IdentifiersShouldBeSpelledCorrectly", MessageId = "messageParam", Justification = "All arguments are only checked for nullness.")]
		public static void RequiresNotNull([AssertionCondition(AssertionConditionType.IS_NOT_NULL)][ArgumentDestructibleCondition]object value, [InvokerParameterName] [NotNull] [LocalizationRequired(false)]string paramName)
		{
#if !CODECONTRACTS
			if (value == null)
				throw new ArgumentNullException(paramName);
#endif
		}

		/// <summary>
		/// Checks the state of an object.
		/// </summary>
		/// <param name="value">The value to check.</param>
		[ContractAbbreviator]
		[SuppressMessage("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode", Justification = "Used by implementation details.")]
		[SuppressMessage("Microsoft.Usage", "CA2208:InstantiateArgumentExceptionsCorrectly", Justification = "Caller is known to be correct.")]
		[SuppressMessage("Microsoft.Usage", "CA1801:ReviewUnusedParameters", Justification = "The condition is checked at compile time.")]
		[AssertionMethod]
		[Obsolete("Always specify message with RequiresNotNullState.")]
		public static void RequiresNotNullState(
			[AssertionCondition(AssertionConditionType.IS_NOT_NULL)]
			[ArgumentDestructibleCondition]
			object value
			)
		{
#if !CODECONTRACTS
			if (value == null)
				throw new InvalidOperationException();
#endif
		}

		/// <summary>
		/// Checks the state of an object.
		/// </summary>
		/// <param name="value">The value to check.</param>
		/// <param name="message">The message to include with the thrown exception.</param>
		[AssertionMethod]
		[ContractAbbreviator]
		[SuppressMessage("Microsoft.Naming", "CA1704:IdentifiersShouldBeSpelledCorrectly", MessageId = "messageParam", Justification = "All arguments are only checked for nullness.")]
		[SuppressMessage("Microsoft.Usage", "CA1801:ReviewUnusedParameters", Justification = "Used when .Contracts disabled.")]
		[SuppressMessage("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode", Justification = "Used by implementation details.")]
		public static void RequiresNotNullState(
			[AssertionCondition(AssertionConditionType.IS_NOT_NULL)]
			[ArgumentDestructibleCondition]
			object value,
			[NotNull]
			[LocalizationRequired(true)]
			string message
			)
		{
#if !CODECONTRACTS
			if (value == null)
				throw new InvalidOperationException(message);
#endif
		}

	}

	/// <summary>
	/// A class providing methods that can be used for basic contracts, with a simple implementation.
	/// </summary>
	///<remarks>
	/// <para>
	/// This class may not be used for CodeContracts static checking.
	/// </para>
	/// </remarks>
	public static class NoContract
	{
		/// <summary>
		/// Checks a value condition and throws a specified exception if the condition is false.
		/// </summary>
		/// <param name="condition">
		/// The conditional expression to test.
		/// </param>
		/// <typeparam name="TException">
		/// The type of the exception to be thrown.
		/// </typeparam>
		/// <remarks>
		/// <para>
		/// The intended usage is that <paramref name="condition" /> activates only if the caller of the containing method is wrong.
		/// Otherwise, the usage should be as specific and as narrow as necessary.
		/// For example, in cases when the error is caused by user (for example, file not found),
		/// there should probably not be a contract, but handling of the condition and, for example, a message to user.
		/// </para>
		/// </remarks>
		[SuppressMessage("Microsoft.Design", "CA1004:GenericMethodsShouldProvideTypeParameter")]
		[Conditional("DEBUG")]
		[AssertionMethod]
		public static void Requires<TException>([AssertionCondition(AssertionConditionType.IS_TRUE)]bool condition)
			where TException : Exception
		{
			// ReSharper disable once PossibleNullReferenceException
			if (!condition) throw (Exception) Activator.CreateInstance(typeof(TException));
		}

		/// <summary>
		/// Checks a value condition and throws a specified exception if the condition is false.
		/// </summary>
		/// <param name="condition">
		/// The conditional expression to test.
		/// </param>
		/// <param name="userMessage">
		/// The condition message.
		/// </param>
		/// <typeparam name="TException">
		/// The type of the exception to be thrown.
		/// </typeparam>
		/// <remarks>
		/// <para>
		/// The intended usage is that <paramref name="condition" /> activates only if the caller of the containing method is wrong.
		/// Otherwise, the usage should be as specific and as narrow as necessary.
		/// For example, in cases when the error is caused by user (for example, file not found),
		/// there should probably not be a contract, but handling of the condition and, for example, a message to user.
		/// </para>
		/// </remarks>
		[SuppressMessage("Microsoft.Design", "CA1004:GenericMethodsShouldProvideTypeParameter")]
		[Conditional("DEBUG")]
		[SuppressMessage("BriviNex.Annotations", "CX5001:ArgumentNullness", Justification = "This method does not expect nullness for the message argument.", MessageId = "1#")]
		[SuppressMessage("BriviNex.Contracts", "CX5100:ArgumentNotNullRequires", Justification = "This cannot be used to check for nullness.")]
		public static void Requires<TException>([AssertionCondition(AssertionConditionType.IS_TRUE)]bool condition, [NotNull] string userMessage)
			where TException : Exception
		{
			// ReSharper disable once PossibleNullReferenceException
			if (!condition) throw (Exception)Activator.CreateInstance(typeof(TException), userMessage);
		}

		/// <summary>
		/// Checks an argument to ensure it isn't null, if such check is made by default on given platform.
		/// </summary>
		/// <param name="value">
		/// The argument value to test.
		/// </param>
		[Conditional("DEBUG")]
		[Obsolete("Always specify paramName with RequiresNotNull.")]
		[SuppressMessage("Microsoft.Usage", "CA2208:InstantiateArgumentExceptionsCorrectly", Justification = "Caller is known to be correct.")]
		[AssertionMethod]
		public static void RequiresNotNull([AssertionCondition(AssertionConditionType.IS_NOT_NULL)][ArgumentDestructibleCondition] [CanBeNull] object value)
		{
			if (value == null)
				throw new ArgumentNullException();
		}

		/// <summary>
		/// Checks an argument to ensure it isn't null.
		/// </summary>
		/// <param name="value">
		/// The argument value to test.
		/// </param>
		/// <param name="paramName">
		/// The name of the parameter being validated.
		/// </param>
		[SuppressMessage("BriviNex.Contracts", "CX5100:ArgumentNotNullRequires", Justification = "This cannot be used to check for nullness.")]
		[Conditional("DEBUG")]
		[AssertionMethod]
		[SuppressMessage("Microsoft.Naming", "CA1704:IdentifiersShouldBeSpelledCorrectly", MessageId = "paramName")]
		public static void RequiresNotNull(
			[AssertionCondition(AssertionConditionType.IS_NOT_NULL)]
			[ArgumentDestructibleCondition] 
			[CanBeNull]
			object value,
			[NotNull]
			[InvokerParameterName] string paramName
			)
		{
			if (value == null)
				throw new ArgumentNullException(paramName);
		}

		/// <summary>
		/// Checks the state of an object.
		/// </summary>
		/// <param name="value">The value to check.</param>
		/// <param name="message">The message to include with the thrown exception.</param>
		[SuppressMessage("BriviNex.Contracts", "CX5100:ArgumentNotNullRequires", Justification = "This cannot be used to check for nullness.")]
		[AssertionMethod]
		[Conditional("DEBUG")]
		[SuppressMessage("Microsoft.Naming", "CA1704:IdentifiersShouldBeSpelledCorrectly", MessageId = "messageParam", Justification = "All arguments are only checked for nullness.")]
		public static void RequiresNotNullState(
			[CanBeNull]
			[AssertionCondition(AssertionConditionType.IS_NOT_NULL)]
			[ArgumentDestructibleCondition]
			object value,
			[LocalizationRequired(true)]
			[NotNull]
			string message
			)
		{
			if (value == null)
				throw new InvalidOperationException(message);
		}
	}
}
