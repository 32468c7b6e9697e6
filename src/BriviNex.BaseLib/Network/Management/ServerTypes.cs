using System;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.ComponentModel.Internal;

namespace BriviNex.BaseLib.Network.Management
{
	/// ----------------------------------------------------------------------------------------------------
	/// <content>
	/// Defines the types of software that the computer is running.
	/// </content>
	/// ----------------------------------------------------------------------------------------------------

	[System.ComponentModel.Editor(
		"BriviNex.BaseLib.Forms.Design.FlagsEnumEditor, BriviNex.BaseLibForms, Version=5.84.374.1, " +
		"Culture=neutral, PublicKeyToken=6faddca41dacb409",
		"System.Drawing.Design.UITypeEditor, System.Drawing, Version=4.0.0.0, " +
		"Culture=neutral, PublicKeyToken=b03f5f7f11d50a3a")]
	[System.ComponentModel.Description("The type of software the computer is running.")]
	[Designable]
	[DisplayName2("Server Types")] // Needs to specify it explicitly, because the name contains a space.
	[Flags]
	[System.Runtime.InteropServices.ComVisible(false)]
	public enum ServerTypes : long
	{
		/// <summary>The local computer is a workstation.</summary>
		SV_TYPE_WORKSTATION = 0x00000001,
		/// <summary>The local computer is a server.</summary>
		SV_TYPE_SERVER = 0x00000002,
		/// <summary>(Windows 2000) The local computer is running a server that is serving SQL Server.</summary>
		SV_TYPE_SQLSERVER = 0x00000004, // W2K or later
		/// <summary>(Windows 2000) The local computer is a domain controller.</summary>
		SV_TYPE_DOMAIN_CTRL = 0x00000008, // W2K or later
		/// <summary>(Windows 2000) The local computer is acting as a backup for a domain controller.</summary>
		SV_TYPE_DOMAIN_BAKCTRL = 0x00000010, // W2K or later
		/// <summary>The local computer is a computer that provides NTP service.</summary>
		SV_TYPE_TIME_SOURCE = 0x00000020,
		/// <summary>The local computer is a computer that is running Apple File protocol. </summary>
		SV_TYPE_AFP = 0x00000040,
		/// <summary>The local computer is a computer running Novell.</summary>
		SV_TYPE_NOVELL = 0x00000080,
		/// <summary>The local computer is a member of a domain.</summary>
		SV_TYPE_DOMAIN_MEMBER = 0x00000100,
		/// <summary>(Windows 2000) The local computer is a computer sharing a print queue.</summary>
		SV_TYPE_PRINTQ_SERVER = 0x00000200, // W2K or later
		/// <summary>(Windows 2000) The local computer is a computer serving as a dial-in server.</summary>
		SV_TYPE_DIALIN_SERVER = 0x00000400, // W2K or later
		/// <summary>The local computer is a Xenix or Unix computer.</summary>
		SV_TYPE_SERVER_UNIX = 0x00000800,
		/// <summary>
		/// Leave defined for backwards compatibility. It indicates a computer is running Windows 2000,
		/// Windows NT or Windows Me. This bit is always set in conjunction with a bit indicating the
		/// specific OS.
		/// </summary>
		SV_TYPE_NT = 0x00001000,
		/// <summary>The local computer is a computer running Windows for Workgroups.</summary>
		SV_TYPE_WFW = 0x00002000,
		/// <summary>The local computer is an IBM OS/2 LAN Manager server.</summary>
		SV_TYPE_SERVER_MFPN = 0x00004000,
		/// <summary>
		/// (Windows 2000) The local computer is a computer that is running Windows 2000 Server or Windows Server
		/// 2003.
		/// </summary>
		SV_TYPE_SERVER_NT = 0x00008000, // W2K or later: Windows 2000 Server, Windows Server 2003
		/// <summary>The local computer is a server that might become a workstation using the browsing features.</summary>
		SV_TYPE_POTENTIAL_BROWSER = 0x00010000,
		/// <summary>The local computer is a server that is running the Computer Browser service as a backup browser.</summary>
		SV_TYPE_BACKUP_BROWSER = 0x00020000,
		/// <summary>The local computer is a server that is running the Computer Browser service as a master browser.</summary>
		SV_TYPE_MASTER_BROWSER = 0x00040000,
		/// <summary>The local computer is a server that is running the Computer Browser service as a domain master browser.</summary>
		SV_TYPE_DOMAIN_MASTER = 0x00080000,
		/// <summary>The local computer is a server that is running Open Server File protocol.</summary>
		SV_TYPE_SERVER_OSF = 0x00100000,
		/// <summary>The local computer is computer running Open Server VMS.</summary>
		SV_TYPE_SERVER_VMS = 0x00200000,

		/// <summary>
		/// (Windows 2000) The local computer is running any server that uses handle-based API functions for
		/// interprocess communication.
		/// </summary>
		SV_TYPE_WINDOWS = 0x00400000, // W2K or later

		/// <summary>(Windows 2000) The local computer is a computer sharing a Distributed File System (DFS) namespace.</summary>
		SV_TYPE_DFS = 0x00800000, // W2K or later
		/// <summary>(Windows 2000) The local computer is a cluster server.</summary>
		SV_TYPE_CLUSTER_NT = 0x01000000, // W2K or later
		/// <summary>(Windows 2000) The local computer is running a terminal server.</summary>
		SV_TYPE_TERMINALSERVER = 0x02000000, // W2K or later

		/// <summary>
		/// (Windows 2000) The local computer is a cluster to which a Windows NT cluster name has been
		/// assigned.
		/// </summary>
		SV_TYPE_CLUSTER_VS_NT = 0x04000000, // W2K or later

		/// <summary>
		/// This bit has no documented meaning here; it is kept so that a mask read from the system
		/// round-trips without losing bits. Renaming or removing it would change how such values
		/// display in the flags editor.
		/// </summary>
		Unknown1 = 0x08000000, // From http://pinvoke.net/default.aspx/netapi32.NetServerEnum

		/// <summary>Reserved for future use.</summary>
		SV_TYPE_DCE = 0x10000000,
		/// <summary>Reserved for future use.</summary>
		SV_TYPE_ALTERNATE_XPORT = 0x20000000,
		/// <summary>Return a list of servers in the domains specified by the domain parameter that are marked local.</summary>
		SV_TYPE_LOCAL_LIST_ONLY = 0x40000000,
		/// <summary>Return a list of all of the domains of which the local computer is a member.</summary>
		SV_TYPE_DOMAIN_ENUM = 0x80000000,

		/// <summary>
		/// All types.
		/// Warning: Even if a server type is not listed here, it is because it's reserved or we have not yet
		/// discovered it. For all potential server types, use 0xFFFFFFFF, and trim the list.
		/// </summary>
		SV_TYPE_ALL = 0xFFFFFFFF,
	}
}
