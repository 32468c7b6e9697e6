using System;
using System.ComponentModel;
using System.Runtime.InteropServices;
using JetBrains.Annotations;
using BriviNex.BaseLib.Annotations;

namespace BriviNex.EasyOpc.UA.Services.ComTypes;

/// <summary>
/// Provides methods to control the OPC UA client connections to the server.
/// </summary>
/// <include file="docs.xml" path="//Interface[@Name='_EasyUAClientConnectionControl']/Docs/*" />
/// <example>
/// This C#. example demonstrates basic connection monitoring.
/// <code source="..\..\Examples\Classic.Net\ClientConnectionMonitoring\ClientConnectionMonitoring\Program.cs" region="Section01" lang="cs" />
/// </example>
/// <example>
/// This Visual Basic example demonstrates basic connection monitoring.
/// <code source="..\..\Examples\Classic.Net\ClientConnectionMonitoring\VBClientConnectionMonitoring\Module1.vb" region="Section01" lang="vbnet" />
/// </example>
[ComVisible(true)]
[Description("Provides methods to control the OPC UA client connections to the server.")]
[Guid("2D98A3F0-0050-46CC-B3BD-3E9D57DD0A3B")]
[InterfaceKind(ComInterfaceKind.InterfaceIsIUnknown)]
[InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
[CLSCompliant(false)]
public interface _EasyUAClientConnectionControl
{
	/// <summary>
	/// COM-visible version of the method.
	/// </summary>
	[CanBeNull]
	[Description("Gets the Type of the current instance.")]
	[ThrowsNothing]
	// ReSharper disable once AbstractClassMemberNamingPrerequisite
	Type GetType();

	/// <summary>
	/// COM-visible version of the method.
	/// </summary>
	[CanBeNull]
	[DispId(0)]
	[ImplementedThrough(typeof(Object), nameof(Object.ToString))]
	string DisplayString
	{
		// DispId 0 makes this the default member for COM clients, and it is implemented through
		// Object.ToString, so it returns the object's display string. The endpoint descriptor
		// passed to LockConnection is typed as object because COM clients cannot use the .NET
		// descriptor type directly.
		[Description("The display string for the current object.")]
		get;
	}

	/// <summary>
	/// Locks a connection to the specified endpoint descriptor.
	/// </summary>
	/// <param name="endpointDescriptor">Endpoint descriptor for the connection to be locked.</param>
	/// <returns>
	/// Handle to be used to close the connection while the lock is not needed
	/// and to unlock the connection back again.
	/// </returns>
	/// <include file="doc.standard.xml" path="doc/doc[@for='_EasyUAClientConnectionControl.LockConnection(EndpointDescriptor,System.Int32&amp;)']/*"/>
	[Description("Locks a connection to the specified endpoint descriptor.")]
	int LockConnection([NotNull] object endpointDescriptor);

	/// <summary>
	/// Unlocks a connection.
	/// </summary>
	/// <param name="lockHandle">
	/// Handle in a form previously returned by the
	/// <see cref="_EasyUAClientConnectionControl.LockConnection"/> method.
	/// </param>
	/// <include file="doc.standard.xml" path="doc/doc[@for='_EasyUAClientConnectionControl.UnlockConnection(System.Int32)']/*"/>
	[Description("Unlocks a connection.")]
	void UnlockConnection(int lockHandle);
}
