using System;
using JetBrains.Annotations;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.ComInterop;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.ValueDomains;
using BriviNex.EasyOpc.OperationModel;

namespace BriviNex.EasyOpc.DataAccess.Extensions;

public static partial class IEasyDAClientExtension2
{
    /////////////////////////////////////////////////////////////////////////////
    //
    // Single item - write item value - extensions on ServerDescriptor and DANodeDescriptor.
    //
    /////////////////////////////////////////////////////////////////////////////

    #region // WriteItemValue

    /// <summary>
    /// Synchronously writes the specified value to the specified OPC data access item,
    /// using the VARTYPE that corresponds to <typeparamref name="TValue"/>.
    /// </summary>
    /// <typeparam name="TValue">
    /// The type of the value to write.
    /// </typeparam>
    /// <param name="client">
    /// The <see cref="IEasyDAClient"/> on which this method is called.
    /// </param>
    /// <param name="serverDescriptor">
    /// An instance of <see cref="ServerDescriptor"/> that holds all the necessary information (machine name,
    /// server class, i.e. server program ID or CLSID, and server URL if relevant) to identify the server.
    /// </param>
    /// <param name="nodeDescriptor">
    /// An instance of <see cref="DANodeDescriptor"/> that holds all the necessary information (server node name,
    /// and item ID) to identify the item.
    /// </param>
    /// <param name="value">
    /// The value to write.
    /// </param>
    /// <exception cref="System.ArgumentNullException">
    /// The value of respective argument is <b>null</b>.
    /// </exception>
    /// <exception cref="BriviNex.EasyOpc.OperationModel.OpcException">
    /// An OPC error occurred.
    /// </exception>
    /// <remarks>
    /// The data access item needs to be known, complete (i.e. &quot;initialized for use&quot;) - its item ID and the server
    /// itself known. Optionally, the protocol and network path can be specified also. The data access item will
    /// then be recognized within the OPC server. The client does not need to keep the OPC object open, or even
    /// know whether it exists - therefore you can access "orphan" items on the server for which the object doesn't exist.
    /// This routine is ideal for configuration cases where particular OPC data access items are specified as
    /// configuration parameters.
    /// </remarks>
    [Throws(typeof(ArgumentNullException))]
    [Throws(typeof(OpcException))]
    public static void WriteItemValue<TValue>([NotNull] this IEasyDAClient client, [NotNull] ServerDescriptor serverDescriptor,
        [NotNull] DANodeDescriptor nodeDescriptor, [CanBeNull] TValue value)
    {
        // The checks run before the VARTYPE lookup and descriptor construction, so a null argument
        // fails with ArgumentNullException and nothing is sent to the server.
        Always.RequiresNotNull(client);
        Always.RequiresNotNull(serverDescriptor);
        Always.RequiresNotNull(nodeDescriptor);

        // The VARTYPE comes from the static type argument TValue, not from the runtime type of
        // value, so a null value still carries a type. For example, WriteItemValue<double>(…,
        // null) asks for the VARTYPE that VarTypeUtilities maps to System.Double. Calling with
        // TValue inferred as object would yield the VARTYPE for object instead.
        IEasyDAClientExtension.WriteItemValue(client, serverDescriptor,
            new DAItemDescriptor(nodeDescriptor, VarTypeUtilities.VarTypeFromType(typeof(TValue))), (object)value);
    }

    /// <summary>
    /// Synchronously writes the specified value to the specified OPC data access item,
    /// using the VARTYPE that corresponds to <typeparamref name="TValue"/>.
    /// </summary>
    /// <typeparam name="TValue">
    /// The type of the value to write.
    /// </typeparam>
    /// <param name="client">
    /// The <see cref="IEasyDAClient"/> on which this method is called.
    /// </param>
    /// <param name="machineName">
    /// The computer name (either UNC or DNS) where the server should reside on the network.
    /// <b>null</b> means local computer.
    /// </param>
    /// <param name="serverClass">
    /// Server class (ProgID) of the OPC server.
    /// </param>
    /// <param name="itemId">
    /// The item ID on the server.
    /// </param>
    /// <param name="value">
    /// The value to write.
    /// </param>
    /// <exception cref="System.ArgumentNullException">
    /// The value of respective argument is <b>null</b>.
    /// </exception>
    /// <exception cref="BriviNex.EasyOpc.OperationModel.OpcException">
    /// An OPC error occurred.
    /// </exception>
    /// <remarks>
    /// This method provides access to the OPC server without any preceding configuration; all necessary information
    /// is provided by the arguments of this method.
    /// </remarks>
    [Throws(typeof(ArgumentNullException))]
    [Throws(typeof(OpcException))]
    public static void WriteItemValue<TValue>([NotNull] this IEasyDAClient client, [NotNull] [ValueDomain(typeof(UncOrDnsComputerNameValueDomain))] string machineName,
        [NotNull] string serverClass, [NotNull] string itemId, [CanBeNull] TValue value)
    {
        // These arguments are checked here, before the ServerDescriptor and the node descriptor
        // are built from them. The forwarded call checks its own arguments again.
        Always.RequiresNotNull(client);
        Always.RequiresNotNull(machineName);
        Always.RequiresNotNull(serverClass);
        Always.RequiresNotNull(itemId);

        // This forwards to the descriptor-based generic overload with the same TValue, so both
        // overloads derive the VARTYPE the same way. The item ID string is converted to a
        // DANodeDescriptor by an explicit cast.
        client.WriteItemValue<TValue>(new ServerDescriptor(machineName, serverClass), (DANodeDescriptor)itemId, value);
    }
    #endregion

    /////////////////////////////////////////////////////////////////////////////
    //
    // Single item - read item value - extensions on ServerDescriptor and DANodeDescriptor.
    //
    /////////////////////////////////////////////////////////////////////////////

    #region ReadItemValueArrayOfBoolean() extensions on ServerDescriptor and DANodeDescriptor

