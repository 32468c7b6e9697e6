/*
 * Wraps another EasyDA client and rewrites the exceptions it reports by handing each one to the
 * abstract TransformException, together with a callback that supplies context about the failing
 * operation. Batch reads, property reads and writes let the inner call finish first, then walk the
 * result array and replace each element's Exception in place. Browse calls catch OpcException and
 * transform its inner exception, then either rethrow the original or throw a new OpcException that
 * keeps the same message and error id. Item-changed events get the same treatment after the base
 * class has transformed them back. The context callbacks are built from static GetDataItem
 * overloads that answer string keys such as "Host", "ServerDescriptor" or "NodeDescriptor" on
 * demand, and return null for keys they do not know.
 */
using System.Runtime.InteropServices;
using System.Runtime.CompilerServices;
using BriviNex.BaseLib.ValueDomains;
using JetBrains.Annotations;
using BriviNex.BaseLib;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Collections.Generic.Internal;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Internal;
using BriviNex.BaseLib.OperationModel;
using BriviNex.BaseLib.Extensions.Internal;
using BriviNex.EasyOpc.DataAccess.AddressSpace;
using BriviNex.EasyOpc.DataAccess.OperationModel;
using BriviNex.EasyOpc.OperationModel;
using System;
using BriviNex.BaseLib.Collections.Generic;


namespace BriviNex.EasyOpc.DataAccess.Internal
{
/// <summary>
/// An implementation of <see cref="IEasyDAClient"/> that transforms exceptions, using an <see cref="IExceptionTransformer"/>.
/// <para>
/// This is an internal class that is not expected to be used by the users of the EasyOPC.NET library.
/// </para>
/// </summary>
[ComVisible(false)]
public abstract class ErrorTransformingEasyDAClient: DelegatingEasyDAClient, IExceptionTransformer
{
    /// <summary>
    /// Transforms an <see cref="System.Exception"/>.
    /// </summary>
    public abstract Exception TransformException(
        FunctionalList<Exception> reverseExceptionPath, Func<object, object> getDataItemFunction, int operandCount,
        [CallerMemberName] string methodOrEventName = "");

    /// <summary>
    /// Constructor.
    /// </summary>
    /// <param name="innerClient">
    /// The final recipient of interface method calls, to which the ErrorTransformingEasyDAClient instance delegates.
    /// </param>
    protected ErrorTransformingEasyDAClient([NotNull] IEasyDAClient innerClient):
        base(Always.PassThroughNonNull(innerClient, nameof(innerClient)))
    {
    }

    // ----------------------------------------------------------------------------
    // Static GetDataItem functions
    // ----------------------------------------------------------------------------

    [CanBeNull]
    internal static object GetDataItem([NotNull] DAItemArguments itemArguments, [NotNull] object key)
    {
        // The key is matched only when it is a string; any other key turns into null through the
        // 'as' cast and falls to the default branch. "ItemDescriptor" and "NodeDescriptor" both
        // yield the same item descriptor, so a transformer can ask for either name.
        switch (key as string)
        {
            case "ItemDescriptor":
            case "NodeDescriptor":
                return itemArguments.ItemDescriptor;

            default:
                // Keys that are not about the item go to the server-level lookup, which answers
                // "Host", "MachineName" and "ServerDescriptor".
                return GetDataItem(itemArguments.ServerDescriptor, key);
        }
    }

    /// <summary>
    /// Context lookup for item-changed events. The cast assumes ItemDescriptor is a
    /// DANodeDescriptor. Node and server keys are tried first, and "ItemDescriptor" is checked only
    /// when they give null; it returns the same descriptor object.
    /// </summary>
    [CanBeNull]
    private static object GetDataItem([NotNull] DAItemGroupArguments arguments, [NotNull] object key)
    {
        var result = GetDataItem(arguments.ServerDescriptor, (DANodeDescriptor) arguments.ItemDescriptor, key);
        if (result != null)
            return result;
        
        // This is the static object.Equals, so a string key is compared by value against the
        // literal.
        if (!Equals(key, "ItemDescriptor"))
            return null;

