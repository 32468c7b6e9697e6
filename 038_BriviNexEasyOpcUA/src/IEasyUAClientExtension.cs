using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Diagnostics.Contracts;
using System.Linq;
using System.Runtime.InteropServices;

using JetBrains.Annotations;

using BriviNex.BaseLib.Diagnostics.Contracts;
using BriviNex.BaseLib.IO;
using BriviNex.BaseLib.Linq;
using BriviNex.BaseLib.OperationModel;
using BriviNex.BaseLib.StringFormatting;
using BriviNex.EasyOpc;
using BriviNex.EasyOpc.OperationModel;
using BriviNex.EasyOpc.UA;
using BriviNex.EasyOpc.UA.AddressSpace;
using BriviNex.EasyOpc.UA.Discovery;
using BriviNex.EasyOpc.UA.OperationModel;

namespace BriviNex.EasyOpc.UA
{
    #region Documentation Tags
    /// <summary>
    /// Provides UA additional functionality for the <see cref="IEasyUAClient"/>.
    /// </summary>
    #endregion
    [SuppressMessage("Microsoft.Maintainability", "CA1506:AvoidExcessiveClassCoupling")]
    [ComVisible(false)]
    public static class IEasyUAClientExtension
    {
        ////////////////////////////////////////////////////////////////////////
        #region Write
        ////////////////////////////////////////////////////////////////////////

        #region Documentation Tags
        /// <summary>
        /// Writes an <see cref="UAAttributeData"/> into a UA node's attribute.
        /// Throws an exception when the action fails.
        /// </summary>
        /// <param name="client">Object on which the method is invoked.</param>
        /// <param name="endpointDescriptor">Object that identifies a UA endpoint.</param>
        /// <param name="nodeDescriptor">Object that identifies a UA node in the specified server.</param>
        /// <param name="attributeData">Write data. The value type and status code must be set - they are used.
        /// In the previously released BriviNex.EasyOPC.4.9/BaseLibUA.4.9, the value and status code were ignored,
        /// instead <see cref="IEasyUAClient.WriteValue(BriviNex.EasyOpc.UA.UAEndpointDescriptor, BriviNex.EasyOpc.UA.UANodeDescriptor, object)"/>
        /// was used.
        /// </param>
        #endregion
        public static void Write(
            [NotNull] this IEasyUAClient client, [NotNull] UAEndpointDescriptor endpointDescriptor, [NotNull] 
            UANodeDescriptor nodeDescriptor, [NotNull] UAAttributeData attributeData)
        {
            ContractUtils.RequiresNotNull(client, nameof(client));
            ContractUtils.RequiresNotNull(endpointDescriptor, nameof(endpointDescriptor));
            ContractUtils.RequiresNotNull(nodeDescriptor, nameof(nodeDescriptor));
            ContractUtils.RequiresNotNull(attributeData, nameof(attributeData));

            client.Write(endpointDescriptor, nodeDescriptor, attributeData, null);
        }

        #region Documentation Tags
        /// <summary>
        /// Writes an <see cref="UAAttributeData"/> into a UA node's attribute into server with the specified value type.
        /// Throws an exception when the action fails.
        /// </summary>
        /// <param name="client">Object on which the method is invoked.</param>
        /// <param name="endpointDescriptor">Object that identifies a UA endpoint.</param>
        /// <param name="nodeDescriptor">Object that identifies a UA node in the specified server.</param>
        /// <param name="attributeData">Write data. The value type and status code must be set. - they are used.
        /// In the previously released BriviNex.EasyOPC.4.9/BaseLibUA.4.9, the value and status code were ignored,
        /// instead <see cref="IEasyUAClient.WriteValue(BriviNex.EasyOpc.UA.UAEndpointDescriptor, BriviNex.EasyOpc.UA.UANodeDescriptor, object, System.Type)"/>
        /// was used.
        /// </param>
        /// <param name="valueType">Type of the value to be written; this defines how the value needs be converted if needed.
        /// If null specified, the attribute will be written without such conversion.</param>
        #endregion
        public static void Write(
            [NotNull] this IEasyUAClient client, [NotNull] UAEndpointDescriptor endpointDescriptor, [NotNull]
            UANodeDescriptor nodeDescriptor, [NotNull] UAAttributeData attributeData, [CanBeNull] Type valueType)
        {
            ContractUtils.RequiresNotNull(client, nameof(client));
            ContractUtils.RequiresNotNull(endpointDescriptor, nameof(endpointDescriptor));
            ContractUtils.RequiresNotNull(nodeDescriptor, nameof(nodeDescriptor));
            ContractUtils.RequiresNotNull(attributeData, nameof(attributeData));

            client.Write(endpointDescriptor, nodeDescriptor, attributeData, valueType, null);
        }

        #region Documentation Tags
        /// <summary>
        /// Writes an <see cref="UAAttributeData"/> into a UA node's attribute into server with the specified value type code.
        /// Throws an exception when the action fails.
        /// </summary>
        /// <param name="client">Object on which the method is invoked.</param>
        /// <param name="endpointDescriptor">Object that identifies a UA endpoint.</param>
        /// <param name="nodeDescriptor">Object that identifies a UA node in the specified server.</param>
        /// <param name="attributeData">Write data. The value type and status code must be set - they are used.
        /// In the previously released BriviNex.EasyOPC.4.9/BaseLibUA.4.9, the value and status code were ignored,
        /// instead <see cref="IEasyUAClient.WriteValue(BriviNex.EasyOpc.UA.UAEndpointDescriptor, BriviNex.EasyOpc.UA.UANodeDescriptor, object, System.Type)."/>
        /// was used.
        /// </param>
        /// <param name="typeCode">Code of the type of the value to be written;
        /// this defines how the value needs be converted if needed.</param>
        #endregion
        public static void Write(
            [NotNull] this IEasyUAClient client, [NotNull] UAEndpointDescriptor endpointDescriptor, [NotNull]
            UANodeDescriptor nodeDescriptor, [NotNull] UAAttributeData attributeData, TypeCode typeCode)
        {
            ContractUtils.RequiresNotNull(client, nameof(client));
            ContractUtils.RequiresNotNull(endpointDescriptor, nameof(endpointDescriptor));
            ContractUtils.RequiresNotNull(nodeDescriptor, nameof(nodeDescriptor));
            ContractUtils.RequiresNotNull(attributeData, nameof(attributeData));

            client.Write(endpointDescriptor, nodeDescriptor, attributeData, typeCode, null);
        }

        #region Documentation Tags
        /// <summary>
        /// Writes an <see cref="UAAttributeData"/> into a UA node's attribute.
        /// Throws an exception when the action fails.
        /// </summary>
        /// <param name="client">Object on which the method is invoked.</param>
        /// <param name="endpointDescriptor">Object that identifies a UA endpoint.</param>
        /// <param name="nodeDescriptor">Object that identifies a UA node in the specified server.</param>
        /// <param name="attributeData">Write data. - The value type and status code must be set - they are used.
        /// In the previously released BriviNex.EasyOPC.4.9/BaseLibUA.4.9, the value and status code were ignored,
        /// instead <see cref="IEasyUAClient.WriteValue(BriviNex.EasyOpc.UA.UAEndpointDescriptor, BriviNex.EasyOpc.UA.UANodeDescriptor, object, System.Type)"/>
        /// was used.
        /// </param>
        /// <param name="attributeId">The UA attribute identifier.</param>
        #endregion
        public static void Write(
            [NotNull] this IEasyUAClient client, [NotNull] UAEndpointDescriptor endpointDescriptor, [NotNull]
            UANodeDescriptor nodeDescriptor, [NotNull] UAAttributeData attributeData, UAAttributeId attributeId)
        {
            ContractUtils.RequiresNotNull(client, nameof(client));
            ContractUtils.RequiresNotNull(endpointDescriptor, nameof(endpointDescriptor));
            ContractUtils.RequiresNotNull(nodeDescriptor, nameof(nodeDescriptor));
            ContractUtils.RequiresNotNull(attributeData, nameof(attributeData));

            // We do not need to create a new object if the attribute id is the same.
            nodeDescriptor = nodeDescriptor.AttributeId.Equals(attributeId) ?
                nodeDescriptor : new UANodeDescriptor(nodeDescriptor) { AttributeId = attributeId };
            client.Write(endpointDescriptor, nodeDescriptor, attributeData, null);
        }

        #region Documentation Tags
        /// <summary>
        /// Writes an <see cref="UAAttributeData"/> into specified indexes inside a UA node's attribute
        /// containing composite data (arrays or matrices). Throws an exception when the action fails.
        /// </summary>
        /// <param name="client">Object on which the method is invoked.</param>
        /// <param name="endpointDescriptor">Object that identifies a UA endpoint.</param>
        /// <param name="nodeDescriptor">Object that identifies a UA node in the specified server.</param>
        /// <param name="attributeData">Write data. The value type and status code must be set - they are used.
        /// In the previously released BriviNex.EasyOPC.4.9/BaseLibUA.4.9, the value and status code were ignored,
        /// instead <see cref="IEasyUAClient.WriteValue(BriviNex.EasyOpc.UA.UAEndpointDescriptor, BriviNex.EasyOpc.UA.UANodeDescriptor, object, BriviNex.EasyOpc.UA.UAIndexRangeList)"/>
        /// was used.
        /// </param>
        /// <param name="indexRangeList">List of <see cref="UAIndexRange"/> objects, which define the positions in the object
        /// that the values are written to.
        /// </param>
        #endregion
        [SuppressMessage("Microsoft.Design", "CA1002:DoNotExposeGenericLists")]
        public static void Write(
            [NotNull] this IEasyUAClient client, [NotNull] UAEndpointDescriptor endpointDescriptor, [NotNull]
            UANodeDescriptor nodeDescriptor, [NotNull] UAAttributeData attributeData, [NotNull] UAIndexRangeList indexRangeList)
        {
            ContractUtils.RequiresNotNull(client, nameof(client));
            ContractUtils.RequiresNotNull(endpointDescriptor, nameof(endpointDescriptor));
            ContractUtils.RequiresNotNull(nodeDescriptor, nameof(nodeDescriptor));
            ContractUtils.RequiresNotNull(attributeData, nameof(attributeData));
            ContractUtils.RequiresNotNull(indexRangeList, nameof(indexRangeList));

            client.Write(endpointDescriptor, nodeDescriptor, attributeData, null, indexRangeList);
        }

        #region Documentation Tags
        /// <summary>
        /// Executes an Write operation. Throws an exception when the action fails.
        /// </summary>
        /// <param name="client">Object on which the method is invoked.</param>
        /// <param name="writeArguments">Object that defines the write and the way it is executed.</param>
        #endregion
        [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "0")]
        public static void Write([NotNull] this IEasyUAClient client, [NotNull] UAWriteArguments writeArguments)
        {
            ContractUtils.RequiresNotNull(client, nameof(client));
            ContractUtils.RequiresNotNull(writeArguments, nameof(writeArguments));

            client.ExecuteWrite(writeArguments).Validate();
        }

