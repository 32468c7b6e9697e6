using System.Runtime.InteropServices;
using System.Windows.Forms;
using JetBrains.Annotations;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Forms.Common;

namespace BriviNex.BaseLib.Forms.Extensions
{
[ComVisible(false)]
public static class FormExtension
{
    /// <summary>
    /// When enabled, a user close hides the form instead of disposing it so it can be shown again;
    /// calling with true twice attaches the handler twice.
    /// </summary>
    public static void SetHideOnUserClose([NotNull] this Form form, bool enable)
    {
        Always.RequiresNotNull(form, nameof(form));

        if (enable)
            form.FormClosing += FormOnFormClosing;
        else
            form.FormClosing -= FormOnFormClosing;
    }



    public static void ShowAndActivate([NotNull] this Form form)
    {
        Always.RequiresNotNull(form, nameof(form));

        // Show alone may leave the form behind other windows; Activate brings it to the front.
        form.Show();
        form.Activate();
    }



    /// <summary>
    /// Shows the form modally with a raw window handle as owner, after shrinking it to fit the
    /// screen.
    /// </summary>
    public static DialogResult ShowDialog([NotNull] this Form form, System.IntPtr hwndOwner)
    {
        Always.RequiresNotNull(form, nameof(form));

        form.SizeToWorkingArea();
            // We need to call this; otherwise, even if you set MaximumSize in the code to a fixed value,
            // it will get overridden to the full monitor size if AutoScaleMode is set to something else
            // than None, in the .Designer.cs file (which is typical).

        return form.ShowDialog(Win32Window.FromIntPtr(hwndOwner));
    }



    /// <summary>
    /// Only shrinks, never enlarges; size is clamped to the primary screen's working area, which
    /// excludes the taskbar.
    /// </summary>
    public static void SizeToWorkingArea([NotNull] this Form form)
    {
        Always.RequiresNotNull(form, nameof(form));

        var screen = Screen.PrimaryScreen;
        if (screen is null)
            return;

        var rectangle = screen.WorkingArea;
        if (form.Width > rectangle.Width)
            form.Width = rectangle.Width;
        if (form.Height > rectangle.Height)
            form.Height = rectangle.Height;
    }



    private static void FormOnFormClosing([NotNull] object sender, [NotNull] FormClosingEventArgs formClosingEventArgs)
    {
        // Only user-initiated closes are turned into a hide; closes from shutdown or
        // Application.Exit still go through.
        if (formClosingEventArgs.CloseReason == CloseReason.UserClosing)
        {
            formClosingEventArgs.Cancel = true;
            ((Form)sender).Hide();
        }
    }

}

}
