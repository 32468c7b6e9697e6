using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Extensions.Internal;

namespace BriviNex.BaseLib.ComponentModel.Internal;

internal static class PropertyTreeNodeExtension
{
	#region Public Extension Methods

	/// <summary>
	/// Retrieves the Value property of the associated PropertyDescriptor and its associated Component object.
	/// </summary>
	[CanBeNull]
	public static object GetValue([NotNull] this PropertyTreeNode propertyTreeNode)
	{
		return propertyTreeNode.PropertyDescriptor.GetValue(propertyTreeNode.Component);
	}

	/// <summary>
	/// Determines if the value is currently the default value.
	/// </summary>
	/// <param name="propertyTreeNode">
	/// <see cref="PropertyGridTreeEntry" /> instance.
	/// </param>
	/// <returns><b>null</b> when the default value is unknown, or <b>true</b> when the value is the default value, <b>false</b> if it is not.</returns>
	public static bool? IsAtDefault([NotNull] this PropertyTreeNode propertyTreeNode)
	{
		var propertyDescriptor = propertyTreeNode.PropertyDescriptor;

		// Skip derived property descriptors
		var actualPropertyDescriptor = propertyDescriptor;
		// Unwraps any nesting of derived descriptors so the type checks below see the innermost
		// descriptor.
		while (actualPropertyDescriptor is DerivedPropertyDescriptor derivedPropertyDescriptor)
		{
			actualPropertyDescriptor = derivedPropertyDescriptor.OriginalPropertyDescriptor;
		}

		var component = propertyTreeNode.Component;

		// Read-only reflected properties are examined through the non-public members of the property descriptor.
		if (actualPropertyDescriptor.GetType().FullName == "System.ComponentModel.ReflectPropertyDescriptor" &&
			actualPropertyDescriptor.IsReadOnly)
		{
			// Get the DefaultValue first
			if (actualPropertyDescriptor.TryGetPropertyValue("DefaultValue",
				BindingFlags.Instance |
					BindingFlags.NonPublic, out object defaultValue) != null)
			{
				return default(bool?);
			}

			// Get the "empty or no value" marker (static field "noValue") that is used when there is no default value
			if (actualPropertyDescriptor.TryGetFieldValue("noValue",
				BindingFlags.Static |
					BindingFlags.NonPublic, out object naVal) !=
				null)
			{
				return default(bool?);
			}

			// Without a default value, rely on the ShouldSerialize method of the property
			if (defaultValue == naVal)
			{
				if (actualPropertyDescriptor.TryGetPropertyValue("ShouldSerializeMethodValue",
					BindingFlags.Instance |
						BindingFlags.NonPublic, out object shouldSerializeProperty) !=
					null)
				{
					return default(bool?);
				}
				if (shouldSerializeProperty is MethodInfo method)
				{
					try
					{
						// The invocation target uses the outer descriptor's component type and
						// component, not the unwrapped one.
						var componentType = propertyDescriptor.ComponentType;
						if (componentType != null)
						{
							var invocationTarget = TypeDescriptor.GetAssociation(componentType, component);
							// A ShouldSerialize result of false means the value is at its default,
							// hence the negation.
							return !(bool)method.Invoke(invocationTarget, null);
						}
					}
					catch
					{
					}
				}
				// Reached when there is no usable ShouldSerialize method, the component type is
				// null, or the call failed; the value is then treated as not at default.
				return false;
			}

			if (actualPropertyDescriptor.TryInvokeMethod("GetValue", BindingFlags.Instance | BindingFlags.Public,
				new[]
				{
					(propertyDescriptor.ComponentType == null) ? null : TypeDescriptor.GetAssociation(propertyDescriptor.ComponentType, component)
				},
				out object value) !=
				null)
			{
				return default(bool?);
			}

			// Compare the current value with the default value
			return Equals(defaultValue, value);
		}

		// Other property descriptors decide through their ShouldSerializeValue method.
		return !propertyDescriptor.ShouldSerializeValue(component);
	}

	/// <summary>
	/// Sequence starting with this property tree node and ending in the root,
	/// returning all the nodes along the way.
	/// </summary>
	/// <param name="propertyTreeNode">
	/// <see cref="PropertyTreeNode" /> instance.
	/// </param>
	/// <returns>Enumerable sequence of path to root nodes.</returns>
	[NotNull]
	public static IEnumerable<PropertyTreeNode> PathToRoot([NotNull] this PropertyTreeNode propertyTreeNode)
	{
		PropertyTreeNode? current = propertyTreeNode;
		while (current != null)
		{
			yield return current;
			current = current.Parent;
		}
	}

	/// <summary>
	/// Determines if the value can persist to source code using
	/// the ShouldSerializeValue methodology.
	/// </summary>
	public static bool ShouldSerializeValue([NotNull] this PropertyTreeNode propertyTreeNode)
	{
		return propertyTreeNode.PropertyDescriptor.ShouldSerializeValue(propertyTreeNode.Component);
	}

	/// <summary>
	/// Determines if the property should be shown in the property browser.
	/// </summary>
	public static bool? ShouldShow([NotNull] this PropertyTreeNode propertyTreeNode)
	{
		var propertyDescriptor = propertyTreeNode.PropertyDescriptor;

		// Skip derived property descriptors
		var actualPropertyDescriptor = propertyDescriptor;
		while (actualPropertyDescriptor is DerivedPropertyDescriptor derivedPropertyDescriptor)
		{
			actualPropertyDescriptor = derivedPropertyDescriptor.OriginalPropertyDescriptor;
		}

		// An IsValueEvident attribute takes precedence: an evident value is not shown.
		var attribute = actualPropertyDescriptor.Attributes.Cast<Attribute>().FirstOrDefault(
			attr => attr is IsValueEvidentAttribute
		);

		if (attribute != null)
			return !((IsValueEvidentAttribute)attribute).IsValueEvident;

		if (actualPropertyDescriptor.GetType().FullName == "System.ComponentModel.ReflectPropertyDescriptor")
		{
			// Asked of the outer descriptor; a null answer falls back to serialization visibility
			// of the inner one.
			var shouldShowValueNullable = propertyDescriptor.ShouldShowValue(propertyTreeNode.Component);
			if (shouldShowValueNullable != null)
			{
				return shouldShowValueNullable.Value;
			}

			return actualPropertyDescriptor.SerializationVisibility != DesignerSerializationVisibility.Hidden;
		}

		// Descriptors of any other kind without the attribute are always shown.
		return true;
	}

	#endregion
}