        #region Documentation Tags
        /// <summary>
        /// Writes an value into a UA node's Value attribute.
        /// Throws an exception when the action fails.
        /// </summary>
        /// <param name="client">Object on which the method is invoked.</param>
        /// <param name="endpointDescriptor">Object that identifies a UA endpoint.</param>
        /// <param name="nodeDescriptor">Object that identifies a UA node in the specified server.</param>
        /// <param name="value">Value to be written.</param>
        #endregion
        public static void WriteValue(
            [NotNull] this IEasyUAClient client, [NotNull] UAEndpointDescriptor endpointDescriptor,
            [NotNull] UANodeDescriptor nodeDescriptor, [CanBeNull] object value)
        {
            ContractUtils.RequiresNotNull(client, nameof(client));
            ContractUtils.RequiresNotNull(endpointDescriptor, nameof(endpointDescriptor));
            ContractUtils.RequiresNotNull(nodeDescriptor, nameof(nodeDescriptor));

            client.WriteValue(endpointDescriptor, nodeDescriptor, value, null);
        }

        #region Documentation Tags
        /// <summary>
        /// Writes an value into a UA node's Value attribute into server with the specified value type.
        /// Throws an exception when the action fails.
        /// </summary>
        /// <param name="client">Object on which the method is invoked.</param>
        /// <param name="endpointDescriptor">Object that identifies a UA endpoint.</param>
        /// <param name="nodeDescriptor">Object that identifies a UA node in the specified server.</param>
        /// <param name="value">Value to be written.</param>
        /// <param name="valueType">Type of the value to be written; this defines how the value needs be converted if needed.
        /// If null specified, the value will be written without such conversion.</param>
        #endregion
        public static void WriteValue(
            [NotNull] this IEasyUAClient client, [NotNull] UAEndpointDescriptor endpointDescriptor,
            [NotNull] UANodeDescriptor nodeDescriptor, [CanBeNull] object value, [CanBeNull] Type valueType)
        {
            ContractUtils.RequiresNotNull(client, nameof(client));
            ContractUtils.RequiresNotNull(endpointDescriptor, nameof(endpointDescriptor));
            ContractUtils.RequiresNotNull(nodeDescriptor, nameof(nodeDescriptor));

            client.WriteValue(endpointDescriptor, nodeDescriptor, value, valueType, null);
        }

        #region Documentation Tags
        /// <summary>
        /// Writes a value into a UA node's Value attribute into server with the specified value type code.
        /// Throws an exception when the action fails.
        /// </summary>
        /// <param name="client">Object on which the method is invoked.</param>
        /// <param name="endpointDescriptor">Object that identifies a UA endpoint.</param>
        /// <param name="nodeDescriptor">Object that identifies a UA node in the specified server.</param>
        /// <param name="value">Value to be written.</param>
        /// <param name="typeCode">Code of the type of the value to be written;
        /// this defines how the value needs be converted if needed.</param>
        #endregion
        public static void WriteValue(
            [NotNull] this IEasyUAClient client, [NotNull] UAEndpointDescriptor endpointDescriptor,
            [NotNull] UANodeDescriptor nodeDescriptor, [CanBeNull] object value, TypeCode typeCode)
        {
            ContractUtils.RequiresNotNull(client, nameof(client));
            ContractUtils.RequiresNotNull(endpointDescriptor, nameof(endpointDescriptor));
            ContractUtils.RequiresNotNull(nodeDescriptor, nameof(nodeDescriptor));

            client.WriteValue(endpointDescriptor, nodeDescriptor, value, typeCode, null);
        }

        #region Documentation Tags
        /// <summary>
        /// Writes an value into a UA node's specified attribute.
        /// Throws an exception when the action fails.
        /// </summary>
        /// <param name="client">Object on which the method is invoked.</param>
        /// <param name="endpointDescriptor">Object that identifies a UA endpoint.</param>
        /// <param name="nodeDescriptor">Object that identifies a UA node in the specified server.</param>
        /// <param name="value">Value to be written.</param>
        /// <param name="attributeId">The UA attribute identifier.</param>
        #endregion
        public static void WriteValue(
            [NotNull] this IEasyUAClient client, [NotNull] UAEndpointDescriptor endpointDescriptor,
            [NotNull] UANodeDescriptor nodeDescriptor, [CanBeNull] object value, UAAttributeId attributeId)
        {
            ContractUtils.RequiresNotNull(client, nameof(client));
            ContractUtils.RequiresNotNull(endpointDescriptor, nameof(endpointDescriptor));
            ContractUtils.RequiresNotNull(nodeDescriptor, nameof(nodeDescriptor));

            // We do not need to create a new object if the attribute id is the same.
            nodeDescriptor = nodeDescriptor.AttributeId.Equals(attributeId) ?
                nodeDescriptor : new UANodeDescriptor(nodeDescriptor) { AttributeId = attributeId };
            client.WriteValue(endpointDescriptor, nodeDescriptor, value, null);
        }

        #region Documentation Tags
        /// <summary>
        /// Writes an value into specified indexes inside a UA node's Value attribute.
        /// Throws an exception when the action fails.
        /// </summary>
        /// <param name="client">Object on which the method is invoked.</param>
        /// <param name="endpointDescriptor">Object that identifies a UA endpoint.</param>
        /// <param name="nodeDescriptor">Object that identifies a UA node in the specified server.</param>
        /// <param name="value">Value to be written.</param>
        /// <param name="indexRangeList">List of <see cref="UAIndexRange"/> objects, which define the positions in the object
        /// that the values are written to.
        /// </param>
        #endregion
        [SuppressMessage("Microsoft.Design", "CA1002:DoNotExposeGenericLists")]
        public static void WriteValue(
            [NotNull] this IEasyUAClient client, [NotNull] UAEndpointDescriptor endpointDescriptor,
            [NotNull] UANodeDescriptor nodeDescriptor, [CanBeNull] object value, [NotNull] UAIndexRangeList indexRangeList)
        {
            ContractUtils.RequiresNotNull(client, nameof(client));
            ContractUtils.RequiresNotNull(endpointDescriptor, nameof(endpointDescriptor));
            ContractUtils.RequiresNotNull(nodeDescriptor, nameof(nodeDescriptor));
            ContractUtils.RequiresNotNull(indexRangeList, nameof(indexRangeList));

            client.WriteValue(endpointDescriptor, nodeDescriptor, value, null, indexRangeList);
        }

