using System;
using System.Runtime.InteropServices;

using JetBrains.Annotations;

using BriviNex.BaseLib;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.ValueDomains;
using BriviNex.EasyOpc.OperationModel;

// ReSharper disable RedundantUsingDirective
namespace BriviNex.EasyOpc.DataAccess.Extensions
{
    /// <summary>
    /// Provides extension methods for the <see cref="IEasyDAClient"/> interface.
    /// </summary>
    public static partial class IEasyDAClientExtension2
    {
        #region Public methods

        /// <overloads>
        /// Reads a property value.
        /// </overloads>
        /// <summary>
        /// Reads the value of the specified property of an item and converts it to an array of <see cref="System.DateTime"/>
        /// or <b>null</b>.
        /// </summary>
        /// <param name="client">Client object used.</param>
        /// <param name="machineName">
        /// Name of the machine where the server is located.
        /// </param>
        /// <param name="serverClass">
        /// OPC server class of the server.
        /// </param>
        /// <param name="itemId">
        /// Server-specific identifier (also called item ID) of the OPC item.
        /// </param>
        /// <param name="propertyId">
        /// Identification of the property.
        /// </param>
        /// <returns>
        /// An array of <see cref="System.DateTime"/> containing the retrieved property value, or <b>null</b>
        /// if retrieval of the value failed, or it was <b>null</b>.
        /// </returns>
        [Throws(typeof(ArgumentNullException))]
        [Throws(typeof(OpcException))]
        [NotNull]
        public static DateTime[] GetPropertyValueArrayOfDateTime([NotNull] this IEasyDAClient client,
            [NotNull, ValueDomain(typeof(UncOrDnsComputerNameValueDomain))] string machineName, [NotNull] string serverClass,
            [NotNull] string itemId, [NotNull] DAPropertyId propertyId)
        {
            // Contract
            Always.RequiresNotNull(client, nameof(client));
            // All names are checked before the ServerDescriptor is built, so a null argument is
            // reported under the name the caller used.
            Always.RequiresNotNull(machineName, nameof(machineName));
            Always.RequiresNotNull(serverClass, nameof(serverClass));
            Always.RequiresNotNull(itemId, nameof(itemId));
            Always.RequiresNotNull(propertyId, nameof(propertyId));

            // Only machineName and serverClass are packed into a ServerDescriptor. The item and
            // property identifiers are passed on unchanged to the descriptor-based overload, which
            // does the actual read.
            return client.GetPropertyValueArrayOfDateTime(new ServerDescriptor(machineName, serverClass),
                itemId,
                propertyId);
        }

        /// <summary>
        /// Reads the value of the specified property of an item and converts it to an array of <see cref="decimal"/>
        /// or <b>null</b>.
        /// </summary>
        /// <param name="client">Client object used.</param>
        /// <param name="serverDescriptor">
        /// Descriptor of the server (refer to <see cref="BriviNex.EasyOpc.ServerDescriptor"/>).
        /// </param>
        /// <param name="nodeDescriptor">
        /// Descriptor of the OPC item (refer to <see cref="BriviNex.EasyOpc.DataAccess.DANodeDescriptor"/>).
        /// </param>
        /// <param name="propertyDescriptor">
        /// Descriptor of the property (refer to <see cref="BriviNex.EasyOpc.DataAccess.DAPropertyDescriptor"/>).
        /// </param>
        /// <returns>
        /// An array of <see cref="decimal"/> containing the retrieved property value, or <b>null</b>
        /// if retrieval of the value failed, or it was <b>null</b>.
        /// </returns>
        [Throws(typeof(ArgumentNullException))]
        [Throws(typeof(OpcException))]
        [NotNull]
        public static decimal[] GetPropertyValueArrayOfDecimal([NotNull] this IEasyDAClient client,
            [NotNull] ServerDescriptor serverDescriptor, [NotNull] DANodeDescriptor nodeDescriptor,
            [NotNull] DAPropertyDescriptor propertyDescriptor)
        {
            // Contract
            Always.RequiresNotNull(client, nameof(client));
            // The descriptors are checked here so that a null argument fails before any server
            // call.
            Always.RequiresNotNull(serverDescriptor, nameof(serverDescriptor));
            Always.RequiresNotNull(nodeDescriptor, nameof(nodeDescriptor));
            Always.RequiresNotNull(propertyDescriptor, nameof(propertyDescriptor));

            // Reading and conversion are left to the generic GetPropertyValue with the array type
            // as its argument, so this overload only fixes the element type.
            return client.GetPropertyValue<decimal[]>(serverDescriptor, nodeDescriptor, propertyDescriptor);
        }

