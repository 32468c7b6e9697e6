/*
 * Drop-down menu that can take focus when it opens and can fade itself in when shown. OnOpened
 * gives it focus when FocusOnOpen is set, and SetVisibleCore runs the fade only when showing with
 * both FocusOnOpen and UseFadeEffect on.
 */
using System;
using System.CodeDom.Compiler;
using System.ComponentModel;
using System.Threading;
using System.Windows.Forms;
using JetBrains.Annotations;
using BriviNex.BaseLib.Annotations;

namespace BriviNex.BaseLib.Forms.Common
{
[Designable]
[DisplayName("Popup Menu")]
internal class PopupMenu : ToolStripDropDownMenu
{
    /// <summary>
    /// Fade timing: opacity is raised in Frames steps, sleeping FrameDuration milliseconds between
    /// them on the calling thread. With one frame, the loop runs once and never sleeps, and
    /// TotalDuration evaluates to zero.
    /// </summary>
    private const int Frames = 1;
    private const int TotalDuration = (int)(0 * 0.000028 * 1000);
    private const int FrameDuration = TotalDuration / Frames;

    #region FocusOnOpen Property

    [Browsable(false)]
    [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
    public bool FocusOnOpen
    {
        get;
        set;
    }

    protected override CreateParams CreateParams
    {
        get
        {
            var result = base.CreateParams;
            result.ExStyle |= 0x08000000; // "Fixes" the .NET error. See http://msdn.microsoft.com/en-us/library/ms996467.aspx.
            return result;
        }
    }

    #endregion

    protected override void OnOpened([NotNull] EventArgs e)
    {
        if (this.FocusOnOpen)
        {
            this.Focus();
        }
        base.OnOpened(e);
    }

    #region FadeOut Option

    /// <summary>
    /// Defaults to the system's menu animation setting.
    /// </summary>
    [Browsable(false)]
    [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
    public bool UseFadeEffect { get; set; } = SystemInformation.IsMenuAnimationEnabled;

    protected override void SetVisibleCore(bool visible)
    {
        // The original opacity is saved before being zeroed, so the fade ends at that value.
        double opacityOriginal = this.Opacity;
        if ((visible == true) && (UseFadeEffect) && (FocusOnOpen))
        {
            // Zeroed before the base call shows the menu, so it does not appear at full opacity
            // first.
            this.Opacity = 0;
        }
        base.SetVisibleCore(visible);

        if ((visible == false) || (UseFadeEffect == false) || (FocusOnOpen == false))
            return;

        for (int i = 1; i <= Frames; i++)
        {
            if (i > 1)
            {
                Thread.Sleep(FrameDuration);
            }
            this.Opacity = (opacityOriginal * i) / Frames;

        }

        this.Opacity = opacityOriginal;
    }
    #endregion
}

}
