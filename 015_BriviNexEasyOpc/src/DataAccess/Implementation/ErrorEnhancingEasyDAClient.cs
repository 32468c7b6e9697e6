/*
 * Enriches exceptions from DA client calls, events and callbacks with OPC- and
 * data-source-specific details. The base decorator gives TransformException each failing exception
 * together with a key lookup function. This class runs the general client enhancement first and
 * the DA enhancement second. When both succeed, it adds a detail naming the method or event. A
 * "NetApiClient" key is answered by looking up the .NET API client through GetService, and every
 * other key goes to the lookup the base supplied.
 */
using JetBrains.Annotations;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Extensions.Internal;
using BriviNex.BaseLib.Testing;
using BriviNex.EasyOpc.DataAccess.OperationModel;
using BriviNex.EasyOpc.Implementation;
using BriviNex.EasyOpc.Implementation.NetApi.DataAccess;
using System;
using System.ComponentModel;

namespace BriviNex.EasyOpc.DataAccess.Implementation
{

#region Interfaces

#endregion


#region Delegates

#endregion


#region Classes


/// <summary>
/// A decorator to attach OPC-specific or data-source-specific details to the exceptions
/// returned by method calls or occurring in event/callback calls.
/// </summary>
[DisplayName("Error Enhancing Easy OPC-DA Client"), InheritTesters(false)]
internal class ErrorEnhancingEasyDAClient : ErrorTransformingEasyDAClient
{
    #region Construction and destruction

    /// <summary>
    /// Constructor.
    /// </summary>
    /// <param name="innerClient">
    /// Client to wrap around and delegate its functionality to.
    /// </param>
    public ErrorEnhancingEasyDAClient([NotNull] IEasyDAClient innerClient)
        : base(Check.PassThroughNonNull(innerClient, nameof(innerClient)))
    {
    }

    #endregion

    #region Overridden methods
    /// <summary>
    /// Both paths return the same exception instance, and AddDetail is called on that instance. So
    /// the browse methods in the base see reference equality and rethrow the original. The name
    /// gets an operand-count suffix unless the count is -1; for example "ReadMultipleItems" with 3
    /// operands becomes "ReadMultipleItems[3]". When the combined name is empty, no detail is
    /// added.
    /// </summary>
    public override Exception TransformException(
        Exception exception, Func<object, object?> getDataItemFunction,
        int operandCount, string methodOrEventName = "")
    {
        if (!InternalProcessError(exception, key => GetDataItem(key, getDataItemFunction), methodOrEventName))
            return exception;
        string combinedMethodOrEventName = methodOrEventName;
        if (operandCount != -1)
            combinedMethodOrEventName += $"[{operandCount}]";
        if (!string.IsNullOrEmpty(combinedMethodOrEventName))
            exception.AddDetail("The client method called (or event/callback invoked) was '" + combinedMethodOrEventName + "'.");
        return exception;
    }

    #endregion Methods

    /// <summary>
    /// Wraps the caller's key lookup. It answers only the "NetApiClient" key itself and passes
    /// every other key through unchanged.
    /// </summary>
    [CanBeNull]
    private object? GetDataItem([NotNull] object key, [NotNull] Func<object, object?> baseGetDataItemFunction)
    {
        if (key as string == "NetApiClient")
            return GetService(typeof(NetApiEasyDAClient));

        return baseGetDataItemFunction(key);
    }

    /// <summary>
    /// The &amp;&amp; short-circuits, so the DA-specific enhancement runs only when the general
    /// client enhancement returns true. A false from either makes TransformException return the
    /// exception untouched.
    /// </summary>
    private bool InternalProcessError(
        [NotNull] Exception exception,
        [NotNull] Func<object, object?> getDataItemFunction,
        [NotNull] string methodOrEventName)
    {
        return ClientErrorEnhancement.ProcessError(exception, getDataItemFunction, methodOrEventName, exception)
            && DAClientErrorEnhancement.ProcessError(exception, getDataItemFunction, methodOrEventName, exception);
    }
}

#endregion
}
