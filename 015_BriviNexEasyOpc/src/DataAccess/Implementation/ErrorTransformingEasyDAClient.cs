/*
 * Abstract decorator that lets a subclass rewrite exceptions coming out of the inner DA client.
 * Each multi-item call forwards to the base first, then replaces the Exception of each failing
 * result element with the TransformException result. Browse calls catch OpcException and transform
 * its inner exception. Item-changed events are transformed the same way. Every transformation
 * receives a key lookup built from the overloads below, which answer string keys such as
 * "ServerDescriptor", "Host", "MachineName", "NodeDescriptor" and "ItemDescriptor" from the call's
 * own arguments. A null answer means the key is not available.
 */
using System;
using System.Runtime.CompilerServices;
using JetBrains.Annotations;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Internal;
using BriviNex.BaseLib.OperationModel;
using BriviNex.BaseLib.ValueDomains;
using BriviNex.EasyOpc.DataAccess.AddressSpace;
using BriviNex.EasyOpc.DataAccess.OperationModel;
using BriviNex.EasyOpc.OperationModel;

namespace BriviNex.EasyOpc.DataAccess.Implementation
{

#region Delegates

#endregion


#region Classes


/// <summary>
/// Decorator helper class to transform exceptions.
/// </summary>
internal abstract class ErrorTransformingEasyDAClient : DelegatingEasyDAClient, IExceptionTransformer
{
    #region Construction and destruction

    /// <summary>
    /// Constructor.
    /// </summary>
    /// <param name="innerClient">
    /// Client to wrap around and delegate its functionality to.
    /// </param>
    protected ErrorTransformingEasyDAClient([NotNull] IEasyDAClient innerClient)
        : base(Check.PassThroughNonNull(innerClient, nameof(innerClient)))
    {
    }

    #endregion

    #region Private methods
    /// <summary>
    /// Key lookup for plain item arguments. "ItemDescriptor" and "NodeDescriptor" both return
    /// ItemDescriptor, and any other key falls to the server-level lookup. Reached from the
    /// read-specific internal overload.
    /// </summary>
    private static object? GetDataItem([NotNull] DAItemArguments itemArguments, [NotNull] object key)
    {
        switch (key as string)
        {
            case "ItemDescriptor":
                return itemArguments.ItemDescriptor;
            case "NodeDescriptor":
                return itemArguments.ItemDescriptor;
            default:
                return GetDataItem(itemArguments.ServerDescriptor, key);
        }
    }

    /// <summary>
    /// Used for item-changed events. It tries the server and node chain first, with ItemDescriptor
    /// cast to DANodeDescriptor. Only when that yields null does it answer "ItemDescriptor"
    /// directly.
    /// </summary>
    private static object? GetDataItem([NotNull] DAItemGroupArguments arguments, [NotNull] object key)
    {
        object? value = GetDataItem(arguments.ServerDescriptor, (DANodeDescriptor) arguments.ItemDescriptor, key);
        if (value is not null) return value;

        // A fallback for this level only: when the item descriptor is null, for example when the not-implemented subscription type.
        if (key as string == "ItemDescriptor")
            return arguments.ItemDescriptor;

        return null;
    }

    /// <summary>
    /// Innermost level that every chain ends in. "Host" comes from the URL's DnsSafeHost and is
    /// null when Url is null. Unknown keys give null.
    /// </summary>
    private static object? GetDataItem([NotNull] ServerDescriptor serverDescriptor, [NotNull] object key)
    {
        switch (key as string)
        {
            case "Host":
                return serverDescriptor.Url?.DnsSafeHost;
            case "MachineName":
                return serverDescriptor.MachineName;
            case "ServerDescriptor":
                return serverDescriptor;
            default:
                return null;
        }
    }

    /// <summary>
    /// Adds "NodeDescriptor" on top of the server-level keys.
    /// </summary>
    private static object? GetDataItem([NotNull] ServerDescriptor serverDescriptor, [NotNull] DANodeDescriptor nodeDescriptor, [NotNull] object key)
    {
        switch (key as string)
        {
            case "NodeDescriptor":
                return nodeDescriptor;
            default:
                return GetDataItem(serverDescriptor, key);
        }
    }

    /// <summary>
    /// Browse-nodes lookup. The server and node keys are tried first; "BrowseParameters" is
    /// answered only after they return null.
    /// </summary>
    private static object? GetDataItem([NotNull] ServerDescriptor serverDescriptor, [NotNull] DANodeDescriptor nodeDescriptor, [NotNull] DABrowseParameters browseParameters, [NotNull] object key)
    {
        object? value = GetDataItem(serverDescriptor, nodeDescriptor, key);
        if (value is not null) return value;

        if (key as string == "BrowseParameters")
            return browseParameters;

        return null;
    }

    /// <summary>
    /// BrowseServers has only a location string, so that string answers both "MachineName" and
    /// "Host". For example, key "Host" returns the location, while "ServerDescriptor" returns null.
    /// </summary>
    private static object? GetDataItem([NotNull] string value, [NotNull] object key)
    {
        return key as string == "MachineName" || key as string == "Host" ? value : (object?) null;
    }

