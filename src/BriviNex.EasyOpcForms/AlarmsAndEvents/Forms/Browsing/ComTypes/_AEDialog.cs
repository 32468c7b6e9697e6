using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using System.Runtime.InteropServices;
using MulticastDelegate = System.MulticastDelegate;

using JetBrains.Annotations;
using BriviNex.BaseLib.Annotations;

using BriviNex.BaseLib.Forms.ComTypes;

namespace BriviNex.EasyOpc.AlarmsAndEvents.Forms.Browsing.ComTypes
{
	/// <summary>
	/// Base COM dual interface shared by the Alarms and Events dialogs. It restates the
	/// _SizableCommonDialog members, which MembersFrom names as their origin, and adds
	/// ClientSelector as its own member. The derived A&amp;E dialog interfaces copy this member
	/// list verbatim at the start of their own lists. Because of that, any change here must be
	/// repeated in each of them in the same order, or their vtable layouts will diverge. The Guid
	/// must stay fixed for registered COM clients. DisplayString at DispId zero forwards to
	/// ToString. ShowDialog and SizeFactor are excluded from VBScript because of the optional
	/// IWin32Window owner and the SizeF type. ClientSelector is never null.
	/// </summary>
	[Description("A dialog for OPC-A&E.")]
	[GeneratedTestCategory("OpcClassic")]
	[GeneratedTestCategory("OpcAlarmsAndEvents")]
	[Guid("C6416BB5-233D-4783-A01F-1F9201BF18CA")]
	[InterfaceKind(ComInterfaceKind.DispatchDual)]
	[InterfaceType(ComInterfaceType.InterfaceIsDual)]
	[MembersFrom(typeof(_SizableCommonDialog))]
	[CLSCompliant(false)]
	[ComVisible(true)]
	public interface _AEDialog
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
		#endregion

		#region Own Members

		/// <summary>
		///	The selector of the client object that is used for the dialog operations.
		/// </summary>
		[NotNull]
		EasyAEClientSelector ClientSelector { [Description("The selector of the client object that is used for the dialog operations.")] get; set; }
		#endregion
	}
}
