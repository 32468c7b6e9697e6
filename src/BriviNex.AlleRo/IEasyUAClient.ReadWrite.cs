using System;
using System.ComponentModel;
using System.Linq;
using System.Threading.Tasks;
using JetBrains.Annotations;
using Microsoft.Extensions.DependencyInjection;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Collections.Generic.Internal;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Internal;
using BriviNex.BaseLib.OperationModel;
using BriviNex.BaseLib.Utilities.Internal;
using BriviNex.EasyOpc.UA.AddressSpace;
using BriviNex.EasyOpc.UA.OperationModel;
using BriviNex.BaseLib;
using BriviNex.BaseLib.Collections.Generic;

namespace BriviNex.EasyOpc.UA;

public static partial class IEasyUAClientExtension
{
    /// <summary>
    /// Reads value and associated metadata from a target node in a UA server.
    /// </summary>
    /// <param name="client">IEasyUAClient.</param>
    /// <param name="endpointDescriptor">Endpoint descriptor, identifying the server to use.</param>
    /// <param name="nodeDescriptor">Node descriptor, identifying the target node.</param>
    /// <returns>The value and associated data.</returns>
    /// <exception cref="System.ArgumentNullException"><paramref name="client" />, <paramref name="endpointDescriptor" />
    /// or <paramref name="nodeDescriptor" /> is a null reference.</exception>
    /// <exception cref="UAException">The reading failed with a UA error.</exception>
    [Throws(typeof(ArgumentNullException))]
    [Throws(typeof(UAException))]
    [NotNull]
    public static UAAttributeData Read([NotNull] this IEasyUAClient client,
        [NotNull] UAEndpointDescriptor endpointDescriptor, [NotNull] UANodeDescriptor nodeDescriptor)
    {
        Always.RequiresNotNull(client);
        Always.RequiresNotNull(endpointDescriptor);
        Always.RequiresNotNull(nodeDescriptor);

        // The two-argument constructor relies on the defaults of UAReadArguments for the attribute
        // and index range.
        var readArguments = new UAReadArguments(endpointDescriptor, nodeDescriptor);

        return client.Read(readArguments);
    }

    /// <summary>
    /// Reads an attribute and associated metadata from a target node in a UA server.
    /// </summary>
    /// <param name="client">IEasyUAClient.</param>
    /// <param name="endpointDescriptor">Endpoint descriptor, identifying the server to use.</param>
    /// <param name="nodeDescriptor">Node descriptor, identifying the target node.</param>
    /// <param name="attributeId">Attribute ID.</param>
    /// <returns>The value and associated data.</returns>
    /// <exception cref="ArgumentNullException"><paramref name="client" />, <paramref name="endpointDescriptor" />
    /// or <paramref name="nodeDescriptor" /> is a null reference.</exception>
    /// <exception cref="InvalidEnumArgumentException">Not a valid value of <paramref name="attributeId" />.</exception>
    /// <exception cref="UAException">The reading failed with a UA error.</exception>
    [Throws(typeof(ArgumentNullException))]
    [Throws(typeof(InvalidEnumArgumentException))]
    [Throws(typeof(UAException))]
    [NotNull]
    public static UAAttributeData Read([NotNull] this IEasyUAClient client,
        [NotNull] UAEndpointDescriptor endpointDescriptor, [NotNull] UANodeDescriptor nodeDescriptor,
        UAAttributeId attributeId)
    {
        Always.RequiresNotNull(client);
        Always.RequiresNotNull(endpointDescriptor);
        Always.RequiresNotNull(nodeDescriptor);

        // An empty index range list means the whole attribute is read.
        var readArguments = new UAReadArguments(endpointDescriptor, nodeDescriptor, attributeId, UAIndexRangeList.Empty);

        return client.Read(readArguments);
    }

