/*
 * Declares the COM contract through which clients read exceptions raised by OPC operations. It
 * mirrors the public surface of System.Exception: message, stack trace, help link, source, inner
 * exception, target site, base exception, serialization data, the Data dictionary and HResult. Its
 * members come from _OperationException, and like the parameter interfaces it is IUnknown-based,
 * so member order is part of the contract. The interop attributes are written with their full
 * System.Runtime.InteropServices names because that namespace is not imported here.
 */
using System;
using System.ComponentModel;
using System.Runtime.Serialization;
using JetBrains.Annotations;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Collections.ComTypes;
using BriviNex.BaseLib.ComTypes;
using BriviNex.BaseLib.OperationModel.ComTypes;

#pragma warning disable 1591

// ReSharper disable InconsistentNaming
namespace BriviNex.EasyOpc.OperationModel.ComTypes
{

[CLSCompliant(false), System.Runtime.InteropServices.ComVisible(true)]
[Description("Exceptions arising from OPC operations.")]
[System.Runtime.InteropServices.Guid("91B32D57-6F70-442B-9C14-94D534BC6D1A")]
[InterfaceKind(ComInterfaceKind.Primary)]
[System.Runtime.InteropServices.InterfaceType(System.Runtime.InteropServices.ComInterfaceType.InterfaceIsIUnknown)]
[MembersFrom(typeof(_OperationException))]
public interface _OpcException
{
	// + Object members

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
	Type GetType();

	[System.Runtime.InteropServices.DispId(0)]
	[ImplementedThrough(typeof(object), nameof(ToString))]
	[CanBeNull]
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

	[CanBeNull]
	string StackTrace
	{
		[Description("Gets a string representation of the immediate frames on the call stack.")]
		get;
	}

	/// <summary>
	/// HelpLink and Source are the only members with setters; every other exception property is
	/// read-only through this interface.
	/// </summary>
	[CanBeNull]
	string HelpLink
	{
		[Description("Gets or sets a link to the help file associated with this exception.")]
		get;
		set;
	}

	[CanBeNull]
	string Source
	{
		[Description("Gets or sets the name of the application or the object that causes the error.")]
		get;
		set;
	}

	[CanBeNull]
	Exception InnerException
	{
		[Description("Gets the Exception instance that caused the current exception.")]
		get;
	}

	/// <summary>
	/// Typed as System.Reflection.MethodBase and annotated as possibly null.
	/// </summary>
	[CanBeNull]
	System.Reflection.MethodBase TargetSite
	{
		[Description("Gets the method that throws the current exception.")]
		get;
	}

	/// <summary>
	/// Annotated as possibly null.
	/// </summary>
	[CanBeNull]
	[Description("Returns the Exception that is the root cause of one or more subsequent exceptions.")]
	Exception GetBaseException();

	/// <summary>
	/// Marked not VBScript-compatible. Its SerializationInfo argument must be non-null, and the
	/// declared exceptions are ArgumentNullException and SerializationException.
	/// </summary>
	[Description("Sets the SerializationInfo with information about the exception.")]
	[Throws(typeof(SerializationException))]
	[Throws(typeof(ArgumentNullException))]
	[VBScriptCompatible(false)]
	void GetObjectData([NotNull] SerializationInfo info, StreamingContext context);

	/// <summary>
	/// Exposed as the _Dictionary COM interface so COM clients can read it. The dictionary itself
	/// is non-null, but its elements may be null.
	/// </summary>
	[ElementsCanBeNull]
	[NotNull]
	_Dictionary Data
	{
		[Description("Gets a collection of key/value pairs that provide additional user-defined information about the exception.")]
		get;
	}

	/// <summary>
	/// Exposed read-only here, as a getter only.
	/// </summary>
	int HResult
	{
		[Description("Gets or sets HRESULT, a coded numerical value that is assigned to a specific exception.")]
		get;
	}

}

}
