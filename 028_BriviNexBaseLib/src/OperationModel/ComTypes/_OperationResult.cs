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
	/// Holds result of an operation.
	/// </summary>
	[ComVisible(true)]
	[ContractClass(typeof(_OperationResultContract))]
	[Description("Holds result of an operation.")]
	[Guid("A15E78B9-8D21-46F5-9194-CC1284911C7B")]
	[InterfaceKind(ComInterfaceKind.Object)]
	[MembersFrom(typeof(BaseLib.ComTypes._Info))]
	[SuppressMessage("Microsoft.Naming", "CA1707:IdentifiersShouldNotContainUnderscores")]
	[SuppressMessage("Microsoft.Naming", "CA1711:IdentifiersShouldNotHaveIncorrectSuffix")]
	[SuppressMessage("Microsoft.Naming", "CA1715:IdentifiersShouldHaveCorrectPrefix", MessageId = "I")]
	public interface _OperationResult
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
			// DispId(0) makes this the default member for late-bound clients. Result interfaces
			// built with MembersFrom on this one repeat the accessor, so keep them in step.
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
		/// This allows the user to create a new instance into variable of type <see cref="_OperationResult" />,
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
			// The getter never returns null, so callers can add warnings to the collection without
			// checking for null first.
			[Description("Diagnostics information (such as warnings) assembled during the operation.")]
			get;
			// InvalidValue declares that assigning null raises ArgumentNullException. An empty
			// collection is the way to clear the diagnostics.
			set;
		}

		/// <summary>
		/// Count of diagnostic information elements assembled during the operation.
		/// </summary>
		int DiagnosticsCount
		{
			// The count mirrors Diagnostics.Count and is exposed for scripting clients that cannot
			// easily enumerate a collection.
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
			// The summary has one message per line. It is never null, even when the diagnostics
			// collection is empty.
			[Description("Textual summary of diagnostics information, one message per line.")]
			get;
		}

		/// <summary>
		/// Gets or sets the numerical error code of the error.
		/// </summary>
		int ErrorCode
		{
			// ErrorCode can be written independently of Exception. A caller that sets one should
			// keep the other consistent with it.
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
			// The message can be localized only when a compatible runtime provides
			// language-dependent resources. A null value is allowed.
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
			// ErrorMessageBrief is the first line of ErrorMessage. It is marked NotNull, so it
			// must still return a string when ErrorMessage is null.
			[Description("The first line of the error message.")]
			get;
		}

		/// <summary>
		/// Gets or sets the information about the reason of the failure of the operation.
		/// </summary>
		[CanBeNull]
		Exception Exception
		{
			// Exception being null or not is what decides Succeeded. ThrowIfFailed throws the
			// exception stored here when it is not null.
			[Description("Gets or sets the information about the reason of the failure of the operation.")]
			get;
			// Assigning an exception turns the result into a failure, and assigning null clears
			// it.
			set;
		}

		/// <summary>
		/// Gets or sets the arbitrary object associated with the operation.
		/// </summary>
		[CanBeNull]
		object State
		{
			// State is caller-owned. Clone is documented as a shallow copy, so a copied result
			// shares this referenced object.
			[Description("Gets or sets the arbitrary object associated with the operation.")]
			get;
			// Script clients set State through SetState instead. Both routes must update the same
			// value.
			set;
		}

		/// <summary>
		/// Gets indication whether the operation has succeeded.
		/// </summary>
		bool Succeeded
		{
			// Succeeded is read-only. Change the outcome through Exception.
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
	}
}