    /// <summary>
    /// Reads an indexed value and associated metadata from a target node in a UA server.
    /// </summary>
    /// <param name="client">IEasyUAClient.</param>
    /// <param name="endpointDescriptor">Endpoint descriptor, identifying the server to use.</param>
    /// <param name="nodeDescriptor">Node descriptor, identifying the target node.</param>
    /// <param name="indexRangeList">Index range list.</param>
    /// <returns>The value and associated data.</returns>
    /// <exception cref="ArgumentNullException"><paramref name="client" />, <paramref name="endpointDescriptor" />
    /// or <paramref name="nodeDescriptor" /> is a null reference.</exception>
    /// <exception cref="UAException">The reading failed with a UA error.</exception>
    [Throws(typeof(ArgumentNullException))]
    [Throws(typeof(UAException))]
    [NotNull]
    public static UAAttributeData Read([NotNull] this IEasyUAClient client,
        [NotNull] UAEndpointDescriptor endpointDescriptor, [NotNull] UANodeDescriptor nodeDescriptor,
        [ItemNotNull, NotNull] UAIndexRangeList indexRangeList)
    {
        Always.RequiresNotNull(client);
        Always.RequiresNotNull(endpointDescriptor);
        Always.RequiresNotNull(nodeDescriptor);
        Always.RequiresAllNotNull(indexRangeList);

        // An index range is given only for the Value attribute here; for other attributes use the
        // readParameters overload.
        var readArguments =
            new UAReadArguments(endpointDescriptor, nodeDescriptor, UAAttributeId.Value, indexRangeList);

        return client.Read(readArguments);
    }

    /// <summary>
    /// Reads an indexed attribute and associated metadata from a target node in a UA server.
    /// </summary>
    /// <param name="client">IEasyUAClient.</param>
    /// <param name="endpointDescriptor">Endpoint descriptor, identifying the server to use.</param>
    /// <param name="nodeDescriptor">Node descriptor, identifying the target node.</param>
    /// <param name="readParameters">Read parameters.</param>
    /// <returns>The value and associated data.</returns>
    /// <exception cref="ArgumentNullException"><paramref name="client" />, <paramref name="endpointDescriptor" />
    /// or <paramref name="nodeDescriptor" /> is a null reference.</exception>
    /// <exception cref="UAException">The reading failed with a UA error.</exception>
    [Throws(typeof(ArgumentNullException))]
    [Throws(typeof(UAException))]
    [NotNull]
    public static UAAttributeData Read([NotNull] this IEasyUAClient client,
        [NotNull] UAEndpointDescriptor endpointDescriptor, [NotNull] UANodeDescriptor nodeDescriptor,
        [NotNull] UAReadParameters readParameters)
    {
        Always.RequiresNotNull(client);
        Always.RequiresNotNull(endpointDescriptor);
        Always.RequiresNotNull(nodeDescriptor);
        Always.RequiresNotNull(readParameters);

        var readArguments = new UAReadArguments(endpointDescriptor, nodeDescriptor, readParameters);

        return client.Read(readArguments);
    }

    /// <summary>
    /// Reads value and associated metadata from a target node in a UA server.
    /// </summary>
    /// <param name="client">IEasyUAClient.</param>
    /// <param name="nodeArguments">Node arguments.</param>
    /// <returns>The value and associated data.</returns>
    /// <exception cref="ArgumentNullException"><paramref name="client" /> or <paramref name="nodeArguments" />
    /// is a null reference.</exception>
    /// <exception cref="UAException">The reading failed with a UA error.</exception>
    [Throws(typeof(ArgumentNullException))]
    [Throws(typeof(UAException))]
    [NotNull]
    public static UAAttributeData Read([NotNull] this IEasyUAClient client,
        [NotNull] UANodeArguments nodeArguments)
    {
        Always.RequiresNotNull(client);
        Always.RequiresNotNull(nodeArguments);

        // Node arguments may carry their own endpoint and node, so no descriptors are checked
        // here.
        var readArguments = new UAReadArguments(nodeArguments);

        return client.Read(readArguments);
    }

