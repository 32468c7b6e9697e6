/*
 * Lets a pane's owner read and change that pane's on/off state and set its size.
 */
using System.Drawing;

using JetBrains.Annotations;

namespace BriviNex.BaseLib.Forms.Browsing.Parts
{
    internal interface IPaneOwner
    {
        bool IsTurnedOnOff([NotNull] IPaneDescriptor pane);
        void SetSize([NotNull] IPaneDescriptor pane, Size size);
        void TurnOnOff([NotNull] IPaneDescriptor pane, bool onOff);
    }
}
