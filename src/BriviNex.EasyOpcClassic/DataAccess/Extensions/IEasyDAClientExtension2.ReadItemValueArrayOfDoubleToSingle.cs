using System;
using JetBrains.Annotations;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.ValueDomains;
using BriviNex.EasyOpc.OperationModel;

namespace BriviNex.EasyOpc.DataAccess.Extensions;

#region IEasyDAClientExtension2 class

public static partial class IEasyDAClientExtension2
{
    #region Extension methods

    /// <summary>
    /// Reads a value from the item, with array of <see cref="System.Double" /> result.
    /// </summary>
    /// <param name="client">The client.</param>
    /// <param name="serverDescriptor">
    /// The server descriptor, describing the machine name and the server.
    /// Specifying <see langword="null" /> is valid, meaning the local machine and the default server.
    /// </param>
    /// <param name="nodeDescriptor">The node descriptor, describing the ProgID or CLSID as well as the item ID.</param>
    /// <param name="readParameters">The read parameters.</param>
    /// <returns>
    /// The value of the item.
    /// </returns>
    [NotNull]
    [Throws(typeof(ArgumentNullException))]
    [Throws(typeof(OpcException))]
    public static double[] ReadItemValueArrayOfDouble([NotNull] this IEasyDAClient client,
        [NotNull] ServerDescriptor serverDescriptor, [NotNull] DANodeDescriptor nodeDescriptor,
        [NotNull] DAReadParameters readParameters)
    {
        // The client is checked first, so a null receiver of this extension method throws
        // ArgumentNullException instead of a NullReferenceException further down.
        Always.RequiresNotNull(client, nameof(client));
        Always.RequiresNotNull(serverDescriptor, nameof(serverDescriptor));
        Always.RequiresNotNull(nodeDescriptor, nameof(nodeDescriptor));
        Always.RequiresNotNull(readParameters, nameof(readParameters));
        // Every argument is checked before the generic read, so a null fails with
        // ArgumentNullException, named after the parameter, before any server work starts. The
        // type argument fixes the result as an array of double, and the read parameters are passed
        // through as given.
        return client.ReadItemValue<double[]>(serverDescriptor, nodeDescriptor, readParameters);
    }

    #region Machine name and server class + item ID

    /// <summary>
    /// Reads a value from the item, with array of <see cref="System.Double" /> result
    /// and default read parameters where.
    /// </summary>
    /// <param name="client">The client.</param>
    /// <param name="machineName">
    /// The name of the computer to connect to. Specifying <see langword="null" /> is valid,
    /// meaning the local machine.
    /// </param>
    /// <param name="serverClass">The ProgID or CLSID of the requested OPC server.</param>
    /// <param name="itemId">The item ID.</param>
    /// <returns>
    /// The value of the item.
    /// </returns>
    [NotNull]
    [Throws(typeof(ArgumentNullException))]
    [Throws(typeof(OpcException))]
    public static double[] ReadItemValueArrayOfDouble([NotNull] this IEasyDAClient client,
        [NotNull, ValueDomain(typeof(UncOrDnsComputerNameValueDomain))] string machineName,
        [NotNull] string serverClass,
        [NotNull] string itemId)
    {
        // The client is checked first, so a null receiver throws ArgumentNullException with its
        // parameter name instead of failing later.
        Always.RequiresNotNull(client, nameof(client));
        Always.RequiresNotNull(machineName, nameof(machineName));
        Always.RequiresNotNull(serverClass, nameof(serverClass));
        Always.RequiresNotNull(itemId, nameof(itemId));

        // Arguments are checked first, so a null string fails here and is never used to build the
        // ServerDescriptor. The descriptor built from the two strings then goes to the
        // descriptor-and-item-ID overload, with no age given.
        return client.ReadItemValueArrayOfDouble(new ServerDescriptor(machineName, serverClass), itemId);
    }

