using System;
using JetBrains.Annotations;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.ValueDomains;
using BriviNex.EasyOpc.OperationModel;

namespace BriviNex.EasyOpc.DataAccess.Extensions;

/// <summary>
/// Provides extension methods for the interface <see cref="IEasyDAClient"/> that are not included in the interface.
/// </summary>
public static partial class IEasyDAClientExtension2
{
    #region Write item "All" scalar values

    #region Write item "All" one-dimensional array values (Array of Element<T>)

    /// <summary>
    /// Writes a value of item.
    /// </summary>
    /// <param name="client">The client object on which this operation is performed.</param>
    /// <param name="machineName">Name of the machine (<c>UNC</c> or <c>DNS</c>) where OPC DA server is running.</param>
    /// <param name="serverClass">Class of the server.</param>
    /// <param name="itemId">Id of item to write a value of.</param>
    /// <param name="value">Value to be written for the item.</param>
    /// <exception cref="OpcException">An OPC exception occurred.</exception>
    /// <preliminary/>
    [Throws(typeof(OpcException))]
    [Throws(typeof(ArgumentNullException))]
    public static void WriteItemValueArrayOfSingle([NotNull] this IEasyDAClient client,
        [NotNull] [ValueDomain(typeof(UncOrDnsComputerNameValueDomain))] string machineName,
        [NotNull] string serverClass, [NotNull] string itemId, [NotNull] float[] value)
    {
        // These checks run first and in parameter order, so the first null argument is the one
        // reported, and nothing is sent to the server when any argument is missing.
        Always.RequiresNotNull(client, nameof(client));
        Always.RequiresNotNull(machineName, nameof(machineName));
        Always.RequiresNotNull(serverClass, nameof(serverClass));
        Always.RequiresNotNull(itemId, nameof(itemId));
        Always.RequiresNotNull(value, nameof(value));

        // The descriptor is built only after every argument has passed its check, so the
        // ServerDescriptor constructor never receives a null machine name or server class.
        client.WriteItemValueArrayOfSingle(new ServerDescriptor(machineName, serverClass), itemId, value);
    }

    /// <summary>
    /// Writes a value of item.
    /// </summary>
    /// <param name="client">The client object on which this operation is performed.</param>
    /// <param name="serverDescriptor">The descriptor that uniquely identifies the server.</param>
    /// <param name="nodeDescriptor">The descriptor that uniquely identifies the item.</param>
    /// <param name="value">Value to be written for the item.</param>
    /// <exception cref="OpcException">An OPC exception occurred.</exception>
    /// <preliminary/>
    [Throws(typeof(OpcException))]
    [Throws(typeof(ArgumentNullException))]
    public static void WriteItemValueArrayOfIntPtr([NotNull] this IEasyDAClient client,
        [NotNull] ServerDescriptor serverDescriptor, [NotNull] DANodeDescriptor nodeDescriptor, [NotNull] IntPtr[] value)
    {
        Always.RequiresNotNull(client, nameof(client));
        Always.RequiresNotNull(serverDescriptor, nameof(serverDescriptor));
        Always.RequiresNotNull(nodeDescriptor, nameof(nodeDescriptor));
        Always.RequiresNotNull(value, nameof(value));

        // The array reaches WriteItemValue with the element type fixed by this method's signature.
        // Each IntPtr is 4 bytes in a 32-bit process and 8 bytes in a 64-bit one, so the same
        // array can reach the server with a different element width depending on the process.
        client.WriteItemValue(serverDescriptor, nodeDescriptor, value);
    }

    /// <summary>
    /// Writes a value of item.
    /// </summary>
    /// <param name="client">The client object on which this operation is performed.</param>
    /// <param name="machineName">Name of the machine (<c>UNC</c> or <c>DNS</c>) where OPC DA server is running.</param>
    /// <param name="serverClass">Class of the server.</param>
    /// <param name="itemId">Id of item to write a value of.</param>
    /// <param name="value">Value to be written for the item.</param>
    /// <exception cref="OpcException">An OPC exception occurred.</exception>
    /// <preliminary/>
    [Throws(typeof(OpcException))]
    [Throws(typeof(ArgumentNullException))]
    public static void WriteItemValueArrayOfIntPtr([NotNull] this IEasyDAClient client,
        [NotNull]  [ValueDomain(typeof(UncOrDnsComputerNameValueDomain))] string machineName,
        [NotNull] string serverClass, [NotNull] string itemId, [NotNull] IntPtr[] value)
    {
        Always.RequiresNotNull(client, nameof(client));
        Always.RequiresNotNull(machineName, nameof(machineName));
        Always.RequiresNotNull(serverClass, nameof(serverClass));
        Always.RequiresNotNull(itemId, nameof(itemId));
        Always.RequiresNotNull(value, nameof(value));

        // Wraps the machine name and server class in a descriptor and forwards to the descriptor
        // overload, which repeats the null checks.
        client.WriteItemValueArrayOfIntPtr(new ServerDescriptor(machineName, serverClass), itemId, value);
    }

