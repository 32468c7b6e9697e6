using System;
using System.ComponentModel;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Runtime.Serialization;

using JetBrains.Annotations;

using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Collections.ComTypes;
using BriviNex.BaseLib.Xml;

namespace BriviNex.BaseLib.Runtime.InteropServices.ComTypes
{
	#region Interface _ComSecurityParameters

	/// <summary>
	///   The COM interface of the <see cref="ComSecurityParameters" /> class.
	/// </summary>
	[InterfaceKind(ComInterfaceKind.Object)]
	[ComVisible(true)]
	[Guid("C2FAB0E6-A41E-4EA5-B693-513991E679F2")]
	[InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
	[Description("Contains parameters that influence security in COM.")]
	[MembersFrom(typeof(BriviNex.BaseLib.ComTypes._Parameters))]
	[CLSCompliant(false)]
	public interface _ComSecurityParameters
	{
		#region Standard members of objects exported to COM

		/// <summary>
		/// Because the interface is IUnknown-based, the declaration order fixes each member's
		/// vtable slot. Adding, removing or reordering members changes the layout that compiled COM
		/// clients call through, so new members belong at the end.
		/// </summary>
		[NotNull]
		[Description("Returns a string that represents the current object.")]
		string ToString();

		/// <summary>
		/// Object members are declared again because a COM interface does not expose System.Object
		/// members on its own. The implementing class fills these slots with its public Object
		/// methods or their overrides.
		/// </summary>
		[Description("Determines whether the specified object is equal to the current object.")]
		bool Equals([CanBeNull] Object obj);

		[Description("Returns a hash code for the current object.")]
		int GetHashCode();

		[ThrowsNothing]
		[Description("Gets the Type of the current instance.")]
		[CanBeNull]
		Type GetType();

		/// <summary>
		/// Dispatch id 0 makes this the default-value member for Automation clients, so no other
		/// member of this interface may take that id.
		/// </summary>
		[ImplementedThrough(typeof(Object), "ToString")]
		[CanBeNull]
		[DispId(0)]
		string DisplayString
		{
			[Description("The display string for the current object.")]
			get;
		}

		[Description("Creates a new object that is a copy of the current instance.")]
		[NotNull]
		object Clone();

		#endregion

		/// <summary>
		///   A symbolic name of the current parameter combination if it has a standard name. Empty otherwise.
		/// </summary>
		/// <remarks>
		///   Valid only for <see cref="ComSecurityParameters" />.
		/// </remarks>
		[NotNull]
		string StandardName
		{
			// The getter is declared not to throw. It returns an empty string, not null, when the
			// current combination has no standard name.
			[Description("A symbolic name of the current parameter combination if it has a standard name. Empty otherwise.")]
			[ThrowsNothing]
			get;
			// The setter accepts null and is declared to throw ArgumentException, so assigning an
			// arbitrary string can fail.
			[Throws(typeof(ArgumentException))]
			[CanBeNull]
			set;
		}

		/// <summary>
		///   Use security descriptor determined from the thread token for access permissions.
		/// </summary>
		bool AccessFromThreadToken
		{
			[Description("Use security descriptor determined from the thread token for access permissions.")]
			get;
			set;
		}

		/// <summary>
		///   Allow the server to impersonate the client.
		/// </summary>
		bool AllowImpersonateClient
		{
			[Description("Allow the server to impersonate the client.")]
			get;
			set;
		}

		/// <summary>
		///   Verifies that none of the data transferred between client and server has been modified.
		/// </summary>
		bool EnsureDataIntegrity
		{
			[Description("Verifies that none of the data transferred between client and server has been modified.")]
			get;
			set;
		}

		/// <summary>
		///   Sets the authentication level for COM object access to <see cref="ComSecurityAuthenticationLevel.None" />.
		/// </summary>
		bool TurnOffCallSecurity
		{
			[Description("Sets the authentication level for COM object access to None.")]
			get;
			set;
		}

		/// <summary>
		///   Indicates that custom security settings should be used for COM object access.
		/// </summary>
		bool UseCustomSecurity
		{
			[Description("Indicates that custom security settings should be used for COM object access.")]
			get;
			set;
		}
	}

	#endregion // Interface _ComSecurityParameters

	#region Interface _ExtendedCOMException

	/// <summary>
	///   The COM interface of the <see cref="ExtendedCOMException" /> class.
	/// </summary>
	[InterfaceKind(ComInterfaceKind.Object)]
	[ComVisible(true)]
	[Guid("A8DB7EC9-9C40-4955-9ABF-7740A4FB23E4")]
	[InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
	[Description("A COM exception with extended error information.")]
	[CLSCompliant(false)]
	public interface _ExtendedCOMException
	{
		#region Standard members of objects exported to COM

		/// <summary>
		/// The slot-order rule of _ComSecurityParameters applies here too: the Object members come
		/// first, then the exception members, and this order is part of the binary contract.
		/// </summary>
		[NotNull]
		[Description("Returns a string that represents the current object.")]
		string ToString();

		[Description("Determines whether the specified object is equal to the current object.")]
		bool Equals([CanBeNull] Object obj);

		[Description("Returns a hash code for the current object.")]
		int GetHashCode();

		[ThrowsNothing]
		[Description("Gets the Type of the current instance.")]
		[CanBeNull]
		Type GetType();

		[ImplementedThrough(typeof(Object), "ToString")]
		[CanBeNull]
		[DispId(0)]
		string DisplayString
		{
			[Description("The display string for the current object.")]
			get;
		}

		#endregion

		/// <summary>
		///   The message. Equal to <see cref="Exception.Message" /> unless <see cref="ComMessageManager" /> decided
		///   otherwise.
		/// </summary>
		[CanBeNull]
		string Message
		{
			[Description("Gets a message that describes the current exception.")]
			get;
		}

		/// <summary>
		///   The stack trace. Pass-through to <see cref="Exception.StackTrace" />.
		/// </summary>
		[CanBeNull]
		string StackTrace
		{
			[Description("Gets a string representation of the immediate frames on the call stack.")]
			get;
		}

		/// <summary>
		///   Link to help file.
		/// </summary>
		[CanBeNull]
		string HelpLink
		{
			[Description("Gets or sets a link to the help file associated with this exception.")]
			get;
			set;
		}

		/// <summary>
		///   Internal source.
		/// </summary>
		[CanBeNull]
		string Source
		{
			[Description("Gets or sets the name of the application or the object that causes the error.")]
			get;
			set;
		}

		/// <summary>
		///   The preceding exception.
		/// </summary>
		[CanBeNull]
		Exception InnerException
		{
			[Description("Gets the Exception instance that caused the current exception.")]
			get;
		}

		/// <summary>
		///   The method that invoked the exception. Not completely implemented. Not for use.
		/// </summary>
		[CanBeNull]
		MethodBase TargetSite
		{
			[Description("Gets the method that throws the current exception.")]
			get;
		}

		/// <summary>
		///   Get the underlying exception at the root of preceding exceptions.
		/// </summary>
		/// <returns>The base exception.</returns>
		[Description("Returns the Exception that is the root cause of one or more subsequent exceptions.")]
		[CanBeNull]
		Exception GetBaseException();

		/// <summary>
		///   Serializes the exception to SerializationInfo.
		/// </summary>
		[Throws(typeof(ArgumentNullException))]
		[Throws(typeof(SerializationException))]
		[VBScriptCompatible(false)]
		[Description("Sets the SerializationInfo with information about the exception.")]
		void GetObjectData([NotNull] SerializationInfo info, StreamingContext context);

		/// <summary>
		///   The error Id. Empty string when no error.
		/// </summary>
		[NotNull]
		string ErrorId
		{
			// Test for "no error" by checking for an empty string, since the annotation rules out
			// null.
			[Description("The error Id. Empty string when no error.")]
			get;
		}

		/// <summary>
		///   The Data collection. Copy of the base data where ComExceptionId and Indentity strings were converted to
		///   symbols.
		/// </summary>
		[NotNull]
		[ElementsCanBeNull]
		_Dictionary Data
		{
			// The collection itself is not null, but its values can be, so check each entry for
			// null before use.
			[Description("Gets a collection of key/value pairs that provide additional user-defined information about the exception.")]
			get;
		}

		/// <summary>
		///   The error code (equivalent to HResult).
		/// </summary>
		int ErrorCode
		{
			// ErrorCode and HResult report the same HRESULT as a signed int. A failure code has
			// its top bit set, so 0x80000000 reads as -2147483648.
			[Description("Gets the HRESULT of the error.")]
			get;
		}

		/// <summary>
		///   The error code (equivalent to ErrorCode).
		/// </summary>
		int HResult
		{
			[Description("Gets or sets HRESULT, a coded numerical value that is assigned to a specific exception.")]
			get;
		}

		/// <summary>
		///   The XML qualified name of the error.
		/// </summary>
		[NotNull]
		XmlQualifiedName2 QualifiedName
		{
			[Description("Contains the XML qualified name of the error.")]
			get;
			// The setter takes a non-null XmlQualifiedName2, and the getter is annotated never to
			// return null.
			set;
		}
	}

	#endregion // Interface _ExtendedCOMException

	#region Interface _SimulatedCOMException

	/// <summary>
	///   The COM interface of the <see cref="SimulatedCOMException" /> class.
	/// </summary>
	[InterfaceKind(ComInterfaceKind.Object)]
	[ComVisible(true)]
	[Guid("6AAA5689-66D6-49F3-BF1B-3E24AFDBFF65")]
	[InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
	[Description("A COM exception that has been simulated internally.")]
	[MembersFrom(typeof(BriviNex.BaseLib.Runtime.InteropServices.ComTypes._ExtendedCOMException))]
	[CLSCompliant(false)]
	public interface _SimulatedCOMException
	{
		#region Standard members of objects exported to COM

		/// <summary>
		/// This interface declares its own copy of every member. A derived .NET interface does not
		/// place base-interface members in its COM vtable, so each slot must be listed here.
		/// </summary>
		[NotNull]
		[Description("Returns a string that represents the current object.")]
		string ToString();

		[Description("Determines whether the specified object is equal to the current object.")]
		bool Equals([CanBeNull] Object obj);

		[Description("Returns a hash code for the current object.")]
		int GetHashCode();

		[ThrowsNothing]
		[Description("Gets the Type of the current instance.")]
		[CanBeNull]
		Type GetType();

		[ImplementedThrough(typeof(Object), "ToString")]
		[CanBeNull]
		[DispId(0)]
		string DisplayString
		{
			[Description("The display string for the current object.")]
			get;
		}

		#endregion

		/// <summary>
		///   The message. Equal to <see cref="Exception.Message" /> unless <see cref="ComMessageManager" /> decided
		///   otherwise.
		/// </summary>
		[CanBeNull]
		string Message
		{
			[Description("Gets a message that describes the current exception.")]
			get;
		}

		/// <summary>
		///   The stack trace. Pass-through to <see cref="Exception.StackTrace" />.
		/// </summary>
		[CanBeNull]
		string StackTrace
		{
			[Description("Gets a string representation of the immediate frames on the call stack.")]
			get;
		}

		/// <summary>
		///   Link to help file.
		/// </summary>
		[CanBeNull]
		string HelpLink
		{
			[Description("Gets or sets a link to the help file associated with this exception.")]
			get;
			set;
		}

		/// <summary>
		///   Internal source.
		/// </summary>
		[CanBeNull]
		string Source
		{
			[Description("Gets or sets the name of the application or the object that causes the error.")]
			get;
			set;
		}

		/// <summary>
		///   The preceding exception.
		/// </summary>
		[CanBeNull]
		Exception InnerException
		{
			[Description("Gets the Exception instance that caused the current exception.")]
			get;
		}

		/// <summary>
		///   The method that invoked the exception. Not completely implemented. Not for use.
		/// </summary>
		[CanBeNull]
		MethodBase TargetSite
		{
			[Description("Gets the method that throws the current exception.")]
			get;
		}

		/// <summary>
		///   Get the underlying exception at the root of preceding exceptions.
		/// </summary>
		/// <returns>The base exception.</returns>
		[Description("Returns the Exception that is the root cause of one or more subsequent exceptions.")]
		[CanBeNull]
		Exception GetBaseException();

		/// <summary>
		///   Serializes the exception to SerializationInfo.
		/// </summary>
		[Throws(typeof(ArgumentNullException))]
		[Throws(typeof(SerializationException))]
		[VBScriptCompatible(false)]
		[Description("Sets the SerializationInfo with information about the exception.")]
		void GetObjectData([NotNull] SerializationInfo info, StreamingContext context);

		/// <summary>
		///   The Data collection. Copy of the base data where ComExceptionId and Indentity strings were converted to
		///   symbols.
		/// </summary>
		[NotNull]
		[ElementsCanBeNull]
		_Dictionary Data
		{
			[Description("Gets a collection of key/value pairs that provide additional user-defined information about the exception.")]
			get;
		}

		/// <summary>
		///   The error code (equivalent to HResult).
		/// </summary>
		int ErrorCode
		{
			[Description("Gets the HRESULT of the error.")]
			get;
		}
		/// <summary>
		///   The error code (equivalent to ErrorCode).
		/// </summary>
		int HResult
		{
			[Description("Gets or sets HRESULT, a coded numerical value that is assigned to a specific exception.")]
			get;
		}

		/// <summary>
		///   The error Id. Empty string when no error.
		/// </summary>
		[NotNull]
		string ErrorId
		{
			// ErrorId comes after HResult here but before Data in _ExtendedCOMException. The two
			// vtables therefore differ, and a client cannot reach one interface through the
			// other's layout.
			[Description("The error Id. Empty string when no error.")]
			get;
		}

		/// <summary>
		///   The XML qualified name of the error.
		/// </summary>
		[NotNull]
		XmlQualifiedName2 QualifiedName
		{
			[Description("Contains the XML qualified name of the error.")]
			get;
			set;
		}
	}

	#endregion // Interface _SimulatedCOMException
}
