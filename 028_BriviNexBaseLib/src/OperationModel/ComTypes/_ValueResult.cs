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
	/// Holds result of an operation in form of a generic Object value.
	/// </summary>
	[ComVisible(true)]
	[ContractClass(typeof(_ValueResultContract))]
	[Description("Holds result of an operation in form of a generic Object value.")]
	[Guid("AD960B5D-7726-4CD5-9099-D66E300F9BC0")]
	[InterfaceKind(ComInterfaceKind.Object)]
	[MembersFrom(typeof(_OperationResult))]
	[SuppressMessage("Microsoft.Naming", "CA1707:IdentifiersShouldNotContainUnderscores")]
	[SuppressMessage("Microsoft.Naming", "CA1711:IdentifiersShouldNotHaveIncorrectSuffix")]
	[SuppressMessage("Microsoft.Naming", "CA1715:IdentifiersShouldHaveCorrectPrefix", MessageId = "I")]
	public interface _ValueResult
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
			// DispId(0) makes DisplayString the default member that late-bound clients see.
			[Description("The display string for the current object.")]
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
		/// This allows the user to create a new instance into variable of type <see cref="_ValueResult" />,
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

		/// <summary>
		/// Diagnostics information (such as warnings) assembled during the operation.
		/// </summary>
		[InvalidValue((string)null, typeof(ArgumentNullException))]
		[NotNull]
		[SuppressMessage("Microsoft.Usage", "CA2227:CollectionPropertiesShouldBeReadOnly")]
		ExceptionCollection/*!*/ Diagnostics
		{
			// The getter never returns null, so callers can add entries to the collection without
			// a null check.
			[Description("Diagnostics information (such as warnings) assembled during the operation.")]
			get;
			// Assigning null is declared to raise ArgumentNullException. An empty collection means
			// there are no diagnostics.
			set;
		}

		/// <summary>
		/// Count of diagnostic information elements assembled during the operation.
		/// </summary>
		int DiagnosticsCount
		{
			// The count mirrors the Diagnostics collection and is exposed for script clients.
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
			// The summary has one message per line and is never null.
			[Description("Textual summary of diagnostics information, one message per line.")]
			get;
		}

		/// <summary>
		/// Gets or sets the numerical error code of the error.
		/// </summary>
		int ErrorCode
		{
			// ErrorCode is writable independently of Exception, so keep the two consistent.
			[Description("Gets or sets the numerical error code of the error.")]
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
			// The message may be localized only when the runtime supports language-dependent
			// resources. A null value is allowed.
			[Description("Gets or sets a message that describes the current exception.")]
			get;
			// Once assigned, this message can differ from Exception.Message.
			set;
		}

		/// <summary>
		/// The first line of the error message.
		/// </summary>
		[NotNull]
		string/*!*/ ErrorMessageBrief
		{
			// This is the first line of ErrorMessage. It must be returned as a string even when
			// ErrorMessage is null.
			[Description("The first line of the error message.")]
			get;
		}

		/// <summary>
		/// Gets or sets the information about the reason of the failure of the operation.
		/// </summary>
		[CanBeNull]
		Exception Exception
		{
			// A non-null Exception marks the result as failed, and ThrowIfFailed throws it.
			[Description("Gets or sets the information about the reason of the failure of the operation.")]
			get;
			// Assigning null clears the failure.
			set;
		}

		/// <summary>
		/// Gets or sets the arbitrary object associated with the operation.
		/// </summary>
		[CanBeNull]
		object State
		{
			// State is caller-owned and is shared with clones, because the copy is documented as
			// shallow.
			[Description("Gets or sets the arbitrary object associated with the operation.")]
			get;
			// Script clients use SetState instead of this setter. Both must write the same value.
			set;
		}

		/// <summary>
		/// Gets indication whether the operation has succeeded.
		/// </summary>
		bool Succeeded
		{
			// Succeeded is read-only. Its outcome follows from Exception.
			[Description("Gets indication whether the operation has succeeded.")]
			get;
		}

		/// <summary>
		/// Sets an arbitrary object associated with the operation.
		/// </summary>
		/// <remarks>
		/// This method can be used when late binding from unmanaged code (mainly COM-based languages as VBScript
		/// and JScript), because these languages do not allow to directly address properties with parameterized
		/// setters.
		/// </remarks>
		/// <param name="state">
		/// An arbitrary object associated with the operation.
		/// </param>
		[Description("Sets an arbitrary object associated with the operation.")]
		void SetState([CanBeNull] object state);

		/// <summary>
		/// Throws Exception if it is not a null reference.
		/// </summary>
		[Description("Throws Exception if it is not a null reference.")]
		void ThrowIfFailed();

		/// <summary>
		/// Gets a generic Object value that is a successful result of the operation.
		/// </summary>
		[CanBeNull]
		object Value
		{
			// Value is the successful result and may be null. Read it only after checking
			// Succeeded or calling ThrowIfFailed.
			[Description("Gets a generic Object value that is a successful result of the operation.")]
			get;
			// VBScript assigns the value through SetValue, since it cannot assign this property by
			// reference. Both must store the value the same way.
			set;
		}

		/// <summary>
		/// Returns the type of the Value, or null if there is no value.
		/// </summary>
		[CanBeNull]
		Type ValueType
		{
			// ValueType is derived from Value and is null when there is no value.
			[Description("Returns the type of the Value, or null if there is no value.")]
			get;
		}

		/// <summary>
		/// Sets a generic Object value that is a successful result of the operation.
		/// </summary>
		/// <remarks>
		/// <para>
		/// This method provides an alternative way of assigning the <see cref="Value" /> property.
		/// However, its use is necessary in scripting languages that do not support properties but support methods.
		/// In particular, in MS VBScript, properties cannot be assigned a specific value by-reference; however,
		/// methods can.
		/// </para>
		/// </remarks>
		/// <param name="value">
		/// An <see cref="T:System.Object"/> that is a successful result of the operation.
		/// </param>
		/// <seealso cref="Value"/>
		[Description("Sets a generic Object value that is a successful result of the operation.")]
		void SetValue([CanBeNull] object value);
	}
}
