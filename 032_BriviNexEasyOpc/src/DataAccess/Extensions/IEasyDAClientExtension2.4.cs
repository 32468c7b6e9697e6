using System;
using System.Diagnostics.Contracts;
using System.Runtime.InteropServices;

using JetBrains.Annotations;

using BriviNex.BaseLib.Diagnostics.Contracts;

namespace BriviNex.EasyOpc.DataAccess.Extensions
{
    /// <summary>
    /// Specifies extension methods for the <see cref="IEasyDAClient"/> interface.
    /// </summary>
    public static partial class IEasyDAClientExtension2
    {
        #region Extension methods

        #region ReadItemValueInt16

        /// <summary>
        /// Returns a 16-bit signed integer data value of the specified OPC DA data item, at the specified value age.
        /// </summary>
        /// <param name="client">The client instance.</param>
        /// <param name="machineName">Name of the machine where the server resides.</param>
        /// <param name="serverClass">Programmatic identifier or class identifier of the server.</param>
        /// <param name="itemId">Item identifier (ProgID) specifying the data item for which the data value is to be read.</param>
        /// <param name="valueAge">Age in milliseconds of the cached item value which is acceptable.</param>
        /// <returns>16-bit signed integer value of the OPC data item.</returns>
        public static short ReadItemValueInt16([NotNull] this IEasyDAClient client,
            [NotNull] string machineName, [NotNull] string serverClass, [NotNull] string itemId, int valueAge)
        {
            // Contract
            ContractUtils.RequiresNotNull(client, nameof(client));
            // Only null is refused. An empty machine name, server class or item ID is forwarded as
            // is.
            ContractUtils.RequiresNotNull(machineName, nameof(machineName));
            ContractUtils.RequiresNotNull(serverClass, nameof(serverClass));
            ContractUtils.RequiresNotNull(itemId, nameof(itemId));
            // The age is checked here so that an out-of-range value fails with
            // ArgumentOutOfRangeException under the name "valueAge" before any DAReadParameters is
            // built. DAUtilities.IsValidValueAge alone decides which ages are allowed.
            Contract.Requires<ArgumentOutOfRangeException>(DAUtilities.IsValidValueAge(valueAge), "valueAge");

            // Get value basic data
            return client.ReadItemValueInt16(
                machineName, serverClass, itemId, new DAReadParameters(valueAge));
        }

        #endregion
        #region ReadItemValueInt32

        /// <summary>
        /// Returns a 32-bit signed integer data value of the specified OPC DA data item.
        /// </summary>
        /// <param name="client">The client instance.</param>
        /// <param name="serverDescriptor">
        /// Descriptor of a (machine, class) pair where the server resides. It can be left empty (<see langword="null"/>),
        /// in which case the defaults are used.
        /// </param>
        /// <param name="nodeDescriptor">
        /// Descriptor of the data item for which the data value is to be read.
        /// It can only be left empty (<see langword="null"/>) when <see cref="IEasyClient.DefaultDANodeDescriptor"/>
        /// is set. In such case the default is used.
        /// </param>
        /// <remarks>
        /// <example>
        /// Example of usage:
        /// <code>
        /// import org.brivinex.easyoprc.DataAccess.*;
        /// // ...
        /// EasyDAClient client = new EasyDAClient();
        /// int value = client.ReadItemValueInt32(new ServerDescriptor(), new DANodeDescriptor("PROCESS.TIC-502"));
        /// </code>
        /// </example>
        /// </remarks>
        /// <returns>32-bit signed integer value of the OPC data item.</returns>
        public static int ReadItemValueInt32([NotNull] this IEasyDAClient client,
            [NotNull] ServerDescriptor serverDescriptor, [NotNull] DANodeDescriptor nodeDescriptor)
        {
            // Contract
            ContractUtils.RequiresNotNull(client, nameof(client));
            // Both descriptors are dereferenced right away, through MachineName, ClassString and
            // NodeString. Without these checks a null would surface as NullReferenceException
            // instead of ArgumentNullException naming the parameter.
            ContractUtils.RequiresNotNull(serverDescriptor, nameof(serverDescriptor));
            ContractUtils.RequiresNotNull(nodeDescriptor, nameof(nodeDescriptor));

            // Get value basic data
            return client.ReadItemValueInt32(
                serverDescriptor.MachineName, serverDescriptor.ClassString, nodeDescriptor.NodeString, new DAReadParameters());
        }

        /// <summary>
        /// Returns a 32-bit signed integer data value of the specified OPC DA data item.
        /// </summary>
        /// <param name="client">The client instance.</param>
        /// <param name="serverDescriptor">
        /// Descriptor of a (machine, class) pair where the server resides. It can be left empty (<see langword="null"/>),
        /// in which case the defaults are used.
        /// </param>
        /// <param name="nodeDescriptor">
        /// Descriptor of the data item for which the data value is to be read.
        /// It can only be left empty (<see langword="null"/>) when <see cref="IEasyClient.DefaultDANodeDescriptor"/>
        /// is set. In such case the default is used.
        /// </param>
        /// <param name="readParameters">Additional information needed to read the data value.</param>
        /// <remarks>
        /// <example>
        /// Example of usage:
        /// <code>
        /// import org.brivinex.easyoprc.DataAccess.*;
        /// // ...
        /// EasyDAClient client = new EasyDAClient();
        /// int value = client.ReadItemValueInt32(new ServerDescriptor(),
        ///     new DANodeDescriptor("PROCESS.TIC-502"), new DAReadParameters());
        /// </code>
        /// </example>
        /// </remarks>
        /// <returns>32-bit signed integer value of the OPC data item.</returns>
        public static int ReadItemValueInt32([NotNull] this IEasyDAClient client,
            [NotNull] ServerDescriptor serverDescriptor, [NotNull] DANodeDescriptor nodeDescriptor,
            [NotNull] DAReadParameters readParameters)
        {
            // Contract
            ContractUtils.RequiresNotNull(client, nameof(client));
            // The descriptor properties are read in the forwarding call, so null descriptors must
            // be stopped here. Their contents, including empty strings, are passed on unchecked.
            ContractUtils.RequiresNotNull(serverDescriptor, nameof(serverDescriptor));
            ContractUtils.RequiresNotNull(nodeDescriptor, nameof(nodeDescriptor));
            // readParameters is passed through as given, so only null is rejected. Its values are
            // not inspected in this method.
            ContractUtils.RequiresNotNull(readParameters, nameof(readParameters));

            // Get value basic data
            return client.ReadItemValueInt32(
                serverDescriptor.MachineName, serverDescriptor.ClassString, nodeDescriptor.NodeString, readParameters);
        }

