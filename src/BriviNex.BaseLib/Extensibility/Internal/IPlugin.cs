using System.ComponentModel.Design;

using BriviNex.BaseLib.Annotations;

namespace BriviNex.BaseLib.Extensibility.Internal;

/// <summary>
/// An interface to be supported by a plug-in.
/// </summary>
[ComVisible(false)]
public interface IPlugin
{
	/// <summary>
	/// Activates the plug-in.
	/// </summary>
	/// <param name="serviceProvider">A service provider giving access to environment.</param>
	/// <param name="serviceContainer">A service container into which to register the plug-ins services.</param>
	/// <remarks>
	/// The plug-in can use the service provider to obtain access to the environment, such as
	/// the <see cref="IPluginHost"/> interface of the host, or the
	/// <see cref="IPluginManagement"/> interface of its plug-in management facility.
	/// </remarks>
	void Activate([NotNull] IServiceProvider serviceProvider, [NotNull] IServiceContainer serviceContainer);
}
