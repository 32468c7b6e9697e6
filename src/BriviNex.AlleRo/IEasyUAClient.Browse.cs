using System;
using System.ComponentModel;
using JetBrains.Annotations;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.OperationModel;
using BriviNex.EasyOpc.UA.AddressSpace;
using BriviNex.EasyOpc.UA.AddressSpace.Standard;
using BriviNex.EasyOpc.UA.OperationModel;

namespace BriviNex.EasyOpc.UA;

public static partial class IEasyUAClientExtension
{
    /// <summary>
    /// Browses "data" nodes from the given node in a UA server at the given endpoint.
    /// </summary>
    /// <remarks>
    /// This method performs the Browse service in OPC UA, with default parameters
    /// (Forward hierarchical reference, includeSubtypes = true, node classes equal to Variable or Object).
    /// </remarks>
    /// <param name="client">IEasyUAClient.</param>
    /// <param name="endpointDescriptor">Endpoint descriptor, identifying the server to use.</param>
    [ItemNotNull]
    [NotNull]
    [Throws(typeof(ArgumentNullException))]
    [Throws(typeof(UAException))]
    public static UANodeElementCollection BrowseDataNodes([NotNull] this IEasyUAClient client,
        [NotNull] UAEndpointDescriptor endpointDescriptor)
    {
        Always.RequiresNotNull(client);
        Always.RequiresNotNull(endpointDescriptor);

        // With no start node given, browsing begins at the standard Objects folder, so the result
        // lists what sits directly below it.
        UANodeDescriptor nodeDescriptor = UAObjectIds.ObjectsFolder;
        // This goes through the two-argument overload, so the null checks and the choice of browse
        // parameters live in one place.
        return client.BrowseDataNodes(endpointDescriptor, nodeDescriptor);
    }

    /// <summary>
    /// Browses "data" nodes from the given node in a UA server at the given endpoint.
    /// </summary>
    /// <remarks>
    /// This method performs the Browse service in OPC UA, with default parameters
    /// (Forward hierarchical reference, includeSubtypes = true, node classes equal to Variable or Object).
    /// </remarks>
    /// <param name="client">IEasyUAClient.</param>
    /// <param name="endpointDescriptor">Endpoint descriptor, identifying the server to use.</param>
    /// <param name="nodeDescriptor">Node to start browsing from.</param>
    [ItemNotNull]
    [NotNull]
    [Throws(typeof(ArgumentNullException))]
    [Throws(typeof(UAException))]
    public static UANodeElementCollection BrowseDataNodes([NotNull] this IEasyUAClient client,
        [NotNull] UAEndpointDescriptor endpointDescriptor, [NotNull] UANodeDescriptor nodeDescriptor)
    {
        Always.RequiresNotNull(client);
        Always.RequiresNotNull(endpointDescriptor);
        Always.RequiresNotNull(nodeDescriptor);

        // UABrowseParameters.DataNodes holds the node-class filter and reference settings; change
        // the filter there, not here.
        return client.Browse(endpointDescriptor, nodeDescriptor, UABrowseParameters.DataNodes);
    }

    /// <summary>
    /// Browses "data" variables from the given node in a UA server at the given endpoint.
    /// </summary>
    /// <remarks>
    /// This method performs the Browse service in OPC UA, with default parameters
    /// (Forward hierarchical reference, includeSubtypes = true, node classes equal to Variable or Object).
    /// </remarks>
    /// <param name="client">IEasyUAClient.</param>
    /// <param name="endpointDescriptor">Endpoint descriptor, identifying the server to use.</param>
    [ItemNotNull]
    [NotNull]
    [Throws(typeof(ArgumentNullException))]
    [Throws(typeof(UAException))]
    public static UANodeElementCollection BrowseDataVariables([NotNull] this IEasyUAClient client,
        [NotNull] UAEndpointDescriptor endpointDescriptor)
    {
        Always.RequiresNotNull(client);
        Always.RequiresNotNull(endpointDescriptor);

        // Starts from the Objects folder, as the other single-endpoint browse overloads do.
        UANodeDescriptor nodeDescriptor = UAObjectIds.ObjectsFolder;
        return client.BrowseDataVariables(endpointDescriptor, nodeDescriptor);
    }