    /// <summary>
    /// Writes a value of item.
    /// </summary>
    /// <param name="client">The client object on which this operation is performed.</param>
    /// <param name="serverDescriptor">The descriptor that uniquely identifies the server.</param>
    /// <param name="nodeDescriptor">The descriptor that uniquely identifies the item.</param>
    /// <param name="value">Value to be written for the item.</param>
    /// <exception cref="OpcException">An OPC exception occurred.</exception>
    /// <preliminary/>
    [Throws(typeof(OpcException))]
    [Throws(typeof(ArgumentNullException))]
    public static void WriteItemValueArrayOfString([NotNull] this IEasyDAClient client,
        [NotNull] ServerDescriptor serverDescriptor, [NotNull] DANodeDescriptor nodeDescriptor, [NotNull] [ItemNotNull] string[] value)
    {
        Always.RequiresNotNull(client, nameof(client));
        Always.RequiresNotNull(serverDescriptor, nameof(serverDescriptor));
        Always.RequiresNotNull(nodeDescriptor, nameof(nodeDescriptor));
        // Every element is checked as well as the array, so one null entry such as { "a", null }
        // rejects the whole write before anything is sent. An empty array passes and is forwarded
        // as is.
        Always.RequiresAllNotNull(value, nameof(value));

        client.WriteItemValue(serverDescriptor, nodeDescriptor, value);
    }

    /// <summary>
    /// Writes a value of item.
    /// </summary>
    /// <param name="client">The client object on which this operation is performed.</param>
    /// <param name="machineName">Name of the machine (<c>UNC</c> or <c>DNS</c>) where OPC DA server is running.</param>
    /// <param name="serverClass">Class of the server.</param>
    /// <param name="itemId">Id of item to write a value of.</param>
    /// <param name="value">Value to be written for the item.</param>
    /// <exception cref="OpcException">An OPC exception occurred.</exception>
    /// <preliminary/>
    [Throws(typeof(OpcException))]
    [Throws(typeof(ArgumentNullException))]
    public static void WriteItemValueArrayOfString([NotNull] this IEasyDAClient client,
        [NotNull] [ValueDomain(typeof(UncOrDnsComputerNameValueDomain))] string machineName,
        [NotNull] string serverClass, [NotNull] string itemId, [NotNull] [ItemNotNull] string[] value)
    {
        Always.RequiresNotNull(client, nameof(client));
        Always.RequiresNotNull(machineName, nameof(machineName));
        Always.RequiresNotNull(serverClass, nameof(serverClass));
        Always.RequiresNotNull(itemId, nameof(itemId));
        // Element checks run here as well, so a null entry fails with this method's parameter name
        // before a server descriptor is built. An empty array is accepted.
        Always.RequiresAllNotNull(value, nameof(value));

        // Delegates to the descriptor overload of the same name, which repeats the element check.
        // Both checks must stay consistent if either rule changes.
        client.WriteItemValueArrayOfString(new ServerDescriptor(machineName, serverClass), itemId, value);
    }

    #endregion

    #region Write item "All" scalar values of specific type

