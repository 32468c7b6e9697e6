/*
 * COM interface for an operation's outcome. It joins the object members, the two-argument ToString
 * that IFormattable defines, and a one-argument ToString overload. It exposes the same error and
 * diagnostics members as _OperationEventArgs, an associated State that may be null, and
 * ThrowIfFailed. ThrowIfFailed lets a caller turn a stored failure into a thrown exception instead
 * of checking Succeeded and reading Exception. Its IUnknown-based layout follows declaration
 * order, so new members have to be appended at the end.
 */
using System.ComponentModel;
using JetBrains.Annotations;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Collections.Specialized;
using BriviNex.BaseLib.ComTypes;
using BriviNex.BaseLib.Testing;

namespace BriviNex.BaseLib.OperationModel.ComTypes
{
	/// ----------------------------------------------------------------------------------------------------
	/// <summary>
	/// Holds result of an operation.
	/// </summary>
	/// ----------------------------------------------------------------------------------------------------

	[Description("Holds result of an operation.")]
	[System.Runtime.InteropServices.Guid("A15E78B9-8D21-46F5-9194-CC1284911C7B")]
	[System.Runtime.InteropServices.ComVisible(true)]
	[InterfaceKind(ComInterfaceKind.Object)]
	[System.Runtime.InteropServices.InterfaceType(System.Runtime.InteropServices.ComInterfaceType.InterfaceIsIUnknown)]
	[MembersFrom(typeof(_Info))]
	[MembersFrom(typeof(System.IFormattable))]
	public interface _OperationResult
	{
		[NotNull]
		[Description("Returns a string that represents the current object.")]
		string ToString();

		[Description("Determines whether the specified object is equal to the current object.")]
		bool Equals([CanBeNull] object obj);

		[Description("Returns a hash code for the current object.")]
		int GetHashCode();

		[CanBeNull]
		[Description("Gets the Type of the current instance.")]
		[ThrowsNothing]
		System.Type GetType();

		/// <summary>
		/// Default value member (dispatch ID 0), tied to object.ToString, and it may be null.
		/// </summary>
		[CanBeNull]
		[System.Runtime.InteropServices.DispId(0)]
		[ImplementedThrough(typeof(object), "ToString")]
		string DisplayString
		{
			[Description("The display string for the current object.")]
			get;
		}

		/// <summary>
		/// Comes from IFormattable. It is marked as not usable from VBScript. Both arguments may be
		/// null, and the result is never null.
		/// </summary>
		[Description("Formats the value of the current instance using the specified format.")]
		[NotNull]
		[VBScriptCompatible(false)]
		string ToString([CanBeNull] string format, [CanBeNull] System.IFormatProvider formatProvider);

		/// <summary>
		/// Takes only a format string and needs no IFormatProvider. The result is never null.
		/// </summary>
		[Description("Converts the value of the current object to its equivalent string representation using the specified format.")]
		[NotNull]
		string ToString([CanBeNull] string format);

		[Description("Creates a new object that is a copy of the current instance.")]
		[NotNull]
		object Clone();

		/// <summary>
		/// Items are never null. Assigning null throws ArgumentNullException, so to empty the
		/// diagnostics, assign an empty collection.
		/// </summary>
		[ItemNotNull]
		[InvalidValue(null, typeof(System.ArgumentNullException))]
		[NotNull]
		ExceptionCollection Diagnostics
		{
			[Description("Diagnostics information (such as warnings) assembled during the operation.")]
			[ThrowsNothing]
			get;
			[Throws(typeof(System.ArgumentNullException))]
			set;
		}

		[ThrowsNothing]
		int DiagnosticsCount
		{
			[Description("Count of diagnostic information elements assembled during the operation.")]
			get;
		}

		/// <summary>
		/// One diagnostic message per line. It is annotated as never null and never throwing.
		/// </summary>
		[InvalidValue(null, typeof(System.ArgumentNullException))]
		[NotNull]
		[ThrowsNothing]
		string DiagnosticsSummary
		{
			[Description("Textual summary of diagnostics information, one message per line.")]
			get;
		}

		[CanBeNull]
		[ThrowsNothing]
		string ErrorId
		{
			[Description("Gets or sets the error ID of the error.")]
			get;
			set;
		}

		[CanBeNull]
		[ThrowsNothing]
		string ErrorMessage
		{
			[Description("Gets or sets a message that describes the current exception.")]
			get;
			set;
		}

		/// <summary>
		/// First line of ErrorMessage. It is annotated as never null, so it can be read even when
		/// ErrorMessage is null.
		/// </summary>
		[NotNull]
		[ThrowsNothing]
		string ErrorMessageBrief
		{
			[Description("The first line of the error message.")]
			get;
		}

		/// <summary>
		/// Writable and may be null. Whether it is null is what ThrowIfFailed tests.
		/// </summary>
		[CanBeNull]
		[ThrowsNothing]
		System.Exception Exception
		{
			[Description("Gets or sets the information about the reason of the failure of the operation.")]
			get;
			set;
		}

		[ItemNotNull]
		[NotNull]
		[ThrowsNothing]
		NormalizedExceptionCollection NormalizedDiagnostics
		{
			[Description("A normalized Diagnostics collection.")]
			get;
		}

		/// <summary>
		/// Normalized form of Exception, or null when there was no error.
		/// </summary>
		[CanBeNull]
		[ThrowsNothing]
		NormalizedException NormalizedException
		{
			[Description("A normalized Exception object, or null if there was no error.")]
			get;
		}

		/// <summary>
		/// May be null. SetState assigns the same associated object.
		/// </summary>
		[CanBeNull]
		[ThrowsNothing]
		object State
		{
			[Description("Gets or sets the arbitrary object associated with the operation.")]
			get;
			set;
		}

		[ThrowsNothing]
		bool Succeeded
		{
			[Description("Gets indication whether the operation has succeeded.")]
			get;
		}

		/// <summary>
		/// Returns the typed OperationResult, whereas Clone returns object.
		/// </summary>
		[Description("Creates a new object that is a memberwise copy of the current instance.")]
		[NotNull]
		OperationResult MemberwiseClone();

		[Description("Sets an arbitrary object associated with the operation.")]
		void SetState([CanBeNull] object state);

		/// <summary>
		/// Throws when Exception is set and returns normally when it is null. For example, after
		/// Exception is assigned an error, the call throws; after it is reset to null, the call
		/// does nothing.
		/// </summary>
		[Description("Throws Exception if it is not a null reference.")]
		[Throws(typeof(System.Exception))]
		void ThrowIfFailed();
	}
}