    /// <summary>
    /// Browses "data" variables from the given node in a UA server at the given endpoint.
    /// </summary>
    /// <remarks>
    /// This method performs the Browse service in OPC UA, with default parameters
    /// (Forward hierarchical reference, includeSubtypes = true, node classes equal to Variable or Object).
    /// </remarks>
    /// <param name="client">IEasyUAClient.</param>
    /// <param name="endpointDescriptor">Endpoint descriptor, identifying the server to use.</param>
    /// <param name="nodeDescriptor">Node to start browsing from.</param>
    [ItemNotNull]
    [NotNull]
    [Throws(typeof(ArgumentNullException))]
    [Throws(typeof(UAException))]
    public static UANodeElementCollection BrowseDataVariables([NotNull] this IEasyUAClient client,
        [NotNull] UAEndpointDescriptor endpointDescriptor, [NotNull] UANodeDescriptor nodeDescriptor)
    {
        Always.RequiresNotNull(client);
        Always.RequiresNotNull(endpointDescriptor);
        Always.RequiresNotNull(nodeDescriptor);

        // Differs from BrowseDataNodes only in the parameter set passed,
        // UABrowseParameters.DataVariables.
        return client.Browse(endpointDescriptor, nodeDescriptor, UABrowseParameters.DataVariables);
    }

    /// <summary>
    /// Browses event sources from the given node in a UA server at the given endpoint.
    /// </summary>
    /// <remarks>
    /// This method performs the Browse service in OPC UA, with default parameters
    /// (Forward hierarchical reference, includeSubtypes = true, node classes equal to Object,
    /// and with EventNotifier attribute of non-zero value).
    /// </remarks>
    /// <param name="client">IEasyUAClient.</param>
    /// <param name="endpointDescriptor">Endpoint descriptor, identifying the server to use.</param>
    [ItemNotNull]
    [NotNull]
    [Throws(typeof(ArgumentNullException))]
    [Throws(typeof(UAException))]
    public static UANodeElementCollection BrowseEventSources([NotNull] this IEasyUAClient client,
        [NotNull] UAEndpointDescriptor endpointDescriptor)
    {
        Always.RequiresNotNull(client);
        Always.RequiresNotNull(endpointDescriptor);

        // Event sources are also looked up from the Objects folder by default.
        UANodeDescriptor nodeDescriptor = UAObjectIds.ObjectsFolder;
        return client.BrowseEventSources(endpointDescriptor, nodeDescriptor);
    }

    /// <summary>
    /// Browses event sources from the given node in a UA server at the given endpoint.
    /// </summary>
    /// <remarks>
    /// This method performs the Browse service in OPC UA, with default parameters
    /// (Forward hierarchical reference, includeSubtypes = true, node classes equal to Object,
    /// and with EventNotifier attribute of non-zero value).
    /// </remarks>
    /// <param name="client">IEasyUAClient.</param>
    /// <param name="endpointDescriptor">Endpoint descriptor, identifying the server to use.</param>
    /// <param name="nodeDescriptor">Node to start browsing from.</param>
    [ItemNotNull]
    [NotNull]
    [Throws(typeof(ArgumentNullException))]
    [Throws(typeof(UAException))]
    public static UANodeElementCollection BrowseEventSources([NotNull] this IEasyUAClient client,
        [NotNull] UAEndpointDescriptor endpointDescriptor, [NotNull] UANodeDescriptor nodeDescriptor)
    {
        Always.RequiresNotNull(client);
        Always.RequiresNotNull(endpointDescriptor);
        Always.RequiresNotNull(nodeDescriptor);

        // UABrowseParameters.EventSources holds the filter on the EventNotifier attribute, so the
        // caller never reads that attribute itself.
        return client.Browse(endpointDescriptor, nodeDescriptor, UABrowseParameters.EventSources);
    }

