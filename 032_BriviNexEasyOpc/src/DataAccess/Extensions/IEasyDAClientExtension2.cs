using System;
using System.Diagnostics.Contracts;
using System.Runtime.InteropServices;
using JetBrains.Annotations;
using BriviNex.EasyOpc.DataAccess.Generic;
using BriviNex.BaseLib.Diagnostics.Contracts;
#if CODE_ANALYSIS
// ReSharper disable once UnusedUsingDirective
using System.Diagnostics.CodeAnalysis;
#endif

namespace BriviNex.EasyOpc.DataAccess.Extensions
{
    // === General ===

    /// <summary>
    /// Contains extension methods for the <see cref="IEasyDAClient"/> interface.
    /// </summary>
    [ComVisible(false)]
    public static class IEasyDAClientExtension2
    {
        // === ReadItem (generic) ===

        /// <summary>
        /// Reads an item&#8217;s value, quality and timestamp, in a simple fashion.
        /// </summary>
        /// <typeparam name="T">The data type of the item value.</typeparam>
        /// <param name="client">The <see cref="IEasyDAClient"/> instance to use.</param>
        /// <param name="serverDescriptor">A <see cref="ServerDescriptor"/>, specifying the remote OPC server.</param>
        /// <param name="nodeDescriptor">A <see cref="DANodeDescriptor"/>, identifying the item in the server&#8217;s namespace.</param>
        /// <returns>
        /// A <see cref="DAVtq{T}"/> struct that contains the item&#8217;s value, quality and timestamp.
        /// </returns>
        /// <remarks>
        /// <para>
        /// This method is a handy replacement for the <see cref="IEasyDAClient.ReadItem(ServerDescriptor,DANodeDescriptor,Type)">ReadItem</see> method.
        /// It provides generic method syntax, and return type of the method exactly matches the requested
        /// data type.
        /// </para>
        /// </remarks>
        /// <seealso cref="IEasyDAClient.ReadItem(ServerDescriptor,DANodeDescriptor,Type)">ReadItem</seealso>
        [NotNull]
        public static DAVtq<T> ReadItem<T>(
            [NotNull] this IEasyDAClient client,
            [NotNull] ServerDescriptor serverDescriptor,
            [NotNull] DANodeDescriptor nodeDescriptor)
        {
            ContractUtils.RequiresNotNull(client, nameof(client));
            ContractUtils.RequiresNotNull(serverDescriptor, nameof(serverDescriptor));
            ContractUtils.RequiresNotNull(nodeDescriptor, nameof(nodeDescriptor));
            ContractUtils.EnsuresNotNullResult<DAVtq<T>>();

            return default(DAVtq<T>);
        }

#if CODE_ANALYSIS
        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
#endif
        /// <summary>
        /// Reads an item&#8217;s value, quality and timestamp, explicitly specifying read parameters.
        /// </summary>
        /// <typeparam name="T">The data type of the item value.</typeparam>
        /// <param name="client">The <see cref="IEasyDAClient"/> instance to use.</param>
        /// <param name="serverDescriptor">A <see cref="ServerDescriptor"/>, specifying the remote OPC server.</param>
        /// <param name="nodeDescriptor">A <see cref="DANodeDescriptor"/>, identifying the item in the server&#8217;s namespace.</param>
        /// <param name="readParameters">The read parameters to use.</param>
        /// <returns>
        /// A <see cref="DAVtq{T}"/> struct that contains the item&#8217;s value, quality and timestamp.
        /// </returns>
        /// <remarks>
        /// <para>
        /// This method is a handy replacement for the <see cref="IEasyDAClient.ReadItem(ServerDescriptor,DANodeDescriptor,DAReadParameters,Type)">ReadItem</see> method.
        /// It provides generic method syntax, and return type of the method exactly matches the requested
        /// data type.
        /// </para>
        /// </remarks>
        /// <seealso cref="IEasyDAClient.ReadItem(ServerDescriptor,DANodeDescriptor,DAReadParameters,Type)">ReadItem</seealso>
        [NotNull]
        public static DAVtq<T> ReadItem<T>(
            [NotNull] this IEasyDAClient client,
            [NotNull] ServerDescriptor serverDescriptor,
            [NotNull] DANodeDescriptor nodeDescriptor,
            [NotNull] DAReadParameters readParameters)
        {
            ContractUtils.RequiresNotNull(client, nameof(client));
            ContractUtils.RequiresNotNull(serverDescriptor, nameof(serverDescriptor));
            ContractUtils.RequiresNotNull(nodeDescriptor, nameof(nodeDescriptor));
            ContractUtils.RequiresNotNull(readParameters, nameof(readParameters));
            ContractUtils.EnsuresNotNullResult<DAVtq<T>>();

            return default(DAVtq<T>);
        }

        /// <summary>
        /// Reads an item&#8217;s value, quality and timestamp, in a simple fashion.
        /// </summary>
        /// <typeparam name="T">The data type of the item value.</typeparam>
        /// <param name="client">The <see cref="IEasyDAClient"/> instance to use.</param>
        /// <param name="machineName">Name (either NetBIOS or DNS, or an empty string for local machine) of the remote OPC server.</param>
        /// <param name="serverClass">ProgID (for OPC Classic DA) of the remote OPC server.</param>
        /// <param name="itemId">The fully qualified name of the item.</param>
        /// <returns>
        /// A <see cref="DAVtq{T}"/> struct that contains the item&#8217;s value, quality and timestamp.
        /// </returns>
        /// <remarks>
        /// <para>
        /// This method is a handy replacement for the
        /// <see cref="IEasyDAClient.ReadItem(string,string,string,Type)">ReadItem</see> method.
        /// It provides generic method syntax, and return type of the method exactly matches the requested
        /// data type.
        /// </para>
        /// </remarks>
        /// <seealso cref="IEasyDAClient.ReadItem(string,string,string,Type)">ReadItem</seealso>
        [NotNull]
        public static DAVtq<T> ReadItem<T>(
            [NotNull] this IEasyDAClient client,
            [NotNull] string machineName,
            [NotNull] string serverClass,
            [NotNull] string itemId)
        {
            ContractUtils.RequiresNotNull(client, nameof(client));
            ContractUtils.RequiresNotNull(machineName, nameof(machineName));
            ContractUtils.RequiresNotNull(serverClass, nameof(serverClass));
            ContractUtils.RequiresNotNull(itemId, nameof(itemId));
            ContractUtils.EnsuresNotNullResult<DAVtq<T>>();

            return default(DAVtq<T>);
        }

