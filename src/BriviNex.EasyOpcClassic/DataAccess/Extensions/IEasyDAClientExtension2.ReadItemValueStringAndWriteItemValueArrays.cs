using System;
using JetBrains.Annotations;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.ValueDomains;
using BriviNex.EasyOpc.OperationModel;


namespace BriviNex.EasyOpc.DataAccess.Extensions
{

///
/// <summary>The Type class extension to the IEasyDAClient interface.</summary>
/// 
public static partial class IEasyDAClientExtension2
{

#region Read (range operations)
    // ----------------------------------------------------------------
    // Read (range operations)
    // ----------------------------------------------------------------

#region -------------- ReadItemValueSingle
    // --------------------------------------------------------------------
    // ReadItemValueSingle
    // --------------------------------------------------------------------

#region .......... ReadItemValueSingle(machineName, serverClass, itemId...
    // --------------------------------------------
    // ReadItemValueSingle(machineName, serverClass, itemId)

    /// <summary>
    /// Reads a value of an item that is of the Single (real) data type.
    /// </summary>
    ///
    /// <param name="client">A reference to the DA client object.</param>
    /// <param name="machineName">The name of the machine to perform the operation on. See remarks for details.</param>
    /// <param name="serverClass">A prog-ID or CLSID of the server to perform the operation on.</param>
    /// <param name="itemId">The ID of the item to be read from.</param>
    ///
    [Throws(typeof(ArgumentNullException))]
    [Throws(typeof(OpcException))]
    public static float ReadItemValueSingle([NotNull] this IEasyDAClient client,
		[NotNull] [ValueDomain(typeof(UncOrDnsComputerNameValueDomain))] string machineName, [NotNull] string serverClass, [NotNull] string itemId)
    {
            // Null checks come first so a null argument fails under its own parameter name before
            // ServerDescriptor is constructed. These checks reject null only: an empty machine
            // name, server class or item ID passes through to the called overload.
            Always.RequiresNotNull(client, "client");
            Always.RequiresNotNull(machineName, "machineName");
            Always.RequiresNotNull(serverClass, "serverClass");
            Always.RequiresNotNull(itemId, "itemId");

            // Machine name and server class are combined into one ServerDescriptor, and the string
            // item ID is passed on unchanged. Any further validation or server contact happens in
            // the overload that takes the descriptor.
            return ReadItemValueSingle(client, new ServerDescriptor(machineName, serverClass), itemId);
	}

    // --------------------------------------------
    // ReadItemValueSingle(machineName, serverClass, itemId, valueAge)

    /// <summary>
    /// Reads a value of an item that is of the Single (real) data type while limiting the value age.
    /// </summary>
    ///
    /// <param name="client">A reference to the DA client object.</param>
    /// <param name="machineName">The name of the machine to perform the operation on. See remarks for details.</param>
    /// <param name="serverClass">A prog-ID or CLSID of the server to perform the operation on.</param>
    /// <param name="itemId">The ID of the item to be read from.</param>
    /// <param name="valueAge">The maximum age, in milliseconds, that the value of the requested item can have. Zero means read from the device.
    /// A negative value means read from the cache. Positive values mean that the server might return a cached value if it is not older than valueAge.</param>
    ///
    [Throws(typeof(ArgumentNullException))]
    [Throws(typeof(ArgumentOutOfRangeException))]
    [Throws(typeof(OpcException))]
    public static float ReadItemValueSingle([NotNull] this IEasyDAClient client,
		[NotNull] [ValueDomain(typeof(UncOrDnsComputerNameValueDomain))] string machineName, [NotNull] string serverClass, [NotNull] string itemId, [ValueLimits(-1, int.MaxValue)] int valueAge)
    {
            // Null checks run before the valueAge range check, so a call with both a null argument
            // and a bad age reports the null argument.
            Always.RequiresNotNull(client, "client");
            Always.RequiresNotNull(machineName, "machineName");
            Always.RequiresNotNull(serverClass, "serverClass");
            Always.RequiresNotNull(itemId, "itemId");
            // Range check on valueAge runs after the null checks and before any descriptor is
            // built, so a bad age is reported as ArgumentOutOfRangeException for "valueAge" and no
            // server work begins. The attribute limits the range to -1 through int.MaxValue. For
            // example, -1 asks for a cached value, 0 forces a device read, and 500 lets the server
            // return a cached value up to 500 ms old.
            DAUtilities.ValidateValueAge(valueAge, "valueAge");

            // valueAge is passed on unchanged after the check, so the called overload sees the
            // same -1, 0 or positive value the caller gave.
            return ReadItemValueSingle(client, new ServerDescriptor(machineName, serverClass), itemId, valueAge);
	}
#endregion

#endregion

#region -------------- ReadItemValueString
    // --------------------------------------------------------------------
    // ReadItemValueString
    // --------------------------------------------------------------------

#region .......... ReadItemValueString(TServerDescriptor,TNodeDescriptor...
    // --------------------------------------------
    // ReadItemValueString(serverDescriptor, nodeDescriptor)