    /// <summary>
    /// Reads a value from the item, with array of <see cref="System.Double" /> result.
    /// </summary>
    /// <param name="client">The client.</param>
    /// <param name="machineName">
    /// The name of the computer to connect to. Specifying <see langword="null" /> is valid,
    /// meaning the local machine.
    /// </param>
    /// <param name="serverClass">The ProgID or CLSID of the requested OPC server.</param>
    /// <param name="itemId">The item ID.</param>
    /// <param name="valueAge">The maximum age of the value that is considered acceptable, in milliseconds.</param>
    /// <returns>
    /// The value of the item.
    /// </returns>
    [NotNull]
    [Throws(typeof(ArgumentNullException))]
    [Throws(typeof(ArgumentOutOfRangeException))]
    [Throws(typeof(OpcException))]
    public static double[] ReadItemValueArrayOfDouble([NotNull] this IEasyDAClient client,
        [NotNull, ValueDomain(typeof(UncOrDnsComputerNameValueDomain))] string machineName,
        [NotNull] string serverClass,
        [NotNull] string itemId,
        [ValueLimits(-1, int.MaxValue)] int valueAge)
    {
        Always.RequiresNotNull(client, nameof(client));
        Always.RequiresNotNull(machineName, nameof(machineName));
        Always.RequiresNotNull(serverClass, nameof(serverClass));
        Always.RequiresNotNull(itemId, nameof(itemId));
        // The age is checked here, before any descriptor is built or any server is contacted, so a
        // value outside -1 to int.MaxValue fails with ArgumentOutOfRangeException and never
        // reaches the read.
        DAUtilities.ValidateValueAge(valueAge, nameof(valueAge));

        // The machine name and server class are joined into one ServerDescriptor, and the read
        // goes through the descriptor-and-item-ID overload of the same result type. The
        // already-checked age is passed on unchanged, so this method and that overload return the
        // same array type.
        return client.ReadItemValueArrayOfDouble(new ServerDescriptor(machineName, serverClass), itemId, valueAge);
    }

    #endregion

    /// <summary>
    /// Reads a value from the item, with array of <see cref="System.Int16" /> result
    /// and default read parameters.
    /// </summary>
    /// <param name="client">The client.</param>
    /// <param name="serverDescriptor">
    /// The server descriptor, describing the machine name and the server.
    /// Specifying <see langword="null" /> is valid, meaning the local machine and the default server.
    /// </param>
    /// <param name="nodeDescriptor">The node descriptor, describing the ProgID or CLSID as well as the item ID.</param>
    /// <returns>
    /// The value of the item.
    /// </returns>
    [NotNull]
    [Throws(typeof(ArgumentNullException))]
    [Throws(typeof(OpcException))]
    public static short[] ReadItemValueArrayOfInt16([NotNull] this IEasyDAClient client,
        [NotNull] ServerDescriptor serverDescriptor, [NotNull] DANodeDescriptor nodeDescriptor)
    {
        Always.RequiresNotNull(client, nameof(client));
        Always.RequiresNotNull(serverDescriptor, nameof(serverDescriptor));
        Always.RequiresNotNull(nodeDescriptor, nameof(nodeDescriptor));
        // No read parameters are passed here, so the generic read uses its own defaults. The
        // short[] type argument decides the element type of the returned array.
        return client.ReadItemValue<short[]>(serverDescriptor, nodeDescriptor);
    }

    /// <summary>
    /// Reads a value from the item, with array of <see cref="System.Int16" /> result.
    /// </summary>
    /// <param name="client">The client.</param>
    /// <param name="serverDescriptor">
    /// The server descriptor, describing the machine name and the server.
    /// Specifying <see langword="null" /> is valid, meaning the local machine and the default server.
    /// </param>
    /// <param name="nodeDescriptor">The node descriptor, describing the ProgID or CLSID as well as the item ID.</param>
    /// <param name="readParameters">The read parameters.</param>
    /// <returns>
    /// The value of the item.
    /// </returns>
    [NotNull]
    [Throws(typeof(ArgumentNullException))]
    [Throws(typeof(OpcException))]
    public static short[] ReadItemValueArrayOfInt16([NotNull] this IEasyDAClient client,
        [NotNull] ServerDescriptor serverDescriptor, [NotNull] DANodeDescriptor nodeDescriptor,
        [NotNull] DAReadParameters readParameters)
    {
        Always.RequiresNotNull(client, nameof(client));
        Always.RequiresNotNull(serverDescriptor, nameof(serverDescriptor));
        Always.RequiresNotNull(nodeDescriptor, nameof(nodeDescriptor));
        Always.RequiresNotNull(readParameters, nameof(readParameters));
        // The caller's read parameters go to the generic read unchanged, and it is asked for a
        // short[] result.
        return client.ReadItemValue<short[]>(serverDescriptor, nodeDescriptor, readParameters);
    }

    #region Machine name and server class + item ID