    /// <summary>
    /// Browses method nodes from the given node in a UA server at the given endpoint.
    /// </summary>
    /// <remarks>
    /// This method performs the Browse service in OPC UA, with default parameters
    /// (Forward hierarchical reference, includeSubtypes = true, node classes equal to Method).
    /// </remarks>
    /// <param name="client">IEasyUAClient.</param>
    /// <param name="endpointDescriptor">Endpoint descriptor, identifying the server to use.</param>
    [ItemNotNull]
    [NotNull]
    [Throws(typeof(ArgumentNullException))]
    [Throws(typeof(UAException))]
    public static UANodeElementCollection BrowseMethods([NotNull] this IEasyUAClient client,
        [NotNull] UAEndpointDescriptor endpointDescriptor)
    {
        Always.RequiresNotNull(client);
        Always.RequiresNotNull(endpointDescriptor);

        // Methods are searched below the Objects folder unless a start node is given.
        UANodeDescriptor nodeDescriptor = UAObjectIds.ObjectsFolder;
        return client.BrowseMethods(endpointDescriptor, nodeDescriptor);
    }

    /// <summary>
    /// Browses method nodes from the given node in a UA server at the given endpoint.
    /// </summary>
    /// <remarks>
    /// This method performs the Browse service in OPC UA, with default parameters
    /// (Forward hierarchical reference, includeSubtypes = true, node classes equal to Method).
    /// </remarks>
    /// <param name="client">IEasyUAClient.</param>
    /// <param name="endpointDescriptor">Endpoint descriptor, identifying the server to use.</param>
    /// <param name="nodeDescriptor">Node to start browsing from.</param>
    [ItemNotNull]
    [NotNull]
    [Throws(typeof(ArgumentNullException))]
    [Throws(typeof(UAException))]
    public static UANodeElementCollection BrowseMethods([NotNull] this IEasyUAClient client,
        [NotNull] UAEndpointDescriptor endpointDescriptor, [NotNull] UANodeDescriptor nodeDescriptor)
    {
        Always.RequiresNotNull(client);
        Always.RequiresNotNull(endpointDescriptor);
        Always.RequiresNotNull(nodeDescriptor);

        // Only direct children reached by the parameter set are returned; this call does not walk
        // deeper.
        return client.Browse(endpointDescriptor, nodeDescriptor, UABrowseParameters.Methods);
    }

    /// <summary>
    /// Executes the BrowseMultiple method, throwing an UAException if it does not succeed.
    /// </summary>
    [ItemNotNull]
    [NotNull]
    [Throws(typeof(ArgumentNullException))]
    [Throws(typeof(UAException))]
    public static UANodeElementCollection Browse([NotNull] this IEasyUAClient client,
        [NotNull] UABrowseArguments browseArguments)
    {
        Always.RequiresNotNull(client);
        Always.RequiresNotNull(browseArguments);

        // The single browse is routed through BrowseOne, and so through BrowseMultiple, so the one
        // and many paths share a single code path.
        var singleResult = client.BrowseOne(browseArguments);
        // A failed result has no usable Value; the stored exception is wrapped in a UAException so
        // every caller sees one exception type.
        if (!singleResult.Succeeded)
            throw UAException.Create(singleResult.Exception);
        // Reached only on success, so the [NotNull] contract on the return value rests on the
        // success check above.
        return singleResult.Value;
    }