    /// <summary>
    /// Synchronously reads the specified OPC data access item and returns the value as an array of System.Boolean values.
    /// </summary>
    /// <param name="client">
    /// The <see cref="IEasyDAClient"/> on which this method is called.
    /// </param>
    /// <param name="serverDescriptor">
    /// An instance of <see cref="ServerDescriptor"/> that holds all the necessary information (machine name,
    /// server class, i.e. server program ID or CLSID, and server URL if relevant) to identify the server.
    /// </param>
    /// <param name="nodeDescriptor">
    /// An instance of <see cref="DANodeDescriptor"/> that holds all the necessary information (server node name,
    /// and item ID) to identify the item.
    /// </param>
    /// <returns>
    /// Item value as an array of System.Boolean values.
    /// </returns>
    /// <exception cref="System.ArgumentNullException">
    /// The value of respective argument is <b>null</b>.
    /// </exception>
    /// <exception cref="BriviNex.EasyOpc.OperationModel.OpcException">
    /// An OPC error occurred.
    /// </exception>
    /// <remarks>
    /// The data access item needs to be known, complete (i.e. &quot;initialized for use&quot;) - its item ID and the server
    /// itself known. Optionally, the protocol and network path can be specified also. The data access item will
    /// then be recognized within the OPC server. The client does not need to keep the OPC object open, or even
    /// know whether it exists - therefore you can access "orphan" items on the server for which the object doesn't exist.
    /// This routine is ideal for configuration cases where particular OPC data access items are specified as
    /// configuration parameters.
    /// </remarks>
    [Throws(typeof(ArgumentNullException))]
    [Throws(typeof(OpcException))]
    [NotNull]
    public static bool[] ReadItemValueArrayOfBoolean([NotNull] this IEasyDAClient client,
        [NotNull] ServerDescriptor serverDescriptor, [NotNull] DANodeDescriptor nodeDescriptor)
    {
        // All arguments are checked before any server access, so an invalid call throws without a
        // round trip.
        Always.RequiresNotNull(client);
        Always.RequiresNotNull(serverDescriptor);
        Always.RequiresNotNull(nodeDescriptor);

        // The array element type is fixed by the type argument. Converting the server's value to
        // bool[] is left to the generic ReadItemValue.
        return client.ReadItemValue<bool[]>(serverDescriptor, nodeDescriptor);
    }

    /// <summary>
    /// Synchronously reads the specified OPC data access item and returns the value as an array of System.Boolean values.
    /// </summary>
    /// <param name="client">
    /// The <see cref="IEasyDAClient"/> on which this method is called.
    /// </param>
    /// <param name="serverDescriptor">
    /// An instance of <see cref="ServerDescriptor"/> that holds all the necessary information (machine name,
    /// server class, i.e. server program ID or CLSID, and server URL if relevant) to identify the server.
    /// </param>
    /// <param name="nodeDescriptor">
    /// An instance of <see cref="DANodeDescriptor"/> that holds all the necessary information (server node name,
    /// and item ID) to identify the item.
    /// </param>
    /// <param name="readParameters">
    /// An instance of <see cref="DAReadParameters"/> that controls the read operation.
    /// </param>
    /// <returns>
    /// Item value as an array of System.Boolean values.
    /// </returns>
    /// <exception cref="System.ArgumentNullException">
    /// The value of respective argument is <b>null</b>.
    /// </exception>
    /// <exception cref="BriviNex.EasyOpc.OperationModel.OpcException">
    /// An OPC error occurred.
    /// </exception>
    /// <remarks>
    /// The data access item needs to be known, complete (i.e. &quot;initialized for use&quot;) - its item ID and the server
    /// itself known. Optionally, the protocol and network path can be specified also. The data access item will
    /// then be recognized within the OPC server. The client does not need to keep the OPC object open, or even
    /// know whether it exists - therefore you can access "orphan" items on the server for which the object doesn't exist.
    /// This routine is ideal for configuration cases where particular OPC data access items are specified as
    /// configuration parameters.
    /// </remarks>
    [Throws(typeof(ArgumentNullException))]
    [Throws(typeof(OpcException))]
    [NotNull]
    public static bool[] ReadItemValueArrayOfBoolean([NotNull] this IEasyDAClient client,
        [NotNull] ServerDescriptor serverDescriptor, [NotNull] DANodeDescriptor nodeDescriptor,
        [NotNull] DAReadParameters readParameters)
    {
        // readParameters is checked alongside the descriptors, so a null read-parameters object is
        // rejected here rather than inside the read.
        Always.RequiresNotNull(client);
        Always.RequiresNotNull(serverDescriptor);
        Always.RequiresNotNull(nodeDescriptor);
        Always.RequiresNotNull(readParameters);

        // This is the same as the overload without read parameters, except that the caller's
        // DAReadParameters are passed through unchanged to control the read.
        return client.ReadItemValue<bool[]>(serverDescriptor, nodeDescriptor, readParameters);
    }

    /// <summary>
    /// Synchronously reads the specified OPC data access item and returns the value as an array of System.Boolean values.
    /// </summary>
    /// <param name="client">
    /// The <see cref="IEasyDAClient"/> on which this method is called.
    /// </param>
    /// <param name="machineName">
    /// The computer name (either UNC or DNS) where the server should reside on the network.
    /// <b>null</b> means local computer.
    /// </param>
    /// <param name="serverClass">
    /// Server class (ProgID) of the OPC server.
    /// </param>
    /// <param name="itemId">
    /// The item ID on the server.
    /// </param>
    /// <returns>
    /// Item value as an array of System.Boolean values.
    /// </returns>
    /// <exception cref="System.ArgumentNullException">
    /// The value of respective argument is <b>null</b>.
    /// </exception>
    /// <exception cref="BriviNex.EasyOpc.OperationModel.OpcException">
    /// An OPC error occurred.
    /// </exception>
    /// <remarks>
    /// This method provides access to the OPC server without any preceding configuration; all necessary information
    /// is provided by the arguments of this method.
    /// </remarks>
    [Throws(typeof(ArgumentNullException))]
    [Throws(typeof(OpcException))]
    [NotNull]
    public static bool[] ReadItemValueArrayOfBoolean([NotNull] this IEasyDAClient client,
        [NotNull] [ValueDomain(typeof(UncOrDnsComputerNameValueDomain))] string machineName, [NotNull] string serverClass, [NotNull] string itemId)
    {
        // The strings are checked before the ServerDescriptor is built, so a null string surfaces
        // as ArgumentNullException for that parameter name.
        Always.RequiresNotNull(client);
        Always.RequiresNotNull(machineName);
        Always.RequiresNotNull(serverClass);
        Always.RequiresNotNull(itemId);

        // This builds the descriptors from plain strings and forwards to the descriptor-based
        // Boolean overload. That overload repeats the null checks on the objects built here.
        return client.ReadItemValueArrayOfBoolean(new ServerDescriptor(machineName, serverClass), (DANodeDescriptor)itemId);
    }

