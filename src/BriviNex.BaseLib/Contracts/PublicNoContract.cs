using System;
using System.Diagnostics.CodeAnalysis;
using JetBrains.Annotations;
using StateValidator = System.Diagnostics.Contracts.ValidatedNotNullAttribute;

namespace BriviNex.BaseLib.Contracts
{
	/// <summary>
	/// A class providing methods that can be used for basic contracts, with a simple implementation.
	/// </summary>
	public static class PublicNoContract
	{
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
		[AssertionMethod]
		[SuppressMessage("BriviNex.Contracts", "CX5100:ArgumentNotNullRequires", Justification = "This cannot be used to check for nullness.")]
		public static void Requires<TException>([AssertionCondition(AssertionConditionType.IS_TRUE)]bool condition, [NotNull] string userMessage)
			where TException : Exception
		{
			// ReSharper disable once PossibleNullReferenceException
			if (!condition) throw (Exception) Activator.CreateInstance(typeof(TException), userMessage);
		}

		/// <summary>
		/// Checks an argument to ensure it isn't null, if such check is made by default on given platform.
		/// </summary>
		/// <param name="value">
		/// The argument value to test.
		/// </param>
		[Obsolete("Always specify paramName with RequiresNotNull.")]
		[SuppressMessage("Microsoft.Usage", "CA2208:InstantiateArgumentExceptionsCorrectly", Justification = "Caller is known to be correct.")]
		[AssertionMethod]
		public static void RequiresNotNull([AssertionCondition(AssertionConditionType.IS_NOT_NULL)][StateValidator] [CanBeNull] object value)
		{
			// Unlike the NoContract version, this check is not marked Conditional, so it runs in
			// every build. The exception carries no parameter name, which is why this overload is
			// marked obsolete.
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
		[AssertionMethod]
		[SuppressMessage("Microsoft.Naming", "CA1704:IdentifiersShouldBeSpelledCorrectly", MessageId = "paramName")]
		public static void RequiresNotNull(
			[AssertionCondition(AssertionConditionType.IS_NOT_NULL)][StateValidator] [CanBeNull] object value,
			[InvokerParameterName] [NotNull] string paramName)
		{
			// A null value raises ArgumentNullException with paramName, so the caller can see
			// which argument was missing. Any non-null value passes, including an empty string.
			// InvokerParameterName lets tooling check that paramName matches a real parameter.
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
		[SuppressMessage("Microsoft.Naming", "CA1704:IdentifiersShouldBeSpelledCorrectly")]
		public static void RequiresNotNullState([AssertionCondition(AssertionConditionType.IS_NOT_NULL)][StateValidator] [CanBeNull] object value, [NotNull] [LocalizationRequired(true)] string message)
		{
			// This raises InvalidOperationException, not an argument exception, because the null
			// value belongs to the object's own state rather than to the caller's input. The
			// message is shown to users, which is why it is marked as needing localization.
			if (value == null)
				throw new InvalidOperationException(message);
		}

	}

}