        return arguments.ItemDescriptor;
    }

    /// <summary>
    /// Server-level context: "Host" is derived from the URL, "MachineName" and "ServerDescriptor"
    /// come straight from the descriptor, and any other key gives null.
    /// </summary>
    [CanBeNull]
    private static object GetDataItem([NotNull] ServerDescriptor serverDescriptor, [NotNull] object key)
    {
        object result;
        switch (key as string)
        {
            case "Host":
                var uri = serverDescriptor.Url;
                // A descriptor without a URL has no host to report, so null is returned instead of
                // dereferencing a missing Uri.
                if (uri == null)
                    return null;
                result = uri.DnsSafeHost;
                break;
            case "MachineName":
                result = serverDescriptor.MachineName;
                break;
            case "ServerDescriptor":
                result = serverDescriptor;
                break;
            default:
                return null;
        }

        return result;
    }

    /// <summary>
    /// Node-level context: answers "NodeDescriptor" itself and passes every other key to the
    /// server-level lookup, so browse failures expose the server and the node together.
    /// </summary>
    [CanBeNull]
    private static object GetDataItem([NotNull] ServerDescriptor serverDescriptor, [NotNull] DANodeDescriptor nodeDescriptor,
        [NotNull] object key)
    {
        switch (key as string)
        {
            case "NodeDescriptor":
                return nodeDescriptor;
        }

        return GetDataItem(serverDescriptor, key);
    }

    /// <summary>
    /// Browse context: adds "BrowseParameters" on top of the node and server keys. The parameters
    /// are returned only after those lookups gave null for the key.
    /// </summary>
    [CanBeNull]
    private static object GetDataItem([NotNull] ServerDescriptor serverDescriptor, [NotNull] DANodeDescriptor nodeDescriptor,
        [NotNull] DABrowseParameters browseParameters, [NotNull] object key)
    {
        var result = GetDataItem(serverDescriptor, nodeDescriptor, key);
        if (result != null)
            return result;

        if (!Equals(key, "BrowseParameters"))
            return null;

        return browseParameters;
    }

    /// <summary>
    /// Context for BrowseServers, where only the location string is known. The same text answers
    /// both "MachineName" and "Host", and all other keys give null.
    /// </summary>
    [CanBeNull]
    private static object GetDataItem([NotNull] string value, [NotNull] object key)
    {
        switch (key)
        {
            case "MachineName":
            case "Host":
                return value;
            default:
                return null;
        }
    }

    /// <summary>
    /// Per-element context for item operations: the index selects the arguments of the failing
    /// element, so index 2 reads argumentsArray[2]. No range check is done here. Process passes
    /// indices of the result array, so this relies on the result array being no longer than the
    /// arguments array.
    /// </summary>
    [CanBeNull]
    private static object GetElementDataItem([NotNull, ItemNotNull] DAItemArguments[] argumentsArray,
        int index, [NotNull] object key)
    {
        var itemArguments = argumentsArray[index];
        var result = GetDataItem(itemArguments.ServerDescriptor, (DANodeDescriptor) itemArguments.ItemDescriptor, key);
        if (result != null)
            return result;

        if (!Equals(key, "ItemDescriptor"))
            return null;

        return itemArguments.ItemDescriptor;
    }

    /// <summary>
    /// Per-element context for property reads. Node and server keys come from the element's
    /// NodeDescriptor, and "PropertyDescriptor" is answered only after those gave null.
    /// </summary>
    [CanBeNull]
    private static object GetElementDataItem([NotNull, ItemNotNull] DAPropertyArguments[] argumentsArray,
        int index, [NotNull] object key)
    {
        var itemArguments = argumentsArray[index];
        var result = GetDataItem(itemArguments.ServerDescriptor, itemArguments.NodeDescriptor, key);
        if (result != null)
            return result;

        if (!Equals(key, "PropertyDescriptor"))
            return null;

        return itemArguments.PropertyDescriptor;
    }