    /// <summary>
    /// Reads a value of an item that is of the String data type.
    /// </summary>
    ///
    /// <param name="client">A reference to the DA client object.</param>
    /// <param name="serverDescriptor">A <see cref="ServerDescriptor"/> providing the identification of the OPC DA server.</param>
    /// <param name="nodeDescriptor">A <see cref="DANodeDescriptor"/> providing the ID of the item to be read from.</param>
    ///
    [JetBrains.Annotations.NotNull]
    [Throws(typeof(ArgumentNullException))]
    [Throws(typeof(OpcException))]
    public static string ReadItemValueString([NotNull] this IEasyDAClient client, [NotNull] ServerDescriptor serverDescriptor, [NotNull] DANodeDescriptor nodeDescriptor)
    {
            // These overloads accept prebuilt descriptors, so only null is checked here. Any
            // checks on the descriptors' contents happen elsewhere.
            Always.RequiresNotNull(client, "client");
            Always.RequiresNotNull(serverDescriptor, "serverDescriptor");
            Always.RequiresNotNull(nodeDescriptor, "nodeDescriptor");

            // The generic read is given string as the expected type. Converting the item's value
            // to string, or failing with OpcException, is left to that operation.
            return ReadItemValue<string>(client, serverDescriptor, nodeDescriptor);
	}

    // --------------------------------------------
    // ReadItemValueString(serverDescriptor, nodeDescriptor, readParameters)

    /// <summary>
    /// Reads a value of an item that is of the String data type while specifying additional parameters for the read operation.
    /// </summary>
    ///
    /// <param name="client">A reference to the DA client object.</param>
    /// <param name="serverDescriptor">A <see cref="ServerDescriptor"/> providing the identification of the OPC DA server.</param>
    /// <param name="nodeDescriptor">A <see cref="DANodeDescriptor"/> providing the ID of the item to be read from.</param>
    /// <param name="readParameters">A <see cref="DAReadParameters"/> providing the read parameters.</param>
    ///
    [JetBrains.Annotations.NotNull]
    [Throws(typeof(ArgumentNullException))]
    [Throws(typeof(OpcException))]
    public static string ReadItemValueString([NotNull] this IEasyDAClient client, [NotNull] ServerDescriptor serverDescriptor, [NotNull] DANodeDescriptor nodeDescriptor, [NotNull] DAReadParameters readParameters)
    {
            // readParameters is checked alongside the descriptors, so a null parameter object
            // fails here rather than inside the read.
            Always.RequiresNotNull(client, "client");
            Always.RequiresNotNull(serverDescriptor, "serverDescriptor");
            Always.RequiresNotNull(nodeDescriptor, "nodeDescriptor");
            Always.RequiresNotNull(readParameters, "readParameters");

            // readParameters is forwarded as given, so its settings apply to this read only.
            return ReadItemValue<string>(client, serverDescriptor, nodeDescriptor, readParameters);
	}
#endregion

#region .......... ReadItemValueString(machineName, serverClass, itemId...
    // --------------------------------------------
    // ReadItemValueString(machineName, serverClass, itemId)

    /// <summary>
    /// Reads a value of an item that is of the String data type.
    /// </summary>
    ///
    /// <param name="client">A reference to the DA client object.</param>
    /// <param name="machineName">The name of the machine to perform the operation on. See remarks for details.</param>
    /// <param name="serverClass">A prog-ID or CLSID of the server to perform the operation on.</param>
    /// <param name="itemId">The ID of the item to be read from.</param>
    ///
    [JetBrains.Annotations.NotNull]
    [Throws(typeof(ArgumentNullException))]
    [Throws(typeof(OpcException))]
    public static string ReadItemValueString([NotNull] this IEasyDAClient client,
		[NotNull] [ValueDomain(typeof(UncOrDnsComputerNameValueDomain))] string machineName, [NotNull] string serverClass, [NotNull] string itemId)
    {
            // Null checks come before the ServerDescriptor is built, so each null is reported
            // under its own name. Empty strings are not rejected here.
            Always.RequiresNotNull(client, "client");
            Always.RequiresNotNull(machineName, "machineName");
            Always.RequiresNotNull(serverClass, "serverClass");
            Always.RequiresNotNull(itemId, "itemId");

            // Machine name and server class are wrapped into a ServerDescriptor, and the call is
            // routed to the overload that takes a descriptor and a string item ID.
            return ReadItemValueString(client, new ServerDescriptor(machineName, serverClass), itemId);
	}

    // --------------------------------------------
    // ReadItemValueString(machineName, serverClass, itemId, valueAge)

