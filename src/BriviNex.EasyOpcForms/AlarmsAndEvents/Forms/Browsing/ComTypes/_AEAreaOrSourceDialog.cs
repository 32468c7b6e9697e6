using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using System.Runtime.InteropServices;
using MulticastDelegate = System.MulticastDelegate;

using JetBrains.Annotations;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Testing;

using BriviNex.EasyOpc.AlarmsAndEvents.Forms.Browsing;

namespace BriviNex.EasyOpc.AlarmsAndEvents.Forms.Browsing.ComTypes
{
	[Description("Displays a dialog box from which the user can select OPC-A&E event areas or sources.")]
	[GeneratedTestCategory("OpcAlarmsAndEvents")]
	[GeneratedTestCategory("OpcClassic")]
	[Guid("95393EA9-8524-4AE2-A3E5-1B9B63C12BD4")]
	[InterfaceKind(ComInterfaceKind.DispatchDual)]
	[InterfaceType(ComInterfaceType.InterfaceIsDual)]
	[MembersFrom(typeof(_AEDialog))]
	[CLSCompliant(false)]
	[ComVisible(true)]
	public interface _AEAreaOrSourceDialog
	{
		#region Methods
		/// <summary>
		///	Returns a string that represents the current object.
		/// </summary>
		[Description("Returns a string that represents the current object.")]
		[NotNull]
		string ToString();

		/// <summary>
		///	Determines whether the specified object is equal to the current object.
		/// </summary>
		[Description("Determines whether the specified object is equal to the current object.")]
		bool Equals([CanBeNull] object obj);

		/// <summary>
		///	Returns a hash code for the current object.
		/// </summary>
		[Description("Returns a hash code for the current object.")]
		int GetHashCode();

		/// <summary>
		///	Gets the type of the current instance.
		/// </summary>
		[ThrowsNothing]
		[Description("Gets the Type of the current instance.")]
		[CanBeNull]
		Type GetType();
		#endregion

		#region Properties

		/// <summary>
		///	The display string for the current object.
		/// </summary>
		[ImplementedThrough(typeof(object), "ToString")]
		[DispId(0)]
		[CanBeNull]
		string DisplayString { [Description("The display string for the current object.")] get; }
		#endregion

		#region 'Inherited' Members

		/// <summary>
		///	Gets or sets an object that contains data about the control.
		/// </summary>
		[CanBeNull]
		object Tag { [Description("Gets or sets an object that contains data about the control.")] get; set; }

		/// <summary>
		///	Resets the properties of a common dialog to their default values.
		/// </summary>
		[Description("Resets the properties of a common dialog to their default values.")]
		void Reset();

		/// <summary>
		///	Runs a common dialog box, optionally parented to the given IWin32Window.
		/// </summary>
		[Description("Runs a common dialog box, optionally parented to the given IWin32Window.")]
		[VBScriptCompatible(false)]
		DialogResult ShowDialog([CanBeNull] IWin32Window owner = null);

		/// <summary>
		///	Determines whether the dialog should retain its appearance (such as location and size) between invocations.
		/// </summary>
		bool RetainAppearance { [Description("Determines whether the dialog should retain its appearance (such as location and size) between invocations.")] get; set; }

		/// <summary>
		///	Reverts the dialog's appearance (such as its location and size) to the configured settings.
		/// </summary>
		[Description("Reverts the dialog's appearance (such as its location and size) to the configured settings.")]
		void RevertAppearance();

		/// <summary>
		///	Determines the (initial) size of the dialog.
		/// </summary>
		[VBScriptCompatible(false)]
		SizeF SizeFactor { [Description("Determines the (initial) size of the dialog.")] get; set; }

		/// <summary>
		///	The name of the size factor. Empty if none of the standard factors.
		/// </summary>
		[CanBeNull]
		string SizeFactorName { [Description("The name of the size factor. Empty if none of the standard factors.")] get; set; }

		/// <summary>
		///	Sets an object associated with the dialog.
		/// </summary>
		[Description("Sets an object associated with the dialog.")]
		void SetTag([CanBeNull] object tag);

		/// <summary>
		///	The selector of the client object that is used for the dialog operations.
		/// </summary>
		[NotNull]
		EasyAEClientSelector ClientSelector { [Description("The selector of the client object that is used for the dialog operations.")] get; set; }
		#endregion

		#region Own Members

		/// <summary>
		///	Determines whether the dialog allows the user to select multiple nodes as output.
		/// </summary>
		bool MultiSelect { [Description("Determines whether the dialog allows the user to select multiple nodes as output.")] get; set; }

		/// <summary>
		///	Contains information necessary to identify and connect to an OPC server.
		/// </summary>
		[InvalidValue(null, typeof(ArgumentNullException))]
		[NotNull]
		ServerDescriptor ServerDescriptor { [Description("Contains information necessary to identify and connect to an OPC server, such as the server's ProgID.")] get; set; }

		/// <summary>
		///	Contains information necessary to identify an OPC Alarms&amp;Events node (area or source).
		/// </summary>
		[InvalidValue(null, typeof(ArgumentNullException))]
		[NotNull]
		AENodeDescriptor NodeDescriptor { [Description("Contains information necessary to identify an OPC Alarms&Events node (area or source), such as its QualifiedName.")] get; set; }

		/// <summary>
		///	Contains information gathered about OPC event areas.
		/// </summary>
		[ItemNotNull]
		[NotNull]
		object[] AreaElements { [Description("Contains information gathered about OPC event areas (in OPC event server's area space).")] get; }

		/// <summary>
		///	Contains information gathered about OPC nodes (areas or sources).
		/// </summary>
		[ItemNotNull]
		[NotNull]
		object[] NodeElements { [Description("Contains information gathered about OPC nodes (areas or sources in OPC event server's area space).")] get; }

		/// <summary>
		///	Contains information gathered about OPC event sources.
		/// </summary>
		[ItemNotNull]
		[NotNull]
		object[] SourceElements { [Description("Contains information gathered about OPC event sources (in OPC event server's area space).")] get; }
		#endregion
	}
}
