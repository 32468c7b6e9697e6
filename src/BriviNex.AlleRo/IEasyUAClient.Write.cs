using System;
using System.ComponentModel;
using System.Threading.Tasks;
using JetBrains.Annotations;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Collections.Generic.Internal;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Internal;
using BriviNex.BaseLib.OperationModel;
using BriviNex.BaseLib.Utilities.Internal;
using BriviNex.EasyOpc.UA.AddressSpace;
using BriviNex.EasyOpc.UA.OperationModel;

namespace BriviNex.EasyOpc.UA;

public static partial class IEasyUAClientExtension
{
    /// <summary>
    /// Writes value and associated metadata to the target node in a UA server.
    /// </summary>
    /// <param name="client">IEasyUAClient.</param>
    /// <param name="endpointDescriptor">Endpoint descriptor, identifying the server to use.</param>
    /// <param name="nodeDescriptor">Node descriptor, identifying the target node.</param>
    /// <param name="attributeData">Attribute data.</param>
    /// <returns>Value indicating whether the operation has succeeded, or is completing asynchronously.</returns>
    /// <exception cref="ArgumentNullException"><paramref name="client" />, <paramref name="endpointDescriptor" />,
    /// <paramref name="nodeDescriptor" /> or <paramref name="attributeData" /> is a null reference.</exception>
    /// <exception cref="UAException">The method failed with a UA error.</exception>
    [Throws(typeof(ArgumentNullException))]
    [Throws(typeof(UAException))]
    public static (bool Clamped, bool CompletesAsynchronously) Write([NotNull] this IEasyUAClient client,
        [NotNull] UAEndpointDescriptor endpointDescriptor, [NotNull] UANodeDescriptor nodeDescriptor,
        [NotNull] UAAttributeData attributeData)
    {
        Always.RequiresNotNull(client);
        Always.RequiresNotNull(endpointDescriptor);
        Always.RequiresNotNull(nodeDescriptor);
        Always.RequiresNotNull(attributeData);

        // valueType is named so that the null binds to the Type overload and not to the TypeCode
        // or attribute overloads.
        return client.Write(endpointDescriptor, nodeDescriptor, attributeData, valueType: null);
    }

    /// <summary>
    /// Writes value, using the given .NET type, to the target node in a UA server.
    /// </summary>
    /// <param name="client">IEasyUAClient.</param>
    /// <param name="endpointDescriptor">Endpoint descriptor, identifying the server to use.</param>
    /// <param name="nodeDescriptor">Node descriptor, identifying the target node.</param>
    /// <param name="attributeData">Attribute data.</param>
    /// <param name="valueType">Type of the value.</param>
    /// <returns>Value indicating whether the operation has succeeded, or is completing asynchronously.</returns>
    /// <exception cref="ArgumentNullException"><paramref name="client" />, <paramref name="endpointDescriptor" />,
    /// <paramref name="nodeDescriptor" /> or <paramref name="attributeData" /> is a null reference.</exception>
    /// <exception cref="UAException">The method failed with a UA error.</exception>
    [Throws(typeof(ArgumentNullException))]
    [Throws(typeof(UAException))]
    public static (bool Clamped, bool CompletesAsynchronously) Write([NotNull] this IEasyUAClient client,
        [NotNull] UAEndpointDescriptor endpointDescriptor, [NotNull] UANodeDescriptor nodeDescriptor,
        [NotNull] UAAttributeData attributeData, [CanBeNull] Type valueType)
    {
        Always.RequiresNotNull(client);
        Always.RequiresNotNull(endpointDescriptor);
        Always.RequiresNotNull(nodeDescriptor);
        Always.RequiresNotNull(attributeData);

        var writeArguments = new UAWriteArguments(endpointDescriptor, nodeDescriptor, attributeData, valueType);

        return client.Write(writeArguments);
    }

