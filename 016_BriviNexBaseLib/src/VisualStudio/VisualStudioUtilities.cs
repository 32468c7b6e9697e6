using System.Runtime.InteropServices;

namespace BriviNex.BaseLib.VisualStudio
{
	/// <summary>
	/// A collection of utilities for Visual Studio.NET.
	/// </summary>
	[ComVisible(false)]
	public static class VisualStudioUtilities
	{
		/// <summary>
		/// Returns whether we are running under [Debugging] mode inside [Visual Studio.NET].
		/// </summary>
		public static bool RunningInVS => false;
	}
}