    /// <summary>
    /// Context for a single read. The cast selects the DAItemArguments overload, so item and server
    /// keys are answered first and "ReadParameters" is added on top.
    /// </summary>
    [CanBeNull]
    internal static object GetDataItem([NotNull] DAReadItemArguments readItemArguments, [NotNull] object key)
    {
        var result = GetDataItem((DAItemArguments) readItemArguments, key);
        if (result != null)
            return result;
        
        if (!Equals(key, "ReadParameters"))
            return null;

        return readItemArguments.ReadParameters;
    }

    // ----------------------------------------------------------------------------
    // Overrides of Inner Client methods: transform exceptions
    // ----------------------------------------------------------------------------

    /// <summary>
    /// Overrides <see cref="DelegatingEasyDAClient.ReadMultipleItems"/> method.
    /// </summary>
    public override DAVtqResult[] ReadMultipleItems(DAReadItemArguments[] argumentsArray)
    {
        // Actual
        Always.RequiresAllNotNull(argumentsArray, nameof(argumentsArray));
        // Null elements are rejected up front because the per-element lookups dereference each
        // argument object. The inner call runs to completion, and any failures carried in the
        // result array are rewritten afterwards.
        var result = base.ReadMultipleItems(argumentsArray);
        // The operand count passed on is the array length, for example 5 for five items. Process
        // supplies "ReadMultipleItems" as the method name through CallerMemberName. The
        // DAReadItemArguments[] array reaches the DAItemArguments[] overload of GetElementDataItem
        // by array covariance.
        Process(result, (i, key) =>
            {
                var itemArguments = argumentsArray; // Outer closure variable
                return GetElementDataItem(itemArguments, i, key);
            },
            argumentsArray.Length);
        // The same array instance is returned, with its Exception properties replaced in place.
        return result;
    }

    /// <summary>
    /// Overrides <see cref="DelegatingEasyDAClient.GetMultiplePropertyValues"/> method.
    /// </summary>
    public override ValueResult[] GetMultiplePropertyValues(DAPropertyArguments[] argumentsArray)
    {
        // Actual
        Always.RequiresAllNotNull(argumentsArray, nameof(argumentsArray));
        // Same post-processing as ReadMultipleItems, but each element is looked up through the
        // DAPropertyArguments overload, which can also answer "PropertyDescriptor".
        var result = base.GetMultiplePropertyValues(argumentsArray);
        Process(result, (i, key) =>
            {
                var itemArguments = argumentsArray; // Outer closure variable
                return GetElementDataItem(itemArguments, i, key);
            },
            argumentsArray.Length);
        return result;
    }

    /// <summary>
    /// Overrides <see cref="DelegatingEasyDAClient.WriteMultipleItems"/> method.
    /// </summary>
    public override OperationResult[] WriteMultipleItems(DAItemVtqArguments[] argumentsArray)
    {
        // Actual
        Always.RequiresAllNotNull(argumentsArray, nameof(argumentsArray));
        // Same post-processing as ReadMultipleItems; the operand count is the number of items
        // written.
        var result = base.WriteMultipleItems(argumentsArray);
        Process(result, (i, key) =>
            {
                var itemArguments = argumentsArray; // Outer closure variable
                return GetElementDataItem(itemArguments, i, key);
            },
            argumentsArray.Length);
        return result;
    }

    /// <summary>
    /// Overrides <see cref="DelegatingEasyDAClient.WriteMultipleItemValues"/> method.
    /// </summary>
    public override OperationResult[] WriteMultipleItemValues(DAItemValueArguments[] argumentsArray)
    {
        // Actual
        Always.RequiresAllNotNull(argumentsArray, nameof(argumentsArray));
        // Same post-processing as WriteMultipleItems; CallerMemberName gives this method's own
        // name to TransformException.
        var result = base.WriteMultipleItemValues(argumentsArray);
        Process(result, (i, key) =>
            {
                var itemArguments = argumentsArray; // Outer closure variable
                return GetElementDataItem(itemArguments, i, key);
            },
            argumentsArray.Length);
        return result;
    }

