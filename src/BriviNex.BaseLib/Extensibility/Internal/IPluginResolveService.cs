using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.OperationModel.Generic;

namespace BriviNex.BaseLib.Extensibility.Internal;

/// <summary>
/// Protocol of a service used to resolve a plug-in from its URI string.
/// </summary>
[ComVisible(false)]
public interface IPluginResolveService
{
	/// <summary>
	/// Tries to resolve a plug-in given its URI string.
	/// </summary>
	/// <param name="uriString">URI string of the plug-in to resolve.</param>
	[CanBeNull]
	ValueResult<IPlugin> ResolvePlugin([NotNull] string uriString);
}