    /// <summary>
    /// Reads an attribute and associated metadata from a target node in a UA server.
    /// </summary>
    /// <param name="client">IEasyUAClient.</param>
    /// <param name="nodeArguments">Node arguments.</param>
    /// <param name="attributeId">Attribute ID.</param>
    /// <returns>The value and associated data.</returns>
    /// <exception cref="ArgumentNullException"><paramref name="client" /> or <paramref name="nodeArguments" />
    /// is a null reference.</exception>
    /// <exception cref="InvalidEnumArgumentException">Not a valid value of <paramref name="attributeId" />.</exception>
    /// <exception cref="UAException">The reading failed with a UA error.</exception>
    [Throws(typeof(ArgumentNullException))]
    [Throws(typeof(InvalidEnumArgumentException))]
    [Throws(typeof(UAException))]
    [NotNull]
    public static UAAttributeData Read([NotNull] this IEasyUAClient client,
        [NotNull] UANodeArguments nodeArguments, UAAttributeId attributeId)
    {
        Always.RequiresNotNull(client);
        Always.RequiresNotNull(nodeArguments);

        var readArguments = new UAReadArguments(nodeArguments, attributeId);

        return client.Read(readArguments);
    }

    /// <summary>
    /// Reads an indexed value and associated metadata from a target node in a UA server.
    /// </summary>
    /// <param name="client">IEasyUAClient.</param>
    /// <param name="nodeArguments">Node arguments.</param>
    /// <param name="indexRangeList">Index range list.</param>
    /// <returns>The value and associated data.</returns>
    /// <exception cref="ArgumentNullException"><paramref name="client" /> or <paramref name="nodeArguments" />
    /// is a null reference.</exception>
    /// <exception cref="UAException">The reading failed with a UA error.</exception>
    [Throws(typeof(ArgumentNullException))]
    [Throws(typeof(UAException))]
    [NotNull]
    public static UAAttributeData Read([NotNull] this IEasyUAClient client,
        [NotNull] UANodeArguments nodeArguments, [ItemNotNull, NotNull] UAIndexRangeList indexRangeList)
    {
        Always.RequiresNotNull(client);
        Always.RequiresNotNull(nodeArguments);
        Always.RequiresAllNotNull(indexRangeList);

        // The index range is added by building UAAttributeArguments around the node arguments.
        var readArguments = new UAReadArguments(
            new UAAttributeArguments(nodeArguments, indexRangeList));

        return client.Read(readArguments);
    }

    /// <summary>
    /// Reads an indexed attribute and associated metadata from a target node in a UA server.
    /// </summary>
    /// <param name="client">IEasyUAClient.</param>
    /// <param name="nodeArguments">Node arguments.</param>
    /// <param name="readParameters">Read parameters.</param>
    /// <returns>The value and associated data.</returns>
    /// <exception cref="ArgumentNullException"><paramref name="client" /> or <paramref name="nodeArguments" />
    /// is a null reference.</exception>
    /// <exception cref="UAException">The reading failed with a UA error.</exception>
    [Throws(typeof(ArgumentNullException))]
    [Throws(typeof(UAException))]
    [NotNull]
    public static UAAttributeData Read([NotNull] this IEasyUAClient client,
        [NotNull] UANodeArguments nodeArguments, [NotNull] UAReadParameters readParameters)
    {
        Always.RequiresNotNull(client);
        Always.RequiresNotNull(nodeArguments);
        Always.RequiresNotNull(readParameters);

        var readArguments = new UAReadArguments(nodeArguments, readParameters);

        return client.Read(readArguments);
    }

    /// <summary>
    /// Calls ReadMultiple method with single read arguments and
    /// throws an UAException if the operation does not succeed.
    /// </summary>
    /// <param name="client">IEasyUAClient.</param>
    /// <param name="readArguments">Read arguments.</param>
    /// <returns>The value and associated data.</returns>
    /// <exception cref="ArgumentNullException"><paramref name="client" /> or <paramref name="readArguments" />
    /// is a null reference.</exception>
    /// <exception cref="UAException">The reading failed with a UA error.</exception>
    [Throws(typeof(ArgumentNullException))]
    [Throws(typeof(UAException))]
    [NotNull]
    public static UAAttributeData Read([NotNull] this IEasyUAClient client,
        [NotNull] UAReadArguments readArguments)
    {
        Always.RequiresNotNull(client);
        Always.RequiresNotNull(readArguments);

        // Read
        var singleResult = client.ReadMultiple(new[] {readArguments})[0];

        // Check success
        UAException.CheckSuccess(singleResult);

        // Extract the value
        return singleResult.AttributeData;
    }