    /// <summary>
    /// Reads a value from the item, with array of <see cref="System.Int16" /> result
    /// and default read parameters where.
    /// </summary>
    /// <param name="client">The client.</param>
    /// <param name="machineName">
    /// The name of the computer to connect to. Specifying <see langword="null" /> is valid,
    /// meaning the local machine.
    /// </param>
    /// <param name="serverClass">The ProgID or CLSID of the requested OPC server.</param>
    /// <param name="itemId">The item ID.</param>
    /// <returns>
    /// The value of the item.
    /// </returns>
    [NotNull]
    [Throws(typeof(ArgumentNullException))]
    [Throws(typeof(OpcException))]
    public static short[] ReadItemValueArrayOfInt16([NotNull] this IEasyDAClient client,
        [NotNull, ValueDomain(typeof(UncOrDnsComputerNameValueDomain))] string machineName,
        [NotNull] string serverClass,
        [NotNull] string itemId)
    {
        Always.RequiresNotNull(client, nameof(client));
        Always.RequiresNotNull(machineName, nameof(machineName));
        Always.RequiresNotNull(serverClass, nameof(serverClass));
        Always.RequiresNotNull(itemId, nameof(itemId));

        // The strings are checked above, so the ServerDescriptor is built only from non-null
        // values. It is then forwarded to the overload that takes a descriptor and an item ID.
        return client.ReadItemValueArrayOfInt16(new ServerDescriptor(machineName, serverClass), itemId);
    }

    /// <summary>
    /// Reads a value from the item, with array of <see cref="System.Int16" /> result.
    /// </summary>
    /// <param name="client">The client.</param>
    /// <param name="machineName">
    /// The name of the computer to connect to. Specifying <see langword="null" /> is valid,
    /// meaning the local machine.
    /// </param>
    /// <param name="serverClass">The ProgID or CLSID of the requested OPC server.</param>
    /// <param name="itemId">The item ID.</param>
    /// <param name="valueAge">The maximum age of the value that is considered acceptable, in milliseconds.</param>
    /// <returns>
    /// The value of the item.
    /// </returns>
    [NotNull]
    [Throws(typeof(ArgumentNullException))]
    [Throws(typeof(ArgumentOutOfRangeException))]
    [Throws(typeof(OpcException))]
    public static short[] ReadItemValueArrayOfInt16([NotNull] this IEasyDAClient client,
        [NotNull, ValueDomain(typeof(UncOrDnsComputerNameValueDomain))] string machineName,
        [NotNull] string serverClass,
        [NotNull] string itemId,
        [ValueLimits(-1, int.MaxValue)] int valueAge)
    {
        Always.RequiresNotNull(client, nameof(client));
        Always.RequiresNotNull(machineName, nameof(machineName));
        Always.RequiresNotNull(serverClass, nameof(serverClass));
        Always.RequiresNotNull(itemId, nameof(itemId));
        // The age is checked before the descriptor is built, so an age outside -1 to int.MaxValue
        // stops the call with ArgumentOutOfRangeException before any server work starts.
        DAUtilities.ValidateValueAge(valueAge, nameof(valueAge));

        // This passes the checked age on to the descriptor-and-item-ID overload, so both ways of
        // naming the server end in the same read path.
        return client.ReadItemValueArrayOfInt16(new ServerDescriptor(machineName, serverClass), itemId, valueAge);
    }

    #endregion

    /// <summary>
    /// Reads a value from the item, with array of <see cref="System.Int32" /> result
    /// and default read parameters.
    /// </summary>
    /// <param name="client">The client.</param>
    /// <param name="serverDescriptor">
    /// The server descriptor, describing the machine name and the server.
    /// Specifying <see langword="null" /> is valid, meaning the local machine and the default server.
    /// </param>
    /// <param name="nodeDescriptor">The node descriptor, describing the ProgID or CLSID as well as the item ID.</param>
    /// <returns>
    /// The value of the item.
    /// </returns>
    [NotNull]
    [Throws(typeof(ArgumentNullException))]
    [Throws(typeof(OpcException))]
    public static int[] ReadItemValueArrayOfInt32([NotNull] this IEasyDAClient client,
        [NotNull] ServerDescriptor serverDescriptor, [NotNull] DANodeDescriptor nodeDescriptor)
    {
        Always.RequiresNotNull(client, nameof(client));
        Always.RequiresNotNull(serverDescriptor, nameof(serverDescriptor));
        Always.RequiresNotNull(nodeDescriptor, nameof(nodeDescriptor));
        // This overload takes no read parameters, so the generic read's defaults apply. The int[]
        // type argument fixes the result type.
        return client.ReadItemValue<int[]>(serverDescriptor, nodeDescriptor);
    }

