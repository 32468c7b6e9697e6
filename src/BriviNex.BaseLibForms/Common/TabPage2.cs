/*
 * A tab page that turns on double-buffered painting and message notification, and stores a tab
 * font and fore color. Setting either one reassigns Text to itself so the tab is redrawn. Both
 * constructors apply the same styles, and the text constructor first passes its argument through
 * PassThroughNonNull. Notify messages other than background-erase are forwarded to the base
 * handler.
 */
using System;
using System.Windows.Forms;

using JetBrains.Annotations;

namespace BriviNex.BaseLib.Forms.Common;

[BriviNex.BaseLib.Annotations.Designable]
[System.ComponentModel.DisplayName("Tab Page 2")]
[System.Runtime.InteropServices.ComVisible(false)]
[BriviNex.BaseLib.Testing.Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
public class TabPage2 : System.Windows.Forms.TabPage
{
    public TabPage2()
    {
        // AllPaintingInWmPaint with OptimizedDoubleBuffer paints through an off-screen buffer and
        // skips a separate background erase, which reduces flicker.
        this.SetStyle(ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer, true);
        // Needed so the control calls OnNotifyMessage below for each message it receives.
        this.SetStyle(ControlStyles.EnableNotifyMessage, true);
    }

    public TabPage2([NotNull] string text)
        : base(BriviNex.BaseLib.Diagnostics.Always.PassThroughNonNull(text))
    {
        // Repeats the default constructor's setup, so any style change must be made in both
        // constructors.
        this.SetStyle(ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer, true);
        this.SetStyle(ControlStyles.EnableNotifyMessage, true);
    }

    /// <summary>
    /// Null is the default and means no tab-specific font is set.
    /// </summary>
    [CanBeNull]
    [System.ComponentModel.Description("Gets or sets font of tab.")]
    [System.ComponentModel.DisplayName("Tab Font")]
    [System.ComponentModel.RefreshProperties(System.ComponentModel.RefreshProperties.Repaint)]
    [System.ComponentModel.DefaultValue(null)]
    public System.Drawing.Font TabFont
    {
        get => _tabFont;
        set
        {
            _tabFont = value;
            this.Text = this.Text; // Force redraw
        }
    }

    /// <summary>
    /// Color.Empty is the designer default, so an unset color is not serialized.
    /// </summary>
    [System.ComponentModel.Description("Gets or sets fore color of tab.")]
    [System.ComponentModel.DisplayName("Tab Fore Color")]
    [System.ComponentModel.RefreshProperties(System.ComponentModel.RefreshProperties.Repaint)]
    [System.ComponentModel.DefaultValue(typeof(System.Drawing.Color), "Empty")]
    public System.Drawing.Color TabForeColor
    {
        get => _tabForeColor;
        set
        {
            _tabForeColor = value;
            this.Text = this.Text; // Force redraw
        }
    }

    [System.Security.SecuritySafeCritical]
    protected override void OnNotifyMessage(System.Windows.Forms.Message m)
    {
        // Filter out WM_ERASEBKGND
        if (m.Msg != WmEraseBkgnd)
            base.OnNotifyMessage(m);
    }

    private const int WmEraseBkgnd = 0x0014;

    [CanBeNull]
    private System.Drawing.Font _tabFont;
    private System.Drawing.Color _tabForeColor;

}
