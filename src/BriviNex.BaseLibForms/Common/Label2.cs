using System;
using System.ComponentModel;
using System.Drawing;
using System.Runtime.InteropServices;
using System.Windows.Forms;

using JetBrains.Annotations;

using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Testing;

namespace BriviNex.BaseLib.Forms.Common
{

////////////////////////////////////////////////////////////////////////////////////////////////////
/// <summary>
/// An improved Windows label control that can draw a border.
/// </summary>
////////////////////////////////////////////////////////////////////////////////////////////////////

[ComVisible(false)]
[Designable]
[DisplayName("Label 2")]
[ToolboxItem(false)]
[Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
public class Label2: Label
{
    /// <summary>
    /// Taken from a fresh label so the default border color follows whatever fore color the
    /// framework gives a plain label, instead of a hard-coded value.
    /// </summary>
    private static readonly Color DefaultBorderColor = new Label().ForeColor;

    ////////////////////////////////////////////////////////////////////////////////////////////////////
    /// <summary>
    /// Gets or sets the color of the border.
    /// </summary>
    /// 
    /// <value>
    /// The color of the border.
    /// </value>
    ////////////////////////////////////////////////////////////////////////////////////////////////////

    [Description("The border color.")]
    [DisplayName("Border Color")]
    public Color BorderColor { get; set; } = DefaultBorderColor;

    ////////////////////////////////////////////////////////////////////////////////////////////////////
    /// <summary>
    /// Gets or sets the button border style.
    /// </summary>
    /// 
    /// <value>
    /// The button border style.
    /// </value>
    ////////////////////////////////////////////////////////////////////////////////////////////////////

    [DefaultValue(ButtonBorderStyle.None)]
    [Description("The border style.")]
    [DisplayName("Button Border Style")]
    public ButtonBorderStyle ButtonBorderStyle { get; set; }

    ////////////////////////////////////////////////////////////////////////////////////////////////////
    /// <summary>
    /// Gets or sets the preferred size adjustment.
    /// </summary>
    /// 
    /// <value>
    /// The preferred size adjustment.
    /// </value>
    ////////////////////////////////////////////////////////////////////////////////////////////////////

    [Description("How to adjust the preferred size.")]
    [DisplayName("Preferred Size Adjustment")]
    public Size PreferredSizeAdjustment { get; set; }

    ////////////////////////////////////////////////////////////////////////////////////////////////////
    /// <summary>
    /// Retrieves the size of a rectangular area into which a control can be fitted.
    /// </summary>
    /// <param name="proposedSize">The proposed size of the area.</param>
    /// <returns>
    /// An ordered pair of type <see cref="T:System.Drawing.Size"></see> representing the width and height of a
    /// rectangle.
    /// </returns>
    ////////////////////////////////////////////////////////////////////////////////////////////////////

    public override Size GetPreferredSize(Size proposedSize)
    {
        // The adjustment is added after the base size is measured, so a value of (4, 2) turns a
        // measured 60x15 into 64x17; negative parts shrink the size.
        return base.GetPreferredSize(proposedSize) + PreferredSizeAdjustment;
    }

    ////////////////////////////////////////////////////////////////////////////////////////////////////
    /// <summary>
    /// Raises the <see cref="E:System.Windows.Forms.Control.Paint" /> event.
    /// </summary>
    /// <param name="e"> A <see cref="T:System.Windows.Forms.PaintEventArgs"></see> that contains the event data.</param>
    ////////////////////////////////////////////////////////////////////////////////////////////////////

    protected override void OnPaint([NotNull] PaintEventArgs e)
    {
        // The argument is checked before the base call so a null argument fails here rather than
        // inside the framework painting code.
        Diagnostics.Always.RequiresNotNull(e, nameof(e));

        // The text is drawn first so the border painted afterwards lies on top of it.
        base.OnPaint(e);

        // With no border style nothing more is drawn, so BorderColor has no visible effect in that
        // case.
        if (ButtonBorderStyle == ButtonBorderStyle.None)
            return;

        // Windows Forms cannot draw the border around the label, so do it here
        ControlPaint.DrawBorder(e.Graphics, DisplayRectangle, BorderColor, ButtonBorderStyle);
    }

    // -----

    private bool ShouldSerializeBorderColor()
    {
        // The designer writes the color only when it differs from the plain label default, keeping
        // generated code short.
        return BorderColor != DefaultBorderColor;
    }

    // -----

    private void ResetBorderColor()
    {
        // Restores the same default that ShouldSerializeBorderColor compares against; the two must
        // stay in step.
        BorderColor = DefaultBorderColor;
    }

    // -----

    private bool ShouldSerializePreferredSizeAdjustment()
    {
        // An empty adjustment means no change to the preferred size, so it is not written by the
        // designer.
        return PreferredSizeAdjustment != Size.Empty;
    }

    // -----

    private void ResetPreferredSizeAdjustment()
    {
        PreferredSizeAdjustment = Size.Empty;
    }

    // -----
}

}