    /// <summary>
    /// Writes a value of item.
    /// </summary>
    /// <param name="client">The client object on which this operation is performed.</param>
    /// <param name="serverDescriptor">The descriptor that uniquely identifies the server.</param>
    /// <param name="nodeDescriptor">The descriptor that uniquely identifies the item.</param>
    /// <param name="value">Value to be written for the item.</param>
    /// <exception cref="OpcException">An OPC exception occurred.</exception>
    /// <preliminary/>
    [Throws(typeof(OpcException))]
    [Throws(typeof(ArgumentNullException))]
    public static void WriteItemValueBoolean([NotNull] this IEasyDAClient client,
        [NotNull] ServerDescriptor serverDescriptor, [NotNull] DANodeDescriptor nodeDescriptor, bool value)
    {
        // No check on the value is needed for this and the other scalar overloads, because bool
        // and the numeric types cannot be null.
        Always.RequiresNotNull(client, nameof(client));
        Always.RequiresNotNull(serverDescriptor, nameof(serverDescriptor));
        Always.RequiresNotNull(nodeDescriptor, nameof(nodeDescriptor));

        // Passing the value through a parameter of a fixed type keeps its static type as declared
        // here. A flag therefore reaches WriteItemValue as a bool, not as a number.
        client.WriteItemValue(serverDescriptor, nodeDescriptor, value);
    }

    /// <summary>
    /// Writes a value of item.
    /// </summary>
    /// <param name="client">The client object on which this operation is performed.</param>
    /// <param name="machineName">Name of the machine (<c>UNC</c> or <c>DNS</c>) where OPC DA server is running.</param>
    /// <param name="serverClass">Class of the server.</param>
    /// <param name="itemId">Id of item to write a value of.</param>
    /// <param name="value">Value to be written for the item.</param>
    /// <exception cref="OpcException">An OPC exception occurred.</exception>
    /// <preliminary/>
    [Throws(typeof(OpcException))]
    [Throws(typeof(ArgumentNullException))]
    public static void WriteItemValueBoolean([NotNull] this IEasyDAClient client,
        [NotNull]  [ValueDomain(typeof(UncOrDnsComputerNameValueDomain))] string machineName,
        [NotNull] string serverClass, [NotNull] string itemId, bool value)
    {
        Always.RequiresNotNull(client, nameof(client));
        Always.RequiresNotNull(machineName, nameof(machineName));
        Always.RequiresNotNull(serverClass, nameof(serverClass));
        Always.RequiresNotNull(itemId, nameof(itemId));

        // Forwards to the descriptor overload. The machine name and server class reach it only
        // after the null checks above.
        client.WriteItemValueBoolean(new ServerDescriptor(machineName, serverClass), itemId, value);
    }

    /// <summary>
    /// Writes a value of item.
    /// </summary>
    /// <param name="client">The client object on which this operation is performed.</param>
    /// <param name="serverDescriptor">The descriptor that uniquely identifies the server.</param>
    /// <param name="nodeDescriptor">The descriptor that uniquely identifies the item.</param>
    /// <param name="value">Value to be written for the item.</param>
    /// <exception cref="OpcException">An OPC exception occurred.</exception>
    /// <preliminary/>
    [Throws(typeof(OpcException))]
    [Throws(typeof(ArgumentNullException))]
    public static void WriteItemValueByte([NotNull] this IEasyDAClient client,
        [NotNull] ServerDescriptor serverDescriptor, [NotNull] DANodeDescriptor nodeDescriptor, byte value)
    {
        Always.RequiresNotNull(client, nameof(client));
        Always.RequiresNotNull(serverDescriptor, nameof(serverDescriptor));
        Always.RequiresNotNull(nodeDescriptor, nameof(nodeDescriptor));

        // The value stays a byte here. For example, writing 5 through this method passes a byte
        // with value 5, whereas a bare literal 5 passed elsewhere would be an int.
        client.WriteItemValue(serverDescriptor, nodeDescriptor, value);
    }

    /// <summary>
    /// Writes a value of item.
    /// </summary>
    /// <param name="client">The client object on which this operation is performed.</param>
    /// <param name="machineName">Name of the machine (<c>UNC</c> or <c>DNS</c>) where OPC DA server is running.</param>
    /// <param name="serverClass">Class of the server.</param>
    /// <param name="itemId">Id of item to write a value of.</param>
    /// <param name="value">Value to be written for the item.</param>
    /// <exception cref="OpcException">An OPC exception occurred.</exception>
    /// <preliminary/>
    [Throws(typeof(OpcException))]
    [Throws(typeof(ArgumentNullException))]
    public static void WriteItemValueByte([NotNull] this IEasyDAClient client,
        [NotNull]  [ValueDomain(typeof(UncOrDnsComputerNameValueDomain))] string machineName,
        [NotNull] string serverClass, [NotNull] string itemId, byte value)
    {
        Always.RequiresNotNull(client, nameof(client));
        Always.RequiresNotNull(machineName, nameof(machineName));
        Always.RequiresNotNull(serverClass, nameof(serverClass));
        Always.RequiresNotNull(itemId, nameof(itemId));

        // Same pattern as the other machine and class overloads: check every reference argument,
        // then build the descriptor and delegate.
        client.WriteItemValueByte(new ServerDescriptor(machineName, serverClass), itemId, value);
    }