    /// <summary>
    /// Reads the given attribute IDs from the given node in a UA server.
    /// </summary>
    /// <param name="client">IEasyUAClient.</param>
    /// <param name="endpointDescriptor">Endpoint descriptor, identifying the server to use.</param>
    /// <param name="nodeDescriptor">Node descriptor, identifying the target node.</param>
    /// <param name="attributeIdArray">Array of attribute IDs.</param>
    /// <returns>Array of values and associated data, corresponding to <paramref name="attributeIdArray" />.</returns>
    [ItemNotNull, NotNull]
    [Throws(typeof(ArgumentNullException))]
    public static UAAttributeDataResult[] ReadMultiple([NotNull] this IEasyUAClient client,
        [NotNull] UAEndpointDescriptor endpointDescriptor, [NotNull] UANodeDescriptor nodeDescriptor,
        [NotNull] UAAttributeId[] attributeIdArray)
    {
        Always.RequiresNotNull(client);
        Always.RequiresNotNull(endpointDescriptor);
        Always.RequiresNotNull(nodeDescriptor);
        Always.RequiresNotNull(attributeIdArray);

        // One read per attribute ID, all for the same node, in the order of the input array.
        var readArgumentsArray =
            attributeIdArray.Select(id => new UAReadArguments(endpointDescriptor, nodeDescriptor, id)).ToArray();

        // Unlike Read, this returns results for each item and does not throw on a failure, so each
        // result must be checked.
        return client.ReadMultiple(readArgumentsArray);
    }

    /// <summary>
    /// Reads value and associated metadata from an element of the given array of nodes.
    /// </summary>
    /// <param name="client">IEasyUAClient.</param>
    /// <param name="endpointDescriptor">Endpoint descriptor, identifying the server to use.</param>
    /// <param name="nodeDescriptorArray">Array of node descriptors.</param>
    /// <returns>Array of values and associated data, corresponding to <paramref name="nodeDescriptorArray" />.
    /// </returns>
    [ItemNotNull, NotNull]
    [Throws(typeof(ArgumentNullException))]
    public static UAAttributeDataResult[] ReadMultiple([NotNull] this IEasyUAClient client,
        [NotNull] UAEndpointDescriptor endpointDescriptor,
        [ItemNotNull, NotNull] UANodeDescriptor[] nodeDescriptorArray)
    {
        Always.RequiresNotNull(client);
        Always.RequiresNotNull(endpointDescriptor);
        Always.RequiresAllNotNull(nodeDescriptorArray);

        // One read per node descriptor, in input order, all against the same endpoint.
        var readArgumentsArray =
            nodeDescriptorArray.Select(descriptor => new UAReadArguments(endpointDescriptor, descriptor)).ToArray();

        return client.ReadMultiple(readArgumentsArray);
    }