    /// <summary>
    /// Reads a value from the item, with array of <see cref="System.Int32" /> result.
    /// </summary>
    /// <param name="client">The client.</param>
    /// <param name="serverDescriptor">
    /// The server descriptor, describing the machine name and the server.
    /// Specifying <see langword="null" /> is valid, meaning the local machine and the default server.
    /// </param>
    /// <param name="nodeDescriptor">The node descriptor, describing the ProgID or CLSID as well as the item ID.</param>
    /// <param name="readParameters">The read parameters.</param>
    /// <returns>
    /// The value of the item.
    /// </returns>
    [NotNull]
    [Throws(typeof(ArgumentNullException))]
    [Throws(typeof(OpcException))]
    public static int[] ReadItemValueArrayOfInt32([NotNull] this IEasyDAClient client,
        [NotNull] ServerDescriptor serverDescriptor, [NotNull] DANodeDescriptor nodeDescriptor,
        [NotNull] DAReadParameters readParameters)
    {
        Always.RequiresNotNull(client, nameof(client));
        Always.RequiresNotNull(serverDescriptor, nameof(serverDescriptor));
        Always.RequiresNotNull(nodeDescriptor, nameof(nodeDescriptor));
        Always.RequiresNotNull(readParameters, nameof(readParameters));
        // The read parameters are checked for null above and then passed on as given, with int[]
        // as the requested result.
        return client.ReadItemValue<int[]>(serverDescriptor, nodeDescriptor, readParameters);
    }

    #region Machine name and server class + item ID

    /// <summary>
    /// Reads a value from the item, with array of <see cref="System.Int32" /> result
    /// and default read parameters where.
    /// </summary>
    /// <param name="client">The client.</param>
    /// <param name="machineName">
    /// The name of the computer to connect to. Specifying <see langword="null" /> is valid,
    /// meaning the local machine.
    /// </param>
    /// <param name="serverClass">The ProgID or CLSID of the requested OPC server.</param>
    /// <param name="itemId">The item ID.</param>
    /// <returns>
    /// The value of the item.
    /// </returns>
    [NotNull]
    [Throws(typeof(ArgumentNullException))]
    [Throws(typeof(OpcException))]
    public static int[] ReadItemValueArrayOfInt32([NotNull] this IEasyDAClient client,
        [NotNull, ValueDomain(typeof(UncOrDnsComputerNameValueDomain))] string machineName,
        [NotNull] string serverClass,
        [NotNull] string itemId)
    {
        Always.RequiresNotNull(client, nameof(client));
        Always.RequiresNotNull(machineName, nameof(machineName));
        Always.RequiresNotNull(serverClass, nameof(serverClass));
        Always.RequiresNotNull(itemId, nameof(itemId));

        // The ServerDescriptor is built only after the null checks pass, and the read goes to the
        // descriptor-and-item-ID overload.
        return client.ReadItemValueArrayOfInt32(new ServerDescriptor(machineName, serverClass), itemId);
    }

    /// <summary>
    /// Reads a value from the item, with array of <see cref="System.Int32" /> result.
    /// </summary>
    /// <param name="client">The client.</param>
    /// <param name="machineName">
    /// The name of the computer to connect to. Specifying <see langword="null" /> is valid,
    /// meaning the local machine.
    /// </param>
    /// <param name="serverClass">The ProgID or CLSID of the requested OPC server.</param>
    /// <param name="itemId">The item ID.</param>
    /// <param name="valueAge">The maximum age of the value that is considered acceptable, in milliseconds.</param>
    /// <returns>
    /// The value of the item.
    /// </returns>
    [NotNull]
    [Throws(typeof(ArgumentNullException))]
    [Throws(typeof(ArgumentOutOfRangeException))]
    [Throws(typeof(OpcException))]
    public static int[] ReadItemValueArrayOfInt32([NotNull] this IEasyDAClient client,
        [NotNull, ValueDomain(typeof(UncOrDnsComputerNameValueDomain))] string machineName,
        [NotNull] string serverClass,
        [NotNull] string itemId,
        [ValueLimits(-1, int.MaxValue)] int valueAge)
    {
        Always.RequiresNotNull(client, nameof(client));
        Always.RequiresNotNull(machineName, nameof(machineName));
        Always.RequiresNotNull(serverClass, nameof(serverClass));
        Always.RequiresNotNull(itemId, nameof(itemId));
        // The age must lie between -1 and int.MaxValue, as the ValueLimits attribute states. It is
        // checked before the descriptor is built, so a bad age never starts a read.
        DAUtilities.ValidateValueAge(valueAge, nameof(valueAge));

        // This builds the descriptor from the two strings and hands the age on, so both ways of
        // naming the server share one read path.
        return client.ReadItemValueArrayOfInt32(new ServerDescriptor(machineName, serverClass), itemId, valueAge);
    }