    /// <summary>
    /// Writes a value of item.
    /// </summary>
    /// <param name="client">The client object on which this operation is performed.</param>
    /// <param name="serverDescriptor">The descriptor that uniquely identifies the server.</param>
    /// <param name="nodeDescriptor">The descriptor that uniquely identifies the item.</param>
    /// <param name="value">Value to be written for the item.</param>
    /// <exception cref="OpcException">An OPC exception occurred.</exception>
    /// <preliminary/>
    [Throws(typeof(OpcException))]
    [Throws(typeof(ArgumentNullException))]
    public static void WriteItemValueChar([NotNull] this IEasyDAClient client,
        [NotNull] ServerDescriptor serverDescriptor, [NotNull] DANodeDescriptor nodeDescriptor, char value)
    {
        Always.RequiresNotNull(client, nameof(client));
        Always.RequiresNotNull(serverDescriptor, nameof(serverDescriptor));
        Always.RequiresNotNull(nodeDescriptor, nameof(nodeDescriptor));

        // A char is a single UTF-16 code unit. It is passed as a char, not converted to a
        // one-character string.
        client.WriteItemValue(serverDescriptor, nodeDescriptor, value);
    }

    /// <summary>
    /// Writes a value of item.
    /// </summary>
    /// <param name="client">The client object on which this operation is performed.</param>
    /// <param name="machineName">Name of the machine (<c>UNC</c> or <c>DNS</c>) where OPC DA server is running.</param>
    /// <param name="serverClass">Class of the server.</param>
    /// <param name="itemId">Id of item to write a value of.</param>
    /// <param name="value">Value to be written for the item.</param>
    /// <exception cref="OpcException">An OPC exception occurred.</exception>
    /// <preliminary/>
    [Throws(typeof(OpcException))]
    [Throws(typeof(ArgumentNullException))]
    public static void WriteItemValueChar([NotNull] this IEasyDAClient client,
        [NotNull]  [ValueDomain(typeof(UncOrDnsComputerNameValueDomain))] string machineName,
        [NotNull] string serverClass, [NotNull] string itemId, char value)
    {
        Always.RequiresNotNull(client, nameof(client));
        Always.RequiresNotNull(machineName, nameof(machineName));
        Always.RequiresNotNull(serverClass, nameof(serverClass));
        Always.RequiresNotNull(itemId, nameof(itemId));

        client.WriteItemValueChar(new ServerDescriptor(machineName, serverClass), itemId, value);
    }

    /// <summary>
    /// Writes a value of item.
    /// </summary>
    /// <param name="client">The client object on which this operation is performed.</param>
    /// <param name="serverDescriptor">The descriptor that uniquely identifies the server.</param>
    /// <param name="nodeDescriptor">The descriptor that uniquely identifies the item.</param>
    /// <param name="value">Value to be written for the item.</param>
    /// <exception cref="OpcException">An OPC exception occurred.</exception>
    /// <preliminary/>
    [Throws(typeof(OpcException))]
    [Throws(typeof(ArgumentNullException))]
    public static void WriteItemValueDecimal([NotNull] this IEasyDAClient client,
        [NotNull] ServerDescriptor serverDescriptor, [NotNull] DANodeDescriptor nodeDescriptor, decimal value)
    {
        Always.RequiresNotNull(client, nameof(client));
        Always.RequiresNotNull(serverDescriptor, nameof(serverDescriptor));
        Always.RequiresNotNull(nodeDescriptor, nameof(nodeDescriptor));

        // The decimal goes through unchanged. Any narrowing to a type the server accepts happens
        // beyond this method.
        client.WriteItemValue(serverDescriptor, nodeDescriptor, value);
    }