        /// <summary>
        /// Returns a 32-bit signed integer data value of the specified OPC DA data item, assuming maximum value age.
        /// </summary>
        /// <param name="client">The client instance.</param>
        /// <param name="machineName">Name of the machine where the server resides.</param>
        /// <param name="serverClass">Programmatic identifier or class identifier of the server.</param>
        /// <param name="itemId">Item identifier (ProgID) specifying the data item for which the data value is to be read.</param>
        /// <returns>32-bit signed integer value of the OPC data item.</returns>
        public static int ReadItemValueInt32([NotNull] this IEasyDAClient client,
            [NotNull] string machineName, [NotNull] string serverClass, [NotNull] string itemId)
        {
            // Contract
            ContractUtils.RequiresNotNull(client, nameof(client));
            // The string arguments are checked for null only. An empty item ID still reaches the
            // client.
            ContractUtils.RequiresNotNull(machineName, nameof(machineName));
            ContractUtils.RequiresNotNull(serverClass, nameof(serverClass));
            ContractUtils.RequiresNotNull(itemId, nameof(itemId));

            // Get value basic data
            return client.ReadItemValueInt32(
                machineName, serverClass, itemId, new DAReadParameters());
        }

        /// <summary>
        /// Returns a 32-bit signed integer data value of the specified OPC DA data item, at the specified value age.
        /// </summary>
        /// <param name="client">The client instance.</param>
        /// <param name="machineName">Name of the machine where the server resides.</param>
        /// <param name="serverClass">Programmatic identifier or class identifier of the server.</param>
        /// <param name="itemId">Item identifier (ProgID) specifying the data item for which the data value is to be read.</param>
        /// <param name="valueAge">Age in milliseconds of the cached item value which is acceptable.</param>
        /// <returns>32-bit signed integer value of the OPC data item.</returns>
        public static int ReadItemValueInt32([NotNull] this IEasyDAClient client,
            [NotNull] string machineName, [NotNull] string serverClass, [NotNull] string itemId, int valueAge)
        {
            // Contract
            ContractUtils.RequiresNotNull(client, nameof(client));
            ContractUtils.RequiresNotNull(machineName, nameof(machineName));
            ContractUtils.RequiresNotNull(serverClass, nameof(serverClass));
            ContractUtils.RequiresNotNull(itemId, nameof(itemId));
            // The age is validated before new DAReadParameters(valueAge) is built, so a bad value
            // reports this method's parameter name rather than one from deeper down.
            Contract.Requires<ArgumentOutOfRangeException>(DAUtilities.IsValidValueAge(valueAge), "valueAge");

            // Get value basic data
            return client.ReadItemValueInt32(
                machineName, serverClass, itemId, new DAReadParameters(valueAge));
        }

        #endregion
        #region ReadItemValueInt64

        /// <summary>
        /// Returns a 64-bit signed integer data value of the specified OPC DA data item.
        /// </summary>
        /// <param name="client">The client instance.</param>
        /// <param name="serverDescriptor">
        /// Descriptor of a (machine, class) pair where the server resides. It can be left empty (<see langword="null"/>),
        /// in which case the defaults are used.
        /// </param>
        /// <param name="nodeDescriptor">
        /// Descriptor of the data item for which the data value is to be read.
        /// It can only be left empty (<see langword="null"/>) when <see cref="IEasyClient.DefaultDANodeDescriptor"/>
        /// is set. In such case the default is used.
        /// </param>
        /// <remarks>
        /// <example>
        /// Example of usage:
        /// <code>
        /// import org.brivinex.easyoprc.DataAccess.*;
        /// // ...
        /// EasyDAClient client = new EasyDAClient();
        /// long value = client.ReadItemValueInt64(new ServerDescriptor(), new DANodeDescriptor("PROCESS.TIC-502"));
        /// </code>
        /// </example>
        /// </remarks>
        /// <returns>64-bit signed integer value of the OPC data item.</returns>
        public static long ReadItemValueInt64([NotNull] this IEasyDAClient client,
            [NotNull] ServerDescriptor serverDescriptor, [NotNull] DANodeDescriptor nodeDescriptor)
        {
            // Contract
            ContractUtils.RequiresNotNull(client, nameof(client));
            // A null descriptor is refused here, even though the parameter text says a null
            // descriptor falls back to defaults. This method accepts only non-null descriptors.
            ContractUtils.RequiresNotNull(serverDescriptor, nameof(serverDescriptor));
            ContractUtils.RequiresNotNull(nodeDescriptor, nameof(nodeDescriptor));

            // Get value basic data
            return client.ReadItemValueInt64(
                serverDescriptor.MachineName, serverDescriptor.ClassString, nodeDescriptor.NodeString, new DAReadParameters());
        }

        /// <summary>
        /// Returns a 64-bit signed integer data value of the specified OPC DA data item.
        /// </summary>
        /// <param name="client">The client instance.</param>
        /// <param name="serverDescriptor">
        /// Descriptor of a (machine, class) pair where the server resides. It can be left empty (<see langword="null"/>),
        /// in which case the defaults are used.
        /// </param>
        /// <param name="nodeDescriptor">
        /// Descriptor of the data item for which the data value is to be read.
        /// It can only be left empty (<see langword="null"/>) when <see cref="IEasyClient.DefaultDANodeDescriptor"/>
        /// is set. In such case the default is used.
        /// </param>
        /// <param name="readParameters">Additional information needed to read the data value.</param>
        /// <remarks>
        /// <example>
        /// Example of usage:
        /// <code>
        /// import org.brivinex.easyoprc.DataAccess.*;
        /// // ...
        /// EasyDAClient client = new EasyDAClient();
        /// long value = client.ReadItemValueInt64(new ServerDescriptor(),
        ///     new DANodeDescriptor("PROCESS.TIC-502"), new DAReadParameters());
        /// </code>
        /// </example>
        /// </remarks>
        /// <returns>64-bit signed integer value of the OPC data item.</returns>
        public static long ReadItemValueInt64([NotNull] this IEasyDAClient client,
            [NotNull] ServerDescriptor serverDescriptor, [NotNull] DANodeDescriptor nodeDescriptor,
            [NotNull] DAReadParameters readParameters)
        {
            // Contract
            ContractUtils.RequiresNotNull(client, nameof(client));
            ContractUtils.RequiresNotNull(serverDescriptor, nameof(serverDescriptor));
            ContractUtils.RequiresNotNull(nodeDescriptor, nameof(nodeDescriptor));
            // Only null is rejected for readParameters. Any instance is forwarded unchanged to the
            // string-based read.
            ContractUtils.RequiresNotNull(readParameters, nameof(readParameters));

            // Get value basic data
            return client.ReadItemValueInt64(
                serverDescriptor.MachineName, serverDescriptor.ClassString, nodeDescriptor.NodeString, readParameters);
        }