    #endregion

    /// <summary>
    /// Reads a value from the item, with array of <see cref="System.Int64" /> result
    /// and default read parameters.
    /// </summary>
    /// <param name="client">The client.</param>
    /// <param name="serverDescriptor">
    /// The server descriptor, describing the machine name and the server.
    /// Specifying <see langword="null" /> is valid, meaning the local machine and the default server.
    /// </param>
    /// <param name="nodeDescriptor">The node descriptor, describing the ProgID or CLSID as well as the item ID.</param>
    /// <returns>
    /// The value of the item.
    /// </returns>
    [NotNull]
    [Throws(typeof(ArgumentNullException))]
    [Throws(typeof(OpcException))]
    public static long[] ReadItemValueArrayOfInt64([NotNull] this IEasyDAClient client,
        [NotNull] ServerDescriptor serverDescriptor, [NotNull] DANodeDescriptor nodeDescriptor)
    {
        Always.RequiresNotNull(client, nameof(client));
        Always.RequiresNotNull(serverDescriptor, nameof(serverDescriptor));
        Always.RequiresNotNull(nodeDescriptor, nameof(nodeDescriptor));
        // Default read parameters apply because none are passed. The long[] type argument fixes
        // the result type.
        return client.ReadItemValue<long[]>(serverDescriptor, nodeDescriptor);
    }

    /// <summary>
    /// Reads a value from the item, with array of <see cref="System.Int64" /> result.
    /// </summary>
    /// <param name="client">The client.</param>
    /// <param name="serverDescriptor">
    /// The server descriptor, describing the machine name and the server.
    /// Specifying <see langword="null" /> is valid, meaning the local machine and the default server.
    /// </param>
    /// <param name="nodeDescriptor">The node descriptor, describing the ProgID or CLSID as well as the item ID.</param>
    /// <param name="readParameters">The read parameters.</param>
    /// <returns>
    /// The value of the item.
    /// </returns>
    [NotNull]
    [Throws(typeof(ArgumentNullException))]
    [Throws(typeof(OpcException))]
    public static long[] ReadItemValueArrayOfInt64([NotNull] this IEasyDAClient client,
        [NotNull] ServerDescriptor serverDescriptor, [NotNull] DANodeDescriptor nodeDescriptor,
        [NotNull] DAReadParameters readParameters)
    {
        Always.RequiresNotNull(client, nameof(client));
        Always.RequiresNotNull(serverDescriptor, nameof(serverDescriptor));
        Always.RequiresNotNull(nodeDescriptor, nameof(nodeDescriptor));
        Always.RequiresNotNull(readParameters, nameof(readParameters));
        // The checked read parameters are passed on unchanged, with long[] as the requested
        // result.
        return client.ReadItemValue<long[]>(serverDescriptor, nodeDescriptor, readParameters);
    }

    #region Machine name and server class + item ID

    /// <summary>
    /// Reads a value from the item, with array of <see cref="System.Int64" /> result
    /// and default read parameters where.
    /// </summary>
    /// <param name="client">The client.</param>
    /// <param name="machineName">
    /// The name of the computer to connect to. Specifying <see langword="null" /> is valid,
    /// meaning the local machine.
    /// </param>
    /// <param name="serverClass">The ProgID or CLSID of the requested OPC server.</param>
    /// <param name="itemId">The item ID.</param>
    /// <returns>
    /// The value of the item.
    /// </returns>
    [NotNull]
    [Throws(typeof(ArgumentNullException))]
    [Throws(typeof(OpcException))]
    public static long[] ReadItemValueArrayOfInt64([NotNull] this IEasyDAClient client,
        [NotNull, ValueDomain(typeof(UncOrDnsComputerNameValueDomain))] string machineName,
        [NotNull] string serverClass,
        [NotNull] string itemId)
    {
        Always.RequiresNotNull(client, nameof(client));
        Always.RequiresNotNull(machineName, nameof(machineName));
        Always.RequiresNotNull(serverClass, nameof(serverClass));
        Always.RequiresNotNull(itemId, nameof(itemId));

        // This builds the descriptor after the null checks and forwards it with the item ID, with
        // no age given.
        return client.ReadItemValueArrayOfInt64(new ServerDescriptor(machineName, serverClass), itemId);
    }