    /// <summary>
    /// Writes a value of item.
    /// </summary>
    /// <param name="client">The client object on which this operation is performed.</param>
    /// <param name="machineName">Name of the machine (<c>UNC</c> or <c>DNS</c>) where OPC DA server is running.</param>
    /// <param name="serverClass">Class of the server.</param>
    /// <param name="itemId">Id of item to write a value of.</param>
    /// <param name="value">Value to be written for the item.</param>
    /// <exception cref="OpcException">An OPC exception occurred.</exception>
    /// <preliminary/>
    [Throws(typeof(OpcException))]
    [Throws(typeof(ArgumentNullException))]
    public static void WriteItemValueDecimal([NotNull] this IEasyDAClient client,
        [NotNull]  [ValueDomain(typeof(UncOrDnsComputerNameValueDomain))] string machineName,
        [NotNull] string serverClass, [NotNull] string itemId, decimal value)
    {
        Always.RequiresNotNull(client, nameof(client));
        Always.RequiresNotNull(machineName, nameof(machineName));
        Always.RequiresNotNull(serverClass, nameof(serverClass));
        Always.RequiresNotNull(itemId, nameof(itemId));

        client.WriteItemValueDecimal(new ServerDescriptor(machineName, serverClass), itemId, value);
    }

    /// <summary>
    /// Writes a value of item.
    /// </summary>
    /// <param name="client">The client object on which this operation is performed.</param>
    /// <param name="serverDescriptor">The descriptor that uniquely identifies the server.</param>
    /// <param name="nodeDescriptor">The descriptor that uniquely identifies the item.</param>
    /// <param name="value">Value to be written for the item.</param>
    /// <exception cref="OpcException">An OPC exception occurred.</exception>
    /// <preliminary/>
    [Throws(typeof(OpcException))]
    [Throws(typeof(ArgumentNullException))]
    public static void WriteItemValueDouble([NotNull] this IEasyDAClient client,
        [NotNull] ServerDescriptor serverDescriptor, [NotNull] DANodeDescriptor nodeDescriptor, double value)
    {
        Always.RequiresNotNull(client, nameof(client));
        Always.RequiresNotNull(serverDescriptor, nameof(serverDescriptor));
        Always.RequiresNotNull(nodeDescriptor, nameof(nodeDescriptor));

        // The double is passed as is, including NaN and the infinities, which are not rejected
        // here.
        client.WriteItemValue(serverDescriptor, nodeDescriptor, value);
    }

    /// <summary>
    /// Writes a value of item.
    /// </summary>
    /// <param name="client">The client object on which this operation is performed.</param>
    /// <param name="machineName">Name of the machine (<c>UNC</c> or <c>DNS</c>) where OPC DA server is running.</param>
    /// <param name="serverClass">Class of the server.</param>
    /// <param name="itemId">Id of item to write a value of.</param>
    /// <param name="value">Value to be written for the item.</param>
    /// <exception cref="OpcException">An OPC exception occurred.</exception>
    /// <preliminary/>
    [Throws(typeof(OpcException))]
    [Throws(typeof(ArgumentNullException))]
    public static void WriteItemValueDouble([NotNull] this IEasyDAClient client,
        [NotNull]  [ValueDomain(typeof(UncOrDnsComputerNameValueDomain))] string machineName,
        [NotNull] string serverClass, [NotNull] string itemId, double value)
    {
        Always.RequiresNotNull(client, nameof(client));
        Always.RequiresNotNull(machineName, nameof(machineName));
        Always.RequiresNotNull(serverClass, nameof(serverClass));
        Always.RequiresNotNull(itemId, nameof(itemId));

        client.WriteItemValueDouble(new ServerDescriptor(machineName, serverClass), itemId, value);
    }

    /// <summary>
    /// Writes a value of item.
    /// </summary>
    /// <param name="client">The client object on which this operation is performed.</param>
    /// <param name="serverDescriptor">The descriptor that uniquely identifies the server.</param>
    /// <param name="nodeDescriptor">The descriptor that uniquely identifies the item.</param>
    /// <param name="value">Value to be written for the item.</param>
    /// <exception cref="OpcException">An OPC exception occurred.</exception>
    /// <preliminary/>
    [Throws(typeof(OpcException))]
    [Throws(typeof(ArgumentNullException))]
    public static void WriteItemValueInt16([NotNull] this IEasyDAClient client,
        [NotNull] ServerDescriptor serverDescriptor, [NotNull] DANodeDescriptor nodeDescriptor, short value)
    {
        Always.RequiresNotNull(client, nameof(client));
        Always.RequiresNotNull(serverDescriptor, nameof(serverDescriptor));
        Always.RequiresNotNull(nodeDescriptor, nameof(nodeDescriptor));

        // A short ranges from -32768 to 32767. Callers holding an int must narrow it before
        // calling, so any overflow happens on the caller's side, not here.
        client.WriteItemValue(serverDescriptor, nodeDescriptor, value);
    }

