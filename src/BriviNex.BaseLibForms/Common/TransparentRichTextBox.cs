using System.ComponentModel;
using System.Windows.Forms;

using BriviNex.BaseLib.Annotations;

namespace BriviNex.BaseLib.Forms.Common
{
	/// <summary>
	/// Transparent alternative of the standard <see cref="RichTextBox"/>.
	/// </summary>
	[Designable, DisplayName("Transparent Rich Text Box"), ToolboxItem(false)]
	internal class TransparentRichTextBox : RichTextBox
	{
		/// <summary>
		/// Gets the required creation parameters when the control handle is created.
		/// </summary>
		protected override CreateParams CreateParams
		{
			get
			{
				CreateParams baseValue = base.CreateParams;
				// Applied at handle creation; the text box paints after its siblings, so what lies
				// behind shows through.
				baseValue.ExStyle |= (int)ExtendedWindowStyles.WS_EX_TRANSPARENT;
				return baseValue;
			}
		}
	}
}
