using System;
using System.ComponentModel;
using System.Runtime.InteropServices;
using JetBrains.Annotations;
using BriviNex.BaseLib.Annotations;
using BriviNex.EasyOpc.DataAccess.Engine;

namespace BriviNex.EasyOpc.DataAccess.Engine.ComTypes
{
/// <summary>
/// Specifies common parameters such as allowed and desired methods of accessing the data in the OPC server.
/// </summary>
[Guid("2F4DD571-2B72-4B1F-BCE6-128D19B8A786"), ComVisible(true)]
[CLSCompliant(false)]
[Description("Specifies common parameters such as allowed and desired methods of accessing the data in the OPC server.")]
[InterfaceKind(ComInterfaceKind.ComSpecific), MembersFrom(typeof(_DAClientMode))]
[InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
public interface _EasyDAClientMode
{
	#region Miscellaneous

	// ReSharper disable UnusedMemberInSuper.Global
	// ReSharper disable UnassignedGetOnlyAutoProperty

	// These methods/properties have been inherited from the corresponding class,
	// the relevant code in the class does not need to be here.

	// METHODS

	[CanBeNull, Description("Returns a string that represents the current object.")]
	new string ToString();

	/// <summary>
	/// These redeclared Object members exist only so COM clients can call them through this
	/// IUnknown interface; the implementing class supplies the behaviour.
	/// </summary>
	[Description("Determines whether the specified object is equal to the current object.")]
	new bool Equals([CanBeNull] object obj);

	[Description("Returns a hash code for the current object.")]
	new int GetHashCode();

	[CanBeNull, ThrowsNothing]
	[Description("Gets the Type of the current instance.")]
	new Type GetType();

	// PROPERTIES

	[ImplementedThrough(typeof(object), "ToString")]
	[CanBeNull, DispId(0)]
	string DisplayString { [Description("The display string for the current object.")] get; }

	[Description("Creates a new object that is a copy of the current instance.")]
	[NotNull]
	new object Clone();

	/// <summary>
	/// Setting StandardName is allowed to take null even though reading it never yields null.
	/// </summary>
	[NotNull]
	new string StandardName { [Description("A symbolic name of the current parameter combination if it has a standard name. Empty otherwise.")] get; [CanBeNull] set; }

	// ReSharper restore UnassignedGetOnlyAutoProperty
	// ReSharper restore UnusedMemberInSuper.Global

	#endregion


	// No additional methods


	#region Instance properties

	bool AllowAsynchronousMethod { [Description("When True, asynchronous OPC reads and writes will be allowed.")] get; set; }

	/// <summary>
	/// If both AllowSynchronousMethod and AllowAsynchronousMethod are false, no read or write
	/// method is permitted, so keep at least one true.
	/// </summary>
	bool AllowSynchronousMethod { [Description("When True, synchronous OPC reads and writes will be allowed.")] get; set; }

	/// <summary>
	/// DesiredMethod is a preference only; the Allow flags decide which methods may actually be
	/// used.
	/// </summary>
	DAReadWriteMethod DesiredMethod { [Description("Determines whether synchronous or asynchronous OPC reads and writes will be preferred.")] get; set; }

	#endregion


	// No additional events
}
}
