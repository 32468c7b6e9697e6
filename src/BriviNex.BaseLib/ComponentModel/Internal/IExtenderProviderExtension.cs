using BriviNex.BaseLib.Diagnostics;

namespace BriviNex.BaseLib.ComponentModel.Internal;

/// <summary>
/// Extension methods for <see cref="IExtenderProvider"/>, finding the receiver type and the Get/Set methods of an
/// extender property declared by <see cref="ProvidePropertyAttribute"/>.
/// </summary>
[ComVisible(false)]
public static class IExtenderProviderExtension
{
	/// <summary>
	/// Determines the receiver type of the extender property for the given extendee object.
	/// </summary>
	/// <param name="extenderProvider">The extender provider (self).</param>
	/// <param name="propertyName">Name of the extender property.</param>
	/// <param name="ignoreCase">Whether the property name is compared case-insensitively.</param>
	/// <param name="extendee">The object being extended.</param>
	/// <returns>The receiver type declared for the property, that the extendee is an instance of.</returns>
	[NotNull]
	[Throws(typeof(ExtenderProviderException))]
	public static Type DetermineExtendeeReceiverType([NotNull] this IExtenderProvider extenderProvider,
		[NotNull] string propertyName, bool ignoreCase, [NotNull] object extendee)
	{
		Always.RequiresNotNull(extenderProvider, nameof(extenderProvider));
		Always.RequiresNotNull(propertyName, nameof(propertyName));
		Always.RequiresNotNull(extendee, nameof(extendee));

		if (!extenderProvider.CanExtend(extendee))
			throw new ExtenderProviderException(
				$"The extender provider \"{extenderProvider.GetType()}\" cannot extend an object of type \"{extendee.GetType()}\".",
				extenderProvider);
		return extenderProvider.DetermineReceiverType(propertyName, ignoreCase, extendee.GetType());
	}

	/// <summary>
	/// Determines the receiver type of the extender property for objects of the given type.
	/// </summary>
	/// <param name="extenderProvider">The extender provider (self).</param>
	/// <param name="propertyName">Name of the extender property.</param>
	/// <param name="ignoreCase">Whether the property name is compared case-insensitively.</param>
	/// <param name="objectType">The type of the objects being extended.</param>
	/// <returns>The receiver type declared for the property, that <paramref name="objectType"/> is assignable to.</returns>
	[NotNull]
	[Throws(typeof(ExtenderProviderException))]
	public static Type DetermineReceiverType([NotNull] this IExtenderProvider extenderProvider,
		[NotNull] string propertyName, bool ignoreCase, [NotNull] Type objectType)
	{
		Always.RequiresNotNull(extenderProvider, nameof(extenderProvider));
		Always.RequiresNotNull(propertyName, nameof(propertyName));
		Always.RequiresNotNull(objectType, nameof(objectType));

		StringComparison comparison = ignoreCase ? StringComparison.OrdinalIgnoreCase : StringComparison.Ordinal;
		foreach (ProvidePropertyAttribute attribute in TypeDescriptor.GetAttributes(extenderProvider).OfType<ProvidePropertyAttribute>())
		{
			if (!string.Equals(attribute.PropertyName, propertyName, comparison))
				continue;
			Type? receiverType = Type.GetType(attribute.ReceiverTypeName, throwOnError: false);
			if (receiverType != null && receiverType.IsAssignableFrom(objectType))
				return receiverType;
		}
		throw new ExtenderProviderException(
			$"The extender provider \"{extenderProvider.GetType()}\" does not provide property '{propertyName}' for objects of type \"{objectType}\".",
			extenderProvider);
	}

	/// <summary>
	/// Determines the Get method (<c>Get</c><i>PropertyName</i>(<i>receiver</i>)) of the extender property.
	/// </summary>
	/// <param name="extenderProvider">The extender provider (self).</param>
	/// <param name="propertyName">Name of the extender property.</param>
	/// <param name="ignoreCase">Whether the method name is compared case-insensitively.</param>
	/// <param name="receiverType">The receiver type of the property.</param>
	/// <returns>The public instance Get method that takes the receiver as its only argument.</returns>
	[NotNull]
	[Throws(typeof(ExtenderProviderException))]
	public static MethodInfo DetermineGetMethod([NotNull] this IExtenderProvider extenderProvider,
		[NotNull] string propertyName, bool ignoreCase, [NotNull] Type receiverType)
	{
		Always.RequiresNotNull(extenderProvider, nameof(extenderProvider));
		Always.RequiresNotNull(propertyName, nameof(propertyName));
		Always.RequiresNotNull(receiverType, nameof(receiverType));

		MethodInfo? getMethod = FindMethod(extenderProvider, "Get" + propertyName, ignoreCase, [receiverType]);
		if (getMethod == null || getMethod.ReturnType == typeof(void))
			throw new ExtenderProviderException(
				$"The extender provider \"{extenderProvider.GetType()}\" has no Get method for property '{propertyName}' with receiver type \"{receiverType}\".",
				extenderProvider);
		return getMethod;
	}

	/// <summary>
	/// Determines the Set method (<c>Set</c><i>PropertyName</i>(<i>receiver</i>, <i>value</i>)) of the extender property.
	/// </summary>
	/// <param name="extenderProvider">The extender provider (self).</param>
	/// <param name="propertyName">Name of the extender property.</param>
	/// <param name="ignoreCase">Whether the method name is compared case-insensitively.</param>
	/// <param name="receiverType">The receiver type of the property.</param>
	/// <param name="getMethod">The Get method of the property; its return type is the type of the value.</param>
	/// <returns>The public instance Set method that takes the receiver and the value.</returns>
	[NotNull]
	[Throws(typeof(ExtenderProviderException))]
	public static MethodInfo DetermineSetMethod([NotNull] this IExtenderProvider extenderProvider,
		[NotNull] string propertyName, bool ignoreCase, [NotNull] Type receiverType, [NotNull] MethodInfo getMethod)
	{
		Always.RequiresNotNull(extenderProvider, nameof(extenderProvider));
		Always.RequiresNotNull(propertyName, nameof(propertyName));
		Always.RequiresNotNull(receiverType, nameof(receiverType));
		Always.RequiresNotNull(getMethod, nameof(getMethod));

		MethodInfo? setMethod = FindMethod(extenderProvider, "Set" + propertyName, ignoreCase, [receiverType, getMethod.ReturnType]);
		if (setMethod == null)
			throw new ExtenderProviderException(
				$"The extender provider \"{extenderProvider.GetType()}\" has no Set method for property '{propertyName}' with receiver type \"{receiverType}\".",
				extenderProvider);
		return setMethod;
	}

	[CanBeNull]
	[Throws(typeof(ExtenderProviderException))]
	private static MethodInfo? FindMethod([NotNull] IExtenderProvider extenderProvider, [NotNull] string methodName, bool ignoreCase,
		[NotNull] Type[] parameterTypes)
	{
		BindingFlags bindingFlags = BindingFlags.Public | BindingFlags.Instance;
		if (ignoreCase)
			bindingFlags |= BindingFlags.IgnoreCase;
		try
		{
			return extenderProvider.GetType().GetMethod(methodName, bindingFlags, null, parameterTypes, null);
		}
		catch (AmbiguousMatchException exception)
		{
			throw new ExtenderProviderException(
				$"The extender provider \"{extenderProvider.GetType()}\" has more than one method '{methodName}'.", exception,
				extenderProvider);
		}
	}
}
