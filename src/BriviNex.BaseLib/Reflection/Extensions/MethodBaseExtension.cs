using System;
using System.Reflection;
using System.Runtime.InteropServices;
using JetBrains.Annotations;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Diagnostics;

namespace BriviNex.BaseLib.Reflection.Extensions;

/// <summary>
/// Provides extension methods for the <see cref="MethodBase"/> class.
/// </summary>
[ComVisible(false)]
public static class MethodBaseExtension
{
    /// <summary>
    /// Invokes the reflected member or constructor that the current instance represents using the supplied parameters and
    /// the supplied object on which to invoke the member.
    /// An exception thrown by the invoked member is rethrown without the <see cref="TargetInvocationException"/> wrapper.
    /// </summary>
    [CanBeNull]
    public static object? FoldedInvoke([NotNull] this MethodBase methodBase, [CanBeNull] object? obj, [CanBeNull] [ItemCanBeNull] params object?[]? parameters)
    {
        Always.RequiresNotNull(methodBase, nameof(methodBase));

        try
        {
            return methodBase.Invoke(obj, parameters);
        }
        catch (TargetInvocationException e)
        {
            // Came from reflection; unwrap the original exception
            throw e.InnerException!;
        }
    }


    /// <summary>
    /// Determines whether the method is a public method of a public class.
    /// </summary>
    public static bool IsPublicSurface([NotNull] this MethodBase methodBase)
    {
        Always.RequiresNotNull(methodBase, nameof(methodBase));

        // MethodAttributes.Public spans several access bits, so HasFlag also matches other access
        // values that include them. A type visible outside its assembly passes, also a public nested
        // one, and a method with no declaring type would throw.
        return methodBase.Attributes.HasFlag(MethodAttributes.Public) && methodBase.DeclaringType!.IsVisible;
    }

    /// <summary>
    /// Invokes the reflected member or constructor that the current instance represents using the supplied parameters and
    /// the supplied object on which to invoke the member, and returns value indicating success or failure.
    /// </summary>
    /// <remarks>
    /// <para>
    /// If the call succeeds, the result is <c>null</c> and the result is stored in the specified variable. If an exception occurs
    /// as a result of the method invocation, the exception is returned as the result and the
    /// <paramref name="result"/> variable gets the value <c>null</c>.
    /// </para>
    /// <para>
    /// Exception types <see cref="ArgumentException"/>, <see cref="MethodAccessException"/>,
    /// <see cref="NotSupportedException"/>, <see cref="TargetInvocationException"/>, and
    /// <see cref="InvalidOperationException"/> are always caught and the corresponding exception instance returned.
    /// It is undefined how and whether other exceptions are handled.
    /// </para>
    /// </remarks>
    /// <exception cref="ArgumentNullException">
    /// <para><paramref name="methodBase"/> cannot be <c>null</c>.</para>
    /// </exception>
    [Throws(typeof(ArgumentNullException))]
    [CanBeNull]
    public static Exception? TryInvoke([NotNull] this MethodBase methodBase, [CanBeNull] object? obj, [CanBeNull] [ItemCanBeNull] object?[]? parameters, [CanBeNull] out object? result)
    {
        Always.RequiresNotNull(methodBase, nameof(methodBase));

        // result is cleared before the call so that it is null whenever an exception is returned.
        result = null;
        try
        {
            result = methodBase.Invoke(obj, parameters);
        }
        catch (Exception e) when (e is ArgumentException or TargetInvocationException or MethodAccessException or InvalidOperationException or NotSupportedException)
        {
            return e;
        }
        return null;
    }
}
