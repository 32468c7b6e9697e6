using System;
using System.Collections.Generic;

using JetBrains.Annotations;

using BriviNex.BaseLib.Diagnostics.Contracts;

namespace BriviNex.EasyOpc.DataAccess.Extensions
{
    /// <summary>
    /// Extension to the <see cref="EasyDAClient"/> component.
    /// </summary>
    public static partial class IEasyDAClientExtension2
    {
        /// <summary>
        /// Writes an array of <see cref="Int16"/> value to the item specified by its parameters.
        /// </summary>
        /// <param name="client">An <see cref="EasyDAClient"/> object.</param>
        /// <param name="machineName">Name of the machine to use.</param>
        /// <param name="serverClass">Class of the server to use.</param>
        /// <param name="itemId">Item ID of the item to use.</param>
        /// <param name="value">Value that will be written to the item.</param>
        // ReSharper disable once RedundantArgumentName
        public static void WriteItemValueArrayOfInt16(
            [NotNull] this IEasyDAClient client,
            [NotNull] string machineName, [NotNull] string serverClass, [NotNull] string itemId, [NotNull] Int16[] value)
        {
            ContractUtils.RequiresNotNull(client, "client");
            ContractUtils.RequiresNotNull(machineName, "machineName");
            ContractUtils.RequiresNotNull(serverClass, "serverClass");
            ContractUtils.RequiresNotNull(itemId, "itemId");
            ContractUtils.RequiresNotNull(value, "value");
        }

        /// <summary>
        /// Writes an array of <see cref="Int32"/> value to the item specified by its descriptor.
        /// </summary>
        /// <param name="client">An <see cref="EasyDAClient"/> object.</param>
        /// <param name="serverDescriptor">A <see cref="ServerDescriptor"/> object to use.</param>
        /// <param name="nodeDescriptor">A <see cref="DANodeDescriptor"/> object to use.</param>
        /// <param name="value">Value that will be written to the item.</param>
        public static void WriteItemValueArrayOfInt32(
            [NotNull] this IEasyDAClient client,
            [NotNull] ServerDescriptor serverDescriptor, [NotNull] DANodeDescriptor nodeDescriptor,
            [NotNull] Int32[] value)
        {
            ContractUtils.RequiresNotNull(client, "client");
            ContractUtils.RequiresNotNull(serverDescriptor, "serverDescriptor");
            ContractUtils.RequiresNotNull(nodeDescriptor, "nodeDescriptor");
            ContractUtils.RequiresNotNull(value, "value");
        }

        /// <summary>
        /// Writes an array of <see cref="Int32"/> value to the item specified by its parameters.
        /// </summary>
        /// <param name="client">An <see cref="EasyDAClient"/> object.</param>
        /// <param name="machineName">Name of the machine to use.</param>
        /// <param name="serverClass">Class of the server to use.</param>
        /// <param name="itemId">Item ID of the item to use.</param>
        /// <param name="value">Value that will be written to the item.</param>
        // ReSharper disable once RedundantArgumentName
        public static void WriteItemValueArrayOfInt32(
            [NotNull] this IEasyDAClient client,
            [NotNull] string machineName, [NotNull] string serverClass, [NotNull] string itemId, [NotNull] Int32[] value)
        {
            ContractUtils.RequiresNotNull(client, "client");
            ContractUtils.RequiresNotNull(machineName, "machineName");
            ContractUtils.RequiresNotNull(serverClass, "serverClass");
            ContractUtils.RequiresNotNull(itemId, "itemId");
            ContractUtils.RequiresNotNull(value, "value");
        }

        /// <summary>
        /// Writes an array of <see cref="Int64"/> value to the item specified by its descriptor.
        /// </summary>
        /// <param name="client">An <see cref="EasyDAClient"/> object.</param>
        /// <param name="serverDescriptor">A <see cref="ServerDescriptor"/> object to use.</param>
        /// <param name="nodeDescriptor">A <see cref="DANodeDescriptor"/> object to use.</param>
        /// <param name="value">Value that will be written to the item.</param>
        public static void WriteItemValueArrayOfInt64(
            [NotNull] this IEasyDAClient client,
            [NotNull] ServerDescriptor serverDescriptor, [NotNull] DANodeDescriptor nodeDescriptor,
            [NotNull] Int64[] value)
        {
            ContractUtils.RequiresNotNull(client, "client");
            ContractUtils.RequiresNotNull(serverDescriptor, "serverDescriptor");
            ContractUtils.RequiresNotNull(nodeDescriptor, "nodeDescriptor");
            ContractUtils.RequiresNotNull(value, "value");
        }