    /// <summary>
    /// Writes a value of item.
    /// </summary>
    /// <param name="client">The client object on which this operation is performed.</param>
    /// <param name="machineName">Name of the machine (<c>UNC</c> or <c>DNS</c>) where OPC DA server is running.</param>
    /// <param name="serverClass">Class of the server.</param>
    /// <param name="itemId">Id of item to write a value of.</param>
    /// <param name="value">Value to be written for the item.</param>
    /// <exception cref="OpcException">An OPC exception occurred.</exception>
    /// <preliminary/>
    [Throws(typeof(OpcException))]
    [Throws(typeof(ArgumentNullException))]
    public static void WriteItemValueInt16([NotNull] this IEasyDAClient client,
        [NotNull]  [ValueDomain(typeof(UncOrDnsComputerNameValueDomain))] string machineName,
        [NotNull] string serverClass, [NotNull] string itemId, short value)
    {
        Always.RequiresNotNull(client, nameof(client));
        Always.RequiresNotNull(machineName, nameof(machineName));
        Always.RequiresNotNull(serverClass, nameof(serverClass));
        Always.RequiresNotNull(itemId, nameof(itemId));

        client.WriteItemValueInt16(new ServerDescriptor(machineName, serverClass), itemId, value);
    }

    /// <summary>
    /// Writes a value of item.
    /// </summary>
    /// <param name="client">The client object on which this operation is performed.</param>
    /// <param name="serverDescriptor">The descriptor that uniquely identifies the server.</param>
    /// <param name="nodeDescriptor">The descriptor that uniquely identifies the item.</param>
    /// <param name="value">Value to be written for the item.</param>
    /// <exception cref="OpcException">An OPC exception occurred.</exception>
    /// <preliminary/>
    [Throws(typeof(OpcException))]
    [Throws(typeof(ArgumentNullException))]
    public static void WriteItemValueInt32([NotNull] this IEasyDAClient client,
        [NotNull] ServerDescriptor serverDescriptor, [NotNull] DANodeDescriptor nodeDescriptor, int value)
    {
        Always.RequiresNotNull(client, nameof(client));
        Always.RequiresNotNull(serverDescriptor, nameof(serverDescriptor));
        Always.RequiresNotNull(nodeDescriptor, nameof(nodeDescriptor));

        // An int is 32 bits wide. Use the Int64 overload for values outside -2147483648 to
        // 2147483647.
        client.WriteItemValue(serverDescriptor, nodeDescriptor, value);
    }

    /// <summary>
    /// Writes a value of item.
    /// </summary>
    /// <param name="client">The client object on which this operation is performed.</param>
    /// <param name="machineName">Name of the machine (<c>UNC</c> or <c>DNS</c>) where OPC DA server is running.</param>
    /// <param name="serverClass">Class of the server.</param>
    /// <param name="itemId">Id of item to write a value of.</param>
    /// <param name="value">Value to be written for the item.</param>
    /// <exception cref="OpcException">An OPC exception occurred.</exception>
    /// <preliminary/>
    [Throws(typeof(OpcException))]
    [Throws(typeof(ArgumentNullException))]
    public static void WriteItemValueInt32([NotNull] this IEasyDAClient client,
        [NotNull]  [ValueDomain(typeof(UncOrDnsComputerNameValueDomain))] string machineName,
        [NotNull] string serverClass, [NotNull] string itemId, int value)
    {
        Always.RequiresNotNull(client, nameof(client));
        Always.RequiresNotNull(machineName, nameof(machineName));
        Always.RequiresNotNull(serverClass, nameof(serverClass));
        Always.RequiresNotNull(itemId, nameof(itemId));

        // The int value needs no check. Only the reference arguments above can fail with an
        // ArgumentNullException.
        client.WriteItemValueInt32(new ServerDescriptor(machineName, serverClass), itemId, value);
    }

