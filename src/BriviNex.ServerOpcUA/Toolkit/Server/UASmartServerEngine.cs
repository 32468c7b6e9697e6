namespace BriviNex.EasyOpc.UA.Toolkit.Server;

/// <summary>
/// Engine variant that adds no behavior of its own. The parameterless constructor supplies the null
/// service provider, and the other constructor rejects a null provider before the base engine sees
/// it.
/// </summary>
internal class UASmartServerEngine : UAServerEngine
{
	#region Construction and Destruction

	/// <summary>
	/// Creates the instance.
	/// </summary>
	protected UASmartServerEngine()
		: this(BriviNex.BaseLib.Internal.NullServiceProvider.Instance)
	{
	}

	/// <summary>
	/// Creates the instance.
	/// </summary>
	/// <param name="serviceProvider">
	/// A service provider that supplies access to services to be used by the instance.
	/// </param>
	protected UASmartServerEngine(
		[JetBrains.Annotations.NotNull]
		System.IServiceProvider serviceProvider)
		: base(BriviNex.BaseLib.Diagnostics.Check.PassThroughNonNull(serviceProvider, nameof(serviceProvider)))
	{
	}

	#endregion
}