    /// <summary>
    /// Reads a value of an item that is of the String data type while limiting the value age.
    /// </summary>
    ///
    /// <param name="client">A reference to the DA client object.</param>
    /// <param name="machineName">The name of the machine to perform the operation on. See remarks for details.</param>
    /// <param name="serverClass">A prog-ID or CLSID of the server to perform the operation on.</param>
    /// <param name="itemId">The ID of the item to be read from.</param>
    /// <param name="valueAge">The maximum age, in milliseconds, that the value of the requested item can have. Zero means read from the device.
    /// A negative value means read from the cache. Positive values mean that the server might return a cached value if it is not older than valueAge.</param>
    ///
    [JetBrains.Annotations.NotNull]
    [Throws(typeof(ArgumentNullException))]
    [Throws(typeof(ArgumentOutOfRangeException))]
    [Throws(typeof(OpcException))]
    public static string ReadItemValueString([NotNull] this IEasyDAClient client,
		[NotNull] [ValueDomain(typeof(UncOrDnsComputerNameValueDomain))] string machineName, [NotNull] string serverClass, [NotNull] string itemId, [ValueLimits(-1, int.MaxValue)] int valueAge)
    {
            // Null checks run before the valueAge range check, so a null argument is reported
            // first.
            Always.RequiresNotNull(client, "client");
            Always.RequiresNotNull(machineName, "machineName");
            Always.RequiresNotNull(serverClass, "serverClass");
            Always.RequiresNotNull(itemId, "itemId");
            // Range check on valueAge comes before the descriptor is built, so an age below -1
            // fails here with ArgumentOutOfRangeException. For example, 0 forces a device read and
            // 1000 accepts a cached value up to one second old.
            DAUtilities.ValidateValueAge(valueAge, "valueAge");

            // The checked valueAge is forwarded unchanged with the new descriptor.
            return ReadItemValueString(client, new ServerDescriptor(machineName, serverClass), itemId, valueAge);
	}
#endregion


#endregion

#endregion

#region Write (range operations)
    // ----------------------------------------------------------------
    // Write (range operations)
    // ----------------------------------------------------------------

#region -------------- WriteItemValueArrayOfBoolean
    // --------------------------------------------------------------------
    // WriteItemValueArrayOfBoolean
    // --------------------------------------------------------------------

#region .......... WriteItemValueArrayOfBoolean(TServerDescriptor, TNodeDescriptor...
    // --------------------------------------------
    // WriteItemValueArrayOfBoolean(serverDescriptor, nodeDescriptor, value)

    /// <summary>
    /// Writes a value to an item that is of the array of Boolean data type.
    /// </summary>
    ///
    /// <param name="client">A reference to the DA client object.</param>
    /// <param name="serverDescriptor">A <see cref="ServerDescriptor"/> providing the identification of the OPC DA server.</param>
    /// <param name="nodeDescriptor">A <see cref="DANodeDescriptor"/> providing the ID of the item to be written to.</param>
    /// <param name="value">The value to be written to the item.</param>
    ///
    [Throws(typeof(ArgumentNullException))]
    [Throws(typeof(OpcException))]
    public static void WriteItemValueArrayOfBoolean([NotNull] this IEasyDAClient client, [NotNull] ServerDescriptor serverDescriptor, [NotNull] DANodeDescriptor nodeDescriptor, [NotNull] bool[] value)
    {
            // Only the array reference is checked. An empty array is not rejected here and is
            // passed to the write as it is.
            Always.RequiresNotNull(client, "client");
            Always.RequiresNotNull(serverDescriptor, "serverDescriptor");
            Always.RequiresNotNull(nodeDescriptor, "nodeDescriptor");
            Always.RequiresNotNull(value, "value");

            // The array is handed to the general write as one value, so the item receives the
            // whole array in one operation rather than element by element.
            WriteItemValue(client, serverDescriptor, nodeDescriptor, value);
	}
#endregion

#region .......... WriteItemValueArrayOfBoolean(machineName, serverClass, itemId...
    // --------------------------------------------
    // WriteItemValueArrayOfBoolean(machineName, serverClass, itemId, value)

    /// <summary>
    /// Writes a value to an item that is of the array of Boolean data type.
    /// </summary>
    ///
    /// <param name="client">A reference to the DA client object.</param>
    /// <param name="machineName">The name of the machine to perform the operation on. See remarks for details.</param>
    /// <param name="serverClass">A prog-ID or CLSID of the server to perform the operation on.</param>
    /// <param name="itemId">The ID of the item to be written to.</param>
    /// <param name="value">The value to be written to the item.</param>
    ///
    [Throws(typeof(ArgumentNullException))]
    [Throws(typeof(OpcException))]
    public static void WriteItemValueArrayOfBoolean([NotNull] this IEasyDAClient client,
		[NotNull] [ValueDomain(typeof(UncOrDnsComputerNameValueDomain))] string machineName, [NotNull] string serverClass, [NotNull] string itemId, [NotNull] bool[] value)
    {
            // Every argument, including the array, is null-checked before the descriptor is built.
            // The overload called next checks the array again, so either entry point rejects a
            // null array.
            Always.RequiresNotNull(client, "client");
            Always.RequiresNotNull(machineName, "machineName");
            Always.RequiresNotNull(serverClass, "serverClass");
            Always.RequiresNotNull(itemId, "itemId");
            Always.RequiresNotNull(value, "value");

            // Machine name and server class are wrapped into a ServerDescriptor, and the string
            // item ID and array are forwarded unchanged.
            WriteItemValueArrayOfBoolean(client, new ServerDescriptor(machineName, serverClass), itemId, value);
	}
#endregion


#endregion

#region -------------- WriteItemValueArrayOfByte
    // --------------------------------------------------------------------
    // WriteItemValueArrayOfByte
    // --------------------------------------------------------------------

#region .......... WriteItemValueArrayOfByte(TServerDescriptor, TNodeDescriptor...
    // --------------------------------------------
    // WriteItemValueArrayOfByte(serverDescriptor, nodeDescriptor, value)