    /// <summary>
    /// Synchronously reads the specified OPC data access item and returns the value as an array of System.Boolean values.
    /// </summary>
    /// <param name="client">
    /// The <see cref="IEasyDAClient"/> on which this method is called.
    /// </param>
    /// <param name="machineName">
    /// The computer name (either UNC or DNS) where the server should reside on the network.
    /// <b>null</b> means local computer.
    /// </param>
    /// <param name="serverClass">
    /// Server class (ProgID) of the OPC server.
    /// </param>
    /// <param name="itemId">
    /// The item ID on the server.
    /// </param>
    /// <param name="valueAge">
    /// The maximum accepted value's age in milliseconds.
    /// </param>
    /// <returns>
    /// Item value as an array of System.Boolean values.
    /// </returns>
    /// <exception cref="System.ArgumentNullException">
    /// The value of respective argument is <b>null</b>.
    /// </exception>
    /// <exception cref="BriviNex.EasyOpc.OperationModel.OpcException">
    /// An OPC error occurred.
    /// </exception>
    /// <remarks>
    /// This method provides access to the OPC server without any preceding configuration; all necessary information
    /// is provided by the arguments of this method.
    /// </remarks>
    [Throws(typeof(ArgumentNullException))]
    [Throws(typeof(ArgumentOutOfRangeException))]
    [Throws(typeof(OpcException))]
    [NotNull]
    public static bool[] ReadItemValueArrayOfBoolean([NotNull] this IEasyDAClient client,
        [NotNull] string machineName, [NotNull] string serverClass, [NotNull] string itemId, [ValueLimits(-1, Int32.MaxValue)] int valueAge)
    {
        // The null checks come before the value-age check, so a call with both a null string and a
        // bad age reports the null first.
        Always.RequiresNotNull(client);
        Always.RequiresNotNull(machineName);
        Always.RequiresNotNull(serverClass);
        Always.RequiresNotNull(itemId);
        // valueAge is validated before it is converted to read parameters, so an out-of-range age
        // is reported under the name valueAge. The declared limits run from -1 to Int32.MaxValue.
        DAUtilities.ValidateValueAge(valueAge, nameof(valueAge));

        // The cast turns the age in milliseconds into a DAReadParameters instance, and the call
        // lands on the read-parameters overload of the same element type.
        return client.ReadItemValueArrayOfBoolean(new ServerDescriptor(machineName, serverClass), (DANodeDescriptor)itemId, (DAReadParameters)valueAge);
    }
    #endregion

    #region ReadItemValueArrayOfByte() extensions on ServerDescriptor and DANodeDescriptor

    /// <summary>
    /// Synchronously reads the specified OPC data access item and returns the value as an array of System.Byte values.
    /// </summary>
    /// <param name="client">
    /// The <see cref="IEasyDAClient"/> on which this method is called.
    /// </param>
    /// <param name="serverDescriptor">
    /// An instance of <see cref="ServerDescriptor"/> that holds all the necessary information (machine name,
    /// server class, i.e. server program ID or CLSID, and server URL if relevant) to identify the server.
    /// </param>
    /// <param name="nodeDescriptor">
    /// An instance of <see cref="DANodeDescriptor"/> that holds all the necessary information (server node name,
    /// and item ID) to identify the item.
    /// </param>
    /// <returns>
    /// Item value as an array of System.Byte values.
    /// </returns>
    /// <exception cref="System.ArgumentNullException">
    /// The value of respective argument is <b>null</b>.
    /// </exception>
    /// <exception cref="BriviNex.EasyOpc.OperationModel.OpcException">
    /// An OPC error occurred.
    /// </exception>
    /// <remarks>
    /// The data access item needs to be known, complete (i.e. &quot;initialized for use&quot;) - its item ID and the server
    /// itself known. Optionally, the protocol and network path can be specified also. The data access item will
    /// then be recognized within the OPC server. The client does not need to keep the OPC object open, or even
    /// know whether it exists - therefore you can access "orphan" items on the server for which the object doesn't exist.
    /// This routine is ideal for configuration cases where particular OPC data access items are specified as
    /// configuration parameters.
    /// </remarks>
    [Throws(typeof(ArgumentNullException))]
    [Throws(typeof(OpcException))]
    [NotNull]
    public static byte[] ReadItemValueArrayOfByte([NotNull] this IEasyDAClient client,
        [NotNull] ServerDescriptor serverDescriptor, [NotNull] DANodeDescriptor nodeDescriptor)
    {
        Always.RequiresNotNull(client);
        Always.RequiresNotNull(serverDescriptor);
        Always.RequiresNotNull(nodeDescriptor);

        // The element type byte is fixed by the type argument, and the conversion is done by the
        // generic ReadItemValue.
        return client.ReadItemValue<byte[]>(serverDescriptor, nodeDescriptor);
    }

    /// <summary>
    /// Synchronously reads the specified OPC data access item and returns the value as an array of System.Byte values.
    /// </summary>
    /// <param name="client">
    /// The <see cref="IEasyDAClient"/> on which this method is called.
    /// </param>
    /// <param name="serverDescriptor">
    /// An instance of <see cref="ServerDescriptor"/> that holds all the necessary information (machine name,
    /// server class, i.e. server program ID or CLSID, and server URL if relevant) to identify the server.
    /// </param>
    /// <param name="nodeDescriptor">
    /// An instance of <see cref="DANodeDescriptor"/> that holds all the necessary information (server node name,
    /// and item ID) to identify the item.
    /// </param>
    /// <param name="readParameters">
    /// An instance of <see cref="DAReadParameters"/> that controls the read operation.
    /// </param>
    /// <returns>
    /// Item value as an array of System.Byte values.
    /// </returns>
    /// <exception cref="System.ArgumentNullException">
    /// The value of respective argument is <b>null</b>.
    /// </exception>
    /// <exception cref="BriviNex.EasyOpc.OperationModel.OpcException">
    /// An OPC error occurred.
    /// </exception>
    /// <remarks>
    /// The data access item needs to be known, complete (i.e. &quot;initialized for use&quot;) - its item ID and the server
    /// itself known. Optionally, the protocol and network path can be specified also. The data access item will
    /// then be recognized within the OPC server. The client does not need to keep the OPC object open, or even
    /// know whether it exists - therefore you can access "orphan" items on the server for which the object doesn't exist.
    /// This routine is ideal for configuration cases where particular OPC data access items are specified as
    /// configuration parameters.
    /// </remarks>
    [Throws(typeof(ArgumentNullException))]
    [Throws(typeof(OpcException))]
    [NotNull]
    public static byte[] ReadItemValueArrayOfByte([NotNull] this IEasyDAClient client,
        [NotNull] ServerDescriptor serverDescriptor, [NotNull] DANodeDescriptor nodeDescriptor,
        [NotNull] DAReadParameters readParameters)
    {
        Always.RequiresNotNull(client);
        Always.RequiresNotNull(serverDescriptor);
        Always.RequiresNotNull(nodeDescriptor);
        Always.RequiresNotNull(readParameters);

        // The caller's DAReadParameters are passed through unchanged to control the read.
        return client.ReadItemValue<byte[]>(serverDescriptor, nodeDescriptor, readParameters);
    }