        /// <summary>
        /// Returns a 64-bit signed integer data value of the specified OPC DA data item, assuming maximum value age.
        /// </summary>
        /// <param name="client">The client instance.</param>
        /// <param name="machineName">Name of the machine where the server resides.</param>
        /// <param name="serverClass">Programmatic identifier or class identifier of the server.</param>
        /// <param name="itemId">Item identifier (ProgID) specifying the data item for which the data value is to be read.</param>
        /// <returns>64-bit signed integer value of the OPC data item.</returns>
        public static long ReadItemValueInt64([NotNull] this IEasyDAClient client,
            [NotNull] string machineName, [NotNull] string serverClass, [NotNull] string itemId)
        {
            // Contract
            ContractUtils.RequiresNotNull(client, nameof(client));
            ContractUtils.RequiresNotNull(machineName, nameof(machineName));
            ContractUtils.RequiresNotNull(serverClass, nameof(serverClass));
            ContractUtils.RequiresNotNull(itemId, nameof(itemId));

            // Get value basic data
            return client.ReadItemValueInt64(
                machineName, serverClass, itemId, new DAReadParameters());
        }

        /// <summary>
        /// Returns a 64-bit signed integer data value of the specified OPC DA data item, at the specified value age.
        /// </summary>
        /// <param name="client">The client instance.</param>
        /// <param name="machineName">Name of the machine where the server resides.</param>
        /// <param name="serverClass">Programmatic identifier or class identifier of the server.</param>
        /// <param name="itemId">Item identifier (ProgID) specifying the data item for which the data value is to be read.</param>
        /// <param name="valueAge">Age in milliseconds of the cached item value which is acceptable.</param>
        /// <returns>64-bit signed integer value of the OPC data item.</returns>
        public static long ReadItemValueInt64([NotNull] this IEasyDAClient client,
            [NotNull] string machineName, [NotNull] string serverClass, [NotNull] string itemId, int valueAge)
        {
            // Contract
            ContractUtils.RequiresNotNull(client, nameof(client));
            ContractUtils.RequiresNotNull(machineName, nameof(machineName));
            ContractUtils.RequiresNotNull(serverClass, nameof(serverClass));
            ContractUtils.RequiresNotNull(itemId, nameof(itemId));
            // The same age rule as the other overloads taking valueAge. Only IsValidValueAge
            // defines the accepted range, so any change belongs there, not here.
            Contract.Requires<ArgumentOutOfRangeException>(DAUtilities.IsValidValueAge(valueAge), "valueAge");

            // Get value basic data
            return client.ReadItemValueInt64(
                machineName, serverClass, itemId, new DAReadParameters(valueAge));
        }

        #endregion
        #region ReadItemValueIntPtr

        /// <summary>
        /// Returns a signed integer (of the platform's pointer size) data value of the specified OPC DA data item.
        /// </summary>
        /// <param name="client">The client instance.</param>
        /// <param name="serverDescriptor">
        /// Descriptor of a (machine, class) pair where the server resides. It can be left empty (<see langword="null"/>),
        /// in which case the defaults are used.
        /// </param>
        /// <param name="nodeDescriptor">
        /// Descriptor of the data item for which the data value is to be read.
        /// It can only be left empty (<see langword="null"/>) when <see cref="IEasyClient.DefaultDANodeDescriptor"/>
        /// is set. In such case the default is used.
        /// </param>
        /// <remarks>
        /// <example>
        /// Example of usage:
        /// <code>
        /// import org.brivinex.easyoprc.DataAccess.*;
        /// // ...
        /// EasyDAClient client = new EasyDAClient();
        /// IntPtr value = client.ReadItemValueIntPtr(new ServerDescriptor(), new DANodeDescriptor("PROCESS.TIC-502"));
        /// </code>
        /// </example>
        /// </remarks>
        /// <returns>
        /// <see cref="IntPtr"/> value of the OPC data item, containing a signed integer (of platform-specific width).
        /// </returns>
        public static IntPtr ReadItemValueIntPtr([NotNull] this IEasyDAClient client,
            [NotNull] ServerDescriptor serverDescriptor, [NotNull] DANodeDescriptor nodeDescriptor)
        {
            // Contract
            ContractUtils.RequiresNotNull(client, nameof(client));
            // The checks must stay ahead of the property reads in the return statement. Otherwise
            // a null descriptor would throw from inside the argument list.
            ContractUtils.RequiresNotNull(serverDescriptor, nameof(serverDescriptor));
            ContractUtils.RequiresNotNull(nodeDescriptor, nameof(nodeDescriptor));

            // Get value basic data
            return client.ReadItemValueIntPtr(
                serverDescriptor.MachineName, serverDescriptor.ClassString, nodeDescriptor.NodeString, new DAReadParameters());
        }

        /// <summary>
        /// Returns a signed integer (of the platform's pointer size) data value of the specified OPC DA data item.
        /// </summary>
        /// <param name="client">The client instance.</param>
        /// <param name="serverDescriptor">
        /// Descriptor of a (machine, class) pair where the server resides. It can be left empty (<see langword="null"/>),
        /// in which case the defaults are used.
        /// </param>
        /// <param name="nodeDescriptor">
        /// Descriptor of the data item for which the data value is to be read.
        /// It can only be left empty (<see langword="null"/>) when <see cref="IEasyClient.DefaultDANodeDescriptor"/>
        /// is set. In such case the default is used.
        /// </param>
        /// <param name="readParameters">Additional information needed to read the data value.</param>
        /// <remarks>
        /// <example>
        /// Example of usage:
        /// <code>
        /// import org.brivinex.easyoprc.DataAccess.*;
        /// // ...
        /// EasyDAClient client = new EasyDAClient();
        /// IntPtr value = client.ReadItemValueIntPtr(new ServerDescriptor(),
        ///     new DANodeDescriptor("PROCESS.TIC-502"), new DAReadParameters());
        /// </code>
        /// </example>
        /// </remarks>
        /// <returns>
        /// <see cref="IntPtr"/> value of the OPC data item, containing a signed integer (of platform-specific width).
        /// </returns>
        public static IntPtr ReadItemValueIntPtr([NotNull] this IEasyDAClient client,
            [NotNull] ServerDescriptor serverDescriptor, [NotNull] DANodeDescriptor nodeDescriptor,
            [NotNull] DAReadParameters readParameters)
        {
            // Contract
            ContractUtils.RequiresNotNull(client, nameof(client));
            ContractUtils.RequiresNotNull(serverDescriptor, nameof(serverDescriptor));
            ContractUtils.RequiresNotNull(nodeDescriptor, nameof(nodeDescriptor));
            // All four arguments are required non-null before MachineName, ClassString and
            // NodeString are read from the descriptors.
            ContractUtils.RequiresNotNull(readParameters, nameof(readParameters));

            // Get value basic data
            return client.ReadItemValueIntPtr(
                serverDescriptor.MachineName, serverDescriptor.ClassString, nodeDescriptor.NodeString, readParameters);
        }

