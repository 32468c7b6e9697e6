using System.Runtime.InteropServices;

namespace BriviNex.BaseLib.Forms;

/// <summary>
/// Represents the method that will handle the <see cref="IBalloonStyleOptions.WindowClosed" /> event.
/// </summary>
/// <seealso cref="IBalloonStyleOptions.WindowClosed"/>
[ComVisible(false)]
public delegate void BalloonWindowClosedEventHandler();
