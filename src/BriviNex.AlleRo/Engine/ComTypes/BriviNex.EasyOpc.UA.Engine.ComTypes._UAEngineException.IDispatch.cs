#pragma warning disable 1591

using System;
using System.ComponentModel;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Runtime.Serialization;

namespace BriviNex.EasyOpc.UA.Engine.ComTypes {
	/// <summary>
	/// An exception that originates in the OPC-UA engine and not in the OPC service (or OPC-UA SDK).
	/// </summary>
	[Description(@"An exception that originates in the OPC-UA engine and not in the OPC service (or OPC-UA SDK).")]
	[CLSCompliant(false)]
	[ComVisible(true)]
	[Guid("FB6388F4-EDD4-42E4-9666-ED609791F194")]
	[BaseLib.Annotations.InterfaceKind(BaseLib.Annotations.ComInterfaceKind.Dispatch)]
	[InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
	[BaseLib.Annotations.MembersFrom(typeof(BriviNex.BaseLib.ComTypes._Exception2))]
	public interface _UAEngineException
	{
		/// <summary>
		/// The display string for the current object.
		/// </summary>
		[DispId(0)]
		[BaseLib.Annotations.ImplementedThrough(typeof(object), "ToString")]
		[JetBrains.Annotations.CanBeNull]
		string DisplayString { [Description(@"The display string for the current object.")] get; }

		/// <summary>
		/// Gets a message that describes the current exception.
		/// </summary>
		[JetBrains.Annotations.CanBeNull]
		string Message { [Description(@"Gets a message that describes the current exception.")] get; }

		/// <summary>
		/// Gets a string representation of the immediate frames on the call stack.
		/// </summary>
		[JetBrains.Annotations.CanBeNull]
		string StackTrace { [Description(@"Gets a string representation of the immediate frames on the call stack.")] get; }

		/// <summary>
		/// Gets or sets a link to the help file associated with this exception.
		/// </summary>
		[JetBrains.Annotations.CanBeNull]
		string HelpLink { [Description(@"Gets or sets a link to the help file associated with this exception.")]get; set; }

		/// <summary>
		/// Gets or sets the name of the application or the object that causes the error.
		/// </summary>
		[JetBrains.Annotations.CanBeNull]
		string Source { [Description(@"Gets or sets the name of the application or the object that causes the error.")]get; set; }

		/// <summary>
		/// Gets the Exception instance that caused the current exception.
		/// </summary>
		[JetBrains.Annotations.CanBeNull]
		Exception InnerException { [Description(@"Gets the Exception instance that caused the current exception.")] get; }

		/// <summary>
		/// Gets the method that throws the current exception.
		/// </summary>
		[JetBrains.Annotations.CanBeNull]
		MethodBase TargetSite { [Description(@"Gets the method that throws the current exception.")] get; }

		/// <summary>
		/// Gets a collection of key/value pairs that provide additional user-defined information about the exception.
		/// </summary>
		[BaseLib.Annotations.ElementsCanBeNull]
		[JetBrains.Annotations.NotNull]
		BriviNex.BaseLib.Collections.ComTypes._Dictionary Data { [Description(@"Gets a collection of key/value pairs that provide additional user-defined information about the exception.")] get; }

		/// <summary>
		/// Gets or sets HRESULT, a coded numerical value that is assigned to a specific exception.
		/// </summary>
		int HResult { [Description(@"Gets or sets HRESULT, a coded numerical value that is assigned to a specific exception.")] get; }

		/// <summary>
		/// The error Id. Empty string when no error.
		/// </summary>
		[JetBrains.Annotations.NotNull]
		string ErrorId { [Description(@"The error Id. Empty string when no error.")] get; }

		/// <summary>
		/// Gets a string representation of the activity events for this exception.
		/// </summary>
		[JetBrains.Annotations.NotNull]
		string ActivityTrace { [Description(@"Gets a string representation of the activity events for this exception.")] get; }

		/// <summary>
		/// Gets the error code that is associated with this exception.
		/// </summary>
		int ErrorCode { [Description(@"Gets the error code that is associated with this exception.")] get; }

		/// <summary>
		/// Returns a string that represents the current object.
		/// </summary>
		[Description(@"Returns a string that represents the current object.")]
		[JetBrains.Annotations.NotNull]
		new string ToString();

		/// <summary>
		/// Determines whether the specified object is equal to the current object.
		/// </summary>
		[Description(@"Determines whether the specified object is equal to the current object.")]
		new bool Equals([JetBrains.Annotations.CanBeNull] object obj);

		/// <summary>
		/// Returns a hash code for the current object.
		/// </summary>
		[Description(@"Returns a hash code for the current object.")]
		new int GetHashCode();

		/// <summary>
		/// Gets the Type of the current instance.
		/// </summary>
		[Description(@"Gets the Type of the current instance.")]
		[JetBrains.Annotations.CanBeNull]
		[BaseLib.Annotations.ThrowsNothing]
		new Type GetType();

		/// <summary>
		/// Returns the Exception that is the root cause of one or more subsequent exceptions.
		/// </summary>
		[Description(@"Returns the Exception that is the root cause of one or more subsequent exceptions.")]
		[JetBrains.Annotations.CanBeNull]
		Exception GetBaseException();

		/// <summary>
		/// Sets the SerializationInfo with information about the exception.
		/// </summary>
		[Description(@"Sets the SerializationInfo with information about the exception.")]
		[BaseLib.Annotations.Throws(typeof(ArgumentNullException))]
		[BaseLib.Annotations.Throws(typeof(SerializationException))]
		[BaseLib.Annotations.VBScriptCompatible(false)]
		void GetObjectData([JetBrains.Annotations.NotNull] SerializationInfo info, StreamingContext context);
	}
}

#pragma warning restore 1591
