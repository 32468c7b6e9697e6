using System;
using System.ComponentModel;
using System.Runtime.InteropServices;
using BriviNex.BaseLib;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.ComponentModel.Internal;

namespace BriviNex.EasyOpc.UA
{
    /// <summary>
    /// <b>UAPermissions</b> is an enumerated value specifying several options.
    /// </summary>
	/// <remarks>
	/// <para><b>UAPermissions</b> enumeration specifies permissions that a particular Role has for a given object node.</para>
	/// </remarks>
	[CLSCompliant(true)]
	[ComVisible(true)]
	[Description(@"OPC UA permissions. Used to define the permissions of a node.")]
	[Designable]
	[DisplayName2(@"OPC-UA Permissions")]
	[Editor("BriviNex.BaseLib.Forms.Design.FlagsEnumEditor, BriviNex.BaseLibForms, Version=5.84.374.1, Culture=neutral, PublicKeyToken=6faddca41dacb409", "System.Drawing.Design.UITypeEditor, System.Drawing, Version=4.0.0.0, Culture=neutral, PublicKeyToken=b03f5f7f11d50a3a")]
	[Guid("BF0987FE-4F6F-4DFC-ADDD-4277194BCB7E")]
	[Flags]
	public enum UAPermissions
	{
		/// <summary>
		/// None.
		/// </summary>
		[Description(@"None.")]
		[DisplayName2(@"None")]
		None = 0,

		/// <summary>
		/// Browse.
		/// </summary>
		[Description(@"Browse.")]
		[DisplayName2(@"Browse")]
		Browse = 1 << 0,

		/// <summary>
		/// Read role permissions.
		/// </summary>
		[Description(@"Read role permissions.")]
		[DisplayName2(@"Read Role Permissions")]
		ReadRolePermissions = 1 << 1,

		/// <summary>
		/// Write attribute.
		/// </summary>
		[Description(@"Write attribute.")]
		[DisplayName2(@"Write Attribute")]
		WriteAttribute = 1 << 2,

		/// <summary>
		/// Write role permissions.
		/// </summary>
		[Description(@"Write role permissions.")]
		[DisplayName2(@"Write Role Permissions")]
		WriteRolePermissions = 1 << 3,

		/// <summary>
		/// Write historizing.
		/// </summary>
		[Description(@"Write historizing.")]
		[DisplayName2(@"Write Historizing")]
		WriteHistorizing = 1 << 4,

		/// <summary>
		/// Read.
		/// </summary>
		[Description(@"Read.")]
		[DisplayName2(@"Read")]
		Read = 1 << 5,

		/// <summary>
		/// Write.
		/// </summary>
		[Description(@"Write.")]
		[DisplayName2(@"Write")]
		Write = 1 << 6,

		/// <summary>
		/// Read history.
		/// </summary>
		[Description(@"Read history.")]
		[DisplayName2(@"Read History")]
		ReadHistory = 1 << 7,

		/// <summary>
		/// Insert history.
		/// </summary>
		[Description(@"Insert history.")]
		[DisplayName2(@"Insert History")]
		InsertHistory = 1 << 8,

		/// <summary>
		/// Modify history.
		/// </summary>
		[Description(@"Modify history.")]
		[DisplayName2(@"Modify History")]
		ModifyHistory = 1 << 9,

		/// <summary>
		/// Delete history.
		/// </summary>
		[Description(@"Delete history.")]
		[DisplayName2(@"Delete History")]
		DeleteHistory = 1 << 10,

		/// <summary>
		/// Receive events.
		/// </summary>
		[Description(@"Receive events.")]
		[DisplayName2(@"Receive Events")]
		ReceiveEvents = 1 << 11,

		/// <summary>
		/// Call.
		/// </summary>
		[Description(@"Call.")]
		[DisplayName2(@"Call")]
		Call = 1 << 12,

		/// <summary>
		/// Add reference.
		/// </summary>
		[Description(@"Add reference.")]
		[DisplayName2(@"Add Reference")]
		AddReference = 1 << 13,

		/// <summary>
		/// Remove reference.
		/// </summary>
		[Description(@"Remove reference.")]
		[DisplayName2(@"Remove Reference")]
		RemoveReference = 1 << 14,

		/// <summary>
		/// Delete node.
		/// </summary>
		[Description(@"Delete node.")]
		[DisplayName2(@"Delete Node")]
		DeleteNode = 1 << 15,

		/// <summary>
		/// Add node.
		/// </summary>
		[Description(@"Add node.")]
		[DisplayName2(@"Add Node")]
		AddNode = 1 << 16,

		/// <summary>
		/// All permissions.
		/// </summary>
		[Description(@"All permissions.")]
		All = -1,


		/// <summary>
		/// Permissions for editing history (insert, modify, and delete).
		/// </summary>
		[Description(@"Permissions for editing history (insert, modify, and delete).")]
		EditHistory = InsertHistory | ModifyHistory | DeleteHistory,

		/// <summary>
		/// All modification permissions including attributes, role permissions, historizing, value writes, history editing, calls, references, and node operations.
		/// </summary>
		[Description(@"All modification permissions including attributes, role permissions, historizing, value writes, history editing, calls, references, and node operations.")]
		ModifyAll = WriteAttribute | WriteRolePermissions | WriteHistorizing | Write | EditHistory | Call | AddReference | RemoveReference | DeleteNode | AddNode,

		/// <summary>
		/// Basic modification permissions (write values and call methods).
		/// </summary>
		[Description(@"Basic modification permissions (write values and call methods).")]
		ModifyBasic = Write | Call,

		/// <summary>
		/// Regular modification permissions including attributes, historizing, value writes, and method calls.
		/// </summary>
		[Description(@"Regular modification permissions including attributes, historizing, value writes, and method calls.")]
		ModifyRegular = WriteAttribute | WriteHistorizing | Write | Call,

		/// <summary>
		/// Security-related modification permissions including attributes, role permissions, value writes, and method calls.
		/// </summary>
		[Description(@"Security-related modification permissions including attributes, role permissions, value writes, and method calls.")]
		ModifySecurity = WriteAttribute | WriteRolePermissions | Write | Call,

		/// <summary>
		/// All viewing permissions including browse, role permissions, value reads, history reads, and event reception.
		/// </summary>
		[Description(@"All viewing permissions including browse, role permissions, value reads, history reads, and event reception.")]
		ViewAll = Browse | ReadRolePermissions | Read | ReadHistory | ReceiveEvents,

		/// <summary>
		/// Basic viewing permissions (browse and read values).
		/// </summary>
		[Description(@"Basic viewing permissions (browse and read values).")]
		ViewBasic = Browse | Read,

		/// <summary>
		/// Regular viewing permissions including browse, value reads, history reads, and event reception.
		/// </summary>
		[Description(@"Regular viewing permissions including browse, value reads, history reads, and event reception.")]
		ViewRegular = Browse | Read | ReadHistory | ReceiveEvents,

		/// <summary>
		/// Security-related viewing permissions including browse, value reads, and role permissions.
		/// </summary>
		[Description(@"Security-related viewing permissions including browse, value reads, and role permissions.")]
		ViewSecurity = Browse | Read | ReadRolePermissions,
	}
}