        /// <summary>
        /// Reads the value of the specified property of an item and converts it to an array of <see cref="decimal"/>
        /// or <b>null</b>.
        /// </summary>
        /// <param name="client">Client object used.</param>
        /// <param name="machineName">
        /// Name of the machine where the server is located.
        /// </param>
        /// <param name="serverClass">
        /// OPC server class of the server.
        /// </param>
        /// <param name="itemId">
        /// Server-specific identifier (also called item ID) of the OPC item.
        /// </param>
        /// <param name="propertyId">
        /// Identification of the property.
        /// </param>
        /// <returns>
        /// An array of <see cref="decimal"/> containing the retrieved property value, or <b>null</b>
        /// if retrieval of the value failed, or it was <b>null</b>.
        /// </returns>
        [Throws(typeof(ArgumentNullException))]
        [Throws(typeof(OpcException))]
        [NotNull]
        public static decimal[] GetPropertyValueArrayOfDecimal([NotNull] this IEasyDAClient client,
            [NotNull, ValueDomain(typeof(UncOrDnsComputerNameValueDomain))] string machineName, [NotNull] string serverClass,
            [NotNull] string itemId, [NotNull] DAPropertyId propertyId)
        {
            // Contract
            Always.RequiresNotNull(client, nameof(client));
            Always.RequiresNotNull(machineName, nameof(machineName));
            Always.RequiresNotNull(serverClass, nameof(serverClass));
            Always.RequiresNotNull(itemId, nameof(itemId));
            Always.RequiresNotNull(propertyId, nameof(propertyId));

            // This takes the same route as the other name-based overloads: the server parts are
            // wrapped and everything else goes to the descriptor overload.
            return client.GetPropertyValueArrayOfDecimal(new ServerDescriptor(machineName, serverClass),
                itemId,
                propertyId);
        }

        /// <summary>
        /// Reads the value of the specified property of an item and converts it to an array of <see cref="double"/>
        /// or <b>null</b>.
        /// </summary>
        /// <param name="client">Client object used.</param>
        /// <param name="serverDescriptor">
        /// Descriptor of the server (refer to <see cref="BriviNex.EasyOpc.ServerDescriptor"/>).
        /// </param>
        /// <param name="nodeDescriptor">
        /// Descriptor of the OPC item (refer to <see cref="BriviNex.EasyOpc.DataAccess.DANodeDescriptor"/>).
        /// </param>
        /// <param name="propertyDescriptor">
        /// Descriptor of the property (refer to <see cref="BriviNex.EasyOpc.DataAccess.DAPropertyDescriptor"/>).
        /// </param>
        /// <returns>
        /// An array of <see cref="double"/> containing the retrieved property value, or <b>null</b>
        /// if retrieval of the value failed, or it was <b>null</b>.
        /// </returns>
        [Throws(typeof(ArgumentNullException))]
        [Throws(typeof(OpcException))]
        [NotNull]
        public static double[] GetPropertyValueArrayOfDouble([NotNull] this IEasyDAClient client,
            [NotNull] ServerDescriptor serverDescriptor, [NotNull] DANodeDescriptor nodeDescriptor,
            [NotNull] DAPropertyDescriptor propertyDescriptor)
        {
            // Contract
            Always.RequiresNotNull(client, nameof(client));
            Always.RequiresNotNull(serverDescriptor, nameof(serverDescriptor));
            Always.RequiresNotNull(nodeDescriptor, nameof(nodeDescriptor));
            Always.RequiresNotNull(propertyDescriptor, nameof(propertyDescriptor));

            // The conversion is done by the generic reader, and double[] only selects the target
            // type.
            return client.GetPropertyValue<double[]>(serverDescriptor, nodeDescriptor, propertyDescriptor);
        }

        /// <summary>
        /// Reads the value of the specified property of an item and converts it to an array of <see cref="double"/>
        /// or <b>null</b>.
        /// </summary>
        /// <param name="client">Client object used.</param>
        /// <param name="machineName">
        /// Name of the machine where the server is located.
        /// </param>
        /// <param name="serverClass">
        /// OPC server class of the server.
        /// </param>
        /// <param name="itemId">
        /// Server-specific identifier (also called item ID) of the OPC item.
        /// </param>
        /// <param name="propertyId">
        /// Identification of the property.
        /// </param>
        /// <returns>
        /// An array of <see cref="double"/> containing the retrieved property value, or <b>null</b>
        /// if retrieval of the value failed, or it was <b>null</b>.
        /// </returns>
        [Throws(typeof(ArgumentNullException))]
        [Throws(typeof(OpcException))]
        [NotNull]
        public static double[] GetPropertyValueArrayOfDouble([NotNull] this IEasyDAClient client,
            [NotNull, ValueDomain(typeof(UncOrDnsComputerNameValueDomain))] string machineName, [NotNull] string serverClass,
            [NotNull] string itemId, [NotNull] DAPropertyId propertyId)
        {
            // Contract
            Always.RequiresNotNull(client, nameof(client));
            Always.RequiresNotNull(machineName, nameof(machineName));
            Always.RequiresNotNull(serverClass, nameof(serverClass));
            Always.RequiresNotNull(itemId, nameof(itemId));
            Always.RequiresNotNull(propertyId, nameof(propertyId));

            // The server parts are wrapped and the call is forwarded to the descriptor-based
            // double overload.
            return client.GetPropertyValueArrayOfDouble(new ServerDescriptor(machineName, serverClass),
                itemId,
                propertyId);
        }

