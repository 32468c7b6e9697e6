namespace BriviNex.BaseLib.Internal;

/// <summary>
/// Specifies when the value of an <see cref="Initialize{T}"/> object is created.
/// </summary>
[ComVisible(false)]
public enum InitializationMode
{
	/// <summary>
	/// The value is created when it is first needed.
	/// </summary>
	Lazy,

	/// <summary>
	/// The value is created in the background, starting at the construction.
	/// </summary>
	Background,

	/// <summary>
	/// The value is created at the construction, on the constructing thread.
	/// </summary>
	Eager,
}
