using JetBrains.Annotations;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.ComTypes;
using BriviNex.EasyOpc.Metadata;
using System;
using System.Diagnostics.CodeAnalysis;
using System.Diagnostics.Contracts;
using System.Runtime.InteropServices;
using System.ComponentModel;

namespace BriviNex.EasyOpc.ComTypes
{
	/// <summary>
	/// Contains information about which specifications the OPC server claims to support.
	/// </summary>
	[CLSCompliant(false)]
	[ComVisible(true)]
	[Description("Contains information about which specifications the OPC server claims to support.")]
	[SuppressMessage("Microsoft.Naming", "CA1707:IdentifiersShouldNotContainUnderscores")]
	[SuppressMessage("Microsoft.Naming", "CA1711:IdentifiersShouldNotHaveIncorrectSuffix")]
	[SuppressMessage("Microsoft.Naming", "CA1715:IdentifiersShouldHaveCorrectPrefix", MessageId = "I")]
	[ContractClass(typeof(_ServerCategoriesContract))]
	[Guid("B4D14EDE-17C0-4FA3-9A98-C38229D1A70A")]
	[InterfaceKind(ComInterfaceKind.ClassInterface)]
	[InterfaceType(ComInterfaceType.InterfaceIsDual)]
	[MembersFrom(typeof(_Info))]
	public interface _ServerCategories
	{
		#region 'Class-wide' members

		/// <summary>
		/// Gets the <see cref="Type"/> of the current instance.
		/// </summary>
		[Description("Gets the Type of the current instance.")]
		[CanBeNull]
		[SuppressMessage("Microsoft.Design", "CA1024:UsePropertiesWhereAppropriate")]
		[SuppressMessage("Microsoft.Naming", "CA1716:IdentifiersShouldNotMatchKeywords", MessageId = "GetType")]
		new
		Type GetType();

		#endregion

		#region Public methods

		/// <summary>
		/// The display string for the current object.
		/// </summary>
		[DispId(0)]
		[CanBeNull]
		string DisplayString
		{
			// DispId(0) makes this the default member for late-bound COM clients.
			[Description("The display string for the current object.")]
			get;
		}

		/// <summary>
		/// Creates a new object that is a copy of the current instance.
		/// </summary>
		[Description("Creates a new object that is a copy of the current instance.")]
		[NotNull]
		object Clone();

		#endregion

		#region Public properties

		/// <summary>
		/// The server families that correspond to server categories represented by this object.
		/// </summary>
		ServerFamilies Families
		{
			// There is no setter: the families are derived from the category flags below, so
			// changing a flag changes this value.
			[Description("The server families that correspond to server categories represented by this object.")]
			get;
		}

		/// <summary>
		/// Gets or sets information about OPC server's support of OPC Alarms and Events 1.0 specification.
		/// </summary>
		bool OpcAlarmsAndEvents10
		{
			// Unlike the Data Access flags, this flag describes Alarms and Events support.
			[Description("Gets or sets information about OPC server's support of OPC Alarms and Events 1.0 specification.")]
			get;
			// The flags reflect what the server claims to support. Setting one does not check the
			// server.
			set;
		}

		/// <summary>
		/// Gets information about OPC server's support of OPC Data Access 1.0 specification.
		/// </summary>
		bool OpcDataAccess10
		{
			// The flags are independent of each other, and a server may claim several of them at
			// once.
			[Description("Gets information about OPC server's support of OPC Data Access 1.0 specification.")]
			get;
			// Changing this flag can change the value reported by Families.
			set;
		}

		/// <summary>
		/// Gets information about OPC server's support of OPC Data Access 2.0 specification.
		/// </summary>
		bool OpcDataAccess20
		{
			// A server that claims 2.0 support does not necessarily claim 1.0 support too, because
			// each flag is stored separately.
			[Description("Gets information about OPC server's support of OPC Data Access 2.0 specification.")]
			get;
			// Changing this flag can change the value reported by Families.
			set;
		}

		/// <summary>
		/// Gets information about OPC server's support of OPC Data Access 3.0 specification.
		/// </summary>
		bool OpcDataAccess30
		{
			// This flag covers Data Access 3.0.
			[Description("Gets information about OPC server's support of OPC Data Access 2.0 specification.")]
			get;
			// Changing this flag can change the value reported by Families.
			set;
		}

		/// <summary>
		/// Gets information about OPC server's support of OPC XML Data Access 1.0 specification.
		/// </summary>
		bool OpcXmlDataAccess10
		{
			// XML Data Access is a separate technology from COM-based Data Access, and its nodes
			// are identified by node path.
			[Description("Gets information about OPC server's support of OPC XML Data Access 1.0 specification.")]
			get;
			// Changing this flag can change the value reported by Families.
			set;
		}
		#endregion
	}
}
