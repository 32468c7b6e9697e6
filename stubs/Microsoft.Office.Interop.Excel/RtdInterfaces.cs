// Stand-in for the Microsoft.Office.Interop.Excel interop assembly: the Real-time Data (RTD) interfaces of Excel's
// type library, with their COM identities (GUIDs, dispatch IDs). Excel calls IRtdServer on an RTD server and hands
// it an IRTDUpdateEvent callback; here a host in the same process does both parts.
using System;
using System.Runtime.InteropServices;

[assembly: Guid("00020813-0000-0000-C000-000000000046")]
[assembly: ImportedFromTypeLib("Excel")]

namespace Microsoft.Office.Interop.Excel;

/// <summary>The callback Excel passes to <see cref="IRtdServer.ServerStart"/>.</summary>
[ComImport, Guid("A43788C1-D91B-11D3-8F39-00C04F3651B8")]
public interface IRTDUpdateEvent
{
	/// <summary>Tells Excel that new values wait; Excel then calls <see cref="IRtdServer.RefreshData"/>.</summary>
	[DispId(10)]
	void UpdateNotify();

	/// <summary>Seconds between Excel's <see cref="IRtdServer.Heartbeat"/> calls; -1 turns them off.</summary>
	[DispId(11)]
	int HeartbeatInterval { get; set; }

	/// <summary>Tells Excel that the server is going away.</summary>
	[DispId(12)]
	void Disconnect();
}

/// <summary>The interface Excel calls on an RTD server, in dispatch order 10 to 15.</summary>
[ComImport, Guid("EC0E6191-DB51-11D3-8F3E-00C04F3651B8")]
public interface IRtdServer
{
	[DispId(10)]
	int ServerStart([In][MarshalAs(UnmanagedType.Interface)] IRTDUpdateEvent CallbackObject);

	[DispId(11)]
	[return: MarshalAs(UnmanagedType.Struct)]
	object ConnectData([In] int TopicID, [In] ref Array Strings, [In][Out] ref bool GetNewValues);

	[DispId(12)]
	Array RefreshData([In][Out] ref int TopicCount);

	[DispId(13)]
	void DisconnectData([In] int TopicID);

	[DispId(14)]
	int Heartbeat();

	[DispId(15)]
	void ServerTerminate();
}