        /// <summary>
        /// Writes an array of <see cref="Int64"/> value to the item specified by its parameters.
        /// </summary>
        /// <param name="client">An <see cref="EasyDAClient"/> object.</param>
        /// <param name="machineName">Name of the machine to use.</param>
        /// <param name="serverClass">Class of the server to use.</param>
        /// <param name="itemId">Item ID of the item to use.</param>
        /// <param name="value">Value that will be written to the item.</param>
        // ReSharper disable once RedundantArgumentName
        public static void WriteItemValueArrayOfInt64(
            [NotNull] this IEasyDAClient client,
            [NotNull] string machineName, [NotNull] string serverClass, [NotNull] string itemId, [NotNull] Int64[] value)
        {
            ContractUtils.RequiresNotNull(client, "client");
            ContractUtils.RequiresNotNull(machineName, "machineName");
            ContractUtils.RequiresNotNull(serverClass, "serverClass");
            ContractUtils.RequiresNotNull(itemId, "itemId");
            ContractUtils.RequiresNotNull(value, "value");
        }

        /// <summary>
        /// Writes an array of <see cref="Single"/> value to the item specified by its descriptor.
        /// </summary>
        /// <param name="client">An <see cref="EasyDAClient"/> object.</param>
        /// <param name="serverDescriptor">A <see cref="ServerDescriptor"/> object to use.</param>
        /// <param name="nodeDescriptor">A <see cref="DANodeDescriptor"/> object to use.</param>
        /// <param name="value">Value that will be written to the item.</param>
        public static void WriteItemValueArrayOfSingle(
            [NotNull] this IEasyDAClient client,
            [NotNull] ServerDescriptor serverDescriptor, [NotNull] DANodeDescriptor nodeDescriptor,
            [NotNull] Single[] value)
        {
            ContractUtils.RequiresNotNull(client, "client");
            ContractUtils.RequiresNotNull(serverDescriptor, "serverDescriptor");
            ContractUtils.RequiresNotNull(nodeDescriptor, "nodeDescriptor");
            ContractUtils.RequiresNotNull(value, "value");
        }

        /// <summary>
        /// Writes an array of <see cref="Single"/> value to the item specified by its parameters.
        /// </summary>
        /// <param name="client">An <see cref="EasyDAClient"/> object.</param>
        /// <param name="machineName">Name of the machine to use.</param>
        /// <param name="serverClass">Class of the server to use.</param>
        /// <param name="itemId">Item ID of the item to use.</param>
        /// <param name="value">Value that will be written to the item.</param>
        // ReSharper disable once RedundantArgumentName
        public static void WriteItemValueArrayOfSingle(
            [NotNull] this IEasyDAClient client,
            [NotNull] string machineName, [NotNull] string serverClass, [NotNull] string itemId, [NotNull] Single[] value)
        {
            ContractUtils.RequiresNotNull(client, "client");
            ContractUtils.RequiresNotNull(machineName, "machineName");
            ContractUtils.RequiresNotNull(serverClass, "serverClass");
            ContractUtils.RequiresNotNull(itemId, "itemId");
            ContractUtils.RequiresNotNull(value, "value");
        }

        /// <summary>
        /// Writes an array of <see cref="IntPtr"/> value to the item specified by its descriptor.
        /// </summary>
        /// <param name="client">An <see cref="EasyDAClient"/> object.</param>
        /// <param name="serverDescriptor">A <see cref="ServerDescriptor"/> object to use.</param>
        /// <param name="nodeDescriptor">A <see cref="DANodeDescriptor"/> object to use.</param>
        /// <param name="value">Value that will be written to the item.</param>
        public static void WriteItemValueArrayOfIntPtr(
            [NotNull] this IEasyDAClient client,
            [NotNull] ServerDescriptor serverDescriptor, [NotNull] DANodeDescriptor nodeDescriptor,
            [NotNull] IntPtr[] value)
        {
            ContractUtils.RequiresNotNull(client, "client");
            ContractUtils.RequiresNotNull(serverDescriptor, "serverDescriptor");
            ContractUtils.RequiresNotNull(nodeDescriptor, "nodeDescriptor");
            ContractUtils.RequiresNotNull(value, "value");
        }

