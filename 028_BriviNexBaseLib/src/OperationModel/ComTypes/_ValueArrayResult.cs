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
	/// Holds result of an operation in form of an array of generic Object values.
	/// </summary>
	[ComVisible(true)]
	[ContractClass(typeof(_ValueArrayResultContract))]
	[Description("Holds result of an operation in form of an array of generic Object values.")]
	[Guid("5F388852-88D6-4C4E-AA5F-D7C692D4FE09")]
	[InterfaceKind(ComInterfaceKind.Object)]
	[MembersFrom(typeof(_OperationResult))]
	[SuppressMessage("Microsoft.Naming", "CA1707:IdentifiersShouldNotContainUnderscores")]
	[SuppressMessage("Microsoft.Naming", "CA1711:IdentifiersShouldNotHaveIncorrectSuffix")]
	[SuppressMessage("Microsoft.Naming", "CA1715:IdentifiersShouldHaveCorrectPrefix", MessageId = "I")]
	public interface _ValueArrayResult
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
		/// This allows the user to create a new instance into variable of type <see cref="_ValueArrayResult" />,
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
			// The getter never returns null, so readers can use the collection without a null
			// check.
			[Description("Diagnostics information (such as warnings) assembled during the operation.")]
			get;
			// Assigning null is declared to raise ArgumentNullException. Clear the diagnostics by
			// emptying the collection instead.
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
			// The summary has one message per line and is never null, even when there are no
			// diagnostics.
			[Description("Textual summary of diagnostics information, one message per line.")]
			get;
		}

		/// <summary>
		/// Gets or sets the numerical error code of the error.
		/// </summary>
		int ErrorCode
		{
			// ErrorCode is writable apart from Exception. Anyone setting one should keep the other
			// consistent.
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
			// This is the first line of ErrorMessage. It must be a string even when ErrorMessage
			// is null.
			[Description("The first line of the error message.")]
			get;
		}

		/// <summary>
		/// Gets or sets the information about the reason of the failure of the operation.
		/// </summary>
		[CanBeNull]
		Exception Exception
		{
			// A non-null Exception marks failure. ThrowIfFailed throws this exception when it is
			// set.
			[Description("Gets or sets the information about the reason of the failure of the operation.")]
			get;
			// Assigning an exception fails the result, and assigning null clears the failure.
			set;
		}

		/// <summary>
		/// Gets or sets the arbitrary object associated with the operation.
		/// </summary>
		[CanBeNull]
		object State
		{
			// State is caller-owned. It is shared with clones, because the copy is documented as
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
		/// Gets a generic array of Object values that is a successful result of the operation.
		/// </summary>
		[CanBeNull]
		[SuppressMessage("Microsoft.Performance", "CA1819:PropertiesShouldNotReturnArrays")]
		object[] ValueArray
		{
			// ValueArray may be null, and an element in it may also be null. Clone is documented
			// as shallow, so a clone shares the same array.
			[Description("Gets a generic array of Object values that is a successful result of the operation.")]
			get;
			// VB6Compatible(false) marks this setter as unusable from VB6. Those clients assign
			// the array through SetValueArray, which takes it by reference.
			[VB6Compatible(false)]
			set;
		}

		/// <summary>
		/// Sets a generic array of Object values that is a successful result of the operation.
		/// </summary>
		/// <remarks>
		/// <para>
		/// This method provides an alternative way of assigning the <see cref="ValueArray" /> property.
		/// However, its use is necessary in scripting languages that do not support properties but support methods.
		/// In particular, in MS VBScript, properties cannot be assigned a specific value by-reference; however,
		/// methods can.
		/// </para>
		/// </remarks>
		/// <param name="valueArray">
		/// A generic array of <see cref="T:System.Object"/> values that is a successful result of the operation.
		/// </param>
		/// <seealso cref="ValueArray"/>
		[Description("Sets a generic array of Object values that is a successful result of the operation.")]
		[SuppressMessage("Microsoft.Design", "CA1045:DoNotPassTypesByReference", MessageId = "0#")]
		void SetValueArray([CanBeNull] ref object[] valueArray);
	}
}