        /// <summary>
        /// Reads the value of the specified property of an item and converts it to an array of <see cref="Int16"/>
        /// or <b>null</b>.
        /// </summary>
        /// <param name="client">Client object used.</param>
        /// <param name="serverDescriptor">
        /// Descriptor of the server (refer to <see cref="BriviNex.EasyOpc.ServerDescriptor"/>).
        /// </param>
        /// <param name="nodeDescriptor">
        /// Descriptor of the OPC item (refer to <see cref="BriviNex.EasyOpc.DataAccess.DANodeDescriptor"/>).
        /// </param>
        /// <param name="propertyDescriptor">
        /// Descriptor of the property (refer to <see cref="BriviNex.EasyOpc.DataAccess.DAPropertyDescriptor"/>).
        /// </param>
        /// <returns>
        /// An array of <see cref="Int16"/> containing the retrieved property value, or <b>null</b>
        /// if retrieval of the value failed, or it was <b>null</b>.
        /// </returns>
        [Throws(typeof(ArgumentNullException))]
        [Throws(typeof(OpcException))]
        [NotNull]
        public static short[] GetPropertyValueArrayOfInt16([NotNull] this IEasyDAClient client,
            [NotNull] ServerDescriptor serverDescriptor, [NotNull] DANodeDescriptor nodeDescriptor,
            [NotNull] DAPropertyDescriptor propertyDescriptor)
        {
            // Contract
            Always.RequiresNotNull(client, nameof(client));
            Always.RequiresNotNull(serverDescriptor, nameof(serverDescriptor));
            Always.RequiresNotNull(nodeDescriptor, nameof(nodeDescriptor));
            Always.RequiresNotNull(propertyDescriptor, nameof(propertyDescriptor));

            // The conversion is done by the generic reader, and short[] only selects the target
            // type.
            return client.GetPropertyValue<short[]>(serverDescriptor, nodeDescriptor, propertyDescriptor);
        }

        /// <summary>
        /// Reads the value of the specified property of an item and converts it to an array of <see cref="Int16"/>
        /// or <b>null</b>.
        /// </summary>
        /// <param name="client">Client object used.</param>
        /// <param name="machineName">
        /// Name of the machine where the server is located.
        /// </param>
        /// <param name="serverClass">
        /// OPC server class of the server.
        /// </param>
        /// <param name="itemId">
        /// Server-specific identifier (also called item ID) of the OPC item.
        /// </param>
        /// <param name="propertyId">
        /// Identification of the property.
        /// </param>
        /// <returns>
        /// An array of <see cref="Int16"/> containing the retrieved property value, or <b>null</b>
        /// if retrieval of the value failed, or it was <b>null</b>.
        /// </returns>
        [Throws(typeof(ArgumentNullException))]
        [Throws(typeof(OpcException))]
        [NotNull]
        public static short[] GetPropertyValueArrayOfInt16([NotNull] this IEasyDAClient client,
            [NotNull, ValueDomain(typeof(UncOrDnsComputerNameValueDomain))] string machineName, [NotNull] string serverClass,
            [NotNull] string itemId, [NotNull] DAPropertyId propertyId)
        {
            // Contract
            Always.RequiresNotNull(client, nameof(client));
            Always.RequiresNotNull(machineName, nameof(machineName));
            Always.RequiresNotNull(serverClass, nameof(serverClass));
            Always.RequiresNotNull(itemId, nameof(itemId));
            Always.RequiresNotNull(propertyId, nameof(propertyId));

            // The server parts are wrapped and the call is forwarded to the descriptor-based Int16
            // overload.
            return client.GetPropertyValueArrayOfInt16(new ServerDescriptor(machineName, serverClass),
                itemId,
                propertyId);
        }

        /// <summary>
        /// Reads the value of the specified property of an item and converts it to an array of <see cref="Int32"/>
        /// or <b>null</b>.
        /// </summary>
        /// <param name="client">Client object used.</param>
        /// <param name="serverDescriptor">
        /// Descriptor of the server (refer to <see cref="BriviNex.EasyOpc.ServerDescriptor"/>).
        /// </param>
        /// <param name="nodeDescriptor">
        /// Descriptor of the OPC item (refer to <see cref="BriviNex.EasyOpc.DataAccess.DANodeDescriptor"/>).
        /// </param>
        /// <param name="propertyDescriptor">
        /// Descriptor of the property (refer to <see cref="BriviNex.EasyOpc.DataAccess.DAPropertyDescriptor"/>).
        /// </param>
        /// <returns>
        /// An array of <see cref="Int32"/> containing the retrieved property value, or <b>null</b>
        /// if retrieval of the value failed, or it was <b>null</b>.
        /// </returns>
        [Throws(typeof(ArgumentNullException))]
        [Throws(typeof(OpcException))]
        [NotNull]
        public static int[] GetPropertyValueArrayOfInt32([NotNull] this IEasyDAClient client,
            [NotNull] ServerDescriptor serverDescriptor, [NotNull] DANodeDescriptor nodeDescriptor,
            [NotNull] DAPropertyDescriptor propertyDescriptor)
        {
            // Contract
            Always.RequiresNotNull(client, nameof(client));
            Always.RequiresNotNull(serverDescriptor, nameof(serverDescriptor));
            Always.RequiresNotNull(nodeDescriptor, nameof(nodeDescriptor));
            Always.RequiresNotNull(propertyDescriptor, nameof(propertyDescriptor));

            // The conversion is done by the generic reader, and int[] only selects the target
            // type.
            return client.GetPropertyValue<int[]>(serverDescriptor, nodeDescriptor, propertyDescriptor);
        }