    /// <summary>
    /// Executes the BrowseMultiple method, throwing an UAException if it does not succeed.
    /// </summary>
    [ItemNotNull]
    [NotNull]
    [Throws(typeof(ArgumentNullException))]
    [Throws(typeof(UAException))]
    public static UANodeElementCollection Browse([NotNull] this IEasyUAClient client,
        [NotNull] UAEndpointDescriptor endpointDescriptor, [NotNull] UANodeDescriptor nodeDescriptor,
        [NotNull] UABrowseParameters browseParameters)
    {
        Always.RequiresNotNull(client);
        Always.RequiresNotNull(endpointDescriptor);
        Always.RequiresNotNull(nodeDescriptor);
        Always.RequiresNotNull(browseParameters);

        // The first constructor argument is passed as null on purpose; the other three carry what
        // the caller supplied.
        return client.Browse(new UABrowseArguments(null, endpointDescriptor, nodeDescriptor, browseParameters));
    }

    /// <summary>
    /// Executes the BrowseMultiple method, throwing an UAException if it does not succeed.
    /// </summary>
    [ItemNotNull]
    [NotNull]
    [Throws(typeof(ArgumentNullException))]
    [Throws(typeof(InvalidEnumArgumentException))]
    [Throws(typeof(UAException))]
    public static UANodeElementCollection Browse([NotNull] this IEasyUAClient client,
        [NotNull] UAEndpointDescriptor endpointDescriptor, [NotNull] UANodeDescriptor nodeDescriptor,
        UANodeClass nodeClasses, [NotNull] UANodeId referenceTypeId)
    {
        // nodeClasses is a value type and so has no null check; the InvalidEnumArgumentException
        // declared on this method covers bad values of it.
        Always.RequiresNotNull(client);
        Always.RequiresNotNull(endpointDescriptor);
        Always.RequiresNotNull(nodeDescriptor);
        Always.RequiresNotNull(referenceTypeId);

        // A fresh UABrowseParameters is built on each call from the node-class mask and reference
        // type ID.
        return client.Browse(
            endpointDescriptor, nodeDescriptor, new UABrowseParameters(nodeClasses, referenceTypeId));
    }

    /// <summary>
    /// Browses notifiers from the given node in a UA server at the given endpoint.
    /// </summary>
    /// <remarks>
    /// This method performs the Browse service in OPC UA, with default parameters
    /// (Forward hierarchical reference, includeSubtypes = true, node classes equal to Variable or Object,
    /// and with EventNotifier attribute of non-zero value).
    /// </remarks>
    /// <param name="client">IEasyUAClient.</param>
    /// <param name="endpointDescriptor">Endpoint descriptor, identifying the server to use.</param>
    [ItemNotNull]
    [NotNull]
    [Throws(typeof(ArgumentNullException))]
    [Throws(typeof(UAException))]
    public static UANodeElementCollection BrowseNotifiers([NotNull] this IEasyUAClient client,
        [NotNull] UAEndpointDescriptor endpointDescriptor)
    {
        Always.RequiresNotNull(client);
        Always.RequiresNotNull(endpointDescriptor);

        // Notifiers are looked up from the Objects folder when no start node is given.
        UANodeDescriptor nodeDescriptor = UAObjectIds.ObjectsFolder;
        return client.BrowseNotifiers(endpointDescriptor, nodeDescriptor);
    }

    /// <summary>
    /// Browses notifiers from the given node in a UA server at the given endpoint.
    /// </summary>
    /// <remarks>
    /// This method performs the Browse service in OPC UA, with default parameters
    /// (Forward hierarchical reference, includeSubtypes = true, node classes equal to Variable or Object,
    /// and with EventNotifier attribute of non-zero value).
    /// </remarks>
    /// <param name="client">IEasyUAClient.</param>
    /// <param name="endpointDescriptor">Endpoint descriptor, identifying the server to use.</param>
    /// <param name="nodeDescriptor">Node to start browsing from.</param>
    [ItemNotNull]
    [NotNull]
    [Throws(typeof(ArgumentNullException))]
    [Throws(typeof(UAException))]
    public static UANodeElementCollection BrowseNotifiers([NotNull] this IEasyUAClient client,
        [NotNull] UAEndpointDescriptor endpointDescriptor, [NotNull] UANodeDescriptor nodeDescriptor)
    {
        Always.RequiresNotNull(client);
        Always.RequiresNotNull(endpointDescriptor);
        Always.RequiresNotNull(nodeDescriptor);

        // UABrowseParameters.Notifiers holds the filter; the doc remarks above describe it.
        return client.Browse(endpointDescriptor, nodeDescriptor, UABrowseParameters.Notifiers);
    }

