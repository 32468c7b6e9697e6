using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Collections.Generic.Internal.Extensions;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Graphs.Internal;
using BriviNex.BaseLib.Reflection.Extensions;
using BriviNex.BaseLib.Utilities.Internal;
using JetBrains.Annotations;

namespace BriviNex.BaseLib.Extensions.Internal;

/////////////////////////////////////////////////////////////////////////////////////////////////////////////////
/// <summary>
/// System.Type extensions.
/// </summary>
/////////////////////////////////////////////////////////////////////////////////////////////////////////////////

[System.Runtime.InteropServices.ComVisible(false)]
public static class TypeExtension
{
    /// <summary>
    /// Creates a new object of the type; see <see cref="Utilities.Internal.ObjectUtilities.Instantiate"/>.
    /// </summary>
    [NotNull]
    public static object Instantiate([NotNull] this Type type) => Utilities.Internal.ObjectUtilities.Instantiate(type);

	/////////////////////////////////////////////////////////////////////////////////////////////////////////////
	/// <summary>
	/// Integral types.
	/// </summary>
	/////////////////////////////////////////////////////////////////////////////////////////////////////////////

	[System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
	[NotNull]
	[ItemNotNull]
	private static readonly HashSet<Type> IntegralTypes = new()
	{
		typeof(byte),
		typeof(short),
		typeof(int),
		typeof(long),
		typeof(sbyte),
		typeof(ushort),
		typeof(uint),
		typeof(ulong)
	};

	/////////////////////////////////////////////////////////////////////////////////////////////////////////////
	/// <summary>
	/// Numeric types.
	/// </summary>
	/////////////////////////////////////////////////////////////////////////////////////////////////////////////

	[System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
	[NotNull]
	[ItemNotNull]
	private static readonly HashSet<Type> NumericTypes = new()
	{
		typeof(byte),
		typeof(decimal),
		typeof(double),
		typeof(short),
		typeof(int),
		typeof(long),
		typeof(sbyte),
		typeof(float),
		typeof(ushort),
		typeof(uint),
		typeof(ulong)
	};

	/////////////////////////////////////////////////////////////////////////////////////////////////////////////
	/// <summary>
	/// Signed integral types.
	/// </summary>
	/////////////////////////////////////////////////////////////////////////////////////////////////////////////

	[System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
	[NotNull]
	[ItemNotNull]
	private static readonly HashSet<Type> SignedIntegralTypes = new()
	{
		typeof(short),
		typeof(int),
		typeof(long),
		typeof(sbyte)
	};

	/////////////////////////////////////////////////////////////////////////////////////////////////////////////
	/// <summary>
	/// Unsigned integral types.
	/// </summary>
	/////////////////////////////////////////////////////////////////////////////////////////////////////////////

	[System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
	[NotNull]
	[ItemNotNull]
	private static readonly HashSet<Type> UnsignedIntegralTypes = new()
	{
		typeof(byte),
		typeof(ushort),
		typeof(uint),
		typeof(ulong)
	};

	/// <summary>
	/// Returns the base type of the type (see <see cref="TypeUtilities.GetBaseType"/>); <c>null</c> for interfaces
	/// and for <see cref="object"/>.
	/// </summary>
	[Pure]
	[CanBeNull]
	public static Type? GetBaseType([NotNull] this Type type) => TypeUtilities.GetBaseType(type);

	/////////////////////////////////////////////////////////////////////////////////////////////////////////////
	/// <summary>
	/// Attempts to get the value of a field from a type.
	/// </summary>
	/// <param name="type">
	/// The type.
	/// </param>
	/// <param name="obj">
	/// The object on which to get the field. If it is a static field, pass null.
	/// </param>
	/// <param name="name">
	/// The name of the field.
	/// </param>
	/// <param name="value">
	/// If the method returns true, the value of the field; otherwise, null.
	/// Note that null values can also be returned when the method returns true (when the value is null).
	/// </param>
	/// <returns>
	/// True if the field was retrieved, otherwise false.
	/// </returns>
	/////////////////////////////////////////////////////////////////////////////////////////////////////////////

	[Throws(typeof(System.ArgumentException))]
	[Throws(typeof(System.ArgumentNullException))]
	[Throws(typeof(System.FieldAccessException))]
	[Throws(typeof(System.NotSupportedException))]
	[Throws(typeof(System.Reflection.TargetException))]
	public static bool AttemptGetFieldValue([NotNull] this Type type, [CanBeNull] object obj, [NotNull] string name,
		[CanBeNull] out object value)
	{
		Always.RequiresNotNull(type, nameof(type));
		Always.RequiresNotNull(name, nameof(name));

		FieldInfo fieldInfo = type.FindFieldInfo(obj, name);
		if (fieldInfo is null)
		{
			value = null;
			return false;
		}

		value = fieldInfo.GetValue(obj);
		return true;
	}

	/////////////////////////////////////////////////////////////////////////////////////////////////////////////
	/// <summary>
	/// Attempts to get the value of either a property or a field from a type. The property is tried first.
	/// </summary>
	/// <param name="type">
	/// The type.
	/// </param>
	/// <param name="obj">
	/// The object on which to get the property or field. For static members, pass null.
	/// </param>
	/// <param name="name">
	/// The name of the property or field.
	/// </param>
	/// <param name="value">
	/// If the method returns true, the value of the property or field; otherwise, null.
	/// Note that null values can also be returned when the method returns true (when the value is null).
	/// </param>
	/// <returns>
	/// True if the property or field was retrieved, otherwise false.
	/// </returns>
	/////////////////////////////////////////////////////////////////////////////////////////////////////////////

	[Throws(typeof(System.Reflection.AmbiguousMatchException))]
	[Throws(typeof(System.ArgumentException))]
	[Throws(typeof(System.ArgumentNullException))]
	[Throws(typeof(System.FieldAccessException))]
	[Throws(typeof(System.MemberAccessException))]
	[Throws(typeof(System.NotSupportedException))]
	[Throws(typeof(System.Reflection.TargetException))]
	[Throws(typeof(System.Reflection.TargetInvocationException))]
	[Throws(typeof(System.Reflection.TargetParameterCountException))]
	public static bool AttemptGetPropertyOrFieldValue([NotNull] this Type type, [CanBeNull] object obj, [NotNull] string name,
		[CanBeNull] out object value)
	{
		Always.RequiresNotNull(type, nameof(type));
		Always.RequiresNotNull(name, nameof(name));

		// The property is tried first. When a property and a field share the name, the field is
		// reached only if no readable property matches.
		if (type.AttemptGetPropertyValue(obj, name, out value))
			return true;

		return type.AttemptGetFieldValue(obj, name, out value);
	}

	/////////////////////////////////////////////////////////////////////////////////////////////////////////////
	/// <summary>
	/// Attempts to get the value of a property from a type.
	/// </summary>
	/// <param name="type">
	/// The type.
	/// </param>
	/// <param name="obj">
	/// The object on which to get the property. For static properties, pass null.
	/// </param>
	/// <param name="name">
	/// The name of the property.
	/// </param>
	/// <param name="value">
	/// If the method returns true, the value of the property; otherwise, null.
	/// Note that null values can also be returned when the method returns true (when the value is null).
	/// </param>
	/// <returns>
	/// True if the property was retrieved, otherwise false.
	/// </returns>
	/////////////////////////////////////////////////////////////////////////////////////////////////////////////

	[Throws(typeof(System.Reflection.AmbiguousMatchException))]
	[Throws(typeof(System.ArgumentException))]
	[Throws(typeof(System.ArgumentNullException))]
	[Throws(typeof(System.MemberAccessException))]
	[Throws(typeof(System.Reflection.TargetException))]
	[Throws(typeof(System.Reflection.TargetInvocationException))]
	[Throws(typeof(System.Reflection.TargetParameterCountException))]
	public static bool AttemptGetPropertyValue([NotNull] this Type type, [CanBeNull] object obj, [NotNull] string name,
		[CanBeNull] out object value)
	{
		Always.RequiresNotNull(type, nameof(type));
		Always.RequiresNotNull(name, nameof(name));

		PropertyInfo propertyInfo = type.FindPropertyInfo(obj, name);
		if (propertyInfo is null)
		{
			value = null;
			return false;
		}

		// Passing null as the index array reads a non-indexed property. Indexers are not filtered
		// out by the lookup, so an indexer found by name fails here.
		value = propertyInfo.GetValue(obj, null);
		return true;
	}


	/////////////////////////////////////////////////////////////////////////////////////////////////////////////
	/// <summary>
	/// Attempts to implicitly convert a <typeparamref name="T" /> value into an object of the type in this instance.
	/// </summary>
	/// <param name="toType">
	/// Current type.
	/// </param>
	/// <param name="fromType">
	/// The type of <paramref name="value" />.
	/// </param>
	/// <param name="value">
	/// The <typeparamref name="T" /> value to be converted to an object of the type in this instance.
	/// Ignored if <paramref name="fromType"/> is a value type.
	/// </param>
	/// <param name="result">
	/// If the method returns true, receives the casting result; otherwise, null. Note that null values can also be
	/// returned when the method returns true (when the result is null; the cast succeeded, but the returned
	/// value was null).
	/// </param>
	/// <returns>
	/// True when the cast was successful; otherwise, false.
	/// </returns>
	/// <remarks>
	/// This method is used when the result is expected only to be a result of an implicit conversion operator.
	/// When only explicit operators are defined, the method fails and returns false.
	/// If this method is not enough, it may be necessary to search for the user-defined conversion operator
	/// using the GetMethod method.
	/// All of the above applies to general assignability if the value is a valid object, i.e., any class-to-base-class
	/// assignment is treated like an implicit cast as well.
	/// </remarks>
	/////////////////////////////////////////////////////////////////////////////////////////////////////////////

	public static bool AttemptImplicitConversion([NotNull] this Type toType, [NotNull] Type fromType,
		[CanBeNull] object value, [CanBeNull] out object result)
	{
		Always.RequiresNotNull(toType, nameof(toType));
		Always.RequiresNotNull(fromType, nameof(fromType));

		// First, conversion operators defined on the "to" type
		var conversions = toType.GetRuntimeMethods().Where(info => info.Name == "op_Implicit");

		if (AttemptConversions(toType, fromType, value, conversions, out result))
			return true;

		// Without a value, nothing more to try from here.
		if (value is null)
			return false;

		// Second, conversion from the base types of type "from"
		Type baseFromType = fromType;
		// The walk starts at fromType itself, not its base type, so operators declared on fromType
		// are tried again here after the toType pass.
		do
		{
			// Second, conversion from a base type
			conversions = baseFromType.GetRuntimeMethods().Where(info => info.Name == "op_Implicit");
			// fromType, not baseFromType, is passed on. The parameter check therefore still tests
			// assignability from the original type, while only the operator list comes from the
			// ancestor.
			if (AttemptConversions(toType, fromType, value, conversions, out result))
				return true;

			// The loop ends once the chain reaches a type with no base, which is after object.
			baseFromType = baseFromType.GetBaseType();
		} while (baseFromType is not null);

		// No valid conversion found
		return false;
	}


	/////////////////////////////////////////////////////////////////////////////////////////////////////////////
	/// <summary>
	/// Attempts to set the value of a property in a type.
	/// </summary>
	/// <param name="type">
	/// The type.
	/// </param>
	/// <param name="obj">
	/// The object on which to set the property. For static properties, pass null.
	/// </param>
	/// <param name="name">
	/// The name of the property.
	/// </param>
	/// <param name="value">
	/// The value of the property.
	/// </param>
	/// <returns>
	/// True if the property was set, otherwise false.
	/// </returns>
	/////////////////////////////////////////////////////////////////////////////////////////////////////////////

	[Throws(typeof(System.Reflection.AmbiguousMatchException))]
	[Throws(typeof(System.ArgumentException))]
	[Throws(typeof(System.ArgumentNullException))]
	[Throws(typeof(System.MethodAccessException))]
	[Throws(typeof(System.Reflection.TargetException))]
	[Throws(typeof(System.Reflection.TargetInvocationException))]
	public static bool AttemptSetPropertyValue([NotNull] this Type type, [CanBeNull] object obj, [NotNull] string name, [CanBeNull] object value)
	{
		Always.RequiresNotNull(type, nameof(type));
		Always.RequiresNotNull(name, nameof(name));

		// The flags omit NonPublic, so only public properties are found. A null obj limits the
		// search to static properties, and any other obj to instance properties.
		var propertyInfo = type.GetProperty(name,
			BindingFlags.Public | ((obj is null) ? BindingFlags.Static : BindingFlags.Instance));
		if (propertyInfo is null)
			return false;
		// This runs only after the lookup succeeds. Conversion or setter failures therefore throw
		// instead of returning false.
		propertyInfo.SetValue(obj, value);
		return true;
	}


	/////////////////////////////////////////////////////////////////////////////////////////////////////////////
	/// <summary>
	/// Determines the implementation element type of this (presumably) collection type.
	///
	/// If the object to be checked is currently in scope, it would be better to use its <see cref="GetType"/>
	/// method and this method on the type it returns.Or, an instance of this type can be created using
	/// <see cref="Activator.CreateInstance(Type)" />.
	/// </summary>
	/// <param name="type">
	/// The (presumably) collection type from which the element type will be determined.
	/// </param>
	/// <returns>
	/// The element type, if successfully determined; otherwise, null.
	/// </returns>
	/////////////////////////////////////////////////////////////////////////////////////////////////////////////

	[CanBeNull]
	public static Type DetermineElementType([NotNull] this Type type)
	{
		Always.RequiresNotNull(type, nameof(type));

		Type[] genericTypeArguments = type.FindGenericTypeArguments(typeof(System.Collections.Generic.IEnumerable<>));
		// FindGenericTypeArguments returns null unless the type itself is a constructed
		// IEnumerable<T>, so a List<int> passed directly gives null. FindElementTypes gets around
		// this by calling this on each implemented interface.
		return genericTypeArguments?[0];
	}

	/////////////////////////////////////////////////////////////////////////////////////////////////////////////
	/// <summary>
	/// Determines the forest node element type of this (presumably) forest node type.
	/// </summary>
	/// <param name="type">
	/// The (presumably) forest node type from which the element type will be determined.
	/// </param>
	/// <returns>
	/// The element type, if successfully determined; otherwise, null.
	/// </returns>
	/////////////////////////////////////////////////////////////////////////////////////////////////////////////

	[CanBeNull]
	public static Type DetermineForestNodeType([NotNull] this Type type)
	{
		Always.RequiresNotNull(type, nameof(type));

		var genericTypeArguments = type.FindGenericTypeArguments(typeof(IForestTraversable<>));
		return genericTypeArguments?[0];
	}

	/////////////////////////////////////////////////////////////////////////////////////////////////////////////
	/// <summary>
	/// Determines the tree node element type of this (presumably) tree node type.
	/// </summary>
	/// <param name="type">
	/// The (presumably) tree node type from which the element type will be determined.
	/// </param>
	/// <returns>
	/// The element type, if successfully determined; otherwise, null.
	/// </returns>
	/////////////////////////////////////////////////////////////////////////////////////////////////////////////

	[CanBeNull]
	public static Type DetermineTreeNodeType([NotNull] this Type type)
	{
		Always.RequiresNotNull(type, nameof(type));

		Type[] genericTypeArguments = type.FindGenericTypeArguments(typeof(Graphs.ITreeTraversable<>));
		return genericTypeArguments?[0];
	}


	/////////////////////////////////////////////////////////////////////////////////////////////////////////////
	/// <summary>
	/// Returns distance, in the inheritance hierarchy, of this type from the specified base type.
	///
	/// For instance, given that A is an immediate base type of B, <c>A.DistanceFromBase(B)</c> returns 1.
	/// </summary>
	/// <param name="type">
	/// The type.
	/// </param>
	/// <param name="baseType">
	/// The base type from which distance will be calculated.
	/// </param>
	/// <returns>
	/// The inheritance distance from the specified base type; or -1,
	/// if <slot>type</slot> does not derive from <slot>baseType</slot>.
	/// </returns>
	/////////////////////////////////////////////////////////////////////////////////////////////////////////////

	public static int DistanceFromBase([NotNull] this Type type, [NotNull] Type baseType)
	{
		Always.RequiresNotNull(type, nameof(type));
		Always.RequiresNotNull(baseType, nameof(baseType));

		int distance = 0;
		// Equality is exact, so an interface passed as baseType is never reached on the base-class
		// chain. Such calls end with -1 once the chain runs out.
		while (type != baseType)
		{
			// Each step up adds one: B derived directly from A gives 1 for B.DistanceFromBase(A),
			// and object gives 2 for that B. The same type gives 0.
			distance++;
			type = type.GetBaseType();
			if (type is null)
				return -1;
		}
		return distance;
	}


	/////////////////////////////////////////////////////////////////////////////////////////////////////////////
	/// <summary>
	/// Finds the element types of this type (typically a collection type).
	/// Specifically, in case of the these types this method detects the following:
	///- An array type.
	///- A type that implements IEnumerable<T>.
	/// </summary>
	/// <param name="type">
	/// The type.
	/// </param>
	/// <returns>
	/// Element types.
	/// </returns>
	/////////////////////////////////////////////////////////////////////////////////////////////////////////////

	[NotNull]
	public static IEnumerable<Type> FindElementTypes([NotNull] this Type type)
	{
		Always.RequiresNotNull(type, nameof(type));

		// Each interface is tested on its own, so a type implementing IEnumerable<int> and
		// IEnumerable<string> yields both int and string. A non-generic IEnumerable yields
		// nothing.
		return type.GetInterfaces().Select(DetermineElementType).Where(elementType => elementType is not null)!;
	}


	/////////////////////////////////////////////////////////////////////////////////////////////////////////////
	/// <summary>
	/// Searches for a field with the specified name on a type.
	/// </summary>
	/// <param name="type">
	/// The type.
	/// </param>
	/// <param name="obj">
	/// An object to test whether the field is static.
	/// </param>
	/// <param name="name">
	/// The name of the field to get.
	/// </param>
	/// <returns>
	/// A <see cref="FieldInfo" /> object representing the field with the specified name,
	/// if the field is found; otherwise, null.
	/// </returns>
	/////////////////////////////////////////////////////////////////////////////////////////////////////////////

	[CanBeNull]
	public static FieldInfo FindFieldInfo([NotNull] this Type type, [CanBeNull] object obj, [NotNull] string name)
	{
		Always.RequiresNotNull(type, nameof(type));
		Always.RequiresNotNull(name, nameof(name));

		// SingleOrDefault throws if several public fields share the name with the same
		// static-ness, which can happen with a hiding field on a derived type. A missing field
		// gives null.
		return type.GetRuntimeFields().SingleOrDefault(
			info => (info.Name == name) && info.IsPublic && (info.IsStatic == (obj is null)));
	}

	/////////////////////////////////////////////////////////////////////////////////////////////////////////////
	/// <summary>
	/// Returns a set of generic type parameters of this type when its generic type definition
	/// matches the specified one (in which case the method will return a non-null).
	/// </summary>
	/// <param name="type">
	/// The type.
	/// </param>
	/// <param name="expectedGenericTypeDefinition">
	/// An unbound generic type definition (i.e. a generic type with zero type arguments).
	/// </param>
	/// <returns>
	/// An array of generic parameters if the method matched, otherwise null.
	/// </returns>
	/////////////////////////////////////////////////////////////////////////////////////////////////////////////

	[CanBeNull]
	[ItemNotNull]
	public static Type[] FindGenericTypeArguments([NotNull] this Type type, [NotNull] Type expectedGenericTypeDefinition)
	{
		Always.RequiresNotNull(type, nameof(type));
		Always.RequiresNotNull(expectedGenericTypeDefinition, nameof(expectedGenericTypeDefinition));
		// Only an open definition such as IEnumerable<> is accepted. Passing a constructed type
		// such as IEnumerable<int> fails this check, and would never equal
		// GetGenericTypeDefinition anyway.
		Always.Requires(expectedGenericTypeDefinition.IsGenericTypeDefinition, nameof(expectedGenericTypeDefinition) + "." + nameof(expectedGenericTypeDefinition.IsGenericTypeDefinition));

		if (!type.IsGenericType)
		{
			return null;
		}

		if (type.GetGenericTypeDefinition() != expectedGenericTypeDefinition)
		{
			return null;
		}

		// For Dictionary<string, int> matched against Dictionary<,> this is [string, int]; the
		// Determine* helpers read only index 0.
		return type.GenericTypeArguments;
	}

	/////////////////////////////////////////////////////////////////////////////////////////////////////////////
	/// <summary>
	/// Finds the forest node element types of this type (typically a forest node type).
	/// Specifically, in case of the this types this method detects the following:
	///- A type that implements IForestTraversable<T>.
	/// </summary>
	/// <param name="type">
	/// The type.
	/// </param>
	/// <returns>
	/// Forest node element types.
	/// </returns>
	/////////////////////////////////////////////////////////////////////////////////////////////////////////////

	[NotNull]
	public static IEnumerable<Type> FindForestNodeTypes([NotNull] this Type type)
	{
		Always.RequiresNotNull(type, nameof(type));

		return type.GetInterfaces().Select(DetermineForestNodeType).Where(elementType => elementType is not null)!;
	}

	/////////////////////////////////////////////////////////////////////////////////////////////////////////////
	/// <summary>
	/// Searches for a property with the specified name on a type.
	/// </summary>
	/// <param name="type">
	/// The type.
	/// </param>
	/// <param name="obj">
	/// An object to test whether the property is static.
	/// </param>
	/// <param name="name">
	/// The name of the property to get.
	/// </param>
	/// <returns>
	/// A <see cref="PropertyInfo" /> object representing the property with the specified name,
	/// if the field is found; otherwise, null.
	/// </returns>
	/////////////////////////////////////////////////////////////////////////////////////////////////////////////

	[CanBeNull]
	public static PropertyInfo FindPropertyInfo([NotNull] this Type type, [CanBeNull] object obj, [NotNull] string name)
	{
		Always.RequiresNotNull(type, nameof(type));
		Always.RequiresNotNull(name, nameof(name));

		// The property must have a public getter; write-only properties and properties with a
		// non-public getter are never found. A duplicate match throws from SingleOrDefault instead
		// of returning null.
		return type.GetRuntimeProperties().SingleOrDefault(
			info => (info.Name == name) && (info.IsStatic() == (obj is null)) && (info.GetMethod is not null) && info.GetMethod.IsPublic);
	}


	/////////////////////////////////////////////////////////////////////////////////////////////////////////////
	/// <summary>
	/// Determines the element type of this type.
	/// </summary>
	/// <param name="type">
	/// The type.
	/// </param>
	/// <returns>
	/// The element type, if there is one; null if it does not have exactly one.
	/// </returns>
	/////////////////////////////////////////////////////////////////////////////////////////////////////////////

	[CanBeNull]
	public static Type FindSingleElementType([NotNull] this Type type)
	{
		Always.RequiresNotNull(type, nameof(type));

		// This returns the first element type in the order GetInterfaces reports them. When
		// several exist, the others are dropped, not rejected.
		return type.FindElementTypes().FirstOrDefault();
	}

	/////////////////////////////////////////////////////////////////////////////////////////////////////////////
	/// <summary>
	/// Determines the forest node element type of this type.
	/// </summary>
	/// <param name="type">
	/// The type.
	/// </param>
	/// <returns>
	/// The element type, if there is one; null if it does not have exactly one.
	/// </returns>
	/////////////////////////////////////////////////////////////////////////////////////////////////////////////

	[CanBeNull]
	public static Type FindSingleForestNodeType([NotNull] this Type type)
	{
		Always.RequiresNotNull(type, nameof(type));

		return type.FindForestNodeTypes().FirstOrDefault();
	}

	/////////////////////////////////////////////////////////////////////////////////////////////////////////////
	/// <summary>
	/// Determines the tree node element type of this type.
	/// </summary>
	/// <param name="type">
	/// The type.
	/// </param>
	/// <returns>
	/// The element type, if there is one; null if it does not have exactly one.
	/// </returns>
	/////////////////////////////////////////////////////////////////////////////////////////////////////////////

	[CanBeNull]
	public static Type FindSingleTreeNodeType([NotNull] this Type type)
	{
		Always.RequiresNotNull(type, nameof(type));

		return type.FindTreeNodeTypes().FirstOrDefault();
	}


	/////////////////////////////////////////////////////////////////////////////////////////////////////////////
	/// <summary>
	/// Fires an event using the Reflection API.
	///
	/// The search includes public and nonpublic event fields.
	/// </summary>
	/// <param name="type">
	/// The type.
	/// </param>
	/// <param name="name">
	/// The name of the event.
	/// </param>
	/// <param name="obj">
	/// The object on which to fire the event. It can be null if the event is static.
	/// </param>
	/// <param name="eventArgs">
	/// The event data.
	/// </param>
	/// <remarks>
	/// The method will fire zero or more delegates. If there is no event with the specified name,
	/// or the event is not initialized (has no handlers attached), no exception is thrown.
	/// </remarks>
	/////////////////////////////////////////////////////////////////////////////////////////////////////////////

	public static void FireEvent([NotNull] this Type type, [NotNull] string name, [CanBeNull] object obj,
		[NotNull] EventArgs eventArgs)
	{
		Always.RequiresNotNull(type, nameof(type));
		Always.RequiresNotNull(name, nameof(name));
		Always.RequiresNotNull(eventArgs, nameof(eventArgs));

		// The default flags are Instance and NonPublic, which matches the private backing field of
		// a field-like instance event.
		type.FireEvent(name, obj, eventArgs, BindingFlags.Instance | BindingFlags.NonPublic);
	}


	/////////////////////////////////////////////////////////////////////////////////////////////////////////////
	/// <summary>
	/// Implements the enumerable collection finder for the <see cref="FindTreeNodeTypes" /> method.
	/// </summary>
	/// <param name="type">
	/// The type.
	/// </param>
	/// <returns>
	/// An enumerable collection.
	/// </returns>
	/////////////////////////////////////////////////////////////////////////////////////////////////////////////

	[NotNull]
	public static IEnumerable<Type> FindTreeNodeTypes([NotNull] this Type type)
	{
		Always.RequiresNotNull(type, nameof(type));

		return type.GetInterfaces().Select(DetermineTreeNodeType).Where(elementType => elementType is not null)!;
	}


	/////////////////////////////////////////////////////////////////////////////////////////////////////////////
	/// <summary>
	/// Fires an event using the Reflection API.
	/// </summary>
	/// <param name="type">
	/// The type.
	/// </param>
	/// <param name="name">
	/// The name of the event.
	/// </param>
	/// <param name="obj">
	/// The object on which to fire the event. It can be null if the event is static.
	/// </param>
	/// <param name="eventArgs">
	/// The event data.
	/// </param>
	/// <param name="bindingFlags">
	/// The binding flags to search.
	/// </param>
	/// <remarks>
	/// The method will fire zero or more delegates. If there is no event with the specified name,
	/// or the event is not initialized (has no handlers attached), no exception is thrown.
	/// </remarks>
	/////////////////////////////////////////////////////////////////////////////////////////////////////////////

	public static void FireEvent([NotNull] this Type type, [NotNull] string name, [CanBeNull] object obj,
		[NotNull] EventArgs eventArgs, BindingFlags bindingFlags)
	{
		Always.RequiresNotNull(type, nameof(type));
		Always.RequiresNotNull(name, nameof(name));
		Always.RequiresNotNull(eventArgs, nameof(eventArgs));

		Delegate value = type.GetEventDelegate(name, obj, bindingFlags);
		if (value is null)
		{
			return;
		}

		// Each handler is invoked through reflection with (obj, eventArgs) as its arguments. This
		// assumes the usual sender-and-args handler signature, and a handler with any other
		// signature throws on invoke.
		var invocationList = value.GetInvocationList();
		if (invocationList is null)
		{
			return;
		}

		// Handlers run one by one in invocation-list order. An exception in one, wrapped in
		// TargetInvocationException, stops the rest from running.
		foreach (var method in invocationList)
		{
			method.Method.Invoke(method.Target, new[] { obj, eventArgs });
		}
	}


	/////////////////////////////////////////////////////////////////////////////////////////////////////////////
	/// <summary>
	/// Formats the value of the current instance using the specified format.
	/// </summary>
	/// <param name="type">
	/// The type.
	/// </param>
	/// <param name="format">
	/// The format to use.
	/// - or -
	/// A null reference (Nothing in Visual Basic) to use the default format defined for the type
	/// of the implementing object.
	/// </param>
	/// <returns>
	/// The value of the current instance in the specified format.
	/// </returns>
	/////////////////////////////////////////////////////////////////////////////////////////////////////////////

	[NotNull]
	public static string Format([NotNull] this Type type, [CanBeNull] string format)
	{
		Always.RequiresNotNull(type, nameof(type));

		// Only the exact format "N" selects the short Name, such as "List`1"; null and every other
		// format use ToString, which gives the full name.
		return (format == "N")
			? type.Name
			: type.ToString() ?? "";
	}


	/////////////////////////////////////////////////////////////////////////////////////////////////////////////
	/// <summary>
	/// Gets direct and indirect ancestor types of this type.
	///
	/// Specifically, returns all types from which this type has been derived.
	///
	/// The sequence begins with this type's base type, and ends with the <see cref="object" /> type.
	/// </summary>
	///
	/// <param name="type">
	/// The type.
	/// </param>
	///
	/// <returns>
	/// An enumerable collection of types.
	/// </returns>
	/////////////////////////////////////////////////////////////////////////////////////////////////////////////

	[NotNull]
	[ItemNotNull]
	public static IEnumerable<Type> GetAncestorTypes([NotNull] this Type type)
	{
		Always.RequiresNotNull(type, nameof(type));

		return EnumerateAncestorTypes(type);
	}

	/////////////////////////////////////////////////////////////////////////////////////////////////////////////
	/// <summary>
	/// Retrieves the type of the object that is encompassed or referred to by the current array.
	/// If the current Type is an array, returns the same as <see cref="Type.GetElementType" />; otherwise, returns null.
	/// </summary>
	/// <param name="type">
	/// The type.
	/// </param>
	/// <returns>
	/// The type of the object encompassed or referred to by the current array
	/// if the current Type is an array; otherwise, null.
	/// </returns>
	/////////////////////////////////////////////////////////////////////////////////////////////////////////////

	[CanBeNull]
	[Throws(typeof(System.ArgumentNullException))]
	public static Type GetArrayElementType([NotNull] this Type type)
	{
		Always.RequiresNotNull(type, nameof(type));

		return type.IsArray
			? type.GetElementType()
			: null;
	}

	/////////////////////////////////////////////////////////////////////////////////////////////////////////////
	/// <summary>
	/// Gets the array rank. If the specified type is not an array, returns zero.
	/// </summary>
	/// <param name="type">
	/// The type.
	/// </param>
	/// <returns>
	/// The rank of the array; or zero if the specified type is not an array.
	/// </returns>
	/////////////////////////////////////////////////////////////////////////////////////////////////////////////

	[Throws(typeof(System.ArgumentNullException))]
	[Throws(typeof(System.NotSupportedException))]
	public static int GetArrayRankOrZero([NotNull] this Type type)
	{
		Always.RequiresNotNull(type, nameof(type));

		// GetArrayRank on a non-array throws, so the IsArray test must come first. int[] gives 1
		// and int[,] gives 2.
		return type.IsArray
			? type.GetArrayRank()
			: 0;
	}


	/////////////////////////////////////////////////////////////////////////////////////////////////////////////
	/// <summary>
	/// Searches for the specified properties and fields of the current type.
	/// </summary>
	/// <param name="type">
	/// The type.
	/// </param>
	/// <returns>
	/// An array of <see cref="MemberInfo" /> objects representing public instance properties and fields.
	/// If no instance properties, the method returns an empty array.
	/// </returns>
	/////////////////////////////////////////////////////////////////////////////////////////////////////////////

	[NotNull]
	public static IEnumerable<MemberInfo> GetDataMembers([NotNull] this Type type)
	{
		Always.RequiresNotNull(type, nameof(type));

		// Fields come first, then properties. Public fields are listed whether static or instance,
		// and properties need a public getter.
		return type.GetRuntimeFields().Where(info => info.IsPublic).Cast<MemberInfo>().Concat(
			type.GetRuntimeProperties().Where(info => info.GetMethod is not null && info.GetMethod.IsPublic));
	}

	/////////////////////////////////////////////////////////////////////////////////////////////////////////////
	/// <summary>
	/// Searches for the specified properties and fields of the current type, using the binding flags
	/// specified. When no binding flags are specified, the method returns null.
	/// </summary>
	/// <param name="type">
	/// The type.
	/// </param>
	/// <param name="bindingAttr">
	/// One of the BindingFlags values.
	/// </param>
	/// <returns>
	/// An array of MemberInfo objects representing properties and fields meeting the specified binding flags.
	/// If there are no properties or fields meeting the specified binding flags,
	/// the method returns an empty array.
	/// </returns>
	/////////////////////////////////////////////////////////////////////////////////////////////////////////////

	[CanBeNull]
	public static IEnumerable<MemberInfo> GetDataMembers([NotNull] this Type type, BindingFlags bindingAttr)
	{
		Always.RequiresNotNull(type, nameof(type));

		// Default flags return null, not an empty sequence, so callers must handle both.
		if (bindingAttr == BindingFlags.Default)
		{
			return null;
		}

		var fieldInfo = type.GetFields(bindingAttr);
		IEnumerable<MemberInfo> propertyInfo = type.GetProperties(bindingAttr);
		return fieldInfo.Concat(propertyInfo);
	}

	/////////////////////////////////////////////////////////////////////////////////////////////////////////////
	/// <summary>
	/// Retrieves the display name of this type.
	/// </summary>
	/// <param name="type">
	/// The type.
	/// </param>
	///
	/// <returns>
	/// The display name.
	/// </returns>
	/////////////////////////////////////////////////////////////////////////////////////////////////////////////

	[NotNull]
	public static string GetDisplayName([NotNull] this Type type)
	{
		Always.RequiresNotNull(type, nameof(type));

		// The cast selects the MemberInfo overload with false as its argument, and avoids
		// resolving back to this Type overload.
		return ((MemberInfo)type).GetDisplayName(false);
	}

	/////////////////////////////////////////////////////////////////////////////////////////////////////////////
	/// <summary>
	/// Gets the equality operator. If there is no such operator defined on a type, null is returned.
	/// </summary>
	/// <param name="type">
	/// The type.
	/// </param>
	/// <returns>
	/// The MethodInfo of the equality operator if there is such.
	/// Otherwise, null is returned.
	/// </returns>
	/////////////////////////////////////////////////////////////////////////////////////////////////////////////

	[CanBeNull]
	public static MethodInfo GetEqualityOperator([NotNull] this Type type)
	{
		Always.RequiresNotNull(type, nameof(type));

		// Only a public static op_Equality declared or inherited on the type is found. Several
		// overloads throw AmbiguousMatchException from GetMethod.
		return type.GetMethod("op_Equality", BindingFlags.Public | BindingFlags.Static);
	}


	/////////////////////////////////////////////////////////////////////////////////////////////////////////////
	/// <summary>
	/// Gets the value of a event handler from this object instance.
	/// No exception is thrown if the type doesn't have such an event.
	/// </summary>
	/// <param name="type">
	/// The type.
	/// </param>
	/// <param name="name">
	/// The event name.
	/// </param>
	/// <param name="obj">
	/// An object to get the event form. For static events, use null.
	/// </param>
	/// <returns>
	/// A non-null delegate when there is such an event, otherwise null.
	/// </returns>
	/////////////////////////////////////////////////////////////////////////////////////////////////////////////

	[CanBeNull]
	public static Delegate GetEventDelegate([NotNull] this Type type, [NotNull] string name, [CanBeNull] object obj)
	{
		Always.RequiresNotNull(type, nameof(type));
		Always.RequiresNotNull(name, nameof(name));

		// The same Instance and NonPublic default as FireEvent, so both look up the same backing
		// field.
		return type.GetEventDelegate(name, obj, BindingFlags.Instance | BindingFlags.NonPublic);
	}

	/////////////////////////////////////////////////////////////////////////////////////////////////////////////
	/// <summary>
	/// This method is like <see cref="GetEventDelegate(Type, string, object)" />,
	/// with the difference that you can supply additional binding flags.
	/// </summary>
	/// <param name="type">
	/// The type.
	/// </param>
	/// <param name="name">
	/// The event name.
	/// </param>
	/// <param name="obj">
	/// An object to get the event form. For static events, use null.
	/// </param>
	/// <param name="bindingFlags">
	/// The binding flags to search.
	/// </param>
	/// <returns>
	/// A non-null delegate when there is such an event, otherwise null.
	/// </returns>
	/////////////////////////////////////////////////////////////////////////////////////////////////////////////

	[CanBeNull]
	public static Delegate GetEventDelegate([NotNull] this Type type, [NotNull] string name, [CanBeNull] object obj,
		BindingFlags bindingFlags)
	{
		Always.RequiresNotNull(type, nameof(type));
		Always.RequiresNotNull(name, nameof(name));

		// Events are read through their compiler-generated backing field, which has the event's
		// name. Events with custom add/remove accessors have no such field and yield null.
		var eventDelegateField = type.GetField(name, bindingFlags);
		// The cast throws InvalidCastException if a non-delegate field happens to match the name.
		return (eventDelegateField is not null)
			? (Delegate)eventDelegateField.GetValue(obj)
			: null;
	}

	/////////////////////////////////////////////////////////////////////////////////////////////////////////////
	/// <summary>
	/// Defines an <see cref="IEnumerable{Type}" /> collection for <see cref="GetExportedAssignableConcreteTypes" />.
	/// </summary>
	/// <param name="type">
	/// The type.
	/// </param>
	/// <returns>
	/// An enumerable collection.
	/// </returns>
	/////////////////////////////////////////////////////////////////////////////////////////////////////////////

	[NotNull]
	public static IEnumerable<Type> GetExportedAssignableConcreteTypes([NotNull] this Type type)
	{
		// Concreteness is judged only by IsAbstract; interfaces and static classes also report
		// abstract and are dropped.
		return Always.PassThroughNonNull(type, nameof(type)).GetExportedAssignableTypes().Where(t => !t.IsAbstract);
	}

	/////////////////////////////////////////////////////////////////////////////////////////////////////////////
	/// <summary>
	/// Defines an <see cref="IEnumerable{Type}" /> collection for <see cref="GetExportedAssignableTypes" />.
	/// </summary>
	/// <param name="type">
	/// The type.
	/// </param>
	/// <returns>
	/// An enumerable collection.
	/// </returns>
	/////////////////////////////////////////////////////////////////////////////////////////////////////////////

	[NotNull]
	[Throws(typeof(System.ArgumentNullException))]
	public static IEnumerable<Type> GetExportedAssignableTypes([NotNull] this Type type)
	{
		Always.RequiresNotNull(type, nameof(type));

		// Dynamic assemblies are skipped before their exported types are read. The filter keeps
		// each exported type t for which t.IsAssignableFrom(type) holds, that is, types that a
		// value of this type can be assigned to, including the type itself if exported.
		return AppDomain.CurrentDomain.GetAssemblies().Where(a => !a.IsDynamic).SelectMany(assembly => assembly.SafeGetExportedTypes())
			.Where(t => t.IsAssignableFrom(type));
	}

	/////////////////////////////////////////////////////////////////////////////////////////////////////////////
	/// <summary>
	/// Defines an <see cref="IEnumerable{Type}" /> collection for <see cref="GetExportedDerivedConcreteTypes" />.
	/// </summary>
	/// <param name="type">
	/// The type.
	/// </param>
	/// <returns>
	/// An enumerable collection.
	/// </returns>
	/////////////////////////////////////////////////////////////////////////////////////////////////////////////

	[NotNull]
	public static IEnumerable<Type> GetExportedDerivedConcreteTypes([NotNull] this Type type)
	{
		return Always.PassThroughNonNull(type, nameof(type)).GetExportedDerivedTypes().Where(t => !t.IsAbstract);
	}

	/////////////////////////////////////////////////////////////////////////////////////////////////////////////
	/// <summary>
	/// Defines an <see cref="IEnumerable{Type}" /> collection for <see cref="GetExportedDerivedTypes" />.
	/// </summary>
	/// <param name="type">
	/// The type.
	/// </param>
	/// <returns>
	/// An enumerable collection.
	/// </returns>
	/////////////////////////////////////////////////////////////////////////////////////////////////////////////

	[NotNull]
	[Throws(typeof(System.ArgumentNullException))]
	public static IEnumerable<Type> GetExportedDerivedTypes([NotNull] this Type type)
	{
		Always.RequiresNotNull(type, nameof(type));

		// IsSubclassOf is strict: the type itself is excluded. For an interface it does not match
		// implementers, so interface arguments yield nothing.
		return AppDomain.CurrentDomain.GetAssemblies().Where(a => !a.IsDynamic).SelectMany(assembly => assembly.SafeGetExportedTypes())
			.Where(t => t.IsSubclassOf(type));
	}

	/////////////////////////////////////////////////////////////////////////////////////////////////////////////
	/// <summary>
	/// Gets the field per its corresponding name in .NET Framework 3.5 in cases
	/// when the field is private in .NET Framework 3.5 but has a different name
	/// .NET Core.
	/// </summary>
	/// <param name="type">
	/// The type.
	/// </param>
	/// <param name="nameInNetFramework">
	/// The field's name in the original .NET Framework.
	/// </param>
	/// <param name="nameInNet">
	/// The field's name in the new .NET implementation.
	/// </param>
	/// <param name="bindingAttr">
	/// <see cref="BindingFlags" />.
	/// </param>
	/// <returns>
	/// A <see cref="FieldInfo" />; or null if the field was not found.
	/// </returns>
	/////////////////////////////////////////////////////////////////////////////////////////////////////////////

	[CanBeNull]
	[Throws(typeof(System.ArgumentNullException))]
	public static FieldInfo GetFieldByNetImplementation([NotNull] this Type type, [NotNull] string nameInNetFramework,
		[NotNull] string nameInNet, BindingFlags bindingAttr)
	{
		Always.RequiresNotNull(type, nameof(type));
		Always.RequiresNotNull(nameInNetFramework, nameof(nameInNetFramework));
		Always.RequiresNotNull(nameInNet, nameof(nameInNet));

		return type.GetField(nameInNet, bindingAttr);
	}

	/////////////////////////////////////////////////////////////////////////////////////////////////////////////
	/// <summary>
	/// Retrieves the final element type of the passed array.
	/// For a two-dimensional array of C#'s decimal[][] type, this method returns decimal.
	/// </summary>
	/// <param name="type">
	/// The type.
	/// </param>
	/// <returns>
	/// The deepest element type of the passed array, if the current Type is an array; otherwise, null.
	/// </returns>
	/////////////////////////////////////////////////////////////////////////////////////////////////////////////

	[CanBeNull]
	public static Type GetFinalArrayElementType([NotNull] this Type type)
	{
		Always.RequiresNotNull(type, nameof(type));

		// A non-array type returns null here rather than itself, so callers can tell that no array
		// was passed.
		var elementType = type.GetArrayElementType();
		if (elementType is null)
		{
			return null;
		}

		type = elementType;

		// Peels one array layer per pass: decimal[][] goes to decimal[] and then to decimal. For
		// decimal[,][] the result is also decimal, because rank does not matter.
		while (true)
		{
			elementType = type.GetArrayElementType();
			if (elementType is null)
			{
				return type;
			}

			type = elementType;
		}
	}


	/////////////////////////////////////////////////////////////////////////////////////////////////////////////
	/// <summary>
	/// Gets the unequality operator. If there is no such operator defined on a type, null is returned.
	/// </summary>
	/// <param name="type">
	/// The type.
	/// </param>
	/// <returns>
	/// The MethodInfo value save the unequality operator if there is such.
	/// Otherwise, null is returned.
	/// </returns>
	/////////////////////////////////////////////////////////////////////////////////////////////////////////////

	[CanBeNull]
	public static MethodInfo GetInequalityOperator([NotNull] this Type type)
	{
		Always.RequiresNotNull(type, nameof(type));

		// Like the equality lookup: public static only, and ambiguous overloads throw.
		return type.GetMethod("op_Inequality", BindingFlags.Public | BindingFlags.Static);
	}


	/////////////////////////////////////////////////////////////////////////////////////////////////////////////
	/// <summary>
	/// Returns an enumerable collection representing an inheritance chain from this type to the very base type.
	///
	/// The chain includes the current type as the first item.
	///
	/// The chain is evaluated progressively, i.e. if you just need the second item, you do not incur overhead
	/// of evaluating the whole chain.
	/// </summary>
	///
	/// <param name="type">
	/// The type.
	/// </param>
	///
	/// <returns>
	/// An enumerable collection.
	/// </returns>
	/////////////////////////////////////////////////////////////////////////////////////////////////////////////

	[NotNull]
	public static IEnumerable<Type> GetInheritanceChain([NotNull] this Type type)
	{
		Always.RequiresNotNull(type, nameof(type));

		// The do-while yields the start type before any base lookup, so even object produces one
		// item.
		do
		{
			yield return type;
			type = type.GetBaseType();
		} while (type != null);
	}

	/////////////////////////////////////////////////////////////////////////////////////////////////////////////

	/// <summary>
	/// Gets a single member matching to the name, member type and the binding flags, working recursively on the base types.
	/// This method throws an exception if there is more than one member matching the criteria.
	/// On any ancestor type level, if there is no member, the search goes one level higher.
	/// Once the member is found as the only one on a given level, the search stops and the member is returned.
	/// When there is no type matching, null is returned.
	/// </summary>
	///
	/// <remarks>This method excludes inherited members.</remarks>
	///
	/// <param name="type">Current type.</param>
	/// <param name="name">The name parameter.</param>
	/// <param name="memberTypes">A combination of System.Reflection.MemberTypes flags.</param>
	/// <param name="bindingFlags">System.Reflection.BindingFlags.NonPublic and/or System.Reflection.BindingFlags.Public</param>
	///
	/// <returns>True if the task was successful.</returns>
	/////////////////////////////////////////////////////////////////////////////////////////////////////////////

	[CanBeNull]
	public static MemberInfo GetLowestSingleMember([NotNull] this Type type, [NotNull] string name,
		MemberTypes memberTypes, BindingFlags bindingFlags)
	{
		Always.RequiresNotNull(type, nameof(type));
		Always.RequiresNotNull(name, nameof(name));

		return type.GetLowestSingleMember(name, memberTypes, bindingFlags, _ => true);
	}

	/////////////////////////////////////////////////////////////////////////////////////////////////////////////

	/// <summary>
	/// Gets a single member matching to the name, member type and the binding flags, including the predicate, working recursively
	/// on the base types. This method throws an exception if there is more than one member matching the criteria.
	/// On any ancestor type level, if there is no member, the search goes one level higher.
	/// Once the member is found as the only one on a given level, the search stops and the member is returned.
	/// When there is no type matching, null is returned.
	/// </summary>
	///
	/// <remarks>This method excludes inherited members.</remarks>
	///
	/// <param name="type">Current type.</param>
	/// <param name="name">The name parameter.</param>
	/// <param name="memberTypes">A combination of System.Reflection.MemberTypes flags.</param>
	/// <param name="bindingFlags">System.Reflection.BindingFlags.NonPublic and/or System.Reflection.BindingFlags.Public</param>
	/// <param name="predicate">A predicate to be passed additional filters.</param>
	///
	/// <returns>True if the task was successful.</returns>
	/////////////////////////////////////////////////////////////////////////////////////////////////////////////

	[CanBeNull]
	public static MemberInfo GetLowestSingleMember([NotNull] this Type type, [NotNull] string name,
		MemberTypes memberTypes, BindingFlags bindingFlags, [NotNull] Func<MemberInfo, bool> predicate)
	{
		Always.RequiresNotNull(type, nameof(type));
		Always.RequiresNotNull(name, nameof(name));
		Always.RequiresNotNull(predicate, nameof(predicate));

		Type currentType = type;

		do
		{
			// DeclaredOnly limits each pass to members declared on currentType, so a hiding member
			// on a lower level is found before the member it hides. Ambiguity on one level throws
			// instead of moving up a level.
			MemberInfo singleMemberInfo = currentType.GetSingleMember(name, memberTypes, bindingFlags | BindingFlags.DeclaredOnly, predicate);
			if (singleMemberInfo is not null)
			{
				return singleMemberInfo;
			}

			// BaseType, not GetBaseType, drives this walk. After object it is null, which ends the
			// loop.
			currentType = currentType.BaseType;
		}
		while (currentType is not null);

		return null;
	}

	/////////////////////////////////////////////////////////////////////////////////////////////////////////////
	/// <summary>
	/// Gets the <see cref="EventInfo" /> with the specified name.
	/// Exception is thrown if not found.
	/// </summary>
	/// <param name="type">
	/// The type.
	/// </param>
	/// <param name="name">
	/// The event name.
	/// </param>
	/// <returns>
	/// A <see cref="EventInfo" /> value.
	/// </returns>
	/////////////////////////////////////////////////////////////////////////////////////////////////////////////

	[NotNull]
	[Throws(typeof(System.Reflection.AmbiguousMatchException))]
	[Throws(typeof(System.ArgumentNullException))]
	[Throws(typeof(MemberNotFoundException))]
	public static EventInfo GetRequiredEvent([NotNull] this Type type, [NotNull] string name)
	{
		Always.RequiresNotNull(type, nameof(type));
		Always.RequiresNotNull(name, nameof(name));

		var eventInfo = type.GetEvent(name);
		if (eventInfo is null)
		{
			throw new MemberNotFoundException(name).SetErrorId("BriviNex.{CDB9E625}");
		}
		return eventInfo;
	}

	/////////////////////////////////////////////////////////////////////////////////////////////////////////////
	/// <summary>
	/// Gets the <see cref="EventInfo" /> with the specified name.
	/// Exception is thrown if not found.
	/// </summary>
	/// <param name="type">
	/// The type.
	/// </param>
	/// <param name="name">
	/// The event name.
	/// </param>
	/// <param name="bindingAttr">
	/// Specifies binding attributes for the event.
	/// </param>
	/// <returns>
	/// A <see cref="EventInfo" /> value.
	/// </returns>
	/////////////////////////////////////////////////////////////////////////////////////////////////////////////

	[NotNull]
	[Throws(typeof(System.Reflection.AmbiguousMatchException))]
	[Throws(typeof(System.ArgumentNullException))]
	[Throws(typeof(MemberNotFoundException))]
	public static EventInfo GetRequiredEvent([NotNull] this Type type, [NotNull] string name, BindingFlags bindingAttr)
	{
		Always.RequiresNotNull(type, nameof(type));
		Always.RequiresNotNull(name, nameof(name));

		var eventInfo = type.GetEvent(name, bindingAttr);
		if (eventInfo is null)
		{
			throw new MemberNotFoundException(name).SetErrorId("BriviNex.{A82C10E6}");
		}
		return eventInfo;
	}

	/////////////////////////////////////////////////////////////////////////////////////////////////////////////
	/// <summary>
	/// Gets the <see cref="FieldInfo" /> with the specified name.
	/// Exception is thrown if not found.
	/// </summary>
	/// <param name="type">
	/// The type.
	/// </param>
	/// <param name="name">
	/// The name of the data field to get.
	/// </param>
	/// <returns>
	/// A <see cref="FieldInfo" /> value.
	/// </returns>
	/////////////////////////////////////////////////////////////////////////////////////////////////////////////

	[Throws(typeof(System.Reflection.AmbiguousMatchException))]
	[Throws(typeof(System.ArgumentNullException))]
	[Throws(typeof(MemberNotFoundException))]
	[NotNull]
	public static FieldInfo GetRequiredField([NotNull] this Type type, [NotNull] string name)
	{
		Always.RequiresNotNull(type, nameof(type));
		Always.RequiresNotNull(name, nameof(name));

		var fieldInfo = type.GetField(name);
		if (fieldInfo is null)
		{
			throw new MemberNotFoundException(name).SetErrorId("BriviNex.{F6377A2E}");
		}
		return fieldInfo;
	}

	/////////////////////////////////////////////////////////////////////////////////////////////////////////////
	/// <summary>
	/// Gets the <see cref="FieldInfo" /> with the specified name and binding attributes.
	/// Exception is thrown if not found.
	/// </summary>
	/// <param name="type">
	/// The type.
	/// </param>
	/// <param name="name">
	/// The name of the data field to get.
	/// </param>
	/// <param name="bindingAttr">
	/// Specifies binding attributes for the field.
	/// </param>
	/// <returns>
	/// A <see cref="FieldInfo" /> value.
	/// </returns>
	/////////////////////////////////////////////////////////////////////////////////////////////////////////////

	[NotNull]
	[Throws(typeof(System.Reflection.AmbiguousMatchException))]
	[Throws(typeof(System.ArgumentNullException))]
	[Throws(typeof(MemberNotFoundException))]
	public static FieldInfo GetRequiredField([NotNull] this Type type, [NotNull] string name, BindingFlags bindingAttr)
	{
		Always.RequiresNotNull(type, nameof(type));
		Always.RequiresNotNull(name, nameof(name));

		var fieldInfo = type.GetField(name, bindingAttr);
		if (fieldInfo is null)
		{
			throw new MemberNotFoundException(name).SetErrorId("BriviNex.{EE4C9C82}");
		}
		return fieldInfo;
	}

	/////////////////////////////////////////////////////////////////////////////////////////////////////////////
	/// <summary>
	/// Gets the <see cref="MethodInfo" /> with the specified name.
	///
	/// Exception is thrown if not found.
	/// </summary>
	/// <param name="type">
	/// The type.
	/// </param>
	/// <param name="name">
	/// The method name.
	/// </param>
	/// <returns>
	/// A <see cref="MethodInfo" /> value.
	/// </returns>
	/////////////////////////////////////////////////////////////////////////////////////////////////////////////

	[Throws(typeof(System.Reflection.AmbiguousMatchException))]
	[Throws(typeof(System.ArgumentNullException))]
	[Throws(typeof(MemberNotFoundException))]
	[NotNull]
	public static MethodInfo GetRequiredMethod([NotNull] this Type type, [NotNull] string name)
	{
		Always.RequiresNotNull(type, nameof(type));
		Always.RequiresNotNull(name, nameof(name));

		MethodInfo methodInfo = type.GetMethod(name);
		if (methodInfo is null)
		{
			throw new MemberNotFoundException(name).SetErrorId("BriviNex.{64F4FA1E}");
		}
		return methodInfo;
	}

	/////////////////////////////////////////////////////////////////////////////////////////////////////////////
	/// <summary>
	/// Gets the <see cref="MethodInfo" /> with the specified name and binding attributes.
	///
	/// Exception is thrown if not found.
	/// </summary>
	/// <param name="type">
	/// The type.
	/// </param>
	/// <param name="name">
	/// The method name.
	/// </param>
	/// <param name="bindingAttr">
	/// Specifies binding attributes for the method.
	/// </param>
	/// <returns>
	/// A <see cref="MethodInfo" /> value.
	/// </returns>
	/////////////////////////////////////////////////////////////////////////////////////////////////////////////

	[NotNull]
	[Throws(typeof(System.Reflection.AmbiguousMatchException))]
	[Throws(typeof(System.ArgumentNullException))]
	[Throws(typeof(MemberNotFoundException))]
	public static MethodInfo GetRequiredMethod([NotNull] this Type type, [NotNull] string name, BindingFlags bindingAttr)
	{
		Always.RequiresNotNull(type, nameof(type));
		Always.RequiresNotNull(name, nameof(name));

		var methodInfo = type.GetMethod(name, bindingAttr);
		if (methodInfo is null)
		{
			throw new MemberNotFoundException(name).SetErrorId("BriviNex.{DB24B664}");
		}
		return methodInfo;
	}

	/////////////////////////////////////////////////////////////////////////////////////////////////////////////
	/// <summary>
	/// Gets the <see cref="MethodInfo" /> with the specified name and binding attributes.
	/// A binder is available as a parameter.
	///
	/// Exception is thrown if not found.
	/// </summary>
	/// <param name="type">
	/// The type.
	/// </param>
	/// <param name="name">
	/// The method name.
	/// </param>
	/// <param name="bindingAttr">
	/// Specifies binding attributes for the method.
	/// </param>
	/// <param name="binder">
	/// The binder to use. Pass null to use <see cref="DefaultBinder" />.
	/// </param>
	/// <param name="types">
	/// The array of argument types.
	/// </param>
	/// <param name="modifiers">
	/// The array of parameter modifiers.
	/// </param>
	/// <returns>
	/// A <see cref="MethodInfo" /> value.
	/// </returns>
	/////////////////////////////////////////////////////////////////////////////////////////////////////////////

	[NotNull]
	[Throws(typeof(System.Reflection.AmbiguousMatchException))]
	[Throws(typeof(System.ArgumentNullException))]
	[Throws(typeof(MemberNotFoundException))]
	public static MethodInfo GetRequiredMethod([NotNull] this Type type, [NotNull] string name, BindingFlags bindingAttr,
		[CanBeNull] Binder binder, [ItemNotNull] [NotNull] Type[] types,
		[CanBeNull] ParameterModifier[] modifiers)
	{
		Always.RequiresNotNull(type, nameof(type));
		Always.RequiresNotNull(name, nameof(name));
		Always.RequiresAllNotNull(types, nameof(types));

		var methodInfo = type.GetMethod(name, bindingAttr, binder, types, modifiers);
		if (methodInfo is null)
		{
			throw new MemberNotFoundException(name).SetErrorId("BriviNex.{42940C72}");
		}
		return methodInfo;
	}

	/////////////////////////////////////////////////////////////////////////////////////////////////////////////
	/// <summary>
	/// Gets the child <see cref="Type" /> with the specified name.
	///
	/// Exception is thrown if not found.
	/// </summary>
	/// <param name="type">
	/// The type.
	/// </param>
	/// <param name="name">
	/// The nested type name.
	/// </param>
	/// <returns>
	/// A <see cref="Type" /> value.
	/// </returns>
	/////////////////////////////////////////////////////////////////////////////////////////////////////////////

	[Throws(typeof(System.Reflection.AmbiguousMatchException))]
	[Throws(typeof(System.ArgumentNullException))]
	[Throws(typeof(MemberNotFoundException))]
	[NotNull]
	public static Type GetRequiredNestedType([NotNull] this Type type, [NotNull] string name)
	{
		Always.RequiresNotNull(type, nameof(type));
		Always.RequiresNotNull(name, nameof(name));

		var nestedType = type.GetNestedType(name);
		if (nestedType is null)
		{
			throw new MemberNotFoundException(name).SetErrorId("BriviNex.{5544C68B}");
		}
		return nestedType;
	}

	/////////////////////////////////////////////////////////////////////////////////////////////////////////////
	/// <summary>
	/// Gets the child <see cref="Type" /> with the specified name.
	///
	/// Exception is thrown if not found.
	/// </summary>
	/// <param name="type">
	/// The type.
	/// </param>
	/// <param name="name">
	/// The nested type name.
	/// </param>
	/// <param name="bindingAttr">
	/// Binding flags.
	/// </param>
	/// <returns>
	/// A <see cref="Type" /> value.
	/// </returns>
	/////////////////////////////////////////////////////////////////////////////////////////////////////////////

	[Throws(typeof(System.Reflection.AmbiguousMatchException))]
	[Throws(typeof(System.ArgumentNullException))]
	[Throws(typeof(MemberNotFoundException))]
	[NotNull]
	public static Type GetRequiredNestedType([NotNull] this Type type, [NotNull] string name, BindingFlags bindingAttr)
	{
		Always.RequiresNotNull(type, nameof(type));
		Always.RequiresNotNull(name, nameof(name));

		var nestedType = type.GetNestedType(name, bindingAttr);
		if (nestedType is null)
		{
			throw new MemberNotFoundException(name).SetErrorId("BriviNex.{48425C4E}");
		}
		return nestedType;
	}

	/////////////////////////////////////////////////////////////////////////////////////////////////////////////
	/// <summary>
	/// Gets the <see cref="PropertyInfo" /> with the specified name and binding attributes.
	///
	/// Exception is thrown if not found.
	/// </summary>
	/// <param name="type">
	/// The type.
	/// </param>
	/// <param name="name">
	/// The property.
	/// </param>
	/// <param name="bindingAttr">
	/// Specifies binding attributes for the property.
	/// </param>
	/// <returns>
	/// A <see cref="PropertyInfo" /> value.
	/// </returns>
	/////////////////////////////////////////////////////////////////////////////////////////////////////////////

	[NotNull]
	[Throws(typeof(System.Reflection.AmbiguousMatchException))]
	[Throws(typeof(System.ArgumentNullException))]
	[Throws(typeof(MemberNotFoundException))]
	public static PropertyInfo GetRequiredProperty([NotNull] this Type type, [NotNull] string name, BindingFlags bindingAttr)
	{
		Always.RequiresNotNull(type, nameof(type));
		Always.RequiresNotNull(name, nameof(name));

		var propertyInfo = type.GetProperty(name, bindingAttr);
		if (propertyInfo is null)
		{
			throw new MemberNotFoundException(name).SetErrorId("BriviNex.{F7FB364F}");
		}
		return propertyInfo;
	}

	/////////////////////////////////////////////////////////////////////////////////////////////////////////////
	/// <summary>
	/// Gets the <see cref="PropertyInfo" /> with the specified name and binding attributes.
	/// A binder is available as a parameter.
	///
	/// Exception is thrown if not found.
	/// </summary>
	/// <param name="type">
	/// The type.
	/// </param>
	/// <param name="name">
	/// The property.
	/// </param>
	/// <param name="bindingAttr">
	/// Specifies binding attributes for the property.
	/// </param>
	/// <param name="binder">
	/// A binder to use.
	/// </param>
	/// <param name="returnType">
	/// The return type.
	/// </param>
	/// <param name="types">
	/// The types.
	/// </param>
	/// <param name="modifiers">
	/// The modifiers.
	/// </param>
	/// <returns>
	/// A <see cref="PropertyInfo" /> value.
	/// </returns>
	/////////////////////////////////////////////////////////////////////////////////////////////////////////////

	[NotNull]
	[Throws(typeof(System.Reflection.AmbiguousMatchException))]
	[Throws(typeof(System.ArgumentNullException))]
	[Throws(typeof(MemberNotFoundException))]
	public static PropertyInfo GetRequiredProperty([NotNull] this Type type, [NotNull] string name,
		BindingFlags bindingAttr, [CanBeNull] Binder binder, [CanBeNull] Type returnType,
		[ItemNotNull] [NotNull] Type[] types, [CanBeNull] ParameterModifier[] modifiers)
	{
		Always.RequiresNotNull(type, nameof(type));
		Always.RequiresNotNull(name, nameof(name));
		Always.RequiresAllNotNull(types, nameof(types));

		var propertyInfo = type.GetProperty(name, bindingAttr, binder, returnType, types, modifiers);
		if (propertyInfo is null)
		{
			throw new MemberNotFoundException(name).SetErrorId("BriviNex.{83917317}");
		}
		return propertyInfo;
	}


	/////////////////////////////////////////////////////////////////////////////////////////////////////////////
	/// <summary>
	/// Gets the default member of the current type.
	/// Returns null if there are more (or less) than the single one found.
	///
	/// This is similar to <see cref="Type.GetDefaultMembers"/>, but it throws fewer expections.
	/// </summary>
	/// <param name="type">
	/// The type.
	/// </param>
	/// <returns>
	/// Single default <see cref="MemberInfo"/>, if such was found.
	/// Null when there were zero or more than one default members detected.
	/// </returns>
	/////////////////////////////////////////////////////////////////////////////////////////////////////////////

	[CanBeNull]
	public static MemberInfo GetSingleDefaultMember([NotNull] this Type type)
	{
		Always.RequiresNotNull(type, nameof(type));

		var members = type.GetDefaultMembers();
		// Both zero and several default members give null, so a null result does not tell which
		// case it was.
		return (members.Length == 1)
			? members[0]
			: null;
	}

	/////////////////////////////////////////////////////////////////////////////////////////////////////////////
	/// <summary>
	/// Gets the single default member of the current type while applying certain MemberType filter.
	/// Returns null if there are more (or less) than the single one found.
	///
	/// This is similar to <see cref="Type.GetDefaultMembers"/>, but it throws fewer expections.
	/// </summary>
	/// <param name="type">
	/// The type.
	/// </param>
	/// <param name="memberTypes">
	/// The MemberType filter.
	/// </param>
	/// <returns>
	/// Single default <see cref="MemberInfo"/>, if such was found.
	/// Geturns null when there were zero or more than one default members detected.
	/// </returns>
	/////////////////////////////////////////////////////////////////////////////////////////////////////////////

	[CanBeNull]
	public static MemberInfo GetSingleDefaultMember([NotNull] this Type type, MemberTypes memberTypes)
	{
		Always.RequiresNotNull(type, nameof(type));

		// The mask keeps a member when any of its type bits overlap memberTypes. A zero mask
		// therefore keeps nothing and the result is null.
		var members = type.GetDefaultMembers().Where(memberInfo => (memberInfo.MemberType & memberTypes) != 0)
			.ToArray();
		return (members.Length == 1)
			? members[0]
			: null;
	}

	/////////////////////////////////////////////////////////////////////////////////////////////////////////////
	/// <summary>
	/// Returns a single member with a specific name or null if not found.
	/// It excludes the possible inherited members and considers public and nonpublic bindings.
	///
	/// More generic than <see cref="Type.GetMember(string)" /> in that it does not throw exception
	/// when there is more than one member with the same name, which happens, i.e., when a new
	/// property hiding an inherited one is declared.
	/// </summary>
	/// <param name="type">
	/// The type.
	/// </param>
	/// <param name="name">
	/// The member name.
	/// </param>
	/// <returns>
	/// The member, if only one such was found; otherwise null.
	/// </returns>
	/////////////////////////////////////////////////////////////////////////////////////////////////////////////

	[CanBeNull]
	[Throws(typeof(System.ArgumentNullException))]
	public static MemberInfo GetSingleMember([NotNull] this Type type, [NotNull] string name)
	{
		Always.RequiresNotNull(type, nameof(type));
		Always.RequiresNotNull(name, nameof(name));

		// GetMember returns every public member with the name, including overloads.
		// More than one match returns null.
		var members = type.GetMember(name);
		return (members.Length == 1) ? members[0] : null;
	}

	/////////////////////////////////////////////////////////////////////////////////////////////////////////////
	/// <summary>
	/// Gets the private, protected, virtual public, nonpublic or static member with the specified name.
	/// More generic than <see cref="Type.GetMember(string)" /> in that it returns the dynamicModule only when there is
	/// exactly one member found with the specified binding flags and name.
	///
	/// It returns null if there is no such member, or when there are multiple ones, including the
	/// case when properties, fields or methods defined with new or override modifiers are found.
	///
	/// Specify the desired public or nonpublic filter (system.Reflection.BindingFlags.NonPublic
	/// or System.Reflection.BindingFlags.Public) in the binding flags.
	/// </summary>
	/// <param name="type">
	/// The type.
	/// </param>
	/// <param name="name">
	/// The member name.
	/// </param>
	/// <param name="bindingFlags">
	/// s System.Reflection.BindingFlags.NonPublic and/or System.Reflection.BindingFlags.Public.
	/// </param>
	/// <returns>
	/// The member if only one was found; otherwise null.
	/// </returns>
	/////////////////////////////////////////////////////////////////////////////////////////////////////////////

	[CanBeNull]
	[Throws(typeof(System.ArgumentNullException))]
	public static MemberInfo GetSingleMember([NotNull] this Type type, [NotNull] string name, BindingFlags bindingFlags)
	{
		Always.RequiresNotNull(type, nameof(type));
		Always.RequiresNotNull(name, nameof(name));

		var members = type.GetMember(name, bindingFlags);
		return (members.Length == 1) ? members[0] : null;
	}

	/////////////////////////////////////////////////////////////////////////////////////////////////////////////
	/// <summary>
	/// Gets the members with the specified name.
	/// </summary>
	/// <param name="type">
	/// The type.
	/// </param>
	/// <param name="name">
	/// The member name.
	/// </param>
	/// <param name="memberTypes">
	/// A combination of System.Reflection.MemberTypes flags.
	/// </param>
	/// <param name="bindingFlags">
	/// System.Reflection.BindingFlags.NonPublic and/or System.Reflection.BindingFlags.Public.
	/// </param>
	/// <returns>
	/// An array of MemberInfo objects representing all members with name name.
	/// If there are no properties, the method returns an empty array.
	/// </returns>
	/////////////////////////////////////////////////////////////////////////////////////////////////////////////

	[CanBeNull]
	public static MemberInfo GetSingleMember([NotNull] this Type type, [NotNull] string name, MemberTypes memberTypes,
		BindingFlags bindingFlags)
	{
		Always.RequiresNotNull(type, nameof(type));
		Always.RequiresNotNull(name, nameof(name));

		return type.GetSingleMember(name, memberTypes, bindingFlags, _ => true);
	}

	/////////////////////////////////////////////////////////////////////////////////////////////////////////////

	/// <summary>
	/// Gets the single member. Like <see cref="GetSingleMember(System.Type, string, MemberTypes, BindingFlags)"/> method described above,
	/// with an additional filtering possibility, allowing for overriden methods, properties, fields, etc.
	/// </summary>
	///
	/// <remarks>
	/// System.Reflection.BindingFlags to specify public or nonpublic filter is needed.
	/// </remarks>
	///
	/// <param name="type">
	/// Current type.
	/// </param>
	/// <param name="name">
	/// The name parameter.
	/// </param>
	/// <param name="memberTypes">
	/// A combination of System.Reflection.MemberTypes flags.
	/// </param>
	/// <param name="bindingFlags">
	/// System.Reflection.BindingFlags.NonPublic and/or System.Reflection.BindingFlags.Public
	/// describing public and private members.
	/// </param>
	/// <param name="predicate">
	/// A predicate to be passed additional filters.
	/// </param>
	///
	/// <returns>
	/// A member.
	/// </returns>
	/////////////////////////////////////////////////////////////////////////////////////////////////////////////

	[CanBeNull]
	[Throws(typeof(System.Reflection.AmbiguousMatchException))]
	[Throws(typeof(System.ArgumentNullException))]
	public static MemberInfo GetSingleMember([NotNull] this Type type, [NotNull] string name,
		MemberTypes memberTypes, BindingFlags bindingFlags, [NotNull] Func<MemberInfo, bool> predicate)
	{
		Always.RequiresNotNull(type, nameof(type));
		Always.RequiresNotNull(name, nameof(name));
		Always.RequiresNotNull(predicate, nameof(predicate));

		// Take(2) is enough to tell none from one from many without enumerating every match.
		var foundMemberInfos = type.GetMember(name, memberTypes, bindingFlags).Where(predicate).Take(2).ToArray();
		int n = foundMemberInfos.Length;
		if (n == 0)
		{
			return null;
		}
		// Two or more matches after the predicate throw, while zero returns null. Callers walking
		// a hierarchy rely on that null to keep searching.
		if (n > 1)
		{
			throw new AmbiguousMatchException().SetErrorId("BriviNex.{4EA02DB1}");
		}
		return foundMemberInfos[0];
	}

	/////////////////////////////////////////////////////////////////////////////////////////////////////////////
	/// <summary>
	/// Gets the value of the data <see cref="FieldInfo" /> with the specified name.
	///
	/// Exception is thrown if not found.
	/// </summary>
	/// <param name="type">
	/// The type.
	/// </param>
	/// <param name="obj">
	/// An object to test whether the field is static.
	/// </param>
	/// <param name="name">
	/// The name of the field to be retrieved.
	/// </param>
	/// <returns>
	/// The value.
	/// </returns>
	/////////////////////////////////////////////////////////////////////////////////////////////////////////////

	[CanBeNull]
	[Throws(typeof(System.ArgumentException))]
	[Throws(typeof(System.ArgumentNullException))]
	[Throws(typeof(System.FieldAccessException))]
	[Throws(typeof(MemberNotFoundException))]
	[Throws(typeof(System.NotSupportedException))]
	[Throws(typeof(System.Reflection.TargetException))]
	public static object GetFieldValue([NotNull] this Type type, [CanBeNull] object obj, [NotNull] string name)
	{
		Always.RequiresNotNull(type, nameof(type));
		Always.RequiresNotNull(name, nameof(name));

		if (!type.AttemptGetFieldValue(obj, name, out object value))
		{
			throw new MemberNotFoundException(name).SetErrorId("BriviNex.{EB7A912B}");
		}
		return value;
	}

	/////////////////////////////////////////////////////////////////////////////////////////////////////////////
	/// <summary>
	/// Gets the value of either the instance or static property or field by the specified name.
	///
	/// Exception is thrown if not found.
	/// </summary>
	/// <param name="type">
	/// The type.
	/// </param>
	/// <param name="obj">
	/// The object to query.
	/// </param>
	/// <param name="name">
	/// The property or field name.
	/// </param>
	/// <returns>
	/// The value.
	/// </returns>
	/////////////////////////////////////////////////////////////////////////////////////////////////////////////

	[CanBeNull]
	[Throws(typeof(System.Reflection.AmbiguousMatchException))]
	[Throws(typeof(System.ArgumentException))]
	[Throws(typeof(System.ArgumentNullException))]
	[Throws(typeof(System.FieldAccessException))]
	[Throws(typeof(System.MemberAccessException))]
	[Throws(typeof(MemberNotFoundException))]
	[Throws(typeof(System.NotSupportedException))]
	[Throws(typeof(System.Reflection.TargetException))]
	[Throws(typeof(System.Reflection.TargetInvocationException))]
	[Throws(typeof(System.Reflection.TargetParameterCountException))]
	public static object GetPropertyOrFieldValue([NotNull] this Type type, [CanBeNull] object obj, [NotNull] string name)
	{
		Always.RequiresNotNull(type, nameof(type));
		Always.RequiresNotNull(name, nameof(name));

		if (!type.AttemptGetPropertyOrFieldValue(obj, name, out object value))
		{
			throw new MemberNotFoundException(name).SetErrorId("BriviNex.{32F30509}");
		}
		return value;
	}

	/////////////////////////////////////////////////////////////////////////////////////////////////////////////
	/// <summary>
	/// Gets the value of the instance or static <see cref="PropertyInfo" />.
	///
	/// Exception is thrown if not found.
	/// </summary>
	/// <param name="type">
	/// The type.
	/// </param>
	/// <param name="obj">
	/// The object to query.
	/// </param>
	/// <param name="name">
	/// The property name.
	/// </param>
	/// <returns>
	/// The value.
	/// </returns>
	/////////////////////////////////////////////////////////////////////////////////////////////////////////////

	[CanBeNull]
	[Throws(typeof(System.Reflection.AmbiguousMatchException))]
	[Throws(typeof(System.ArgumentException))]
	[Throws(typeof(System.ArgumentNullException))]
	[Throws(typeof(System.MemberAccessException))]
	[Throws(typeof(MemberNotFoundException))]
	[Throws(typeof(System.Reflection.TargetException))]
	[Throws(typeof(System.Reflection.TargetInvocationException))]
	[Throws(typeof(System.Reflection.TargetParameterCountException))]
	public static object GetPropertyValue([NotNull] this Type type, [CanBeNull] object obj, [NotNull] string name)
	{
		Always.RequiresNotNull(type, nameof(type));
		Always.RequiresNotNull(name, nameof(name));

		if (!type.AttemptGetPropertyValue(obj, name, out object value))
		{
			throw new MemberNotFoundException(name).SetErrorId("BriviNex.{188330DF}");
		}
		return value;
	}

	/////////////////////////////////////////////////////////////////////////////////////////////////////////////
	/// <summary>
	/// Determines if the type has a default constructor (a constructor without parameters).
	/// </summary>
	/// <param name="type">
	/// The type.
	/// </param>
	/// <returns>
	/// True is a default constructor exists, otherwise, false.
	/// </returns>
	/////////////////////////////////////////////////////////////////////////////////////////////////////////////

	public static bool HasDefaultConstructor([NotNull] this Type type)
	{
		Always.RequiresNotNull(type, nameof(type));

		// NonPublic is included, so a private parameterless constructor counts. Value types
		// without an explicitly declared one are not reported here, since GetConstructor does not
		// list their implicit default.
		return type.GetConstructor(BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.Instance, null, Type.EmptyTypes, null) is not null;
	}

	/////////////////////////////////////////////////////////////////////////////////////////////////////////////
	/// <summary>
	/// Determines whether the specified interface is implemented by this type, whether directly, or inherited,
	/// or whether the current type inherits from the specified interface.
	/// </summary>
	/// <param name="type">
	/// The type to be checked.
	/// </param>
	/// <param name="interfaceType">
	/// The interface type.
	/// </param>
	/// <returns>
	/// True when the type does implement the interface type; otherwise, false.
	/// </returns>
	/// <remarks>
	/// <para>Quote from MSDN at http://msdn.microsoft.com/en-us/library/system.type.isinterface.aspx:</para>
	/// <para>The return value refers to the interface type's inheritance hierarchy. It does not evaluate whether the current
	/// type merely implements the specified interface type. That is, it will return false if any or all interfaces
	/// in the inheritance chain are not implemented.</para>
	/// <para>Similarly, when querying for implementing interfaces, only the ones that are implemented, either directly
	/// or by inheritance, are returned. A class that implements interface A will not return it as "one of its"
	/// interfaces if it happens to inherit from another interface B which inherits from A.</para>
	/// <para>This method exists because of the discrepancy issues described above. See also code samples.</para>
	/// </remarks>
	/////////////////////////////////////////////////////////////////////////////////////////////////////////////

	[MustUseReturnValue]
	[Pure]
	public static bool ImplementsOrInheritsInterface([NotNull] this Type type, [NotNull] Type interfaceType)
	{
		Always.RequiresNotNull(type, nameof(type));
		Always.RequiresNotNull(interfaceType, nameof(interfaceType));

		// Reference containment against ImplementedInterfaces, which includes inherited and
		// interface-inherited interfaces. A type is not reported as implementing itself when it is
		// an interface.
		return type.GetTypeInfo().ImplementedInterfaces.ContainsReference(interfaceType);
	}

	/////////////////////////////////////////////////////////////////////////////////////////////////////////////
	/// <summary>
	/// Determines whether this instance is an atomic type.
	///
	/// An atomic type is a type, which is not necessarily a value type (hence not Type.IsValueType),
	/// but still the variables of it are always copied rather than referenced.
	///
	/// For example, <see cref="System.DateTime"/> is such a type, as well as the primitive types.
	///
	/// </summary>
	/// <param name="type">
	/// The type.
	/// </param>
	/// <returns>
	/// True if this instance is an atomic type, otherwise, false.
	/// </returns>
	/////////////////////////////////////////////////////////////////////////////////////////////////////////////

	[MustUseReturnValue]
	[Pure]
	public static bool IsAtomic([NotNull] this Type type)
	{
		// Any TypeCode other than Object counts as atomic: primitives, decimal, DateTime, string,
		// DBNull and enums (by their underlying code). Other structs such as Guid or TimeSpan map
		// to Object and give false.
		return (Type.GetTypeCode(Always.PassThroughNonNull(type, nameof(type))) != TypeCode.Object);
	}

	/////////////////////////////////////////////////////////////////////////////////////////////////////////////
	/// <summary>
	/// Determines whether this instance is integral.
	/// </summary>
	/// <param name="type">
	/// The type.
	/// </param>
	/// <returns>
	/// True if this instance is integral, otherwise, false.
	/// </returns>
	/////////////////////////////////////////////////////////////////////////////////////////////////////////////

	[MustUseReturnValue]
	[Pure]
	public static bool IsIntegral([NotNull] this Type type)
	{
		return IntegralTypes.Contains(Always.PassThroughNonNull(type, nameof(type)));
	}

	/////////////////////////////////////////////////////////////////////////////////////////////////////////////
	/// <summary>
	/// Determines whether this instance is numeric as .NET (not COM) types.
	/// </summary>
	/// <param name="type">
	/// The type to check.
	/// </param>
	/// <returns>
	/// True if this instance is numeric, otherwise, false.
	/// </returns>
	/////////////////////////////////////////////////////////////////////////////////////////////////////////////

	[MustUseReturnValue]
	[Pure]
	public static bool IsNumeric([NotNull] this Type type)
	{
		Always.RequiresNotNull(type, nameof(type));

		return type.IsNumeric(false);
	}

	/////////////////////////////////////////////////////////////////////////////////////////////////////////////
	/// <summary>
	/// Determines whether this instance is numeric as .NET (not COM) type and optionally accepts
	/// a nullable numeric type as numeric.
	/// </summary>
	/// <param name="type">
	/// The type to check.
	/// </param>
	/// <param name="includeNullable">
	/// Do also consider nullable numeric types as numeric?
	/// </param>
	/// <returns>
	/// True if this instance is numeric, otherwise, false.
	/// </returns>
	/////////////////////////////////////////////////////////////////////////////////////////////////////////////

	[MustUseReturnValue]
	[Pure]
	public static bool IsNumeric([NotNull] this Type type, bool includeNullable)
	{
		Always.RequiresNotNull(type, nameof(type));
		// The sets hold exact types, so enums, char, bool, nint and BigInteger are not numeric
		// here.
		if (NumericTypes.Contains(type))
			return true;
		if (!includeNullable)
			return false;
		// The underlying type is read only for Nullable<T>: int? resolves to int and counts, while
		// int?[] or other generic wrappers yield null and give false.
		Type nullableType = Nullable.GetUnderlyingType(type);
		if (nullableType is null)
			return false;
		return NumericTypes.Contains(nullableType);
	}

	/////////////////////////////////////////////////////////////////////////////////////////////////////////////

	/// <summary>
	/// Is the type the same or the subclass of a specified type?
	/// </summary>
	/// <param name="type">
	/// The type.
	/// </param>
	/// <param name="c">
	/// The second type.
	/// </param>
	/// <returns>
	/// True if the conditional succeeded, false otherwise.
	/// </returns>
	///
	/// This is not possible with IsSubclassOf directly.
	/////////////////////////////////////////////////////////////////////////////////////////////////////////////

	[MustUseReturnValue]
	[Pure]
	public static bool IsSameOrSubclassOf([NotNull] this Type type, [NotNull] Type c)
	{
		Always.RequiresNotNull(type, nameof(type));
		Always.RequiresNotNull(c, nameof(c));

		// The equality check adds the identical type, which IsSubclassOf alone rejects. An
		// interface c still matches only itself.
		return (c == type) || type.IsSubclassOf(c);
	}

	/////////////////////////////////////////////////////////////////////////////////////////////////////////////
	/// <summary>
	/// Determines whether this instance is signed integral.
	/// </summary>
	/// <param name="type">
	/// The type.
	/// </param>
	/// <returns>
	/// True if this instance is signed integral, otherwise, false.
	/// </returns>
	/////////////////////////////////////////////////////////////////////////////////////////////////////////////

	[MustUseReturnValue]
	[Pure]
	public static bool IsSignedIntegral([NotNull] this Type type)
	{
		return SignedIntegralTypes.Contains(Always.PassThroughNonNull(type, nameof(type)));
	}

	/////////////////////////////////////////////////////////////////////////////////////////////////////////////
	/// <summary>
	/// Determines if the type is, or can be passed as a trivial (scalar) sequence (a string).
	/// </summary>
	/// <param name="type">
	/// The type.
	/// </param>
	/// <returns>
	/// True if the type is, or can be passed as a trivial (scalar) sequence (a string),
	/// otherwise, false.
	/// </returns>
	/////////////////////////////////////////////////////////////////////////////////////////////////////////////

	[MustUseReturnValue]
	[Pure]
	public static bool IsTrivialSequence([NotNull] this Type type)
	{
		Always.RequiresNotNull(type, nameof(type));

		return (type == typeof(string));
	}

	/////////////////////////////////////////////////////////////////////////////////////////////////////////////
	/// <summary>
	/// Determines whether this instance is unsigned integral.
	/// </summary>
	/// <param name="type">
	/// The type.
	/// </param>
	/// <returns>
	/// True if this instance is unsigned integral, otherwise, false.
	/// </returns>
	/////////////////////////////////////////////////////////////////////////////////////////////////////////////

	[MustUseReturnValue]
	[Pure]
	public static bool IsUnsignedIntegral([NotNull] this Type type)
	{
		return UnsignedIntegralTypes.Contains(Always.PassThroughNonNull(type, nameof(type)));
	}

	/////////////////////////////////////////////////////////////////////////////////////////////////////////////
	/// <summary>
	/// Creates a scalar (if rank is 0), vector (if rank is 1), or a multidimensional array
	/// (if rank is 2 or higher) of the specified type.
	/// </summary>
	/// <param name="type">
	/// The type of the elements of the array.
	/// </param>
	/// <param name="rank">
	/// The rank of the array to create (0 or higher).
	/// </param>
	/// <returns>
	/// The newly created array type.
	/// </returns>
	/////////////////////////////////////////////////////////////////////////////////////////////////////////////

	[NotNull]
	public static Type MakeScalarOrVectorOrMultidimensionalArrayType([NotNull] this Type type, int rank)
	{
		Always.RequiresNotNull(type, nameof(type));
		// The rank is checked before the switch, so negative values fail here instead of reaching
		// MakeArrayType.
		Always.Requires<System.ArgumentOutOfRangeException>(rank >= 0, nameof(rank));

		switch (rank)
		{
			// Rank 0 returns the element type itself, unchanged.
			case 0:
				// Scalar case
				return type;

			default:
				// Vector or multidimensional array
				return type.MakeVectorOrMultidimensionalArrayType(rank);
		}
	}

	/////////////////////////////////////////////////////////////////////////////////////////////////////////////
	/// <summary>
	/// Creates a vector (if rank is 1), a multidimensional array (if rank is 2 or higher), but <u>not</u>
	/// a scalar, of the specified type.
	/// </summary>
	/// <param name="type">
	/// The type of the elements of the array.
	/// </param>
	/// <param name="rank">
	/// The rank of the array to create (1 or higher).
	/// </param>
	/// <returns>
	/// The newly created array type.
	/// </returns>
	/////////////////////////////////////////////////////////////////////////////////////////////////////////////

	[NotNull]
	public static Type MakeVectorOrMultidimensionalArrayType([NotNull] this Type type, int rank)
	{
		Always.RequiresNotNull(type, nameof(type));
		// Rank 0 is rejected here; MakeScalarOrVectorOrMultidimensionalArrayType handles that case
		// before delegating.
		Always.Requires<System.ArgumentOutOfRangeException>(rank >= 1, nameof(rank));

		switch (rank)
		{
			// Do not use Array.CreateInstance in case of vectors because vectors must have a zero lower bound
			case 1:
				// MakeArrayType() gives the zero-based vector int[], while MakeArrayType(1) would
				// give the distinct type int[*]. Rank 1 must take this branch to stay a vector.
				return type.MakeArrayType();
			default:
				// For rank 2 this gives T[,]; each rank yields a different type.
				return type.MakeArrayType(rank);
		}
	}


	/////////////////////////////////////////////////////////////////////////////////////////////////////////////
	/// <summary>
	/// Gets the constructor with specified parameter types. Null is returned if not found or on ambiguity.
	/// </summary>
	/// <param name="type">
	/// The type.
	/// </param>
	/// <param name="types">
	/// The types.
	/// </param>
	/// <returns>
	/// The <see cref="ConstructorInfo" />.
	/// </returns>
	/////////////////////////////////////////////////////////////////////////////////////////////////////////////

	[CanBeNull]
	[Throws(typeof(System.ArgumentNullException))]
	public static ConstructorInfo SafeGetConstructor([NotNull] this Type type, [ItemNotNull] [NotNull] Type[] types)
	{
		Always.RequiresNotNull(type, nameof(type));
		Always.RequiresAllNotNull(types, nameof(types));

		// ReSharper disable once RedundantAssignment
		if (type.TryGetConstructor(types, out ConstructorInfo constructorInfo) is not null)
		{
			return null;
		}
		return constructorInfo;
	}

	/////////////////////////////////////////////////////////////////////////////////////////////////////////////
	/// <summary>
	/// Gets the method with the specified name. Null is returned if not found or on ambiguity.
	/// </summary>
	/// <param name="type">
	/// The type.
	/// </param>
	/// <param name="name">
	/// The name.
	/// </param>
	/// <returns>
	/// The <see cref="MethodInfo" />.
	/// </returns>
	/////////////////////////////////////////////////////////////////////////////////////////////////////////////

	[CanBeNull]
	[Throws(typeof(System.ArgumentNullException))]
	public static MethodInfo SafeGetMethod([NotNull] this Type type, [NotNull] string name)
	{
		Always.RequiresNotNull(type, nameof(type));
		Always.RequiresNotNull(name, nameof(name));

		// ReSharper disable once RedundantAssignment
		if (type.TryGetMethod(name, out MethodInfo methodInfo) is not null)
		{
			return null;
		}
		return methodInfo;
	}

	/////////////////////////////////////////////////////////////////////////////////////////////////////////////
	/// <summary>
	/// Gets the method with the specified name and parameter types. Null is returned if not found or on ambiguity.
	/// </summary>
	/// <param name="type">
	/// The type.
	/// </param>
	/// <param name="name">
	/// The name.
	/// </param>
	/// <param name="types">
	/// The types.
	/// </param>
	/// <returns>
	/// The <see cref="MethodInfo" />.
	/// </returns>
	/////////////////////////////////////////////////////////////////////////////////////////////////////////////

	[CanBeNull]
	[Throws(typeof(System.ArgumentNullException))]
	public static MethodInfo SafeGetMethod([NotNull] this Type type, [NotNull] string name, [ItemNotNull] [NotNull] Type[] types)
	{
		Always.RequiresNotNull(type, nameof(type));
		Always.RequiresNotNull(name, nameof(name));
		Always.RequiresAllNotNull(types, nameof(types));

		// ReSharper disable once RedundantAssignment
		if (type.TryGetMethod(name, types, out MethodInfo methodInfo) is not null)
		{
			return null;
		}
		return methodInfo;
	}

	/////////////////////////////////////////////////////////////////////////////////////////////////////////////
	/// <summary>
	/// Gets the property with the specified name. Null is returned if not found or on ambiguity.
	/// </summary>
	/// <param name="type">
	/// The type.
	/// </param>
	/// <param name="name">
	/// The name.
	/// </param>
	/// <returns>
	/// The <see cref="PropertyInfo" />.
	/// </returns>
	/////////////////////////////////////////////////////////////////////////////////////////////////////////////

	[CanBeNull]
	[Throws(typeof(System.ArgumentNullException))]
	public static PropertyInfo SafeGetProperty([NotNull] this Type type, [NotNull] string name)
	{
		Always.RequiresNotNull(type, nameof(type));
		Always.RequiresNotNull(name, nameof(name));

		// Same folding as SafeGetMethod: an ambiguous name and a missing property both return
		// null.
		if (type.TryGetProperty(name, out PropertyInfo propertyInfo) is not null)
		{
			return null;
		}
		return propertyInfo;
	}

	/////////////////////////////////////////////////////////////////////////////////////////////////////////////
	/// <summary>
	/// Sets the value of a property in this type.
	///
	/// An exception is thrown if not found.
	/// </summary>
	/// <param name="type">
	/// The type.
	/// </param>
	/// <param name="obj">
	/// The object on which to set the properties. For static properties, pass null.
	/// </param>
	/// <param name="name">
	/// The name of the property.
	/// </param>
	/// <param name="value">
	/// The value of the property.
	/// </param>
	/////////////////////////////////////////////////////////////////////////////////////////////////////////////

	[Throws(typeof(System.Reflection.AmbiguousMatchException))]
	[Throws(typeof(System.ArgumentException))]
	[Throws(typeof(System.ArgumentNullException))]
	[Throws(typeof(MemberNotFoundException))]
	[Throws(typeof(System.MethodAccessException))]
	[Throws(typeof(System.Reflection.TargetException))]
	[Throws(typeof(System.Reflection.TargetInvocationException))]
	public static void SetPropertyValue([NotNull] this Type type, [CanBeNull] object obj, [NotNull] string name,
		[CanBeNull] object value)
	{
		Always.RequiresNotNull(type, nameof(type));
		Always.RequiresNotNull(name, nameof(name));

		if (!type.AttemptSetPropertyValue(obj, name, value))
		{
			throw new MemberNotFoundException(name).SetErrorId("BriviNex.{1F681CF9}");
		}
	}


	/////////////////////////////////////////////////////////////////////////////////////////////////////////////
	/// <summary>
	/// Attempts to get the constructor info with the specified parameters for a type.
	/// </summary>
	/// <param name="type">
	/// The type.
	/// </param>
	/// <param name="types">
	/// The types.
	/// </param>
	/// <param name="constructorInfo">
	/// If the method returns true and no exception was thrown, receives the constructor info; otherwise, null. Note that
	/// null values can also be returned when the method returns true.
	/// </param>
	/// <returns>
	/// Null if the operation was successful; otherwise, the exception that was thrown when accessing the constructor.
	/// </returns>
	/////////////////////////////////////////////////////////////////////////////////////////////////////////////

	[CanBeNull]
	[Throws(typeof(System.ArgumentNullException))]
	public static Exception TryGetConstructor([NotNull] this Type type,
		[ItemNotNull] [NotNull] Type[] types, [CanBeNull] out ConstructorInfo constructorInfo)
	{
		Always.RequiresNotNull(type, nameof(type));
		Always.RequiresAllNotNull(types, nameof(types));

		constructorInfo = null;

		try
		{
			// Only AmbiguousMatchException is turned into a return value; any other exception from
			// GetConstructor still throws. A miss returns null with a null out value.
			constructorInfo = type.GetConstructor(types);
		}
		catch (AmbiguousMatchException ex)
		{
			return ex;
		}

		return null;
	}

	/////////////////////////////////////////////////////////////////////////////////////////////////////////////
	/// <summary>
	/// Attempts to get the field info with the specified name for a type.
	/// </summary>
	/// <param name="type">
	/// The type.
	/// </param>
	/// <param name="name">
	/// The name.
	/// </param>
	/// <param name="fieldInfo">
	/// If the method returns true and no exception was thrown, receives the field info; otherwise, null. Note that
	/// null values can also be returned when the method returns true.
	/// </param>
	/// <returns>
	/// Null if the operation was successful; otherwise, the exception that was thrown when accessing the field.
	/// </returns>
	/////////////////////////////////////////////////////////////////////////////////////////////////////////////

	[CanBeNull]
	[Throws(typeof(System.ArgumentNullException))]
	public static Exception TryGetField([NotNull] this Type type, [NotNull] string name, [CanBeNull] out FieldInfo fieldInfo)
	{
		Always.RequiresNotNull(type, nameof(type));
		Always.RequiresNotNull(name, nameof(name));

		// Public instance and static fields are searched.
		return type.TryGetField(name, TypeUtilities.DefaultLookup, out fieldInfo);
	}

	/////////////////////////////////////////////////////////////////////////////////////////////////////////////
	/// <summary>
	/// Attempts to get the field info with the specified name and binding flags for a type.
	/// </summary>
	/// <param name="type">
	/// The type.
	/// </param>
	/// <param name="name">
	/// The name.
	/// </param>
	/// <param name="bindingAttr">
	/// Specifies attributes for the field.
	/// </param>
	/// <param name="fieldInfo">
	/// If the method returns true and no exception was thrown, receives the field info; otherwise, null. Note that
	/// null values can also be returned when the method returns true.
	/// </param>
	/// <returns>
	/// Null if the operation was successful; otherwise, the exception that was thrown when accessing the field.
	/// </returns>
	/////////////////////////////////////////////////////////////////////////////////////////////////////////////

	[CanBeNull]
	[Throws(typeof(System.ArgumentNullException))]
	public static Exception TryGetField([NotNull] this Type type, [NotNull] string name, BindingFlags bindingAttr,
		[CanBeNull] out FieldInfo fieldInfo)
	{
		Always.RequiresNotNull(type, nameof(type));
		Always.RequiresNotNull(name, nameof(name));

		fieldInfo = null;

		try
		{
			fieldInfo = type.GetField(name, bindingAttr);
		}
		catch (System.NotSupportedException ex)
		{
			return ex;
		}

		return null;
	}

	/////////////////////////////////////////////////////////////////////////////////////////////////////////////
	/// <summary>
	/// Attempts to get the interface with the specified name for a type.
	/// </summary>
	/// <param name="type">
	/// The type.
	/// </param>
	/// <param name="name">
	/// The name.
	/// </param>
	/// <param name="interfaceType">
	/// If the method returns true and no exception was thrown, receives the interface type; otherwise, null. Note that
	/// null values can also be returned when the method returns true.
	/// </param>
	/// <returns>
	/// Null if the operation was successful; otherwise, the exception that was thrown when accessing the interface.
	/// </returns>
	/////////////////////////////////////////////////////////////////////////////////////////////////////////////

	[CanBeNull]
	[Throws(typeof(System.ArgumentNullException))]
	public static Exception TryGetInterface([NotNull] this Type type, [NotNull] string name,
		[CanBeNull] out Type interfaceType)
	{
		Always.RequiresNotNull(type, nameof(type));
		Always.RequiresNotNull(name, nameof(name));

		interfaceType = null;

		try
		{
			interfaceType = type.GetInterface(name);
		}
		catch (AmbiguousMatchException ex)
		{
			return ex;
		}

		return null;
	}

	/////////////////////////////////////////////////////////////////////////////////////////////////////////////
	/// <summary>
	/// Attempts to get the method info with the specified name for a type.
	/// </summary>
	/// <param name="type">
	/// The type.
	/// </param>
	/// <param name="name">
	/// The name.
	/// </param>
	/// <param name="methodInfo">
	/// If the method returns true and no exception was thrown, receives the property info; otherwise, null. Note that
	/// null values can also be returned when the method returns true.
	/// </param>
	/// <returns>
	/// Null if the operation was successful; otherwise, the exception that was thrown when accessing the property.
	/// </returns>
	/////////////////////////////////////////////////////////////////////////////////////////////////////////////

	[CanBeNull]
	[Throws(typeof(System.ArgumentNullException))]
	public static Exception TryGetMethod([NotNull] this Type type, [NotNull] string name,
		[CanBeNull] out MethodInfo methodInfo)
	{
		Always.RequiresNotNull(type, nameof(type));
		Always.RequiresNotNull(name, nameof(name));

		// Public instance and static methods are searched.
		return type.TryGetMethod(name, BindingFlags.Public | BindingFlags.Instance | BindingFlags.Static, out methodInfo);
	}

	/////////////////////////////////////////////////////////////////////////////////////////////////////////////
	/// <summary>
	/// Attempts to get the method info with the specified name and binding flags for a type.
	/// </summary>
	/// <param name="type">
	/// The type.
	/// </param>
	/// <param name="name">
	/// The name.
	/// </param>
	/// <param name="bindingAttr">
	/// Specifies attributes for the method.
	/// </param>
	/// <param name="methodInfo">
	/// If the method returns true and no exception was thrown, receives the property info; otherwise, null. Note that
	/// null values can also be returned when the method returns true.
	/// </param>
	/// <returns>
	/// Null if the operation was successful; otherwise, the exception that was thrown when accessing the method.
	/// </returns>
	/////////////////////////////////////////////////////////////////////////////////////////////////////////////

	[CanBeNull]
	[Throws(typeof(System.ArgumentNullException))]
	public static Exception TryGetMethod([NotNull] this Type type, [NotNull] string name, BindingFlags bindingAttr,
		[CanBeNull] out MethodInfo methodInfo)
	{
		Always.RequiresNotNull(type, nameof(type));
		Always.RequiresNotNull(name, nameof(name));

		methodInfo = null;

		try
		{
			methodInfo = type.GetMethod(name, bindingAttr);
		}
		catch (AmbiguousMatchException ex)
		{
			return ex;
		}

		return null;
	}

	/////////////////////////////////////////////////////////////////////////////////////////////////////////////
	/// <summary>
	/// Attempts to find a method within a type or its ancestors.
	/// </summary>
	/// <param name="type">
	/// The type.
	/// </param>
	/// <param name="name">
	/// The name.
	/// </param>
	/// <param name="bindingAttr">
	/// Specifies attributes for the method.
	/// </param>
	/// <param name="methodInfo">
	/// If the method returns true and no exception was thrown, receives the property info; otherwise, null. Note that
	/// null values can also be returned when the method returns true.
	/// </param>
	/// <returns>
	/// Null if the operation was successful; otherwise, the exception that was thrown when accessing the method.
	/// </returns>
	/////////////////////////////////////////////////////////////////////////////////////////////////////////////

	[CanBeNull]
	[Throws(typeof(System.ArgumentNullException))]
	public static Exception TryGetMethodIncludingAncestorTypes([NotNull] this Type type, [NotNull] string name, BindingFlags bindingAttr,
		[CanBeNull] out MethodInfo methodInfo)
	{
		Always.RequiresNotNull(type, nameof(type));
		Always.RequiresNotNull(name, nameof(name));

		do
		{
			// The lookup stops at the first level that either throws ambiguity or finds the
			// method. The flags apply per level, so inheritance settings in bindingAttr also
			// affect what each level sees.
			Exception exception = type.TryGetMethod(name, bindingAttr, out methodInfo);
			if (exception is not null)
			{
				return exception;
			}
			if (methodInfo is not null)
			{
				return null;
			}
			type = type.BaseType;
		}
		while (type is not null);

		// Exhausting the chain is reported as success with a null method, not as an exception.
		return null;
	}

	/////////////////////////////////////////////////////////////////////////////////////////////////////////////
	/// <summary>
	/// Attempts to get the method info with the specified name and parameters for a type.
	/// </summary>
	/// <param name="type">
	/// The type.
	/// </param>
	/// <param name="name">
	/// The name.
	/// </param>
	/// <param name="types">
	/// The types.
	/// </param>
	/// <param name="methodInfo">
	/// If the method returns true and no exception was thrown, receives the property info; otherwise, null. Note that
	/// null values can also be returned when the method returns true.
	/// </param>
	/// <returns>
	/// Null if the operation was successful; otherwise, the exception that was thrown when accessing the method.
	/// </returns>
	/////////////////////////////////////////////////////////////////////////////////////////////////////////////

	[CanBeNull]
	[Throws(typeof(System.ArgumentNullException))]
	public static Exception TryGetMethod([NotNull] this Type type, [NotNull] string name, [ItemNotNull] [NotNull] Type[] types,
		[CanBeNull] out MethodInfo methodInfo)
	{
		Always.RequiresNotNull(type, nameof(type));
		Always.RequiresNotNull(name, nameof(name));
		Always.RequiresAllNotNull(types, nameof(types));

		methodInfo = null;

		try
		{
			methodInfo = type.GetMethod(name, types);
		}
		catch (AmbiguousMatchException ex)
		{
			return ex;
		}

		return null;
	}

	/////////////////////////////////////////////////////////////////////////////////////////////////////////////
	/// <summary>
	/// Attempts to get the property info with the specified name and binding flags for a type.
	/// </summary>
	/// <param name="type">
	/// The type.
	/// </param>
	/// <param name="name">
	/// The name.
	/// </param>
	/// <param name="bindingAttr">
	/// Specifies attributes for the method.
	/// </param>
	/// <param name="propertyInfo">
	/// If the method returns true and no exception was thrown, receives the property info; otherwise, null. Note that
	/// null values can also be returned when the method returns true.
	/// </param>
	/// <returns>
	/// Null if the operation was successful; otherwise, the exception that was thrown when accessing the property.
	/// </returns>
	/////////////////////////////////////////////////////////////////////////////////////////////////////////////

	[CanBeNull]
	[Throws(typeof(System.ArgumentNullException))]
	public static Exception TryGetProperty([NotNull] this Type type, [NotNull] string name, BindingFlags bindingAttr,
		[CanBeNull] out PropertyInfo propertyInfo)
	{
		Always.RequiresNotNull(type, nameof(type));
		Always.RequiresNotNull(name, nameof(name));

		propertyInfo = null;

		try
		{
			propertyInfo = type.GetProperty(name, bindingAttr);
		}
		catch (AmbiguousMatchException ex)
		{
			return ex;
		}

		return null;
	}

	/////////////////////////////////////////////////////////////////////////////////////////////////////////////
	/// <summary>
	/// Attempts to get the property info with the specified name for a type.
	/// </summary>
	/// <param name="type">
	/// The type.
	/// </param>
	/// <param name="name">
	/// The name.
	/// </param>
	/// <param name="propertyInfo">
	/// If the method returns true and no exception was thrown, receives the property info; otherwise, null. Note that
	/// null values can also be returned when the method returns true.
	/// </param>
	/// <returns>
	/// Null if the operation was successful; otherwise, the exception that was thrown when accessing the property.
	/// </returns>
	/////////////////////////////////////////////////////////////////////////////////////////////////////////////

	[CanBeNull]
	[Throws(typeof(System.ArgumentNullException))]
	public static Exception TryGetProperty([NotNull] this Type type, [NotNull] string name,
		[CanBeNull] out PropertyInfo propertyInfo)
	{
		Always.RequiresNotNull(type, nameof(type));
		Always.RequiresNotNull(name, nameof(name));

		propertyInfo = null;

		try
		{
			propertyInfo = type.GetProperty(name);
		}
		catch (AmbiguousMatchException ex)
		{
			return ex;
		}

		return null;
	}

	/////////////////////////////////////////////////////////////////////////////////////////////////////////////
	/// <summary>
	/// Attempts to get the required interface with the specified name for a type.
	/// </summary>
	/// <param name="type">
	/// The type.
	/// </param>
	/// <param name="name">
	/// The name.
	/// </param>
	/// <param name="interfaceType">
	/// If the method returns true and no exception was thrown, receives the interface type; otherwise, null. Note that
	/// null values can also be returned when the method returns true.
	/// </param>
	/// <returns>
	/// Null if the operation was successful; otherwise, the exception that was thrown when accessing the interface.
	/// </returns>
	/////////////////////////////////////////////////////////////////////////////////////////////////////////////

	[CanBeNull]
	[Throws(typeof(System.ArgumentNullException))]
	public static Exception TryGetRequiredInterface([NotNull] this Type type, [NotNull] string name,
		[CanBeNull] out Type interfaceType)
	{
		Always.RequiresNotNull(type, nameof(type));
		Always.RequiresNotNull(name, nameof(name));

		interfaceType = null;

		try
		{
			interfaceType = type.GetInterface(name);
		}
		catch (AmbiguousMatchException ex)
		{
			return ex;
		}

		// Unlike TryGetInterface, a miss becomes a returned MemberNotFoundException, so a null
		// return here always comes with a non-null interface.
		if (interfaceType is null)
		{
			return new MemberNotFoundException(name).SetErrorId("BriviNex.{78C157F6}");
		}
		return null;
	}

	/////////////////////////////////////////////////////////////////////////////////////////////////////////////
	/// <summary>
	/// Attempts to get the required method info with the specified predicate for a type.
	/// </summary>
	/// <param name="type">
	/// The type.
	/// </param>
	/// <param name="predicate">
	/// A predicate to filter.
	/// </param>
	/// <param name="methodInfo">
	/// If the method returns true and no exception was thrown, receives the property info; otherwise, null. Note that
	/// null values can also be returned when the method returns true.
	/// </param>
	/// <returns>
	/// Null if the operation was successful; otherwise, the exception that was thrown when accessing the method.
	/// </returns>
	/////////////////////////////////////////////////////////////////////////////////////////////////////////////

	[CanBeNull]
	[Throws(typeof(System.ArgumentNullException))]
	public static Exception TryGetRequiredMethod([NotNull] this Type type, [NotNull] Func<MethodInfo, bool> predicate,
		[CanBeNull] out MethodInfo methodInfo)
	{
		Always.RequiresNotNull(type, nameof(type));
		Always.RequiresNotNull(predicate, nameof(predicate));

		methodInfo = null;

		// GetMethods lists public methods only, inherited ones included; non-public methods never
		// reach the predicate. Take(2) stops enumeration once ambiguity is certain.
		var methods = type.GetMethods().Where(predicate).Take(2)
			.ToList();

		int numberFound = methods.Count;
		// Exactly two means "more than one" because of the Take(2) above.
		if (numberFound == 2)
		{
			return new AmbiguousMatchException("Binding to a member results in more than one member matching the specified criteria.").SetErrorId("BriviNex.{12B34967}");
		}
		if (numberFound == 0)
		{
			return new MemberNotFoundException("Could not find a member matching the specified criteria.", "").SetErrorId("BriviNex.{20871974}");
		}
		methodInfo = methods[0];
		return null;
	}

	/////////////////////////////////////////////////////////////////////////////////////////////////////////////
	/// <summary>
	/// Attempts to get the required method info with the specified name  for a type.
	/// </summary>
	/// <param name="type">
	/// The type.
	/// </param>
	/// <param name="name">
	/// The name.
	/// </param>
	/// <param name="methodInfo">
	/// If the method returns true and no exception was thrown, receives the property info; otherwise, null. Note that
	/// null values can also be returned when the method returns true.
	/// </param>
	/// <returns>
	/// Null if the operation was successful; otherwise, the exception that was thrown when accessing the method.
	/// </returns>
	/////////////////////////////////////////////////////////////////////////////////////////////////////////////

	[CanBeNull]
	[Throws(typeof(System.ArgumentNullException))]
	public static Exception TryGetRequiredMethod([NotNull] this Type type, [NotNull] string name,
		[CanBeNull] out MethodInfo methodInfo)
	{
		Always.RequiresNotNull(type, nameof(type));
		Always.RequiresNotNull(name, nameof(name));

		methodInfo = null;

		try
		{
			methodInfo = type.GetMethod(name);
		}
		catch (AmbiguousMatchException ex)
		{
			return ex;
		}

		// A null lookup result is turned into a returned exception instead of success with a null
		// out value.
		if (methodInfo is null)
		{
			return new MemberNotFoundException(name).SetErrorId("BriviNex.{E3C9D577}");
		}
		return null;
	}

	/////////////////////////////////////////////////////////////////////////////////////////////////////////////
	/// <summary>
	/// Attempts to get the required property info with the specified name and binding flags for a type.
	/// </summary>
	/// <param name="type">
	/// The type.
	/// </param>
	/// <param name="name">
	/// The name.
	/// </param>
	/// <param name="bindingAttr">
	/// Specifies attributes for the property.
	/// </param>
	/// <param name="propertyInfo">
	/// If the method returns true and no exception was thrown, receives the property info; otherwise, null. Note that
	/// null values can also be returned when the method returns true.
	/// </param>
	/// <returns>
	/// Null if the operation was successful; otherwise, the exception that was thrown when accessing the property.
	/// </returns>
	/////////////////////////////////////////////////////////////////////////////////////////////////////////////

	[CanBeNull]
	[Throws(typeof(System.ArgumentNullException))]
	public static Exception TryGetRequiredProperty([NotNull] this Type type, [NotNull] string name, BindingFlags bindingAttr,
		[CanBeNull] out PropertyInfo propertyInfo)
	{
		Always.RequiresNotNull(type, nameof(type));
		Always.RequiresNotNull(name, nameof(name));

		propertyInfo = null;

		try
		{
			propertyInfo = type.GetProperty(name, bindingAttr);
		}
		catch (AmbiguousMatchException ex)
		{
			return ex;
		}

		if (propertyInfo is null)
		{
			return new MemberNotFoundException(name).SetErrorId("BriviNex.{BE69B99D}");
		}
		return null;
	}

	/////////////////////////////////////////////////////////////////////////////////////////////////////////////
	/// <summary>
	/// Attempts to get the required property info with the specified name for a type.
	/// </summary>
	/// <param name="type">
	/// The type.
	/// </param>
	/// <param name="name">
	/// The name.
	/// </param>
	/// <param name="propertyInfo">
	/// If the method returns true and no exception was thrown, receives the property info; otherwise, null. Note that
	/// null values can also be returned when the method returns true.
	/// </param>
	/// <returns>
	/// Null if the operation was successful; otherwise, the exception that was thrown when accessing the property.
	/// </returns>
	/////////////////////////////////////////////////////////////////////////////////////////////////////////////

	[CanBeNull]
	[Throws(typeof(System.ArgumentNullException))]
	public static Exception TryGetRequiredProperty([NotNull] this Type type, [NotNull] string name,
		[CanBeNull] out PropertyInfo propertyInfo)
	{
		Always.RequiresNotNull(type, nameof(type));
		Always.RequiresNotNull(name, nameof(name));

		propertyInfo = null;

		try
		{
			propertyInfo = type.GetProperty(name);
		}
		catch (AmbiguousMatchException ex)
		{
			return ex;
		}

		if (propertyInfo is null)
		{
			return new MemberNotFoundException(name).SetErrorId("BriviNex.{D5DDC78B}");
		}
		return null;
	}

	/////////////////////////////////////////////////////////////////////////////////////////////////////////////
	/// <summary>
	/// Attempts to get the value of either the instance or static property by the specified name.
	/// </summary>
	/// <param name="type">
	/// The type.
	/// </param>
	/// <param name="obj">
	/// The object to query.
	/// </param>
	/// <param name="name">
	/// The property name.
	/// </param>
	/// <param name="value">
	/// If the method returns null and no exception was thrown, receives the value property; otherwise, null. Note that
	/// null values can also be returned when the method returns true (when the value of the property is null).
	/// </param>
	/// <returns>
	/// Null if the operation was successful; otherwise, the exception that was thrown when accessing the property.
	/// </returns>
	/////////////////////////////////////////////////////////////////////////////////////////////////////////////

	[CanBeNull]
	public static Exception TryGetPropertyValue([NotNull] this Type type, [CanBeNull] object obj, [NotNull] string name, [CanBeNull] out object value)
	{
		Always.RequiresNotNull(type, nameof(type));
		Always.RequiresNotNull(name, nameof(name));

		// value is reset first so that every exception path leaves it null.
		value = null;

		try
		{
			// A miss becomes a returned MemberNotFoundException. The catch blocks convert thrown
			// reflection failures, including a getter's own exception wrapped in
			// TargetInvocationException, into return values; other exception types still
			// propagate.
			if (!type.AttemptGetPropertyValue(obj, name, out value))
			{
				return new MemberNotFoundException(name).SetErrorId("BriviNex.{CF3C11F6}");
			}
		}
		catch (AmbiguousMatchException ex)
		{
			return ex;
		}
		catch (System.ArgumentException ex)
		{
			return ex;
		}
		catch (System.MemberAccessException ex)
		{
			return ex;
		}
		catch (MemberNotFoundException ex)
		{
			return ex;
		}
		catch (TargetException ex)
		{
			return ex;
		}
		catch (TargetInvocationException ex)
		{
			return ex;
		}
		catch (TargetParameterCountException ex)
		{
			return ex;
		}

		return null;
	}

	/////////////////////////////////////////////////////////////////////////////////////////////////////////////
	/// <summary>
	/// Attempts to set the value of the property by the specified name.
	/// </summary>
	/// <param name="type">
	/// The type.
	/// </param>
	/// <param name="obj">
	/// The object to query.
	/// </param>
	/// <param name="name">
	/// The property name.
	/// </param>
	/// <param name="value">
	/// The value.
	/// </param>
	/// <returns>
	/// Null if the operation was successful; otherwise, the exception that was thrown when accessing the property.
	/// </returns>
	/////////////////////////////////////////////////////////////////////////////////////////////////////////////

	[CanBeNull]
	[Throws(typeof(System.Reflection.AmbiguousMatchException))]
	[Throws(typeof(System.ArgumentException))]
	[Throws(typeof(System.MethodAccessException))]
	[Throws(typeof(System.Reflection.TargetException))]
	[Throws(typeof(System.Reflection.TargetInvocationException))]
	public static Exception TrySetPropertyValue([NotNull] this Type type, [CanBeNull] object obj, [NotNull] string name, [CanBeNull] object value)
	{
		Always.RequiresNotNull(type, nameof(type));
		Always.RequiresNotNull(name, nameof(name));

		try
		{
			// Only the listed exception types are returned; anything else from the setter lookup
			// or call still throws.
			if (!type.AttemptSetPropertyValue(obj, name, value))
			{
				return new MemberNotFoundException(name).SetErrorId("BriviNex.{6C636549}");
			}
		}
		catch (AmbiguousMatchException ex)
		{
			return ex;
		}
		catch (System.ArgumentException ex)
		{
			return ex;
		}
		catch (System.MethodAccessException ex)
		{
			return ex;
		}
		catch (TargetException ex)
		{
			return ex;
		}
		catch (TargetInvocationException ex)
		{
			return ex;
		}

		return null;
	}


	/////////////////////////////////////////////////////////////////////////////////////////////////////////////
	/// <summary>
	/// Attempts to do the conversion of the object to another type.
	/// Note that the <c>value</c> must be null when <c>fromType</c> is a value type. Otherwise, the result
	/// will always be false.
	/// This method is used in <see cref="AttemptImplicitConversion" />.
	/// </summary>
	/// <param name="toType">
	/// Target type.
	/// </param>
	/// <param name="fromType">
	/// The type of <paramref name="value" />.
	/// </param>
	/// <param name="value">
	/// The given variable of type of <see cref="fromType" />.
	/// </param>
	/// <param name="conversions">
	/// The list of conversion operators on <see cref="fromType" /> to check.
	/// </param>
	/// <param name="result">
	/// If the method returns true, receives the casting result; otherwise, null. Note that null values can also be
	/// returned when the method returns true (when the result is null; the cast succeeded, but the returned
	/// value was null).
	/// </param>
	/// <returns>
	/// True when the cast was successful; otherwise, false.
	/// </returns>
	/////////////////////////////////////////////////////////////////////////////////////////////////////////////

	private static bool AttemptConversions([NotNull] this Type toType, [NotNull] Type fromType,
		[CanBeNull] object value, [NotNull] IEnumerable<MemberInfo> conversions, [CanBeNull] out object result)
	{
		// Each candidate must return a type whose value-type-ness matches the target's, accept
		// fromType as its parameter, and return something assignable to toType. The first
		// candidate that passes all three checks wins, so the order of the operator list decides
		// which overload is used.
		foreach (MemberInfo member in conversions)
		{
			if (member is MethodInfo methodInfo)
			{
				Type methodInfoReturnType = methodInfo.ReturnType;
				// Index 0 is read without a length check; op_Implicit operators always take
				// exactly one parameter.
				ParameterInfo parameter = methodInfo.GetParameters()[0];

				if ((toType.IsValueType == methodInfoReturnType.IsValueType)
					&& parameter.ParameterType.IsAssignableFrom(fromType)
					&& toType.IsAssignableFrom(methodInfoReturnType))
				{
					// Static operators take the value as their single argument, so a null value is
					// still passed through and the operator decides what to do with it.
					if (methodInfo.IsStatic)
					{
						result = methodInfo.Invoke(null, new[] { value });
						return true;
					}

					// A non-static candidate needs an instance to be called on, so with a null
					// value it is skipped and the search moves to the next candidate.
					if (value is not null)
					{
						result = methodInfo.Invoke(value, null);
						return true;
					}
				}
			}
		}

		// Nothing found
		result = null;
		return false;
	}


	/////////////////////////////////////////////////////////////////////////////////////////////////////////////
	/// <summary>
	/// Lazily enumerates the ancestor types of the given type, starting with its base type.
	/// </summary>
	/// <param name="type">
	/// The type.
	/// </param>
	/// <returns>
	/// An enumerable collection of types.
	/// </returns>
	/////////////////////////////////////////////////////////////////////////////////////////////////////////////

	[NotNull]
	[ItemNotNull]
	private static IEnumerable<Type> EnumerateAncestorTypes([NotNull] Type type)
	{
		while (true)
		{
			// The base type is fetched before the first yield, so the start type itself is never
			// produced, unlike GetInheritanceChain.
			type = type.BaseType;
			if (type is null)
				yield break;
			yield return type;
		}
	}
}