        /// <summary>
        /// Reads the value of the specified property of an item and converts it to an array of <see cref="Int32"/>
        /// or <b>null</b>.
        /// </summary>
        /// <param name="client">Client object used.</param>
        /// <param name="machineName">
        /// Name of the machine where the server is located.
        /// </param>
        /// <param name="serverClass">
        /// OPC server class of the server.
        /// </param>
        /// <param name="itemId">
        /// Server-specific identifier (also called item ID) of the OPC item.
        /// </param>
        /// <param name="propertyId">
        /// Identification of the property.
        /// </param>
        /// <returns>
        /// An array of <see cref="Int32"/> containing the retrieved property value, or <b>null</b>
        /// if retrieval of the value failed, or it was <b>null</b>.
        /// </returns>
        [Throws(typeof(ArgumentNullException))]
        [Throws(typeof(OpcException))]
        [NotNull]
        public static int[] GetPropertyValueArrayOfInt32([NotNull] this IEasyDAClient client,
            [NotNull, ValueDomain(typeof(UncOrDnsComputerNameValueDomain))] string machineName, [NotNull] string serverClass,
            [NotNull] string itemId, [NotNull] DAPropertyId propertyId)
        {
            // Contract
            Always.RequiresNotNull(client, nameof(client));
            Always.RequiresNotNull(machineName, nameof(machineName));
            Always.RequiresNotNull(serverClass, nameof(serverClass));
            Always.RequiresNotNull(itemId, nameof(itemId));
            Always.RequiresNotNull(propertyId, nameof(propertyId));

            // The server parts are wrapped and the call is forwarded to the descriptor-based Int32
            // overload.
            return client.GetPropertyValueArrayOfInt32(new ServerDescriptor(machineName, serverClass),
                itemId,
                propertyId);
        }

        /// <summary>
        /// Reads the value of the specified property of an item and converts it to an array of <see cref="Int64"/>
        /// or <b>null</b>.
        /// </summary>
        /// <param name="client">Client object used.</param>
        /// <param name="serverDescriptor">
        /// Descriptor of the server (refer to <see cref="BriviNex.EasyOpc.ServerDescriptor"/>).
        /// </param>
        /// <param name="nodeDescriptor">
        /// Descriptor of the OPC item (refer to <see cref="BriviNex.EasyOpc.DataAccess.DANodeDescriptor"/>).
        /// </param>
        /// <param name="propertyDescriptor">
        /// Descriptor of the property (refer to <see cref="BriviNex.EasyOpc.DataAccess.DAPropertyDescriptor"/>).
        /// </param>
        /// <returns>
        /// An array of <see cref="Int64"/> containing the retrieved property value, or <b>null</b>
        /// if retrieval of the value failed, or it was <b>null</b>.
        /// </returns>
        [Throws(typeof(ArgumentNullException))]
        [Throws(typeof(OpcException))]
        [NotNull]
        public static long[] GetPropertyValueArrayOfInt64([NotNull] this IEasyDAClient client,
            [NotNull] ServerDescriptor serverDescriptor, [NotNull] DANodeDescriptor nodeDescriptor,
            [NotNull] DAPropertyDescriptor propertyDescriptor)
        {
            // Contract
            Always.RequiresNotNull(client, nameof(client));
            Always.RequiresNotNull(serverDescriptor, nameof(serverDescriptor));
            Always.RequiresNotNull(nodeDescriptor, nameof(nodeDescriptor));
            Always.RequiresNotNull(propertyDescriptor, nameof(propertyDescriptor));

            // The conversion is done by the generic reader, and long[] only selects the target
            // type.
            return client.GetPropertyValue<long[]>(serverDescriptor, nodeDescriptor, propertyDescriptor);
        }

