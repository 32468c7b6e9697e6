using System;
using System.Reflection;
using System.Runtime.InteropServices;
using JetBrains.Annotations;
using BriviNex.BaseLib.Diagnostics;

namespace BriviNex.BaseLib.Utilities.Internal;

#region class ActivatorUtilities

/// <summary>
/// Utilities related to creation of new instances of types.
/// </summary>
[ComVisible(false)]
public static class ActivatorUtilities
{
    #region Public Static Methods

    /// <summary>
    /// Creates an instance of the specified type whose constructor matches the specified arguments and parameter specifications.
    /// </summary>
    [NotNull]
    public static object CreateInstance([NotNull] Type type, BindingFlags bindingAttr, [CanBeNull] [ItemCanBeNull] object[] args)
    {
        Always.RequiresNotNull(type, nameof(type));

        return Activator.CreateInstance(type, bindingAttr, binder: null, args, culture: null);
    }

    /// <summary>
    /// Tries to create an instance of the specified type whose constructor matches the specified arguments and parameter specifications.
    /// </summary>
    [CanBeNull]
    public static Exception TryCreateInstance([NotNull] Type type, [CanBeNull] [ItemCanBeNull] object[] args,
        [CanBeNull] out object instance)
    {
        Always.RequiresNotNull(type, nameof(type));

        // Assigned before the try so the out parameter is defined on every return path, including
        // each caught failure.
        instance = null;
        // Only the listed exception types are turned into a return value; any other exception
        // still propagates to the caller.
        try
        {
            // ReSharper disable once AssignNullToNotNullAttribute
            instance = Activator.CreateInstance(type, args);
        }
        catch (ArgumentException exception)
        {
            return exception;
        }
        catch (COMException exception)
        {
            return exception;
        }
        catch (InvalidComObjectException exception)
        {
            return exception;
        }
        catch (MemberAccessException exception)
        {
            return exception;
        }
        catch (NotSupportedException exception)
        {
            return exception;
        }
        catch (TargetInvocationException exception)
        {
            // A constructor that throws surfaces here wrapped, so the constructor's own exception
            // is in InnerException.
            return exception;
        }
        catch (TypeLoadException exception)
        {
            return exception;
        }

        return null;
    }

    /// <summary>
    /// Tries to create a typed instance of the specified type whose constructor matches the specified arguments and
    ///    parameter specifications.
    /// </summary>
    [CanBeNull]
    public static Exception TryCreateTypedInstance<TInstance>([NotNull] Type type, [CanBeNull] [ItemCanBeNull] object[] args,
        [CanBeNull] out TInstance typedInstance)
    {
        Always.RequiresNotNull(type, nameof(type));

        // Creation failures are returned as they are; the cast below is attempted only after
        // creation succeeded.
        var exception = TryCreateInstance(type, args, out var instance);
        if (exception != null)
        {
            typedInstance = default;
            return exception;
        }

        try
        {
            // Unboxing or casting to TInstance is the only remaining failure, reported as
            // InvalidCastException with the default value in the output.
            typedInstance = (TInstance) instance;
        }
        catch (InvalidCastException exception2)
        {
            typedInstance = default;
            return exception2;
        }

        return null;
    }

    #endregion // Public Static Methods
}

#endregion // class ActivatorUtilities