    /// <summary>
    /// Writes a value of item.
    /// </summary>
    /// <param name="client">The client object on which this operation is performed.</param>
    /// <param name="serverDescriptor">The descriptor that uniquely identifies the server.</param>
    /// <param name="nodeDescriptor">The descriptor that uniquely identifies the item.</param>
    /// <param name="value">Value to be written for the item.</param>
    /// <exception cref="OpcException">An OPC exception occurred.</exception>
    /// <preliminary/>
    [Throws(typeof(OpcException))]
    [Throws(typeof(ArgumentNullException))]
    public static void WriteItemValueInt64([NotNull] this IEasyDAClient client,
        [NotNull] ServerDescriptor serverDescriptor, [NotNull] DANodeDescriptor nodeDescriptor, long value)
    {
        Always.RequiresNotNull(client, nameof(client));
        Always.RequiresNotNull(serverDescriptor, nameof(serverDescriptor));
        Always.RequiresNotNull(nodeDescriptor, nameof(nodeDescriptor));

        // A long is 64 bits wide. No range check is applied before forwarding.
        client.WriteItemValue(serverDescriptor, nodeDescriptor, value);
    }

    /// <summary>
    /// Writes a value of item.
    /// </summary>
    /// <param name="client">The client object on which this operation is performed.</param>
    /// <param name="machineName">Name of the machine (<c>UNC</c> or <c>DNS</c>) where OPC DA server is running.</param>
    /// <param name="serverClass">Class of the server.</param>
    /// <param name="itemId">Id of item to write a value of.</param>
    /// <param name="value">Value to be written for the item.</param>
    /// <exception cref="OpcException">An OPC exception occurred.</exception>
    /// <preliminary/>
    [Throws(typeof(OpcException))]
    [Throws(typeof(ArgumentNullException))]
    public static void WriteItemValueInt64([NotNull] this IEasyDAClient client,
        [NotNull]  [ValueDomain(typeof(UncOrDnsComputerNameValueDomain))] string machineName,
        [NotNull] string serverClass, [NotNull] string itemId, long value)
    {
        Always.RequiresNotNull(client, nameof(client));
        Always.RequiresNotNull(machineName, nameof(machineName));
        Always.RequiresNotNull(serverClass, nameof(serverClass));
        Always.RequiresNotNull(itemId, nameof(itemId));

        client.WriteItemValueInt64(new ServerDescriptor(machineName, serverClass), itemId, value);
    }

    /// <summary>
    /// Writes a value of item.
    /// </summary>
    /// <param name="client">The client object on which this operation is performed.</param>
    /// <param name="serverDescriptor">The descriptor that uniquely identifies the server.</param>
    /// <param name="nodeDescriptor">The descriptor that uniquely identifies the item.</param>
    /// <param name="value">Value to be written for the item.</param>
    /// <exception cref="OpcException">An OPC exception occurred.</exception>
    /// <preliminary/>
    [Throws(typeof(OpcException))]
    [Throws(typeof(ArgumentNullException))]
    public static void WriteItemValueSingle([NotNull] this IEasyDAClient client,
        [NotNull] ServerDescriptor serverDescriptor, [NotNull] DANodeDescriptor nodeDescriptor, float value)
    {
        Always.RequiresNotNull(client, nameof(client));
        Always.RequiresNotNull(serverDescriptor, nameof(serverDescriptor));
        Always.RequiresNotNull(nodeDescriptor, nameof(nodeDescriptor));

        // A float keeps about 7 significant digits. For example, 16777217 becomes 16777216 when
        // converted to float before this call.
        client.WriteItemValue(serverDescriptor, nodeDescriptor, value);
    }

    /// <summary>
    /// Writes a value of item.
    /// </summary>
    /// <param name="client">The client object on which this operation is performed.</param>
    /// <param name="machineName">Name of the machine (<c>UNC</c> or <c>DNS</c>) where OPC DA server is running.</param>
    /// <param name="serverClass">Class of the server.</param>
    /// <param name="itemId">Id of item to write a value of.</param>
    /// <param name="value">Value to be written for the item.</param>
    /// <exception cref="OpcException">An OPC exception occurred.</exception>
    /// <preliminary/>
    [Throws(typeof(OpcException))]
    [Throws(typeof(ArgumentNullException))]
    public static void WriteItemValueSingle([NotNull] this IEasyDAClient client,
        [NotNull]  [ValueDomain(typeof(UncOrDnsComputerNameValueDomain))] string machineName,
        [NotNull] string serverClass, [NotNull] string itemId, float value)
    {
        Always.RequiresNotNull(client, nameof(client));
        Always.RequiresNotNull(machineName, nameof(machineName));
        Always.RequiresNotNull(serverClass, nameof(serverClass));
        Always.RequiresNotNull(itemId, nameof(itemId));

        client.WriteItemValueSingle(new ServerDescriptor(machineName, serverClass), itemId, value);
    }

