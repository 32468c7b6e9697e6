using System.Runtime.InteropServices;

namespace BriviNex.BaseLib.Forms
{
    /// <summary>
    /// An event handler for event <see cref="BalloonWindow.Closed"/>.
    /// </summary>
    [ComVisible(false)]
    public delegate void BalloonWindowClosedEventHandler();
}