        /// <summary>
        /// Writes an array of <see cref="IntPtr"/> value to the item specified by its parameters.
        /// </summary>
        /// <param name="client">An <see cref="EasyDAClient"/> object.</param>
        /// <param name="machineName">Name of the machine to use.</param>
        /// <param name="serverClass">Class of the server to use.</param>
        /// <param name="itemId">Item ID of the item to use.</param>
        /// <param name="value">Value that will be written to the item.</param>
        // ReSharper disable once RedundantArgumentName
        public static void WriteItemValueArrayOfIntPtr(
            [NotNull] this IEasyDAClient client,
            [NotNull] string machineName, [NotNull] string serverClass, [NotNull] string itemId, [NotNull] IntPtr[] value)
        {
            ContractUtils.RequiresNotNull(client, "client");
            ContractUtils.RequiresNotNull(machineName, "machineName");
            ContractUtils.RequiresNotNull(serverClass, "serverClass");
            ContractUtils.RequiresNotNull(itemId, "itemId");
            ContractUtils.RequiresNotNull(value, "value");
        }

        /// <summary>
        /// Writes an array of <see cref="String"/> value to the item specified by its descriptor.
        /// </summary>
        /// <param name="client">An <see cref="EasyDAClient"/> object.</param>
        /// <param name="serverDescriptor">A <see cref="ServerDescriptor"/> object to use.</param>
        /// <param name="nodeDescriptor">A <see cref="DANodeDescriptor"/> object to use.</param>
        /// <param name="value">Value that will be written to the item.</param>
        public static void WriteItemValueArrayOfString(
            [NotNull] this IEasyDAClient client,
            [NotNull] ServerDescriptor serverDescriptor, [NotNull] DANodeDescriptor nodeDescriptor,
            [NotNull] String[] value)
        {
            ContractUtils.RequiresNotNull(client, "client");
            ContractUtils.RequiresNotNull(serverDescriptor, "serverDescriptor");
            ContractUtils.RequiresNotNull(nodeDescriptor, "nodeDescriptor");
            ContractUtils.RequiresNotNull(value, "value");
        }

        /// <summary>
        /// Writes an array of <see cref="String"/> value to the item specified by its parameters.
        /// </summary>
        /// <param name="client">An <see cref="EasyDAClient"/> object.</param>
        /// <param name="machineName">Name of the machine to use.</param>
        /// <param name="serverClass">Class of the server to use.</param>
        /// <param name="itemId">Item ID of the item to use.</param>
        /// <param name="value">Value that will be written to the item.</param>
        // ReSharper disable once RedundantArgumentName
        public static void WriteItemValueArrayOfString(
            [NotNull] this IEasyDAClient client,
            [NotNull] string machineName, [NotNull] string serverClass, [NotNull] string itemId, [NotNull] String[] value)
        {
            ContractUtils.RequiresNotNull(client, "client");
            ContractUtils.RequiresNotNull(machineName, "machineName");
            ContractUtils.RequiresNotNull(serverClass, "serverClass");
            ContractUtils.RequiresNotNull(itemId, "itemId");
            ContractUtils.RequiresNotNull(value, "value");
        }

        /// <summary>
        /// Writes a <see cref="Boolean"/> value to the item specified by its descriptor.
        /// </summary>
        /// <param name="client">An <see cref="EasyDAClient"/> object.</param>
        /// <param name="serverDescriptor">A <see cref="ServerDescriptor"/> object to use.</param>
        /// <param name="nodeDescriptor">A <see cref="DANodeDescriptor"/> object to use.</param>
        /// <param name="value">Value that will be written to the item.</param>
        public static void WriteItemValueBoolean(
            [NotNull] this IEasyDAClient client,
            [NotNull] ServerDescriptor serverDescriptor, [NotNull] DANodeDescriptor nodeDescriptor,
            bool value)
        {
            ContractUtils.RequiresNotNull(client, "client");
            ContractUtils.RequiresNotNull(serverDescriptor, "serverDescriptor");
            ContractUtils.RequiresNotNull(nodeDescriptor, "nodeDescriptor");
        }

        /// <summary>
        /// Writes a <see cref="Boolean"/> value to the item specified by its parameters.
        /// </summary>
        /// <param name="client">An <see cref="EasyDAClient"/> object.</param>
        /// <param name="machineName">Name of the machine to use.</param>
        /// <param name="serverClass">Class of the server to use.</param>
        /// <param name="itemId">Item ID of the item to use.</param>
        /// <param name="value">Value that will be written to the item.</param>
        // ReSharper disable once RedundantArgumentName
        public static void WriteItemValueBoolean(
            [NotNull] this IEasyDAClient client,
            [NotNull] string machineName, [NotNull] string serverClass, [NotNull] string itemId, bool value)
        {
            ContractUtils.RequiresNotNull(client, "client");
            ContractUtils.RequiresNotNull(machineName, "machineName");
            ContractUtils.RequiresNotNull(serverClass, "serverClass");
            ContractUtils.RequiresNotNull(itemId, "itemId");
        }