    /// <summary>
    /// Writes a value of item.
    /// </summary>
    /// <param name="client">The client object on which this operation is performed.</param>
    /// <param name="serverDescriptor">The descriptor that uniquely identifies the server.</param>
    /// <param name="nodeDescriptor">The descriptor that uniquely identifies the item.</param>
    /// <param name="value">Value to be written for the item.</param>
    /// <exception cref="OpcException">An OPC exception occurred.</exception>
    /// <preliminary/>
    [Throws(typeof(OpcException))]
    [Throws(typeof(ArgumentNullException))]
    public static void WriteItemValueIntPtr([NotNull] this IEasyDAClient client,
        [NotNull] ServerDescriptor serverDescriptor, [NotNull] DANodeDescriptor nodeDescriptor, IntPtr value)
    {
        Always.RequiresNotNull(client, nameof(client));
        Always.RequiresNotNull(serverDescriptor, nameof(serverDescriptor));
        Always.RequiresNotNull(nodeDescriptor, nameof(nodeDescriptor));

        // The width of an IntPtr depends on the process, so the written value is 4 bytes in a
        // 32-bit process and 8 bytes in a 64-bit one.
        client.WriteItemValue(serverDescriptor, nodeDescriptor, value);
    }

    /// <summary>
    /// Writes a value of item.
    /// </summary>
    /// <param name="client">The client object on which this operation is performed.</param>
    /// <param name="machineName">Name of the machine (<c>UNC</c> or <c>DNS</c>) where OPC DA server is running.</param>
    /// <param name="serverClass">Class of the server.</param>
    /// <param name="itemId">Id of item to write a value of.</param>
    /// <param name="value">Value to be written for the item.</param>
    /// <exception cref="OpcException">An OPC exception occurred.</exception>
    /// <preliminary/>
    [Throws(typeof(OpcException))]
    [Throws(typeof(ArgumentNullException))]
    public static void WriteItemValueIntPtr([NotNull] this IEasyDAClient client,
        [NotNull]  [ValueDomain(typeof(UncOrDnsComputerNameValueDomain))] string machineName,
        [NotNull] string serverClass, [NotNull] string itemId, IntPtr value)
    {
        Always.RequiresNotNull(client, nameof(client));
        Always.RequiresNotNull(machineName, nameof(machineName));
        Always.RequiresNotNull(serverClass, nameof(serverClass));
        Always.RequiresNotNull(itemId, nameof(itemId));

        // Forwards the pointer-sized value without conversion, so its width still follows the
        // calling process.
        client.WriteItemValueIntPtr(new ServerDescriptor(machineName, serverClass), itemId, value);
    }

    /// <summary>
    /// Writes a value of item.
    /// </summary>
    /// <param name="client">The client object on which this operation is performed.</param>
    /// <param name="serverDescriptor">The descriptor that uniquely identifies the server.</param>
    /// <param name="nodeDescriptor">The descriptor that uniquely identifies the item.</param>
    /// <param name="value">Value to be written for the item.</param>
    /// <exception cref="OpcException">An OPC exception occurred.</exception>
    /// <preliminary/>
    [Throws(typeof(OpcException))]
    [Throws(typeof(ArgumentNullException))]
    public static void WriteItemValueString([NotNull] this IEasyDAClient client,
        [NotNull] ServerDescriptor serverDescriptor, [NotNull] DANodeDescriptor nodeDescriptor, [NotNull] string value)
    {
        // Unlike the scalar numeric overloads, the string value is reference-typed and is checked
        // as well. An empty string passes the check.
        Always.RequiresNotNull(client, nameof(client));
        Always.RequiresNotNull(serverDescriptor, nameof(serverDescriptor));
        Always.RequiresNotNull(nodeDescriptor, nameof(nodeDescriptor));
        Always.RequiresNotNull(value, nameof(value));

        // The string is forwarded as given, with no trimming or length limit applied here.
        client.WriteItemValue(serverDescriptor, nodeDescriptor, value);
    }

    #endregion

    #endregion
}