    /// <summary>
    /// Synchronously reads the specified OPC data access item and returns the value as an array of System.Byte values.
    /// </summary>
    /// <param name="client">
    /// The <see cref="IEasyDAClient"/> on which this method is called.
    /// </param>
    /// <param name="machineName">
    /// The computer name (either UNC or DNS) where the server should reside on the network.
    /// <b>null</b> means local computer.
    /// </param>
    /// <param name="serverClass">
    /// Server class (ProgID) of the OPC server.
    /// </param>
    /// <param name="itemId">
    /// The item ID on the server.
    /// </param>
    /// <returns>
    /// Item value as an array of System.Byte values.
    /// </returns>
    /// <exception cref="System.ArgumentNullException">
    /// The value of respective argument is <b>null</b>.
    /// </exception>
    /// <exception cref="BriviNex.EasyOpc.OperationModel.OpcException">
    /// An OPC error occurred.
    /// </exception>
    /// <remarks>
    /// This method provides access to the OPC server without any preceding configuration; all necessary information
    /// is provided by the arguments of this method.
    /// </remarks>
    [Throws(typeof(ArgumentNullException))]
    [Throws(typeof(OpcException))]
    [NotNull]
    public static byte[] ReadItemValueArrayOfByte([NotNull] this IEasyDAClient client,
        [NotNull] [ValueDomain(typeof(UncOrDnsComputerNameValueDomain))] string machineName, [NotNull] string serverClass, [NotNull] string itemId)
    {
        Always.RequiresNotNull(client);
        Always.RequiresNotNull(machineName);
        Always.RequiresNotNull(serverClass);
        Always.RequiresNotNull(itemId);

        // This forwards to the descriptor-based Byte overload, using a ServerDescriptor built from
        // the machine name and server class.
        return client.ReadItemValueArrayOfByte(new ServerDescriptor(machineName, serverClass), (DANodeDescriptor)itemId);
    }

    /// <summary>
    /// Synchronously reads the specified OPC data access item and returns the value as an array of System.Byte values.
    /// </summary>
    /// <param name="client">
    /// The <see cref="IEasyDAClient"/> on which this method is called.
    /// </param>
    /// <param name="machineName">
    /// The computer name (either UNC or DNS) where the server should reside on the network.
    /// <b>null</b> means local computer.
    /// </param>
    /// <param name="serverClass">
    /// Server class (ProgID) of the OPC server.
    /// </param>
    /// <param name="itemId">
    /// The item ID on the server.
    /// </param>
    /// <param name="valueAge">
    /// The maximum accepted value's age in milliseconds.
    /// </param>
    /// <returns>
    /// Item value as an array of System.Byte values.
    /// </returns>
    /// <exception cref="System.ArgumentNullException">
    /// The value of respective argument is <b>null</b>.
    /// </exception>
    /// <exception cref="BriviNex.EasyOpc.OperationModel.OpcException">
    /// An OPC error occurred.
    /// </exception>
    /// <remarks>
    /// This method provides access to the OPC server without any preceding configuration; all necessary information
    /// is provided by the arguments of this method.
    /// </remarks>
    [Throws(typeof(ArgumentNullException))]
    [Throws(typeof(ArgumentOutOfRangeException))]
    [Throws(typeof(OpcException))]
    [NotNull]
    public static byte[] ReadItemValueArrayOfByte([NotNull] this IEasyDAClient client,
        [NotNull] [ValueDomain(typeof(UncOrDnsComputerNameValueDomain))] string machineName, [NotNull] string serverClass, [NotNull] string itemId, [ValueLimits(-1, Int32.MaxValue)] int valueAge)
    {
        Always.RequiresNotNull(client);
        Always.RequiresNotNull(machineName);
        Always.RequiresNotNull(serverClass);
        Always.RequiresNotNull(itemId);
        // valueAge is validated before conversion, within the declared limits of -1 to
        // Int32.MaxValue, and the error is reported under its own name.
        DAUtilities.ValidateValueAge(valueAge, nameof(valueAge));

        // The cast turns the age in milliseconds into read parameters for the Byte read-parameters
        // overload.
        return client.ReadItemValueArrayOfByte(new ServerDescriptor(machineName, serverClass), (DANodeDescriptor)itemId, (DAReadParameters)valueAge);
    }
    #endregion

    #region ReadItemValueArrayOfChar() extensions on ServerDescriptor and DANodeDescriptor

    /// <summary>
    /// Synchronously reads the specified OPC data access item and returns the value as an array of System.Char values.
    /// </summary>
    /// <param name="client">
    /// The <see cref="IEasyDAClient"/> on which this method is called.
    /// </param>
    /// <param name="serverDescriptor">
    /// An instance of <see cref="ServerDescriptor"/> that holds all the necessary information (machine name,
    /// server class, i.e. server program ID or CLSID, and server URL if relevant) to identify the server.
    /// </param>
    /// <param name="nodeDescriptor">
    /// An instance of <see cref="DANodeDescriptor"/> that holds all the necessary information (server node name,
    /// and item ID) to identify the item.
    /// </param>
    /// <returns>
    /// Item value as an array of System.Char values.
    /// </returns>
    /// <exception cref="System.ArgumentNullException">
    /// The value of respective argument is <b>null</b>.
    /// </exception>
    /// <exception cref="BriviNex.EasyOpc.OperationModel.OpcException">
    /// An OPC error occurred.
    /// </exception>
    /// <remarks>
    /// The data access item needs to be known, complete (i.e. &quot;initialized for use&quot;) - its item ID and the server
    /// itself known. Optionally, the protocol and network path can be specified also. The data access item will
    /// then be recognized within the OPC server. The client does not need to keep the OPC object open, or even
    /// know whether it exists - therefore you can access "orphan" items on the server for which the object doesn't exist.
    /// This routine is ideal for configuration cases where particular OPC data access items are specified as
    /// configuration parameters.
    /// </remarks>
    [Throws(typeof(ArgumentNullException))]
    [Throws(typeof(OpcException))]
    [NotNull]
    public static char[] ReadItemValueArrayOfChar([NotNull] this IEasyDAClient client,
        [NotNull] ServerDescriptor serverDescriptor, [NotNull] DANodeDescriptor nodeDescriptor)
    {
        Always.RequiresNotNull(client);
        Always.RequiresNotNull(serverDescriptor);
        Always.RequiresNotNull(nodeDescriptor);

        // The element type char is fixed by the type argument, and the conversion is left to the
        // generic ReadItemValue.
        return client.ReadItemValue<char[]>(serverDescriptor, nodeDescriptor);
    }