        /// <summary>
        /// Reads an item&#8217;s value, quality and timestamp, in a simple fashion.
        /// </summary>
        /// <typeparam name="T">The data type of the item value.</typeparam>
        /// <param name="client">The <see cref="IEasyDAClient"/> instance to use.</param>
        /// <param name="machineName">Name (either NetBIOS or DNS, or an empty string for local machine) of the remote OPC server.</param>
        /// <param name="serverClass">ProgID (for OPC Classic DA) of the remote OPC server.</param>
        /// <param name="itemId">The fully qualified name of the item.</param>
        /// <param name="valueAge">Maximum age (milliseconds, or zero: force device, or -1: force cache) of the value to be acceptable.</param>
        /// <returns>
        /// A <see cref="DAVtq{T}"/> struct that contains the item&#8217;s value, quality and timestamp.
        /// </returns>
        /// <remarks>
        /// <para>
        /// This method is a handy replacement for the
        /// <see cref="IEasyDAClient.ReadItem(string,string,string,int,Type)">ReadItem</see> method.
        /// It provides generic method syntax, and return type of the method exactly matches the requested
        /// data type.
        /// </para>
        /// </remarks>
        /// <seealso cref="IEasyDAClient.ReadItem(string,string,string,int,Type)">ReadItem</seealso>
        [NotNull]
        public static DAVtq<T> ReadItem<T>(
            [NotNull] this IEasyDAClient client,
            [NotNull] string machineName,
            [NotNull] string serverClass,
            [NotNull] string itemId,
            int valueAge)
        {
            ContractUtils.RequiresNotNull(client, nameof(client));
            ContractUtils.RequiresNotNull(machineName, nameof(machineName));
            ContractUtils.RequiresNotNull(serverClass, nameof(serverClass));
            ContractUtils.RequiresNotNull(itemId, nameof(itemId));
            Contract.Requires<ArgumentOutOfRangeException>(DAUtilities.IsValidValueAge(valueAge), nameof(valueAge));
            ContractUtils.EnsuresNotNullResult<DAVtq<T>>();

            return default(DAVtq<T>);
        }

        // === ReadItemValue (generic) ===

        /// <summary>
        /// Reads an item&#8217;s value, in a simple fashion, with generics.
        /// </summary>
        /// <typeparam name="T">The data type of the item value.</typeparam>
        /// <param name="client">The <see cref="IEasyDAClient"/> instance to use.</param>
        /// <param name="serverDescriptor">A <see cref="ServerDescriptor"/>, specifying the remote OPC server.</param>
        /// <param name="nodeDescriptor">A <see cref="DANodeDescriptor"/>, identifying the item in the server&#8217;s namespace.</param>
        /// <returns>
        /// The value of the item.
        /// </returns>
        /// <remarks>
        /// <para>
        /// This method is a handy replacement for the
        /// <see cref="IEasyDAClient.ReadItemValue(ServerDescriptor,DANodeDescriptor,Type)">ReadItemValue</see> method:
        /// its return type is derived from the type parameter <typeparamref name="T"/>,
        /// and most of all, this method is completely safe to use in <c>null</c>-checking languages such as C# 8.0,
        /// returning a non-nullable type if possible.
        /// </para>
        /// </remarks>
        /// <seealso cref="IEasyDAClient.ReadItemValue(ServerDescriptor,DANodeDescriptor,Type)">ReadItemValue</seealso>
        [NotNull]
        public static T ReadItemValue<T>(
            [NotNull] this IEasyDAClient client,
            [NotNull] ServerDescriptor serverDescriptor,
            [NotNull] DANodeDescriptor nodeDescriptor)
        {
            ContractUtils.RequiresNotNull(client, nameof(client));
            ContractUtils.RequiresNotNull(serverDescriptor, nameof(serverDescriptor));
            ContractUtils.RequiresNotNull(nodeDescriptor, nameof(nodeDescriptor));
            ContractUtils.EnsuresNotNullResult<T>();

            return default(T);
        }

#if CODE_ANALYSIS
        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
#endif
        /// <summary>
        /// Reads an item&#8217;s value, in a simple fashion, with generics, explicitly specifying read parameters.
        /// </summary>
        /// <typeparam name="T">The data type of the item value.</typeparam>
        /// <param name="client">The <see cref="IEasyDAClient"/> instance to use.</param>
        /// <param name="serverDescriptor">A <see cref="ServerDescriptor"/>, specifying the remote OPC server.</param>
        /// <param name="nodeDescriptor">A <see cref="DANodeDescriptor"/>, identifying the item in the server&#8217;s namespace.</param>
        /// <param name="readParameters">The read parameters to use.</param>
        /// <returns>
        /// The value of the item.
        /// </returns>
        /// <remarks>
        /// <para>
        /// This method is a handy replacement for the
        /// <see cref="IEasyDAClient.ReadItemValue(ServerDescriptor,DANodeDescriptor,DAReadParameters,Type)">ReadItemValue</see> method:
        /// its return type is derived from the type parameter <typeparamref name="T"/>,
        /// and most of all, this method is completely safe to use in <c>null</c>-checking languages such as C# 8.0,
        /// returning a non-nullable type if possible.
        /// </para>
        /// </remarks>
        /// <seealso cref="IEasyDAClient.ReadItemValue(ServerDescriptor,DANodeDescriptor,DAReadParameters,Type)">ReadItemValue</seealso>
        [NotNull]
        public static T ReadItemValue<T>(
            [NotNull] this IEasyDAClient client,
            [NotNull] ServerDescriptor serverDescriptor,
            [NotNull] DANodeDescriptor nodeDescriptor,
            [NotNull] DAReadParameters readParameters)
        {
            ContractUtils.RequiresNotNull(client, nameof(client));
            ContractUtils.RequiresNotNull(serverDescriptor, nameof(serverDescriptor));
            ContractUtils.RequiresNotNull(nodeDescriptor, nameof(nodeDescriptor));
            ContractUtils.RequiresNotNull(readParameters, nameof(readParameters));
            ContractUtils.EnsuresNotNullResult<T>();

            return default(T);
        }