    /// <summary>
    /// Writes a value to an item that is of the array of Byte data type.
    /// </summary>
    ///
    /// <param name="client">A reference to the DA client object.</param>
    /// <param name="serverDescriptor">A <see cref="ServerDescriptor"/> providing the identification of the OPC DA server.</param>
    /// <param name="nodeDescriptor">A <see cref="DANodeDescriptor"/> providing the ID of the item to be written to.</param>
    /// <param name="value">The value to be written to the item.</param>
    ///
    [Throws(typeof(ArgumentNullException))]
    [Throws(typeof(OpcException))]
    public static void WriteItemValueArrayOfByte([NotNull] this IEasyDAClient client, [NotNull] ServerDescriptor serverDescriptor, [NotNull] DANodeDescriptor nodeDescriptor, [NotNull] byte[] value)
    {
            // Only null is rejected. An empty byte array passes to the write.
            Always.RequiresNotNull(client, "client");
            Always.RequiresNotNull(serverDescriptor, "serverDescriptor");
            Always.RequiresNotNull(nodeDescriptor, "nodeDescriptor");
            Always.RequiresNotNull(value, "value");

            // The whole byte array is passed to the general write as a single item value.
            WriteItemValue(client, serverDescriptor, nodeDescriptor, value);
	}
#endregion

#region .......... WriteItemValueArrayOfByte(machineName, serverClass, itemId...
    // --------------------------------------------
    // WriteItemValueArrayOfByte(machineName, serverClass, itemId, value)

    /// <summary>
    /// Writes a value to an item that is of the array of Byte data type.
    /// </summary>
    ///
    /// <param name="client">A reference to the DA client object.</param>
    /// <param name="machineName">The name of the machine to perform the operation on. See remarks for details.</param>
    /// <param name="serverClass">A prog-ID or CLSID of the server to perform the operation on.</param>
    /// <param name="itemId">The ID of the item to be written to.</param>
    /// <param name="value">The value to be written to the item.</param>
    ///
    [Throws(typeof(ArgumentNullException))]
    [Throws(typeof(OpcException))]
    public static void WriteItemValueArrayOfByte([NotNull] this IEasyDAClient client,
		[NotNull] [ValueDomain(typeof(UncOrDnsComputerNameValueDomain))] string machineName, [NotNull] string serverClass, [NotNull] string itemId, [NotNull] byte[] value)
    {
            // Null checks come before the descriptor is built, so each null is reported under its
            // own parameter name.
            Always.RequiresNotNull(client, "client");
            Always.RequiresNotNull(machineName, "machineName");
            Always.RequiresNotNull(serverClass, "serverClass");
            Always.RequiresNotNull(itemId, "itemId");
            Always.RequiresNotNull(value, "value");

            // The call is forwarded with a new ServerDescriptor. The array is passed along, not
            // copied here.
            WriteItemValueArrayOfByte(client, new ServerDescriptor(machineName, serverClass), itemId, value);
	}
#endregion


#endregion
#region -------------- WriteItemValueArrayOfChar
    // --------------------------------------------------------------------
    // WriteItemValueArrayOfChar
    // --------------------------------------------------------------------

#region .......... WriteItemValueArrayOfChar(TServerDescriptor, TNodeDescriptor...
    // --------------------------------------------
    // WriteItemValueArrayOfChar(serverDescriptor, nodeDescriptor, value)

    /// <summary>
    /// Writes a value to an item that is of the array of Char data type.
    /// </summary>
    ///
    /// <param name="client">A reference to the DA client object.</param>
    /// <param name="serverDescriptor">A <see cref="ServerDescriptor"/> providing the identification of the OPC DA server.</param>
    /// <param name="nodeDescriptor">A <see cref="DANodeDescriptor"/> providing the ID of the item to be written to.</param>
    /// <param name="value">The value to be written to the item.</param>
    ///
    [Throws(typeof(ArgumentNullException))]
    [Throws(typeof(OpcException))]
    public static void WriteItemValueArrayOfChar([NotNull] this IEasyDAClient client, [NotNull] ServerDescriptor serverDescriptor, [NotNull] DANodeDescriptor nodeDescriptor, [NotNull] char[] value)
    {
            // Only null is rejected. An empty char array passes to the write.
            Always.RequiresNotNull(client, "client");
            Always.RequiresNotNull(serverDescriptor, "serverDescriptor");
            Always.RequiresNotNull(nodeDescriptor, "nodeDescriptor");
            Always.RequiresNotNull(value, "value");

            // The char array is written as one item value by the general write.
            WriteItemValue(client, serverDescriptor, nodeDescriptor, value);
	}
#endregion

#region .......... WriteItemValueArrayOfChar(machineName, serverClass, itemId...
    // --------------------------------------------
    // WriteItemValueArrayOfChar(machineName, serverClass, itemId, value)

