using System.ComponentModel.Design;

using BriviNex.BaseLib.Diagnostics;

namespace BriviNex.BaseLib.Extensibility.Internal;

/// <summary>
/// Extension methods for <see cref="IPlugin"/>.
/// </summary>
[ComVisible(false)]
public static class IPluginExtension
{
	/// <summary>
	/// Activates the plug-in. Catches and does not propagate any exception thrown by the plug-in; it is written
	/// to the trace output instead.
	/// </summary>
	/// <param name="plugin">The plug-in (self).</param>
	/// <param name="serviceProvider">A service provider giving access to environment.</param>
	/// <param name="serviceContainer">A service container into which to register the plug-ins services.</param>
	public static void SafeActivate([NotNull] this IPlugin plugin,
		[NotNull] IServiceProvider serviceProvider, [NotNull] IServiceContainer serviceContainer)
	{
		Always.RequiresNotNull(plugin, nameof(plugin));
		Always.RequiresNotNull(serviceProvider, nameof(serviceProvider));
		Always.RequiresNotNull(serviceContainer, nameof(serviceContainer));

		try
		{
			plugin.Activate(serviceProvider, serviceContainer);
		}
		catch (Exception exception)
		{
			// One failing plug-in must not keep the others from being activated.
			Trace.TraceError("Activation of plug-in \"{0}\" failed: {1}", plugin.GetType(), exception);
		}
	}
}
