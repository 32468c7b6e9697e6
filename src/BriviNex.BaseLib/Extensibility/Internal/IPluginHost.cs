using System.ComponentModel.Design;

using BriviNex.BaseLib.Annotations;

namespace BriviNex.BaseLib.Extensibility.Internal;

/// <summary>
/// An interface to be implemented by a host that maintains plug-ins.
/// </summary>
[ComVisible(false)]
public interface IPluginHost
{
	/// <summary>
	/// Activates all plug-ins.
	/// </summary>
	/// <param name="serviceProvider">A service provider giving access to environment.</param>
	/// <param name="serviceContainer">A service container into which to register the plug-ins services.</param>
	/// <remarks>
	/// <para>
	/// This method activates all enabled plug-ins contained in a plug-in management facility.
	/// It is usually called by an implementation of a specific <see cref="IPlugin"/> interface,
	/// taking a host-specific <see cref="IPluginHost"/> interface reference from the service provider
	/// parameter passed into the <see cref="IPlugin.Activate"/> method.
	/// </para>
	/// </remarks>
	void ActivatePlugins([NotNull] IServiceProvider serviceProvider, [NotNull] IServiceContainer serviceContainer);
}
