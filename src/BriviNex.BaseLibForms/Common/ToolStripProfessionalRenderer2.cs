using System.Drawing;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Testing;

namespace BriviNex.BaseLib.Forms.Common
{

// ReSharper disable once InconsistentNaming
// ReSharper disable once RedundantNameQualifier
[ComVisible(false)]
[Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
// ReSharper disable once ClassTooBig
[System.Diagnostics.CodeAnalysis.SuppressMessage("ReSharper", "ClassTooBig", Justification = "Maintenance compatibility with framework code that is too big.")]
public class ToolStripProfessionalRenderer2 : ToolStripProfessionalRenderer
{
    protected override void OnRenderButtonBackground(ToolStripItemRenderEventArgs e)
    {
        Always.RequiresNotNull(e, nameof(e));

        // Draw original background first
        base.OnRenderButtonBackground(e);

        // This is done to provide more visual feedback when the button is checkable and checked.
        // Normally, when using the built-in Counda renderer or others, the button just doesn't seem pressed because
        // the colors used are not taking advantage of the Checked and Selected states provided by the framework.
        var btn = e.Item as ToolStripButton;
        // Only toggle buttons that are currently checked get the extra fill; plain buttons keep
        // the base rendering.
        if (btn != null && btn.CheckOnClick && btn.Checked)
        {
            // Using Inset method does not work very well, so let's do it manually
            var fillRect = new Rectangle(Point.Empty, e.Item.Size);
            // A one pixel inset leaves the border from the base renderer visible around the fill.
            fillRect.Inflate(-1, -1);
            var g = e.Graphics;
            // Painted after the base background so the button's own BackColor covers it and marks
            // the checked state.
            using (var sb = new SolidBrush(btn.BackColor))
            {
                g.FillRectangle(sb, fillRect);
            }
        }
    }
}

}