        #region Documentation Tags
        /// <summary>
        /// Executes an Write operation. Throws an exception when the action fails.
        /// </summary>
        /// <param name="client">Object on which the method is invoked.</param>
        /// <param name="writeValueArguments">Object that defines the write and the way it is executed.</param>
        #endregion
        [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "0")]
        public static void WriteValue([NotNull] this IEasyUAClient client, [NotNull] UAWriteValueArguments writeValueArguments)
        {
            ContractUtils.RequiresNotNull(client, nameof(client));
            ContractUtils.RequiresNotNull(writeValueArguments, nameof(writeValueArguments));

            client.ExecuteWrite(writeValueArguments).Validate();
        }

        #endregion


        ////////////////////////////////////////////////////////////////////////
        #region Read
        ////////////////////////////////////////////////////////////////////////

        #region Documentation Tags
        /// <summary>
        /// Reads an <see cref="UAAttributeData"/> from a UA node's attribute. Throws an exception when the action fails.
        /// </summary>
        /// <param name="client">Object on which the method is invoked.</param>
        /// <param name="endpointDescriptor">Object that identifies a UA endpoint.</param>
        /// <param name="nodeDescriptor">Object that identifies a UA node in the specified server.</param>
        #endregion
        [NotNull]
        public static UAAttributeData Read(
            [NotNull] this IEasyUAClient client, [NotNull] UAEndpointDescriptor endpointDescriptor, [NotNull] UANodeDescriptor nodeDescriptor)
        {
            ContractUtils.RequiresNotNull(client, nameof(client));
            ContractUtils.RequiresNotNull(endpointDescriptor, nameof(endpointDescriptor));
            ContractUtils.RequiresNotNull(nodeDescriptor, nameof(nodeDescriptor));
            ContractUtils.EnsuresNotNullResult<UAAttributeData>();

            return client.Read(endpointDescriptor, nodeDescriptor, null);
        }

        #region Documentation Tags
        /// <summary>
        /// Reads an <see cref="UAAttributeData"/> from a UA node's attribute.
        /// Throws an exception when the action fails.
        /// </summary>
        /// <param name="client">Object on which the method is invoked.</param>
        /// <param name="endpointDescriptor">Object that identifies a UA endpoint.</param>
        /// <param name="nodeDescriptor">Object that identifies a UA node in the specified server.</param>
        /// <param name="attributeId">The UA attribute identifier.</param>
        #endregion
        [NotNull]
        public static UAAttributeData Read(
            [NotNull] this IEasyUAClient client, [NotNull] UAEndpointDescriptor endpointDescriptor, [NotNull] UANodeDescriptor nodeDescriptor, UAAttributeId attributeId)
        {
            ContractUtils.RequiresNotNull(client, nameof(client));
            ContractUtils.RequiresNotNull(endpointDescriptor, nameof(endpointDescriptor));
            ContractUtils.RequiresNotNull(nodeDescriptor, nameof(nodeDescriptor));
            ContractUtils.EnsuresNotNullResult<UAAttributeData>();

            // The descriptor is copied when the attribute id differs, so the caller's descriptor
            // is left unchanged. When the ids match, the original is reused and no copy is made.
            nodeDescriptor = nodeDescriptor.AttributeId.Equals(attributeId) ?
                nodeDescriptor : new UANodeDescriptor(nodeDescriptor) { AttributeId = attributeId };
            return client.Read(endpointDescriptor, nodeDescriptor, null);
        }

        #region Documentation Tags
        /// <summary>
        /// Reads from a UA node's attribute at specified indexes of composite data (arrays or matrices)
        /// in a type based on the type of data that has been read.
        /// Throws an exception when the action fails.
        /// </summary>
        /// <param name="client">Object on which the method is invoked.</param>
        /// <param name="endpointDescriptor">Object that identifies a UA endpoint.</param>
        /// <param name="nodeDescriptor">Object that identifies a UA node in the specified server.</param>
        /// <param name="indexRangeList">List of <see cref="UAIndexRange"/> objects, which define the positions in the object
        /// that the values are read from.
        /// </param>
        #endregion
        [NotNull]
        [SuppressMessage("Microsoft.Design", "CA1002:DoNotExposeGenericLists")]
        public static UAAttributeData Read(
            [NotNull] this IEasyUAClient client, [NotNull] UAEndpointDescriptor endpointDescriptor, [NotNull] UANodeDescriptor nodeDescriptor, [NotNull] UAIndexRangeList indexRangeList)
        {
            ContractUtils.RequiresNotNull(client, nameof(client));
            ContractUtils.RequiresNotNull(endpointDescriptor, nameof(endpointDescriptor));
            ContractUtils.RequiresNotNull(nodeDescriptor, nameof(nodeDescriptor));
            ContractUtils.RequiresNotNull(indexRangeList, nameof(indexRangeList));
            ContractUtils.EnsuresNotNullResult<UAAttributeData>();

            return client.Read(endpointDescriptor, nodeDescriptor, null, indexRangeList);
        }

        #region Documentation Tags
        /// <summary>
        /// Executes a read operation, retrieving data from a UA node's attribute.
        /// Throws an exception when the action fails.
        /// </summary>
        /// <param name="client">Object on which the method is invoked.</param>
        /// <param name="nodeArguments">Object that identifies a UA node including the endpoint it is located in.</param>
        #endregion
        [NotNull]
        public static UAAttributeData Read([NotNull] this IEasyUAClient client, [NotNull] UANodeArguments nodeArguments)
        {
            ContractUtils.RequiresNotNull(client, nameof(client));
            ContractUtils.RequiresNotNull(nodeArguments, nameof(nodeArguments));
            ContractUtils.EnsuresNotNullResult<UAAttributeData>();

            // The arguments' callback is passed through, so it is used for this read.
            return client.Read(
                nodeArguments.EndpointDescriptor, nodeArguments.NodeDescriptor, nodeArguments.AttributeDataCallback);
        }

        #region Documentation Tags
        /// <summary>
        /// Reads an <see cref="UAAttributeData"/> from a UA node's specified attribute.
        /// Throws an exception when the action fails.
        /// </summary>
        /// <param name="client">Object on which the method is invoked.</param>
        /// <param name="nodeArguments">Object that identifies a UA endpoint.</param>
        /// <param name="attributeId">The UA attribute identifier.</param>
        #endregion
        [NotNull]
        public static UAAttributeData Read(
            [NotNull] this IEasyUAClient client, [NotNull] UANodeArguments nodeArguments, UAAttributeId attributeId)
        {
            ContractUtils.RequiresNotNull(client, nameof(client));
            ContractUtils.RequiresNotNull(nodeArguments, nameof(nodeArguments));
            ContractUtils.EnsuresNotNullResult<UAAttributeData>();

            // The test is inverted compared to the overloads above, but the result is the same:
            // copy only when the ids differ, and leave the arguments object untouched.
            var nodeDescriptor = !nodeArguments.NodeDescriptor.AttributeId.Equals(attributeId) ?
                new UANodeDescriptor(nodeArguments.NodeDescriptor) { AttributeId = attributeId } : nodeArguments.NodeDescriptor;
            return client.Read(nodeArguments.EndpointDescriptor, nodeDescriptor, nodeArguments.AttributeDataCallback);
        }

        #region Documentation Tags
        /// <summary>
        /// Reads from a UA node's attribute at specified indexes of composite data (arrays or matrices)
        /// in a type based on the type of data that has been read.
        /// Throws an exception when the action fails.
        /// </summary>
        /// <param name="client">Object on which the method is invoked.</param>
        /// <param name="nodeArguments">Object that identifies a UA node including the endpoint it is located in.</param>
        /// <param name="indexRangeList">List of <see cref="UAIndexRange"/> objects, which define the positions in the object
        /// that the values are read from.
        /// </param>
        #endregion
        [NotNull]
        [SuppressMessage("Microsoft.Design", "CA1002:DoNotExposeGenericLists")]
        public static UAAttributeData Read(
            [NotNull] this IEasyUAClient client, [NotNull] UANodeArguments nodeArguments, [NotNull] UAIndexRangeList indexRangeList)
        {
            ContractUtils.RequiresNotNull(client, nameof(client));
            ContractUtils.RequiresNotNull(nodeArguments, nameof(nodeArguments));
            ContractUtils.RequiresNotNull(indexRangeList, nameof(indexRangeList));
            ContractUtils.EnsuresNotNullResult<UAAttributeData>();

            return client.Read(
                nodeArguments.EndpointDescriptor, nodeArguments.NodeDescriptor, nodeArguments.AttributeDataCallback, indexRangeList);
        }

        #region Documentation Tags
        /// <summary>
        /// Executes an Read operation. Throws an exception when the action fails.
        /// </summary>
        /// <param name="client">Object on which the method is invoked.</param>
        /// <param name="readArguments">Object that defines the read operation and the way it is executed.</param>
        #endregion
        [NotNull]
        [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "0")]
        public static UAAttributeData Read([NotNull] this IEasyUAClient client, [NotNull] UAReadArguments readArguments)
        {
            ContractUtils.RequiresNotNull(client, nameof(client));
            ContractUtils.RequiresNotNull(readArguments, nameof(readArguments));
            ContractUtils.EnsuresNotNullResult<UAAttributeData>();

            // Validate throws when the operation failed, so past this point the result holds data;
            // the first Value is the attribute data inside the result.
            return client.ExecuteRead(readArguments).Validate().Value.Value;
        }

        #region Documentation Tags
        /// <summary>
        /// Reads a value from a UA node's Value attribute.
        /// Throws an exception when the action fails.
        /// </summary>
        /// <param name="client">Object on which the method is invoked.</param>
        /// <param name="endpointDescriptor">Object that identifies a UA endpoint.</param>
        /// <param name="nodeDescriptor">Object that identifies a UA node in the specified server.</param>
        #endregion
        [CanBeNull]
        public static object ReadValue(
            [NotNull] this IEasyUAClient client, [NotNull] UAEndpointDescriptor endpointDescriptor, [NotNull] UANodeDescriptor nodeDescriptor)
        {
            ContractUtils.RequiresNotNull(client, nameof(client));
            ContractUtils.RequiresNotNull(endpointDescriptor, nameof(endpointDescriptor));
            ContractUtils.RequiresNotNull(nodeDescriptor, nameof(nodeDescriptor));

            return client.ReadValue(endpointDescriptor, nodeDescriptor, null);
        }

        #region Documentation Tags
        /// <summary>
        /// Reads a value from a UA node's Value attribute.
        /// Throws an exception when the action fails.
        /// </summary>
        /// <param name="client">Object on which the method is invoked.</param>
        /// <param name="endpointDescriptor">Object that identifies a UA endpoint.</param>
        /// <param name="nodeDescriptor">Object that identifies a UA node in the specified server.</param>
        /// <param name="attributeId">The UA attribute identifier.</param>
        #endregion
        [CanBeNull]
        public static object ReadValue(
            [NotNull] this IEasyUAClient client, [NotNull] UAEndpointDescriptor endpointDescriptor, [NotNull] UANodeDescriptor nodeDescriptor, UAAttributeId attributeId)
        {
            ContractUtils.RequiresNotNull(client, nameof(client));
            ContractUtils.RequiresNotNull(endpointDescriptor, nameof(endpointDescriptor));
            ContractUtils.RequiresNotNull(nodeDescriptor, nameof(nodeDescriptor));

            // The descriptor is copied when the attribute id differs, so the caller's descriptor
            // is not modified.
            nodeDescriptor = nodeDescriptor.AttributeId.Equals(attributeId) ?
                nodeDescriptor : new UANodeDescriptor(nodeDescriptor) { AttributeId = attributeId };
            return client.ReadValue(endpointDescriptor, nodeDescriptor, null);
        }

        #region Documentation Tags
        /// <summary>
        /// Executes a read operation, reading a value from a UA node's Value attribute.
        /// Throws an exception when the action fails.
        /// </summary>
        /// <param name="client">Object on which the method is invoked.</param>
        /// <param name="nodeArguments">Object that identifies a UA node including the endpoint it is located in.</param>
        #endregion
        [CanBeNull]
        public static object ReadValue([NotNull] this IEasyUAClient client, [NotNull] UANodeArguments nodeArguments)
        {
            ContractUtils.RequiresNotNull(client, nameof(client));
            ContractUtils.RequiresNotNull(nodeArguments, nameof(nodeArguments));

            // The arguments' own callback is not passed on here, unlike the UANodeArguments
            // overload of Read; only the endpoint and node are used.
            return client.ReadValue(nodeArguments.EndpointDescriptor, nodeArguments.NodeDescriptor);
        }

        #region Documentation Tags
        /// <summary>
        /// Executes a read operation, reading a value from a UA node's specified attribute.
        /// Throws an exception when the action fails.
        /// </summary>
        /// <param name="client">Object on which the method is invoked.</param>
        /// <param name="nodeArguments">Object that identifies a UA node including the endpoint it is located in.</param>
        /// <param name="attributeId">The UA attribute identifier.</param>
        #endregion
        [CanBeNull]
        public static object ReadValue([NotNull] this IEasyUAClient client, [NotNull] UANodeArguments nodeArguments, UAAttributeId attributeId)
        {
            ContractUtils.RequiresNotNull(client, nameof(client));
            ContractUtils.RequiresNotNull(nodeArguments, nameof(nodeArguments));

            // The arguments' descriptor is copied, never mutated, so the same UANodeArguments can
            // be reused with other attribute ids.
            var nodeDescriptor = !nodeArguments.NodeDescriptor.AttributeId.Equals(attributeId) ?
                new UANodeDescriptor(nodeArguments.NodeDescriptor) { AttributeId = attributeId } : nodeArguments.NodeDescriptor;
            return client.ReadValue(nodeArguments.EndpointDescriptor, nodeDescriptor);
        }

        #region Documentation Tags
        /// <summary>
        /// Executes a read operation, reading a value from a UA node's attribute.
        /// Throws an exception when the action fails.
        /// </summary>
        /// <param name="client">Object on which the method is invoked.</param>
        /// <param name="readArguments">Object that defines the read operation and the way it is executed.</param>
        #endregion
        [CanBeNull]
        [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "0")]
        public static object ReadValue([NotNull] this IEasyUAClient client, [NotNull] UAReadArguments readArguments)
        {
            ContractUtils.RequiresNotNull(client, nameof(client));
            ContractUtils.RequiresNotNull(readArguments, nameof(readArguments));

            // Three unwrappings: the validated result, its attribute data, and the attribute's own
            // value, which may be null.
            return client.ExecuteRead(readArguments).Validate().Value.Value.Value;
        }

        #region Documentation Tags
        /// <summary>
        /// Converts a <see cref="UAAttributeDataResult"/> to a <see cref="ValueResult"/>.
        /// </summary>
        /// <param name="attributeDataResult">Operation result with <see cref="UAAttributeData"/> value.</param>
        /// <returns>Operation result with value.</returns>
        #endregion
        [NotNull]
        static ValueResult MakeValueResult(
            [NotNull] UAAttributeDataResult attributeDataResult)
        {
            ContractUtils.RequiresNotNull(attributeDataResult, nameof(attributeDataResult));
            ContractUtils.EnsuresNotNullResult<ValueResult>();

            // The context and error info are copied over from the attribute data result. The value
            // is taken out of the attribute data, so attribute data must be present.
            return new ValueResult(attributeDataResult.Context, attributeDataResult.Value.Value, attributeDataResult.ErrorInfo);
        }

        #endregion


        ////////////////////////////////////////////////////////////////////////
        #region Subscribe...
        ////////////////////////////////////////////////////////////////////////


        /////////////////////////////////////////////////////////////////////////
        // ChangeSubscription

        #region ChangeDataChangeSubscription

        #region Documentation Tags
        /// <summary>
        /// Changes the parameters of a data change subscription.
        /// Throws an exception when the action fails.
        /// </summary>
        /// <param name="client">Object on which the method is invoked.</param>
        /// <param name="handle">Handle that identifies the alarm and condition subscription to be changed.</param>
        /// <param name="samplingInterval">New sampling interval, in ms.</param>
        /// <param name="absoluteDeadbandValue">The absolute value that must change in the data monitored item to cause a notification.</param>
        #endregion
        public static void ChangeDataChangeSubscription(
            [NotNull] this IEasyUAClient client, int handle, int samplingInterval, double absoluteDeadbandValue)
        {
            ContractUtils.RequiresNotNull(client, nameof(client));
            // With the Code Contracts rewriter on, a bad interval throws
            // ArgumentOutOfRangeException before the server is contacted.
            Contract.Requires<ArgumentOutOfRangeException>(UAUtilities.IsValidSamplingInterval(samplingInterval));

            // The monitored item's current arguments are fetched first so that the settings not
            // named here are carried over rather than reset.
            var monitoredItemArguments = client.GetMonitoredItemArguments(handle);
            // The copy constructor keeps every other monitoring setting. The filter is replaced as
            // a whole, so any earlier filter, including its deadband type, is discarded in favour
            // of an absolute deadband.
            var monitoringParameters = new UAMonitoringParameters(monitoredItemArguments.MonitoringParameters) {
                SamplingInterval = samplingInterval,
                Filter = new UADataChangeFilter {
                    DeadbandType = UADeadbandType.Absolute,
                    DeadbandValue = absoluteDeadbandValue
                }
            };
            // The existing subscription parameters are passed back unchanged, so only the
            // monitored item's own settings change.
            client.ExecuteSubscriptionChange(new EasyUASubscriptionChangeArguments(
                handle, monitoringParameters, monitoredItemArguments.SubscriptionParameters));
        }

        #endregion ChangeDataChangeSubscription


        #region ChangeMonitoredItemSubscription

        #region Documentation Tags
        /// <summary>
        /// Changes the parameters of a monitored item subscription.
        /// Throws an exception when the action fails.
        /// </summary>
        /// <param name="client">Object on which the method is invoked.</param>
        /// <param name="handle">Handle that identifies the alarm and condition subscription to be changed.</param>
        /// <param name="samplingInterval">New sampling interval, in ms.</param>
        #endregion
        public static void ChangeMonitoredItemSubscription([NotNull] this IEasyUAClient client, int handle, int samplingInterval)
        {
            ContractUtils.RequiresNotNull(client, nameof(client));
            Contract.Requires<ArgumentOutOfRangeException>(UAUtilities.IsValidSamplingInterval(samplingInterval));

            // The item's current arguments are read first, so that only the sampling interval
            // changes and the existing filter is kept.
            var monitoredItemArguments = client.GetMonitoredItemArguments(handle);
            var monitoringParameters = new UAMonitoringParameters(monitoredItemArguments.MonitoringParameters) {
                SamplingInterval = samplingInterval
            };
            client.ExecuteSubscriptionChange(new EasyUASubscriptionChangeArguments(
                handle, monitoringParameters, monitoredItemArguments.SubscriptionParameters));
        }

        #region Documentation Tags
        /// <summary>
        /// Changes the parameters of an alarm and condition subscription.
        /// Throws an exception when the action fails.
        /// </summary>
        /// <param name="client">Object on which the method is invoked.</param>
        /// <param name="handle">Handle that identifies the alarm and condition subscription to be changed.</param>
        /// <param name="monitoringParameters">New monitoring parameters.</param>
        #endregion
        public static void ChangeMonitoredItemSubscription([NotNull] this IEasyUAClient client, int handle, [NotNull] UAMonitoringParameters monitoringParameters)
        {
            ContractUtils.RequiresNotNull(client, nameof(client));
            ContractUtils.RequiresNotNull(monitoringParameters, nameof(monitoringParameters));

            // Only the handle and the new monitoring parameters are supplied here; unlike the
            // sampling-interval overloads, the item's current subscription parameters are not
            // looked up.
            client.ExecuteSubscriptionChange(new EasyUASubscriptionChangeArguments(handle, monitoringParameters));
        }

        #region Documentation Tags
        /// <summary>
        /// Executes an alarm and condition subscription change operation. Throws an exception when the action fails.
        /// </summary>
        /// <param name="client">Object on which the method is invoked.</param>
        /// <param name="subscriptionChangeArguments">Object that defines the alarm subscription change and the way it is executed.</param>
        #endregion
        [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "0")]
        public static void ChangeMonitoredItemSubscription(
            [NotNull] this IEasyUAClient client, [NotNull] EasyUASubscriptionChangeArguments subscriptionChangeArguments)
        {
            ContractUtils.RequiresNotNull(client, nameof(client));
            ContractUtils.RequiresNotNull(subscriptionChangeArguments, nameof(subscriptionChangeArguments));

            client.ExecuteSubscriptionChange(subscriptionChangeArguments);
        }

        #endregion ChangeMonitoredItemSubscription


        #region ChangeMultipleDataChangeSubscriptions

        #region Documentation Tags
        /// <summary>
        /// Changes the parameters of multiple data change subscriptions.
        /// Throws an exception when the action fails.
        /// </summary>
        /// <param name="client">Object on which the method is invoked.</param>
        /// <param name="handleArray">Array of handles that identifies the alarm and condition subscriptions to be changed.</param>
        /// <param name="samplingInterval">New sampling interval, in ms.</param>
        /// <param name="absoluteDeadbandValue">The absolute value that must change in the data monitored items to cause a notification.</param>
        #endregion
        [SuppressMessage(
            "Microsoft.Design", "CA1062:ValidateArgumentsOfstatic publicMethods")]
        public static void ChangeMultipleDataChangeSubscriptions(
            [NotNull] this IEasyUAClient client, [NotNull] int[] handleArray, int samplingInterval, double absoluteDeadbandValue)
        {
            ContractUtils.RequiresNotNull(client, nameof(client));
            ContractUtils.RequiresNotNull(handleArray, nameof(handleArray));
            Contract.Requires<ArgumentOutOfRangeException>(UAUtilities.IsValidSamplingInterval(samplingInterval));

            // One change entry per handle, in the same order as the handles. An empty array gives
            // an empty batch.
            var subscriptionChangeArgumentsArray = new EasyUASubscriptionChangeArguments[handleArray.Length];
            for (int i = 0; i < handleArray.Length; i++)
            {
                // All lookups finish before the single batch call below. If a lookup throws,
                // nothing has been sent to the server yet.
                var monitoredItemArguments = client.GetMonitoredItemArguments(handleArray[i]);
                // Each item keeps its own other monitoring settings, but all of them get the same
                // interval and absolute deadband.
                var monitoringParameters = new UAMonitoringParameters(monitoredItemArguments.MonitoringParameters) {
                    SamplingInterval = samplingInterval,
                    Filter = new UADataChangeFilter {
                        DeadbandType = UADeadbandType.Absolute,
                        DeadbandValue = absoluteDeadbandValue
                    }
                };
                subscriptionChangeArgumentsArray[i] = new EasyUASubscriptionChangeArguments(
                    handleArray[i], monitoringParameters, monitoredItemArguments.SubscriptionParameters);
            }
            // All changes go out together in one batch call, not one call per handle.
            client.ExecuteMultipleSubscriptionChanges(subscriptionChangeArgumentsArray);
        }

        #endregion ChangeMultipleDataChangeSubscriptions


        #region ChangeMultipleMonitoredItemSubscriptions

        #region Documentation Tags
        /// <summary>
        /// Changes the parameters of multiple monitored item subscriptions.
        /// Throws an exception when the action fails.
        /// </summary>
        /// <param name="client">Object on which the method is invoked.</param>
        /// <param name="handleArray">Array of handles that identifies the alarm and condition subscriptions to be changed.</param>
        /// <param name="samplingInterval">New sampling interval, in ms.</param>
        #endregion
        public static void ChangeMultipleMonitoredItemSubscriptions([NotNull] this IEasyUAClient client, [NotNull] int[] handleArray, int samplingInterval)
        {
            ContractUtils.RequiresNotNull(client, nameof(client));
            ContractUtils.RequiresNotNull(handleArray, nameof(handleArray));
            Contract.Requires<ArgumentOutOfRangeException>(UAUtilities.IsValidSamplingInterval(samplingInterval));

            // ToArray forces the query here, so every handle is looked up before the batch call.
            // Without it the lookups would run lazily inside the change call.
            var subscriptionChangeArgumentsArray = (
                from handle in handleArray
                let monitoredItemArguments = client.GetMonitoredItemArguments(handle)
                let monitoringParameters = new UAMonitoringParameters(monitoredItemArguments.MonitoringParameters) { SamplingInterval = samplingInterval }
                select new EasyUASubscriptionChangeArguments(handle, monitoringParameters, monitoredItemArguments.SubscriptionParameters))
                .ToArray();
            client.ExecuteMultipleSubscriptionChanges(subscriptionChangeArgumentsArray);
        }

        #region Documentation Tags
        /// <summary>
        /// Changes the parameters of multiple monitored item subscriptions.
        /// Throws an exception when the action fails.
        /// </summary>
        /// <param name="client">Object on which the method is invoked.</param>
        /// <param name="handleArray">Array of handles that identifies the alarm and condition subscriptions to be changed.</param>
        /// <param name="monitoringParameters">New monitoring parameters.</param>
        #endregion
        public static void ChangeMultipleMonitoredItemSubscriptions([NotNull] this IEasyUAClient client, [NotNull] int[] handleArray, [NotNull] UAMonitoringParameters monitoringParameters)
        {
            ContractUtils.RequiresNotNull(client, nameof(client));
            ContractUtils.RequiresNotNull(handleArray, nameof(handleArray));
            ContractUtils.RequiresNotNull(monitoringParameters, nameof(monitoringParameters));

            // The same monitoringParameters instance is shared by every entry. A change to it made
            // later would be seen by all of them.
            var subscriptionChangeArgumentsArray = (
                from handle in handleArray
                let monitoredItemArguments = client.GetMonitoredItemArguments(handle)
                select new EasyUASubscriptionChangeArguments(handle, monitoringParameters, monitoredItemArguments.SubscriptionParameters))
                .ToArray();
            client.ExecuteMultipleSubscriptionChanges(subscriptionChangeArgumentsArray);
        }

        #endregion ChangeMultipleMonitoredItemSubscriptions


        /////////////////////////////////////////////////////////////////////////
        // Subscribe

        #region SubscribeDataChange

        #region Documentation Tags
        /// <summary>
        /// Creates a new subscription for monitoring data changes.
        /// Throws an exception when the action fails.
        /// </summary>
        /// <param name="client">Object on which the method is invoked.</param>
        /// <param name="endpointDescriptor">Object that identifies a UA endpoint.</param>
        /// <param name="nodeDescriptor">Object that identifies a UA node in the specified server.</param>
        /// <param name="samplingInterval">Requested sampling interval, in ms.</param>
        #endregion
        public static int SubscribeDataChange(
            [NotNull] this IEasyUAClient client, [NotNull] UAEndpointDescriptor endpointDescriptor,
            [NotNull] UANodeDescriptor nodeDescriptor, int samplingInterval)
        {
            ContractUtils.RequiresNotNull(client, nameof(client));
            ContractUtils.RequiresNotNull(endpointDescriptor, nameof(endpointDescriptor));
            ContractUtils.RequiresNotNull(nodeDescriptor, nameof(nodeDescriptor));
            Contract.Requires<ArgumentOutOfRangeException>(UAUtilities.IsValidSamplingInterval(samplingInterval));

            // The cast picks the overload that takes a data change filter, since a bare null would
            // match more than one overload. A null filter leaves the monitoring parameters without
            // a filter.
            return client.SubscribeDataChange(endpointDescriptor, nodeDescriptor, samplingInterval, (UADataChangeFilter)null, null, null);
        }

        #region Documentation Tags
        /// <summary>
        /// Creates a new subscription for monitoring data changes.
        /// Throws an exception when the action fails.
        /// </summary>
        /// <param name="client">Object on which the method is invoked.</param>
        /// <param name="endpointDescriptor">Object that identifies a UA endpoint.</param>
        /// <param name="nodeDescriptor">Object that identifies a UA node in the specified server.</param>
        /// <param name="samplingInterval">Requested sampling interval, in ms.</param>
        /// <param name="dataChangeCallback">Method to be called when monitored item reports a data change.</param>
        #endregion
        public static int SubscribeDataChange(
            [NotNull] this IEasyUAClient client, [NotNull] UAEndpointDescriptor endpointDescriptor,
            [NotNull] UANodeDescriptor nodeDescriptor, int samplingInterval,
            [CanBeNull] EasyUADataChangeNotificationEventHandler dataChangeCallback)
        {
            ContractUtils.RequiresNotNull(client, nameof(client));
            ContractUtils.RequiresNotNull(endpointDescriptor, nameof(endpointDescriptor));
            ContractUtils.RequiresNotNull(nodeDescriptor, nameof(nodeDescriptor));
            Contract.Requires<ArgumentOutOfRangeException>(UAUtilities.IsValidSamplingInterval(samplingInterval));

            return client.SubscribeDataChange(endpointDescriptor, nodeDescriptor, samplingInterval, (UADataChangeFilter)null, dataChangeCallback, null);
        }

        #region Documentation Tags
        /// <summary>
        /// Creates a new subscription for monitoring data changes.
        /// Throws an exception when the action fails.
        /// </summary>
        /// <param name="client">Object on which the method is invoked.</param>
        /// <param name="endpointDescriptor">Object that identifies a UA endpoint.</param>
        /// <param name="nodeDescriptor">Object that identifies a UA node in the specified server.</param>
        /// <param name="samplingInterval">Requested sampling interval, in ms.</param>
        /// <param name="dataChangeCallback">Method to be called when monitored item reports a data change.</param>
        /// <param name="state">User-created object that is passed to the callback method when a data change event occurs.</param>
        #endregion
        public static int SubscribeDataChange(
            [NotNull] this IEasyUAClient client, [NotNull] UAEndpointDescriptor endpointDescriptor,
            [NotNull] UANodeDescriptor nodeDescriptor, int samplingInterval,
            [CanBeNull] EasyUADataChangeNotificationEventHandler dataChangeCallback, [CanBeNull] object state)
        {
            ContractUtils.RequiresNotNull(client, nameof(client));
            ContractUtils.RequiresNotNull(endpointDescriptor, nameof(endpointDescriptor));
            ContractUtils.RequiresNotNull(nodeDescriptor, nameof(nodeDescriptor));
            Contract.Requires<ArgumentOutOfRangeException>(UAUtilities.IsValidSamplingInterval(samplingInterval));

            return client.SubscribeDataChange(endpointDescriptor, nodeDescriptor, samplingInterval, (UADataChangeFilter)null, dataChangeCallback, state);
        }

        #region Documentation Tags
        /// <summary>
        /// Creates a new subscription for monitoring data changes.
        /// Throws an exception when the action fails.
        /// </summary>
        /// <param name="client">Object on which the method is invoked.</param>
        /// <param name="endpointDescriptor">Object that identifies a UA endpoint.</param>
        /// <param name="nodeDescriptor">Object that identifies a UA node in the specified server.</param>
        /// <param name="samplingInterval">Requested sampling interval, in ms.</param>
        /// <param name="state">User-created object that is passed to the callback method when a data change event occurs.</param>
        #endregion
        public static int SubscribeDataChange(
            [NotNull] this IEasyUAClient client, [NotNull] UAEndpointDescriptor endpointDescriptor,
            [NotNull] UANodeDescriptor nodeDescriptor, int samplingInterval, [CanBeNull] object state)
        {
            ContractUtils.RequiresNotNull(client, nameof(client));
            ContractUtils.RequiresNotNull(endpointDescriptor, nameof(endpointDescriptor));
            ContractUtils.RequiresNotNull(nodeDescriptor, nameof(nodeDescriptor));
            Contract.Requires<ArgumentOutOfRangeException>(UAUtilities.IsValidSamplingInterval(samplingInterval));

            return client.SubscribeDataChange(endpointDescriptor, nodeDescriptor, samplingInterval, (UADataChangeFilter)null, null, state);
        }

        #region Documentation Tags
        /// <summary>
        /// Creates a new subscription for monitoring data changes.
        /// Throws an exception when the action fails.
        /// </summary>
        /// <param name="client">Object on which the method is invoked.</param>
        /// <param name="endpointDescriptor">Object that identifies a UA endpoint.</param>
        /// <param name="nodeDescriptor">Object that identifies a UA node in the specified server.</param>
        /// <param name="samplingInterval">Requested sampling interval, in ms.</param>
        /// <param name="dataChangeFilter">The data change filter.</param>
        #endregion
        public static int SubscribeDataChange(
            [NotNull] this IEasyUAClient client, [NotNull] UAEndpointDescriptor endpointDescriptor,
            [NotNull] UANodeDescriptor nodeDescriptor, int samplingInterval, [CanBeNull] UADataChangeFilter dataChangeFilter)
        {
            ContractUtils.RequiresNotNull(client, nameof(client));
            ContractUtils.RequiresNotNull(endpointDescriptor, nameof(endpointDescriptor));
            ContractUtils.RequiresNotNull(nodeDescriptor, nameof(nodeDescriptor));
            Contract.Requires<ArgumentOutOfRangeException>(UAUtilities.IsValidSamplingInterval(samplingInterval));

            return client.SubscribeDataChange(endpointDescriptor, nodeDescriptor, samplingInterval, dataChangeFilter, null, null);
        }

        #region Documentation Tags
        /// <summary>
        /// Creates a new subscription for monitoring data changes.
        /// Throws an exception when the action fails.
        /// </summary>
        /// <param name="client">Object on which the method is invoked.</param>
        /// <param name="endpointDescriptor">Object that identifies a UA endpoint.</param>
        /// <param name="nodeDescriptor">Object that identifies a UA node in the specified server.</param>
        /// <param name="samplingInterval">Requested sampling interval, in ms.</param>
        /// <param name="dataChangeFilter">The data change filter.</param>
        /// <param name="dataChangeCallback">Method to be called when monitored item reports a data change.</param>
        /// <param name="state">User-created object that is passed to the callback method when a data change event occurs.</param>
        #endregion
        public static int SubscribeDataChange(
            [NotNull] this IEasyUAClient client, [NotNull] UAEndpointDescriptor endpointDescriptor,
            [NotNull] UANodeDescriptor nodeDescriptor, int samplingInterval, [CanBeNull] UADataChangeFilter dataChangeFilter,
            [CanBeNull] EasyUADataChangeNotificationEventHandler dataChangeCallback, [CanBeNull] object state)
        {
            ContractUtils.RequiresNotNull(client, nameof(client));
            ContractUtils.RequiresNotNull(endpointDescriptor, nameof(endpointDescriptor));
            ContractUtils.RequiresNotNull(nodeDescriptor, nameof(nodeDescriptor));
            Contract.Requires<ArgumentOutOfRangeException>(UAUtilities.IsValidSamplingInterval(samplingInterval));

            // The filter goes in as given; null means no filter is set.
            var monitoringParameters = new UAMonitoringParameters { SamplingInterval = samplingInterval, Filter = dataChangeFilter };
            // Data change subscriptions always watch the Value attribute, whatever attribute the
            // node descriptor names. Only the data change callback slot is filled; the event
            // callback is null.
            return client.SubscribeMonitoredItem(endpointDescriptor, nodeDescriptor, UAAttributeId.Value, monitoringParameters, dataChangeCallback, null, state);
        }

        #region Documentation Tags
        /// <summary>
        /// Creates a new subscription for monitoring data changes.
        /// Throws an exception when the action fails.
        /// </summary>
        /// <param name="client">Object on which the method is invoked.</param>
        /// <param name="endpointDescriptor">Object that identifies a UA endpoint.</param>
        /// <param name="nodeDescriptor">Object that identifies a UA node in the specified server.</param>
        /// <param name="samplingInterval">Requested sampling interval, in ms.</param>
        /// <param name="dataChangeFilter">The data change filter.</param>
        /// <param name="state">User-created object that is passed to the callback method when a data change event occurs.</param>
        #endregion
        public static int SubscribeDataChange(
            [NotNull] this IEasyUAClient client, [NotNull] UAEndpointDescriptor endpointDescriptor,
            [NotNull] UANodeDescriptor nodeDescriptor, int samplingInterval, [CanBeNull] UADataChangeFilter dataChangeFilter,
            [CanBeNull] object state)
        {
            ContractUtils.RequiresNotNull(client, nameof(client));
            ContractUtils.RequiresNotNull(endpointDescriptor, nameof(endpointDescriptor));
            ContractUtils.RequiresNotNull(nodeDescriptor, nameof(nodeDescriptor));
            Contract.Requires<ArgumentOutOfRangeException>(UAUtilities.IsValidSamplingInterval(samplingInterval));

            var monitoringParameters = new UAMonitoringParameters { SamplingInterval = samplingInterval, Filter = dataChangeFilter };
            return client.SubscribeMonitoredItem(endpointDescriptor, nodeDescriptor, UAAttributeId.Value, monitoringParameters, null, null, state);
        }

        #endregion SubscribeDataChange


        #region SubscribeEvent

        #region Documentation Tags
        /// <summary>
        /// Creates a new subscription for monitoring events.
        /// Throws an exception when the action fails.
        /// </summary>
        /// <param name="client">Object on which the method is invoked.</param>
        /// <param name="endpointDescriptor">Object that identifies a UA endpoint.</param>
        /// <param name="nodeDescriptor">Object that identifies a UA node in the specified server.</param>
        /// <param name="samplingInterval">Requested sampling interval, in ms.</param>
        #endregion
        public static int SubscribeEvent(
            [NotNull] this IEasyUAClient client, [NotNull] UAEndpointDescriptor endpointDescriptor,
            [NotNull] UANodeDescriptor nodeDescriptor, int samplingInterval)
        {
            ContractUtils.RequiresNotNull(client, nameof(client));
            ContractUtils.RequiresNotNull(endpointDescriptor, nameof(endpointDescriptor));
            ContractUtils.RequiresNotNull(nodeDescriptor, nameof(nodeDescriptor));
            Contract.Requires<ArgumentOutOfRangeException>(UAUtilities.IsValidSamplingInterval(samplingInterval));

            // The cast to UAEventFilter selects the event overload when the filter is null.
            return client.SubscribeEvent(endpointDescriptor, nodeDescriptor, samplingInterval, (UAEventFilter)null, null, null);
        }

        #region Documentation Tags
        /// <summary>
        /// Creates a new subscription for monitoring events.
        /// Throws an exception when the action fails.
        /// </summary>
        /// <param name="client">Object on which the method is invoked.</param>
        /// <param name="endpointDescriptor">Object that identifies a UA endpoint.</param>
        /// <param name="nodeDescriptor">Object that identifies a UA node in the specified server.</param>
        /// <param name="samplingInterval">Requested sampling interval, in ms.</param>
        /// <param name="eventCallback">Method to be called when monitored item reports an event.</param>
        #endregion
        public static int SubscribeEvent(
            [NotNull] this IEasyUAClient client, [NotNull] UAEndpointDescriptor endpointDescriptor,
            [NotNull] UANodeDescriptor nodeDescriptor, int samplingInterval,
            [CanBeNull] EasyUAEventNotificationEventHandler eventCallback)
        {
            ContractUtils.RequiresNotNull(client, nameof(client));
            ContractUtils.RequiresNotNull(endpointDescriptor, nameof(endpointDescriptor));
            ContractUtils.RequiresNotNull(nodeDescriptor, nameof(nodeDescriptor));
            Contract.Requires<ArgumentOutOfRangeException>(UAUtilities.IsValidSamplingInterval(samplingInterval));

            return client.SubscribeEvent(endpointDescriptor, nodeDescriptor, samplingInterval, (UAEventFilter)null, eventCallback, null);
        }

        #region Documentation Tags
        /// <summary>
        /// Creates a new subscription for monitoring events.
        /// Throws an exception when the action fails.
        /// </summary>
        /// <param name="client">Object on which the method is invoked.</param>
        /// <param name="endpointDescriptor">Object that identifies a UA endpoint.</param>
        /// <param name="nodeDescriptor">Object that identifies a UA node in the specified server.</param>
        /// <param name="samplingInterval">Requested sampling interval, in ms.</param>
        /// <param name="eventCallback">Method to be called when monitored item reports an event.</param>
        /// <param name="state">User-created object that is passed to the callback method when an event occurs.</param>
        #endregion
        public static int SubscribeEvent(
            [NotNull] this IEasyUAClient client, [NotNull] UAEndpointDescriptor endpointDescriptor,
            [NotNull] UANodeDescriptor nodeDescriptor, int samplingInterval,
            [CanBeNull] EasyUAEventNotificationEventHandler eventCallback, [CanBeNull] object state)
        {
            ContractUtils.RequiresNotNull(client, nameof(client));
            ContractUtils.RequiresNotNull(endpointDescriptor, nameof(endpointDescriptor));
            ContractUtils.RequiresNotNull(nodeDescriptor, nameof(nodeDescriptor));
            Contract.Requires<ArgumentOutOfRangeException>(UAUtilities.IsValidSamplingInterval(samplingInterval));

            return client.SubscribeEvent(endpointDescriptor, nodeDescriptor, samplingInterval, (UAEventFilter)null, eventCallback, state);
        }

        #region Documentation Tags
        /// <summary>
        /// Creates a new subscription for monitoring events.
        /// Throws an exception when the action fails.
        /// </summary>
        /// <param name="client">Object on which the method is invoked.</param>
        /// <param name="endpointDescriptor">Object that identifies a UA endpoint.</param>
        /// <param name="nodeDescriptor">Object that identifies a UA node in the specified server.</param>
        /// <param name="samplingInterval">Requested sampling interval, in ms.</param>
        /// <param name="state">User-created object that is passed to the callback method when an event occurs.</param>
        #endregion
        public static int SubscribeEvent(
            [NotNull] this IEasyUAClient client, [NotNull] UAEndpointDescriptor endpointDescriptor,
            [NotNull] UANodeDescriptor nodeDescriptor, int samplingInterval, [CanBeNull] object state)
        {
            ContractUtils.RequiresNotNull(client, nameof(client));
            ContractUtils.RequiresNotNull(endpointDescriptor, nameof(endpointDescriptor));
            ContractUtils.RequiresNotNull(nodeDescriptor, nameof(nodeDescriptor));
            Contract.Requires<ArgumentOutOfRangeException>(UAUtilities.IsValidSamplingInterval(samplingInterval));

            return client.SubscribeEvent(endpointDescriptor, nodeDescriptor, samplingInterval, (UAEventFilter)null, null, state);
        }

        #region Documentation Tags
        /// <summary>
        /// Creates a new subscription for monitoring events.
        /// Throws an exception when the action fails.
        /// </summary>
        /// <param name="client">Object on which the method is invoked.</param>
        /// <param name="endpointDescriptor">Object that identifies a UA endpoint.</param>
        /// <param name="nodeDescriptor">Object that identifies a UA node in the specified server.</param>
        /// <param name="samplingInterval">Requested sampling interval, in ms.</param>
        /// <param name="eventFilter">The event filter.</param>
        #endregion
        public static int SubscribeEvent(
            [NotNull] this IEasyUAClient client, [NotNull] UAEndpointDescriptor endpointDescriptor,
            [NotNull] UANodeDescriptor nodeDescriptor, int samplingInterval, [CanBeNull] UAEventFilter eventFilter)
        {
            ContractUtils.RequiresNotNull(client, nameof(client));
            ContractUtils.RequiresNotNull(endpointDescriptor, nameof(endpointDescriptor));
            ContractUtils.RequiresNotNull(nodeDescriptor, nameof(nodeDescriptor));
            Contract.Requires<ArgumentOutOfRangeException>(UAUtilities.IsValidSamplingInterval(samplingInterval));

            return client.SubscribeEvent(endpointDescriptor, nodeDescriptor, samplingInterval, eventFilter, null, null);
        }

        #region Documentation Tags
        /// <summary>
        /// Creates a new subscription for monitoring events.
        /// Throws an exception when the action fails.
        /// </summary>
        /// <param name="client">Object on which the method is invoked.</param>
        /// <param name="endpointDescriptor">Object that identifies a UA endpoint.</param>
        /// <param name="nodeDescriptor">Object that identifies a UA node in the specified server.</param>
        /// <param name="samplingInterval">Requested sampling interval, in ms.</param>
        /// <param name="eventFilter">The event filter.</param>
        /// <param name="eventCallback">Method to be called when monitored item reports an event.</param>
        /// <param name="state">User-created object that is passed to the callback method when an event occurs.</param>
        #endregion
        public static int SubscribeEvent(
            [NotNull] this IEasyUAClient client, [NotNull] UAEndpointDescriptor endpointDescriptor,
            [NotNull] UANodeDescriptor nodeDescriptor, int samplingInterval, [CanBeNull] UAEventFilter eventFilter,
            [CanBeNull] EasyUAEventNotificationEventHandler eventCallback, [CanBeNull] object state)
        {
            ContractUtils.RequiresNotNull(client, nameof(client));
            ContractUtils.RequiresNotNull(endpointDescriptor, nameof(endpointDescriptor));
            ContractUtils.RequiresNotNull(nodeDescriptor, nameof(nodeDescriptor));
            Contract.Requires<ArgumentOutOfRangeException>(UAUtilities.IsValidSamplingInterval(samplingInterval));

            // The event filter travels in the same Filter slot that data change subscriptions use
            // for their deadband filter.
            var monitoringParameters = new UAMonitoringParameters { SamplingInterval = samplingInterval, Filter = eventFilter };
            // Event subscriptions watch the EventNotifier attribute rather than Value. Only the
            // event callback slot is filled.
            return client.SubscribeMonitoredItem(endpointDescriptor, nodeDescriptor, UAAttributeId.EventNotifier, monitoringParameters, null, eventCallback, state);
        }

        #region Documentation Tags
        /// <summary>
        /// Creates a new subscription for monitoring events.
        /// Throws an exception when the action fails.
        /// </summary>
        /// <param name="client">Object on which the method is invoked.</param>
        /// <param name="endpointDescriptor">Object that identifies a UA endpoint.</param>
        /// <param name="nodeDescriptor">Object that identifies a UA node in the specified server.</param>
        /// <param name="samplingInterval">Requested sampling interval, in ms.</param>
        /// <param name="eventFilter">The event filter.</param>
        /// <param name="state">User-created object that is passed to the callback method when an event occurs.</param>
        #endregion
        public static int SubscribeEvent(
            [NotNull] this IEasyUAClient client, [NotNull] UAEndpointDescriptor endpointDescriptor,
            [NotNull] UANodeDescriptor nodeDescriptor, int samplingInterval, [CanBeNull] UAEventFilter eventFilter,
            [CanBeNull] object state)
        {
            ContractUtils.RequiresNotNull(client, nameof(client));
            ContractUtils.RequiresNotNull(endpointDescriptor, nameof(endpointDescriptor));
            ContractUtils.RequiresNotNull(nodeDescriptor, nameof(nodeDescriptor));
            Contract.Requires<ArgumentOutOfRangeException>(UAUtilities.IsValidSamplingInterval(samplingInterval));

            var monitoringParameters = new UAMonitoringParameters { SamplingInterval = samplingInterval, Filter = eventFilter };
            return client.SubscribeMonitoredItem(endpointDescriptor, nodeDescriptor, UAAttributeId.EventNotifier, monitoringParameters, null, null, state);
        }

        #endregion SubscribeEvent


        #region SubscribeMonitoredItem

        #region Documentation Tags
        /// <summary>
        /// Creates a new monitored item subscription for monitoring data changes.
        /// Throws an exception when the action fails.
        /// </summary>
        /// <param name="client">Object on which the method is invoked.</param>
        /// <param name="monitoredItemArguments">Object that identifies a particular UA monitored item to monitor.</param>
        #endregion
        [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "0")]
        public static int SubscribeMonitoredItem(
            [NotNull] this IEasyUAClient client, [NotNull] EasyUAMonitoredItemArguments monitoredItemArguments)
        {
            ContractUtils.RequiresNotNull(client, nameof(client));
            ContractUtils.RequiresNotNull(monitoredItemArguments, nameof(monitoredItemArguments));

            // Neither callback is given here, so notifications for this item have no per-item
            // callback.
            return client.SubscribeMonitoredItem(monitoredItemArguments, null, null, true);
        }

        #region Documentation Tags
        /// <summary>
        /// Creates a new monitored item subscription for monitoring data changes.
        /// Throws an exception when the action fails.
        /// </summary>
        /// <param name="client">Object on which the method is invoked.</param>
        /// <param name="monitoredItemArguments">Object to define the UA monitored item to be monitored.</param>
        /// <param name="dataChangeCallback">Method to be called when monitored item reports a data change.</param>
        #endregion
        public static int SubscribeMonitoredItem(
            [NotNull] this IEasyUAClient client, [NotNull] UAMonitoredItemArguments monitoredItemArguments,
            [NotNull] EasyUADataChangeNotificationEventHandler dataChangeCallback)
        {
            ContractUtils.RequiresNotNull(client, nameof(client));
            ContractUtils.RequiresNotNull(monitoredItemArguments, nameof(monitoredItemArguments));
            ContractUtils.RequiresNotNull(dataChangeCallback, nameof(dataChangeCallback));

            // Only the data change callback is set; the event callback slot stays null.
            return client.SubscribeMonitoredItem(monitoredItemArguments, dataChangeCallback, null, true);
        }

        #region Documentation Tags
        /// <summary>
        /// Creates a new alarm and condition subscription for monitoring events.
        /// Throws an exception when the action fails.
        /// </summary>
        /// <param name="client">Object on which the method is invoked.</param>
        /// <param name="monitoredItemArguments">Object that defines the alarm and condition subscription.</param>
        /// <param name="eventCallback">Method to be called when alarm and condition subscription reports an event.</param>
        #endregion
        public static int SubscribeMonitoredItem(
            [NotNull] this IEasyUAClient client, [NotNull] UAMonitoredItemArguments monitoredItemArguments,
            [NotNull] EasyUAEventNotificationEventHandler eventCallback)
        {
            ContractUtils.RequiresNotNull(client, nameof(client));
            ContractUtils.RequiresNotNull(monitoredItemArguments, nameof(monitoredItemArguments));
            ContractUtils.RequiresNotNull(eventCallback, nameof(eventCallback));

            // Only the event callback is set; the data change callback slot stays null.
            return client.SubscribeMonitoredItem(monitoredItemArguments, null, eventCallback, true);
        }

        #endregion SubscribeMonitoredItem


        #region UnsubscribeMonitoredItem

        #region Documentation Tags
        /// <summary>
        /// Terminates a monitored item subscription.
        /// Throws an exception when the action fails.
        /// </summary>
        /// <param name="client">Object on which the method is invoked.</param>
        /// <param name="handle">Handle that identifies the monitored item subscription to be terminated.</param>
        #endregion
        [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "0")]
        public static void UnsubscribeMonitoredItem([NotNull] this IEasyUAClient client, int handle)
        {
            ContractUtils.RequiresNotNull(client, nameof(client));

            // A single handle is wrapped in a one-element array for the multi-item unsubscribe.
            client.UnsubscribeMonitoredItem(new int[] { handle });
        }

        #endregion UnsubscribeMonitoredItem

        #endregion



        ////////////////////////////////////////////////////////////////////////
        #region Call...
        ////////////////////////////////////////////////////////////////////////

        #region Documentation Tags
        /// <summary>
        /// Executes a call method operation. Throws an exception when the action fails.
        /// </summary>
        /// <param name="client">Object on which the method is invoked.</param>
        /// <param name="callArguments">Object that defines the call operation and the way it is executed.</param>
        #endregion
        [NotNull]
        [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "0")]
        public static object[] CallMethod([NotNull] this IEasyUAClient client, [NotNull] UACallArguments callArguments)
        {
            ContractUtils.RequiresNotNull(client, nameof(client));
            ContractUtils.RequiresNotNull(callArguments, nameof(callArguments));
            ContractUtils.EnsuresNotNullResult<object[]>();

            // Validate throws if the call failed, so the output values are read only from a
            // successful result.
            var callResult = client.ExecuteCall(callArguments).Validate().CallResult;
            return callResult.CallOutputArgumentValues;
        }

        #region Documentation Tags
        /// <summary>
        /// Does a call method operation. Throws an exception when the action fails.
        /// </summary>
        /// <param name="client">Object on which the method is invoked.</param>
        /// <param name="endpointDescriptor">Object that identifies a UA endpoint.</param>
        /// <param name="methodNodeDescriptor">Object that identifies the method node.</param>
        /// <param name="objectNodeDescriptor">Object that identifies the object used as the type for the method node.</param>
        #endregion
        [NotNull]
        public static object[] CallMethod(
            [NotNull] this IEasyUAClient client, [NotNull] UAEndpointDescriptor endpointDescriptor,
            [NotNull] UANodeDescriptor objectNodeDescriptor, [NotNull] UANodeDescriptor methodNodeDescriptor)
        {
            ContractUtils.RequiresNotNull(client, nameof(client));
            ContractUtils.RequiresNotNull(endpointDescriptor, nameof(endpointDescriptor));
            ContractUtils.RequiresNotNull(objectNodeDescriptor, nameof(objectNodeDescriptor));
            ContractUtils.RequiresNotNull(methodNodeDescriptor, nameof(methodNodeDescriptor));
            ContractUtils.EnsuresNotNullResult<object[]>();

            // An empty array, not null, stands for "no input arguments", because the next overload
            // requires the array to be non-null.
            return client.CallMethod(endpointDescriptor, objectNodeDescriptor, methodNodeDescriptor, new object[] { });
        }

        #region Documentation Tags
        /// <summary>
        /// Does a call method operation. Throws an exception when the action fails.
        /// </summary>
        /// <param name="client">Object on which the method is invoked.</param>
        /// <param name="endpointDescriptor">Object that identifies a UA endpoint.</param>
        /// <param name="methodNodeDescriptor">Object that identifies the method node.</param>
        /// <param name="objectNodeDescriptor">Object that identifies the object used as the type for the method node.</param>
        /// <param name="inputArguments">The input arguments.</param>
        #endregion
        [NotNull]
        public static object[] CallMethod(
            [NotNull] this IEasyUAClient client, [NotNull] UAEndpointDescriptor endpointDescriptor,
            [NotNull] UANodeDescriptor objectNodeDescriptor, [NotNull] UANodeDescriptor methodNodeDescriptor, 
            [NotNull] object[] inputArguments)
        {
            ContractUtils.RequiresNotNull(client, nameof(client));
            ContractUtils.RequiresNotNull(endpointDescriptor, nameof(endpointDescriptor));
            ContractUtils.RequiresNotNull(objectNodeDescriptor, nameof(objectNodeDescriptor));
            ContractUtils.RequiresNotNull(methodNodeDescriptor, nameof(methodNodeDescriptor));
            ContractUtils.RequiresNotNull(inputArguments, nameof(inputArguments));
            ContractUtils.EnsuresNotNullResult<object[]>();

            // The cast to Type[] selects the overload with explicit input types. Null lets the
            // types be derived from the input values.
            return client.CallMethod(endpointDescriptor, objectNodeDescriptor, methodNodeDescriptor, inputArguments, (Type[])null);
        }

        #region Documentation Tags
        /// <summary>
        /// Does a call method operation. Throws an exception when the action fails.
        /// </summary>
        /// <param name="client">Object on which the method is invoked.</param>
        /// <param name="endpointDescriptor">Object that identifies a UA endpoint.</param>
        /// <param name="methodNodeDescriptor">Object that identifies the method node.</param>
        /// <param name="objectNodeDescriptor">Object that identifies the object used as the type for the method node.</param>
        /// <param name="inputArguments">The input arguments.</param>
        /// <param name="inputTypes">The array of input argument types. May be null in which case the types is derived from the input values.</param>
        #endregion
        [NotNull]
        public static object[] CallMethod(
            [NotNull] this IEasyUAClient client, [NotNull] UAEndpointDescriptor endpointDescriptor,
            [NotNull] UANodeDescriptor objectNodeDescriptor, [NotNull] UANodeDescriptor methodNodeDescriptor, 
            [NotNull] object[] inputArguments, [CanBeNull] Type[] inputTypes)
        {
            ContractUtils.RequiresNotNull(client, nameof(client));
            ContractUtils.RequiresNotNull(endpointDescriptor, nameof(endpointDescriptor));
            ContractUtils.RequiresNotNull(objectNodeDescriptor, nameof(objectNodeDescriptor));
            ContractUtils.RequiresNotNull(methodNodeDescriptor, nameof(methodNodeDescriptor));
            ContractUtils.RequiresNotNull(inputArguments, nameof(inputArguments));
            ContractUtils.EnsuresNotNullResult<object[]>();

            var callResult = client.ExecuteCall(endpointDescriptor, objectNodeDescriptor, methodNodeDescriptor, inputArguments, inputTypes);
            return callResult.CallOutputArgumentValues;
        }

        #region Documentation Tags
        /// <summary>
        /// Does a call method operation. Throws an exception when the action fails.
        /// </summary>
        /// <param name="client">Object on which the method is invoked.</param>
        /// <param name="endpointDescriptor">Object that identifies a UA endpoint.</param>
        /// <param name="methodNodeDescriptor">Object that identifies the method node.</param>
        /// <param name="objectNodeDescriptor">Object that identifies the object used as the type for the method node.</param>
        /// <param name="inputArguments">The input arguments.</param>
        /// <param name="inputTypeCodes">The array of input argument TypeCodes. May be null in which case the types is derived from the input values.</param>
        #endregion
        [NotNull]
        public static object[] CallMethod(
            [NotNull] this IEasyUAClient client, [NotNull] UAEndpointDescriptor endpointDescriptor,
            [NotNull] UANodeDescriptor objectNodeDescriptor, [NotNull] UANodeDescriptor methodNodeDescriptor, 
            [NotNull] object[] inputArguments, [CanBeNull] TypeCode[] inputTypeCodes)
        {
            ContractUtils.RequiresNotNull(client, nameof(client));
            ContractUtils.RequiresNotNull(endpointDescriptor, nameof(endpointDescriptor));
            ContractUtils.RequiresNotNull(objectNodeDescriptor, nameof(objectNodeDescriptor));
            ContractUtils.RequiresNotNull(methodNodeDescriptor, nameof(methodNodeDescriptor));
            ContractUtils.RequiresNotNull(inputArguments, nameof(inputArguments));
            ContractUtils.EnsuresNotNullResult<object[]>();

            // The type codes are used in place of Types. Null lets the types be derived from the
            // input values.
            var callResult = client.ExecuteCall(endpointDescriptor, objectNodeDescriptor, methodNodeDescriptor, inputArguments, inputTypeCodes);
            return callResult.CallOutputArgumentValues;
        }
        #endregion


        ////////////////////////////////////////////////////////////////////////
        #region Obsolete Methods
        ////////////////////////////////////////////////////////////////////////


        /////////////////////////////////////////////////////////////////////////
        // ChangeSubscription

        [Obsolete("OBSOLETE: Will be eventually removed. Use ChangeDataChangeSubscription instead.")]
        public static void ChangeMonitoredItemSubscription(
            [NotNull] this IEasyUAClient client, int handle, int samplingInterval, double absoluteDeadbandValue)
        {
            ContractUtils.RequiresNotNull(client, nameof(client));
            Contract.Requires<ArgumentOutOfRangeException>(UAUtilities.IsValidSamplingInterval(samplingInterval));

            // Argument checks run here as well as in the target method, so a failure reports this
            // method's arguments.
            client.ChangeDataChangeSubscription(handle, samplingInterval, absoluteDeadbandValue);
        }

        [Obsolete("OBSOLETE: Will be eventually removed. Use ChangeMultipleDataChangeSubscriptions instead.")]
        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfstatic publicMethods")]
        public static void ChangeMultipleMonitoredItemSubscriptions(
            [NotNull] this IEasyUAClient client, [NotNull] int[] handleArray, int samplingInterval, double absoluteDeadbandValue)
        {
            ContractUtils.RequiresNotNull(client, nameof(client));
            ContractUtils.RequiresNotNull(handleArray, nameof(handleArray));
            Contract.Requires<ArgumentOutOfRangeException>(UAUtilities.IsValidSamplingInterval(samplingInterval));

            // The same batch path as ChangeMultipleDataChangeSubscriptions, so the filter is
            // replaced with an absolute deadband for every handle.
            client.ChangeMultipleDataChangeSubscriptions(handleArray, samplingInterval, absoluteDeadbandValue);
        }


        /////////////////////////////////////////////////////////////////////////
        // Subscribe

        [Obsolete("OBSOLETE: Will be eventually removed. Use SubscribeDataChange instead.")]
        public static int SubscribeMonitoredItem(
            [NotNull] this IEasyUAClient client, [NotNull] UAEndpointDescriptor endpointDescriptor,
            [NotNull] UANodeDescriptor nodeDescriptor, int samplingInterval)
        {
            ContractUtils.RequiresNotNull(client, nameof(client));
            ContractUtils.RequiresNotNull(endpointDescriptor, nameof(endpointDescriptor));
            ContractUtils.RequiresNotNull(nodeDescriptor, nameof(nodeDescriptor));
            Contract.Requires<ArgumentOutOfRangeException>(UAUtilities.IsValidSamplingInterval(samplingInterval));

            // This obsolete form passes a new, default data change filter. The current
            // SubscribeDataChange overloads pass no filter instead, so the two forms do not send
            // identical parameters.
            return client.SubscribeDataChange(endpointDescriptor, nodeDescriptor, samplingInterval, new UADataChangeFilter(), null, null);
        }

        [Obsolete("OBSOLETE: Will be eventually removed. Use SubscribeDataChange instead.")]
        public static int SubscribeMonitoredItem(
            [NotNull] this IEasyUAClient client, [NotNull] UAEndpointDescriptor endpointDescriptor,
            [NotNull] UANodeDescriptor nodeDescriptor, int samplingInterval,
            [CanBeNull] EasyUADataChangeNotificationEventHandler dataChangeCallback)
        {
            ContractUtils.RequiresNotNull(client, nameof(client));
            ContractUtils.RequiresNotNull(endpointDescriptor, nameof(endpointDescriptor));
            ContractUtils.RequiresNotNull(nodeDescriptor, nameof(nodeDescriptor));
            Contract.Requires<ArgumentOutOfRangeException>(UAUtilities.IsValidSamplingInterval(samplingInterval));

            return client.SubscribeDataChange(endpointDescriptor, nodeDescriptor, samplingInterval, new UADataChangeFilter(), dataChangeCallback, null);
        }

        [Obsolete("OBSOLETE: Will be eventually removed. Use SubscribeDataChange instead.")]
        public static int SubscribeMonitoredItem(
            [NotNull] this IEasyUAClient client, [NotNull] UAEndpointDescriptor endpointDescriptor,
            [NotNull] UANodeDescriptor nodeDescriptor, int samplingInterval,
            [CanBeNull] EasyUADataChangeNotificationEventHandler dataChangeCallback, [CanBeNull] object state)
        {
            ContractUtils.RequiresNotNull(client, nameof(client));
            ContractUtils.RequiresNotNull(endpointDescriptor, nameof(endpointDescriptor));
            ContractUtils.RequiresNotNull(nodeDescriptor, nameof(nodeDescriptor));
            Contract.Requires<ArgumentOutOfRangeException>(UAUtilities.IsValidSamplingInterval(samplingInterval));

            return client.SubscribeDataChange(endpointDescriptor, nodeDescriptor, samplingInterval, new UADataChangeFilter(), dataChangeCallback, state);
        }

        [Obsolete("OBSOLETE: Will be eventually removed. Use SubscribeDataChange instead.")]
        public static int SubscribeMonitoredItem(
            [NotNull] this IEasyUAClient client, [NotNull] UAEndpointDescriptor endpointDescriptor,
            [NotNull] UANodeDescriptor nodeDescriptor, int samplingInterval, [CanBeNull] object state)
        {
            ContractUtils.RequiresNotNull(client, nameof(client));
            ContractUtils.RequiresNotNull(endpointDescriptor, nameof(endpointDescriptor));
            ContractUtils.RequiresNotNull(nodeDescriptor, nameof(nodeDescriptor));
            Contract.Requires<ArgumentOutOfRangeException>(UAUtilities.IsValidSamplingInterval(samplingInterval));

            return client.SubscribeDataChange(endpointDescriptor, nodeDescriptor, samplingInterval, new UADataChangeFilter(), null, state);
        }

        [Obsolete("OBSOLETE: Will be eventually removed. Use SubscribeDataChange instead.")]
        public static int SubscribeMonitoredItem(
            [NotNull] this IEasyUAClient client, [NotNull] UAEndpointDescriptor endpointDescriptor,
            [NotNull] UANodeDescriptor nodeDescriptor, int samplingInterval, double absoluteDeadbandValue)
        {
            ContractUtils.RequiresNotNull(client, nameof(client));
            ContractUtils.RequiresNotNull(endpointDescriptor, nameof(endpointDescriptor));
            ContractUtils.RequiresNotNull(nodeDescriptor, nameof(nodeDescriptor));
            Contract.Requires<ArgumentOutOfRangeException>(UAUtilities.IsValidSamplingInterval(samplingInterval));

            // An absolute deadband filter is built here; the other filter settings keep their
            // defaults.
            var filter = new UADataChangeFilter() {
                DeadbandType = UADeadbandType.Absolute,
                DeadbandValue = absoluteDeadbandValue
            };
            return client.SubscribeDataChange(endpointDescriptor, nodeDescriptor, samplingInterval, filter, null, null);
        }

        [Obsolete("OBSOLETE: Will be eventually removed. Use SubscribeDataChange instead.")]
        public static int SubscribeMonitoredItem(
            [NotNull] this IEasyUAClient client, [NotNull] UAEndpointDescriptor endpointDescriptor,
            [NotNull] UANodeDescriptor nodeDescriptor, int samplingInterval, double absoluteDeadbandValue,
            [CanBeNull] EasyUADataChangeNotificationEventHandler dataChangeCallback, [CanBeNull] object state)
        {
            ContractUtils.RequiresNotNull(client, nameof(client));
            ContractUtils.RequiresNotNull(endpointDescriptor, nameof(endpointDescriptor));
            ContractUtils.RequiresNotNull(nodeDescriptor, nameof(nodeDescriptor));
            Contract.Requires<ArgumentOutOfRangeException>(UAUtilities.IsValidSamplingInterval(samplingInterval));

            var filter = new UADataChangeFilter() {
                DeadbandType = UADeadbandType.Absolute,
                DeadbandValue = absoluteDeadbandValue
            };
            return client.SubscribeDataChange(endpointDescriptor, nodeDescriptor, samplingInterval, filter, dataChangeCallback, state);
        }

        [Obsolete("OBSOLETE: Will be eventually removed. Use SubscribeDataChange instead.")]
        public static int SubscribeMonitoredItem(
            [NotNull] this IEasyUAClient client, [NotNull] UAEndpointDescriptor endpointDescriptor,
            [NotNull] UANodeDescriptor nodeDescriptor, int samplingInterval, double absoluteDeadbandValue,
            [CanBeNull] object state)
        {
            ContractUtils.RequiresNotNull(client, nameof(client));
            ContractUtils.RequiresNotNull(endpointDescriptor, nameof(endpointDescriptor));
            ContractUtils.RequiresNotNull(nodeDescriptor, nameof(nodeDescriptor));
            Contract.Requires<ArgumentOutOfRangeException>(UAUtilities.IsValidSamplingInterval(samplingInterval));

            var filter = new UADataChangeFilter() {
                DeadbandType = UADeadbandType.Absolute,
                DeadbandValue = absoluteDeadbandValue
            };
            return client.SubscribeDataChange(endpointDescriptor, nodeDescriptor, samplingInterval, filter, null, state);
        }

        #endregion Obsolete Methods
    }
}