    /// <summary>
    /// Reads a value from the item, with array of <see cref="System.Int64" /> result.
    /// </summary>
    /// <param name="client">The client.</param>
    /// <param name="machineName">
    /// The name of the computer to connect to. Specifying <see langword="null" /> is valid,
    /// meaning the local machine.
    /// </param>
    /// <param name="serverClass">The ProgID or CLSID of the requested OPC server.</param>
    /// <param name="itemId">The item ID.</param>
    /// <param name="valueAge">The maximum age of the value that is considered acceptable, in milliseconds.</param>
    /// <returns>
    /// The value of the item.
    /// </returns>
    [NotNull]
    [Throws(typeof(ArgumentNullException))]
    [Throws(typeof(ArgumentOutOfRangeException))]
    [Throws(typeof(OpcException))]
    public static long[] ReadItemValueArrayOfInt64([NotNull] this IEasyDAClient client,
        [NotNull, ValueDomain(typeof(UncOrDnsComputerNameValueDomain))] string machineName,
        [NotNull] string serverClass,
        [NotNull] string itemId,
        [ValueLimits(-1, int.MaxValue)] int valueAge)
    {
        Always.RequiresNotNull(client, nameof(client));
        Always.RequiresNotNull(machineName, nameof(machineName));
        Always.RequiresNotNull(serverClass, nameof(serverClass));
        Always.RequiresNotNull(itemId, nameof(itemId));
        // The age is checked ahead of the descriptor and the read, so a value below -1 throws
        // ArgumentOutOfRangeException without touching the server.
        DAUtilities.ValidateValueAge(valueAge, nameof(valueAge));

        // This forwards to the descriptor-and-item-ID overload with the already-validated age, so
        // both ways of naming the server behave the same.
        return client.ReadItemValueArrayOfInt64(new ServerDescriptor(machineName, serverClass), itemId, valueAge);
    }

    #endregion

    /// <summary>
    /// Reads a value from the item, with array of <see cref="System.IntPtr" /> result
    /// and default read parameters.
    /// </summary>
    /// <param name="client">The client.</param>
    /// <param name="serverDescriptor">
    /// The server descriptor, describing the machine name and the server.
    /// Specifying <see langword="null" /> is valid, meaning the local machine and the default server.
    /// </param>
    /// <param name="nodeDescriptor">The node descriptor, describing the ProgID or CLSID as well as the item ID.</param>
    /// <returns>
    /// The value of the item.
    /// </returns>
    [NotNull]
    [Throws(typeof(ArgumentNullException))]
    [Throws(typeof(OpcException))]
    public static nint[] ReadItemValueArrayOfIntPtr([NotNull] this IEasyDAClient client,
        [NotNull] ServerDescriptor serverDescriptor, [NotNull] DANodeDescriptor nodeDescriptor)
    {
        Always.RequiresNotNull(client, nameof(client));
        Always.RequiresNotNull(serverDescriptor, nameof(serverDescriptor));
        Always.RequiresNotNull(nodeDescriptor, nameof(nodeDescriptor));
        // The nint[] result holds native-sized integers, so each element is 32 or 64 bits wide
        // depending on the process. Default read parameters apply because none are passed.
        return client.ReadItemValue<nint[]>(serverDescriptor, nodeDescriptor);
    }