        /// <summary>
        /// Returns a signed integer (of the platform's pointer size) data value of the specified OPC DA data item, assuming maximum value age.
        /// </summary>
        /// <param name="client">The client instance.</param>
        /// <param name="machineName">Name of the machine where the server resides.</param>
        /// <param name="serverClass">Programmatic identifier or class identifier of the server.</param>
        /// <param name="itemId">Item identifier (ProgID) specifying the data item for which the data value is to be read.</param>
        /// <returns>
        /// <see cref="IntPtr"/> value of the OPC data item, containing a signed integer (of platform-specific width).
        /// </returns>
        public static IntPtr ReadItemValueIntPtr([NotNull] this IEasyDAClient client,
            [NotNull] string machineName, [NotNull] string serverClass, [NotNull] string itemId)
        {
            // Contract
            ContractUtils.RequiresNotNull(client, nameof(client));
            ContractUtils.RequiresNotNull(machineName, nameof(machineName));
            ContractUtils.RequiresNotNull(serverClass, nameof(serverClass));
            ContractUtils.RequiresNotNull(itemId, nameof(itemId));

            // Get value basic data
            return client.ReadItemValueIntPtr(
                machineName, serverClass, itemId, new DAReadParameters());
        }

        /// <summary>
        /// Returns a signed integer (of the platform's pointer size) data value of the specified OPC DA data item, at the specified value age.
        /// </summary>
        /// <param name="client">The client instance.</param>
        /// <param name="machineName">Name of the machine where the server resides.</param>
        /// <param name="serverClass">Programmatic identifier or class identifier of the server.</param>
        /// <param name="itemId">Item identifier (ProgID) specifying the data item for which the data value is to be read.</param>
        /// <param name="valueAge">Age in milliseconds of the cached item value which is acceptable.</param>
        /// <returns>
        /// <see cref="IntPtr"/> value of the OPC data item, containing a signed integer (of platform-specific width).
        /// </returns>
        public static IntPtr ReadItemValueIntPtr([NotNull] this IEasyDAClient client,
            [NotNull] string machineName, [NotNull] string serverClass, [NotNull] string itemId, int valueAge)
        {
            // Contract
            ContractUtils.RequiresNotNull(client, nameof(client));
            ContractUtils.RequiresNotNull(machineName, nameof(machineName));
            ContractUtils.RequiresNotNull(serverClass, nameof(serverClass));
            ContractUtils.RequiresNotNull(itemId, nameof(itemId));
            // An out-of-range age is rejected here with ArgumentOutOfRangeException. No read
            // request is built or sent in that case.
            Contract.Requires<ArgumentOutOfRangeException>(DAUtilities.IsValidValueAge(valueAge), "valueAge");

            // Get value basic data
            return client.ReadItemValueIntPtr(
                machineName, serverClass, itemId, new DAReadParameters(valueAge));
        }

        #endregion
        #region ReadItemValueSingle

        /// <summary>
        /// Returns a floating-point number data value (<see cref="float"/>) of the specified OPC DA data item.
        /// </summary>
        /// <param name="client">The client instance.</param>
        /// <param name="serverDescriptor">
        /// Descriptor of a (machine, class) pair where the server resides. It can be left empty (<see langword="null"/>),
        /// in which case the defaults are used.
        /// </param>
        /// <param name="nodeDescriptor">
        /// Descriptor of the data item for which the data value is to be read.
        /// It can only be left empty (<see langword="null"/>) when <see cref="IEasyClient.DefaultDANodeDescriptor"/>
        /// is set. In such case the default is used.
        /// </param>
        /// <returns>
        /// <see cref="Single"/> value of the OPC data item, containing a floating-point number.
        /// </returns>
        public static float ReadItemValueSingle([NotNull] this IEasyDAClient client,
            [NotNull] ServerDescriptor serverDescriptor, [NotNull] DANodeDescriptor nodeDescriptor)
        {
            // Contract
            ContractUtils.RequiresNotNull(client, nameof(client));
            // Null descriptors fail here with ArgumentNullException. The descriptor overloads
            // never substitute defaults themselves.
            ContractUtils.RequiresNotNull(serverDescriptor, nameof(serverDescriptor));
            ContractUtils.RequiresNotNull(nodeDescriptor, nameof(nodeDescriptor));

            // Get value basic data
            return client.ReadItemValueSingle(
                serverDescriptor.MachineName, serverDescriptor.ClassString, nodeDescriptor.NodeString, new DAReadParameters());
        }

        /// <summary>
        /// Returns a floating-point number data value (<see cref="float"/>) of the specified OPC DA data item.
        /// </summary>
        /// <param name="client">The client instance.</param>
        /// <param name="serverDescriptor">
        /// Descriptor of a (machine, class) pair where the server resides. It can be left empty (<see langword="null"/>),
        /// in which case the defaults are used.
        /// </param>
        /// <param name="nodeDescriptor">
        /// Descriptor of the data item for which the data value is to be read.
        /// It can only be left empty (<see langword="null"/>) when <see cref="IEasyClient.DefaultDANodeDescriptor"/>
        /// is set. In such case the default is used.
        /// </param>
        /// <param name="readParameters">Additional information needed to read the data value.</param>
        /// <returns>
        /// <see cref="Single"/> value of the OPC data item, containing a floating-point number.
        /// </returns>
        public static float ReadItemValueSingle([NotNull] this IEasyDAClient client,
            [NotNull] ServerDescriptor serverDescriptor, [NotNull] DANodeDescriptor nodeDescriptor,
            [NotNull] DAReadParameters readParameters)
        {
            // Contract
            ContractUtils.RequiresNotNull(client, nameof(client));
            ContractUtils.RequiresNotNull(serverDescriptor, nameof(serverDescriptor));
            ContractUtils.RequiresNotNull(nodeDescriptor, nameof(nodeDescriptor));
            // readParameters is forwarded without any age check. Unlike the overloads taking
            // valueAge, this path does not call IsValidValueAge.
            ContractUtils.RequiresNotNull(readParameters, nameof(readParameters));

            // Get value basic data
            return client.ReadItemValueSingle(
                serverDescriptor.MachineName, serverDescriptor.ClassString, nodeDescriptor.NodeString, readParameters);
        }

        /// <summary>
        /// Returns a floating-point number data value (<see cref="float"/>) of the specified OPC DA data item, assuming maximum value age.
        /// </summary>
        /// <param name="client">The client instance.</param>
        /// <param name="machineName">Name of the machine where the server resides.</param>
        /// <param name="serverClass">Programmatic identifier or class identifier of the server.</param>
        /// <param name="itemId">Item identifier (ProgID) specifying the data item for which the data value is to be read.</param>
        /// <returns>
        /// <see cref="Single"/> value of the OPC data item, containing a floating-point number.
        /// </returns>
        public static float ReadItemValueSingle([NotNull] this IEasyDAClient client,
            [NotNull] string machineName, [NotNull] string serverClass, [NotNull] string itemId)
        {
            // Contract
            ContractUtils.RequiresNotNull(client, nameof(client));
            ContractUtils.RequiresNotNull(machineName, nameof(machineName));
            ContractUtils.RequiresNotNull(serverClass, nameof(serverClass));
            ContractUtils.RequiresNotNull(itemId, nameof(itemId));

            // Get value basic data
            return client.ReadItemValueSingle(
                machineName, serverClass, itemId, new DAReadParameters());
        }