    // ----------------------------------------------------------------------------
    // Overrides of Inner Client methods: transform OpcExceptions thrown
    // ----------------------------------------------------------------------------

    /// <summary>
    /// Overrides <see cref="DelegatingEasyDAClient.BrowseServers"/> method.
    /// </summary>
    public override ServerElementCollection BrowseServers(
        [ValueDomain(typeof(UncOrDnsComputerNameValueDomain))] string location, OpcTechnologies technologies)
    {
        // Preconditions
        Always.RequiresNotNull(location, nameof(location));

        // Only OpcException is caught; any other exception passes through untouched.
        try
        {
            // Actual
            return base.BrowseServers(location, technologies);
        }
        catch (OpcException exception)
        {
            // The transformer sees only the inner exception, not the OpcException wrapper. An
            // operand count of -1 marks a call with no per-operand array, and CallerMemberName
            // supplies "BrowseServers" as the method name.
            var transformedException = TransformException(FunctionalList.One(exception.InnerException),
                key => GetDataItem(location, key), operandCount: -1);
            // When the transformer returns the very same instance, a bare throw rethrows the
            // original OpcException with its stack trace intact, instead of building a new
            // wrapper.
            if (ReferenceEquals(transformedException, exception.InnerException))
                throw; // Rethrow
            // Otherwise a new OpcException keeps the original message and error id but carries the
            // transformed exception as its inner exception.
            throw new OpcException(exception.Message, transformedException).SetErrorId(exception.GetErrorId());
        }
    }

    /// <summary>
    /// Overrides <see cref="DelegatingEasyDAClient.BrowseNodes"/> method.
    /// </summary>
    public override DANodeElementCollection BrowseNodes(
        ServerDescriptor serverDescriptor, DANodeDescriptor parentNodeDescriptor, DABrowseParameters browseParameters)
    {
        // Preconditions
        Always.RequiresNotNull(serverDescriptor, nameof(serverDescriptor));
        Always.RequiresNotNull(parentNodeDescriptor, nameof(parentNodeDescriptor));
        Always.RequiresNotNull(browseParameters, nameof(browseParameters));

        try
        {
            // Actual
            return base.BrowseNodes(serverDescriptor, parentNodeDescriptor, browseParameters);
        }
        catch (OpcException exception)
        {
            // The parent node is what the lookup reports as "NodeDescriptor", and
            // "BrowseParameters" is available on top of the server keys.
            var transformedException = TransformException(FunctionalList.One(exception.InnerException),
                key => GetDataItem(serverDescriptor, parentNodeDescriptor, browseParameters, key), operandCount: -1);
            if (ReferenceEquals(transformedException, exception.InnerException))
                throw; // Rethrow
            throw new OpcException(exception.Message, transformedException).SetErrorId(exception.GetErrorId());
        }
    }

    /// <summary>
    /// Overrides <see cref="DelegatingEasyDAClient.BrowseAccessPaths"/> method.
    /// </summary>
    public override string[] BrowseAccessPaths(ServerDescriptor serverDescriptor, DANodeDescriptor nodeDescriptor)
    {
        // Preconditions
        Always.RequiresNotNull(serverDescriptor, nameof(serverDescriptor));
        Always.RequiresNotNull(nodeDescriptor, nameof(nodeDescriptor));

        try
        {
            // Actual
            return base.BrowseAccessPaths(serverDescriptor, nodeDescriptor);
        }
        catch (OpcException exception)
        {
            // Access-path failures report node and server context only; there are no browse
            // parameters to offer.
            var transformedException = TransformException(FunctionalList.One(exception.InnerException),
                key => GetDataItem(serverDescriptor, nodeDescriptor, key), operandCount: -1);
            if (ReferenceEquals(transformedException, exception.InnerException))
                throw; // Rethrow
            throw new OpcException(exception.Message, transformedException).SetErrorId(exception.GetErrorId());
        }
    }

