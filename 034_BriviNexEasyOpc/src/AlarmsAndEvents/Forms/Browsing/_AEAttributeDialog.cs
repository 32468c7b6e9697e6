using System;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using System.ComponentModel;
using BriviNex.BaseLib.Collections.Specialized;
using JetBrains.Annotations;

namespace BriviNex.EasyOpc.AlarmsAndEvents.Forms.Browsing
{
	/// <summary>
	/// A COM-interop friendly opaque interface for <see cref="AEAttributeDialog"/>.
	/// </summary>
	[ComVisible(true)]
	[CLSCompliant(false)]
	[Guid("019C5F1A-43E9-4f3a-B84A-819D5582B2CB")]
	public interface _AEAttributeDialog
	{
		// Properties

		/// <summary>
		/// Gets the human readable description of browser target.
		/// </summary>
		string DisplayString { get; }

		/// <summary>
		/// Event attribute ID.
		/// </summary>
		int AttributeId { get; set; }

		/// <summary>
		/// A collection of attribute Ids.
		/// </summary>
		[Browsable(false)]
		[NotNull]
		Int32Collection AttributeIds { get; set; }

		/// <summary>
		/// Event category ID.
		/// </summary>
		int CategoryId { get; set; }

		/// <summary>
		/// The name of the size factor used by the dialog.
		/// </summary>
		string SizeFactorName { get; set; }

		// Methods

		/// <summary>
		/// Gets the type of this instance.
		/// </summary>
		/// <returns></returns>
		[NotNull]
		System.Type GetType();

		/// <summary>
		/// A place to hold user-defined data.
		/// </summary>
		object Tag { get; set; }

		/// <summary>
		/// Displays a common dialog box that has the specified owner.
		/// </summary>
		/// <param name="owner">
		/// Any object that implements <see cref="IWin32Window"/> that represents the top-level
		/// window that will own the modal dialog box.
		/// </param>
		/// <remarks>
		/// <para>
		/// This variant is typically used when the dialog box is driven from non-Visual-Basic clients.
		/// </para>
		/// <para>
		/// The return value indicates the status code. The typical standard status codes are: OK (=1) and Cancel (=2). <see cref="MessageBox"/> defines additional values.
		/// </para>
		/// </remarks>
		DialogResult ShowDialog(IWin32Window owner);
	}
}