    /// <summary>
    /// Reads multiple values and associated metadata using the given array of read arguments.
    /// </summary>
    /// <param name="client">IEasyUAClient.</param>
    /// <param name="readArgumentsArray">Read arguments.</param>
    /// <returns>Array of result objects with values and associated data, corresponding to
    /// <paramref name="readArgumentsArray" />.</returns>
    [ItemNotNull, NotNull]
    [Throws(typeof(ArgumentNullException))]
    public static ValueResult[] ReadMultipleValues([NotNull] this IEasyUAClient client,
        [ItemNotNull, NotNull] UAReadArguments[] readArgumentsArray)
    {
        Always.RequiresNotNull(client);
        Always.RequiresAllNotNull(readArgumentsArray);

        // Reads everything in one batch, then turns each result into a ValueResult.
        var attributeDataResultArray = client.ReadMultiple(readArgumentsArray);
        var count = attributeDataResultArray.Length;
        var valueResultArray = new ValueResult[count];
        // The conversion runs in parallel. Each iteration writes only its own index, so no locking
        // is needed and the output order matches the input.
        Parallel.For(0, count, i =>
        {
            var result = attributeDataResultArray[i];
            // A good result becomes a value. Any exception goes through TransformException
            // together with the arguments of that item.
            valueResultArray[i] =
                result.ToGoodValueResult(exception =>
                TransformException(FunctionalList.One(exception), client, readArgumentsArray[i],
                    readArgumentsArray.Length));
        });
        return valueResultArray;
    }

    /// <summary>
    /// Reads the given attribute IDs from the given node in a UA server.
    /// </summary>
    /// <param name="client">IEasyUAClient.</param>
    /// <param name="endpointDescriptor">Endpoint descriptor, identifying the server to use.</param>
    /// <param name="nodeDescriptor">Node descriptor, identifying the target node.</param>
    /// <param name="attributeIdArray">Array of attribute IDs.</param>
    /// <returns>Array of result objects with values and associated data, corresponding to
    /// <paramref name="attributeIdArray" />.</returns>
    [ItemNotNull, NotNull]
    [Throws(typeof(ArgumentNullException))]
    public static ValueResult[] ReadMultipleValues([NotNull] this IEasyUAClient client,
        [NotNull] UAEndpointDescriptor endpointDescriptor, [NotNull] UANodeDescriptor nodeDescriptor,
        [NotNull] UAAttributeId[] attributeIdArray)
    {
        Always.RequiresNotNull(client);
        Always.RequiresNotNull(endpointDescriptor);
        Always.RequiresNotNull(nodeDescriptor);
        Always.RequiresNotNull(attributeIdArray);

        var readArgumentsArray =
            attributeIdArray.Select(id => new UAReadArguments(endpointDescriptor, nodeDescriptor, id)).ToArray();

        // Shares the conversion and exception handling of the array overload.
        return client.ReadMultipleValues(readArgumentsArray);
    }

    /// <summary>
    /// Reads value and associated metadata from an element of the given array of nodes.
    /// </summary>
    /// <param name="client">IEasyUAClient.</param>
    /// <param name="endpointDescriptor">Endpoint descriptor, identifying the server to use.</param>
    /// <param name="nodeDescriptorArray">Array of node descriptors.</param>
    /// <returns>Array of result objects with values and associated data, corresponding to
    /// <paramref name="nodeDescriptorArray" />.</returns>
    [ItemNotNull, NotNull]
    [Throws(typeof(ArgumentNullException))]
    public static ValueResult[] ReadMultipleValues([NotNull] this IEasyUAClient client,
        [NotNull] UAEndpointDescriptor endpointDescriptor,
        [NotNull] [ItemNotNull] UANodeDescriptor[] nodeDescriptorArray)
    {
        Always.RequiresNotNull(client);
        Always.RequiresNotNull(endpointDescriptor);
        Always.RequiresAllNotNull(nodeDescriptorArray);

        var readArgumentsArray =
            nodeDescriptorArray.Select(descriptor => new UAReadArguments(endpointDescriptor, descriptor)).ToArray();

        // Results line up by index with nodeDescriptorArray.
        return client.ReadMultipleValues(readArgumentsArray);
    }

