using BriviNex.BaseLib.Diagnostics;

namespace BriviNex.BaseLib.ComponentModel.Internal;

/// <summary>
/// Extension methods for <see cref="PropertyDescriptor"/>.
/// </summary>
[ComVisible(false)]
internal static class PropertyDescriptorExtension
{
	/// <summary>
	/// Asks the component whether the property should be shown, by calling its parameterless <c>ShouldShow</c><i>PropertyName</i>
	/// method (public or not) that returns a <see cref="bool"/>.
	/// </summary>
	/// <param name="propertyDescriptor">The property descriptor (self).</param>
	/// <param name="component">The component the property belongs to.</param>
	/// <returns>
	/// The result of the <c>ShouldShow</c><i>PropertyName</i> method, or <b>null</b> when there is no component or the
	/// component type has no such method.
	/// </returns>
	[CanBeNull]
	public static bool? ShouldShowValue([NotNull] this PropertyDescriptor propertyDescriptor, [CanBeNull] object? component)
	{
		Always.RequiresNotNull(propertyDescriptor, nameof(propertyDescriptor));

		Type? componentType = propertyDescriptor.ComponentType;
		if (component == null || componentType == null)
			return null;

		string methodName = "ShouldShow" + propertyDescriptor.Name;
		// Private methods of base classes are only found on their declaring type, so the hierarchy is walked.
		for (Type? type = componentType; type != null; type = type.BaseType)
		{
			MethodInfo? method = type.GetMethod(methodName,
				BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic,
				null, Type.EmptyTypes, null);
			if (method != null && method.ReturnType == typeof(bool))
				return (bool)method.Invoke(TypeDescriptor.GetAssociation(componentType, component), null);
		}
		return null;
	}
}
