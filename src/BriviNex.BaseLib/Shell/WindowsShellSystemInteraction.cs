using BriviNex.BaseLib.Interaction;

namespace BriviNex.BaseLib.Shell;

/// <summary>
/// A system interaction through the Windows shell: it draws the user's attention to a window (such as the console
/// window) by flashing its caption and taskbar button. A fault flashes the window until it comes to the foreground;
/// a warning flashes it a few times. With a zero window handle, nothing is done.
/// </summary>
/// <remarks>For Windows only.</remarks>
[CLSCompliant(false)]
[ComVisible(false)]
public class WindowsShellSystemInteraction : ISystemInteraction
{
	/// <summary>
	/// Initializes a new instance for the given window.
	/// </summary>
	/// <param name="windowHandle">The handle of the window; zero if none.</param>
	public WindowsShellSystemInteraction(nint windowHandle)
	{
		WindowHandle = windowHandle;
	}

	/// <summary>
	/// The handle of the window whose attention is drawn; zero if none.
	/// </summary>
	public nint WindowHandle { get; }

	/// <summary>
	/// Flashes the window until it comes to the foreground.
	/// </summary>
	public void Fault(IServiceProvider serviceProvider, string title, object? faultObject)
	{
		Always.RequiresNotNull(serviceProvider, nameof(serviceProvider));
		Always.RequiresNotNull(title, nameof(title));

		Flash(FLASHW_ALL | FLASHW_TIMERNOFG, 0);
	}

	/// <summary>
	/// Flashes the window a few times.
	/// </summary>
	public void Warning(IServiceProvider serviceProvider, string title, object? faultObject)
	{
		Always.RequiresNotNull(serviceProvider, nameof(serviceProvider));
		Always.RequiresNotNull(title, nameof(title));

		Flash(FLASHW_ALL, WarningFlashCount);
	}

	/// <summary>
	/// Creates a copy for the same window.
	/// </summary>
	public object Clone() => new WindowsShellSystemInteraction(WindowHandle);

	private const int WarningFlashCount = 3;

	// ReSharper disable InconsistentNaming
	private const uint FLASHW_ALL = 0x00000003;
	private const uint FLASHW_TIMERNOFG = 0x0000000C;
	// ReSharper restore InconsistentNaming

	private void Flash(uint flags, uint count)
	{
		if (WindowHandle == 0)
			return;

		var flashWindowInfo = new FLASHWINFO
		{
			cbSize = (uint)Marshal.SizeOf(typeof(FLASHWINFO)),
			hwnd = WindowHandle,
			dwFlags = flags,
			uCount = count,
			dwTimeout = 0,
		};
		// The return value only tells the previous caption state, so it is not needed.
		FlashWindowEx(ref flashWindowInfo);
	}

	[StructLayout(LayoutKind.Sequential)]
	// ReSharper disable once InconsistentNaming
	private struct FLASHWINFO
	{
		public uint cbSize;
		public nint hwnd;
		public uint dwFlags;
		public uint uCount;
		public uint dwTimeout;
	}

	[DllImport("user32.dll")]
	[return: MarshalAs(UnmanagedType.Bool)]
	private static extern bool FlashWindowEx(ref FLASHWINFO pwfi);
}