    /// <summary>
    /// Reads value and associated metadata from a target node in a UA server.
    /// </summary>
    /// <param name="client">IEasyUAClient.</param>
    /// <param name="endpointDescriptor">Endpoint descriptor, identifying the server to use.</param>
    /// <param name="nodeDescriptor">Node descriptor, identifying the target node.</param>
    /// <returns>The value.</returns>
    /// <exception cref="System.ArgumentNullException"><paramref name="client" />, <paramref name="endpointDescriptor" />
    /// or <paramref name="nodeDescriptor" /> is a null reference.</exception>
    /// <exception cref="UAException">The reading failed with a UA error.</exception>
    [Throws(typeof(ArgumentNullException))]
    [Throws(typeof(UAException))]
    [CanBeNull]
    public static object ReadValue([NotNull] this IEasyUAClient client,
        [NotNull] UAEndpointDescriptor endpointDescriptor, [NotNull] UANodeDescriptor nodeDescriptor)
    {
        Always.RequiresNotNull(client);
        Always.RequiresNotNull(endpointDescriptor);
        Always.RequiresNotNull(nodeDescriptor);

        var readArguments = new UAReadArguments(endpointDescriptor, nodeDescriptor);

        // Goes through the single ReadValue below, which throws on failure.
        return client.ReadValue(readArguments);
    }

    /// <summary>
    /// Reads an attribute value and associated metadata from a target node in a UA server.
    /// </summary>
    /// <param name="client">IEasyUAClient.</param>
    /// <param name="endpointDescriptor">Endpoint descriptor, identifying the server to use.</param>
    /// <param name="nodeDescriptor">Node descriptor, identifying the target node.</param>
    /// <param name="attributeId">Attribute ID.</param>
    /// <returns>The value.</returns>
    /// <exception cref="ArgumentNullException"><paramref name="client" />, <paramref name="endpointDescriptor" />
    /// or <paramref name="nodeDescriptor" /> is a null reference.</exception>
    /// <exception cref="InvalidEnumArgumentException">Not a valid value of <paramref name="attributeId" />.</exception>
    /// <exception cref="UAException">The reading failed with a UA error.</exception>
    [Throws(typeof(ArgumentNullException))]
    [Throws(typeof(InvalidEnumArgumentException))]
    [Throws(typeof(UAException))]
    [CanBeNull]
    public static object ReadValue([NotNull] this IEasyUAClient client,
        [NotNull] UAEndpointDescriptor endpointDescriptor, [NotNull] UANodeDescriptor nodeDescriptor,
        UAAttributeId attributeId)
    {
        Always.RequiresNotNull(client);
        Always.RequiresNotNull(endpointDescriptor);
        Always.RequiresNotNull(nodeDescriptor);

        // Uses the three-argument constructor with no index range.
        var readArguments = new UAReadArguments(endpointDescriptor, nodeDescriptor, attributeId);

        return client.ReadValue(readArguments);
    }

    /// <summary>
    /// Reads an indexed value from a target node in a UA server.
    /// </summary>
    /// <param name="client">IEasyUAClient.</param>
    /// <param name="endpointDescriptor">Endpoint descriptor, identifying the server to use.</param>
    /// <param name="nodeDescriptor">Node descriptor, identifying the target node.</param>
    /// <param name="indexRangeList">Index range list.</param>
    /// <returns>The value.</returns>
    /// <exception cref="ArgumentNullException"><paramref name="client" />, <paramref name="endpointDescriptor" />
    /// or <paramref name="nodeDescriptor" /> is a null reference.</exception>
    /// <exception cref="UAException">The reading failed with a UA error.</exception>
    [Throws(typeof(ArgumentNullException))]
    [Throws(typeof(UAException))]
    [CanBeNull]
    public static object ReadValue([NotNull] this IEasyUAClient client,
        [NotNull] UAEndpointDescriptor endpointDescriptor, [NotNull] UANodeDescriptor nodeDescriptor,
        [ItemNotNull, NotNull] UAIndexRangeList indexRangeList)
    {
        Always.RequiresNotNull(client);
        Always.RequiresNotNull(endpointDescriptor);
        Always.RequiresNotNull(nodeDescriptor);
        Always.RequiresAllNotNull(indexRangeList);

        // Only the Value attribute is read, with the range applied.
        var readArguments =
            new UAReadArguments(endpointDescriptor, nodeDescriptor, UAAttributeId.Value, indexRangeList);

        return client.ReadValue(readArguments);
    }