    /// <summary>
    /// Per-element lookup for the read and both write overrides; their more specific argument
    /// arrays reach this overload through array covariance. It resolves keys from the element at
    /// index, with the same ItemDescriptor fallback as the group overload.
    /// </summary>
    private static object? GetElementDataItem([ElementsNotNull, NotNull] DAItemArguments[] argumentsArray, int index, [NotNull] object key)
    {
        DAItemArguments itemArguments = argumentsArray[index];
        object? value = GetDataItem(itemArguments.ServerDescriptor, (DANodeDescriptor) itemArguments.ItemDescriptor, key);
        if (value is not null) return value;

        // A fallback for this level only: when the item descriptor is null, for example when the not-implemented subscription type.
        if (key as string == "ItemDescriptor")
            return itemArguments.ItemDescriptor;

        return null;
    }

    /// <summary>
    /// Property-value lookup: the server and node keys come first, then "PropertyDescriptor".
    /// </summary>
    private static object? GetElementDataItem([ElementsNotNull, NotNull] DAPropertyArguments[] argumentsArray, int index, [NotNull] object key)
    {
        var arguments = argumentsArray[index];
        object? value = GetDataItem(arguments.ServerDescriptor, arguments.NodeDescriptor, key);
        if (value is not null) return value;

        if (key as string == "PropertyDescriptor")
            return arguments.PropertyDescriptor;

        return null;
    }

    /// <summary>
    /// Read-specific lookup: item keys first, then "ReadParameters".
    /// </summary>
    internal static object? GetDataItem(
        [NotNull] DAReadItemArguments readItemArguments, [NotNull] object key)
    {
        object? value = GetDataItem((DAItemArguments)readItemArguments, key);

        if (value is not null) return value;

        if (key as string == "ReadParameters")
            return readItemArguments.ReadParameters;

        return null;
    }

    /// <summary>
    /// Rewrites the failing elements in place; elements with a null Exception are left alone, and
    /// an empty array does nothing. methodOrEventName defaults to the calling override's name
    /// through CallerMemberName. operandCount is the input length, so 3 read items yield the suffix
    /// "[3]" in the enhancing subclass.
    /// </summary>
    private void Process(
            [ElementsNotNull, NotNull] OperationResult[] operationResultArray,
            [NotNull] Func<int, object, object?> getElementDataItemFunction,
        int operandCount, [CallerMemberName] [NotNull] string methodOrEventName = "")
    {
        // Iterate through the array.
        for (int i = 0; i < operationResultArray.Length; i++)
        {
            var operationResult = operationResultArray[i];
            if (operationResult.Exception is { } operationResultException)
            {
                // Note the closure variable captured.
                int index2 = i;
                // The for-loop variable i is one variable shared by all iterations. The lambda
                // therefore captures index2, which pins the element's index for any later call.
                operationResult.Exception = TransformException(
                    operationResultException, key => getElementDataItemFunction(index2, key),
                    operandCount, methodOrEventName);
            }
        }
    }

    #endregion

    #region Overridden methods

    /// <summary>
    /// The base call runs before Process, and the same result array is returned with its exceptions
    /// replaced.
    /// </summary>
    public override DAVtqResult[] ReadMultipleItems(DAReadItemArguments[] argumentsArray)
    {
        var result = base.ReadMultipleItems(argumentsArray);
        Process(result,
            (i, key) =>
            {
                // Note the closure variable captured.
                var argumentsArray2 = argumentsArray;
                return GetElementDataItem(argumentsArray2, i, key);
            }, argumentsArray.Length);
        return result;
    }

    /// <summary>
    /// Same pattern for property values; each element's lookup comes from its DAPropertyArguments.
    /// </summary>
    public override ValueResult[] GetMultiplePropertyValues(DAPropertyArguments[] argumentsArray)
    {
        var result = base.GetMultiplePropertyValues(argumentsArray);
        Process(result,
            (i, key) => GetElementDataItem(argumentsArray, i, key),
            argumentsArray.Length);
        return result;
    }

    /// <summary>
    /// Same pattern for VTQ writes.
    /// </summary>
    public override OperationResult[] WriteMultipleItems(DAItemVtqArguments[] argumentsArray)
    {
        var result = base.WriteMultipleItems(argumentsArray);
        Process(result,
            (i, key) =>
            {
                // Note the closure variable captured.
                var argumentsArray2 = argumentsArray;
                return GetElementDataItem(argumentsArray2, i, key);
            }, argumentsArray.Length);
        return result;
    }

    /// <summary>
    /// Same pattern for value-only writes.
    /// </summary>
    public override OperationResult[] WriteMultipleItemValues(DAItemValueArguments[] argumentsArray)
    {
        var result = base.WriteMultipleItemValues(argumentsArray);
        Process(result,
            (i, key) =>
            {
                // Note the closure variable captured.
                var argumentsArray2 = argumentsArray;
                return GetElementDataItem(argumentsArray2, i, key);
            }, argumentsArray.Length);
        return result;
    }