        /// <summary>
        /// Reads an item&#8217;s value, in a simple fashion, with generics.
        /// </summary>
        /// <typeparam name="T">The data type of the item value.</typeparam>
        /// <param name="client">The <see cref="IEasyDAClient"/> instance to use.</param>
        /// <param name="machineName">Name (either NetBIOS or DNS, or an empty string for local machine) of the remote OPC server.</param>
        /// <param name="serverClass">ProgID (for OPC Classic DA) of the remote OPC server.</param>
        /// <param name="itemId">The fully qualified name of the item.</param>
        /// <returns>
        /// The value of the item.
        /// </returns>
        /// <remarks>
        /// <para>
        /// This method is a handy replacement for the
        /// <see cref="IEasyDAClient.ReadItemValue(string,string,string,Type)">ReadItemValue</see> method:
        /// its return type is derived from the type parameter <typeparamref name="T"/>,
        /// and most of all, this method is completely safe to use in <c>null</c>-checking languages such as C# 8.0,
        /// returning a non-nullable type if possible.
        /// </para>
        /// </remarks>
        /// <seealso cref="IEasyDAClient.ReadItemValue(string,string,string,Type)">ReadItemValue</seealso>
        [NotNull]
        public static T ReadItemValue<T>(
            [NotNull] this IEasyDAClient client,
            [NotNull] string machineName,
            [NotNull] string serverClass,
            [NotNull] string itemId)
        {
            ContractUtils.RequiresNotNull(client, nameof(client));
            ContractUtils.RequiresNotNull(machineName, nameof(machineName));
            ContractUtils.RequiresNotNull(serverClass, nameof(serverClass));
            ContractUtils.RequiresNotNull(itemId, nameof(itemId));
            ContractUtils.EnsuresNotNullResult<T>();

            return default(T);
        }

        /// <summary>
        /// Reads an item&#8217;s value, in a simple fashion, with generics.
        /// </summary>
        /// <typeparam name="T">The data type of the item value.</typeparam>
        /// <param name="client">The <see cref="IEasyDAClient"/> instance to use.</param>
        /// <param name="machineName">Name (either NetBIOS or DNS, or an empty string for local machine) of the remote OPC server.</param>
        /// <param name="serverClass">ProgID (for OPC Classic DA) of the remote OPC server.</param>
        /// <param name="itemId">The fully qualified name of the item.</param>
        /// <param name="valueAge">Maximum age (milliseconds, or zero: force device, or -1: force cache) of the value to be acceptable.</param>
        /// <returns>
        /// The value of the item.
        /// </returns>
        /// <remarks>
        /// <para>
        /// This method is a handy replacement for the
        /// <see cref="IEasyDAClient.ReadItemValue(string,string,string,int,Type)">ReadItemValue</see> method:
        /// its return type is derived from the type parameter <typeparamref name="T"/>,
        /// and most of all, this method is completely safe to use in <c>null</c>-checking languages such as C# 8.0,
        /// returning a non-nullable type if possible.
        /// </para>
        /// </remarks>
        /// <seealso cref="IEasyDAClient.ReadItemValue(string,string,string,int,Type)">ReadItemValue</seealso>
        [NotNull]
        public static T ReadItemValue<T>(
            [NotNull] this IEasyDAClient client,
            [NotNull] string machineName,
            [NotNull] string serverClass,
            [NotNull] string itemId,
            int valueAge)
        {
            ContractUtils.RequiresNotNull(client, nameof(client));
            ContractUtils.RequiresNotNull(machineName, nameof(machineName));
            ContractUtils.RequiresNotNull(serverClass, nameof(serverClass));
            ContractUtils.RequiresNotNull(itemId, nameof(itemId));
            Contract.Requires<ArgumentOutOfRangeException>(DAUtilities.IsValidValueAge(valueAge), nameof(valueAge));
            ContractUtils.EnsuresNotNullResult<T>();

            return default(T);
        }