        /// <summary>
        /// Returns a floating-point number data value (<see cref="float"/>) of the specified OPC DA data item, at the specified value age.
        /// </summary>
        /// <param name="client">The client instance.</param>
        /// <param name="machineName">Name of the machine where the server resides.</param>
        /// <param name="serverClass">Programmatic identifier or class identifier of the server.</param>
        /// <param name="itemId">Item identifier (ProgID) specifying the data item for which the data value is to be read.</param>
        /// <param name="valueAge">Age in milliseconds of the cached item value which is acceptable.</param>
        /// <returns>
        /// <see cref="Single"/> value of the OPC data item, containing a floating-point number.
        /// </returns>
        public static float ReadItemValueSingle([NotNull] this IEasyDAClient client,
            [NotNull] string machineName, [NotNull] string serverClass, [NotNull] string itemId, int valueAge)
        {
            // Contract
            ContractUtils.RequiresNotNull(client, nameof(client));
            ContractUtils.RequiresNotNull(machineName, nameof(machineName));
            ContractUtils.RequiresNotNull(serverClass, nameof(serverClass));
            ContractUtils.RequiresNotNull(itemId, nameof(itemId));
            // The age check runs only after the null checks, so a null argument is reported first
            // even when the age is also invalid.
            Contract.Requires<ArgumentOutOfRangeException>(DAUtilities.IsValidValueAge(valueAge), "valueAge");

            // Get value basic data
            return client.ReadItemValueSingle(
                machineName, serverClass, itemId, new DAReadParameters(valueAge));
        }

        #endregion
        #region ReadItemValueString

        /// <summary>
        /// Returns a string value of the specified OPC DA data item.
        /// </summary>
        /// <param name="client">The client instance.</param>
        /// <param name="serverDescriptor">
        /// Descriptor of a (machine, class) pair where the server resides. It can be left empty (<see langword="null"/>),
        /// in which case the defaults are used.
        /// </param>
        /// <param name="nodeDescriptor">
        /// Descriptor of the data item for which the data value is to be read.
        /// It can only be left empty (<see langword="null"/>) when <see cref="IEasyClient.DefaultDANodeDescriptor"/>
        /// is set. In such case the default is used.
        /// </param>
        /// <remarks>
        /// <example>
        /// Example of usage:
        /// <code>
        /// import org.brivinex.easyoprc.DataAccess.*;
        /// // ...
        /// EasyDAClient client = new EasyDAClient();
        /// String value = client.ReadItemValueString(new ServerDescriptor(), new DANodeDescriptor("PROCESS.TIC-502"));
        /// </code>
        /// </example>
        /// </remarks>
        /// <returns>
        /// <see cref="string"/> value of the OPC data item.
        /// </returns>
        [NotNull]
        public static string ReadItemValueString([NotNull] this IEasyDAClient client,
            [NotNull] ServerDescriptor serverDescriptor, [NotNull] DANodeDescriptor nodeDescriptor)
        {
            // Contract
            ContractUtils.RequiresNotNull(client, nameof(client));
            // The descriptors are unpacked into machine, class and node strings, so these non-null
            // checks are the only guard before those property reads.
            ContractUtils.RequiresNotNull(serverDescriptor, nameof(serverDescriptor));
            ContractUtils.RequiresNotNull(nodeDescriptor, nameof(nodeDescriptor));
            // This non-null result promise rests on the forwarded call. It is checked at method
            // exit, although it is declared before the call.
            ContractUtils.EnsuresNotNullResult<string>();

            // Get value basic data
            return client.ReadItemValueString(
                serverDescriptor.MachineName, serverDescriptor.ClassString, nodeDescriptor.NodeString, new DAReadParameters());
        }

        /// <summary>
        /// Returns a string value of the specified OPC DA data item.
        /// </summary>
        /// <param name="client">The client instance.</param>
        /// <param name="serverDescriptor">
        /// Descriptor of a (machine, class) pair where the server resides. It can be left empty (<see langword="null"/>),
        /// in which case the defaults are used.
        /// </param>
        /// <param name="nodeDescriptor">
        /// Descriptor of the data item for which the data value is to be read.
        /// It can only be left empty (<see langword="null"/>) when <see cref="IEasyClient.DefaultDANodeDescriptor"/>
        /// is set. In such case the default is used.
        /// </param>
        /// <param name="readParameters">Additional information needed to read the data value.</param>
        /// <remarks>
        /// <example>
        /// Example of usage:
        /// <code>
        /// import org.brivinex.easyoprc.DataAccess.*;
        /// // ...
        /// EasyDAClient client = new EasyDAClient();
        /// String value = client.ReadItemValueString(new ServerDescriptor(),
        ///     new DANodeDescriptor("PROCESS.TIC-502"), new DAReadParameters());
        /// </code>
        /// </example>
        /// </remarks>
        /// <returns>
        /// <see cref="string"/> value of the OPC data item.
        /// </returns>
        [NotNull]
        public static string ReadItemValueString([NotNull] this IEasyDAClient client,
            [NotNull] ServerDescriptor serverDescriptor, [NotNull] DANodeDescriptor nodeDescriptor,
            [NotNull] DAReadParameters readParameters)
        {
            // Contract
            ContractUtils.RequiresNotNull(client, nameof(client));
            ContractUtils.RequiresNotNull(serverDescriptor, nameof(serverDescriptor));
            ContractUtils.RequiresNotNull(nodeDescriptor, nameof(nodeDescriptor));
            ContractUtils.RequiresNotNull(readParameters, nameof(readParameters));
            // The postcondition must stay grouped with the preconditions, not after the return.
            // Code Contracts applies it to the value the inner read returns.
            ContractUtils.EnsuresNotNullResult<string>();

            // Get value basic data
            return client.ReadItemValueString(
                serverDescriptor.MachineName, serverDescriptor.ClassString, nodeDescriptor.NodeString, readParameters);
        }

        /// <summary>
        /// Returns a string value of the specified OPC DA data item, assuming maximum value age.
        /// </summary>
        /// <param name="client">The client instance.</param>
        /// <param name="machineName">Name of the machine where the server resides.</param>
        /// <param name="serverClass">Programmatic identifier or class identifier of the server.</param>
        /// <param name="itemId">Item identifier (ProgID) specifying the data item for which the data value is to be read.</param>
        /// <returns>
        /// <see cref="string"/> value of the OPC data item.
        /// </returns>
        [NotNull]
        public static string ReadItemValueString([NotNull] this IEasyDAClient client,
            [NotNull] string machineName, [NotNull] string serverClass, [NotNull] string itemId)
        {
            // Contract
            ContractUtils.RequiresNotNull(client, nameof(client));
            // Empty strings pass these checks. Only null inputs are rejected before the read.
            ContractUtils.RequiresNotNull(machineName, nameof(machineName));
            ContractUtils.RequiresNotNull(serverClass, nameof(serverClass));
            ContractUtils.RequiresNotNull(itemId, nameof(itemId));
            // The [NotNull] on the return value and this Ensures must agree. Removing either one
            // leaves callers with a promise the contract no longer checks.
            ContractUtils.EnsuresNotNullResult<string>();

            // Get value basic data
            return client.ReadItemValueString(
                machineName, serverClass, itemId, new DAReadParameters());
        }