    /// <summary>
    /// Writes value, using the given .NET type code, to the target node in a UA server.
    /// </summary>
    /// <param name="client">IEasyUAClient.</param>
    /// <param name="endpointDescriptor">Endpoint descriptor, identifying the server to use.</param>
    /// <param name="nodeDescriptor">Node descriptor, identifying the target node.</param>
    /// <param name="attributeData">Attribute data.</param>
    /// <param name="typeCode">Type code of the value.</param>
    /// <returns>Value indicating whether the operation has succeeded, or is completing asynchronously.</returns>
    /// <exception cref="ArgumentNullException"><paramref name="client" />, <paramref name="endpointDescriptor" />,
    /// <paramref name="nodeDescriptor" />, or <paramref name="attributeData" />
    /// is a null reference.</exception>
    /// <exception cref="InvalidEnumArgumentException">Not a valid value of <paramref name="typeCode" />.</exception>
    /// <exception cref="UAException">The method failed with a UA error.</exception>
    [Throws(typeof(ArgumentNullException))]
    [Throws(typeof(InvalidEnumArgumentException))]
    [Throws(typeof(UAException))]
    public static (bool Clamped, bool CompletesAsynchronously) Write([NotNull] this IEasyUAClient client,
        [NotNull] UAEndpointDescriptor endpointDescriptor, [NotNull] UANodeDescriptor nodeDescriptor,
        [NotNull] UAAttributeData attributeData, TypeCode typeCode)
    {
        Always.RequiresNotNull(client);
        Always.RequiresNotNull(endpointDescriptor);
        Always.RequiresNotNull(nodeDescriptor);
        Always.RequiresNotNull(attributeData);
        // Only type codes from 0 up to TypeCode.String are accepted. A value outside that range
        // throws InvalidEnumArgumentException before GetType is called.
        Always.Requires<InvalidEnumArgumentException>((typeCode >= 0) && (typeCode <= TypeCode.String),
            nameof(typeCode));

        // The type code is turned into a Type, and the write goes through the Type overload.
        return client.Write(endpointDescriptor, nodeDescriptor, attributeData,
            TypeCodeUtilities.GetType(typeCode));
    }

    /// <summary>
    /// Writes value indexed attribute and associated metadata to the target node in a UA server.
    /// </summary>
    /// <param name="client">IEasyUAClient.</param>
    /// <param name="endpointDescriptor">Endpoint descriptor, identifying the server to use.</param>
    /// <param name="nodeDescriptor">Node descriptor, identifying the target node.</param>
    /// <param name="attributeData">Attribute data.</param>
    /// <param name="attributeId">Attribute ID.</param>
    /// <returns>Value indicating whether the operation has succeeded, or is completing asynchronously.</returns>
    /// <exception cref="ArgumentNullException"><paramref name="client" />, <paramref name="endpointDescriptor" />,
    /// <paramref name="nodeDescriptor" />, or <paramref name="attributeData" />
    /// is a null reference.</exception>
    /// <exception cref="InvalidEnumArgumentException">Not a valid value of <paramref name="attributeId" />.</exception>
    /// <exception cref="UAException">The method failed with a UA error.</exception>
    [Throws(typeof(ArgumentNullException))]
    [Throws(typeof(InvalidEnumArgumentException))]
    [Throws(typeof(UAException))]
    public static (bool Clamped, bool CompletesAsynchronously) Write([NotNull] this IEasyUAClient client,
        [NotNull] UAEndpointDescriptor endpointDescriptor, [NotNull] UANodeDescriptor nodeDescriptor,
        [NotNull] UAAttributeData attributeData, UAAttributeId attributeId)
    {
        Always.RequiresNotNull(client);
        Always.RequiresNotNull(endpointDescriptor);
        Always.RequiresNotNull(nodeDescriptor);
        Always.RequiresNotNull(attributeData);

        // UAAttributeId is a value type; this method does no range check of its own on it.
        var writeArguments = new UAWriteArguments(endpointDescriptor, nodeDescriptor, attributeData, attributeId);

        return client.Write(writeArguments);
    }

    /// <summary>
    /// Writes indexed value and associated metadata to the target node in a UA server.
    /// </summary>
    /// <param name="client">IEasyUAClient.</param>
    /// <param name="endpointDescriptor">Endpoint descriptor, identifying the server to use.</param>
    /// <param name="nodeDescriptor">Node descriptor, identifying the target node.</param>
    /// <param name="attributeData">Attribute data.</param>
    /// <param name="indexRangeList">Index range list.</param>
    /// <returns>Value indicating whether the operation has succeeded, or is completing asynchronously.</returns>
    /// <exception cref="ArgumentNullException"><paramref name="client" />, <paramref name="endpointDescriptor" />,
    /// <paramref name="nodeDescriptor" />, or <paramref name="attributeData" />
    /// is a null reference.</exception>
    /// <exception cref="UAException">The method failed with a UA error.</exception>
    [Throws(typeof(ArgumentNullException))]
    [Throws(typeof(UAException))]
    public static (bool Clamped, bool CompletesAsynchronously) Write([NotNull] this IEasyUAClient client,
        [NotNull] UAEndpointDescriptor endpointDescriptor, [NotNull] UANodeDescriptor nodeDescriptor,
        [NotNull] UAAttributeData attributeData, [NotNull] [ItemNotNull] UAIndexRangeList indexRangeList)
    {
        Always.RequiresNotNull(client);
        Always.RequiresNotNull(endpointDescriptor);
        Always.RequiresNotNull(nodeDescriptor);
        Always.RequiresNotNull(attributeData);
        Always.RequiresAllNotNull(indexRangeList);

        var writeArguments =
            new UAWriteArguments(endpointDescriptor, nodeDescriptor, attributeData, indexRangeList);

        return client.Write(writeArguments);
    }