    /// <summary>
    /// Reads a value from the item, with array of <see cref="System.IntPtr" /> result.
    /// </summary>
    /// <param name="client">The client.</param>
    /// <param name="serverDescriptor">
    /// The server descriptor, describing the machine name and the server.
    /// Specifying <see langword="null" /> is valid, meaning the local machine and the default server.
    /// </param>
    /// <param name="nodeDescriptor">The node descriptor, describing the ProgID or CLSID as well as the item ID.</param>
    /// <param name="readParameters">The read parameters.</param>
    /// <returns>
    /// The value of the item.
    /// </returns>
    [NotNull]
    [Throws(typeof(ArgumentNullException))]
    [Throws(typeof(OpcException))]
    public static nint[] ReadItemValueArrayOfIntPtr([NotNull] this IEasyDAClient client,
        [NotNull] ServerDescriptor serverDescriptor, [NotNull] DANodeDescriptor nodeDescriptor,
        [NotNull] DAReadParameters readParameters)
    {
        Always.RequiresNotNull(client, nameof(client));
        Always.RequiresNotNull(serverDescriptor, nameof(serverDescriptor));
        Always.RequiresNotNull(nodeDescriptor, nameof(nodeDescriptor));
        Always.RequiresNotNull(readParameters, nameof(readParameters));
        // The caller's read parameters are passed through, and nint[] is the requested result,
        // whose element width follows the process bitness.
        return client.ReadItemValue<nint[]>(serverDescriptor, nodeDescriptor, readParameters);
    }

    #region Machine name and server class + item ID

    /// <summary>
    /// Reads a value from the item, with array of <see cref="System.IntPtr" /> result
    /// and default read parameters where.
    /// </summary>
    /// <param name="client">The client.</param>
    /// <param name="machineName">
    /// The name of the computer to connect to. Specifying <see langword="null" /> is valid,
    /// meaning the local machine.
    /// </param>
    /// <param name="serverClass">The ProgID or CLSID of the requested OPC server.</param>
    /// <param name="itemId">The item ID.</param>
    /// <returns>
    /// The value of the item.
    /// </returns>
    [NotNull]
    [Throws(typeof(ArgumentNullException))]
    [Throws(typeof(OpcException))]
    public static nint[] ReadItemValueArrayOfIntPtr([NotNull] this IEasyDAClient client,
        [NotNull, ValueDomain(typeof(UncOrDnsComputerNameValueDomain))] string machineName,
        [NotNull] string serverClass,
        [NotNull] string itemId)
    {
        Always.RequiresNotNull(client, nameof(client));
        Always.RequiresNotNull(machineName, nameof(machineName));
        Always.RequiresNotNull(serverClass, nameof(serverClass));
        Always.RequiresNotNull(itemId, nameof(itemId));

        // The descriptor is built only from checked strings and then forwarded with the item ID.
        return client.ReadItemValueArrayOfIntPtr(new ServerDescriptor(machineName, serverClass), itemId);
    }

    /// <summary>
    /// Reads a value from the item, with array of <see cref="System.IntPtr" /> result.
    /// </summary>
    /// <param name="client">The client.</param>
    /// <param name="machineName">
    /// The name of the computer to connect to. Specifying <see langword="null" /> is valid,
    /// meaning the local machine.
    /// </param>
    /// <param name="serverClass">The ProgID or CLSID of the requested OPC server.</param>
    /// <param name="itemId">The item ID.</param>
    /// <param name="valueAge">The maximum age of the value that is considered acceptable, in milliseconds.</param>
    /// <returns>
    /// The value of the item.
    /// </returns>
    [NotNull]
    [Throws(typeof(ArgumentNullException))]
    [Throws(typeof(ArgumentOutOfRangeException))]
    [Throws(typeof(OpcException))]
    public static nint[] ReadItemValueArrayOfIntPtr([NotNull] this IEasyDAClient client,
        [NotNull, ValueDomain(typeof(UncOrDnsComputerNameValueDomain))] string machineName,
        [NotNull] string serverClass,
        [NotNull] string itemId,
        [ValueLimits(-1, int.MaxValue)] int valueAge)
    {
        Always.RequiresNotNull(client, nameof(client));
        Always.RequiresNotNull(machineName, nameof(machineName));
        Always.RequiresNotNull(serverClass, nameof(serverClass));
        Always.RequiresNotNull(itemId, nameof(itemId));
        // The age is checked before the read, in the same order as the other typed overloads, so
        // an age outside -1 to int.MaxValue always fails before the server is contacted.
        DAUtilities.ValidateValueAge(valueAge, nameof(valueAge));

        // This forwards to the descriptor-and-item-ID overload with the checked age, keeping one
        // read path for both ways of naming the server.
        return client.ReadItemValueArrayOfIntPtr(new ServerDescriptor(machineName, serverClass), itemId, valueAge);
    }

