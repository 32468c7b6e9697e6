using System.Diagnostics.CodeAnalysis;
using System.Security;
using System.Windows.Forms;

using BriviNex.BaseLib.Annotations;

namespace BriviNex.BaseLib.Forms
{
	/// <summary>
	/// A TabPage with no flickering.
	/// </summary>
	[Designable]
	[SuppressMessage("BriviNex.VSI", "CX5211:DesignableTypeBaseDesignable")]
	internal class TabPageNoFlicker : TabPage
	{
		public TabPageNoFlicker()
		{
			// Uses OptimizedDoubleBuffer, unlike the tab control, and sets it even in the
			// designer.
			this.SetStyle(ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer, true);
			// Needed so that OnNotifyMessage receives messages and the WM_ERASEBKGND filter below can
			// apply.
			this.SetStyle(ControlStyles.EnableNotifyMessage, true);
		}

		[SecuritySafeCritical]
		[SuppressMessage("Microsoft.Security", "CA2122:DoNotIndirectlyExposeMethodsWithLinkDemands")]
		protected override void OnNotifyMessage(Message m)
		{
			//Filter out the WM_ERASEBKGND message
			if (m.Msg != Common.NativeMethods.WM_ERASEBKGND)
			{
				base.OnNotifyMessage(m);
			}
		}
	}
}
