/*
 * Maps a message box icon value to the matching system icon, so a dialog can show the same image
 * as MessageBox.
 */
using System.Drawing;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using JetBrains.Annotations;

namespace BriviNex.BaseLib.Forms.Extensions
{

[ComVisible(false)]
public static class MessageBoxIconExtension
{
    [CanBeNull]
    public static Icon ToIcon(this MessageBoxIcon messageBoxIcon)
    {
        switch (messageBoxIcon)
        {
            // Hand shares its value with Error and Stop, so those values also match this case; in
            // the same way Exclamation covers Warning and Asterisk covers Information.
            case MessageBoxIcon.Hand:
                return SystemIcons.Error;

            case MessageBoxIcon.Question:
                return SystemIcons.Question;

            case MessageBoxIcon.Exclamation:
                return SystemIcons.Warning;

            case MessageBoxIcon.Asterisk:
                return SystemIcons.Information;

            // None and any other value return null, meaning no icon.
            default:
                return null;
        }
    }
}

}