    #endregion

    /// <summary>
    /// Reads a value from the item, with array of <see cref="System.Single" /> result
    /// and default read parameters.
    /// </summary>
    /// <param name="client">The client.</param>
    /// <param name="serverDescriptor">
    /// The server descriptor, describing the machine name and the server.
    /// Specifying <see langword="null" /> is valid, meaning the local machine and the default server.
    /// </param>
    /// <param name="nodeDescriptor">The node descriptor, describing the ProgID or CLSID as well as the item ID.</param>
    /// <returns>
    /// The value of the item.
    /// </returns>
    [NotNull]
    [Throws(typeof(ArgumentNullException))]
    [Throws(typeof(OpcException))]
    public static float[] ReadItemValueArrayOfSingle([NotNull] this IEasyDAClient client,
        [NotNull] ServerDescriptor serverDescriptor, [NotNull] DANodeDescriptor nodeDescriptor)
    {
        Always.RequiresNotNull(client, nameof(client));
        Always.RequiresNotNull(serverDescriptor, nameof(serverDescriptor));
        Always.RequiresNotNull(nodeDescriptor, nameof(nodeDescriptor));
        // Default read parameters apply because none are passed. float[] is the requested result
        // type.
        return client.ReadItemValue<float[]>(serverDescriptor, nodeDescriptor);
    }

    /// <summary>
    /// Reads a value from the item, with array of <see cref="System.Single" /> result.
    /// </summary>
    /// <param name="client">The client.</param>
    /// <param name="serverDescriptor">
    /// The server descriptor, describing the machine name and the server.
    /// Specifying <see langword="null" /> is valid, meaning the local machine and the default server.
    /// </param>
    /// <param name="nodeDescriptor">The node descriptor, describing the ProgID or CLSID as well as the item ID.</param>
    /// <param name="readParameters">The read parameters.</param>
    /// <returns>
    /// The value of the item.
    /// </returns>
    [NotNull]
    [Throws(typeof(ArgumentNullException))]
    [Throws(typeof(OpcException))]
    public static float[] ReadItemValueArrayOfSingle([NotNull] this IEasyDAClient client,
        [NotNull] ServerDescriptor serverDescriptor, [NotNull] DANodeDescriptor nodeDescriptor,
        [NotNull] DAReadParameters readParameters)
    {
        Always.RequiresNotNull(client, nameof(client));
        Always.RequiresNotNull(serverDescriptor, nameof(serverDescriptor));
        Always.RequiresNotNull(nodeDescriptor, nameof(nodeDescriptor));
        Always.RequiresNotNull(readParameters, nameof(readParameters));
        // The checked read parameters are passed on unchanged, with float[] as the requested
        // result.
        return client.ReadItemValue<float[]>(serverDescriptor, nodeDescriptor, readParameters);
    }

    #region Machine name and server class + item ID

    /// <summary>
    /// Reads a value from the item, with array of <see cref="System.Single" /> result
    /// and default read parameters where.
    /// </summary>
    /// <param name="client">The client.</param>
    /// <param name="machineName">
    /// The name of the computer to connect to. Specifying <see langword="null" /> is valid,
    /// meaning the local machine.
    /// </param>
    /// <param name="serverClass">The ProgID or CLSID of the requested OPC server.</param>
    /// <param name="itemId">The item ID.</param>
    /// <returns>
    /// The value of the item.
    /// </returns>
    [NotNull]
    [Throws(typeof(ArgumentNullException))]
    [Throws(typeof(OpcException))]
    public static float[] ReadItemValueArrayOfSingle([NotNull] this IEasyDAClient client,
        [NotNull, ValueDomain(typeof(UncOrDnsComputerNameValueDomain))] string machineName,
        [NotNull] string serverClass,
        [NotNull] string itemId)
    {
        Always.RequiresNotNull(client, nameof(client));
        Always.RequiresNotNull(machineName, nameof(machineName));
        Always.RequiresNotNull(serverClass, nameof(serverClass));
        Always.RequiresNotNull(itemId, nameof(itemId));

        // The descriptor is built only from checked strings, and the read goes to the
        // descriptor-and-item-ID overload for float arrays.
        return client.ReadItemValueArrayOfSingle(new ServerDescriptor(machineName, serverClass), itemId);
    }

    #endregion

    #endregion
}

#endregion
