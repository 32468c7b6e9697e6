namespace BriviNex.BaseLib.Utilities
{
/// <summary>
/// Various <tt>Activator</tt>-related utilities.
/// </summary>
[System.Runtime.InteropServices.ComVisible(false)]
public static class ActivatorUtilities
{
	/// <summary>
	/// Creates an instance of the specified type using the constructor that most closely matches the specified parameters.
	/// </summary>
	/// <param name="type">The type of object to create.</param>
	/// <param name="bindingAttr">A combination of zero or more bit flags that affect the search for the ctor.</param>
	/// <param name="args">
	/// Elements are arguments to the constructor that will be invoked.
	/// This array is assumed to include only constructor arguments that are not in
	/// the Type array.
	/// </param>
	/// <returns>
	/// A reference to the newly created object.
	/// </returns>
	/// <exception cref="T:System.ArgumentNullException">
	/// <para><tt>type</tt> is null.</para>
	/// </exception>
	/// <exception cref="T:System.MethodAccessException">
	/// <para>The caller does not have permission to call the constructor.</para>
	/// </exception>
	/// <exception cref="T:System.NotSupportedException">
	/// <para>
	/// Creation of the type is not supported.
	/// </para>
	/// </exception>
	/// <exception cref="T:System.Reflection.TargetInvocationException">
	/// <para>
	/// The constructor being called throws an exception.
	/// </para>
	/// </exception>
	/// <exception cref="T:System.MethodAccessException">
	/// <para>
	/// The constructor that best matches the specified parameters is non-public or is on
	/// a public class that is not exported .
	/// </para>
	/// </exception>
	/// <exception cref="T:System.MissingMethodException">
	/// <para>
	/// No constructor can be found that matches the given parameters.
	/// </para>
	/// </exception>
	/// <exception cref="T:System.Runtime.InteropServices.COMException">
	/// <paramref name="type">type</paramref> is a COM object and the class identifier used to obtain its type is invalid, or the identifier
	/// is not registered.
	/// </exception>
	/// <exception cref="System.Runtime.InteropServices.InvalidComObjectException">
	/// <paramref name="type">type</paramref> is a COM object but the class identifier used to obtain the type is invalid.
	/// </exception>
	/// <exception cref="T:System.TypeLoadException">
	/// The assembly that type is defined in is marked with the
	/// <see cref="T:System.Security.SecurityRuleSet"/> 
	/// level 2 attribute.
	///    -and-
	/// Level 2 security rules are not enabled in the application
	/// configuration file (see the 
	/// <see href="http://go.microsoft.com/fwlink/?LinkID=155569">security transparency</see> 
	/// topic for more information).
	/// </exception>
	[JetBrains.Annotations.NotNull]
	public static object CreateInstance(
		[JetBrains.Annotations.NotNull] System.Type type,
		System.Reflection.BindingFlags bindingAttr,
		[JetBrains.Annotations.CanBeNull] [BriviNex.BaseLib.Annotations.ElementsCanBeNull] object[]? args)
	{
		// The null binder and culture let the runtime choose the constructor with its default
		// binding.
		type.RequiresNotNull(nameof(type));

		return System.Activator.CreateInstance(type, bindingAttr, null, args, null);
	}

	/// <summary>
	/// Creates an instance of the specified type using the specific constructor that takes the specified arguments.
	/// </summary>
	/// <param name="type">The type of object to create.</param>
	/// <param name="args">
	/// An array that contains the arguments to be passed to the constructor.
	/// </param>
	/// <param name="instance">Reference to the created instance, assigned if the method returns null, null if the method fails.</param>
	[System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes")]
	[JetBrains.Annotations.CanBeNull]
	public static System.Exception? TryCreateInstance(
		[JetBrains.Annotations.NotNull] System.Type type,
		[JetBrains.Annotations.CanBeNull] [BriviNex.BaseLib.Annotations.ElementsCanBeNull] object[]? args,
		[JetBrains.Annotations.CanBeNull] out object? instance)
	{
		// Only a null type throws; every construction failure caught below is returned instead.
		type.RequiresNotNull(nameof(type));

		// The out value is set first, so it stays null on every failure path.
		instance = null;
		try
		{
			// ArgumentException also covers ArgumentNullException, and MemberAccessException also
			// covers MissingMethodException and MethodAccessException.
			instance = System.Activator.CreateInstance(type, args);
		}
		catch (System.ArgumentException exception)
		{
			return exception;
		}
		catch (System.Runtime.InteropServices.COMException exception)
		{
			return exception;
		}
		catch (System.Runtime.InteropServices.InvalidComObjectException exception)
		{
			return exception;
		}
		catch (System.MemberAccessException exception)
		{
			return exception;
		}
		catch (System.NotSupportedException exception)
		{
			return exception;
		}
		catch (System.Reflection.TargetInvocationException exception)
		{
			return exception;
		}
		catch (System.TypeLoadException exception)
		{
			return exception;
		}
		// Null means success, and the out value then holds the new object.
		return null;
	}

	/// <summary>
	/// Creates an instance of the specified type using the specific constructor that takes the specified arguments.
	/// </summary>
	/// <param name="type">The type of object to create.</param>
	/// <param name="args">
	/// An array that contains the arguments to be passed to the constructor.
	/// </param>
	/// <param name="typedInstance">Reference to the created instance, assigned if the method returns null, null if the method fails.</param>
	/// <typeparam name="TInstance">Type of instance that ActivatorType is supposed to return.</typeparam>
	[System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes")]
	[JetBrains.Annotations.CanBeNull]
	public static System.Exception? TryCreateTypedInstance<TInstance>(
		[JetBrains.Annotations.NotNull] System.Type type,
		[JetBrains.Annotations.CanBeNull] [BriviNex.BaseLib.Annotations.ElementsCanBeNull] object[]? args,
		[JetBrains.Annotations.CanBeNull] out TInstance? typedInstance)
	{
		type.RequiresNotNull(nameof(type));

		// The untyped result is cast only after the creation has succeeded.
		object? untypedInstance;

		// No Exception handling here, that is done by the TryCreateInstance method
		System.Exception? exception = TryCreateInstance(type, args, out untypedInstance);

		// Did TryCreateInstance raise an exception?
		if (exception != null)
		{
			// The typed out value must be assigned on every path, so failures set it to default.
			typedInstance = default(TInstance);
			return exception;
		}

		try
		{
			// The null-forgiving operator is used because a successful creation can still give
			// null for nullable value types; unboxing that null to a non-nullable value type
			// throws NullReferenceException, not InvalidCastException.
			typedInstance = (TInstance)untypedInstance!;
		}
		catch (System.InvalidCastException exception2)
		{
			typedInstance = default(TInstance);
			return exception2;
		}
		// Null means that both the creation and the cast succeeded.
		return null;
	}
}
}