    /// <summary>
    /// Calls WriteMultiple method with single write arguments and
    /// throws an UAException if the operation does not succeed.
    /// </summary>
    /// <param name="client">IEasyUAClient.</param>
    /// <param name="writeArguments">Arguments for the write operation.</param>
    /// <returns>Value indicating whether the operation has succeeded, or is completing asynchronously.</returns>
    /// <exception cref="ArgumentNullException"><paramref name="client" /> or <paramref name="writeArguments" />
    /// is a null reference.</exception>
    /// <exception cref="UAException">The method failed with a UA error.</exception>
    [Throws(typeof(ArgumentNullException))]
    [Throws(typeof(UAException))]
    public static (bool Clamped, bool CompletesAsynchronously) Write([NotNull] this IEasyUAClient client,
        [NotNull] UAWriteArguments writeArguments)
    {
        Always.RequiresNotNull(client);
        Always.RequiresNotNull(writeArguments);

        // Write
        var result = client.WriteMultiple(new[] {writeArguments})[0];

        // Check success
        UAException.CheckSuccess(result);

        // Return
        return (result.Clamped, result.CompletesAsynchronously);
    }

    /// <summary>
    /// Converts the value write arguments to write arguments and calls the WriteMultiple method.
    /// </summary>
    /// <param name="client">IEasyUAClient.</param>
    /// <param name="writeValueArgumentsArray">Array of arguments for the write operation.</param>
    /// <returns>
    /// Array of results of operation, a result object for each item in <paramref name="writeValueArgumentsArray"/>.
    /// </returns>
    /// <exception cref="ArgumentNullException"><paramref name="client"/> or <paramref name="writeValueArgumentsArray"/>
    /// is a null reference.</exception>
    [Throws(typeof(ArgumentNullException))]
    [NotNull]
    [ItemNotNull]
    public static UAWriteResult[] WriteMultipleValues([NotNull] this IEasyUAClient client,
        [NotNull] [ItemNotNull] UAWriteValueArguments[] writeValueArgumentsArray)
    {
        Always.RequiresNotNull(client);
        Always.RequiresAllNotNull(writeValueArgumentsArray);

        var count = writeValueArgumentsArray.Length;
        var writeArgumentsArray = new UAWriteArguments[count];
        // The conversion runs in parallel. Each iteration writes only its own index, so the output
        // order matches the input and no locking is needed.
        Parallel.For(0, count, i =>
        {
            var writeValueArguments = writeValueArgumentsArray[i];
            // The conversion uses the explicit cast defined for UAWriteValueArguments.
            var writeArguments = (UAWriteArguments)writeValueArguments;
            writeArgumentsArray[i] = writeArguments;
        });

        // Failures are returned per item and are not thrown.
        return client.WriteMultiple(writeArgumentsArray);
    }

    /// <summary>
    /// Writes a value to target node in a UA server.
    /// </summary>
    /// <param name="client">IEasyUAClient.</param>
    /// <param name="endpointDescriptor">Endpoint descriptor, identifying the server to use.</param>
    /// <param name="nodeDescriptor">Node descriptor, identifying the target node.</param>
    /// <param name="value">Value to write.</param>
    /// <returns>Value indicating whether the operation has succeeded, or is completing asynchronously.</returns>
    /// <exception cref="ArgumentNullException"><paramref name="client" />, <paramref name="endpointDescriptor" />
    /// or <paramref name="nodeDescriptor" /> is a null reference.</exception>
    /// <exception cref="UAException">The method failed with a UA error.</exception>
    [Throws(typeof(ArgumentNullException))]
    [Throws(typeof(UAException))]
    public static (bool Clamped, bool CompletesAsynchronously) WriteValue([NotNull] this IEasyUAClient client,
        [NotNull] UAEndpointDescriptor endpointDescriptor, [NotNull] UANodeDescriptor nodeDescriptor,
        [CanBeNull] object value)
    {
        Always.RequiresNotNull(client);
        Always.RequiresNotNull(endpointDescriptor);
        Always.RequiresNotNull(nodeDescriptor);

        // valueType is named so that the null binds to the Type overload.
        return client.WriteValue(endpointDescriptor, nodeDescriptor, value, valueType: null);
    }

