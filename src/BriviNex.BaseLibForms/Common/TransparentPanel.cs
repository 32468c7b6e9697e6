using System.ComponentModel;
using System.Windows.Forms;

using BriviNex.BaseLib.Annotations;

namespace BriviNex.BaseLib.Forms.Common
{
	/// <summary>
	/// Transparent alternative of the standard <see cref="Panel"/>.
	/// </summary>
	[Designable, DisplayName("Transparent Panel"), ToolboxItem(false)]
	internal sealed class TransparentPanel : Panel
	{
		/// <summary>
		/// Initializes a new instance of the <see cref="TransparentPanel"/> class.
		/// </summary>
		public TransparentPanel()
		{
			// Buffered painting with a full repaint on resize keeps the transparent surface from
			// showing stale content after size changes.
			this.DoubleBuffered = true;
			this.ResizeRedraw = true;
		}

		/// <summary>
		/// Gets the required creation parameters when the control handle is created.
		/// </summary>
		protected override CreateParams CreateParams
		{
			get
			{
				CreateParams baseValue = base.CreateParams;
				// The style is read when the window handle is created, so it makes siblings paint
				// first and this panel draws over them.
				baseValue.ExStyle |= (int) ExtendedWindowStyles.WS_EX_TRANSPARENT;
				return baseValue;
			}
		}
	}
}