    /// <summary>
    /// Synchronously reads the specified OPC data access item and returns the value as an array of System.Char values.
    /// </summary>
    /// <param name="client">
    /// The <see cref="IEasyDAClient"/> on which this method is called.
    /// </param>
    /// <param name="serverDescriptor">
    /// An instance of <see cref="ServerDescriptor"/> that holds all the necessary information (machine name,
    /// server class, i.e. server program ID or CLSID, and server URL if relevant) to identify the server.
    /// </param>
    /// <param name="nodeDescriptor">
    /// An instance of <see cref="DANodeDescriptor"/> that holds all the necessary information (server node name,
    /// and item ID) to identify the item.
    /// </param>
    /// <param name="readParameters">
    /// An instance of <see cref="DAReadParameters"/> that controls the read operation.
    /// </param>
    /// <returns>
    /// Item value as an array of System.Char values.
    /// </returns>
    /// <exception cref="System.ArgumentNullException">
    /// The value of respective argument is <b>null</b>.
    /// </exception>
    /// <exception cref="BriviNex.EasyOpc.OperationModel.OpcException">
    /// An OPC error occurred.
    /// </exception>
    /// <remarks>
    /// The data access item needs to be known, complete (i.e. &quot;initialized for use&quot;) - its item ID and the server
    /// itself known. Optionally, the protocol and network path can be specified also. The data access item will
    /// then be recognized within the OPC server. The client does not need to keep the OPC object open, or even
    /// know whether it exists - therefore you can access "orphan" items on the server for which the object doesn't exist.
    /// This routine is ideal for configuration cases where particular OPC data access items are specified as
    /// configuration parameters.
    /// </remarks>
    [Throws(typeof(ArgumentNullException))]
    [Throws(typeof(OpcException))]
    [NotNull]
    public static char[] ReadItemValueArrayOfChar([NotNull] this IEasyDAClient client,
        [NotNull] ServerDescriptor serverDescriptor, [NotNull] DANodeDescriptor nodeDescriptor,
        [NotNull] DAReadParameters readParameters)
    {
        Always.RequiresNotNull(client);
        Always.RequiresNotNull(serverDescriptor);
        Always.RequiresNotNull(nodeDescriptor);
        Always.RequiresNotNull(readParameters);

        // The caller's DAReadParameters are passed through unchanged to control the read.
        return client.ReadItemValue<char[]>(serverDescriptor, nodeDescriptor, readParameters);
    }

    /// <summary>
    /// Synchronously reads the specified OPC data access item and returns the value as an array of System.Char values.
    /// </summary>
    /// <param name="client">
    /// The <see cref="IEasyDAClient"/> on which this method is called.
    /// </param>
    /// <param name="machineName">
    /// The computer name (either UNC or DNS) where the server should reside on the network.
    /// <b>null</b> means local computer.
    /// </param>
    /// <param name="serverClass">
    /// Server class (ProgID) of the OPC server.
    /// </param>
    /// <param name="itemId">
    /// The item ID on the server.
    /// </param>
    /// <returns>
    /// Item value as an array of System.Char values.
    /// </returns>
    /// <exception cref="System.ArgumentNullException">
    /// The value of respective argument is <b>null</b>.
    /// </exception>
    /// <exception cref="BriviNex.EasyOpc.OperationModel.OpcException">
    /// An OPC error occurred.
    /// </exception>
    /// <remarks>
    /// This method provides access to the OPC server without any preceding configuration; all necessary information
    /// is provided by the arguments of this method.
    /// </remarks>
    [Throws(typeof(ArgumentNullException))]
    [Throws(typeof(OpcException))]
    [NotNull]
    public static char[] ReadItemValueArrayOfChar([NotNull] this IEasyDAClient client,
        [NotNull] [ValueDomain(typeof(UncOrDnsComputerNameValueDomain))] string machineName, [NotNull] string serverClass, [NotNull] string itemId)
    {
        Always.RequiresNotNull(client);
        Always.RequiresNotNull(machineName);
        Always.RequiresNotNull(serverClass);
        Always.RequiresNotNull(itemId);

        // This forwards to the descriptor-based Char overload, using descriptors built from the
        // strings.
        return client.ReadItemValueArrayOfChar(new ServerDescriptor(machineName, serverClass), (DANodeDescriptor)itemId);
    }

    /// <summary>
    /// Synchronously reads the specified OPC data access item and returns the value as an array of System.Char values.
    /// </summary>
    /// <param name="client">
    /// The <see cref="IEasyDAClient"/> on which this method is called.
    /// </param>
    /// <param name="machineName">
    /// The computer name (either UNC or DNS) where the server should reside on the network.
    /// <b>null</b> means local computer.
    /// </param>
    /// <param name="serverClass">
    /// Server class (ProgID) of the OPC server.
    /// </param>
    /// <param name="itemId">
    /// The item ID on the server.
    /// </param>
    /// <param name="valueAge">
    /// The maximum accepted value's age in milliseconds.
    /// </param>
    /// <returns>
    /// Item value as an array of System.Char values.
    /// </returns>
    /// <exception cref="System.ArgumentNullException">
    /// The value of respective argument is <b>null</b>.
    /// </exception>
    /// <exception cref="BriviNex.EasyOpc.OperationModel.OpcException">
    /// An OPC error occurred.
    /// </exception>
    /// <remarks>
    /// This method provides access to the OPC server without any preceding configuration; all necessary information
    /// is provided by the arguments of this method.
    /// </remarks>
    [Throws(typeof(ArgumentNullException))]
    [Throws(typeof(ArgumentOutOfRangeException))]
    [Throws(typeof(OpcException))]
    [NotNull]
    public static char[] ReadItemValueArrayOfChar([NotNull] this IEasyDAClient client,
        [NotNull] [ValueDomain(typeof(UncOrDnsComputerNameValueDomain))] string machineName, [NotNull] string serverClass, [NotNull] string itemId, [ValueLimits(-1, Int32.MaxValue)] int valueAge)
    {
        Always.RequiresNotNull(client);
        Always.RequiresNotNull(machineName);
        Always.RequiresNotNull(serverClass);
        Always.RequiresNotNull(itemId);
        // valueAge is validated before conversion, within the declared limits of -1 to
        // Int32.MaxValue.
        DAUtilities.ValidateValueAge(valueAge, nameof(valueAge));

        // The cast turns the age in milliseconds into read parameters for the Char read-parameters
        // overload.
        return client.ReadItemValueArrayOfChar(new ServerDescriptor(machineName, serverClass), (DANodeDescriptor)itemId, (DAReadParameters)valueAge);
    }
    #endregion

    #region ReadItemValueArrayOfDateTime() extensions on ServerDescriptor and DANodeDescriptor

