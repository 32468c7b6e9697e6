using System;
using JetBrains.Annotations;
using BriviNex.BaseLib;
using BriviNex.BaseLib.Contracts;

namespace BriviNex.EasyOpc.UA
{
	/// <summary>
	/// Provides access to information describing why an OPC-UA API function has failed.
	/// </summary>
	[Serializable]
	public sealed class UAException : OperationException
	{
		/// <summary>
		/// Creates an instance of <c>UAException</c> from a numeric value (such as an error code),
		/// inner exception, and a description of the context where the exception happened.
		/// </summary>
		/// <param name="errorCode">
		/// The numeric value that represents the error.
		/// </param>
		/// <param name="innerException">
		/// An exception that is the cause of the current exception, or <c>null</c> reference
		/// (<c>Nothing</c> in Visual Basic) if no inner error is specified.
		/// </param>
		/// <returns>
		/// Reference to the created instance of the exception class.
		/// </returns>
		[System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
		[NotNull]
		public static UAException Create(
			int errorCode,
			[NotNull] Exception innerException)
		{
			// Error codes must be negative; zero or a positive value fails with
			// ArgumentOutOfRangeException.
			System.Diagnostics.Contracts.Contract.Requires<ArgumentOutOfRangeException>(errorCode < 0, "errorCode");
			ContractUtils.RequiresNotNull(innerException, "innerException");
			// Nesting one UAException inside another is disallowed, so the inner cause is always a
			// different exception type.
			System.Diagnostics.Contracts.Contract.Requires(!(innerException is UAException));

			ContractUtils.RequiresNotNull(innerException, "innerException");
			ContractUtils.EnsuresNotNullResult<UAException>();
			return default;
		}

		/// <summary>
		/// Constructs the instance.
		/// </summary>
		/// <param name="message">
		/// Human-readable message describing the error.
		/// </param>
		/// <remarks>
		/// See the base class for the description of other properties and the general use of the parameters.
		/// </remarks>
		[System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1032:ImplementStandardExceptionConstructors")]
		[System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
		public UAException([LocalizationRequired(true), NotNull] string message)
			: base(message)
		{
			ContractUtils.RequiresNotNull(message, "message");
		}

		/// <summary>
		/// Constructs the instance.
		/// </summary>
		/// <param name="message">
		/// Human-readable message describing the error.
		/// </param>
		/// <param name="innerException">
		/// Inner exception object.
		/// </param>
		/// <remarks>
		/// See the base class for the description of other properties and the general use of the parameters.
		/// </remarks>
		[System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1032:ImplementStandardExceptionConstructors")]
		[System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
		public UAException([LocalizationRequired(true), NotNull] string message, [CanBeNull] Exception innerException)
			: base(message, innerException)
		{
			ContractUtils.RequiresNotNull(message, "message");
			// The inner exception may be null here, but when present it must not itself be a
			// UAException.
			System.Diagnostics.Contracts.Contract.Requires(!(innerException is UAException));
		}

		/// <summary>
		/// Constructs the instance.
		/// </summary>
		/// <param name="message">
		/// Human-readable message describing the error.
		/// </param>
		/// <param name="errorCode">
		/// The numeric value that represents the error.
		/// </param>
		/// <param name="innerException">
		/// An exception that is the cause of the current exception, or <c>null</c> reference (<c>Nothing</c> in Visual
		/// Basic) if no inner error is specified.
		/// </param>
		/// <remarks>
		/// See the base class for the description of other properties and the general use of the parameters.
		/// </remarks>
		public UAException(
			[LocalizationRequired(true), NotNull] string message,
			int errorCode,
			[CanBeNull] Exception innerException)
			: base(message, errorCode, innerException)
		{
			ContractUtils.RequiresNotNull(message, "message");
			// The same negative-only error code rule as in Create applies to this constructor.
			System.Diagnostics.Contracts.Contract.Requires<ArgumentOutOfRangeException>(errorCode < 0, "errorCode");
		}

		/// <summary>
		/// Default constructor.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1032:ImplementStandardExceptionConstructors")]
		private UAException()
		{
		}

		/// <summary>
		/// Constructor that is used for deserialization.
		/// </summary>
		/// <param name="info">
		/// The data necessary to deserialize the object.
		/// </param>
		/// <param name="context">
		/// The source and destination of the exception.
		/// </param>
		[System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1032:ImplementStandardExceptionConstructors")]
		private UAException([NotNull] System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
			: base(info, context)
		{
			// Used by the runtime when the exception is deserialized; info must be supplied, since
			// the base class reads the stored state from it.
			ContractUtils.RequiresNotNull(info, "info");
		}
	}
}