        /// <summary>
        /// Returns a string value of the specified OPC DA data item, at the specified value age.
        /// </summary>
        /// <param name="client">The client instance.</param>
        /// <param name="machineName">Name of the machine where the server resides.</param>
        /// <param name="serverClass">Programmatic identifier or class identifier of the server.</param>
        /// <param name="itemId">Item identifier (ProgID) specifying the data item for which the data value is to be read.</param>
        /// <param name="valueAge">Age in milliseconds of the cached item value which is acceptable.</param>
        /// <returns>
        /// <see cref="string"/> value of the OPC data item.
        /// </returns>
        [NotNull]
        public static string ReadItemValueString([NotNull] this IEasyDAClient client,
            [NotNull] string machineName, [NotNull] string serverClass, [NotNull] string itemId, int valueAge)
        {
            // Contract
            ContractUtils.RequiresNotNull(client, nameof(client));
            ContractUtils.RequiresNotNull(machineName, nameof(machineName));
            ContractUtils.RequiresNotNull(serverClass, nameof(serverClass));
            ContractUtils.RequiresNotNull(itemId, nameof(itemId));
            // The age check comes after the string null checks but before the Ensures, keeping all
            // preconditions ahead of the postcondition as Code Contracts expects.
            Contract.Requires<ArgumentOutOfRangeException>(DAUtilities.IsValidValueAge(valueAge), "valueAge");
            // Code Contracts needs every Requires and Ensures to sit in this leading block, before
            // any other statement. The rewriter moves this postcondition to each exit, so the
            // string forwarded from the inner call must not be null.
            ContractUtils.EnsuresNotNullResult<string>();

            // Get value basic data
            return client.ReadItemValueString(
                machineName, serverClass, itemId, new DAReadParameters(valueAge));
        }

        #endregion
        #region WriteItemValueArrayOfBoolean

        /// <summary>
        /// Sets a Boolean array value of the specified OPC DA data item.
        /// </summary>
        /// <param name="client">The client instance.</param>
        /// <param name="serverDescriptor">
        /// Descriptor of a (machine, class) pair where the server resides. It can be left empty (<see langword="null"/>),
        /// in which case the defaults are used.
        /// </param>
        /// <param name="nodeDescriptor">
        /// Descriptor of the data item for which the data value is to be set.
        /// It can only be left empty (<see langword="null"/>) when <see cref="IEasyClient.DefaultDANodeDescriptor"/>
        /// is set. In such case the default is used.
        /// </param>
        /// <remarks>
        /// <example>
        /// Example of usage:
        /// <code>
        /// import org.brivinex.easyoprc.DataAccess.*;
        /// // ...
        /// EasyDAClient client = new EasyDAClient();
        /// client.WriteItemValueArrayOfBoolean(new ServerDescriptor(),
        ///     new DANodeDescriptor("PROCESS.SETTINGS.ENABLE-COOLING"), new Boolean[] {false, true, false, false});
        /// </code>
        /// </example>
        /// </remarks>
        public static void WriteItemValueArrayOfBoolean([NotNull] this IEasyDAClient client,
            [NotNull] ServerDescriptor serverDescriptor, [NotNull] DANodeDescriptor nodeDescriptor,
            [NotNull] bool[] value)
        {
            // Contract
            ContractUtils.RequiresNotNull(client, nameof(client));
            // Both descriptors are dereferenced in the forwarding call, so they must be non-null
            // here, whatever the parameter text says about null.
            ContractUtils.RequiresNotNull(serverDescriptor, nameof(serverDescriptor));
            ContractUtils.RequiresNotNull(nodeDescriptor, nameof(nodeDescriptor));
            // Only a null array is rejected. An empty array passes and is forwarded to the client
            // unchanged.
            ContractUtils.RequiresNotNull(value, nameof(value));

            // Set value basic data
            client.WriteItemValueArrayOfBoolean(
                serverDescriptor.MachineName, serverDescriptor.ClassString, nodeDescriptor.NodeString, value);
        }

        /// <summary>
        /// Sets a Boolean array value of the specified OPC DA data item.
        /// </summary>
        /// <param name="client">The client instance.</param>
        /// <param name="machineName">Name of the machine where the server resides.</param>
        /// <param name="serverClass">Programmatic identifier or class identifier of the server.</param>
        /// <param name="itemId">Item identifier (ProgID) specifying the data item for which the data value is to be set.</param>
        public static void WriteItemValueArrayOfBoolean([NotNull] this IEasyDAClient client,
            [NotNull] string machineName, [NotNull] string serverClass, [NotNull] string itemId, [NotNull] bool[] value)
        {
            // Contract
            ContractUtils.RequiresNotNull(client, nameof(client));
            // These checks repeat those of the descriptor overload, because this overload can also
            // be called directly with raw strings.
            ContractUtils.RequiresNotNull(machineName, nameof(machineName));
            ContractUtils.RequiresNotNull(serverClass, nameof(serverClass));
            ContractUtils.RequiresNotNull(itemId, nameof(itemId));
            // A zero-length array is allowed through. Only a null array throws here.
            ContractUtils.RequiresNotNull(value, nameof(value));

            // Set value basic data
            client.WriteItemValue(
                machineName, serverClass, itemId, value, DAWriteParameters.Default);
        }

        #endregion
        #region WriteItemValueArrayOfByte

        /// <summary>
        /// Sets a byte array value of the specified OPC DA data item.
        /// </summary>
        /// <param name="client">The client instance.</param>
        /// <param name="serverDescriptor">
        /// Descriptor of a (machine, class) pair where the server resides. It can be left empty (<see langword="null"/>),
        /// in which case the defaults are used.
        /// </param>
        /// <param name="nodeDescriptor">
        /// Descriptor of the data item for which the data value is to be set.
        /// It can only be left empty (<see langword="null"/>) when <see cref="IEasyClient.DefaultDANodeDescriptor"/>
        /// is set. In such case the default is used.
        /// </param>
        /// <remarks>
        /// <example>
        /// Example of usage:
        /// <code>
        /// import org.brivinex.easyoprc.DataAccess.*;
        /// // ...
        /// EasyDAClient client = new EasyDAClient();
        /// client.WriteItemValueArrayOfByte(new ServerDescriptor(),
        ///     new DANodeDescriptor("PROCESS.OPERATIONAL-DATA.Input--Binary"),
        ///     new Byte[] {(Byte)0x5F, (Byte)0x23, (Byte)0x0, (Byte)0x1F, (Byte)0x4A});
        /// </code>
        /// </example>
        /// </remarks>
        public static void WriteItemValueArrayOfByte([NotNull] this IEasyDAClient client,
            [NotNull] ServerDescriptor serverDescriptor, [NotNull] DANodeDescriptor nodeDescriptor,
            [NotNull] byte[] value)
        {
            // Contract
            ContractUtils.RequiresNotNull(client, nameof(client));
            ContractUtils.RequiresNotNull(serverDescriptor, nameof(serverDescriptor));
            ContractUtils.RequiresNotNull(nodeDescriptor, nameof(nodeDescriptor));
            // A null array is refused. The byte contents and length are not checked here.
            ContractUtils.RequiresNotNull(value, nameof(value));

            // Set value basic data
            client.WriteItemValueArrayOfByte(
                serverDescriptor.MachineName, serverDescriptor.ClassString, nodeDescriptor.NodeString, value);
        }

