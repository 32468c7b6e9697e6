namespace BriviNex.BaseLib.Interaction;

/// <summary>
/// A system interaction that passes each interaction on to all of its inner system interactions, in order.
/// </summary>
[CLSCompliant(true)]
[ComVisible(false)]
public class CompositeSystemInteraction : ISystemInteraction
{
	/// <summary>
	/// Initializes a new instance with the given inner system interactions.
	/// </summary>
	/// <param name="systemInteractions">The inner system interactions.</param>
	public CompositeSystemInteraction([NotNull, ItemNotNull] IEnumerable<ISystemInteraction> systemInteractions)
	{
		Always.RequiresAllNotNull(systemInteractions, nameof(systemInteractions));

		_systemInteractions = systemInteractions.ToArray();
	}

	/// <summary>
	/// Reports a fault through all inner system interactions.
	/// </summary>
	public void Fault(IServiceProvider serviceProvider, string title, object? faultObject)
	{
		Always.RequiresNotNull(serviceProvider, nameof(serviceProvider));
		Always.RequiresNotNull(title, nameof(title));

		foreach (ISystemInteraction systemInteraction in _systemInteractions)
			systemInteraction.Fault(serviceProvider, title, faultObject);
	}

	/// <summary>
	/// Reports a warning through all inner system interactions.
	/// </summary>
	public void Warning(IServiceProvider serviceProvider, string title, object? faultObject)
	{
		Always.RequiresNotNull(serviceProvider, nameof(serviceProvider));
		Always.RequiresNotNull(title, nameof(title));

		foreach (ISystemInteraction systemInteraction in _systemInteractions)
			systemInteraction.Warning(serviceProvider, title, faultObject);
	}

	/// <summary>
	/// Creates a composite of clones of the inner system interactions.
	/// </summary>
	public object Clone() =>
		new CompositeSystemInteraction(_systemInteractions.Select(systemInteraction => (ISystemInteraction)systemInteraction.Clone()));

	[NotNull, ItemNotNull]
	private readonly ISystemInteraction[] _systemInteractions;
}