    /// <summary>
    /// Only OpcException is caught, and only its inner exception is transformed, with -1 so that no
    /// count suffix is added. If the transformer returns the same instance, throw; rethrows the
    /// original with its stack. Otherwise a new OpcException wraps the result, keeping the original
    /// message or using "" in its place.
    /// </summary>
    public override ServerElementCollection BrowseServers(
        [ValueDomain(typeof(LocationValueDomain))] string location,
        OpcTechnologies technologies)
    {
        try
        {
            return base.BrowseServers(location, technologies);
        }
        catch (OpcException exception)
        {
            var transformedInnerException = TransformException(exception.InnerException, key => GetDataItem(location, key), -1, "BrowseServers");
            if (ReferenceEquals(transformedInnerException, exception.InnerException))
                throw;
            throw new OpcException(exception.Message ?? "", transformedInnerException);
        }
    }

    /// <summary>
    /// Same catch-and-transform pattern, using the four-level lookup that includes the browse
    /// parameters.
    /// </summary>
    public override DANodeElementCollection BrowseNodes(
        ServerDescriptor serverDescriptor,
        DANodeDescriptor parentNodeDescriptor,
        DABrowseParameters browseParameters)
    {
        try
        {
            return base.BrowseNodes(serverDescriptor, parentNodeDescriptor, browseParameters);
        }
        catch (OpcException exception)
        {
            var transformedInnerException = TransformException(exception.InnerException, key => GetDataItem(serverDescriptor, parentNodeDescriptor, browseParameters, key), -1, "BrowseNodes");
            if (ReferenceEquals(transformedInnerException, exception.InnerException))
                throw;
            throw new OpcException(exception.Message ?? "", transformedInnerException);
        }
    }

    /// <summary>
    /// Same pattern, with lookup by server and node.
    /// </summary>
    public override string[] BrowseAccessPaths(
        ServerDescriptor serverDescriptor,
        DANodeDescriptor nodeDescriptor)
    {
        try
        {
            return base.BrowseAccessPaths(serverDescriptor, nodeDescriptor);
        }
        catch (OpcException exception)
        {
            var transformedInnerException = TransformException(exception.InnerException, key => GetDataItem(serverDescriptor, nodeDescriptor, key), -1, "BrowseAccessPaths");
            if (ReferenceEquals(transformedInnerException, exception.InnerException))
                throw;
            throw new OpcException(exception.Message ?? "", transformedInnerException);
        }
    }

    /// <summary>
    /// Same pattern, with lookup by server and node.
    /// </summary>
    public override DAPropertyElementCollection BrowseProperties(ServerDescriptor serverDescriptor, DANodeDescriptor nodeDescriptor)
    {
        try
        {
            return base.BrowseProperties(serverDescriptor, nodeDescriptor);
        }
        catch (OpcException exception)
        {
            var transformedInnerException = TransformException(exception.InnerException, key => GetDataItem(serverDescriptor, nodeDescriptor, key), -1, "BrowseProperties");
            if (ReferenceEquals(transformedInnerException, exception.InnerException))
                throw;
            throw new OpcException(exception.Message ?? "", transformedInnerException);
        }
    }

    #endregion Overridden method

    #region Overridden property methods

    protected override bool DoesTransformBackItemChangedEventArgsExceptArguments => true;

    protected override bool ItemSubscriptionArgumentsTransformationCanFail => false;

    /// <summary>
    /// Lets callers obtain this decorator as the IExceptionTransformer through service lookup; all
    /// other types go to the base.
    /// </summary>
    protected override object? GetService(System.Type serviceType)
    {
        if (serviceType == typeof(IExceptionTransformer))
            return this;
        return base.GetService(serviceType);
    }

    /// <summary>
    /// The base transformation runs first, and then the event's exception is replaced. The lookup
    /// reads from its Arguments cast to DAItemGroupArguments, and the name is "ItemChanged" with no
    /// operand count.
    /// </summary>
    protected override EasyDAItemChangedEventArgs? TransformBackItemChangedEventArgsExceptArguments(EasyDAItemChangedEventArgs? itemChangedEventArgs)
    {
        itemChangedEventArgs = base.TransformBackItemChangedEventArgsExceptArguments(itemChangedEventArgs);

        var exception = itemChangedEventArgs.Exception;
        if (exception is not null)
        {
            itemChangedEventArgs.Exception = TransformException(
                exception, key => GetDataItem((DAItemGroupArguments) itemChangedEventArgs.Arguments, key), -1, "ItemChanged");
        }
        return itemChangedEventArgs;
    }

    /// <summary>
    /// The subclass decides how an exception is transformed. Returning the same instance tells the
    /// browse overrides to rethrow the original.
    /// </summary>
    public abstract System.Exception TransformException(Exception exception, Func<object, object?> getDataItemFunction, int operandCount, [CallerMemberName] string methodOrEventName = "");
    #endregion Overridden properties
}

#endregion
}