        /// <summary>
        /// Sets a byte array value of the specified OPC DA data item.
        /// </summary>
        /// <param name="client">The client instance.</param>
        /// <param name="machineName">Name of the machine where the server resides.</param>
        /// <param name="serverClass">Programmatic identifier or class identifier of the server.</param>
        /// <param name="itemId">Item identifier (ProgID) specifying the data item for which the data value is to be set.</param>
        public static void WriteItemValueArrayOfByte([NotNull] this IEasyDAClient client,
            [NotNull] string machineName, [NotNull] string serverClass, [NotNull] string itemId, [NotNull] byte[] value)
        {
            // Contract
            ContractUtils.RequiresNotNull(client, nameof(client));
            ContractUtils.RequiresNotNull(machineName, nameof(machineName));
            ContractUtils.RequiresNotNull(serverClass, nameof(serverClass));
            ContractUtils.RequiresNotNull(itemId, nameof(itemId));
            // An empty byte array is accepted. The write is made through WriteItemValue with
            // DAWriteParameters.Default.
            ContractUtils.RequiresNotNull(value, nameof(value));

            // Set value basic data
            client.WriteItemValue(
                machineName, serverClass, itemId, value, DAWriteParameters.Default);
        }

        #endregion
        #region WriteItemValueArrayOfChar

        /// <summary>
        /// Sets a character array value of the specified OPC DA data item.
        /// </summary>
        /// <param name="client">The client instance.</param>
        /// <param name="serverDescriptor">
        /// Descriptor of a (machine, class) pair where the server resides. It can be left empty (<see langword="null"/>),
        /// in which case the defaults are used.
        /// </param>
        /// <param name="nodeDescriptor">
        /// Descriptor of the data item for which the data value is to be set.
        /// It can only be left empty (<see langword="null"/>) when <see cref="IEasyClient.DefaultDANodeDescriptor"/>
        /// is set. In such case the default is used.
        /// </param>
        /// <remarks>
        /// <example>
        /// Example of usage:
        /// <code>
        /// import org.brivinex.easyoprc.DataAccess.*;
        /// // ...
        /// EasyDAClient client = new EasyDAClient();
        /// client.WriteItemValueArrayOfChar(new ServerDescriptor(),
        ///     new DANodeDescriptor("PROCESS.SETTINGS.TEXT"), new Character[] {'y', 'z', 'w'});
        /// </code>
        /// </example>
        /// </remarks>
        public static void WriteItemValueArrayOfChar([NotNull] this IEasyDAClient client,
            [NotNull] ServerDescriptor serverDescriptor, [NotNull] DANodeDescriptor nodeDescriptor,
            [NotNull] char[] value)
        {
            // Contract
            ContractUtils.RequiresNotNull(client, nameof(client));
            ContractUtils.RequiresNotNull(serverDescriptor, nameof(serverDescriptor));
            ContractUtils.RequiresNotNull(nodeDescriptor, nameof(nodeDescriptor));
            // The character array is forwarded as given. Only null is rejected, and an empty array
            // passes.
            ContractUtils.RequiresNotNull(value, nameof(value));

            // Set value basic data
            client.WriteItemValueArrayOfChar(
                serverDescriptor.MachineName, serverDescriptor.ClassString, nodeDescriptor.NodeString, value);
        }

        /// <summary>
        /// Sets a character array value of the specified OPC DA data item.
        /// </summary>
        /// <param name="client">The client instance.</param>
        /// <param name="machineName">Name of the machine where the server resides.</param>
        /// <param name="serverClass">Programmatic identifier or class identifier of the server.</param>
        /// <param name="itemId">Item identifier (ProgID) specifying the data item for which the data value is to be set.</param>
        public static void WriteItemValueArrayOfChar([NotNull] this IEasyDAClient client,
            [NotNull] string machineName, [NotNull] string serverClass, [NotNull] string itemId, [NotNull] char[] value)
        {
            // Contract
            ContractUtils.RequiresNotNull(client, nameof(client));
            ContractUtils.RequiresNotNull(machineName, nameof(machineName));
            ContractUtils.RequiresNotNull(serverClass, nameof(serverClass));
            ContractUtils.RequiresNotNull(itemId, nameof(itemId));
            // Only a null character array throws. Length and contents are left to the client.
            ContractUtils.RequiresNotNull(value, nameof(value));

            // Set value basic data
            client.WriteItemValue(
                machineName, serverClass, itemId, value, DAWriteParameters.Default);
        }

        #endregion
        #region WriteItemValueArrayOfDecimal

        /// <summary>
        /// Sets a decimal array value of the specified OPC DA data item.
        /// </summary>
        /// <param name="client">The client instance.</param>
        /// <param name="serverDescriptor">
        /// Descriptor of a (machine, class) pair where the server resides. It can be left empty (<see langword="null"/>),
        /// in which case the defaults are used.
        /// </param>
        /// <param name="nodeDescriptor">
        /// Descriptor of the data item for which the data value is to be set.
        /// It can only be left empty (<see langword="null"/>) when <see cref="IEasyClient.DefaultDANodeDescriptor"/>
        /// is set. In such case the default is used.
        /// </param>
        /// <remarks>
        /// <example>
        /// Example of usage:
        /// <code>
        /// import org.brivinex.easyoprc.DataAccess.*;
        /// // ...
        /// EasyDAClient client = new EasyDAClient();
        /// client.WriteItemValueArrayOfDecimal(new ServerDescriptor(),
        ///     new DANodeDescriptor("PROCESS.TEMPERATURE3.BOUNDS"), new BigDecimal[] {new BigDecimal(8.2), new BigDecimal(9.4)});
        /// </code>
        /// </example>
        /// </remarks>
        public static void WriteItemValueArrayOfDecimal([NotNull] this IEasyDAClient client,
            [NotNull] ServerDescriptor serverDescriptor, [NotNull] DANodeDescriptor nodeDescriptor,
            [NotNull] decimal[] value)
        {
            // Contract
            ContractUtils.RequiresNotNull(client, nameof(client));
            ContractUtils.RequiresNotNull(serverDescriptor, nameof(serverDescriptor));
            ContractUtils.RequiresNotNull(nodeDescriptor, nameof(nodeDescriptor));
            // The decimal array is only checked for null before being forwarded.
            ContractUtils.RequiresNotNull(value, nameof(value));

            // Set value basic data
            client.WriteItemValueArrayOfDecimal(
                serverDescriptor.MachineName, serverDescriptor.ClassString, nodeDescriptor.NodeString, value);
        }