    /// <summary>
    /// Writes a value to target node in a UA server, using the given .NET type.
    /// </summary>
    /// <param name="client">IEasyUAClient.</param>
    /// <param name="endpointDescriptor">Endpoint descriptor, identifying the server to use.</param>
    /// <param name="nodeDescriptor">Node descriptor, identifying the target node.</param>
    /// <param name="value">Value to write.</param>
    /// <param name="valueType">Type of the value.</param>
    /// <returns>Value indicating whether the operation has succeeded, or is completing asynchronously.</returns>
    /// <exception cref="ArgumentNullException"><paramref name="client" />, <paramref name="endpointDescriptor" />
    /// or <paramref name="nodeDescriptor" /> is a null reference.</exception>
    /// <exception cref="UAException">The method failed with a UA error.</exception>
    [Throws(typeof(ArgumentNullException))]
    [Throws(typeof(UAException))]
    public static (bool Clamped, bool CompletesAsynchronously) WriteValue([NotNull] this IEasyUAClient client,
        [NotNull] UAEndpointDescriptor endpointDescriptor, [NotNull] UANodeDescriptor nodeDescriptor,
        [CanBeNull] object value, [CanBeNull] Type valueType)
    {
        Always.RequiresNotNull(client);
        Always.RequiresNotNull(endpointDescriptor);
        Always.RequiresNotNull(nodeDescriptor);

        var writeValueArguments =
            new UAWriteValueArguments(endpointDescriptor, nodeDescriptor, value, valueType);

        return client.WriteValue(writeValueArguments);
    }

    /// <summary>
    /// Writes a value to target node in a UA server, using the given .NET type code.
    /// </summary>
    /// <param name="client">IEasyUAClient.</param>
    /// <param name="endpointDescriptor">Endpoint descriptor, identifying the server to use.</param>
    /// <param name="nodeDescriptor">Node descriptor, identifying the target node.</param>
    /// <param name="value">Value to write.</param>
    /// <param name="typeCode">Type code of the value.</param>
    /// <returns>Value indicating whether the operation has succeeded, or is completing asynchronously.</returns>
    /// <exception cref="ArgumentNullException"><paramref name="client" /> or <paramref name="endpointDescriptor" />
    /// or <paramref name="nodeDescriptor" /> is a null reference.</exception>
    /// <exception cref="InvalidEnumArgumentException">Not a valid value of <paramref name="typeCode" />.</exception>
    /// <exception cref="UAException">The method failed with a UA error.</exception>
    [Throws(typeof(ArgumentNullException))]
    [Throws(typeof(InvalidEnumArgumentException))]
    [Throws(typeof(UAException))]
    public static (bool Clamped, bool CompletesAsynchronously) WriteValue([NotNull] this IEasyUAClient client,
        [NotNull] UAEndpointDescriptor endpointDescriptor, [NotNull] UANodeDescriptor nodeDescriptor,
        [CanBeNull] object value, TypeCode typeCode)
    {
        Always.RequiresNotNull(client);
        Always.RequiresNotNull(endpointDescriptor);
        Always.RequiresNotNull(nodeDescriptor);
        // Same type code range check as in Write: codes up to TypeCode.String are allowed.
        Always.Requires<InvalidEnumArgumentException>((typeCode >= 0) && (typeCode <= TypeCode.String),
            nameof(typeCode));

        // The code is mapped to a Type before it is handed on.
        return client.WriteValue(endpointDescriptor, nodeDescriptor, value, TypeCodeUtilities.GetType(typeCode));
    }