    /// <summary>
    /// Synchronously reads the specified OPC data access item and returns the value as an array of System.DateTime values.
    /// </summary>
    /// <param name="client">
    /// The <see cref="IEasyDAClient"/> on which this method is called.
    /// </param>
    /// <param name="serverDescriptor">
    /// An instance of <see cref="ServerDescriptor"/> that holds all the necessary information (machine name,
    /// server class, i.e. server program ID or CLSID, and server URL if relevant) to identify the server.
    /// </param>
    /// <param name="nodeDescriptor">
    /// An instance of <see cref="DANodeDescriptor"/> that holds all the necessary information (server node name,
    /// and item ID) to identify the item.
    /// </param>
    /// <returns>
    /// Item value as an array of System.DateTime values.
    /// </returns>
    /// <exception cref="System.ArgumentNullException">
    /// The value of respective argument is <b>null</b>.
    /// </exception>
    /// <exception cref="BriviNex.EasyOpc.OperationModel.OpcException">
    /// An OPC error occurred.
    /// </exception>
    /// <remarks>
    /// The data access item needs to be known, complete (i.e. &quot;initialized for use&quot;) - its item ID and the server
    /// itself known. Optionally, the protocol and network path can be specified also. The data access item will
    /// then be recognized within the OPC server. The client does not need to keep the OPC object open, or even
    /// know whether it exists - therefore you can access "orphan" items on the server for which the object doesn't exist.
    /// This routine is ideal for configuration cases where particular OPC data access items are specified as
    /// configuration parameters.
    /// </remarks>
    [Throws(typeof(ArgumentNullException))]
    [Throws(typeof(OpcException))]
    [NotNull]
    public static DateTime[] ReadItemValueArrayOfDateTime([NotNull] this IEasyDAClient client,
        [NotNull] ServerDescriptor serverDescriptor, [NotNull] DANodeDescriptor nodeDescriptor)
    {
        Always.RequiresNotNull(client);
        Always.RequiresNotNull(serverDescriptor);
        Always.RequiresNotNull(nodeDescriptor);

        // The element type DateTime is fixed by the type argument, and the conversion is left to
        // the generic ReadItemValue.
        return client.ReadItemValue<DateTime[]>(serverDescriptor, nodeDescriptor);
    }

    /// <summary>
    /// Synchronously reads the specified OPC data access item and returns the value as an array of System.DateTime values.
    /// </summary>
    /// <param name="client">
    /// The <see cref="IEasyDAClient"/> on which this method is called.
    /// </param>
    /// <param name="serverDescriptor">
    /// An instance of <see cref="ServerDescriptor"/> that holds all the necessary information (machine name,
    /// server class, i.e. server program ID or CLSID, and server URL if relevant) to identify the server.
    /// </param>
    /// <param name="nodeDescriptor">
    /// An instance of <see cref="DANodeDescriptor"/> that holds all the necessary information (server node name,
    /// and item ID) to identify the item.
    /// </param>
    /// <param name="readParameters">
    /// An instance of <see cref="DAReadParameters"/> that controls the read operation.
    /// </param>
    /// <returns>
    /// Item value as an array of System.DateTime values.
    /// </returns>
    /// <exception cref="System.ArgumentNullException">
    /// The value of respective argument is <b>null</b>.
    /// </exception>
    /// <exception cref="BriviNex.EasyOpc.OperationModel.OpcException">
    /// An OPC error occurred.
    /// </exception>
    /// <remarks>
    /// The data access item needs to be known, complete (i.e. &quot;initialized for use&quot;) - its item ID and the server
    /// itself known. Optionally, the protocol and network path can be specified also. The data access item will
    /// then be recognized within the OPC server. The client does not need to keep the OPC object open, or even
    /// know whether it exists - therefore you can access "orphan" items on the server for which the object doesn't exist.
    /// This routine is ideal for configuration cases where particular OPC data access items are specified as
    /// configuration parameters.
    /// </remarks>
    [Throws(typeof(ArgumentNullException))]
    [Throws(typeof(OpcException))]
    [NotNull]
    public static DateTime[] ReadItemValueArrayOfDateTime([NotNull] this IEasyDAClient client,
        [NotNull] ServerDescriptor serverDescriptor, [NotNull] DANodeDescriptor nodeDescriptor,
        [NotNull] DAReadParameters readParameters)
    {
        Always.RequiresNotNull(client);
        Always.RequiresNotNull(serverDescriptor);
        Always.RequiresNotNull(nodeDescriptor);
        Always.RequiresNotNull(readParameters);

        // The caller's DAReadParameters are passed through unchanged to control the read.
        return client.ReadItemValue<DateTime[]>(serverDescriptor, nodeDescriptor, readParameters);
    }

    /// <summary>
    /// Synchronously reads the specified OPC data access item and returns the value as an array of System.DateTime values.
    /// </summary>
    /// <param name="client">
    /// The <see cref="IEasyDAClient"/> on which this method is called.
    /// </param>
    /// <param name="machineName">
    /// The computer name (either UNC or DNS) where the server should reside on the network.
    /// <b>null</b> means local computer.
    /// </param>
    /// <param name="serverClass">
    /// Server class (ProgID) of the OPC server.
    /// </param>
    /// <param name="itemId">
    /// The item ID on the server.
    /// </param>
    /// <returns>
    /// Item value as an array of System.DateTime values.
    /// </returns>
    /// <exception cref="System.ArgumentNullException">
    /// The value of respective argument is <b>null</b>.
    /// </exception>
    /// <exception cref="BriviNex.EasyOpc.OperationModel.OpcException">
    /// An OPC error occurred.
    /// </exception>
    /// <remarks>
    /// This method provides access to the OPC server without any preceding configuration; all necessary information
    /// is provided by the arguments of this method.
    /// </remarks>
    [Throws(typeof(ArgumentNullException))]
    [Throws(typeof(OpcException))]
    [NotNull]
    public static DateTime[] ReadItemValueArrayOfDateTime([NotNull] this IEasyDAClient client,
        [NotNull] [ValueDomain(typeof(UncOrDnsComputerNameValueDomain))] string machineName, [NotNull] string serverClass, [NotNull] string itemId)
    {
        Always.RequiresNotNull(client);
        Always.RequiresNotNull(machineName);
        Always.RequiresNotNull(serverClass);
        Always.RequiresNotNull(itemId);

        // This forwards to the descriptor-based DateTime overload, using descriptors built from
        // the strings.
        return client.ReadItemValueArrayOfDateTime(new ServerDescriptor(machineName, serverClass), (DANodeDescriptor)itemId);
    }