    /// <summary>
    /// Writes a value to an item that is of the array of Char data type.
    /// </summary>
    ///
    /// <param name="client">A reference to the DA client object.</param>
    /// <param name="machineName">The name of the machine to perform the operation on. See remarks for details.</param>
    /// <param name="serverClass">A prog-ID or CLSID of the server to perform the operation on.</param>
    /// <param name="itemId">The ID of the item to be written to.</param>
    /// <param name="value">The value to be written to the item.</param>
    ///
    [Throws(typeof(ArgumentNullException))]
    [Throws(typeof(OpcException))]
    public static void WriteItemValueArrayOfChar([NotNull] this IEasyDAClient client,
		[NotNull] [ValueDomain(typeof(UncOrDnsComputerNameValueDomain))] string machineName, [NotNull] string serverClass, [NotNull] string itemId, [NotNull] char[] value)
    {
            // Null checks come before the descriptor is built, so each null is reported under its
            // own parameter name.
            Always.RequiresNotNull(client, "client");
            Always.RequiresNotNull(machineName, "machineName");
            Always.RequiresNotNull(serverClass, "serverClass");
            Always.RequiresNotNull(itemId, "itemId");
            Always.RequiresNotNull(value, "value");

            // The call is forwarded with a new ServerDescriptor and the same array reference.
            WriteItemValueArrayOfChar(client, new ServerDescriptor(machineName, serverClass), itemId, value);
	}
#endregion


#endregion

#region -------------- WriteItemValueArrayOfDecimal
    // --------------------------------------------------------------------
    // WriteItemValueArrayOfDecimal
    // --------------------------------------------------------------------

#region .......... WriteItemValueArrayOfDecimal(TServerDescriptor, TNodeDescriptor...
    // --------------------------------------------
    // WriteItemValueArrayOfDecimal(serverDescriptor, nodeDescriptor, value)

    /// <summary>
    /// Writes a value to an item that is of the array of Decimal data type.
    /// </summary>
    ///
    /// <param name="client">A reference to the DA client object.</param>
    /// <param name="serverDescriptor">A <see cref="ServerDescriptor"/> providing the identification of the OPC DA server.</param>
    /// <param name="nodeDescriptor">A <see cref="DANodeDescriptor"/> providing the ID of the item to be written to.</param>
    /// <param name="value">The value to be written to the item.</param>
    ///
    [Throws(typeof(ArgumentNullException))]
    [Throws(typeof(OpcException))]
    public static void WriteItemValueArrayOfDecimal([NotNull] this IEasyDAClient client, [NotNull] ServerDescriptor serverDescriptor, [NotNull] DANodeDescriptor nodeDescriptor, [NotNull] decimal[] value)
    {
            // Only null is rejected. An empty decimal array passes to the write.
            Always.RequiresNotNull(client, "client");
            Always.RequiresNotNull(serverDescriptor, "serverDescriptor");
            Always.RequiresNotNull(nodeDescriptor, "nodeDescriptor");
            Always.RequiresNotNull(value, "value");

            // The decimal array is handed to the general write as one item value.
            WriteItemValue(client, serverDescriptor, nodeDescriptor, value);
	}
#endregion

#region .......... WriteItemValueArrayOfDecimal(machineName, serverClass, itemId...
    // --------------------------------------------
    // WriteItemValueArrayOfDecimal(machineName, serverClass, itemId, value)

    /// <summary>
    /// Writes a value to an item that is of the array of Decimal data type.
    /// </summary>
    ///
    /// <param name="client">A reference to the DA client object.</param>
    /// <param name="machineName">The name of the machine to perform the operation on. See remarks for details.</param>
    /// <param name="serverClass">A prog-ID or CLSID of the server to perform the operation on.</param>
    /// <param name="itemId">The ID of the item to be written to.</param>
    /// <param name="value">The value to be written to the item.</param>
    ///
    [Throws(typeof(ArgumentNullException))]
    [Throws(typeof(OpcException))]
    public static void WriteItemValueArrayOfDecimal([NotNull] this IEasyDAClient client,
		[NotNull] [ValueDomain(typeof(UncOrDnsComputerNameValueDomain))] string machineName, [NotNull] string serverClass, [NotNull] string itemId, [NotNull] decimal[] value)
    {
            // Null checks come before the descriptor is built, so each null is reported under its
            // own parameter name.
            Always.RequiresNotNull(client, "client");
            Always.RequiresNotNull(machineName, "machineName");
            Always.RequiresNotNull(serverClass, "serverClass");
            Always.RequiresNotNull(itemId, "itemId");
            Always.RequiresNotNull(value, "value");

            // The call is forwarded with a new ServerDescriptor and the same array reference.
            WriteItemValueArrayOfDecimal(client, new ServerDescriptor(machineName, serverClass), itemId, value);
	}
#endregion


#endregion

#region -------------- WriteItemValueArrayOfDouble
    // --------------------------------------------------------------------
    // WriteItemValueArrayOfDouble
    // --------------------------------------------------------------------

#region .......... WriteItemValueArrayOfDouble(TServerDescriptor, TNodeDescriptor...
    // --------------------------------------------
    // WriteItemValueArrayOfDouble(serverDescriptor, nodeDescriptor, value)