        // === WriteItem(generic) ===

#if CODE_ANALYSIS
        [SuppressMessage("Microsoft.Design", "CA1011:ConsiderPassingBaseTypesAsParameters")]
        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
#endif
        /// <summary>
        /// Writes both value, quality and timestamp of an item, in simple fashion.
        /// </summary>
        /// <typeparam name="T">The data type of the item value.</typeparam>
        /// <param name="client">The <see cref="IEasyDAClient"/> instance to use.</param>
        /// <param name="serverDescriptor">A <see cref="ServerDescriptor"/>, specifying the remote OPC server.</param>
        /// <param name="nodeDescriptor">A <see cref="DANodeDescriptor"/>, identifying the item in the server&#8217;s namespace.</param>
        /// <param name="vtq">The value, quality and timestamp to be written.</param>
        /// <remarks>
        /// <para>
        /// This method is a handy replacement for the
        /// <see cref="IEasyDAClient.WriteItem(ServerDescriptor,DANodeDescriptor,object)">WriteItem</see> method:
        /// its parameter type is constrained to a <see cref="DAVtq{T}"/> of the type parameter <typeparamref name="T"/>.
        /// The <see cref="DAVtq{T}"/> is relatively easy to construct while satisfying such constraint,
        /// and it also allows you to specify quality and timestamps.
        /// </para>
        /// </remarks>
        /// <seealso cref="IEasyDAClient.WriteItem(ServerDescriptor,DANodeDescriptor,object)">WriteItem</seealso>
        public static void WriteItem<T>(
            [NotNull] this IEasyDAClient client,
            [NotNull] ServerDescriptor serverDescriptor,
            [NotNull] DANodeDescriptor nodeDescriptor,
            [NotNull] DAVtq<T> vtq)
        {
            ContractUtils.RequiresNotNull(client, nameof(client));
            ContractUtils.RequiresNotNull(serverDescriptor, nameof(serverDescriptor));
            ContractUtils.RequiresNotNull(nodeDescriptor, nameof(nodeDescriptor));
            ContractUtils.RequiresNotNull(vtq, nameof(vtq));
        }

#if CODE_ANALYSIS
        [SuppressMessage("Microsoft.Design", "CA1011:ConsiderPassingBaseTypesAsParameters")]
        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
#endif
        /// <summary>
        /// Writes both value, quality and timestamp of an item, in simple fashion.
        /// </summary>
        /// <typeparam name="T">The data type of the item value.</typeparam>
        /// <param name="client">The <see cref="IEasyDAClient"/> instance to use.</param>
        /// <param name="machineName">Name (either NetBIOS or DNS, or an empty string for local machine) of the remote OPC server.</param>
        /// <param name="serverClass">ProgID (for OPC Classic DA) of the remote OPC server.</param>
        /// <param name="itemId">The fully qualified name of the item.</param>
        /// <param name="vtq">The value, quality and timestamp to be written.</param>
        /// <remarks>
        /// <para>
        /// This method is a handy replacement for the
        /// <see cref="IEasyDAClient.WriteItem(string,string,string,object)">WriteItem</see> method:
        /// its parameter type is constrained to a <see cref="DAVtq{T}"/> of the type parameter <typeparamref name="T"/>.
        /// The <see cref="DAVtq{T}"/> is relatively easy to construct while satisfying such constraint,
        /// and it also allows you to specify quality and timestamps.
        /// </para>
        /// </remarks>
        /// <seealso cref="IEasyDAClient.WriteItem(string,string,string,object)">WriteItem</seealso>
        public static void WriteItem<T>(
            [NotNull] this IEasyDAClient client,
            [NotNull] string machineName,
            [NotNull] string serverClass,
            [NotNull] string itemId,
            [NotNull] DAVtq<T> vtq)
        {
            ContractUtils.RequiresNotNull(client, nameof(client));
            ContractUtils.RequiresNotNull(machineName, nameof(machineName));
            ContractUtils.RequiresNotNull(serverClass, nameof(serverClass));
            ContractUtils.RequiresNotNull(itemId, nameof(itemId));
            ContractUtils.RequiresNotNull(vtq, nameof(vtq));
        }

#if CODE_ANALYSIS
        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
#endif
        /// <summary>
        /// Writes both value, quality and timestamp of an item, in simple fashion.
        /// </summary>
        /// <typeparam name="T">The data type of the item value.</typeparam>
        /// <param name="client">The <see cref="IEasyDAClient"/> instance to use.</param>
        /// <param name="machineName">Name (either NetBIOS or DNS, or an empty string for local machine) of the remote OPC server.</param>
        /// <param name="serverClass">ProgID (for OPC Classic DA) of the remote OPC server.</param>
        /// <param name="itemId">The fully qualified name of the item.</param>
        /// <param name="value">The value to be written.</param>
        /// <param name="timestamp">The timestamp to be written.</param>
        /// <param name="quality">The quality to be written.</param>
        /// <remarks>
        /// <para>
        /// This method is a handy replacement for the
        /// <see cref="IEasyDAClient.WriteItem(string,string,string,object,DateTime,DAQuality)">WriteItem</see> method:
        /// its <paramref name="value"/> parameter is of the type parameter <typeparamref name="T"/>.
        /// It also allows you to specify quality and timestamps.
        /// </para>
        /// </remarks>
        /// <seealso cref="IEasyDAClient.WriteItem(string,string,string,object,DateTime,DAQuality)">WriteItem</seealso>
        public static void WriteItem<T>(
            [NotNull] this IEasyDAClient client,
            [NotNull] string machineName,
            [NotNull] string serverClass,
            [NotNull] string itemId,
            [CanBeNull] T value,
            DateTime timestamp,
            [NotNull] DAQuality quality)
        {
            ContractUtils.RequiresNotNull(client, nameof(client));
            ContractUtils.RequiresNotNull(machineName, nameof(machineName));
            ContractUtils.RequiresNotNull(serverClass, nameof(serverClass));
            ContractUtils.RequiresNotNull(itemId, nameof(itemId));
            DAUtilities.ValidateTime(timestamp, nameof(timestamp));
            ContractUtils.RequiresNotNull(quality, nameof(quality));
        }

        // === WriteItemValue(generic) ===

#if CODE_ANALYSIS
        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
#endif
        /// <summary>
        /// Write of an item&#8217;s value, with generics.
        /// </summary>
        /// <typeparam name="T">The data type of the item value.</typeparam>
        /// <param name="client">The <see cref="IEasyDAClient"/> instance to use.</param>
        /// <param name="serverDescriptor">A <see cref="ServerDescriptor"/>, specifying the remote OPC server.</param>
        /// <param name="nodeDescriptor">A <see cref="DANodeDescriptor"/>, identifying the item in the server&#8217;s namespace.</param>
        /// <param name="value">The value to write.</param>
        /// <remarks>
        /// <para>
        /// This method is a handy replacement for the
        /// <see cref="IEasyDAClient.WriteItemValue(ServerDescriptor,DANodeDescriptor,object)">WriteItemValue</see> method:
        /// its <paramref name="value">value parameter</paramref> is directly that of the type parameter <typeparamref name="T"/>.
        /// </para>
        /// <para>
        /// Although it does not look like, this method sets the item value, quality and timestamp. The value is
        /// the given value, the quality is <see cref="OpcQuality.NotSet"/>, and the timestamp is the zero time
        /// <c>new DateTime(0, DateTimeKind.Utc)</c>.
        /// </para>
        /// </remarks>
        /// <seealso cref="IEasyDAClient.WriteItemValue(ServerDescriptor,DANodeDescriptor,object)">WriteItemValue</seealso>
        public static void WriteItemValue<T>(
            [NotNull] this IEasyDAClient client,
            [NotNull] ServerDescriptor serverDescriptor,
            [NotNull] DANodeDescriptor nodeDescriptor,
            [CanBeNull] T value)
        {
            ContractUtils.RequiresNotNull(client, nameof(client));
            ContractUtils.RequiresNotNull(serverDescriptor, nameof(serverDescriptor));
            ContractUtils.RequiresNotNull(nodeDescriptor, nameof(nodeDescriptor));
        }

