using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Configuration.Abstract.Internal;
using BriviNex.BaseLib.Testing;

namespace BriviNex.BaseLib.Extensibility.Internal;

/// <summary>
/// Interface of a plug-in management facility.
/// </summary>
/// <remarks>
/// Methods and properties of this interface are designed so that they are easy to make a COM wrapper for.
/// </remarks>
[ComVisible(false)]
public interface IPluginManagement
{
	/// <summary>
	/// The configuration service.
	/// </summary>
	[NotNull]
	IConfigurationService ConfigurationService { get; }

	/// <summary>
	/// Plug-in setups.
	/// </summary>
	[NotNull, ItemNotNull, Testing.InvalidValue((string) null, typeof(ArgumentNullException))]
	PluginSetupCollection PluginSetups { get; set; }
}