    /// <summary>
    /// Writes a value to an item that is of the array of Double data type.
    /// </summary>
    ///
    /// <param name="client">A reference to the DA client object.</param>
    /// <param name="serverDescriptor">A <see cref="ServerDescriptor"/> providing the identification of the OPC DA server.</param>
    /// <param name="nodeDescriptor">A <see cref="DANodeDescriptor"/> providing the ID of the item to be written to.</param>
    /// <param name="value">The value to be written to the item.</param>
    ///
    [Throws(typeof(ArgumentNullException))]
    [Throws(typeof(OpcException))]
    public static void WriteItemValueArrayOfDouble([NotNull] this IEasyDAClient client, [NotNull] ServerDescriptor serverDescriptor, [NotNull] DANodeDescriptor nodeDescriptor, [NotNull] double[] value)
    {
            // Only null is rejected. An empty double array passes to the write.
            Always.RequiresNotNull(client, "client");
            Always.RequiresNotNull(serverDescriptor, "serverDescriptor");
            Always.RequiresNotNull(nodeDescriptor, "nodeDescriptor");
            Always.RequiresNotNull(value, "value");

            // The double array is written as one item value by the general write.
            WriteItemValue(client, serverDescriptor, nodeDescriptor, value);
	}
#endregion

#region .......... WriteItemValueArrayOfDouble(machineName, serverClass, itemId...
    // --------------------------------------------
    // WriteItemValueArrayOfDouble(machineName, serverClass, itemId, value)

    /// <summary>
    /// Writes a value to an item that is of the array of Double data type.
    /// </summary>
    ///
    /// <param name="client">A reference to the DA client object.</param>
    /// <param name="machineName">The name of the machine to perform the operation on. See remarks for details.</param>
    /// <param name="serverClass">A prog-ID or CLSID of the server to perform the operation on.</param>
    /// <param name="itemId">The ID of the item to be written to.</param>
    /// <param name="value">The value to be written to the item.</param>
    ///
    [Throws(typeof(ArgumentNullException))]
    [Throws(typeof(OpcException))]
    public static void WriteItemValueArrayOfDouble([NotNull] this IEasyDAClient client,
		[NotNull] [ValueDomain(typeof(UncOrDnsComputerNameValueDomain))] string machineName, [NotNull] string serverClass, [NotNull] string itemId, [NotNull] double[] value)
    {
            // Null checks come before the descriptor is built, so each null is reported under its
            // own parameter name.
            Always.RequiresNotNull(client, "client");
            Always.RequiresNotNull(machineName, "machineName");
            Always.RequiresNotNull(serverClass, "serverClass");
            Always.RequiresNotNull(itemId, "itemId");
            Always.RequiresNotNull(value, "value");

            // The call is forwarded with a new ServerDescriptor and the same array reference.
            WriteItemValueArrayOfDouble(client, new ServerDescriptor(machineName, serverClass), itemId, value);
	}
#endregion


#endregion

#region -------------- WriteItemValueArrayOfInt16
    // --------------------------------------------------------------------
    // WriteItemValueArrayOfInt16
    // --------------------------------------------------------------------

#region .......... WriteItemValueArrayOfInt16(TServerDescriptor, TNodeDescriptor...
    // --------------------------------------------
    // WriteItemValueArrayOfInt16(serverDescriptor, nodeDescriptor, value)

    /// <summary>
    /// Writes a value to an item that is of the array of Int16 data type.
    /// </summary>
    ///
    /// <param name="client">A reference to the DA client object.</param>
    /// <param name="serverDescriptor">A <see cref="ServerDescriptor"/> providing the identification of the OPC DA server.</param>
    /// <param name="nodeDescriptor">A <see cref="DANodeDescriptor"/> providing the ID of the item to be written to.</param>
    /// <param name="value">The value to be written to the item.</param>
    ///
    [Throws(typeof(ArgumentNullException))]
    [Throws(typeof(OpcException))]
    public static void WriteItemValueArrayOfInt16([NotNull] this IEasyDAClient client, [NotNull] ServerDescriptor serverDescriptor, [NotNull] DANodeDescriptor nodeDescriptor, [NotNull] short[] value)
    {
            // Only null is rejected. An empty short array passes to the write.
            Always.RequiresNotNull(client, "client");
            Always.RequiresNotNull(serverDescriptor, "serverDescriptor");
            Always.RequiresNotNull(nodeDescriptor, "nodeDescriptor");
            Always.RequiresNotNull(value, "value");

            // The short array is written as one item value by the general write.
            WriteItemValue(client, serverDescriptor, nodeDescriptor, value);
	}
#endregion

#region .......... WriteItemValueArrayOfInt16(machineName, serverClass, itemId...
    // --------------------------------------------
    // WriteItemValueArrayOfInt16(machineName, serverClass, itemId, value)

