using BriviNex.BaseLib.Diagnostics;

namespace BriviNex.BaseLib.ComponentModel.Internal;

/// <summary>
/// Extension methods for <see cref="IComponent"/>.
/// </summary>
[ComVisible(false)]
public static class IComponentExtension
{
	/// <summary>
	/// Gets the name of the site of the component.
	/// </summary>
	/// <param name="component">The component (self).</param>
	/// <returns>The name of the component's site, or <b>null</b> if the component is not sited.</returns>
	[CanBeNull]
	public static string? GetSiteName([NotNull] this IComponent component)
	{
		Always.RequiresNotNull(component, nameof(component));

		return component.Site?.Name;
	}
}