    /// <summary>
    /// Synchronously reads the specified OPC data access item and returns the value as an array of System.DateTime values.
    /// </summary>
    /// <param name="client">
    /// The <see cref="IEasyDAClient"/> on which this method is called.
    /// </param>
    /// <param name="machineName">
    /// The computer name (either UNC or DNS) where the server should reside on the network.
    /// <b>null</b> means local computer.
    /// </param>
    /// <param name="serverClass">
    /// Server class (ProgID) of the OPC server.
    /// </param>
    /// <param name="itemId">
    /// The item ID on the server.
    /// </param>
    /// <param name="valueAge">
    /// The maximum accepted value's age in milliseconds.
    /// </param>
    /// <returns>
    /// Item value as an array of System.DateTime values.
    /// </returns>
    /// <exception cref="System.ArgumentNullException">
    /// The value of respective argument is <b>null</b>.
    /// </exception>
    /// <exception cref="BriviNex.EasyOpc.OperationModel.OpcException">
    /// An OPC error occurred.
    /// </exception>
    /// <remarks>
    /// This method provides access to the OPC server without any preceding configuration; all necessary information
    /// is provided by the arguments of this method.
    /// </remarks>
    [Throws(typeof(ArgumentNullException))]
    [Throws(typeof(ArgumentOutOfRangeException))]
    [Throws(typeof(OpcException))]
    [NotNull]
    public static DateTime[] ReadItemValueArrayOfDateTime([NotNull] this IEasyDAClient client,
        [NotNull] [ValueDomain(typeof(UncOrDnsComputerNameValueDomain))] string machineName, [NotNull] string serverClass, [NotNull] string itemId, [ValueLimits(-1, Int32.MaxValue)] int valueAge)
    {
        Always.RequiresNotNull(client);
        Always.RequiresNotNull(machineName);
        Always.RequiresNotNull(serverClass);
        Always.RequiresNotNull(itemId);
        // valueAge is validated before conversion, within the declared limits of -1 to
        // Int32.MaxValue.
        DAUtilities.ValidateValueAge(valueAge, nameof(valueAge));

        // The cast turns the age in milliseconds into read parameters for the DateTime
        // read-parameters overload.
        return client.ReadItemValueArrayOfDateTime(new ServerDescriptor(machineName, serverClass), (DANodeDescriptor)itemId, (DAReadParameters)valueAge);
    }
    #endregion

    #region ReadItemValueArrayOfDecimal() extensions on ServerDescriptor and DANodeDescriptor

    /// <summary>
    /// Synchronously reads the specified OPC data access item and returns the value as an array of System.Decimal values.
    /// </summary>
    /// <param name="client">
    /// The <see cref="IEasyDAClient"/> on which this method is called.
    /// </param>
    /// <param name="serverDescriptor">
    /// An instance of <see cref="ServerDescriptor"/> that holds all the necessary information (machine name,
    /// server class, i.e. server program ID or CLSID, and server URL if relevant) to identify the server.
    /// </param>
    /// <param name="nodeDescriptor">
    /// An instance of <see cref="DANodeDescriptor"/> that holds all the necessary information (server node name,
    /// and item ID) to identify the item.
    /// </param>
    /// <returns>
    /// Item value as an array of System.Decimal values.
    /// </returns>
    /// <exception cref="System.ArgumentNullException">
    /// The value of respective argument is <b>null</b>.
    /// </exception>
    /// <exception cref="BriviNex.EasyOpc.OperationModel.OpcException">
    /// An OPC error occurred.
    /// </exception>
    /// <remarks>
    /// The data access item needs to be known, complete (i.e. &quot;initialized for use&quot;) - its item ID and the server
    /// itself known. Optionally, the protocol and network path can be specified also. The data access item will
    /// then be recognized within the OPC server. The client does not need to keep the OPC object open, or even
    /// know whether it exists - therefore you can access "orphan" items on the server for which the object doesn't exist.
    /// This routine is ideal for configuration cases where particular OPC data access items are specified as
    /// configuration parameters.
    /// </remarks>
    [Throws(typeof(ArgumentNullException))]
    [Throws(typeof(OpcException))]
    [NotNull]
    public static decimal[] ReadItemValueArrayOfDecimal([NotNull] this IEasyDAClient client,
        [NotNull] ServerDescriptor serverDescriptor, [NotNull] DANodeDescriptor nodeDescriptor)
    {
        Always.RequiresNotNull(client);
        Always.RequiresNotNull(serverDescriptor);
        Always.RequiresNotNull(nodeDescriptor);

        // The element type decimal is fixed by the type argument, and the conversion is left to
        // the generic ReadItemValue.
        return client.ReadItemValue<decimal[]>(serverDescriptor, nodeDescriptor);
    }

    /// <summary>
    /// Synchronously reads the specified OPC data access item and returns the value as an array of System.Decimal values.
    /// </summary>
    /// <param name="client">
    /// The <see cref="IEasyDAClient"/> on which this method is called.
    /// </param>
    /// <param name="serverDescriptor">
    /// An instance of <see cref="ServerDescriptor"/> that holds all the necessary information (machine name,
    /// server class, i.e. server program ID or CLSID, and server URL if relevant) to identify the server.
    /// </param>
    /// <param name="nodeDescriptor">
    /// An instance of <see cref="DANodeDescriptor"/> that holds all the necessary information (server node name,
    /// and item ID) to identify the item.
    /// </param>
    /// <param name="readParameters">
    /// An instance of <see cref="DAReadParameters"/> that controls the read operation.
    /// </param>
    /// <returns>
    /// Item value as an array of System.Decimal values.
    /// </returns>
    /// <exception cref="System.ArgumentNullException">
    /// The value of respective argument is <b>null</b>.
    /// </exception>
    /// <exception cref="BriviNex.EasyOpc.OperationModel.OpcException">
    /// An OPC error occurred.
    /// </exception>
    /// <remarks>
    /// The data access item needs to be known, complete (i.e. &quot;initialized for use&quot;) - its item ID and the server
    /// itself known. Optionally, the protocol and network path can be specified also. The data access item will
    /// then be recognized within the OPC server. The client does not need to keep the OPC object open, or even
    /// know whether it exists - therefore you can access "orphan" items on the server for which the object doesn't exist.
    /// This routine is ideal for configuration cases where particular OPC data access items are specified as
    /// configuration parameters.
    /// </remarks>
    [Throws(typeof(ArgumentNullException))]
    [Throws(typeof(OpcException))]
    [NotNull]
    public static decimal[] ReadItemValueArrayOfDecimal([NotNull] this IEasyDAClient client,
        [NotNull] ServerDescriptor serverDescriptor, [NotNull] DANodeDescriptor nodeDescriptor,
        [NotNull] DAReadParameters readParameters)
    {
        Always.RequiresNotNull(client);
        Always.RequiresNotNull(serverDescriptor);
        Always.RequiresNotNull(nodeDescriptor);
        Always.RequiresNotNull(readParameters);

        // The caller's DAReadParameters are passed through unchanged to control the read.
        return client.ReadItemValue<decimal[]>(serverDescriptor, nodeDescriptor, readParameters);
    }