        /// <summary>
        /// Reads the value of the specified property of an item and converts it to an array of <see cref="Int64"/>
        /// or <b>null</b>.
        /// </summary>
        /// <param name="client">Client object used.</param>
        /// <param name="machineName">
        /// Name of the machine where the server is located.
        /// </param>
        /// <param name="serverClass">
        /// OPC server class of the server.
        /// </param>
        /// <param name="itemId">
        /// Server-specific identifier (also called item ID) of the OPC item.
        /// </param>
        /// <param name="propertyId">
        /// Identification of the property.
        /// </param>
        /// <returns>
        /// An array of <see cref="Int64"/> containing the retrieved property value, or <b>null</b>
        /// if retrieval of the value failed, or it was <b>null</b>.
        /// </returns>
        [Throws(typeof(ArgumentNullException))]
        [Throws(typeof(OpcException))]
        [NotNull]
        public static long[] GetPropertyValueArrayOfInt64([NotNull] this IEasyDAClient client,
            [NotNull, ValueDomain(typeof(UncOrDnsComputerNameValueDomain))] string machineName, [NotNull] string serverClass,
            [NotNull] string itemId, [NotNull] DAPropertyId propertyId)
        {
            // Contract
            Always.RequiresNotNull(client, nameof(client));
            Always.RequiresNotNull(machineName, nameof(machineName));
            Always.RequiresNotNull(serverClass, nameof(serverClass));
            Always.RequiresNotNull(itemId, nameof(itemId));
            Always.RequiresNotNull(propertyId, nameof(propertyId));

            // The server parts are wrapped and the call is forwarded to the descriptor-based Int64
            // overload.
            return client.GetPropertyValueArrayOfInt64(new ServerDescriptor(machineName, serverClass),
                itemId,
                propertyId);
        }

        /// <summary>
        /// Reads the value of the specified property of an item and converts it to an array of <see cref="IntPtr"/>
        /// or <b>null</b>.
        /// </summary>
        /// <param name="client">Client object used.</param>
        /// <param name="serverDescriptor">
        /// Descriptor of the server (refer to <see cref="BriviNex.EasyOpc.ServerDescriptor"/>).
        /// </param>
        /// <param name="nodeDescriptor">
        /// Descriptor of the OPC item (refer to <see cref="BriviNex.EasyOpc.DataAccess.DANodeDescriptor"/>).
        /// </param>
        /// <param name="propertyDescriptor">
        /// Descriptor of the property (refer to <see cref="BriviNex.EasyOpc.DataAccess.DAPropertyDescriptor"/>).
        /// </param>
        /// <returns>
        /// An array of <see cref="IntPtr"/> containing the retrieved property value, or <b>null</b>
        /// if retrieval of the value failed, or it was <b>null</b>.
        /// </returns>
        [Throws(typeof(ArgumentNullException))]
        [Throws(typeof(OpcException))]
        [NotNull]
        public static IntPtr[] GetPropertyValueArrayOfIntPtr([NotNull] this IEasyDAClient client,
            [NotNull] ServerDescriptor serverDescriptor, [NotNull] DANodeDescriptor nodeDescriptor,
            [NotNull] DAPropertyDescriptor propertyDescriptor)
        {
            // Contract
            Always.RequiresNotNull(client, nameof(client));
            Always.RequiresNotNull(serverDescriptor, nameof(serverDescriptor));
            Always.RequiresNotNull(nodeDescriptor, nameof(nodeDescriptor));
            Always.RequiresNotNull(propertyDescriptor, nameof(propertyDescriptor));

            // The conversion is done by the generic reader, and IntPtr[] only selects the target
            // type, so element width follows the process bitness.
            return client.GetPropertyValue<IntPtr[]>(serverDescriptor, nodeDescriptor, propertyDescriptor);
        }

        /// <summary>
        /// Reads the value of the specified property of an item and converts it to an array of <see cref="IntPtr"/>
        /// or <b>null</b>.
        /// </summary>
        /// <param name="client">Client object used.</param>
        /// <param name="machineName">
        /// Name of the machine where the server is located.
        /// </param>
        /// <param name="serverClass">
        /// OPC server class of the server.
        /// </param>
        /// <param name="itemId">
        /// Server-specific identifier (also called item ID) of the OPC item.
        /// </param>
        /// <param name="propertyId">
        /// Identification of the property.
        /// </param>
        /// <returns>
        /// An array of <see cref="IntPtr"/> containing the retrieved property value, or <b>null</b>
        /// if retrieval of the value failed, or it was <b>null</b>.
        /// </returns>
        [Throws(typeof(ArgumentNullException))]
        [Throws(typeof(OpcException))]
        [NotNull]
        public static IntPtr[] GetPropertyValueArrayOfIntPtr([NotNull] this IEasyDAClient client,
            [NotNull, ValueDomain(typeof(UncOrDnsComputerNameValueDomain))] string machineName, [NotNull] string serverClass,
            [NotNull] string itemId, [NotNull] DAPropertyId propertyId)
        {
            // Contract
            Always.RequiresNotNull(client, nameof(client));
            Always.RequiresNotNull(machineName, nameof(machineName));
            Always.RequiresNotNull(serverClass, nameof(serverClass));
            Always.RequiresNotNull(itemId, nameof(itemId));
            Always.RequiresNotNull(propertyId, nameof(propertyId));

            // The server parts are wrapped and the call is forwarded to the descriptor-based
            // IntPtr overload.
            return client.GetPropertyValueArrayOfIntPtr(new ServerDescriptor(machineName, serverClass),
                itemId,
                propertyId);
        }