    /// <summary>
    /// Browses objects from the given node in a UA server at the given endpoint.
    /// </summary>
    /// <remarks>
    /// This method performs the Browse service in OPC UA, with default parameters
    /// (Forward hierarchical reference, includeSubtypes = true, node classes equal to Object).
    /// </remarks>
    /// <param name="client">IEasyUAClient.</param>
    /// <param name="endpointDescriptor">Endpoint descriptor, identifying the server to use.</param>
    [ItemNotNull]
    [NotNull]
    [Throws(typeof(ArgumentNullException))]
    [Throws(typeof(UAException))]
    public static UANodeElementCollection BrowseObjects([NotNull] this IEasyUAClient client,
        [NotNull] UAEndpointDescriptor endpointDescriptor)
    {
        Always.RequiresNotNull(client);
        Always.RequiresNotNull(endpointDescriptor);

        // Objects are browsed from the Objects folder by default.
        UANodeDescriptor nodeDescriptor = UAObjectIds.ObjectsFolder;
        return client.BrowseObjects(endpointDescriptor, nodeDescriptor);
    }

    /// <summary>
    /// Browses objects from the given node in a UA server at the given endpoint.
    /// </summary>
    /// <remarks>
    /// This method performs the Browse service in OPC UA, with default parameters
    /// (Forward hierarchical reference, includeSubtypes = true, node classes equal to Object).
    /// </remarks>
    /// <param name="client">IEasyUAClient.</param>
    /// <param name="endpointDescriptor">Endpoint descriptor, identifying the server to use.</param>
    /// <param name="nodeDescriptor">Node to start browsing from.</param>
    [ItemNotNull]
    [NotNull]
    [Throws(typeof(ArgumentNullException))]
    [Throws(typeof(UAException))]
    public static UANodeElementCollection BrowseObjects([NotNull] this IEasyUAClient client,
        [NotNull] UAEndpointDescriptor endpointDescriptor, [NotNull] UANodeDescriptor nodeDescriptor)
    {
        Always.RequiresNotNull(client);
        Always.RequiresNotNull(endpointDescriptor);
        Always.RequiresNotNull(nodeDescriptor);

        // Only nodes allowed by UABrowseParameters.Objects are returned.
        return client.Browse(endpointDescriptor, nodeDescriptor, UABrowseParameters.Objects);
    }

    /// <summary>
    /// Browses ObjectTypes from the given node in a UA server at the given endpoint.
    /// </summary>
    /// <remarks>
    /// This method performs the Browse service in OPC UA, with default parameters
    /// (Forward hierarchical reference, includeSubtypes = true, node classes equal to ObjectType).
    /// </remarks>
    /// <param name="client">IEasyUAClient.</param>
    /// <param name="endpointDescriptor">Endpoint descriptor, identifying the server to use.</param>
    [ItemNotNull]
    [NotNull]
    [Throws(typeof(ArgumentNullException))]
    [Throws(typeof(UAException))]
    public static UANodeElementCollection BrowseObjectTypes([NotNull] this IEasyUAClient client,
        [NotNull] UAEndpointDescriptor endpointDescriptor)
    {
        Always.RequiresNotNull(client);
        Always.RequiresNotNull(endpointDescriptor);

        // Unlike the other default overloads, this one starts from the ObjectTypes folder, because
        // type nodes are kept under that folder and not under Objects.
        UANodeDescriptor nodeDescriptor = UAObjectIds.ObjectTypesFolder;
        return client.BrowseObjectTypes(endpointDescriptor, nodeDescriptor);
    }