    /// <summary>
    /// Overrides <see cref="DelegatingEasyDAClient.BrowseProperties"/> method.
    /// </summary>
    public override DAPropertyElementCollection BrowseProperties(
        ServerDescriptor serverDescriptor, DANodeDescriptor nodeDescriptor)
    {
        // Preconditions
        Always.RequiresNotNull(serverDescriptor, nameof(serverDescriptor));
        Always.RequiresNotNull(nodeDescriptor, nameof(nodeDescriptor));

        try
        {
            // Actual
            return base.BrowseProperties(serverDescriptor, nodeDescriptor);
        }
        catch (OpcException exception)
        {
            // Property browsing uses the same node and server context as BrowseAccessPaths, with
            // "BrowseProperties" as the method name.
            var transformedException = TransformException(FunctionalList.One(exception.InnerException),
                key => GetDataItem(serverDescriptor, nodeDescriptor, key), operandCount: -1);
            if (ReferenceEquals(transformedException, exception.InnerException))
                throw; // Rethrow
            throw new OpcException(exception.Message, transformedException).SetErrorId(exception.GetErrorId());
        }
    }

    // ----------------------------------------------------------------------------
    // Overrides of Inner Client methods: transform other stuff
    // ----------------------------------------------------------------------------

    protected override bool DoesTransformBackItemChangedEventArgsExceptArguments => true;

    protected override bool ItemSubscriptionArgumentsTransformationCanFail => false;

    protected override object GetService(Type serviceType)
    {
        // Preconditions
        Always.RequiresNotNull(serviceType, nameof(serviceType));

        // Returning this instance for IExceptionTransformer lets code that holds the client only
        // as a service provider reach TransformException. Every other service type is left to the
        // base.
        if (serviceType == typeof(IExceptionTransformer))
            return this;

        return base.GetService(serviceType);
    }

    protected override EasyDAItemChangedEventArgs TransformBackItemChangedEventArgsExceptArguments(
        EasyDAItemChangedEventArgs itemChangedEventArgs)
    {
        // Preconditions
        Always.RequiresNotNull(itemChangedEventArgs, nameof(itemChangedEventArgs));
        // This override may run only while the class declares that it transforms these event
        // arguments, and the property above fixes that at true.
        Always.RequiresState(DoesTransformBackItemChangedEventArgsExceptArguments);

        // The base transformation runs first. The exception read next is the one the base
        // produced, and the args object it returned is the one modified and returned.
        itemChangedEventArgs = base.TransformBackItemChangedEventArgsExceptArguments(itemChangedEventArgs);

        var transformedException = itemChangedEventArgs.Exception;
        if (transformedException != null)
        {
            // The name "ItemChanged" is passed explicitly because CallerMemberName would otherwise
            // report this method's name. The cast of Arguments to DAItemGroupArguments happens
            // only when the transformer asks for a key.
            itemChangedEventArgs.Exception = TransformException(FunctionalList.One(transformedException),
                key => GetDataItem((DAItemGroupArguments) itemChangedEventArgs.Arguments, key), operandCount: -1,
                methodOrEventName: "ItemChanged");
        }

        return itemChangedEventArgs;
    }

    // ----------------------------------------------------------------------------
    // Private methods
    // ----------------------------------------------------------------------------

    private void Process([NotNull, ItemNotNull] OperationResult[] operationResultArray,
        [NotNull] Func<int, object, object> getElementDataItemFunction, int operandCount,
        [CallerMemberName] [NotNull] string methodOrEventName = "")
    {
        // Elements without an exception are left untouched, and an empty array does nothing.
        for (var i = 0; i < operationResultArray.Length; i++)
        {
            var operationResult = operationResultArray[i];
            var exception = operationResult.Exception;
            if (exception != null)
            {
                // The loop variable is copied because a C# for-loop has one i shared by all
                // iterations. A lambda invoked after the loop has moved on would otherwise see a
                // later value, such as the array length.
                var index = i;
                // Each failing element gets its own one-entry exception path and a lookup bound to
                // its index, and the result replaces that element's Exception in place.
                operationResult.Exception = TransformException(FunctionalList.One(exception),
                    key => getElementDataItemFunction(index, key), operandCount, methodOrEventName);
            }
        }
    }
}

}
