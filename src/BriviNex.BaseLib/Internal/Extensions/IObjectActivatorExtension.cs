using JetBrains.Annotations;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Diagnostics;

namespace BriviNex.BaseLib.Internal.Extensions;

/// <summary>
///     Provides a number of methods for creating instances of classes.
/// </summary>
[ComVisible(false)]
public static class IObjectActivatorExtension
{
    #region Public methods

    /// <summary>
    ///     Attempts to create an instance of the type of the given name.
    /// </summary>
    /// <param name="objectActivator">
    ///     The instance of the type implementing this interface on which to operate.
    /// </param>
    /// <param name="typeName">
    ///     Class name of the instance to be instantiated.
    /// </param>
    /// <param name="args">
    ///     Constructor arguments.
    /// </param>
    /// <returns>
    ///     An instance of the requested class.
    /// </returns>
    /// <exception cref="Exception">
    ///     Specified class could not be instantiated.
    /// </exception>
    [NotNull]
    [Throws(typeof(Exception))]
    public static object CreateInstance([NotNull] this IObjectActivator objectActivator, [NotNull] string typeName,
        [CanBeNull] [ItemCanBeNull] params object?[]? args)
    {
        Always.RequiresNotNull(objectActivator);
        Always.RequiresNotNull(typeName);
        object? typedInstance;
        // The Try pattern gives back the failure as an exception object, so the throwing variants
        // below rethrow the activator's own exception unchanged.
        Exception? exception = objectActivator.TryCreateInstance(typeName, args, out typedInstance);
        if (exception == null)
            return typedInstance!;
        // ERROR
        throw exception;
    }

    /// <summary>
    ///     Attempts to create an instance of the type of the given generic type parameter.
    /// </summary>
    /// <param name="objectActivator">
    ///     The instance of the type implementing this interface on which to operate.
    /// </param>
    /// <param name="typeName">
    ///     Class name of the instance to be instantiated.
    /// </param>
    /// <param name="args">
    ///     Constructor arguments.
    /// </param>
    /// <typeparam name="TInstance">
    ///     The type of the result.
    /// </typeparam>
    /// <returns>
    ///     An instance of the requested result type and of the requested class.
    /// </returns>
    /// <exception cref="Exception">
    ///     Specified class could not be instantiated.
    /// </exception>
    [NotNull]
    [Throws(typeof(Exception))]
    public static TInstance CreateTypedInstance<TInstance>([NotNull] this IObjectActivator objectActivator,
        [NotNull] string typeName, [CanBeNull] [ItemCanBeNull] params object?[]? args)
    {
        Always.RequiresNotNull(objectActivator);
        Always.RequiresNotNull(typeName);
        TInstance typedInstance;
        Exception? exception = objectActivator.TryCreateTypedInstance(typeName, args, out typedInstance);
        // On failure the out value is ignored and the exception is thrown.
        if (exception == null)
            return typedInstance;
        // ERROR
        throw exception;
    }

    /// <summary>
    ///     Attempts to create an instance of the type of the given generic type parameter.
    /// </summary>
    /// <param name="objectActivator">
    ///     The instance of the type implementing this interface on which to operate.
    /// </param>
    /// <param name="typeName">
    ///     Class name of the instance to be instantiated.
    /// </param>
    /// <param name="args">
    ///     Constructor arguments.
    /// </param>
    /// <typeparam name="TInstance">
    ///     The type of the result.
    /// </typeparam>
    /// <returns>
    ///     An instance of the requested result type and of the requested class.
    ///     Returns <c>null</c> if the instantiation has failed.
    /// </returns>
    [CanBeNull]
    public static TInstance? SafeCreateTypedInstance<TInstance>([NotNull] this IObjectActivator objectActivator,
        [NotNull] string typeName, [CanBeNull] [ItemCanBeNull] params object?[]? args)
    {
        Always.RequiresNotNull(objectActivator);
        Always.RequiresNotNull(typeName);
        TInstance typedInstance;
        Exception? exception = objectActivator.TryCreateTypedInstance(typeName, args, out typedInstance);
        // Failure yields default, which is null for reference types but zero for value types, so 0
        // may mean either a result or a failure.
        return exception != null ? default(TInstance) : typedInstance;
    }

    /// <summary>
    ///     Safely attempts to create an instance of the type of the given generic type parameter.
    /// </summary>
    /// <param name="objectActivator">
    ///     The instance of the type implementing this interface on which to operate.
    /// </param>
    /// <param name="type">
    ///     A type used to identity the name of the instance to be instantiated.
    /// </param>
    /// <param name="args">
    ///     Constructor arguments.
    /// </param>
    /// <typeparam name="TInstance">
    ///     The type of the result.
    /// </typeparam>
    /// <returns>
    ///     An instance of the requested result type and of the requested class.
    ///     Returns <c>null</c> if the instantiation has failed.
    /// </returns>
    [CanBeNull]
    public static TInstance? SafeCreateTypedInstance<TInstance>([NotNull] this IObjectActivator objectActivator,
        [NotNull] Type type, [CanBeNull] [ItemCanBeNull] params object?[]? args)
    {
        Always.RequiresNotNull(objectActivator);
        Always.RequiresNotNull(type);
        // AssemblyQualifiedName is null for generic type parameters and some open generic types;
        // those cases return default instead of attempting creation.
        string? typeName = type.AssemblyQualifiedName;
        return typeName != null ? SafeCreateTypedInstance<TInstance>(objectActivator, typeName, args) : default(TInstance);
    }

    /// <summary>
    ///     Attempts to create an instance of the type of the given name and assign it to the
    ///     <paramref name="typedInstance" /> parameter.
    /// </summary>
    /// <param name="objectActivator">
    ///     The instance of the type implementing this interface on which to operate.
    /// </param>
    /// <param name="typeName">
    ///     Class name of the instance to be instantiated.
    /// </param>
    /// <param name="args">
    ///     Constructor arguments.
    /// </param>
    /// <param name="typedInstance">
    ///     An instance of the requested class.
    /// </param>
    /// <returns>
    ///     The exception if the instance could not be created, <c>null</c> otherwise.
    /// </returns>
    [CanBeNull]
    [Throws(typeof(ArgumentNullException))]
    public static Exception? TryCreateInstance([NotNull] this IObjectActivator objectActivator,
        [NotNull] string typeName,
        [CanBeNull] [ItemCanBeNull] object?[]? args,
        [CanBeNull] out object? typedInstance)
    {
        Always.RequiresNotNull(objectActivator);
        Always.RequiresNotNull(typeName);
        // Forwards to the typed overload, so the result is requested as a plain object.
        return objectActivator.TryCreateTypedInstance(typeName, args, out typedInstance);
    }

    #endregion
}
