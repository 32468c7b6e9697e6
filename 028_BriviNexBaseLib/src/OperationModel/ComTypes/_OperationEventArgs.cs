using System;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Diagnostics.Contracts;
using System.Runtime.InteropServices;
using JetBrains.Annotations;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Collections.Specialized;
using BriviNex.BaseLib.Testing;

namespace BriviNex.BaseLib.OperationModel.ComTypes
{
	/// <summary>
	/// Provides data for the operation events.
	/// </summary>
	[ComVisible(true)]
	[ContractClass(typeof(_OperationEventArgsContract))]
	[Description("Provides data for the operation events.")]
	[Guid("0D1744A4-D97B-44F8-8C0F-C0526D0F4A89")]
	[InterfaceKind(ComInterfaceKind.Object)]
	[SuppressMessage("Microsoft.Naming", "CA1707:IdentifiersShouldNotContainUnderscores")]
	[SuppressMessage("Microsoft.Naming", "CA1711:IdentifiersShouldNotHaveIncorrectSuffix")]
	[SuppressMessage("Microsoft.Naming", "CA1715:IdentifiersShouldHaveCorrectPrefix", MessageId = "I")]
	public interface _OperationEventArgs
	{
		/// <summary>
		/// Gets the <see cref="T:System.Type"/> of the current instance.
		/// </summary>
		[CanBeNull]
		[Description("Gets the Type of the current instance.")]
		[SuppressMessage("Microsoft.Design", "CA1024:UsePropertiesWhereAppropriate")]
		[SuppressMessage("Microsoft.Naming", "CA1716:IdentifiersShouldNotMatchKeywords", MessageId = "GetType")]
		Type GetType();

		/// <summary>
		/// The display string for the current object.
		/// </summary>
		[DispId(0)]
		[CanBeNull]
		string DisplayString
		{
			// DispId(0) makes DisplayString the value a COM client sees when it uses the event
			// args object without naming a member.
			[Description("The display string for the current object.")]
			get;
		}

		/// <summary>
		/// Diagnostics information (such as warnings) assembled during the operation.
		/// </summary>
		[InvalidValue((string)null, typeof(ArgumentNullException))]
		[NotNull]
		[SuppressMessage("Microsoft.Design", "CA1002:DoNotExposeGenericLists")]
		[SuppressMessage("Microsoft.Usage", "CA2227:CollectionPropertiesShouldBeReadOnly")]
		ExceptionCollection/*!*/ Diagnostics
		{
			// The getter is marked NotNull, so readers can enumerate the collection without a null
			// check.
			[Description("Diagnostics information (such as warnings) assembled during the operation.")]
			get;
			// InvalidValue records that assigning null is expected to raise ArgumentNullException.
			// That keeps the getter's non-null promise in force.
			set;
		}

		/// <summary>
		/// Count of diagnostic information elements assembled during the operation.
		/// </summary>
		int DiagnosticsCount
		{
			// This count should match the number of entries in Diagnostics. It is exposed
			// separately so script clients can read a plain integer instead of walking the
			// collection.
			[Description("Count of diagnostic information elements assembled during the operation.")]
			get;
		}

		/// <summary>
		/// Textual summary of diagnostics information, one message per line.
		/// </summary>
		[InvalidValue((string)null, typeof(ArgumentNullException))]
		[NotNull]
		string/*!*/ DiagnosticsSummary
		{
			// DiagnosticsSummary is never null. When there are no diagnostics, callers should
			// expect an empty summary rather than a null reference.
			[Description("Textual summary of diagnostics information, one message per line.")]
			get;
		}

		/// <summary>
		/// Gets the numerical error code of the error.
		/// </summary>
		int ErrorCode
		{
			// ErrorCode can be set on its own, apart from Exception. Anyone changing either should
			// keep the two consistent for clients that read only the code.
			[Description("Gets the numerical error code of the error.")]
			get;
			set;
		}

		/// <summary>
		/// Gets or sets a message that describes the current exception.
		/// </summary>
		/// <remarks>
		/// If the localizable resource is available, it will be returned when a language-dependent
		/// compatible runtime exists (.NET 4 and higher); otherwise, only English version will be
		/// available.
		/// </remarks>
		[CanBeNull]
		string ErrorMessage
		{
			// ErrorMessage may be null. The text can be localized only when the runtime offers
			// language-dependent resources; otherwise it is in English.
			[Description("Gets or sets a message that describes the current exception.")]
			get;
			// Because this setter exists, the message can differ from Exception.Message. Clients
			// should not assume the two are the same.
			set;
		}

		/// <summary>
		/// The first line of the error message.
		/// </summary>
		[NotNull]
		string/*!*/ ErrorMessageBrief
		{
			// ErrorMessageBrief is marked NotNull even though ErrorMessage can be null. An
			// implementation must still return a string when there is no message.
			[Description("The first line of the error message.")]
			get;
		}

		/// <summary>
		/// Gets the current exception. Contains null reference when no exception.
		/// </summary>
		[CanBeNull]
		Exception Exception
		{
			// A null Exception means there was no error. Succeeded is expected to follow from this
			// value.
			[Description("Gets the current exception. Contains null reference when no exception.")]
			get;
			// Setting Exception is how an event marks the operation as failed. Setting it back to
			// null clears that failure.
			set;
		}

		/// <summary>
		/// Gets indication whether the operation has succeeded.
		/// </summary>
		bool Succeeded
		{
			// Succeeded has no setter, so an operation can be marked failed only through Exception
			// or the error fields.
			[Description("Gets indication whether the operation has succeeded.")]
			get;
		}

		/// <summary>
		/// Creates a new object that is a copy of the current instance.
		/// </summary>
		/// <returns>
		/// A new object that is a copy of the current instance.
		/// </returns>
		/// <remarks>
		/// <para>
		/// This allows the user to create a new instance into variable of type <see cref="_OperationEventArgs" />,
		/// without having to know the specific type of the instance.
		/// The New Type will be the same as this object and its value will be a copy of this instance.
		/// The copy is a shallow copy. The value type will be copied but the reference type will be shared.
		/// </para>
		/// <para>
		/// The current design does not always create a proper copy.
		/// </para>
		/// </remarks>
		[Description("Creates a new object that is a copy of the current instance.")]
		[NotNull]
		object Clone();
	}
}
