/*
 * Describes a pane with the layout members of a Windows Forms control, plus an optional IPaneOwner
 * and an on/off state that OnOff only reads and TurnOnOff changes.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

using JetBrains.Annotations;

namespace BriviNex.BaseLib.Forms.Browsing.Parts
{
    internal interface IPaneDescriptor
    {
        DockStyle Dock { get; set; }
        bool Enabled { get; set; }
        int Height { get; set; }
        Size MinimumSize { get; }
        [NotNull]
        string Name { get; }
        bool OnOff { get; }
        [CanBeNull]
        IPaneOwner Owner { get; set; }
        Padding Padding { get; set; }
        Size Size { get; set; }
        bool Visible { get; set; }
        int Width { get; set; }

        event EventHandler VisibleChanged;

        void TurnOnOff(bool onOff);
    }
}