        /// <summary>
        /// Writes a <see cref="Byte"/> value to the item specified by its descriptor.
        /// </summary>
        /// <param name="client">An <see cref="EasyDAClient"/> object.</param>
        /// <param name="serverDescriptor">A <see cref="ServerDescriptor"/> object to use.</param>
        /// <param name="nodeDescriptor">A <see cref="DANodeDescriptor"/> object to use.</param>
        /// <param name="value">Value that will be written to the item.</param>
        public static void WriteItemValueByte(
            [NotNull] this IEasyDAClient client,
            [NotNull] ServerDescriptor serverDescriptor, [NotNull] DANodeDescriptor nodeDescriptor,
            Byte value)
        {
            ContractUtils.RequiresNotNull(client, "client");
            ContractUtils.RequiresNotNull(serverDescriptor, "serverDescriptor");
            ContractUtils.RequiresNotNull(nodeDescriptor, "nodeDescriptor");
        }

        /// <summary>
        /// Writes a <see cref="Byte"/> value to the item specified by its parameters.
        /// </summary>
        /// <param name="client">An <see cref="EasyDAClient"/> object.</param>
        /// <param name="machineName">Name of the machine to use.</param>
        /// <param name="serverClass">Class of the server to use.</param>
        /// <param name="itemId">Item ID of the item to use.</param>
        /// <param name="value">Value that will be written to the item.</param>
        // ReSharper disable once RedundantArgumentName
        public static void WriteItemValueByte(
            [NotNull] this IEasyDAClient client,
            [NotNull] string machineName, [NotNull] string serverClass, [NotNull] string itemId, Byte value)
        {
            ContractUtils.RequiresNotNull(client, "client");
            ContractUtils.RequiresNotNull(machineName, "machineName");
            ContractUtils.RequiresNotNull(serverClass, "serverClass");
            ContractUtils.RequiresNotNull(itemId, "itemId");
        }

        /// <summary>
        /// Writes a <see cref="Char"/> value to the item specified by its descriptor.
        /// </summary>
        /// <param name="client">An <see cref="EasyDAClient"/> object.</param>
        /// <param name="serverDescriptor">A <see cref="ServerDescriptor"/> object to use.</param>
        /// <param name="nodeDescriptor">A <see cref="DANodeDescriptor"/> object to use.</param>
        /// <param name="value">Value that will be written to the item.</param>
        public static void WriteItemValueChar(
            [NotNull] this IEasyDAClient client,
            [NotNull] ServerDescriptor serverDescriptor, [NotNull] DANodeDescriptor nodeDescriptor,
            Char value)
        {
            ContractUtils.RequiresNotNull(client, "client");
            ContractUtils.RequiresNotNull(serverDescriptor, "serverDescriptor");
            ContractUtils.RequiresNotNull(nodeDescriptor, "nodeDescriptor");
        }

        /// <summary>
        /// Writes a <see cref="Char"/> value to the item specified by its parameters.
        /// </summary>
        /// <param name="client">An <see cref="EasyDAClient"/> object.</param>
        /// <param name="machineName">Name of the machine to use.</param>
        /// <param name="serverClass">Class of the server to use.</param>
        /// <param name="itemId">Item ID of the item to use.</param>
        /// <param name="value">Value that will be written to the item.</param>
        // ReSharper disable once RedundantArgumentName
        public static void WriteItemValueChar(
            [NotNull] this IEasyDAClient client,
            [NotNull] string machineName, [NotNull] string serverClass, [NotNull] string itemId, Char value)
        {
            ContractUtils.RequiresNotNull(client, "client");
            ContractUtils.RequiresNotNull(machineName, "machineName");
            ContractUtils.RequiresNotNull(serverClass, "serverClass");
            ContractUtils.RequiresNotNull(itemId, "itemId");
        }

