using JetBrains.Annotations;
using BriviNex.BaseLib.Timing;

namespace BriviNex.EasyOpc.UA.Toolkit.Sdk;

/// <summary>
/// Statistics about a <see cref="NodeManager"/>.
/// </summary>
internal class NodeManagerStatistics
{
	#region Public Instance Properties

	/// <summary>
	/// Gets polling statistics.
	/// </summary>
	[NotNull]
	public PeriodicActionStatistics PollingStatistics { get; } = new();

	#endregion
}