    /// <summary>
    /// Browses ObjectTypes from the given node in a UA server at the given endpoint.
    /// </summary>
    /// <remarks>
    /// This method performs the Browse service in OPC UA, with default parameters
    /// (Forward hierarchical reference, includeSubtypes = true, node class of ObjectType).
    /// </remarks>
    /// <param name="client">IEasyUAClient.</param>
    /// <param name="endpointDescriptor">Endpoint descriptor, identifying the server to use.</param>
    /// <param name="nodeDescriptor">Node to start browsing from.</param>
    [ItemNotNull]
    [NotNull]
    [Throws(typeof(ArgumentNullException))]
    [Throws(typeof(UAException))]
    public static UANodeElementCollection BrowseObjectTypes([NotNull] this IEasyUAClient client,
        [NotNull] UAEndpointDescriptor endpointDescriptor, [NotNull] UANodeDescriptor nodeDescriptor)
    {
        Always.RequiresNotNull(client);
        Always.RequiresNotNull(endpointDescriptor);
        Always.RequiresNotNull(nodeDescriptor);

        // Passing a start node other than a type folder is allowed, but the ObjectType class
        // filter still applies.
        return client.Browse(endpointDescriptor, nodeDescriptor, UABrowseParameters.ObjectTypes);
    }

    /// <summary>
    /// Call BrowseMultiple with single result.
    /// </summary>
    [NotNull]
    [Throws(typeof(ArgumentNullException))]
    public static UANodeElementCollectionResult BrowseOne([NotNull] this IEasyUAClient client,
        [NotNull] UABrowseArguments browseArguments)
    {
        // Unlike Browse, this method does not throw on a failed operation; the caller must check
        // Succeeded on the result it gets back.
        Always.RequiresNotNull(client);
        Always.RequiresNotNull(browseArguments);

        // A one-element array is passed, and index 0 is read, on the assumption that
        // BrowseMultiple returns one result for each argument, in order.
        return client.BrowseMultiple(new[] { browseArguments })[0];
    }

    /// <summary>
    /// Call BrowseMultiple with single result.
    /// </summary>
    [NotNull]
    [Throws(typeof(ArgumentNullException))]
    public static UANodeElementCollectionResult BrowseOne([NotNull] this IEasyUAClient client,
        [NotNull] UAEndpointDescriptor endpointDescriptor, [NotNull] UANodeDescriptor nodeDescriptor,
        [NotNull] UABrowseParameters browseParameters)
    {
        Always.RequiresNotNull(client);
        Always.RequiresNotNull(endpointDescriptor);
        Always.RequiresNotNull(nodeDescriptor);
        Always.RequiresNotNull(browseParameters);

        // This overload uses the three-argument UABrowseArguments constructor, whereas Browse
        // above uses the four-argument one with a leading null.
        return client.BrowseOne(new UABrowseArguments(endpointDescriptor, nodeDescriptor, browseParameters));
    }

    /// <summary>
    /// Browses properties from the given node in a UA server at the given endpoint.
    /// </summary>
    /// <remarks>
    /// This method performs the Browse service in OPC UA, with default parameters
    /// (Forward hierarchical reference, includeSubtypes = true, node classes equal to Variable).
    /// </remarks>
    /// <param name="client">IEasyUAClient.</param>
    /// <param name="endpointDescriptor">Endpoint descriptor, identifying the server to use.</param>
    [ItemNotNull]
    [NotNull]
    [Throws(typeof(ArgumentNullException))]
    [Throws(typeof(UAException))]
    public static UANodeElementCollection BrowseProperties([NotNull] this IEasyUAClient client,
        [NotNull] UAEndpointDescriptor endpointDescriptor)
    {
        Always.RequiresNotNull(client);
        Always.RequiresNotNull(endpointDescriptor);

        // Properties are looked up from the Objects folder when no start node is given.
        UANodeDescriptor nodeDescriptor = UAObjectIds.ObjectsFolder;
        return client.BrowseProperties(endpointDescriptor, nodeDescriptor);
    }