        /// <summary>
        /// Write of an item&#8217;s value, with generics.
        /// </summary>
        /// <typeparam name="T">The data type of the item value.</typeparam>
        /// <param name="client">The <see cref="IEasyDAClient"/> instance to use.</param>
        /// <param name="machineName">Name (either NetBIOS or DNS, or an empty string for local machine) of the remote OPC server.</param>
        /// <param name="serverClass">ProgID (for OPC Classic DA) of the remote OPC server.</param>
        /// <param name="itemId">The fully qualified name of the item.</param>
        /// <param name="value">The value to write.</param>
        /// <remarks>
        /// <para>
        /// This method is a handy replacement for the
        /// <see cref="IEasyDAClient.WriteItemValue(string,string,string,object)">WriteItemValue</see> method:
        /// its <paramref name="value">value parameter</paramref> is directly that of the type parameter <typeparamref name="T"/>.
        /// </para>
        /// <para>
        /// Although it does not look like, this method sets the item value, quality and timestamp. The value is
        /// the given value, the quality is <see cref="OpcQuality.NotSet"/>, and the timestamp is the zero time
        /// <c>new DateTime(0, DateTimeKind.Utc)</c>.
        /// </para>
        /// </remarks>
        /// <seealso cref="IEasyDAClient.WriteItemValue(string,string,string,object)">WriteItemValue</seealso>
        public static void WriteItemValue<T>(
            [NotNull] this IEasyDAClient client,
            [NotNull] string machineName,
            [NotNull] string serverClass,
            [NotNull] string itemId,
            [CanBeNull] T value)
        {
            ContractUtils.RequiresNotNull(client, nameof(client));
            ContractUtils.RequiresNotNull(machineName, nameof(machineName));
            ContractUtils.RequiresNotNull(serverClass, nameof(serverClass));
            ContractUtils.RequiresNotNull(itemId, nameof(itemId));
        }

        // === ReadItemValueArrayOfBoolean ===

        /// <summary>
        /// Reads an item&#8217;s value (an array of Boolean values), in a simple fashion.
        /// </summary>
        /// <param name="client">The <see cref="IEasyDAClient"/> instance to use.</param>
        /// <param name="serverDescriptor">A <see cref="ServerDescriptor"/>, specifying the remote OPC server.</param>
        /// <param name="nodeDescriptor">A <see cref="DANodeDescriptor"/>, identifying the item in the server&#8217;s namespace.</param>
        /// <returns>
        /// A Boolean array.
        /// </returns>
        /// <remarks>
        /// <para>
        /// This method is a handy replacement for the
        /// <see cref="IEasyDAClient.ReadItemValue(ServerDescriptor,DANodeDescriptor,Type)">ReadItemValue</see> method,
        /// which additionaly guarantees that the return value is not <c>null</c>.
        /// </para>
        /// </remarks>
        [NotNull]
        public static bool[] ReadItemValueArrayOfBoolean([NotNull] this IEasyDAClient client,
            [NotNull] ServerDescriptor serverDescriptor, [NotNull] DANodeDescriptor nodeDescriptor)
        {
            ContractUtils.RequiresNotNull(client, nameof(client));
            ContractUtils.RequiresNotNull(serverDescriptor, nameof(serverDescriptor));
            ContractUtils.RequiresNotNull(nodeDescriptor, nameof(nodeDescriptor));
            ContractUtils.EnsuresNotNullResult<bool[]>();

            return default(bool[]);
        }

        /// <summary>
        /// Reads an item&#8217;s value (an array of Boolean values), in a simple fashion, explicitly specifying read parameters.
        /// </summary>
        /// <param name="client">The <see cref="IEasyDAClient"/> instance to use.</param>
        /// <param name="serverDescriptor">A <see cref="ServerDescriptor"/>, specifying the remote OPC server.</param>
        /// <param name="nodeDescriptor">A <see cref="DANodeDescriptor"/>, identifying the item in the server&#8217;s namespace.</param>
        /// <param name="readParameters">The read parameters to use.</param>
        /// <returns>
        /// A Boolean array.
        /// </returns>
        /// <remarks>
        /// <para>
        /// This method is a handy replacement for the
        /// <see cref="IEasyDAClient.ReadItemValue(ServerDescriptor,DANodeDescriptor,DAReadParameters,Type)">ReadItemValue</see>
        /// method, which additionaly guarantees that the return value is not <c>null</c>.
        /// </para>
        /// </remarks>
        [NotNull]
        public static bool[] ReadItemValueArrayOfBoolean([NotNull] this IEasyDAClient client,
            [NotNull] ServerDescriptor serverDescriptor, [NotNull] DANodeDescriptor nodeDescriptor,
            [NotNull] DAReadParameters readParameters)
        {
            ContractUtils.RequiresNotNull(client, nameof(client));
            ContractUtils.RequiresNotNull(serverDescriptor, nameof(serverDescriptor));
            ContractUtils.RequiresNotNull(nodeDescriptor, nameof(nodeDescriptor));
            ContractUtils.RequiresNotNull(readParameters, nameof(readParameters));
            ContractUtils.EnsuresNotNullResult<bool[]>();

            return default(bool[]);
        }

        /// <summary>
        /// Reads an item&#8217;s value (an array of Boolean values), in a simple fashion.
        /// </summary>
        /// <param name="client">The <see cref="IEasyDAClient"/> instance to use.</param>
        /// <param name="machineName">Name (either NetBIOS or DNS, or an empty string for local machine) of the remote OPC server.</param>
        /// <param name="serverClass">ProgID (for OPC Classic DA) of the remote OPC server.</param>
        /// <param name="itemId">The fully qualified name of the item.</param>
        /// <returns>
        /// A Boolean array.
        /// </returns>
        /// <remarks>
        /// <para>
        /// This method is a handy replacement for the
        /// <see cref="IEasyDAClient.ReadItemValue(string,string,string,Type)">ReadItemValue</see> method,
        /// which additionally guarantees that the return value is not <c>null</c>.
        /// </para>
        /// </remarks>
        [NotNull]
        public static bool[] ReadItemValueArrayOfBoolean([NotNull] this IEasyDAClient client,
            [NotNull] string machineName, [NotNull] string serverClass, [NotNull] string itemId)
        {
            ContractUtils.RequiresNotNull(client, nameof(client));
            ContractUtils.RequiresNotNull(machineName, nameof(machineName));
            ContractUtils.RequiresNotNull(serverClass, nameof(serverClass));
            ContractUtils.RequiresNotNull(itemId, nameof(itemId));
            ContractUtils.EnsuresNotNullResult<bool[]>();

            return default(bool[]);
        }

