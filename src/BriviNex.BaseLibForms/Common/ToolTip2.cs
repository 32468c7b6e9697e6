using System.ComponentModel;
using System.Windows.Forms;

using JetBrains.Annotations;

using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Forms.Extensions;
using BriviNex.BaseLib.Forms.Krypton.Toolkit;
using BriviNex.BaseLib.Testing;

namespace BriviNex.BaseLib.Forms.Common
{
	/// <summary>
	/// Tool tip component alternative with better support for input controls containing sub controls.
	/// </summary>
    [System.Runtime.InteropServices.ComVisible(false)]
	[Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
	[Designable, DisplayName("Tooltip 2"), ToolboxItem(false)]
	public class ToolTip2 : ToolTip
	{
		/// <summary>
		/// Initializes a new instance of the <see cref="ToolTip2"/> class.
		/// </summary>
		public ToolTip2()
		{
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="ToolTip2"/> class with a specified container.
		/// </summary>
		/// <param name="container">Container of the component. Cannot be a <b>null</b> reference.
		/// </param>
		public ToolTip2(
			[NotNull] IContainer container
		)
			: base(Always.PassThroughNonNull(container, nameof(container)))
		{
		}

		/// <summary>
		/// Associates tooltip text with the specified control.
		/// </summary>
		/// <param name="control">Control to associate tooltip text with. Cannot be a <b>null</b> reference.</param>
		/// <param name="caption">Tooltip text.</param>
		public void SetToolTip([NotNull] Control control, [CanBeNull] string caption)
		{
            // Checked here, before any tooltip state changes, so a null control fails without
            // leaving a partial registration.
            Always.RequiresNotNull(control, nameof(control));

			// Called before the base registration so the caption set next already follows the
			// show-over-children setting.
			this.ShowToolTipOverChildControlsFor(control, true);

			base.SetToolTip(control, caption);

            // Krypton extension - if control has a sub control, propagate the tooltip to the sub control as well.
            if (control is IContainedInputControl containedInputControl)
            {
                // The caption goes to both the wrapper and its inner input, so hovering either
                // shows the same text.
                Control containedControl = containedInputControl.ContainedControl;
                // A contained input control may not have its inner control yet; then only the
                // wrapper gets the caption.
                if (containedControl != null)
                {
                    // Calls the base directly, so the inner control is not checked for its own
                    // contained control.
                    base.SetToolTip(containedControl, caption);
                }
            }
		}
	}
}
