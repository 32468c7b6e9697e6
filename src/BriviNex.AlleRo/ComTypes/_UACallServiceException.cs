/*
 * Declares the COM-visible contract for the exception raised when the Call operation fails with a
 * UA-defined error. Its members mirror System.Exception (message, stack trace, inner exception,
 * data and HResult), so COM clients can inspect it like a .NET exception. It then adds service
 * details: the error id, an internal code, the UAServiceResult, the originating method and an
 * array of per-input-argument exceptions. Some values can be written either through a property
 * setter or through a Set method. Because the interface is IUnknown-based, clients bind by vtable
 * slot, so members must keep their order.
 */
using System;
using System.ComponentModel;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Runtime.Serialization;
using JetBrains.Annotations;
using BriviNex.BaseLib;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Collections.ComTypes;
using BriviNex.BaseLib.Testing;

namespace BriviNex.EasyOpc.UA.ComTypes
{
	#region Interface _UACallServiceException

	/// <summary>
	/// An exception thrown when a UA defined error occurs in the Call operation.
	/// </summary>
	[ComVisible(true)]
	[CLSCompliant(false)]
	[Description("An exception thrown when a UA defined error occurs in the Call operation.")]
	[Guid("5318A0D0-CBFE-407F-9ED8-49814B480370")]
	[InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
	[InterfaceKind(ComInterfaceKind.Standard)]
	[MembersFrom(typeof(_UAServiceException))]
	public interface _UACallServiceException
	{
		[NotNull]
		[Description("Returns a string that represents the current object.")]
		string ToString();
	
		[Description("Determines whether the specified object is equal to the current object.")]
		bool Equals([CanBeNull] object obj);
	
		[Description("Returns a hash code for the current object.")]
		int GetHashCode();
		
		// "For applications using late binding, we recommend that System.Runtime.InteropServices.DispIdAttribute should
		// be explicitly applied to the get and set accessor methods of properties." http://msdn.microsoft.com/en-us/library/dd409393.aspx
		
		[CanBeNull]
		[Description("Gets the Type of the current instance.")]
		[ThrowsNothing]
		Type GetType();
	
		[ImplementedThrough(typeof(object), "ToString")]
		[CanBeNull, DispId(0)]
		string DisplayString
		{
			[Description("The display string for the current object.")]
			get;
		}


		[CanBeNull]
		string Message
		{
			[Description("Gets a message that describes the current exception.")]
			get;
		}

		/// <summary>
		/// StackTrace has no setter here, so clients change it only through SetStackTrace further
		/// down.
		/// </summary>
		[CanBeNull]
		string StackTrace
		{
			[Description("Gets a string representation of the immediate frames on the call stack.")]
			get;
		}

		[CanBeNull]
		string HelpLink
		{
			[Description("Gets or sets a link to the help file associated with this exception.")]
			get; set;
		}

		[CanBeNull]
		string Source
		{
			[Description("Gets or sets the name of the application or the object that causes the error.")]
			get; set;
		}

		[CanBeNull]
		Exception InnerException
		{
			[Description("Gets the Exception instance that caused the current exception.")]
			get;
		}

		/// <summary>
		/// TargetSite is read-only, while ServiceTargetSite below can also be set, so the two
		/// methods are kept as separate values.
		/// </summary>
		[CanBeNull]
		MethodBase TargetSite
		{
			[Description("Gets the method that throws the current exception.")]
			get;
		}

		[Description("Returns the Exception that is the root cause of one or more subsequent exceptions.")]
		[CanBeNull]
		Exception GetBaseException();

		/// <summary>
		/// This method is marked incompatible with VBScript and is declared to throw
		/// ArgumentNullException for a null info, or SerializationException.
		/// </summary>
		[Description("Sets the SerializationInfo with information about the exception.")]
		[Throws(typeof(ArgumentNullException))]
		[Throws(typeof(SerializationException))]
		[VBScriptCompatible(false)]
		void GetObjectData([NotNull] SerializationInfo info, StreamingContext context);

		/// <summary>
		/// The dictionary itself is never null, though its entries may hold null.
		/// </summary>
		[ElementsCanBeNull]
		[NotNull]
		_Dictionary Data
		{
			[Description("Gets a collection of key/value pairs that provide additional user-defined information about the exception.")]
			get;
		}

		int HResult
		{
			[Description("Gets or sets HRESULT, a coded numerical value that is assigned to a specific exception.")]
			get;
		}

		/// <summary>
		/// ErrorId is declared never null, so callers test for an empty string instead of null.
		/// </summary>
		[NotNull]
		string ErrorId
		{
			[Description("The error Id. Empty string when no error.")]
			get;
		}

		int InternalCode
		{
			[Description("The internal numerical code of the service exception.")]
			get;
		}

		[NotNull]
		UAServiceResult ServiceResult
		{
			[Description("The service result (combines the status code and diagnostic information) associated with the exception.")]
			get;
		}

		[CanBeNull]
		MethodBase ServiceTargetSite
		{
			[Description("Gets the method that throws the originating exception.")]
			get; set;
		}

		[Description("Sets the stack trace for this exception.")]
		void SetStackTrace([CanBeNull] string value);

		/// <summary>
		/// The array is never null, but its entries may be null, and assigning null is marked to
		/// throw ArgumentNullException. The setter is marked incompatible with VB6, and
		/// SetInputArgumentExceptionArray below offers a method that takes the array as object.
		/// </summary>
		[ItemCanBeNull]
		[InvalidValue(null, typeof(ArgumentNullException))]
		[NotNull]
		object[] InputArgumentExceptionArray
		{
			[Description("Array of exceptions corresponding to the input arguments.")]
			get;

			[VB6Compatible(false)]
			set;
		}

		[Description("Sets the array of exceptions corresponding to the input arguments.")]
		void SetInputArgumentExceptionArray([NotNull] object inputArgumentExceptionArray);
	}

	#endregion
}