        /// <summary>
        /// Sets a decimal array value of the specified OPC DA data item.
        /// </summary>
        /// <param name="client">The client instance.</param>
        /// <param name="machineName">Name of the machine where the server resides.</param>
        /// <param name="serverClass">Programmatic identifier or class identifier of the server.</param>
        /// <param name="itemId">Item identifier (ProgID) specifying the data item for which the data value is to be set.</param>
        public static void WriteItemValueArrayOfDecimal([NotNull] this IEasyDAClient client,
            [NotNull] string machineName, [NotNull] string serverClass, [NotNull] string itemId, [NotNull] decimal[] value)
        {
            // Contract
            ContractUtils.RequiresNotNull(client, nameof(client));
            ContractUtils.RequiresNotNull(machineName, nameof(machineName));
            ContractUtils.RequiresNotNull(serverClass, nameof(serverClass));
            ContractUtils.RequiresNotNull(itemId, nameof(itemId));
            // A zero-length decimal array passes this check. It is written with the default write
            // parameters.
            ContractUtils.RequiresNotNull(value, nameof(value));

            // Set value basic data
            client.WriteItemValue(
                machineName, serverClass, itemId, value, DAWriteParameters.Default);
        }

        #endregion
        #region WriteItemValueArrayOfDouble

        /// <summary>
        /// Sets a floating-point number array value of the specified OPC DA data item.
        /// </summary>
        /// <param name="client">The client instance.</param>
        /// <param name="serverDescriptor">
        /// Descriptor of a (machine, class) pair where the server resides. It can be left empty (<see langword="null"/>),
        /// in which case the defaults are used.
        /// </param>
        /// <param name="nodeDescriptor">
        /// Descriptor of the data item for which the data value is to be set.
        /// It can only be left empty (<see langword="null"/>) when <see cref="IEasyClient.DefaultDANodeDescriptor"/>
        /// is set. In such case the default is used.
        /// </param>
        /// <remarks>
        /// <example>
        /// Example of usage:
        /// <code>
        /// import org.brivinex.easyoprc.DataAccess.*;
        /// // ...
        /// EasyDAClient client = new EasyDAClient();
        /// client.WriteItemValueArrayOfDouble(new ServerDescriptor(),
        ///     new DANodeDescriptor("PROCESS.TEMPERATURE3.BOUNDS"), new Double[] {8.2, 9.4});
        /// </code>
        /// </example>
        /// </remarks>
        public static void WriteItemValueArrayOfDouble([NotNull] this IEasyDAClient client,
            [NotNull] ServerDescriptor serverDescriptor, [NotNull] DANodeDescriptor nodeDescriptor,
            [NotNull] double[] value)
        {
            // Contract
            ContractUtils.RequiresNotNull(client, nameof(client));
            ContractUtils.RequiresNotNull(serverDescriptor, nameof(serverDescriptor));
            ContractUtils.RequiresNotNull(nodeDescriptor, nameof(nodeDescriptor));
            // Only null is refused for the double array. NaN or infinite elements are not filtered
            // here.
            ContractUtils.RequiresNotNull(value, nameof(value));

            // Set value basic data
            client.WriteItemValueArrayOfDouble(
                serverDescriptor.MachineName, serverDescriptor.ClassString, nodeDescriptor.NodeString, value);
        }

        /// <summary>
        /// Sets a floating-point number array value of the specified OPC DA data item.
        /// </summary>
        /// <param name="client">The client instance.</param>
        /// <param name="machineName">Name of the machine where the server resides.</param>
        /// <param name="serverClass">Programmatic identifier or class identifier of the server.</param>
        /// <param name="itemId">Item identifier (ProgID) specifying the data item for which the data value is to be set.</param>
        public static void WriteItemValueArrayOfDouble([NotNull] this IEasyDAClient client,
            [NotNull] string machineName, [NotNull] string serverClass, [NotNull] string itemId, [NotNull] double[] value)
        {
            // Contract
            ContractUtils.RequiresNotNull(client, nameof(client));
            ContractUtils.RequiresNotNull(machineName, nameof(machineName));
            ContractUtils.RequiresNotNull(serverClass, nameof(serverClass));
            ContractUtils.RequiresNotNull(itemId, nameof(itemId));
            // The double array is passed as given to WriteItemValue, with no element checks.
            ContractUtils.RequiresNotNull(value, nameof(value));

            // Set value basic data
            client.WriteItemValue(
                machineName, serverClass, itemId, value, DAWriteParameters.Default);
        }

        #endregion
        #region WriteItemValueArrayOfInt16

        /// <summary>
        /// Sets a 16-bit signed integer array value of the specified OPC DA data item.
        /// </summary>
        /// <param name="client">The client instance.</param>
        /// <param name="serverDescriptor">
        /// Descriptor of a (machine, class) pair where the server resides. It can be left empty (<see langword="null"/>),
        /// in which case the defaults are used.
        /// </param>
        /// <param name="nodeDescriptor">
        /// Descriptor of the data item for which the data value is to be set.
        /// It can only be left empty (<see langword="null"/>) when <see cref="IEasyClient.DefaultDANodeDescriptor"/>
        /// is set. In such case the default is used.
        /// </param>
        /// <remarks>
        /// <example>
        /// Example of usage:
        /// <code>
        /// import org.brivinex.easyoprc.DataAccess.*;
        /// // ...
        /// EasyDAClient client = new EasyDAClient();
        /// client.WriteItemValueArrayOfInt16(new ServerDescriptor(),
        ///     new DANodeDescriptor("PROCESS.TIC-502.BOUNDS"), new Short[] {11, 22});
        /// </code>
        /// </example>
        /// </remarks>
        public static void WriteItemValueArrayOfInt16([NotNull] this IEasyDAClient client,
            [NotNull] ServerDescriptor serverDescriptor, [NotNull] DANodeDescriptor nodeDescriptor,
            [NotNull] short[] value)
        {
            // Contract
            ContractUtils.RequiresNotNull(client, nameof(client));
            // The descriptors are read in the forwarding call, so a null one must be stopped here.
            ContractUtils.RequiresNotNull(serverDescriptor, nameof(serverDescriptor));
            ContractUtils.RequiresNotNull(nodeDescriptor, nameof(nodeDescriptor));
            // Only a null short array is rejected. An empty array passes through.
            ContractUtils.RequiresNotNull(value, nameof(value));

            // Set value basic data
            client.WriteItemValueArrayOfInt16(
                serverDescriptor.MachineName, serverDescriptor.ClassString, nodeDescriptor.NodeString, value);
        }

        #endregion

        #endregion
    }
}
