/*
 * Declares the COM-visible interfaces through which COM clients see the OPC Data Access argument
 * objects and the result object. The arguments cover browsing nodes, handle-and-group operations,
 * and item operations with values or value/timestamp/quality triples; the result is that of a
 * browse. Each interface is IUnknown-based with a fixed GUID and has no base list, so it lists
 * every member itself, including re-declared Object members, and one interface pointer reaches all
 * of them through a single vtable. The MembersFrom attribute names the interface whose members are
 * repeated. Warnings for missing XML comments and for member hiding are disabled here and restored
 * at the end.
 */
using System;
using System.Runtime.InteropServices;
using System.ComponentModel;
using JetBrains.Annotations;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Testing;

#pragma warning disable 1591 // Disable "Missing XML comment for publicly visible type or member"
#pragma warning disable 0108 // Disable "new keyword hiding"


namespace BriviNex.EasyOpc.DataAccess.OperationModel.ComTypes
{
#region Interface _DABrowseArguments

/// <summary>
/// Adds BrowseParameters to the server and node descriptors repeated from _DANodeArguments, in the
/// same leading order. As an IUnknown-only interface its vtable follows declaration order, so
/// inserting, removing or reordering members, or changing the GUID, breaks COM clients built
/// against it; added members belong at the end.
/// </summary>
[MembersFrom(typeof(_DANodeArguments))]
[CLSCompliant(false), ComVisible(true)]
[Description(@"Holds arguments needed to browse OPC DA server nodes.")]
[Guid("24D60C77-602C-49AD-B508-5B3405087242")]
[InterfaceKind(ComInterfaceKind.IUnknown)]
[InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
public interface _DABrowseArguments
{
	/// <summary>
	/// Object's ToString, Equals, GetHashCode and GetType are re-declared with new so COM clients,
	/// which see only the interface's own members, can call them; every interface in this file
	/// opens with this same block of four.
	/// </summary>
	[CanBeNull]
	[Description(@"Returns a string that represents the current object.")]
	new System.String ToString();

	[Description(@"Determines whether the specified object is equal to the current object.")]
	new System.Boolean Equals(
		[CanBeNull] System.Object obj);

	[Description(@"Returns a hash code for the current object.")]
	new System.Int32 GetHashCode();

	[CanBeNull]
	[Description(@"Gets the Type of the current instance.")]
	[ThrowsNothing]
	new System.Type GetType();

	/// <summary>
	/// DispId 0 marks DisplayString as the default member in the type library, and
	/// ImplementedThrough names Object.ToString as the method that backs it.
	/// </summary>
	[CanBeNull]
	[DispId(0)]
	[ImplementedThrough(typeof(System.Object), "ToString")]
	System.String DisplayString { [Description(@"The display string for the current object.")] get; }

	/// <summary>
	/// Clone returns a plain Object, and MemberwiseClone below returns the base OperationArguments
	/// type, so a client must cast either copy back to this interface before using its members.
	/// </summary>
	[Description(@"Creates a new object that is a copy of the current instance.")]
	[NotNull]
	System.Object Clone();

	/// <summary>
	/// State takes any object or null; SetState, declared further down, also sets an arbitrary
	/// object associated with the operation and likewise accepts null.
	/// </summary>
	[CanBeNull]
	System.Object State { [Description(@"An arbitrary object associated with the Handle.")] get; set; }

	[Description(@"Creates a new object that is a memberwise copy of the current instance.")]
	[NotNull]
	BriviNex.BaseLib.OperationModel.OperationArguments MemberwiseClone();

	[Description(@"Sets an arbitrary object associated with the operation.")]
	void SetState(
		[CanBeNull] System.Object state);

	/// <summary>
	/// Null is declared invalid for ServerDescriptor and NodeDescriptor and tied to
	/// ArgumentNullException, while BrowseParameters below carries only NotNull and no such
	/// declaration.
	/// </summary>
	[InvalidValue(null, typeof(System.ArgumentNullException))]
	[NotNull]
	ServerDescriptor ServerDescriptor { [Description(@"Contains the endpoint descriptor, i.e. the data defining a connection to the OPC-DA Server.")] get; set; }

	[InvalidValue(null, typeof(System.ArgumentNullException))]
	[NotNull]
	DANodeDescriptor NodeDescriptor { [Description(@"A descriptor of a node in a server's address space.")] get; set; }

	[NotNull]
	DABrowseParameters BrowseParameters { [Description(@"Specifies which nodes will be returned.")] get; set; }
}
#endregion Interface _DABrowseArguments

#region Interface _DAHandleGroupArguments

/// <summary>
/// Pairs an integer Handle with DAGroupParameters and repeats the members of the base library's
/// _HandleArguments; unlike the item interfaces it carries no server or item descriptor.
/// </summary>
[MembersFrom(typeof(BriviNex.BaseLib.OperationModel.ComTypes._HandleArguments))]
[CLSCompliant(false), ComVisible(true)]
[Description(@"Holds an integer handle, and OPC group parameters, as arguments to some operation.")]
[Guid("B995E390-8614-4BE8-A4C1-134609EA4A50")]
[InterfaceKind(ComInterfaceKind.IUnknown)]
[InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
public interface _DAHandleGroupArguments
{
	[CanBeNull]
	[Description(@"Returns a string that represents the current object.")]
	new System.String ToString();

	[Description(@"Determines whether the specified object is equal to the current object.")]
	new System.Boolean Equals(
		[CanBeNull] System.Object obj);

	[Description(@"Returns a hash code for the current object.")]
	new System.Int32 GetHashCode();

	[CanBeNull]
	[Description(@"Gets the Type of the current instance.")]
	[ThrowsNothing]
	new System.Type GetType();

	[CanBeNull]
	[DispId(0)]
	[ImplementedThrough(typeof(System.Object), "ToString")]
	System.String DisplayString { [Description(@"The display string for the current object.")] get; }

	[Description(@"Creates a new object that is a copy of the current instance.")]
	[NotNull]
	System.Object Clone();

	[CanBeNull]
	System.Object State { [Description(@"An arbitrary object associated with the Handle.")] get; set; }

	[Description(@"Creates a new object that is a memberwise copy of the current instance.")]
	[NotNull]
	BriviNex.BaseLib.OperationModel.OperationArguments MemberwiseClone();

	[Description(@"Sets an arbitrary object associated with the operation.")]
	void SetState(
		[CanBeNull] System.Object state);

	/// <summary>
	/// Handle is a plain Int32 with no declared invalid value, so zero or negative values are not
	/// ruled out at this level.
	/// </summary>
	System.Int32 Handle { [Description(@"Gets or sets the integer handle that is an argument to the operation.")] get; set; }

	/// <summary>
	/// GroupParameters must be non-null; assigning null is declared to raise ArgumentNullException.
	/// </summary>
	[InvalidValue(null, typeof(System.ArgumentNullException))]
	[NotNull]
	DAGroupParameters GroupParameters { [Description(@"Gets or sets the OPC group parameters that are an argument to the operation.")] get; set; }
}
#endregion Interface _DAHandleGroupArguments

#region Interface _DAItemArguments

/// <summary>
/// Base set for item-level operations: a server descriptor and an item descriptor, both declared
/// non-null with null tied to ArgumentNullException. The group, value and Vtq interfaces below
/// repeat these members in the same order and then add their own.
/// </summary>
[MembersFrom(typeof(BriviNex.BaseLib.OperationModel.ComTypes._OperationArguments))]
[CLSCompliant(false), ComVisible(true)]
[Description(@"Holds an OPC server and item descriptor, as arguments to some operation.")]
[Guid("A068C3C0-75AB-475C-A3F5-08FE98D5CB92")]
[InterfaceKind(ComInterfaceKind.IUnknown)]
[InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
public interface _DAItemArguments
{
	[CanBeNull]
	[Description(@"Returns a string that represents the current object.")]
	new System.String ToString();

	[Description(@"Determines whether the specified object is equal to the current object.")]
	new System.Boolean Equals(
		[CanBeNull] System.Object obj);

	[Description(@"Returns a hash code for the current object.")]
	new System.Int32 GetHashCode();

	[CanBeNull]
	[Description(@"Gets the Type of the current instance.")]
	[ThrowsNothing]
	new System.Type GetType();

	[CanBeNull]
	[DispId(0)]
	[ImplementedThrough(typeof(System.Object), "ToString")]
	System.String DisplayString { [Description(@"The display string for the current object.")] get; }

	[Description(@"Creates a new object that is a copy of the current instance.")]
	[NotNull]
	System.Object Clone();

	[CanBeNull]
	System.Object State { [Description(@"An arbitrary object associated with the Handle.")] get; set; }

	[Description(@"Creates a new object that is a memberwise copy of the current instance.")]
	[NotNull]
	BriviNex.BaseLib.OperationModel.OperationArguments MemberwiseClone();

	[Description(@"Sets an arbitrary object associated with the operation.")]
	void SetState(
		[CanBeNull] System.Object state);

	[InvalidValue(null, typeof(System.ArgumentNullException))]
	[NotNull]
	ServerDescriptor ServerDescriptor { [Description(@"Gets or sets the OPC server descriptor that is an argument to the operation.")] get; set; }

	[InvalidValue(null, typeof(System.ArgumentNullException))]
	[NotNull]
	DAItemDescriptor ItemDescriptor { [Description(@"Gets or sets the OPC item descriptor that is an argument to the operation.")] get; set; }
}
#endregion Interface _DAItemArguments

#region Interface _DAItemGroupArguments

/// <summary>
/// Item arguments plus DAGroupParameters; ServerDescriptor and ItemDescriptor are redeclared with
/// new, and every member up to ItemDescriptor follows the same order as _DAItemArguments, with
/// GroupParameters appended last.
/// </summary>
[MembersFrom(typeof(_DAItemArguments))]
[CLSCompliant(false), ComVisible(true)]
[Description(@"Holds an OPC server and item descriptor, and OPC group parameters, as arguments to some operation.")]
[Guid("D394C96F-3774-4BDE-B38D-FA91AA182ADF")]
[InterfaceKind(ComInterfaceKind.IUnknown)]
[InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
public interface _DAItemGroupArguments
{
	[CanBeNull]
	[Description(@"Returns a string that represents the current object.")]
	new System.String ToString();

	[Description(@"Determines whether the specified object is equal to the current object.")]
	new System.Boolean Equals(
		[CanBeNull] System.Object obj);

	[Description(@"Returns a hash code for the current object.")]
	new System.Int32 GetHashCode();

	[CanBeNull]
	[Description(@"Gets the Type of the current instance.")]
	[ThrowsNothing]
	new System.Type GetType();

	[CanBeNull]
	[DispId(0)]
	[ImplementedThrough(typeof(System.Object), "ToString")]
	System.String DisplayString { [Description(@"The display string for the current object.")] get; }

	[Description(@"Creates a new object that is a copy of the current instance.")]
	[NotNull]
	System.Object Clone();

	[CanBeNull]
	System.Object State { [Description(@"An arbitrary object associated with the Handle.")] get; set; }

	[Description(@"Creates a new object that is a memberwise copy of the current instance.")]
	[NotNull]
	BriviNex.BaseLib.OperationModel.OperationArguments MemberwiseClone();

	[Description(@"Sets an arbitrary object associated with the operation.")]
	void SetState(
		[CanBeNull] System.Object state);

	[InvalidValue(null, typeof(System.ArgumentNullException))]
	[NotNull]
	new ServerDescriptor ServerDescriptor { [Description(@"Gets or sets the OPC server descriptor that is an argument to the operation.")] get; set; }

	[InvalidValue(null, typeof(System.ArgumentNullException))]
	[NotNull]
	new DAItemDescriptor ItemDescriptor { [Description(@"Gets or sets the OPC item descriptor that is an argument to the operation.")] get; set; }

	/// <summary>
	/// GroupParameters follows the same non-null rule as the two descriptors, so all three must be
	/// set before the arguments are complete.
	/// </summary>
	[InvalidValue(null, typeof(System.ArgumentNullException))]
	[NotNull]
	DAGroupParameters GroupParameters { [Description(@"Gets or sets the OPC group parameters that are an argument to the operation.")] get; set; }
}
#endregion Interface _DAItemGroupArguments

#region Interface _DAItemValueArguments

/// <summary>
/// Item arguments plus a data value; unlike the descriptors, the value has no declared invalid
/// value and may be null.
/// </summary>
[MembersFrom(typeof(_DAItemArguments))]
[CLSCompliant(false), ComVisible(true)]
[Description(@"Holds an OPC server and item descriptor, and OPC group parameters, as arguments to some operation.")]
[Guid("50BA8F7F-FBAF-4A27-9EA8-FE4658CA7D2F")]
[InterfaceKind(ComInterfaceKind.IUnknown)]
[InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
public interface _DAItemValueArguments
{
	[CanBeNull]
	[Description(@"Returns a string that represents the current object.")]
	new System.String ToString();

	[Description(@"Determines whether the specified object is equal to the current object.")]
	new System.Boolean Equals(
		[CanBeNull] System.Object obj);

	[Description(@"Returns a hash code for the current object.")]
	new System.Int32 GetHashCode();

	[CanBeNull]
	[Description(@"Gets the Type of the current instance.")]
	[ThrowsNothing]
	new System.Type GetType();

	[CanBeNull]
	[DispId(0)]
	[ImplementedThrough(typeof(System.Object), "ToString")]
	System.String DisplayString { [Description(@"The display string for the current object.")] get; }

	[Description(@"Creates a new object that is a copy of the current instance.")]
	[NotNull]
	System.Object Clone();

	[CanBeNull]
	System.Object State { [Description(@"An arbitrary object associated with the Handle.")] get; set; }

	[Description(@"Creates a new object that is a memberwise copy of the current instance.")]
	[NotNull]
	BriviNex.BaseLib.OperationModel.OperationArguments MemberwiseClone();

	[Description(@"Sets an arbitrary object associated with the operation.")]
	void SetState(
		[CanBeNull] System.Object state);

	[InvalidValue(null, typeof(System.ArgumentNullException))]
	[NotNull]
	new ServerDescriptor ServerDescriptor { [Description(@"Gets or sets the OPC server descriptor that is an argument to the operation.")] get; set; }

	[InvalidValue(null, typeof(System.ArgumentNullException))]
	[NotNull]
	new DAItemDescriptor ItemDescriptor { [Description(@"Gets or sets the OPC item descriptor that is an argument to the operation.")] get; set; }

	/// <summary>
	/// Typed as Object so any value that COM interop can marshal as a VARIANT can be passed; both
	/// this setter and SetValue below accept null.
	/// </summary>
	[CanBeNull]
	System.Object Value { [Description(@"Gets or sets the data value that is an argument to the operation.")] get; set; }

	/// <summary>
	/// Sets the same data value as the Value property through a method call, accepting null.
	/// </summary>
	[Description(@"Sets the data value that is an argument to the operation.")]
	void SetValue(
		[CanBeNull] System.Object value);
}
#endregion Interface _DAItemValueArguments

#region Interface _DAItemVtqArguments

/// <summary>
/// Item arguments plus a DAVtq bundling value, timestamp and quality; unlike Value in
/// _DAItemValueArguments, Vtq itself is declared non-null.
/// </summary>
[MembersFrom(typeof(_DAItemArguments))]
[CLSCompliant(false), ComVisible(true)]
[Description(@"Holds an OPC server and item descriptor, and a value/timestamp/quality (DAVtq), as arguments  to some operation.")]
[Guid("4CDE6D14-5D3F-4AB3-B305-AA319F43960E")]
[InterfaceKind(ComInterfaceKind.IUnknown)]
[InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
public interface _DAItemVtqArguments
{
	[CanBeNull]
	[Description(@"Returns a string that represents the current object.")]
	new System.String ToString();

	[Description(@"Determines whether the specified object is equal to the current object.")]
	new System.Boolean Equals(
		[CanBeNull] System.Object obj);

	[Description(@"Returns a hash code for the current object.")]
	new System.Int32 GetHashCode();

	[CanBeNull]
	[Description(@"Gets the Type of the current instance.")]
	[ThrowsNothing]
	new System.Type GetType();

	[CanBeNull]
	[DispId(0)]
	[ImplementedThrough(typeof(System.Object), "ToString")]
	System.String DisplayString { [Description(@"The display string for the current object.")] get; }

	[Description(@"Creates a new object that is a copy of the current instance.")]
	[NotNull]
	System.Object Clone();

	[CanBeNull]
	System.Object State { [Description(@"An arbitrary object associated with the Handle.")] get; set; }

	[Description(@"Creates a new object that is a memberwise copy of the current instance.")]
	[NotNull]
	BriviNex.BaseLib.OperationModel.OperationArguments MemberwiseClone();

	[Description(@"Sets an arbitrary object associated with the operation.")]
	void SetState(
		[CanBeNull] System.Object state);

	[InvalidValue(null, typeof(System.ArgumentNullException))]
	[NotNull]
	new ServerDescriptor ServerDescriptor { [Description(@"Gets or sets the OPC server descriptor that is an argument to the operation.")] get; set; }

	[InvalidValue(null, typeof(System.ArgumentNullException))]
	[NotNull]
	new DAItemDescriptor ItemDescriptor { [Description(@"Gets or sets the OPC item descriptor that is an argument to the operation.")] get; set; }

	/// <summary>
	/// Null is declared invalid here and tied to ArgumentNullException; the value inside the DAVtq
	/// is a separate matter this declaration does not constrain.
	/// </summary>
	[InvalidValue(null, typeof(System.ArgumentNullException))]
	[NotNull]
	DAVtq Vtq { [Description(@"Gets or sets a DAVtq (value, timestamp and quality) that is an argument to the operation.")] get; set; }
}
#endregion Interface _DAItemVtqArguments

#region Interface _DANodeArguments

/// <summary>
/// Server descriptor plus node descriptor identifying one node of the server's address space;
/// _DABrowseArguments repeats these members in the same order and appends BrowseParameters.
/// </summary>
[MembersFrom(typeof(BriviNex.BaseLib.OperationModel.ComTypes._OperationArguments))]
[CLSCompliant(false), ComVisible(true)]
[Description(@"Holds all arguments needed to specify a node in an OPC-DA server.")]
[Guid("A2DBAC49-D05F-485A-B18D-6119B064E71D")]
[InterfaceKind(ComInterfaceKind.IUnknown)]
[InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
public interface _DANodeArguments
{
	[CanBeNull]
	[Description(@"Returns a string that represents the current object.")]
	new System.String ToString();

	[Description(@"Determines whether the specified object is equal to the current object.")]
	new System.Boolean Equals(
		[CanBeNull] System.Object obj);

	[Description(@"Returns a hash code for the current object.")]
	new System.Int32 GetHashCode();

	[CanBeNull]
	[Description(@"Gets the Type of the current instance.")]
	[ThrowsNothing]
	new System.Type GetType();

	[CanBeNull]
	[DispId(0)]
	[ImplementedThrough(typeof(System.Object), "ToString")]
	System.String DisplayString { [Description(@"The display string for the current object.")] get; }

	[Description(@"Creates a new object that is a copy of the current instance.")]
	[NotNull]
	System.Object Clone();

	[CanBeNull]
	System.Object State { [Description(@"An arbitrary object associated with the Handle.")] get; set; }

	[Description(@"Creates a new object that is a memberwise copy of the current instance.")]
	[NotNull]
	BriviNex.BaseLib.OperationModel.OperationArguments MemberwiseClone();

	[Description(@"Sets an arbitrary object associated with the operation.")]
	void SetState(
		[CanBeNull] System.Object state);

	[InvalidValue(null, typeof(System.ArgumentNullException))]
	[NotNull]
	ServerDescriptor ServerDescriptor { [Description(@"Contains the server descriptor, i.e. the data defining a connection to the OPC-DA Server.")] get; set; }

	[InvalidValue(null, typeof(System.ArgumentNullException))]
	[NotNull]
	DANodeDescriptor NodeDescriptor { [Description(@"A descriptor of a node in a server's address space.")] get; set; }
}
#endregion Interface _DANodeArguments

#region Interface _DANodeElementCollectionResult

/// <summary>
/// Result of a browse: Value holds the node elements on success, and Exception holds the reason the
/// operation failed. Diagnostics collects warnings gathered during the operation. It repeats the
/// members of the base library's _ValueResult, so the generic RegularizedValue, ValueType and
/// SetValue sit alongside the typed Value.
/// </summary>
[MembersFrom(typeof(BriviNex.BaseLib.OperationModel.ComTypes._ValueResult))]
[CLSCompliant(false), ComVisible(true)]
[Description(@"Holds result of a Browse operation, i.e. the node elements obtained by browsing a node in OPC-DA Server's address space.")]
[Guid("31AE4DE9-BEBB-423F-BFC6-362D235B71FB")]
[InterfaceKind(ComInterfaceKind.IUnknown)]
[InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
public interface _DANodeElementCollectionResult
{
	[CanBeNull]
	[Description(@"Returns a string that represents the current object.")]
	new System.String ToString();

	[Description(@"Determines whether the specified object is equal to the current object.")]
	new System.Boolean Equals(
		[CanBeNull] System.Object obj);

	[Description(@"Returns a hash code for the current object.")]
	new System.Int32 GetHashCode();

	[CanBeNull]
	[Description(@"Gets the Type of the current instance.")]
	[ThrowsNothing]
	new System.Type GetType();

	[CanBeNull]
	[DispId(0)]
	[ImplementedThrough(typeof(System.Object), "ToString")]
	System.String DisplayString { [Description(@"The display string for the current object.")] get; }

	/// <summary>
	/// This formatted overload is flagged as not VBScript-compatible; the one-argument overload
	/// below and the parameterless ToString are the other ways to get text.
	/// </summary>
	[Description(@"Formats the value of the current instance using the specified format.")]
	[NotNull]
	[VBScriptCompatible(false)]
	new System.String ToString(
		[CanBeNull] System.String format,
		[CanBeNull] System.IFormatProvider formatProvider);

	[Description(@"Converts the value of the current object to its equivalent string representation using the specified format.")]
	[NotNull]
	new System.String ToString(
		[CanBeNull] System.String format);

	[Description(@"Creates a new object that is a copy of the current instance.")]
	[NotNull]
	System.Object Clone();

	/// <summary>
	/// Diagnostics must be non-null and hold no null elements; DiagnosticsCount and
	/// DiagnosticsSummary are read-only views of it, e.g. two warnings give a count of 2 and a
	/// summary of two lines.
	/// </summary>
	[ElementsNotNull]
	[InvalidValue(null, typeof(System.ArgumentNullException))]
	[NotNull]
	BriviNex.BaseLib.Collections.Specialized.ExceptionCollection Diagnostics { [Description(@"Diagnostics information (such as warnings) assembled during the operation.")] get; set; }

	System.Int32 DiagnosticsCount { [Description(@"Count of diagnostic information elements assembled during the operation.")] get; }

	[InvalidValue(null, typeof(System.ArgumentNullException))]
	[NotNull]
	System.String DiagnosticsSummary { [Description(@"Textual summary of diagnostics information, one message per line.")] get; }

	/// <summary>
	/// ErrorId and ErrorMessage may be null and are settable, while ErrorMessageBrief below is
	/// read-only.
	/// </summary>
	[CanBeNull]
	new System.String ErrorId { [Description(@"Gets or sets the error ID of the error.")] get; set; }

	[CanBeNull]
	new System.String ErrorMessage { [Description(@"Gets or sets a message that describes the current exception.")] get; set; }

	/// <summary>
	/// Declared non-null even though ErrorMessage may be null; for a message "A" followed by a line
	/// "B" it yields "A".
	/// </summary>
	[NotNull]
	new System.String ErrorMessageBrief { [Description(@"The first line of the error message.")] get; }

	[CanBeNull]
	new System.Exception Exception { [Description(@"Gets or sets the information about the reason of the failure of the operation.")] get; set; }

	[ElementsNotNull]
	[NotNull]
	BriviNex.BaseLib.Collections.Specialized.NormalizedExceptionCollection NormalizedDiagnostics { [Description(@"A normalized Diagnostics collection.")] get; }

	/// <summary>
	/// Null when there was no error; NormalizedDiagnostics above, by contrast, is never null and
	/// holds no null elements.
	/// </summary>
	[CanBeNull]
	new BriviNex.BaseLib.NormalizedException NormalizedException { [Description(@"A normalized Exception object, or null if there was no error.")] get; }

	[CanBeNull]
	System.Object State { [Description(@"Gets or sets the arbitrary object associated with the operation.")] get; set; }

	/// <summary>
	/// Read-only; a client can test it, or call ThrowIfFailed, rather than inspecting Exception
	/// itself.
	/// </summary>
	new System.Boolean Succeeded { [Description(@"Gets indication whether the operation has succeeded.")] get; }

	[Description(@"Creates a new object that is a memberwise copy of the current instance.")]
	[NotNull]
	new BriviNex.BaseLib.OperationModel.OperationResult MemberwiseClone();

	[Description(@"Sets an arbitrary object associated with the operation.")]
	void SetState(
		[CanBeNull] System.Object state);

	/// <summary>
	/// Raises the stored Exception when one is set and returns normally when Exception is null,
	/// turning a failed result into an exception at the client's chosen point.
	/// </summary>
	[Description(@"Throws Exception if it is not a null reference.")]
	void ThrowIfFailed();

	/// <summary>
	/// Untyped view of the successful result; ValueType below gives the type of Value, or null when
	/// there is no value.
	/// </summary>
	[CanBeNull]
	new System.Object RegularizedValue { [Description(@"Gets a regularized Object value that is a successful result of the operation.")] get; }

	/// <summary>
	/// The typed Value may be null, but any collection stored in it holds no null elements.
	/// </summary>
	[CanBeNull]
	[ElementsNotNull]
	BriviNex.EasyOpc.DataAccess.AddressSpace.DANodeElementCollection Value { [Description(@"Gets or sets a value that is a successful result of the operation.")] get; set; }

	[CanBeNull]
	new System.Type ValueType { [Description(@"Returns the type of the Value, or null if there is no value.")] get; }

	/// <summary>
	/// Takes an Object while Value is typed as DANodeElementCollection; it repeats the generic
	/// setter of the base library's _ValueResult.
	/// </summary>
	[Description(@"Sets a generic Object value that is a successful result of the operation.")]
	new void SetValue(
		[CanBeNull] System.Object value);
}
#endregion Interface _DANodeElementCollectionResult

}

#pragma warning restore 0108 // Restore "new keyword hiding"
#pragma warning restore 1591 // Restore "Missing XML comment for publicly visible type or member"
