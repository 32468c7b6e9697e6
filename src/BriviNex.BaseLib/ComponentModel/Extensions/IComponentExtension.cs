using System.ComponentModel;
using System.ComponentModel.Design;
using JetBrains.Annotations;
using BriviNex.BaseLib.Diagnostics;

namespace BriviNex.BaseLib.ComponentModel.Extensions;

/// <summary>
/// Extension methods for <see cref="IComponent"/>.
/// </summary>
[ComVisible(false)]
public static class IComponentExtension
{
	/// <summary>
	/// Gets a service from the site of the component.
	/// </summary>
	/// <typeparam name="TService">The type of the service.</typeparam>
	/// <param name="component">The component.</param>
	/// <returns>The service; <c>null</c> when the component is not sited, or its site does not provide the service.</returns>
	[CanBeNull]
	public static TService? GetSiteService<TService>([NotNull] this IComponent component)
		where TService : class
	{
		Always.RequiresNotNull(component);

		return component.Site?.GetService(typeof(TService)) as TService;
	}

	/// <summary>
	/// Determines whether the component is hosted in a designer: its site is in design mode, or provides a designer host.
	/// </summary>
	/// <param name="component">The component.</param>
	/// <returns><c>true</c> if the component is hosted in a designer; <c>false</c> otherwise (including when it is not sited).</returns>
	public static bool GetHostDesignMode([NotNull] this IComponent component)
	{
		Always.RequiresNotNull(component);

		ISite? site = component.Site;
		return site != null && (site.DesignMode || site.GetService(typeof(IDesignerHost)) != null);
	}
}