        /// <summary>
        /// Writes a <see cref="Decimal"/> value to the item specified by its descriptor.
        /// </summary>
        /// <param name="client">An <see cref="EasyDAClient"/> object.</param>
        /// <param name="serverDescriptor">A <see cref="ServerDescriptor"/> object to use.</param>
        /// <param name="nodeDescriptor">A <see cref="DANodeDescriptor"/> object to use.</param>
        /// <param name="value">Value that will be written to the item.</param>
        public static void WriteItemValueDecimal(
            [NotNull] this IEasyDAClient client,
            [NotNull] ServerDescriptor serverDescriptor, [NotNull] DANodeDescriptor nodeDescriptor,
            Decimal value)
        {
            ContractUtils.RequiresNotNull(client, "client");
            ContractUtils.RequiresNotNull(serverDescriptor, "serverDescriptor");
            ContractUtils.RequiresNotNull(nodeDescriptor, "nodeDescriptor");
        }

        /// <summary>
        /// Writes a <see cref="Decimal"/> value to the item specified by its parameters.
        /// </summary>
        /// <param name="client">An <see cref="EasyDAClient"/> object.</param>
        /// <param name="machineName">Name of the machine to use.</param>
        /// <param name="serverClass">Class of the server to use.</param>
        /// <param name="itemId">Item ID of the item to use.</param>
        /// <param name="value">Value that will be written to the item.</param>
        // ReSharper disable once RedundantArgumentName
        public static void WriteItemValueDecimal(
            [NotNull] this IEasyDAClient client,
            [NotNull] string machineName, [NotNull] string serverClass, [NotNull] string itemId,
            Decimal value)
        {
            ContractUtils.RequiresNotNull(client, "client");
            ContractUtils.RequiresNotNull(machineName, "machineName");
            ContractUtils.RequiresNotNull(serverClass, "serverClass");
            ContractUtils.RequiresNotNull(itemId, "itemId");
        }

        /// <summary>
        /// Writes a <see cref="Double"/> value to the item specified by its descriptor.
        /// </summary>
        /// <param name="client">An <see cref="EasyDAClient"/> object.</param>
        /// <param name="serverDescriptor">A <see cref="ServerDescriptor"/> object to use.</param>
        /// <param name="nodeDescriptor">A <see cref="DANodeDescriptor"/> object to use.</param>
        /// <param name="value">Value that will be written to the item.</param>
        public static void WriteItemValueDouble(
            [NotNull] this IEasyDAClient client,
            [NotNull] ServerDescriptor serverDescriptor, [NotNull] DANodeDescriptor nodeDescriptor,
            Double value)
        {
            ContractUtils.RequiresNotNull(client, "client");
            ContractUtils.RequiresNotNull(serverDescriptor, "serverDescriptor");
            ContractUtils.RequiresNotNull(nodeDescriptor, "nodeDescriptor");
        }

        /// <summary>
        /// Writes a <see cref="Double"/> value to the item specified by its parameters.
        /// </summary>
        /// <param name="client">An <see cref="EasyDAClient"/> object.</param>
        /// <param name="machineName">Name of the machine to use.</param>
        /// <param name="serverClass">Class of the server to use.</param>
        /// <param name="itemId">Item ID of the item to use.</param>
        /// <param name="value">Value that will be written to the item.</param>
        // ReSharper disable once RedundantArgumentName
        public static void WriteItemValueDouble(
            [NotNull] this IEasyDAClient client,
            [NotNull] string machineName, [NotNull] string serverClass, [NotNull] string itemId,
            Double value)
        {
            ContractUtils.RequiresNotNull(client, "client");
            ContractUtils.RequiresNotNull(machineName, "machineName");
            ContractUtils.RequiresNotNull(serverClass, "serverClass");
            ContractUtils.RequiresNotNull(itemId, "itemId");
        }

        /// <summary>
        /// Writes an <see cref="Int16"/> value to the item specified by its descriptor.
        /// </summary>
        /// <param name="client">An <see cref="EasyDAClient"/> object.</param>
        /// <param name="serverDescriptor">A <see cref="ServerDescriptor"/> object to use.</param>
        /// <param name="nodeDescriptor">A <see cref="DANodeDescriptor"/> object to use.</param>
        /// <param name="value">Value that will be written to the item.</param>
        public static void WriteItemValueInt16(
            [NotNull] this IEasyDAClient client,
            [NotNull] ServerDescriptor serverDescriptor, [NotNull] DANodeDescriptor nodeDescriptor,
            Int16 value)
        {
            ContractUtils.RequiresNotNull(client, "client");
            ContractUtils.RequiresNotNull(serverDescriptor, "serverDescriptor");
            ContractUtils.RequiresNotNull(nodeDescriptor, "nodeDescriptor");
        }