    /// <summary>
    /// Writes a value to an item that is of the array of Int16 data type.
    /// </summary>
    ///
    /// <param name="client">A reference to the DA client object.</param>
    /// <param name="machineName">The name of the machine to perform the operation on. See remarks for details.</param>
    /// <param name="serverClass">A prog-ID or CLSID of the server to perform the operation on.</param>
    /// <param name="itemId">The ID of the item to be written to.</param>
    /// <param name="value">The value to be written to the item.</param>
    ///
    [Throws(typeof(ArgumentNullException))]
    [Throws(typeof(OpcException))]
    public static void WriteItemValueArrayOfInt16([NotNull] this IEasyDAClient client,
		[NotNull] [ValueDomain(typeof(UncOrDnsComputerNameValueDomain))] string machineName, [NotNull] string serverClass, [NotNull] string itemId, [NotNull] short[] value)
    {
            // Null checks come before the descriptor is built, so each null is reported under its
            // own parameter name.
            Always.RequiresNotNull(client, "client");
            Always.RequiresNotNull(machineName, "machineName");
            Always.RequiresNotNull(serverClass, "serverClass");
            Always.RequiresNotNull(itemId, "itemId");
            Always.RequiresNotNull(value, "value");

            // The call is forwarded with a new ServerDescriptor and the same array reference.
            WriteItemValueArrayOfInt16(client, new ServerDescriptor(machineName, serverClass), itemId, value);
	}
#endregion


#endregion

#region -------------- WriteItemValueArrayOfInt32
    // --------------------------------------------------------------------
    // WriteItemValueArrayOfInt32
    // --------------------------------------------------------------------

#region .......... WriteItemValueArrayOfInt32(TServerDescriptor, TNodeDescriptor...
    // --------------------------------------------
    // WriteItemValueArrayOfInt32(serverDescriptor, nodeDescriptor, value)

    /// <summary>
    /// Writes a value to an item that is of the array of Int32 data type.
    /// </summary>
    ///
    /// <param name="client">A reference to the DA client object.</param>
    /// <param name="serverDescriptor">A <see cref="ServerDescriptor"/> providing the identification of the OPC DA server.</param>
    /// <param name="nodeDescriptor">A <see cref="DANodeDescriptor"/> providing the ID of the item to be written to.</param>
    /// <param name="value">The value to be written to the item.</param>
    ///
    [Throws(typeof(ArgumentNullException))]
    [Throws(typeof(OpcException))]
    public static void WriteItemValueArrayOfInt32([NotNull] this IEasyDAClient client, [NotNull] ServerDescriptor serverDescriptor, [NotNull] DANodeDescriptor nodeDescriptor, [NotNull] int[] value)
    {
            // Only null is rejected. An empty int array passes to the write.
            Always.RequiresNotNull(client, "client");
            Always.RequiresNotNull(serverDescriptor, "serverDescriptor");
            Always.RequiresNotNull(nodeDescriptor, "nodeDescriptor");
            Always.RequiresNotNull(value, "value");

            // The int array is written as one item value by the general write.
            WriteItemValue(client, serverDescriptor, nodeDescriptor, value);
	}
#endregion

#region .......... WriteItemValueArrayOfInt32(machineName, serverClass, itemId...
    // --------------------------------------------
    // WriteItemValueArrayOfInt32(machineName, serverClass, itemId, value)

    /// <summary>
    /// Writes a value to an item that is of the array of Int32 data type.
    /// </summary>
    ///
    /// <param name="client">A reference to the DA client object.</param>
    /// <param name="machineName">The name of the machine to perform the operation on. See remarks for details.</param>
    /// <param name="serverClass">A prog-ID or CLSID of the server to perform the operation on.</param>
    /// <param name="itemId">The ID of the item to be written to.</param>
    /// <param name="value">The value to be written to the item.</param>
    ///
    [Throws(typeof(ArgumentNullException))]
    [Throws(typeof(OpcException))]
    public static void WriteItemValueArrayOfInt32([NotNull] this IEasyDAClient client,
		[NotNull] [ValueDomain(typeof(UncOrDnsComputerNameValueDomain))] string machineName, [NotNull] string serverClass, [NotNull] string itemId, [NotNull] int[] value)
    {
            // Null checks come before the descriptor is built, so each null is reported under its
            // own parameter name.
            Always.RequiresNotNull(client, "client");
            Always.RequiresNotNull(machineName, "machineName");
            Always.RequiresNotNull(serverClass, "serverClass");
            Always.RequiresNotNull(itemId, "itemId");
            Always.RequiresNotNull(value, "value");

            // The call is forwarded with a new ServerDescriptor and the same array reference.
            WriteItemValueArrayOfInt32(client, new ServerDescriptor(machineName, serverClass), itemId, value);
	}
#endregion


#endregion

#region -------------- WriteItemValueArrayOfInt64
    // --------------------------------------------------------------------
    // WriteItemValueArrayOfInt64
    // --------------------------------------------------------------------

#region .......... WriteItemValueArrayOfInt64(TServerDescriptor, TNodeDescriptor...
    // --------------------------------------------
    // WriteItemValueArrayOfInt64(serverDescriptor, nodeDescriptor, value)

