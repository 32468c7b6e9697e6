namespace BriviNex.BaseLib.Internal;

/// <summary>
/// The non-generic base of <see cref="Initialize{T}"/>; holds the settings used when a constructor does not
/// specify them.
/// </summary>
[ComVisible(false)]
public abstract class Initialize
{
	/// <summary>
	/// The process-wide settings for <see cref="Initialize{T}"/> objects.
	/// </summary>
	public static class Configuration
	{
		/// <summary>
		/// The initialization mode used when a constructor does not specify one. Lazy by default.
		/// </summary>
		public static InitializationMode InitializationMode { get; set; } = InitializationMode.Lazy;

		/// <summary>
		/// The priority of the background threads that create values in the <see cref="Internal.InitializationMode.Background"/>
		/// mode, or <b>null</b> for the default priority.
		/// </summary>
		public static ThreadPriority? BackgroundThreadPriority { get; set; }
	}
}