    /// <summary>
    /// Reads an attribute value from a target node in a UA server.
    /// </summary>
    /// <param name="client">IEasyUAClient.</param>
    /// <param name="endpointDescriptor">Endpoint descriptor, identifying the server to use.</param>
    /// <param name="nodeDescriptor">Node descriptor, identifying the target node.</param>
    /// <param name="readParameters">Read parameters.</param>
    /// <returns>The value.</returns>
    /// <exception cref="ArgumentNullException"><paramref name="client" />, <paramref name="endpointDescriptor" />
    /// or <paramref name="nodeDescriptor" /> is a null reference.</exception>
    /// <exception cref="UAException">The reading failed with a UA error.</exception>
    [Throws(typeof(ArgumentNullException))]
    [Throws(typeof(UAException))]
    [CanBeNull]
    public static object ReadValue([NotNull] this IEasyUAClient client,
        [NotNull] UAEndpointDescriptor endpointDescriptor, [NotNull] UANodeDescriptor nodeDescriptor,
        [NotNull] UAReadParameters readParameters)
    {
        Always.RequiresNotNull(client);
        Always.RequiresNotNull(endpointDescriptor);
        Always.RequiresNotNull(nodeDescriptor);
        Always.RequiresNotNull(readParameters);

        var readArguments = new UAReadArguments(endpointDescriptor, nodeDescriptor, readParameters);

        return client.ReadValue(readArguments);
    }

    /// <summary>
    /// Reads value and associated metadata from a target node in a UA server.
    /// </summary>
    /// <param name="client">IEasyUAClient.</param>
    /// <param name="nodeArguments">Node arguments.</param>
    /// <returns>The value.</returns>
    /// <exception cref="ArgumentNullException"><paramref name="client" /> or <paramref name="nodeArguments" />
    /// is a null reference.</exception>
    /// <exception cref="UAException">The reading failed with a UA error.</exception>
    [Throws(typeof(ArgumentNullException))]
    [Throws(typeof(UAException))]
    [CanBeNull]
    public static object ReadValue([NotNull] this IEasyUAClient client,
        [NotNull] UANodeArguments nodeArguments)
    {
        Always.RequiresNotNull(client);
        Always.RequiresNotNull(nodeArguments);

        var readArguments = new UAReadArguments(nodeArguments);

        return client.ReadValue(readArguments);
    }

    /// <summary>
    /// Reads an attribute value from a target node in a UA server.
    /// </summary>
    /// <param name="client">IEasyUAClient.</param>
    /// <param name="nodeArguments">Node arguments.</param>
    /// <param name="attributeId">Attribute ID.</param>
    /// <returns>The value.</returns>
    /// <exception cref="ArgumentNullException"><paramref name="client" /> or <paramref name="nodeArguments" />
    /// is a null reference.</exception>
    /// <exception cref="InvalidEnumArgumentException">Not a valid value of <paramref name="attributeId" />.</exception>
    /// <exception cref="UAException">The reading failed with a UA error.</exception>
    [Throws(typeof(ArgumentNullException))]
    [Throws(typeof(InvalidEnumArgumentException))]
    [Throws(typeof(UAException))]
    [CanBeNull]
    public static object ReadValue([NotNull] this IEasyUAClient client,
        [NotNull] UANodeArguments nodeArguments, UAAttributeId attributeId)
    {
        Always.RequiresNotNull(client);
        Always.RequiresNotNull(nodeArguments);

        // Delegate
        var readArguments = new UAReadArguments(nodeArguments, attributeId);
        // Delegates to ReadValue(UAReadArguments).
        return client.ReadValue(readArguments);
    }