        /// <summary>
        /// Reads an item&#8217;s value (an array of Boolean values), in a simple fashion.
        /// </summary>
        /// <param name="client">The <see cref="IEasyDAClient"/> instance to use.</param>
        /// <param name="machineName">Name (either NetBIOS or DNS, or an empty string for local machine) of the remote OPC server.</param>
        /// <param name="serverClass">ProgID (for OPC Classic DA) of the remote OPC server.</param>
        /// <param name="itemId">The fully qualified name of the item.</param>
        /// <param name="valueAge">Maximum age (milliseconds, or zero: force device, or -1: force cache) of the value to be acceptable.</param>
        /// <returns>
        /// A Boolean array.
        /// </returns>
        /// <remarks>
        /// <para>
        /// This method is a handy replacement for the
        /// <see cref="IEasyDAClient.ReadItemValue(string,string,string,int,Type)">ReadItemValue</see> method,
        /// which additionally guarantees that the return value is not <c>null</c>.
        /// </para>
        /// </remarks>
        [NotNull]
        public static bool[] ReadItemValueArrayOfBoolean([NotNull] this IEasyDAClient client,
            [NotNull] string machineName, [NotNull] string serverClass, [NotNull] string itemId, int valueAge)
        {
            ContractUtils.RequiresNotNull(client, nameof(client));
            ContractUtils.RequiresNotNull(machineName, nameof(machineName));
            ContractUtils.RequiresNotNull(serverClass, nameof(serverClass));
            ContractUtils.RequiresNotNull(itemId, nameof(itemId));
            Contract.Requires<ArgumentOutOfRangeException>(DAUtilities.IsValidValueAge(valueAge), nameof(valueAge));
            ContractUtils.EnsuresNotNullResult<bool[]>();

            return default(bool[]);
        }

        // === ReadItemValueArrayOfByte ===

        /// <summary>
        /// Reads an item&#8217;s value (an array of System.Byte values), in a simple fashion.
        /// </summary>
        /// <param name="client">The <see cref="IEasyDAClient"/> instance to use.</param>
        /// <param name="serverDescriptor">A <see cref="ServerDescriptor"/>, specifying the remote OPC server.</param>
        /// <param name="nodeDescriptor">A <see cref="DANodeDescriptor"/>, identifying the item in the server&#8217;s namespace.</param>
        /// <returns>
        /// A Byte array.
        /// </returns>
        /// <remarks>
        /// <para>
        /// This method is a handy replacement for the
        /// <see cref="IEasyDAClient.ReadItemValue(ServerDescriptor,DANodeDescriptor,Type)">ReadItemValue</see>
        /// method, which additionaly guarantees that the return value is not <c>null</c>.
        /// </para>
        /// </remarks>
        [NotNull]
        public static byte[] ReadItemValueArrayOfByte([NotNull] this IEasyDAClient client,
            [NotNull] ServerDescriptor serverDescriptor, [NotNull] DANodeDescriptor nodeDescriptor)
        {
            ContractUtils.RequiresNotNull(client, nameof(client));
            ContractUtils.RequiresNotNull(serverDescriptor, nameof(serverDescriptor));
            ContractUtils.RequiresNotNull(nodeDescriptor, nameof(nodeDescriptor));
            ContractUtils.EnsuresNotNullResult<byte[]>();

            return default(byte[]);
        }

        /// <summary>
        /// Reads an item&#8217;s value (an array of System.Byte values), in a simple fashion, explicitly specifying read parameters.
        /// </summary>
        /// <param name="client">The <see cref="IEasyDAClient"/> instance to use.</param>
        /// <param name="serverDescriptor">A <see cref="ServerDescriptor"/>, specifying the remote OPC server.</param>
        /// <param name="nodeDescriptor">A <see cref="DANodeDescriptor"/>, identifying the item in the server&#8217;s namespace.</param>
        /// <param name="readParameters">The read parameters to use.</param>
        /// <returns>
        /// A Byte array.
        /// </returns>
        /// <remarks>
        /// <para>
        /// This method is a handy replacement for the
        /// <see cref="IEasyDAClient.ReadItemValue(ServerDescriptor,DANodeDescriptor,DAReadParameters,Type)">ReadItemValue</see> method,
        /// which additionaly guarantees that the return value is not <c>null</c>.
        /// </para>
        /// </remarks>
        [NotNull]
        public static byte[] ReadItemValueArrayOfByte([NotNull] this IEasyDAClient client,
            [NotNull] ServerDescriptor serverDescriptor, [NotNull] DANodeDescriptor nodeDescriptor,
            [NotNull] DAReadParameters readParameters)
        {
            ContractUtils.RequiresNotNull(client, nameof(client));
            ContractUtils.RequiresNotNull(serverDescriptor, nameof(serverDescriptor));
            ContractUtils.RequiresNotNull(nodeDescriptor, nameof(nodeDescriptor));
            ContractUtils.RequiresNotNull(readParameters, nameof(readParameters));
            ContractUtils.EnsuresNotNullResult<byte[]>();

            return default(byte[]);
        }