        /// <summary>
        /// Reads the value of the specified property of an item and converts it to an array of <see cref="float"/>
        /// or <b>null</b>.
        /// </summary>
        /// <param name="client">Client object used.</param>
        /// <param name="serverDescriptor">
        /// Descriptor of the server (refer to <see cref="BriviNex.EasyOpc.ServerDescriptor"/>).
        /// </param>
        /// <param name="nodeDescriptor">
        /// Descriptor of the OPC item (refer to <see cref="BriviNex.EasyOpc.DataAccess.DANodeDescriptor"/>).
        /// </param>
        /// <param name="propertyDescriptor">
        /// Descriptor of the property (refer to <see cref="BriviNex.EasyOpc.DataAccess.DAPropertyDescriptor"/>).
        /// </param>
        /// <returns>
        /// An array of <see cref="float"/> containing the retrieved property value, or <b>null</b>
        /// if retrieval of the value failed, or it was <b>null</b>.
        /// </returns>
        [Throws(typeof(ArgumentNullException))]
        [Throws(typeof(OpcException))]
        [NotNull]
        public static float[] GetPropertyValueArrayOfSingle([NotNull] this IEasyDAClient client,
            [NotNull] ServerDescriptor serverDescriptor, [NotNull] DANodeDescriptor nodeDescriptor,
            [NotNull] DAPropertyDescriptor propertyDescriptor)
        {
            // Contract
            Always.RequiresNotNull(client, nameof(client));
            Always.RequiresNotNull(serverDescriptor, nameof(serverDescriptor));
            Always.RequiresNotNull(nodeDescriptor, nameof(nodeDescriptor));
            Always.RequiresNotNull(propertyDescriptor, nameof(propertyDescriptor));

            // The conversion is done by the generic reader, and float[] only selects the target
            // type.
            return client.GetPropertyValue<float[]>(serverDescriptor, nodeDescriptor, propertyDescriptor);
        }

        /// <summary>
        /// Reads the value of the specified property of an item and converts it to an array of <see cref="float"/>
        /// or <b>null</b>.
        /// </summary>
        /// <param name="client">Client object used.</param>
        /// <param name="machineName">
        /// Name of the machine where the server is located.
        /// </param>
        /// <param name="serverClass">
        /// OPC server class of the server.
        /// </param>
        /// <param name="itemId">
        /// Server-specific identifier (also called item ID) of the OPC item.
        /// </param>
        /// <param name="propertyId">
        /// Identification of the property.
        /// </param>
        /// <returns>
        /// An array of <see cref="float"/> containing the retrieved property value, or <b>null</b>
        /// if retrieval of the value failed, or it was <b>null</b>.
        /// </returns>
        [Throws(typeof(ArgumentNullException))]
        [Throws(typeof(OpcException))]
        [NotNull]
        public static float[] GetPropertyValueArrayOfSingle([NotNull] this IEasyDAClient client,
            [NotNull, ValueDomain(typeof(UncOrDnsComputerNameValueDomain))] string machineName, [NotNull] string serverClass,
            [NotNull] string itemId, [NotNull] DAPropertyId propertyId)
        {
            // Contract
            Always.RequiresNotNull(client, nameof(client));
            Always.RequiresNotNull(machineName, nameof(machineName));
            Always.RequiresNotNull(serverClass, nameof(serverClass));
            Always.RequiresNotNull(itemId, nameof(itemId));
            Always.RequiresNotNull(propertyId, nameof(propertyId));

            // The server parts are wrapped and the call is forwarded to the descriptor-based
            // Single overload.
            return client.GetPropertyValueArrayOfSingle(new ServerDescriptor(machineName, serverClass),
                itemId,
                propertyId);
        }

        /// <summary>
        /// Reads the value of the specified property of an item and converts it to an array of <see cref="string"/> or <b>null</b>.
        /// </summary>
        /// <param name="client">Client object used.</param>
        /// <param name="serverDescriptor">
        /// Descriptor of the server (refer to <see cref="BriviNex.EasyOpc.ServerDescriptor"/>).
        /// </param>
        /// <param name="nodeDescriptor">
        /// Descriptor of the OPC item (refer to <see cref="BriviNex.EasyOpc.DataAccess.DANodeDescriptor"/>).
        /// </param>
        /// <param name="propertyDescriptor">
        /// Descriptor of the property (refer to <see cref="BriviNex.EasyOpc.DataAccess.DAPropertyDescriptor"/>).
        /// </param>
        /// <returns>
        /// An array of <see cref="string"/> containing the retrieved property value, or <b>null</b>
        /// if retrieval of the value failed, or it was <b>null</b>.
        /// </returns>
        [Throws(typeof(ArgumentNullException))]
        [Throws(typeof(OpcException))]
        [ItemCanBeNull]
        [NotNull]
        public static string[] GetPropertyValueArrayOfString([NotNull] this IEasyDAClient client,
            [NotNull] ServerDescriptor serverDescriptor, [NotNull] DANodeDescriptor nodeDescriptor,
            [NotNull] DAPropertyDescriptor propertyDescriptor)
        {
            // Contract
            Always.RequiresNotNull(client, nameof(client));
            Always.RequiresNotNull(serverDescriptor, nameof(serverDescriptor));
            Always.RequiresNotNull(nodeDescriptor, nameof(nodeDescriptor));
            Always.RequiresNotNull(propertyDescriptor, nameof(propertyDescriptor));

            // The conversion is done by the generic reader. Elements of the resulting array may be
            // null, as ItemCanBeNull declares.
            return client.GetPropertyValue<string[]>(serverDescriptor, nodeDescriptor, propertyDescriptor);
        }

