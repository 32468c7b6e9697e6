/*
 * Tab control that, when not in design mode, turns on buffered painting and message notification
 * in its constructor, then lets OnNotifyMessage pass every notification to the base class except
 * the one message code it filters.
 */
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.InteropServices;
using System.Security;
using System.Windows.Forms;

using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Testing;

namespace BriviNex.BaseLib.Forms
{
	/// <summary>
	/// A TabControl with no flickering.
	/// </summary>
	[ToolboxItem(false)]
	[SuppressMessage("BriviNex.VSI", "CX5211:DesignableTypeBaseDesignable")]
	[Designable]
	[ComVisible(false)]
	[Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.35.1173.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
	public class TabControlNoFlicker : TabControl
	{
		/// <summary>
		/// Constructor.
		/// </summary>
		public TabControlNoFlicker()
		{
			if (!DesignMode)
			{
				// With both styles, painting happens only in WM_PAINT and is drawn to an
				// off-screen buffer before being shown.
				this.SetStyle(ControlStyles.AllPaintingInWmPaint | ControlStyles.DoubleBuffer, true);
				// Without this style, WinForms never calls OnNotifyMessage, so the override below
				// would have no effect.
				this.SetStyle(ControlStyles.EnableNotifyMessage, true);
			}
		}

		[SuppressMessage("Microsoft.Security", "CA2122:DoNotIndirectlyExposeMethodsWithLinkDemands")]
		[SecuritySafeCritical]
		protected override void OnNotifyMessage(Message m)
		{
			//Filter out the WM_ERASEBKGND message
			if (m.Msg != 0x14)
			{
				// Only messages that differ from the filtered code reach the base notification
				// handler.
				base.OnNotifyMessage(m);
			}
		}
	}
}