        /// <summary>
        /// Reads an item&#8217;s value (an array of System.Byte values), in a simple fashion.
        /// </summary>
        /// <param name="client">The <see cref="IEasyDAClient"/> instance to use.</param>
        /// <param name="machineName">Name (either NetBIOS or DNS, or an empty string for local machine) of the remote OPC server.</param>
        /// <param name="serverClass">ProgID (for OPC Classic DA) of the remote OPC server.</param>
        /// <param name="itemId">The fully qualified name of the item.</param>
        /// <returns>
        /// A Byte array.
        /// </returns>
        /// <remarks>
        /// <para>
        /// This method is a handy replacement for the
        /// <see cref="IEasyDAClient.ReadItemValue(string,string,string,Type)">ReadItemValue</see> method,
        /// which additionally guarantees that the return value is not <c>null</c>.
        /// </para>
        /// </remarks>
        [NotNull]
        public static byte[] ReadItemValueArrayOfByte([NotNull] this IEasyDAClient client,
            [NotNull] string machineName, [NotNull] string serverClass, [NotNull] string itemId)
        {
            ContractUtils.RequiresNotNull(client, nameof(client));
            ContractUtils.RequiresNotNull(machineName, nameof(machineName));
            ContractUtils.RequiresNotNull(serverClass, nameof(serverClass));
            ContractUtils.RequiresNotNull(itemId, nameof(itemId));
            ContractUtils.EnsuresNotNullResult<byte[]>();

            return default(byte[]);
        }

        /// <summary>
        /// Reads an item&#8217;s value (an array of System.Byte values), in a simple fashion.
        /// </summary>
        /// <param name="client">The <see cref="IEasyDAClient"/> instance to use.</param>
        /// <param name="machineName">Name (either NetBIOS or DNS, or an empty string for local machine) of the remote OPC server.</param>
        /// <param name="serverClass">ProgID (for OPC Classic DA) of the remote OPC server.</param>
        /// <param name="itemId">The fully qualified name of the item.</param>
        /// <param name="valueAge">Maximum age (milliseconds, or zero: force device, or -1: force cache) of the value to be acceptable.</param>
        /// <returns>
        /// A Byte array.
        /// </returns>
        /// <remarks>
        /// <para>
        /// This method is a handy replacement for the
        /// <see cref="IEasyDAClient.ReadItemValue(string,string,string,int,Type)">ReadItemValue</see>
        /// method, which additionally guarantees that the return value is not <c>null</c>.
        /// </para>
        /// </remarks>
        [NotNull]
        public static byte[] ReadItemValueArrayOfByte([NotNull] this IEasyDAClient client,
            [NotNull] string machineName, [NotNull] string serverClass, [NotNull] string itemId, int valueAge)
        {
            ContractUtils.RequiresNotNull(client, nameof(client));
            ContractUtils.RequiresNotNull(machineName, nameof(machineName));
            ContractUtils.RequiresNotNull(serverClass, nameof(serverClass));
            ContractUtils.RequiresNotNull(itemId, nameof(itemId));
            Contract.Requires<ArgumentOutOfRangeException>(DAUtilities.IsValidValueAge(valueAge), nameof(valueAge));
            ContractUtils.EnsuresNotNullResult<byte[]>();

            return default(byte[]);
        }

        // === ReadItemValueArrayOfChar ===

        /// <summary>
        /// Reads an item&#8217;s value (an array of Char values), in a simple fashion.
        /// </summary>
        /// <param name="client">The <see cref="IEasyDAClient"/> instance to use.</param>
        /// <param name="serverDescriptor">A <see cref="ServerDescriptor"/>, specifying the remote OPC server.</param>
        /// <param name="nodeDescriptor">A <see cref="DANodeDescriptor"/>, identifying the item in the server&#8217;s namespace.</param>
        /// <returns>
        /// A Char array.
        /// </returns>
        /// <remarks>
        /// <para>
        /// This method is a handy replacement for the
        /// <see cref="IEasyDAClient.ReadItemValue(ServerDescriptor,DANodeDescriptor,Type)">ReadItemValue</see> method,
        /// which additionaly guarantees that the return value is not <c>null</c>.
        /// </para>
        /// </remarks>
        [NotNull]
        public static char[] ReadItemValueArrayOfChar([NotNull] this IEasyDAClient client,
            [NotNull] ServerDescriptor serverDescriptor, [NotNull] DANodeDescriptor nodeDescriptor)
        {
            ContractUtils.RequiresNotNull(client, nameof(client));
            ContractUtils.RequiresNotNull(serverDescriptor, nameof(serverDescriptor));
            ContractUtils.RequiresNotNull(nodeDescriptor, nameof(nodeDescriptor));
            ContractUtils.EnsuresNotNullResult<char[]>();

            return default(char[]);
        }

        /// <summary>
        /// Reads an item&#8217;s value (an array of Char values), in a simple fashion.
        /// </summary>
        /// <param name="client">The <see cref="IEasyDAClient"/> instance to use.</param>
        /// <param name="serverDescriptor">A <see cref="ServerDescriptor"/>, specifying the remote OPC server.</param>
        /// <param name="nodeDescriptor">A <see cref="DANodeDescriptor"/>, identifying the item in the server&#8217;s namespace.</param>
        /// <param name="readParameters">The read parameters to use.</param>
        /// <returns>
        /// A Char array.
        /// </returns>
        /// <remarks>
        /// <para>
        /// This method is a handy replacement for the
        /// <see cref="IEasyDAClient.ReadItemValue(ServerDescriptor,DANodeDescriptor,DAReadParameters,Type)">ReadItemValue</see> method,
        /// which additionaly guarantees that the return value is not <c>null</c>.
        /// </para>
        /// </remarks>
        [NotNull]
        public static char[] ReadItemValueArrayOfChar([NotNull] this IEasyDAClient client,
            [NotNull] ServerDescriptor serverDescriptor, [NotNull] DANodeDescriptor nodeDescriptor,
            [NotNull] DAReadParameters readParameters)
        {
            ContractUtils.RequiresNotNull(client, nameof(client));
            ContractUtils.RequiresNotNull(serverDescriptor, nameof(serverDescriptor));
            ContractUtils.RequiresNotNull(nodeDescriptor, nameof(nodeDescriptor));
            ContractUtils.RequiresNotNull(readParameters, nameof(readParameters));
            ContractUtils.EnsuresNotNullResult<char[]>();

            return default(char[]);
        }