        /// <summary>
        /// Reads the value of the specified property of an item and converts it to an array of <see cref="string"/> or <b>null</b>.
        /// </summary>
        /// <param name="client">Client object used.</param>
        /// <param name="machineName">
        /// Name of the machine where the server is located.
        /// </param>
        /// <param name="serverClass">
        /// OPC server class of the server.
        /// </param>
        /// <param name="itemId">
        /// Server-specific identifier (also called item ID) of the OPC item.
        /// </param>
        /// <param name="propertyId">
        /// Identification of the property.
        /// </param>
        /// <returns>
        /// An array of <see cref="string"/> containing the retrieved property value, or <b>null</b>
        /// if retrieval of the value failed, or it was <b>null</b>.
        /// </returns>
        [Throws(typeof(ArgumentNullException))]
        [Throws(typeof(OpcException))]
        [ItemCanBeNull]
        [NotNull]
        public static string[] GetPropertyValueArrayOfString([NotNull] this IEasyDAClient client,
            [NotNull, ValueDomain(typeof(UncOrDnsComputerNameValueDomain))] string machineName, [NotNull] string serverClass,
            [NotNull] string itemId, [NotNull] DAPropertyId propertyId)
        {
            // Contract
            Always.RequiresNotNull(client, nameof(client));
            Always.RequiresNotNull(machineName, nameof(machineName));
            Always.RequiresNotNull(serverClass, nameof(serverClass));
            Always.RequiresNotNull(itemId, nameof(itemId));
            Always.RequiresNotNull(propertyId, nameof(propertyId));

            // The server parts are wrapped and the call is forwarded to the descriptor-based
            // string overload, which the alarm area shortcut also relies on.
            return client.GetPropertyValueArrayOfString(new ServerDescriptor(machineName, serverClass),
                itemId,
                propertyId);
        }

        /// <summary>
        /// Reads the access rights property value of the item.
        /// </summary>
        /// <param name="client">Client object used.</param>
        /// <param name="serverDescriptor">
        /// Descriptor of the server (refer to <see cref="BriviNex.EasyOpc.ServerDescriptor"/>).
        /// </param>
        /// <param name="nodeDescriptor">
        /// Descriptor of the OPC item (refer to <see cref="BriviNex.EasyOpc.DataAccess.DANodeDescriptor"/>).
        /// </param>
        /// <returns>
        /// Enumeration indicating the access rights, or <see cref="BriviNex.EasyOpc.DataAccess.DAAccessRight.NotSet"/> if retrieval of the value failed, or the value was null.
        /// </returns>
        /// <remarks>
        /// This method is a convenient wrapper of <see cref="GetPropertyValue">GetPropertyValue</see>
        /// method for a special case, for example, the method name is strongly typed and, as such, is easily discoverable via Intellisense.
        /// </remarks>
        [Throws(typeof(ArgumentNullException))]
        [Throws(typeof(OpcException))]
        [NotNull]
        public static DAAccessRight GetAccessRightsPropertyValue([NotNull] this IEasyDAClient client,
            [NotNull] ServerDescriptor serverDescriptor, [NotNull] DANodeDescriptor nodeDescriptor)
        {
            // Contract
            Always.RequiresNotNull(client, nameof(client));
            // The access rights come from the well-known AccessRights property, so callers need no
            // property identifier. Both checks run before any server call.
            Always.RequiresNotNull(serverDescriptor, nameof(serverDescriptor));
            Always.RequiresNotNull(nodeDescriptor, nameof(nodeDescriptor));

            // The property is read as Int32, and the unchecked int-to-uint cast keeps every bit,
            // so a flag pattern that sets the top bit (for example -1 becoming 0xFFFFFFFF) reaches
            // the DAAccessRight enum intact instead of arriving as a negative number.
            return (DAAccessRight)(uint)client.GetPropertyValueInt32(serverDescriptor, nodeDescriptor, DAPropertyIds.AccessRights);
        }

