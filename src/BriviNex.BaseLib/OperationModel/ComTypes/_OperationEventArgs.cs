/*
 * COM interface for the data carried by operation events. It reports the outcome through
 * Exception, ErrorId and ErrorMessage, with a first-line ErrorMessageBrief. It also holds the
 * diagnostics gathered during the operation, with their count and a text summary, normalized forms
 * of both the diagnostics and the exception, and a Succeeded flag. Unlike its sibling interfaces
 * it has no MembersFrom attribute, so every member is listed here directly. Its IUnknown-based
 * layout follows declaration order, so new members belong at the end.
 */
using JetBrains.Annotations;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Collections.Specialized;
using BriviNex.BaseLib.Testing;

namespace BriviNex.BaseLib.OperationModel.ComTypes
{
	/// ----------------------------------------------------------------------------------------------------
	/// <summary>
	/// Provides data for operation events.
	/// </summary>
	/// ----------------------------------------------------------------------------------------------------

	[System.ComponentModel.Description("Provides data for the operation events.")]
	[System.Runtime.InteropServices.Guid("0D1744A4-D97B-44F8-8C0F-C0526D0F4A89")]
	[System.Runtime.InteropServices.ComVisible(true)]
	[InterfaceKind(ComInterfaceKind.Object)]
	[System.Runtime.InteropServices.InterfaceType(
		System.Runtime.InteropServices.ComInterfaceType.InterfaceIsIUnknown)]
	public interface _OperationEventArgs
	{
		[NotNull]
		[System.ComponentModel.Description("Returns a string that represents the current object.")]
		string ToString();

		[System.ComponentModel.Description("Determines whether the specified object is equal to the current object.")]
		bool Equals([CanBeNull] object obj);

		[System.ComponentModel.Description("Returns a hash code for the current object.")]
		int GetHashCode();

		[CanBeNull]
		[System.ComponentModel.Description("Gets the Type of the current instance.")]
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
			[System.ComponentModel.Description("The display string for the current object.")]
			get;
		}

		/// <summary>
		/// The getter never throws and never returns null, and the items are never null. The setter
		/// throws ArgumentNullException on null, so to clear the diagnostics, assign an empty
		/// collection instead of null.
		/// </summary>
		[ItemNotNull]
		[InvalidValue(null, typeof(System.ArgumentNullException))]
		[NotNull]
		ExceptionCollection Diagnostics
		{
			[System.ComponentModel.Description("Diagnostics information (such as warnings) assembled during the operation.")]
			[ThrowsNothing]
			get;
			[Throws(typeof(System.ArgumentNullException))]
			set;
		}

		/// <summary>
		/// Number of elements in Diagnostics. The getter is annotated as never throwing.
		/// </summary>
		[ThrowsNothing]
		int DiagnosticsCount
		{
			[System.ComponentModel.Description("Count of diagnostic information elements assembled during the operation.")]
			get;
		}

		/// <summary>
		/// Each diagnostic message appears on its own line. The result is annotated as never null,
		/// so callers do not need a null check.
		/// </summary>
		[InvalidValue(null, typeof(System.ArgumentNullException))]
		[NotNull]
		[ThrowsNothing]
		string DiagnosticsSummary
		{
			[System.ComponentModel.Description("Textual summary of diagnostics information, one message per line.")]
			get;
		}

		/// <summary>
		/// May be null and is writable. The getter and setter are annotated as never throwing.
		/// </summary>
		[CanBeNull]
		[ThrowsNothing]
		string ErrorId
		{
			[System.ComponentModel.Description("Gets or sets the error ID of the error.")]
			get;
			set;
		}

		[CanBeNull]
		[ThrowsNothing]
		string ErrorMessage
		{
			[System.ComponentModel.Description("Gets or sets a message that describes the current exception.")]
			get;
			set;
		}

		/// <summary>
		/// First line of the error message. It is annotated as never null, so it can be shown even
		/// when ErrorMessage is null.
		/// </summary>
		[NotNull]
		[ThrowsNothing]
		string ErrorMessageBrief
		{
			[System.ComponentModel.Description("The first line of the error message.")]
			get;
		}

		/// <summary>
		/// A null value means no exception occurred.
		/// </summary>
		[CanBeNull]
		[ThrowsNothing]
		System.Exception Exception
		{
			[System.ComponentModel.Description("Gets the current exception. Contains null reference when no exception.")]
			get;
			set;
		}

		/// <summary>
		/// Normalized copy of Diagnostics. The collection and its items are never null.
		/// </summary>
		[ItemNotNull]
		[NotNull]
		[ThrowsNothing]
		NormalizedExceptionCollection NormalizedDiagnostics
		{
			[System.ComponentModel.Description("A normalized Diagnostics collection.")]
			get;
		}

		/// <summary>
		/// Normalized form of Exception, or null when there was no error.
		/// </summary>
		[CanBeNull]
		[ThrowsNothing]
		NormalizedException NormalizedException
		{
			[System.ComponentModel.Description("A normalized Exception object, or null if there was no error.")]
			get;
		}

		/// <summary>
		/// Annotated as never throwing, so it can be read in any state.
		/// </summary>
		[ThrowsNothing]
		bool Succeeded
		{
			[System.ComponentModel.Description("Gets indication whether the operation has succeeded.")]
			get;
		}

		[System.ComponentModel.Description("Creates a new object that is a copy of the current instance.")]
		[NotNull]
		object Clone();

		/// <summary>
		/// Returns the typed OperationEventArgs, whereas Clone returns object.
		/// </summary>
		[System.ComponentModel.Description("Creates a new object that is a memberwise copy of the current instance.")]
		[NotNull]
		OperationEventArgs MemberwiseClone();

		/// <summary>
		/// Longer text form of the object than ToString.
		/// </summary>
		[System.ComponentModel.Description("Returns a long string representation of the current object.")]
		[NotNull]
		string ToLongString();
	}
}