        /// <summary>
        /// Writes an <see cref="Int16"/> value to the item specified by its parameters.
        /// </summary>
        /// <param name="client">An <see cref="EasyDAClient"/> object.</param>
        /// <param name="machineName">Name of the machine to use.</param>
        /// <param name="serverClass">Class of the server to use.</param>
        /// <param name="itemId">Item ID of the item to use.</param>
        /// <param name="value">Value that will be written to the item.</param>
        // ReSharper disable once RedundantArgumentName
        public static void WriteItemValueInt16(
            [NotNull] this IEasyDAClient client,
            [NotNull] string machineName, [NotNull] string serverClass, [NotNull] string itemId, Int16 value)
        {
            ContractUtils.RequiresNotNull(client, "client");
            ContractUtils.RequiresNotNull(machineName, "machineName");
            ContractUtils.RequiresNotNull(serverClass, "serverClass");
            ContractUtils.RequiresNotNull(itemId, "itemId");
        }

        /// <summary>
        /// Writes an <see cref="Int32"/> value to the item specified by its descriptor.
        /// </summary>
        /// <param name="client">An <see cref="EasyDAClient"/> object.</param>
        /// <param name="serverDescriptor">A <see cref="ServerDescriptor"/> object to use.</param>
        /// <param name="nodeDescriptor">A <see cref="DANodeDescriptor"/> object to use.</param>
        /// <param name="value">Value that will be written to the item.</param>
        public static void WriteItemValueInt32(
            [NotNull] this IEasyDAClient client,
            [NotNull] ServerDescriptor serverDescriptor, [NotNull] DANodeDescriptor nodeDescriptor,
            Int32 value)
        {
            ContractUtils.RequiresNotNull(client, "client");
            ContractUtils.RequiresNotNull(serverDescriptor, "serverDescriptor");
            ContractUtils.RequiresNotNull(nodeDescriptor, "nodeDescriptor");
        }

        /// <summary>
        /// Writes an <see cref="Int32"/> value to the item specified by its parameters.
        /// </summary>
        /// <param name="client">An <see cref="EasyDAClient"/> object.</param>
        /// <param name="machineName">Name of the machine to use.</param>
        /// <param name="serverClass">Class of the server to use.</param>
        /// <param name="itemId">Item ID of the item to use.</param>
        /// <param name="value">Value that will be written to the item.</param>
        // ReSharper disable once RedundantArgumentName
        public static void WriteItemValueInt32(
            [NotNull] this IEasyDAClient client,
            [NotNull] string machineName, [NotNull] string serverClass, [NotNull] string itemId, Int32 value)
        {
            ContractUtils.RequiresNotNull(client, "client");
            ContractUtils.RequiresNotNull(machineName, "machineName");
            ContractUtils.RequiresNotNull(serverClass, "serverClass");
            ContractUtils.RequiresNotNull(itemId, "itemId");
        }

        /// <summary>
        /// Writes an <see cref="Int64"/> value to the item specified by its descriptor.
        /// </summary>
        /// <param name="client">An <see cref="EasyDAClient"/> object.</param>
        /// <param name="serverDescriptor">A <see cref="ServerDescriptor"/> object to use.</param>
        /// <param name="nodeDescriptor">A <see cref="DANodeDescriptor"/> object to use.</param>
        /// <param name="value">Value that will be written to the item.</param>
        public static void WriteItemValueInt64(
            [NotNull] this IEasyDAClient client,
            [NotNull] ServerDescriptor serverDescriptor, [NotNull] DANodeDescriptor nodeDescriptor,
            Int64 value)
        {
            ContractUtils.RequiresNotNull(client, "client");
            ContractUtils.RequiresNotNull(serverDescriptor, "serverDescriptor");
            ContractUtils.RequiresNotNull(nodeDescriptor, "nodeDescriptor");
        }

        /// <summary>
        /// Writes an <see cref="Int64"/> value to the item specified by its parameters.
        /// </summary>
        /// <param name="client">An <see cref="EasyDAClient"/> object.</param>
        /// <param name="machineName">Name of the machine to use.</param>
        /// <param name="serverClass">Class of the server to use.</param>
        /// <param name="itemId">Item ID of the item to use.</param>
        /// <param name="value">Value that will be written to the item.</param>
        // ReSharper disable once RedundantArgumentName
        public static void WriteItemValueInt64(
            [NotNull] this IEasyDAClient client,
            [NotNull] string machineName, [NotNull] string serverClass, [NotNull] string itemId, Int64 value)
        {
            ContractUtils.RequiresNotNull(client, "client");
            ContractUtils.RequiresNotNull(machineName, "machineName");
            ContractUtils.RequiresNotNull(serverClass, "serverClass");
            ContractUtils.RequiresNotNull(itemId, "itemId");
        }