    /// <summary>
    /// Browses properties from the given node in a UA server at the given endpoint.
    /// </summary>
    /// <remarks>
    /// This method performs the Browse service in OPC UA, with default parameters
    /// (Forward hierarchical reference, includeSubtypes = true, node classes equal to Variable).
    /// </remarks>
    /// <param name="client">IEasyUAClient.</param>
    /// <param name="endpointDescriptor">Endpoint descriptor, identifying the server to use.</param>
    /// <param name="nodeDescriptor">Node to start browsing from.</param>
    [ItemNotNull]
    [NotNull]
    [Throws(typeof(ArgumentNullException))]
    [Throws(typeof(UAException))]
    public static UANodeElementCollection BrowseProperties([NotNull] this IEasyUAClient client,
        [NotNull] UAEndpointDescriptor endpointDescriptor, [NotNull] UANodeDescriptor nodeDescriptor)
    {
        Always.RequiresNotNull(client);
        Always.RequiresNotNull(endpointDescriptor);
        Always.RequiresNotNull(nodeDescriptor);

        // UABrowseParameters.Properties chooses which Variable references count as properties.
        return client.Browse(endpointDescriptor, nodeDescriptor, UABrowseParameters.Properties);
    }

    /// <summary>
    /// Browses variable nodes from the given node in a UA server at the given endpoint.
    /// </summary>
    /// <remarks>
    /// This method performs the Browse service in OPC UA, with default parameters
    /// (Forward hierarchical reference, includeSubtypes = true, node classes equal to Variable).
    /// </remarks>
    /// <param name="client">IEasyUAClient.</param>
    /// <param name="endpointDescriptor">Endpoint descriptor, identifying the server to use.</param>
    [ItemNotNull]
    [NotNull]
    [Throws(typeof(ArgumentNullException))]
    [Throws(typeof(UAException))]
    public static UANodeElementCollection BrowseVariables([NotNull] this IEasyUAClient client,
        [NotNull] UAEndpointDescriptor endpointDescriptor)
    {
        Always.RequiresNotNull(client);
        Always.RequiresNotNull(endpointDescriptor);

        // Variables are browsed from the Objects folder by default.
        UANodeDescriptor nodeDescriptor = UAObjectIds.ObjectsFolder;
        return client.BrowseVariables(endpointDescriptor, nodeDescriptor);
    }

    /// <summary>
    /// Browses variable nodes from the given node in a UA server at the given endpoint.
    /// </summary>
    /// <remarks>
    /// This method performs the Browse service in OPC UA, with default parameters
    /// (Forward hierarchical reference, includeSubtypes = true, node classes equal to Variable).
    /// </remarks>
    /// <param name="client">IEasyUAClient.</param>
    /// <param name="endpointDescriptor">Endpoint descriptor, identifying the server to use.</param>
    /// <param name="nodeDescriptor">Node to start browsing from.</param>
    [ItemNotNull]
    [NotNull]
    [Throws(typeof(ArgumentNullException))]
    [Throws(typeof(UAException))]
    public static UANodeElementCollection BrowseVariables([NotNull] this IEasyUAClient client,
        [NotNull] UAEndpointDescriptor endpointDescriptor, [NotNull] UANodeDescriptor nodeDescriptor)
    {
        Always.RequiresNotNull(client);
        Always.RequiresNotNull(endpointDescriptor);
        Always.RequiresNotNull(nodeDescriptor);

        // Differs from BrowseDataVariables only in the parameter set,
        // UABrowseParameters.Variables.
        return client.Browse(endpointDescriptor, nodeDescriptor, UABrowseParameters.Variables);
    }
}