    /// <summary>
    /// Writes a value to an item that is of the array of Int64 data type.
    /// </summary>
    ///
    /// <param name="client">A reference to the DA client object.</param>
    /// <param name="serverDescriptor">A <see cref="ServerDescriptor"/> providing the identification of the OPC DA server.</param>
    /// <param name="nodeDescriptor">A <see cref="DANodeDescriptor"/> providing the ID of the item to be written to.</param>
    /// <param name="value">The value to be written to the item.</param>
    ///
    [Throws(typeof(ArgumentNullException))]
    [Throws(typeof(OpcException))]
    public static void WriteItemValueArrayOfInt64([NotNull] this IEasyDAClient client, [NotNull] ServerDescriptor serverDescriptor, [NotNull] DANodeDescriptor nodeDescriptor, [NotNull] long[] value)
    {
            // Only null is rejected. An empty long array passes to the write.
            Always.RequiresNotNull(client, "client");
            Always.RequiresNotNull(serverDescriptor, "serverDescriptor");
            Always.RequiresNotNull(nodeDescriptor, "nodeDescriptor");
            Always.RequiresNotNull(value, "value");

            // The long array is written as one item value by the general write.
            WriteItemValue(client, serverDescriptor, nodeDescriptor, value);
	}
#endregion

#region .......... WriteItemValueArrayOfInt64(machineName, serverClass, itemId...
    // --------------------------------------------
    // WriteItemValueArrayOfInt64(machineName, serverClass, itemId, value)

    /// <summary>
    /// Writes a value to an item that is of the array of Int64 data type.
    /// </summary>
    ///
    /// <param name="client">A reference to the DA client object.</param>
    /// <param name="machineName">The name of the machine to perform the operation on. See remarks for details.</param>
    /// <param name="serverClass">A prog-ID or CLSID of the server to perform the operation on.</param>
    /// <param name="itemId">The ID of the item to be written to.</param>
    /// <param name="value">The value to be written to the item.</param>
    ///
    [Throws(typeof(ArgumentNullException))]
    [Throws(typeof(OpcException))]
    public static void WriteItemValueArrayOfInt64([NotNull] this IEasyDAClient client,
		[NotNull] [ValueDomain(typeof(UncOrDnsComputerNameValueDomain))] string machineName, [NotNull] string serverClass, [NotNull] string itemId, [NotNull] long[] value)
    {
            // Null checks come before the descriptor is built, so each null is reported under its
            // own parameter name.
            Always.RequiresNotNull(client, "client");
            Always.RequiresNotNull(machineName, "machineName");
            Always.RequiresNotNull(serverClass, "serverClass");
            Always.RequiresNotNull(itemId, "itemId");
            Always.RequiresNotNull(value, "value");

            // The call is forwarded with a new ServerDescriptor and the same array reference.
            WriteItemValueArrayOfInt64(client, new ServerDescriptor(machineName, serverClass), itemId, value);
	}
#endregion


#endregion

#region -------------- WriteItemValueArrayOfSingle
    // --------------------------------------------------------------------
    // WriteItemValueArrayOfSingle
    // --------------------------------------------------------------------

#region .......... WriteItemValueArrayOfSingle(TServerDescriptor, TNodeDescriptor...
    // --------------------------------------------
    // WriteItemValueArrayOfSingle(serverDescriptor, nodeDescriptor, value)

    /// <summary>
    /// Writes a value to an item that is of the array of Single data type.
    /// </summary>
    ///
    /// <param name="client">A reference to the DA client object.</param>
    /// <param name="serverDescriptor">A <see cref="ServerDescriptor"/> providing the identification of the OPC DA server.</param>
    /// <param name="nodeDescriptor">A <see cref="DANodeDescriptor"/> providing the ID of the item to be written to.</param>
    /// <param name="value">The value to be written to the item.</param>
    ///
    [Throws(typeof(ArgumentNullException))]
    [Throws(typeof(OpcException))]
    public static void WriteItemValueArrayOfSingle([NotNull] this IEasyDAClient client, [NotNull] ServerDescriptor serverDescriptor, [NotNull] DANodeDescriptor nodeDescriptor, [NotNull] float[] value)
    {
            // Only null is rejected. An empty float array passes to the write.
            Always.RequiresNotNull(client, "client");
            Always.RequiresNotNull(serverDescriptor, "serverDescriptor");
            Always.RequiresNotNull(nodeDescriptor, "nodeDescriptor");
            Always.RequiresNotNull(value, "value");

            // The float array is written as one item value by the general write.
            WriteItemValue(client, serverDescriptor, nodeDescriptor, value);
	}
#endregion


#endregion

#endregion

}

}
