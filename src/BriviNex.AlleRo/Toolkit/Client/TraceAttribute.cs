using JetBrains.Annotations;

namespace BriviNex.EasyOpc.UA.Toolkit.Client;

/// <summary>
/// Marks a method for call tracing: <see cref="Extensions"/> holds the trace options, and <see cref="Include"/> the
/// comma-separated members whose values are traced with the call.
/// </summary>
/// <remarks>
/// A marker only; the attribute carries the settings and has no behavior of its own.
/// </remarks>
[AttributeUsage(AttributeTargets.Method, Inherited = false)]
internal sealed class TraceAttribute : Attribute
{
	/// <summary>
	/// The trace options, comma separated.
	/// </summary>
	[CanBeNull]
	public string Extensions { get; set; }

	/// <summary>
	/// The members whose values are traced with the call, comma separated.
	/// </summary>
	[CanBeNull]
	public string Include { get; set; }
}
