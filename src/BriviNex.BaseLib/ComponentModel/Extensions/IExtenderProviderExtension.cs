using System.ComponentModel;
using JetBrains.Annotations;
using BriviNex.BaseLib.Diagnostics;

namespace BriviNex.BaseLib.ComponentModel.Extensions;

/// <summary>
/// Extension methods for <see cref="IExtenderProvider"/>.
/// </summary>
[ComVisible(false)]
public static class IExtenderProviderExtension
{
	/// <summary>
	/// Gets the names of the extender properties (declared by <see cref="ProvidePropertyAttribute"/>) that the extender
	/// provider provides to an object.
	/// </summary>
	/// <param name="extenderProvider">The extender provider.</param>
	/// <param name="extendee">The object being extended.</param>
	/// <returns>The property names; none when the provider cannot extend the object.</returns>
	[NotNull, ItemNotNull]
	public static IEnumerable<string> GetExtendedPropertyNames([NotNull] this IExtenderProvider extenderProvider, [NotNull] object extendee)
	{
		Always.RequiresNotNull(extenderProvider, nameof(extenderProvider));
		Always.RequiresNotNull(extendee, nameof(extendee));

		if (!extenderProvider.CanExtend(extendee))
			return Enumerable.Empty<string>();
		Type extendeeType = extendee.GetType();
		return TypeDescriptor.GetAttributes(extenderProvider).OfType<ProvidePropertyAttribute>()
			.Where(attribute => Type.GetType(attribute.ReceiverTypeName, throwOnError: false)?.IsAssignableFrom(extendeeType) == true)
			.Select(attribute => attribute.PropertyName)
			.ToList();
	}
}