    /// <summary>
    /// Synchronously reads the specified OPC data access item and returns the value as an array of System.Decimal values.
    /// </summary>
    /// <param name="client">
    /// The <see cref="IEasyDAClient"/> on which this method is called.
    /// </param>
    /// <param name="machineName">
    /// The computer name (either UNC or DNS) where the server should reside on the network.
    /// <b>null</b> means local computer.
    /// </param>
    /// <param name="serverClass">
    /// Server class (ProgID) of the OPC server.
    /// </param>
    /// <param name="itemId">
    /// The item ID on the server.
    /// </param>
    /// <returns>
    /// Item value as an array of System.Decimal values.
    /// </returns>
    /// <exception cref="System.ArgumentNullException">
    /// The value of respective argument is <b>null</b>.
    /// </exception>
    /// <exception cref="BriviNex.EasyOpc.OperationModel.OpcException">
    /// An OPC error occurred.
    /// </exception>
    /// <remarks>
    /// This method provides access to the OPC server without any preceding configuration; all necessary information
    /// is provided by the arguments of this method.
    /// </remarks>
    [Throws(typeof(ArgumentNullException))]
    [Throws(typeof(OpcException))]
    [NotNull]
    public static decimal[] ReadItemValueArrayOfDecimal([NotNull] this IEasyDAClient client,
        [NotNull] [ValueDomain(typeof(UncOrDnsComputerNameValueDomain))] string machineName, [NotNull] string serverClass, [NotNull] string itemId)
    {
        Always.RequiresNotNull(client);
        Always.RequiresNotNull(machineName);
        Always.RequiresNotNull(serverClass);
        Always.RequiresNotNull(itemId);

        // This forwards to the descriptor-based Decimal overload, using descriptors built from the
        // strings.
        return client.ReadItemValueArrayOfDecimal(new ServerDescriptor(machineName, serverClass), (DANodeDescriptor)itemId);
    }

    /// <summary>
    /// Synchronously reads the specified OPC data access item and returns the value as an array of System.Decimal values.
    /// </summary>
    /// <param name="client">
    /// The <see cref="IEasyDAClient"/> on which this method is called.
    /// </param>
    /// <param name="machineName">
    /// The computer name (either UNC or DNS) where the server should reside on the network.
    /// <b>null</b> means local computer.
    /// </param>
    /// <param name="serverClass">
    /// Server class (ProgID) of the OPC server.
    /// </param>
    /// <param name="itemId">
    /// The item ID on the server.
    /// </param>
    /// <param name="valueAge">
    /// The maximum accepted value's age in milliseconds.
    /// </param>
    /// <returns>
    /// Item value as an array of System.Decimal values.
    /// </returns>
    /// <exception cref="System.ArgumentNullException">
    /// The value of respective argument is <b>null</b>.
    /// </exception>
    /// <exception cref="BriviNex.EasyOpc.OperationModel.OpcException">
    /// An OPC error occurred.
    /// </exception>
    /// <remarks>
    /// This method provides access to the OPC server without any preceding configuration; all necessary information
    /// is provided by the arguments of this method.
    /// </remarks>
    [Throws(typeof(ArgumentNullException))]
    [Throws(typeof(ArgumentOutOfRangeException))]
    [Throws(typeof(OpcException))]
    [NotNull]
    public static decimal[] ReadItemValueArrayOfDecimal([NotNull] this IEasyDAClient client,
        [NotNull] [ValueDomain(typeof(UncOrDnsComputerNameValueDomain))] string machineName, [NotNull] string serverClass, [NotNull] string itemId, [ValueLimits(-1, Int32.MaxValue)] int valueAge)
    {
        Always.RequiresNotNull(client);
        Always.RequiresNotNull(machineName);
        Always.RequiresNotNull(serverClass);
        Always.RequiresNotNull(itemId);
        // valueAge is validated before conversion, within the declared limits of -1 to
        // Int32.MaxValue.
        DAUtilities.ValidateValueAge(valueAge, nameof(valueAge));

        // The cast turns the age in milliseconds into read parameters for the Decimal
        // read-parameters overload.
        return client.ReadItemValueArrayOfDecimal(new ServerDescriptor(machineName, serverClass), (DANodeDescriptor)itemId, (DAReadParameters)valueAge);
    }
    #endregion

    #region ReadItemValueArrayOfDouble() extensions on ServerDescriptor and DANodeDescriptor

    /// <summary>
    /// Synchronously reads the specified OPC data access item and returns the value as an array of System.Double values.
    /// </summary>
    /// <param name="client">
    /// The <see cref="IEasyDAClient"/> on which this method is called.
    /// </param>
    /// <param name="serverDescriptor">
    /// An instance of <see cref="ServerDescriptor"/> that holds all the necessary information (machine name,
    /// server class, i.e. server program ID or CLSID, and server URL if relevant) to identify the server.
    /// </param>
    /// <param name="nodeDescriptor">
    /// An instance of <see cref="DANodeDescriptor"/> that holds all the necessary information (server node name,
    /// and item ID) to identify the item.
    /// </param>
    /// <returns>
    /// Item value as an array of System.Double values.
    /// </returns>
    /// <exception cref="System.ArgumentNullException">
    /// The value of respective argument is <b>null</b>.
    /// </exception>
    /// <exception cref="BriviNex.EasyOpc.OperationModel.OpcException">
    /// An OPC error occurred.
    /// </exception>
    /// <remarks>
    /// The data access item needs to be known, complete (i.e. &quot;initialized for use&quot;) - its item ID and the server
    /// itself known. Optionally, the protocol and network path can be specified also. The data access item will
    /// then be recognized within the OPC server. The client does not need to keep the OPC object open, or even
    /// know whether it exists - therefore you can access "orphan" items on the server for which the object doesn't exist.
    /// This routine is ideal for configuration cases where particular OPC data access items are specified as
    /// configuration parameters.
    /// </remarks>
    [Throws(typeof(ArgumentNullException))]
    [Throws(typeof(OpcException))]
    [NotNull]
    public static double[] ReadItemValueArrayOfDouble([NotNull] this IEasyDAClient client,
        [NotNull] ServerDescriptor serverDescriptor, [NotNull] DANodeDescriptor nodeDescriptor)
    {
        Always.RequiresNotNull(client);
        Always.RequiresNotNull(serverDescriptor);
        Always.RequiresNotNull(nodeDescriptor);

        // The element type double is fixed by the type argument, and the conversion is left to the
        // generic ReadItemValue.
        return client.ReadItemValue<double[]>(serverDescriptor, nodeDescriptor);
    }
    #endregion
}