        /// <summary>
        /// Writes a <see cref="Single"/> value to the item specified by its descriptor.
        /// </summary>
        /// <param name="client">An <see cref="EasyDAClient"/> object.</param>
        /// <param name="serverDescriptor">A <see cref="ServerDescriptor"/> object to use.</param>
        /// <param name="nodeDescriptor">A <see cref="DANodeDescriptor"/> object to use.</param>
        /// <param name="value">Value that will be written to the item.</param>
        public static void WriteItemValueSingle(
            [NotNull] this IEasyDAClient client,
            [NotNull] ServerDescriptor serverDescriptor, [NotNull] DANodeDescriptor nodeDescriptor,
            Single value)
        {
            ContractUtils.RequiresNotNull(client, "client");
            ContractUtils.RequiresNotNull(serverDescriptor, "serverDescriptor");
            ContractUtils.RequiresNotNull(nodeDescriptor, "nodeDescriptor");
        }

        /// <summary>
        /// Writes a <see cref="Single"/> value to the item specified by its parameters.
        /// </summary>
        /// <param name="client">An <see cref="EasyDAClient"/> object.</param>
        /// <param name="machineName">Name of the machine to use.</param>
        /// <param name="serverClass">Class of the server to use.</param>
        /// <param name="itemId">Item ID of the item to use.</param>
        /// <param name="value">Value that will be written to the item.</param>
        // ReSharper disable once RedundantArgumentName
        public static void WriteItemValueSingle(
            [NotNull] this IEasyDAClient client,
            [NotNull] string machineName, [NotNull] string serverClass, [NotNull] string itemId, Single value)
        {
            ContractUtils.RequiresNotNull(client, "client");
            ContractUtils.RequiresNotNull(machineName, "machineName");
            ContractUtils.RequiresNotNull(serverClass, "serverClass");
            ContractUtils.RequiresNotNull(itemId, "itemId");
        }

        /// <summary>
        /// Writes an <see cref="IntPtr"/> value to the item specified by its descriptor.
        /// </summary>
        /// <param name="client">An <see cref="EasyDAClient"/> object.</param>
        /// <param name="serverDescriptor">A <see cref="ServerDescriptor"/> object to use.</param>
        /// <param name="nodeDescriptor">A <see cref="DANodeDescriptor"/> object to use.</param>
        /// <param name="value">Value that will be written to the item.</param>
        public static void WriteItemValueIntPtr(
            [NotNull] this IEasyDAClient client,
            [NotNull] ServerDescriptor serverDescriptor, [NotNull] DANodeDescriptor nodeDescriptor,
            IntPtr value)
        {
            ContractUtils.RequiresNotNull(client, "client");
            ContractUtils.RequiresNotNull(serverDescriptor, "serverDescriptor");
            ContractUtils.RequiresNotNull(nodeDescriptor, "nodeDescriptor");
        }

        /// <summary>
        /// Writes an <see cref="IntPtr"/> value to the item specified by its parameters.
        /// </summary>
        /// <param name="client">An <see cref="EasyDAClient"/> object.</param>
        /// <param name="machineName">Name of the machine to use.</param>
        /// <param name="serverClass">Class of the server to use.</param>
        /// <param name="itemId">Item ID of the item to use.</param>
        /// <param name="value">Value that will be written to the item.</param>
        // ReSharper disable once RedundantArgumentName
        public static void WriteItemValueIntPtr(
            [NotNull] this IEasyDAClient client,
            [NotNull] string machineName, [NotNull] string serverClass, [NotNull] string itemId, IntPtr value)
        {
            ContractUtils.RequiresNotNull(client, "client");
            ContractUtils.RequiresNotNull(machineName, "machineName");
            ContractUtils.RequiresNotNull(serverClass, "serverClass");
            ContractUtils.RequiresNotNull(itemId, "itemId");
        }

        /// <summary>
        /// Writes a <see cref="String"/> value to the item specified by its descriptor.
        /// </summary>
        /// <param name="client">An <see cref="EasyDAClient"/> object.</param>
        /// <param name="serverDescriptor">A <see cref="ServerDescriptor"/> object to use.</param>
        /// <param name="nodeDescriptor">A <see cref="DANodeDescriptor"/> object to use.</param>
        /// <param name="value">Value that will be written to the item.</param>
        public static void WriteItemValueString(
            [NotNull] this IEasyDAClient client,
            [NotNull] ServerDescriptor serverDescriptor, [NotNull] DANodeDescriptor nodeDescriptor,
            [NotNull] String value)
        {
            ContractUtils.RequiresNotNull(client, "client");
            ContractUtils.RequiresNotNull(serverDescriptor, "serverDescriptor");
            ContractUtils.RequiresNotNull(nodeDescriptor, "nodeDescriptor");
            ContractUtils.RequiresNotNull(value, "value");
        }