    /// <summary>
    /// Writes a value to the specified attribute of a target node in a UA server.
    /// </summary>
    /// <param name="client">IEasyUAClient.</param>
    /// <param name="endpointDescriptor">Endpoint descriptor, identifying the server to use.</param>
    /// <param name="nodeDescriptor">Node descriptor, identifying the target node.</param>
    /// <param name="value">Value to write.</param>
    /// <param name="attributeId">Attribute ID.</param>
    /// <returns>Value indicating whether the operation has succeeded, or is completing asynchronously.</returns>
    /// <exception cref="ArgumentNullException"><paramref name="client" />, <paramref name="endpointDescriptor" />,
    /// or <paramref name="nodeDescriptor" /> is a null reference.</exception>
    /// <exception cref="InvalidEnumArgumentException">Not a valid value of <paramref name="attributeId" />.</exception>
    /// <exception cref="UAException">The method failed with a UA error.</exception>
    [Throws(typeof(ArgumentNullException))]
    [Throws(typeof(InvalidEnumArgumentException))]
    [Throws(typeof(UAException))]
    public static (bool Clamped, bool CompletesAsynchronously) WriteValue([NotNull] this IEasyUAClient client,
        [NotNull] UAEndpointDescriptor endpointDescriptor, [NotNull] UANodeDescriptor nodeDescriptor,
        [CanBeNull] object value, UAAttributeId attributeId)
    {
        Always.RequiresNotNull(client);
        Always.RequiresNotNull(endpointDescriptor);
        Always.RequiresNotNull(nodeDescriptor);

        var writeValueArguments =
            new UAWriteValueArguments(endpointDescriptor, nodeDescriptor, value, attributeId);

        return client.WriteValue(writeValueArguments);
    }

    /// <summary>
    /// Writes a value to the specified indexed attribute of a target node in a UA server.
    /// </summary>
    /// <param name="client">IEasyUAClient.</param>
    /// <param name="endpointDescriptor">Endpoint descriptor, identifying the server to use.</param>
    /// <param name="nodeDescriptor">Node descriptor, identifying the target node.</param>
    /// <param name="value">Value to write.</param>
    /// <param name="indexRangeList">Index range list.</param>
    /// <returns>Value indicating whether the operation has succeeded, or is completing asynchronously.</returns>
    /// <exception cref="ArgumentNullException"><paramref name="client" />, <paramref name="endpointDescriptor" />
    /// or <paramref name="nodeDescriptor" /> is a null reference.</exception>
    /// <exception cref="UAException">The method failed with a UA error.</exception>
    [Throws(typeof(ArgumentNullException))]
    [Throws(typeof(UAException))]
    public static (bool Clamped, bool CompletesAsynchronously) WriteValue([NotNull] this IEasyUAClient client,
        [NotNull] UAEndpointDescriptor endpointDescriptor, [NotNull] UANodeDescriptor nodeDescriptor,
        [CanBeNull] object value, [NotNull] [ItemNotNull] UAIndexRangeList indexRangeList)
    {
        Always.RequiresNotNull(client);
        Always.RequiresNotNull(endpointDescriptor);
        Always.RequiresNotNull(nodeDescriptor);
        Always.RequiresAllNotNull(indexRangeList);

        var writeValueArguments =
            new UAWriteValueArguments(endpointDescriptor, nodeDescriptor, value, indexRangeList);

        return client.WriteValue(writeValueArguments);
    }

    /// <summary>
    /// Calls WriteMultipleValues method with single write arguments and
    /// throws an UAException if the operation does not succeed.
    /// </summary>
    /// <param name="client">IEasyUAClient.</param>
    /// <param name="writeValueArguments">Arguments for the write operation.</param>
    /// <returns>Value indicating whether the operation has succeeded, or is completing asynchronously.</returns>
    /// <exception cref="ArgumentNullException"><paramref name="client" /> or
    /// <paramref name="writeValueArguments" />is a null reference.</exception>
    /// <exception cref="UAException">The method failed with a UA error.</exception>
    [Throws(typeof(ArgumentNullException))]
    [Throws(typeof(UAException))]
    public static (bool Clamped, bool CompletesAsynchronously) WriteValue([NotNull] this IEasyUAClient client,
        [NotNull] UAWriteValueArguments writeValueArguments)
    {
        Always.RequiresNotNull(client);
        Always.RequiresNotNull(writeValueArguments);

        // Write
        var result = client.WriteMultipleValues(new[] {writeValueArguments})[0];

        // Check success
        UAException.CheckSuccess(result);

        // Return
        return (result.Clamped, result.CompletesAsynchronously);
    }
}
