// This is a generated file! Please edit the source only.

using System;
using System.ComponentModel;
using System.Runtime.InteropServices;
using JetBrains.Annotations;
using BriviNex.BaseLib.Annotations;

// ReSharper disable InconsistentNaming


namespace BriviNex.EasyOpc.UA.AddressSpace.Parsing.ComTypes
{

/// <summary>
/// Scripting-facing view of the exception thrown when a qualified-name string has the wrong format.
/// Its members mirror _FormatException2, as MembersFrom states, and each one is redeclared with new
/// so this interface fully lists its own surface. The Guid identifies the interface to COM clients,
/// so it must stay fixed. Because the interface is IUnknown-based, clients bind to members by their
/// vtable position, so reordering, inserting or removing members breaks callers that are already
/// compiled. DisplayString carries DispId(0), which makes it the default member that scripts read
/// when they use the object as a value; it is served by ToString. Data is never null, but its
/// elements may be. GetObjectData is marked as unusable from VBScript, because VBScript cannot
/// supply a SerializationInfo. HResult exposes only a getter here, so scripts can read the code but
/// cannot assign it.
/// </summary>
[ComVisible(true)]
[CLSCompliant(false)]
[Description("The exception that is thrown when the string format of the OPC-UA qualified name is incorrect.")]
[Guid("1A3F1A78-2F42-4BD7-924F-55771EFB5E57")]
[InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
[InterfaceKind(ComInterfaceKind.PseudoInterface)]
[MembersFrom(typeof(BriviNex.BaseLib.ComTypes._FormatException2))]
public interface _UAQualifiedNameFormatException
{
	#region Methods

	/// <summary>Returns a string that represents the current object.   </summary> 
	[Description("Returns a string that represents the current object.")]
	[NotNull]
	new string ToString();

	/// <summary>Determines whether the specified object is equal to the current object.   </summary> 
	[Description("Determines whether the specified object is equal to the current object.")]
	[ComAlias("Boolean")]
	new bool Equals([CanBeNull] object obj);

	/// <summary>Returns a hash code for the current object.   </summary> 
	[Description("Returns a hash code for the current object.")]
	[ComAlias("Int32")]
	new int GetHashCode();

	/// <summary>Gets the Type of the current instance.   </summary> 
	[Description("Gets the Type of the current instance.")]
	[ThrowsNothing]
	[CanBeNull]
	new Type GetType();

	/// <summary>Returns the Exception that is the root cause of one or more subsequent exceptions.   </summary> 
	[Description("Returns the Exception that is the root cause of one or more subsequent exceptions.")]
	[CanBeNull]
	new Exception GetBaseException();

	/// <summary>Sets the SerializationInfo with information about the exception.   </summary> 
	[Description("Sets the SerializationInfo with information about the exception.")]
	[Throws(typeof(ArgumentNullException))]
	[Throws(typeof(System.Runtime.Serialization.SerializationException))]
	[VBScriptCompatible(false)]
	new void GetObjectData(
		[NotNull] System.Runtime.Serialization.SerializationInfo info,
		System.Runtime.Serialization.StreamingContext context);

	#endregion

	#region Properties

	/// <summary>The display string for the current object.   </summary> 
	[DispId(0)]
	[CanBeNull]
	[ImplementedThrough(typeof(object), "ToString")]
	new string DisplayString { [Description("The display string for the current object.")] get; }

	/// <summary>Gets a message that describes the current exception.   </summary> 
	[CanBeNull]
	new string Message { [Description("Gets a message that describes the current exception.")] get; }

	/// <summary>Gets a string representation of the immediate frames on the call stack.   </summary> 
	[CanBeNull]
	new string StackTrace { [Description("Gets a string representation of the immediate frames on the call stack.")] get; }

	/// <summary>Gets or sets a link to the help file associated with this exception.   </summary> 
	[HasSetter]
	[CanBeNull]
	new string HelpLink { [Description("Gets or sets a link to the help file associated with this exception.")] get; set; }

	/// <summary>Gets or sets the name of the application or the object that causes the error.   </summary> 
	[HasSetter]
	[CanBeNull]
	new string Source { [Description("Gets or sets the name of the application or the object that causes the error.")] get; set; }

	/// <summary>Gets the Exception instance that caused the current exception.   </summary> 
	[CanBeNull]
	new Exception InnerException { [Description("Gets the Exception instance that caused the current exception.")] get; }

	/// <summary>Gets the method that throws the current exception.   </summary> 
	[CanBeNull]
	new System.Reflection.MethodBase TargetSite { [Description("Gets the method that throws the current exception.")] get; }

	/// <summary>Gets a collection of key/value pairs that provide additional user-defined information about the exception.   </summary> 
	[ElementsCanBeNull]
	[NotNull]
	new BriviNex.BaseLib.Collections.ComTypes._Dictionary Data { [Description("Gets a collection of key/value pairs that provide additional user-defined information about the exception.")] get; }

	/// <summary>Gets HRESULT, a coded numerical value that is assigned to a specific exception.   </summary> 
	[ComAlias("Int32")]
	[ComPropertyIdUnknown]
	new int HResult { [Description("Gets or sets HRESULT, a coded numerical value that is assigned to a specific exception.")] get; }

	#endregion

}  // interface _UAQualifiedNameFormatException

}  // namespace BriviNex.EasyOpc.UA.AddressSpace.Parsing.ComTypes