        /// <summary>
        /// Reads an item&#8217;s value (an array of Char values), in a simple fashion.
        /// </summary>
        /// <param name="client">The <see cref="IEasyDAClient"/> instance to use.</param>
        /// <param name="machineName">Name (either NetBIOS or DNS, or an empty string for local machine) of the remote OPC server.</param>
        /// <param name="serverClass">ProgID (for OPC Classic DA) of the remote OPC server.</param>
        /// <param name="itemId">The fully qualified name of the item.</param>
        /// <returns>
        /// A Char array.
        /// </returns>
        /// <remarks>
        /// <para>
        /// This method is a handy replacement for the
        /// <see cref="IEasyDAClient.ReadItemValue(string,string,string,Type)">ReadItemValue</see> method,
        /// which additionally guarantees that the return value is not <c>null</c>.
        /// </para>
        /// </remarks>
        [NotNull]
        public static char[] ReadItemValueArrayOfChar([NotNull] this IEasyDAClient client,
            [NotNull] string machineName, [NotNull] string serverClass, [NotNull] string itemId)
        {
            ContractUtils.RequiresNotNull(client, nameof(client));
            ContractUtils.RequiresNotNull(machineName, nameof(machineName));
            ContractUtils.RequiresNotNull(serverClass, nameof(serverClass));
            ContractUtils.RequiresNotNull(itemId, nameof(itemId));
            ContractUtils.EnsuresNotNullResult<char[]>();

            return default(char[]);
        }

        /// <summary>
        /// Reads an item&#8217;s value (an array of Char values), in a simple fashion.
        /// </summary>
        /// <param name="client">The <see cref="IEasyDAClient"/> instance to use.</param>
        /// <param name="machineName">Name (either NetBIOS or DNS, or an empty string for local machine) of the remote OPC server.</param>
        /// <param name="serverClass">ProgID (for OPC Classic DA) of the remote OPC server.</param>
        /// <param name="itemId">The fully qualified name of the item.</param>
        /// <param name="valueAge">Maximum age (milliseconds, or zero: force device, or -1: force cache) of the value to be acceptable.</param>
        /// <returns>
        /// A Char array.
        /// </returns>
        /// <remarks>
        /// <para>
        /// This method is a handy replacement for the
        /// <see cref="IEasyDAClient.ReadItemValue(string,string,string,int,Type)">ReadItemValue</see> method,
        /// which additionally guarantees that the return value is not <c>null</c>.
        /// </para>
        /// </remarks>
        [NotNull]
        public static char[] ReadItemValueArrayOfChar([NotNull] this IEasyDAClient client,
            [NotNull] string machineName, [NotNull] string serverClass, [NotNull] string itemId, int valueAge)
        {
            ContractUtils.RequiresNotNull(client, nameof(client));
            ContractUtils.RequiresNotNull(machineName, nameof(machineName));
            ContractUtils.RequiresNotNull(serverClass, nameof(serverClass));
            ContractUtils.RequiresNotNull(itemId, nameof(itemId));
            Contract.Requires<ArgumentOutOfRangeException>(DAUtilities.IsValidValueAge(valueAge), nameof(valueAge));
            ContractUtils.EnsuresNotNullResult<char[]>();

            return default(char[]);
        }

        // === ReadItemValueArrayOfDateTime ===

        /// <summary>
        /// Reads an item&#8217;s value (an array of DateTime values), in a simple fashion.
        /// </summary>
        /// <param name="client">The <see cref="IEasyDAClient"/> instance to use.</param>
        /// <param name="serverDescriptor">A <see cref="ServerDescriptor"/>, specifying the remote OPC server.</param>
        /// <param name="nodeDescriptor">A <see cref="DANodeDescriptor"/>, identifying the item in the server&#8217;s namespace.</param>
        /// <returns>
        /// A DateTime array.
        /// </returns>
        /// <remarks>
        /// <para>
        /// This method is a handy replacement for the
        /// <see cref="IEasyDAClient.ReadItemValue(ServerDescriptor,DANodeDescriptor,Type)">ReadItemValue</see> method,
        /// which additionaly guarantees that the return value is not <c>null</c>.
        /// </para>
        /// </remarks>
        [NotNull]
        public static DateTime[] ReadItemValueArrayOfDateTime([NotNull] this IEasyDAClient client,
            [NotNull] ServerDescriptor serverDescriptor, [NotNull] DANodeDescriptor nodeDescriptor)
        {
            ContractUtils.RequiresNotNull(client, nameof(client));
            ContractUtils.RequiresNotNull(serverDescriptor, nameof(serverDescriptor));
            ContractUtils.RequiresNotNull(nodeDescriptor, nameof(nodeDescriptor));
            ContractUtils.EnsuresNotNullResult<DateTime[]>();

            return default(DateTime[]);
        }

        /// <summary>
        /// Reads an item&#8217;s value (an array of DateTime values), in a simple fashion.
        /// </summary>
        /// <param name="client">The <see cref="IEasyDAClient"/> instance to use.</param>
        /// <param name="serverDescriptor">A <see cref="ServerDescriptor"/>, specifying the remote OPC server.</param>
        /// <param name="nodeDescriptor">A <see cref="DANodeDescriptor"/>, identifying the item in the server&#8217;s namespace.</param>
        /// <param name="readParameters">The read parameters to use.</param>
        /// <returns>
        /// A DateTime array.
        /// </returns>
        /// <remarks>
        /// <para>
        /// This method is a handy replacement for the
        /// <see cref="IEasyDAClient.ReadItemValue(ServerDescriptor,DANodeDescriptor,DAReadParameters,Type)">ReadItemValue</see> method,
        /// which additionaly guarantees that the return value is not <c>null</c>.
        /// </para>
        /// </remarks>
        [NotNull]
        public static DateTime[] ReadItemValueArrayOfDateTime([NotNull] this IEasyDAClient client,
            [NotNull] ServerDescriptor serverDescriptor, [NotNull] DANodeDescriptor nodeDescriptor,
            [NotNull] DAReadParameters readParameters)
        {
            ContractUtils.RequiresNotNull(client, nameof(client));
            ContractUtils.RequiresNotNull(serverDescriptor, nameof(serverDescriptor));
            ContractUtils.RequiresNotNull(nodeDescriptor, nameof(nodeDescriptor));
            ContractUtils.RequiresNotNull(readParameters, nameof(readParameters));
            ContractUtils.EnsuresNotNullResult<DateTime[]>();

            return default(DateTime[]);
        }
    }
}
