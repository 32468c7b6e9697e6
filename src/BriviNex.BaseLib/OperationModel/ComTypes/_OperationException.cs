/*
 * COM interface for exceptions raised while performing operations. It lists the public members of
 * System.Exception one by one: Message, StackTrace, HelpLink, Source, InnerException, TargetSite,
 * GetBaseException, GetObjectData, Data and HResult. It also lists the object members and a
 * display string, so COM clients can inspect the error without access to the managed type. It is
 * IUnknown-based, so declaration order fixes the slots, and members added later must go at the
 * end. It is marked as not CLS-compliant.
 */
using JetBrains.Annotations;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Collections.ComTypes;
using BriviNex.BaseLib.ComTypes;

namespace BriviNex.BaseLib.OperationModel.ComTypes
{
	/// --------------------------------------------------------------------------------
	/// <content>
	/// Signals the errors specific to performing operations.
	/// </content>
	/// <remarks>
	/// When caught on client side, these exceptions represent exceptions occurred at server end. When
	/// there is need to convey a strictly local exception (a client-side one), either use a
	/// different type of exception, or put an instance of <see cref="OperationException"/> in the 
	/// <see cref="System.Exception.InnerException"/> property.
	/// </remarks>
	/// --------------------------------------------------------------------------------

	[System.ComponentModel.Description("Exceptions arising from performing operations.")]
	[System.Runtime.InteropServices.Guid("33B3C6E9-784C-41DA-BDCF-A05A45CA274E")]
	[System.Runtime.InteropServices.ComVisible(true)]
	[InterfaceKind(ComInterfaceKind.Object)]
	[System.Runtime.InteropServices.InterfaceType(
		System.Runtime.InteropServices.ComInterfaceType.InterfaceIsIUnknown)]
	[MembersFrom(typeof(_Exception2))]
	[System.CLSCompliant(false)]
	public interface _OperationException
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
		/// Read-only in this interface and may be null.
		/// </summary>
		[CanBeNull]
		string Message
		{
			[System.ComponentModel.Description("Gets a message that describes the current exception.")]
			get;
		}

		[CanBeNull]
		string StackTrace
		{
			[System.ComponentModel.Description("Gets a string representation of the immediate frames on the call stack.")]
			get;
		}

		/// <summary>
		/// Writable through COM, and null is accepted.
		/// </summary>
		[CanBeNull]
		string HelpLink
		{
			[System.ComponentModel.Description("Gets or sets a link to the help file associated with this exception.")]
			get;
			set;
		}

		/// <summary>
		/// Writable through COM and may be null.
		/// </summary>
		[CanBeNull]
		string Source
		{
			[System.ComponentModel.Description("Gets or sets the name of the application or the object that causes the error.")]
			get;
			set;
		}

		/// <summary>
		/// May be null when no other exception caused this one.
		/// </summary>
		[CanBeNull]
		System.Exception InnerException
		{
			[System.ComponentModel.Description("Gets the Exception instance that caused the current exception.")]
			get;
		}

		/// <summary>
		/// Method that threw the exception. It may be null.
		/// </summary>
		[CanBeNull]
		System.Reflection.MethodBase TargetSite
		{
			[System.ComponentModel.Description("Gets the method that throws the current exception.")]
			get;
		}

		/// <summary>
		/// Root cause of the exception chain. The annotation allows a null result.
		/// </summary>
		[CanBeNull]
		[System.ComponentModel.Description("Returns the Exception that is the root cause of one or more subsequent exceptions.")]
		System.Exception GetBaseException();

		/// <summary>
		/// Throws ArgumentNullException when info is null and SerializationException when
		/// serialization fails. It is marked as not usable from VBScript.
		/// </summary>
		[System.ComponentModel.Description("Sets the SerializationInfo with information about the exception.")]
		[Throws(typeof(System.ArgumentNullException))]
		[Throws(typeof(System.Runtime.Serialization.SerializationException))]
		[VBScriptCompatible(false)]
		void GetObjectData(
			[NotNull] System.Runtime.Serialization.SerializationInfo info,
			System.Runtime.Serialization.StreamingContext context);

		/// <summary>
		/// The dictionary itself is never null, but the values it holds may be null.
		/// </summary>
		[ElementsCanBeNull]
		[NotNull]
		_Dictionary Data
		{
			[System.ComponentModel.Description("Gets a collection of key/value pairs that provide additional user-defined information about the exception.")]
			get;
		}

		/// <summary>
		/// Only a getter is exposed here, so COM callers can read HResult but cannot assign it,
		/// whatever the description says.
		/// </summary>
		int HResult
		{
			[System.ComponentModel.Description("Gets or sets HRESULT, a coded numerical value that is assigned to a specific exception.")]
			get;
		}
	}
}