        /// <summary>
        /// Reads the access rights property value of the item.
        /// </summary>
        /// <param name="client">Client object used.</param>
        /// <param name="machineName">
        /// Name of the machine where the server is located.
        /// </param>
        /// <param name="serverClass">
        /// OPC server class of the server.
        /// </param>
        /// <param name="itemId">
        /// Server-specific identifier (also called item ID) of the OPC item.
        /// </param>
        /// <returns>
        /// Enumeration indicating the access rights, or <see cref="BriviNex.EasyOpc.DataAccess.DAAccessRight.NotSet"/>
        /// if retrieval of the value failed, or the value was null.
        /// </returns>
        /// <remarks>
        /// This method is a convenient wrapper of <see cref="GetPropertyValue">GetPropertyValue</see>
        /// method for a special case, for example, the method name is strongly typed and, as such, is easily discoverable via Intellisense.
        /// </remarks>
        [Throws(typeof(ArgumentNullException))]
        [Throws(typeof(OpcException))]
        [NotNull]
        public static DAAccessRight GetAccessRightsPropertyValue([NotNull] this IEasyDAClient client,
            [NotNull, ValueDomain(typeof(UncOrDnsComputerNameValueDomain))] string machineName, [NotNull] string serverClass,
            [NotNull] string itemId)
        {
            // Contract
            Always.RequiresNotNull(client, nameof(client));
            // These checks run before the ServerDescriptor is built, so a null name is reported
            // under this method's parameter name.
            Always.RequiresNotNull(machineName, nameof(machineName));
            Always.RequiresNotNull(serverClass, nameof(serverClass));
            Always.RequiresNotNull(itemId, nameof(itemId));

            // Only the server parts are packed into a ServerDescriptor. The item ID goes on to the
            // descriptor overload, which keeps the AccessRights property choice and the enum cast
            // in one place.
            return client.GetAccessRightsPropertyValue(
                new ServerDescriptor(machineName, serverClass),
                itemId);
        }

        /// <summary>
        /// Reads the alarm area list property value of the item.
        /// </summary>
        /// <param name="client">Client object used.</param>
        /// <param name="serverDescriptor">
        /// Descriptor of the server (refer to <see cref="BriviNex.EasyOpc.ServerDescriptor"/>).
        /// </param>
        /// <param name="nodeDescriptor">
        /// Descriptor of the OPC item (refer to <see cref="BriviNex.EasyOpc.DataAccess.DANodeDescriptor"/>).
        /// </param>
        /// <returns>
        /// An array of strings containing the retrieved property value, or <b>null</b> if retrieval of
        /// the value failed, or it was <b>null</b>.
        /// </returns>
        /// <remarks>
        /// This method is a convenient wrapper of <see cref="GetPropertyValue">GetPropertyValue</see>
        /// method for a special case, for example, the method name is strongly typed and, as such, is easily discoverable via Intellisense.
        /// </remarks>
        [Throws(typeof(ArgumentNullException))]
        [Throws(typeof(OpcException))]
        [ItemCanBeNull]
        [NotNull]
        public static string[] GetAlarmAreaListPropertyValue([NotNull] this IEasyDAClient client,
            [NotNull] ServerDescriptor serverDescriptor, [NotNull] DANodeDescriptor nodeDescriptor)
        {
            // Contract
            Always.RequiresNotNull(client, nameof(client));
            // Both descriptors are checked here so that a null argument is reported under this
            // method's parameter name before any server work begins.
            Always.RequiresNotNull(serverDescriptor, nameof(serverDescriptor));
            Always.RequiresNotNull(nodeDescriptor, nameof(nodeDescriptor));

            // This delegates to the string-array reader with the well-known AlarmAreaList
            // property, so a failed or null read behaves exactly as it does for any other
            // string-array property. Individual entries may be null, as the ItemCanBeNull
            // annotation states.
            return client.GetPropertyValueArrayOfString(serverDescriptor, nodeDescriptor, DAPropertyIds.AlarmAreaList);
        }

        /// <summary>
        /// Reads the alarm area list property value of the item.
        /// </summary>
        /// <param name="client">Client object used.</param>
        /// <param name="machineName">
        /// Name of the machine where the server is located.
        /// </param>
        /// <param name="serverClass">
        /// OPC server class of the server.
        /// </param>
        /// <param name="itemId">
        /// Server-specific identifier (also called item ID) of the OPC item.
        /// </param>
        /// <returns>
        /// An array of strings containing the retrieved property value, or <b>null</b> if retrieval of
        /// the value failed, or it was <b>null</b>.
        /// </returns>
        /// <remarks>
        /// This method is a convenient wrapper of <see cref="GetPropertyValue">GetPropertyValue</see>
        /// method for a special case, for example, the method name is strongly typed and, as such, is easily discoverable via Intellisense.
        /// </remarks>
        [Throws(typeof(ArgumentNullException))]
        [Throws(typeof(OpcException))]
        [ItemCanBeNull]
        [NotNull]
        public static string[] GetAlarmAreaListPropertyValue([NotNull] this IEasyDAClient client,
            [NotNull, ValueDomain(typeof(UncOrDnsComputerNameValueDomain))] string machineName, [NotNull] string serverClass,
            [NotNull] string itemId)
        {
            // Contract
            Always.RequiresNotNull(client, nameof(client));
            // These checks run before the ServerDescriptor is built, so a null name is reported
            // under this method's parameter name.
            Always.RequiresNotNull(machineName, nameof(machineName));
            Always.RequiresNotNull(serverClass, nameof(serverClass));
            Always.RequiresNotNull(itemId, nameof(itemId));

            // This routes through the descriptor overload, so the AlarmAreaList property choice
            // stays in one place.
            return client.GetAlarmAreaListPropertyValue(new ServerDescriptor(machineName, serverClass), itemId);
        }

        #endregion
    }
}