        /// <summary>
        /// Writes a <see cref="String"/> value to the item specified by its parameters.
        /// </summary>
        /// <param name="client">An <see cref="EasyDAClient"/> object.</param>
        /// <param name="machineName">Name of the machine to use.</param>
        /// <param name="serverClass">Class of the server to use.</param>
        /// <param name="itemId">Item ID of the item to use.</param>
        /// <param name="value">Value that will be written to the item.</param>
        // ReSharper disable once RedundantArgumentName
        public static void WriteItemValueString(
            [NotNull] this IEasyDAClient client,
            [NotNull] string machineName, [NotNull] string serverClass, [NotNull] string itemId,
            [NotNull] String value)
        {
            ContractUtils.RequiresNotNull(client, "client");
            ContractUtils.RequiresNotNull(machineName, "machineName");
            ContractUtils.RequiresNotNull(serverClass, "serverClass");
            ContractUtils.RequiresNotNull(itemId, "itemId");
            ContractUtils.RequiresNotNull(value, "value");
        }

#if !FRAMEWORK20 && !FRAMEWORK30 && !FRAMEWORK35
#if !NO_DATA_MEMBER_ATTRIBUTE
        /// <summary>
        /// Gets a <see cref="DAItemPropertyRecord"/> structure for the specified item.
        /// </summary>
        /// <param name="client">An <see cref="EasyDAClient"/> object.</param>
        /// <param name="serverDescriptor">A <see cref="ServerDescriptor"/> object to use.</param>
        /// <param name="nodeDescriptor">A <see cref="DANodeDescriptor"/> object to use.</param>
        /// <returns>A <see cref="DAItemPropertyRecord"/> structure for the specified item.</returns>
        [NotNull]
        public static DAItemPropertyRecord GetItemPropertyRecord(
            [NotNull] this IEasyDAClient client,
            [NotNull] ServerDescriptor serverDescriptor, [NotNull] DANodeDescriptor nodeDescriptor)
        {
            ContractUtils.RequiresNotNull(client, "client");
            ContractUtils.RequiresNotNull(serverDescriptor, "serverDescriptor");
            ContractUtils.RequiresNotNull(nodeDescriptor, "nodeDescriptor");
            ContractUtils.EnsuresNotNullResult<DAItemPropertyRecord>();

            return new DAItemPropertyRecord();
        }

        /// <summary>
        /// Gets a <see cref="DAItemPropertyRecord"/> structure for the specified item and specified property IDs.
        /// </summary>
        /// <param name="client">An <see cref="EasyDAClient"/> object.</param>
        /// <param name="serverDescriptor">A <see cref="ServerDescriptor"/> object to use.</param>
        /// <param name="nodeDescriptor">A <see cref="DANodeDescriptor"/> object to use.</param>
        /// <param name="propertyIds">An enumerable object containing IDs of the interested properties. If null, properties of all possible IDs will be retrieved.</param>
        /// <param name="allowFailures">If true, individual failures
        /// (such as the property not being available for the item that was retrieved)
        /// will be considered as non-error.</param>
        /// <returns>A <see cref="DAItemPropertyRecord"/> structure for the specified item.</returns>
        [NotNull]
        public static DAItemPropertyRecord GetItemPropertyRecord(
            [NotNull] this IEasyDAClient client,
            [NotNull] ServerDescriptor serverDescriptor, [NotNull] DANodeDescriptor nodeDescriptor,
            [NotNull] IEnumerable<DAPropertyId> propertyIds, bool allowFailures)
        {
            ContractUtils.RequiresNotNull(client, "client");
            ContractUtils.RequiresNotNull(serverDescriptor, "serverDescriptor");
            ContractUtils.RequiresNotNull(nodeDescriptor, "nodeDescriptor");
            ContractUtils.RequiresNotNull(propertyIds, "propertyIds");
            ContractUtils.EnsuresNotNullResult<DAItemPropertyRecord>();

            return new DAItemPropertyRecord();
        }
#endif // !NO_DATA_MEMBER_ATTRIBUTE
#endif // !FRAMEWORK20 && !FRAMEWORK30 && !FRAMEWORK35
    }
}