    /// <summary>
    /// Reads an indexed value and associated metadata from a target node in a UA server.
    /// </summary>
    /// <param name="client">IEasyUAClient.</param>
    /// <param name="nodeArguments">Node arguments.</param>
    /// <param name="indexRangeList">Index range list.</param>
    /// <returns>The value.</returns>
    /// <exception cref="ArgumentNullException"><paramref name="client" /> or <paramref name="nodeArguments" />
    /// is a null reference.</exception>
    /// <exception cref="UAException">The reading failed with a UA error.</exception>
    [Throws(typeof(ArgumentNullException))]
    [Throws(typeof(UAException))]
    [CanBeNull]
    public static object ReadValue([NotNull] this IEasyUAClient client,
        [NotNull] UANodeArguments nodeArguments, [ItemNotNull, NotNull] UAIndexRangeList indexRangeList)
    {
        Always.RequiresNotNull(client);
        Always.RequiresNotNull(nodeArguments);
        Always.RequiresAllNotNull(indexRangeList);

        // Same wrapping as the matching Read overload.
        var readArguments = new UAReadArguments(
            new UAAttributeArguments(nodeArguments, indexRangeList));

        return client.ReadValue(readArguments);
    }

    /// <summary>
    /// Reads an indexed attribute value from a target node in a UA server.
    /// </summary>
    /// <param name="client">IEasyUAClient.</param>
    /// <param name="nodeArguments">Node arguments.</param>
    /// <param name="readParameters">Read parameters.</param>
    /// <returns>The value.</returns>
    /// <exception cref="ArgumentNullException"><paramref name="client" /> or <paramref name="nodeArguments" />
    /// is a null reference.</exception>
    /// <exception cref="UAException">The reading failed with a UA error.</exception>
    [Throws(typeof(ArgumentNullException))]
    [Throws(typeof(UAException))]
    [CanBeNull]
    public static object ReadValue([NotNull] this IEasyUAClient client,
        [NotNull] UANodeArguments nodeArguments, [NotNull] UAReadParameters readParameters)
    {
        Always.RequiresNotNull(client);
        Always.RequiresNotNull(nodeArguments);
        Always.RequiresNotNull(readParameters);

        var readArguments = new UAReadArguments(nodeArguments, readParameters);

        return client.ReadValue(readArguments);
    }

    /// <summary>
    /// Calls ReadMultipleValues method with single read arguments and
    /// throws an UAException if the operation does not succeed.
    /// </summary>
    /// <param name="client">IEasyUAClient.</param>
    /// <param name="readArguments">Read arguments.</param>
    /// <returns>The value.</returns>
    /// <exception cref="ArgumentNullException"><paramref name="client" /> or <paramref name="readArguments" />
    /// is a null reference.</exception>
    /// <exception cref="UAException">The reading failed with a UA error.</exception>
    [Throws(typeof(ArgumentNullException))]
    [Throws(typeof(UAException))]
    [CanBeNull]
    public static object ReadValue([NotNull] this IEasyUAClient client, [NotNull] UAReadArguments readArguments)
    {
        Always.RequiresNotNull(client);
        Always.RequiresNotNull(readArguments);

        // Read
        var singleResult = client.ReadMultipleValues(new[] {readArguments})[0];

        // Check success
        UAException.CheckSuccess(singleResult);

        // Extract the value
        return singleResult.Value;
    }

    #region Internal static

    /// <summary>
    /// Transforms exception for Read method.
    /// </summary>
    [NotNull]
    [ThrowsNothing]
    private static Exception TransformException(
        [NotNull] [ItemNotNull] FunctionalList<Exception> reverseExceptionPath, [NotNull] IEasyUAClient client,
        [NotNull] UAReadArguments readArguments, int operandCount)
    {
        // The head of the path is returned unchanged when no transformer is registered.
        var firstException = reverseExceptionPath.Head;

        // The transformer is optional and is fetched from the client through its service provider.
        var exceptionTransformer = client.GetService<IExceptionTransformer>();
        if (exceptionTransformer == null)
            return firstException;

        // The key lookup callback lets the transformer fetch data about this read. The literal
        // names the operation it reports on.
        return exceptionTransformer.TransformException(reverseExceptionPath,
            key => Implementation.ErrorTransformingEasyUAClient.GetDataItem(client, readArguments, key),
            operandCount, "ReadMultiple");
    }

    #endregion
}
