/*
 * Turns the multi-operand members of IEasyDAClient into many single-item and shorthand overloads
 * for reading, property access, writing, browsing and subscription. Each shorthand overload fills
 * in defaults such as DAReadParameters.Default, VarTypes.Empty, an empty string, a zero deadband
 * or a null callback or state, and then forwards to a fuller overload. At the end of each chain,
 * the descriptors are wrapped in an argument object and then in an array, and one of the client's
 * Multiple methods is called. Single-operand reads, property gets and writes take element 0 of the
 * result and pass it to EasyUtilities.CheckSuccess. Multi-operand methods hand back the
 * per-element results without that check. The class keeps no state, and every public overload
 * checks its reference arguments before forwarding.
 */
using System;
using System.ComponentModel;
using System.Runtime.InteropServices;

using Microsoft.Extensions.DependencyInjection;

using JetBrains.Annotations;

using BriviNex.BaseLib;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.ComInterop;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Extensions.Internal;
using BriviNex.BaseLib.OperationModel;
using BriviNex.BaseLib.Threading.Utilities;
using BriviNex.EasyOpc.DataAccess.AddressSpace;
using BriviNex.EasyOpc.DataAccess.OperationModel;
using BriviNex.EasyOpc.Internal;
using BriviNex.EasyOpc.OperationModel;


// ReSharper disable CheckNamespace

namespace BriviNex.EasyOpc.DataAccess
{
/// <summary>
/// ComVisible(false) keeps this static class out of COM type exposure, so COM callers see only the
/// interface's own members. ExceptionContractVerification together with the Throws attributes on
/// each method records which exception types a method is declared to raise.
/// </summary>
[ComVisible(false)]
[ExceptionContractVerification(true)]
public static class IEasyDAClientExtension
{
    #region DARawClient extensions

    /// <summary>
    /// Merges per-item arguments with read parameters into one DAReadItemArguments and sends it to
    /// the single-argument overload. That overload performs the actual read and the success check.
    /// </summary>
    [NotNull]
    [Throws(typeof(ArgumentNullException))]
    [Throws(typeof(OpcException))]
    public static DAVtq ReadItem(
        [NotNull] this IEasyDAClient client,
        [NotNull] DAItemArguments itemArguments,
        [NotNull] DAReadParameters readParameters)
    {
        // These checks run before any argument object is built, so a null input is reported under
        // this method's own parameter name.
        Always.RequiresNotNull(client, "client");
        Always.RequiresNotNull(itemArguments, "itemArguments");
        Always.RequiresNotNull(readParameters, "readParameters");

        return ReadItem(client, new DAReadItemArguments(itemArguments, readParameters));
    }

    /// <summary>
    /// Every single-item ReadItem overload ends here. The argument is wrapped in a one-element
    /// array, the client's multi-item read is called, and the one result is unpacked.
    /// </summary>
    [NotNull]
    [Throws(typeof(ArgumentNullException))]
    [Throws(typeof(OpcException))]
    public static DAVtq ReadItem(
        [NotNull] this IEasyDAClient client,
        [NotNull] DAReadItemArguments readItemArguments)
    {
        Always.RequiresNotNull(client, "client");
        Always.RequiresNotNull(readItemArguments, "readItemArguments");

        // IEasyDAClient offers only the multi-item read, so a single read is sent as an array of
        // length 1.
        DAReadItemArguments[] readItemArgumentsArray = { readItemArguments };
        // Element 0 is the result for the only input. The code indexes it without checking the
        // length, so it relies on the client returning at least one result.
        DAVtqResult result = client.ReadMultipleItems(readItemArgumentsArray)[0];
        // This call is what stands between a failed per-item result and the return below. The
        // method declares OpcException for that case, so a caller only gets back the Vtq of a
        // result that passed the check.
        EasyUtilities.CheckSuccess(result);
        return result.Vtq;
    }

    /// <summary>
    /// Shorthand that uses DAReadParameters.Default. It goes through the four-argument overload, so
    /// the same read path is used.
    /// </summary>
    [NotNull]
    [Throws(typeof(ArgumentNullException))]
    [Throws(typeof(OpcException))]
    public static DAVtq ReadItem(
        [NotNull] this IEasyDAClient client,
        [NotNull] ServerDescriptor serverDescriptor,
        [NotNull] DAItemDescriptor itemDescriptor)
    {
        Always.RequiresNotNull(client, "client");
        Always.RequiresNotNull(serverDescriptor, "serverDescriptor");
        Always.RequiresNotNull(itemDescriptor, "itemDescriptor");

        return ReadItem(client, serverDescriptor, itemDescriptor, DAReadParameters.Default);
    }

    /// <summary>
    /// Builds DAReadItemArguments from the server descriptor, item descriptor and read parameters,
    /// then forwards to the array-wrapping overload.
    /// </summary>
    [NotNull]
    [Throws(typeof(ArgumentNullException))]
    [Throws(typeof(OpcException))]
    public static DAVtq ReadItem(
        [NotNull] this IEasyDAClient client,
        [NotNull] ServerDescriptor serverDescriptor,
        [NotNull] DAItemDescriptor itemDescriptor,
        [NotNull] DAReadParameters readParameters)
    {
        Always.RequiresNotNull(client, "client");
        Always.RequiresNotNull(serverDescriptor, "serverDescriptor");
        Always.RequiresNotNull(itemDescriptor, "itemDescriptor");
        Always.RequiresNotNull(readParameters, "readParameters");

        return ReadItem(client, new DAReadItemArguments(serverDescriptor, itemDescriptor, readParameters));
    }

    /// <summary>
    /// String overload. ServerDescriptor is built from machineName and serverClass, and
    /// DAItemDescriptor from itemId and dataType. The default read parameters are then supplied by
    /// the descriptor overload.
    /// </summary>
    [NotNull]
    [Throws(typeof(ArgumentException))]
    [Throws(typeof(ArgumentNullException))]
    [Throws(typeof(OpcException))]
    public static DAVtq ReadItem(
        [NotNull] this IEasyDAClient client,
        [NotNull] [ValueDomain(typeof(BaseLib.ValueDomains.MachineNameValueDomain))] string machineName,
        [NotNull] string serverClass,
        [NotNull] string itemId,
        [NotNull] VarType dataType)
    {
        Always.RequiresNotNull(client, "client");
        Always.RequiresNotNull(machineName, "machineName");
        Always.RequiresNotNull(serverClass, "serverClass");
        Always.RequiresNotNull(itemId, "itemId");
        Always.RequiresNotNull(dataType, "dataType");
        // ValidateDataType rejects data types that are not accepted; this is why the method lists
        // ArgumentException. It runs after the null check, so a null dataType is reported as
        // ArgumentNullException first.
        DAUtilities.ValidateDataType(dataType, "dataType");
        return ReadItem(client, new ServerDescriptor(machineName, serverClass),
            new DAItemDescriptor(itemId, dataType));
    }

    /// <summary>
    /// Same as the overload above, plus an explicit value age. The age goes into a new
    /// DAReadParameters instead of the default.
    /// </summary>
    [NotNull]
    [Throws(typeof(ArgumentException))]
    [Throws(typeof(ArgumentNullException))]
    [Throws(typeof(ArgumentOutOfRangeException))]
    [Throws(typeof(OpcException))]
    public static DAVtq ReadItem(
        [NotNull] this IEasyDAClient client,
        [NotNull] [ValueDomain(typeof(BaseLib.ValueDomains.MachineNameValueDomain))] string machineName,
        [NotNull] string serverClass,
        [NotNull] string itemId,
        [NotNull] VarType dataType,
        int valueAge)
    {
        Always.RequiresNotNull(client, "client");
        Always.RequiresNotNull(machineName, "machineName");
        Always.RequiresNotNull(serverClass, "serverClass");
        Always.RequiresNotNull(itemId, "itemId");
        Always.RequiresNotNull(dataType, "dataType");
        DAUtilities.ValidateDataType(dataType, "dataType");
        // ValidateValueAge is the source of the declared ArgumentOutOfRangeException. The order of
        // checks is null checks, then data type, then value age, so with several bad inputs the
        // earliest check decides the exception type.
        DAUtilities.ValidateValueAge(valueAge, "valueAge");
        return ReadItem(client, new ServerDescriptor(machineName, serverClass),
            new DAItemDescriptor(itemId, dataType),
            new DAReadParameters(valueAge));
    }

    /// <summary>
    /// No data type is given, so VarTypes.Empty is passed on. That value then goes through
    /// ValidateDataType in the five-argument overload like any other type.
    /// </summary>
    [NotNull]
    [Throws(typeof(ArgumentNullException))]
    [Throws(typeof(OpcException))]
    public static DAVtq ReadItem(
        [NotNull] this IEasyDAClient client,
        [NotNull] [ValueDomain(typeof(BaseLib.ValueDomains.MachineNameValueDomain))] string machineName,
        [NotNull] string serverClass,
        [NotNull] string itemId)
    {
        Always.RequiresNotNull(client, "client");
        Always.RequiresNotNull(machineName, "machineName");
        Always.RequiresNotNull(serverClass, "serverClass");
        Always.RequiresNotNull(itemId, "itemId");
        return ReadItem(client, machineName, serverClass, itemId, VarTypes.Empty);
    }

    /// <summary>
    /// Value-only form of ReadItem. It builds the same combined arguments and goes through the
    /// value path instead of returning the whole Vtq.
    /// </summary>
    [CanBeNull]
    [Throws(typeof(ArgumentNullException))]
    [Throws(typeof(OpcException))]
    public static object ReadItemValue(
        [NotNull] this IEasyDAClient client,
        [NotNull] DAItemArguments itemArguments,
        [NotNull] DAReadParameters readParameters)
    {
        Always.RequiresNotNull(client, "client");
        Always.RequiresNotNull(itemArguments, "itemArguments");
        Always.RequiresNotNull(readParameters, "readParameters");

        return ReadItemValue(client, new DAReadItemArguments(itemArguments, readParameters));
    }

    /// <summary>
    /// Reads through this class's ReadMultipleItemValues, not through the client directly. A single
    /// read therefore gets the same conversion to ValueResult and the same exception transformation
    /// as a batch.
    /// </summary>
    [CanBeNull]
    [Throws(typeof(ArgumentNullException))]
    [Throws(typeof(OpcException))]
    public static object ReadItemValue(
        [NotNull] this IEasyDAClient client,
        [NotNull] DAReadItemArguments readItemArguments)
    {
        Always.RequiresNotNull(client, "client");
        Always.RequiresNotNull(readItemArguments, "readItemArguments");

        DAReadItemArguments[] readItemArgumentsArray = { readItemArguments };
        // Index 0 is the value result for the one wrapped argument. The array is produced by the
        // conversion loop further down.
        ValueResult result = ReadMultipleItemValues(client, readItemArgumentsArray)[0];
        EasyUtilities.CheckSuccess(result);
        // The returned value may be null, as the CanBeNull annotation states. A null here is a
        // successful read whose value is null, because failures are stopped by CheckSuccess first.
        return result.Value;
    }

    /// <summary>
    /// Shorthand that supplies DAReadParameters.Default before forwarding.
    /// </summary>
    [CanBeNull]
    [Throws(typeof(ArgumentNullException))]
    [Throws(typeof(OpcException))]
    public static object ReadItemValue(
        [NotNull] this IEasyDAClient client,
        [NotNull] ServerDescriptor serverDescriptor,
        [NotNull] DAItemDescriptor itemDescriptor)
    {
        Always.RequiresNotNull(client, "client");
        Always.RequiresNotNull(serverDescriptor, "serverDescriptor");
        Always.RequiresNotNull(itemDescriptor, "itemDescriptor");

        return ReadItemValue(client, serverDescriptor, itemDescriptor, DAReadParameters.Default);
    }

    /// <summary>
    /// Builds the one-element argument array directly instead of forwarding to the single-argument
    /// overload. It ends in the same ReadMultipleItemValues call and the same success check.
    /// </summary>
    [CanBeNull]
    [Throws(typeof(ArgumentNullException))]
    [Throws(typeof(OpcException))]
    public static object ReadItemValue(
        [NotNull] this IEasyDAClient client,
        [NotNull] ServerDescriptor serverDescriptor,
        [NotNull] DAItemDescriptor itemDescriptor,
        [NotNull] DAReadParameters readParameters)
    {
        Always.RequiresNotNull(client, "client");
        Always.RequiresNotNull(serverDescriptor, "serverDescriptor");
        Always.RequiresNotNull(itemDescriptor, "itemDescriptor");
        Always.RequiresNotNull(readParameters, "readParameters");

        DAReadItemArguments[] readItemArgumentsArray =
        {
            new DAReadItemArguments(serverDescriptor, itemDescriptor, readParameters)
        };
        ValueResult result = ReadMultipleItemValues(client, readItemArgumentsArray)[0];
        EasyUtilities.CheckSuccess(result);
        return result.Value;
    }

    /// <summary>
    /// String overload for value reads. It validates dataType, builds both descriptors and uses the
    /// default read parameters.
    /// </summary>
    [CanBeNull]
    [Throws(typeof(ArgumentException))]
    [Throws(typeof(ArgumentNullException))]
    [Throws(typeof(OpcException))]
    public static object ReadItemValue(
        [NotNull] this IEasyDAClient client,
        [NotNull] [ValueDomain(typeof(BaseLib.ValueDomains.MachineNameValueDomain))] string machineName,
        [NotNull] string serverClass,
        [NotNull] string itemId,
        [NotNull] VarType dataType)
    {
        Always.RequiresNotNull(client, "client");
        Always.RequiresNotNull(machineName, "machineName");
        Always.RequiresNotNull(serverClass, "serverClass");
        Always.RequiresNotNull(itemId, "itemId");
        Always.RequiresNotNull(dataType, "dataType");
        DAUtilities.ValidateDataType(dataType, "dataType");
        return ReadItemValue(client, new ServerDescriptor(machineName, serverClass),
            new DAItemDescriptor(itemId, dataType));
    }

    /// <summary>
    /// Adds a value age, which is validated and wrapped in a new DAReadParameters. The declared
    /// exception types come from the three kinds of check, in the order null, data type, value age.
    /// </summary>
    [CanBeNull]
    [Throws(typeof(ArgumentException))]
    [Throws(typeof(ArgumentNullException))]
    [Throws(typeof(ArgumentOutOfRangeException))]
    [Throws(typeof(OpcException))]
    public static object ReadItemValue(
        [NotNull] this IEasyDAClient client,
        [NotNull] [ValueDomain(typeof(BaseLib.ValueDomains.MachineNameValueDomain))] string machineName,
        [NotNull] string serverClass,
        [NotNull] string itemId,
        [NotNull] VarType dataType,
        int valueAge)
    {
        Always.RequiresNotNull(client, "client");
        Always.RequiresNotNull(machineName, "machineName");
        Always.RequiresNotNull(serverClass, "serverClass");
        Always.RequiresNotNull(itemId, "itemId");
        Always.RequiresNotNull(dataType, "dataType");
        DAUtilities.ValidateDataType(dataType, "dataType");
        DAUtilities.ValidateValueAge(valueAge, "valueAge");
        return ReadItemValue(client, new ServerDescriptor(machineName, serverClass),
            new DAItemDescriptor(itemId, dataType),
            new DAReadParameters(valueAge));
    }

    /// <summary>
    /// Passes VarTypes.Empty as the data type and forwards to the overload that validates it.
    /// </summary>
    [CanBeNull]
    [Throws(typeof(ArgumentNullException))]
    [Throws(typeof(OpcException))]
    public static object ReadItemValue(
        [NotNull] this IEasyDAClient client,
        [NotNull] [ValueDomain(typeof(BaseLib.ValueDomains.MachineNameValueDomain))] string machineName,
        [NotNull] string serverClass,
        [NotNull] string itemId)
    {
        Always.RequiresNotNull(client, "client");
        Always.RequiresNotNull(machineName, "machineName");
        Always.RequiresNotNull(serverClass, "serverClass");
        Always.RequiresNotNull(itemId, "itemId");
        return ReadItemValue(client, machineName, serverClass, itemId, VarTypes.Empty);
    }

    /// <summary>
    /// Applies one DAReadParameters to every item. For three item arguments, three
    /// DAReadItemArguments are built, each holding the same readParameters reference.
    /// </summary>
    [NotNull]
    [ElementsNotNull]
    [Throws(typeof(ArgumentNullException))]
    public static DAVtqResult[] ReadMultipleItems(
        [NotNull] this IEasyDAClient client,
        [NotNull] [ElementsNotNull] DAItemArguments[] itemArgumentsArray,
        [NotNull] DAReadParameters readParameters)
    {
        Always.RequiresNotNull(client, "client");
        // RequiresAllNotNull checks the array itself and each element, so a null slot fails here
        // instead of inside the loop.
        Always.RequiresAllNotNull(itemArgumentsArray, "itemArgumentsArray");
        Always.RequiresNotNull(readParameters, "readParameters");

        // An empty input gives an empty argument array, and the client is still called with it.
        int operandCount = itemArgumentsArray.Length;
        var readItemArgumentsArray = new DAReadItemArguments[operandCount];
        for (int i = 0; i < operandCount; i++)
        {
            readItemArgumentsArray[i] = new DAReadItemArguments(itemArgumentsArray[i], readParameters);
        }

        // Results come straight from the client with no success check. A failed item shows up in
        // its own DAVtqResult instead of as an exception, so a caller must inspect each element.
        return client.ReadMultipleItems(readItemArgumentsArray);
    }

    /// <summary>
    /// Batch read against one server using the default read parameters. It forwards to the
    /// four-argument overload.
    /// </summary>
    [NotNull]
    [ElementsNotNull]
    [Throws(typeof(ArgumentNullException))]
    public static DAVtqResult[] ReadMultipleItems(
        [NotNull] this IEasyDAClient client,
        [NotNull] ServerDescriptor serverDescriptor,
        [NotNull] [ElementsNotNull] DAItemDescriptor[] itemDescriptorArray)
    {
        Always.RequiresNotNull(client, "client");
        Always.RequiresNotNull(serverDescriptor, "serverDescriptor");
        Always.RequiresAllNotNull(itemDescriptorArray, "itemDescriptorArray");
        return ReadMultipleItems(client, serverDescriptor, itemDescriptorArray, DAReadParameters.Default);
    }

    /// <summary>
    /// Every item descriptor is paired with the same server descriptor and the same read
    /// parameters. A batch built this way therefore always targets a single server.
    /// </summary>
    [NotNull]
    [ElementsNotNull]
    [Throws(typeof(ArgumentNullException))]
    public static DAVtqResult[] ReadMultipleItems(
        [NotNull] this IEasyDAClient client,
        [NotNull] ServerDescriptor serverDescriptor,
        [NotNull] [ElementsNotNull] DAItemDescriptor[] itemDescriptorArray,
        [NotNull] DAReadParameters readParameters)
    {
        Always.RequiresNotNull(client, "client");
        Always.RequiresNotNull(serverDescriptor, "serverDescriptor");
        Always.RequiresAllNotNull(itemDescriptorArray, "itemDescriptorArray");
        Always.RequiresNotNull(readParameters, "readParameters");

        // Output position i holds the arguments for itemDescriptorArray[i], so results can be
        // matched to descriptors by index.
        int operandCount = itemDescriptorArray.Length;
        var readItemArgumentsArray = new DAReadItemArguments[operandCount];
        for (int i = 0; i < operandCount; i++)
        {
            DAItemDescriptor itemDescriptor = itemDescriptorArray[i];
            readItemArgumentsArray[i] = new DAReadItemArguments(serverDescriptor, itemDescriptor, readParameters);
        }

        return client.ReadMultipleItems(readItemArgumentsArray);
    }

    /// <summary>
    /// Builds the combined read arguments as the batch ReadItems overload does, then hands them to
    /// the value-converting overload below.
    /// </summary>
    [NotNull]
    [ElementsNotNull]
    [Throws(typeof(ArgumentNullException))]
    public static ValueResult[] ReadMultipleItemValues(
        [NotNull] this IEasyDAClient client,
        [NotNull] [ElementsNotNull] DAItemArguments[] itemArgumentsArray,
        [NotNull] DAReadParameters readParameters)
    {
        Always.RequiresNotNull(client, "client");
        Always.RequiresAllNotNull(itemArgumentsArray, "itemArgumentsArray");
        Always.RequiresNotNull(readParameters, "readParameters");

        int operandCount = itemArgumentsArray.Length;
        var readItemArgumentsArray = new DAReadItemArguments[operandCount];
        for (int i = 0; i < operandCount; i++)
        {
            readItemArgumentsArray[i] = new DAReadItemArguments(itemArgumentsArray[i], readParameters);
        }

        return ReadMultipleItemValues(client, readItemArgumentsArray);
    }

    /// <summary>
    /// Reads the whole batch at once and then converts each DAVtqResult into a ValueResult. Each
    /// conversion gets a lambda that can replace an error exception with a transformed one.
    /// </summary>
    [NotNull]
    [ElementsNotNull]
    [Throws(typeof(ArgumentNullException))]
    [Description("Reads multiple named item values from a single OPC server, using array of argument objects as an input.")]
    public static ValueResult[] ReadMultipleItemValues(
        [NotNull] this IEasyDAClient client,
        [NotNull] [ElementsNotNull] DAReadItemArguments[] argumentsArray)
    {
        Always.RequiresNotNull(client, "client");
        Always.RequiresAllNotNull(argumentsArray, "argumentsArray");

        // One client call reads every item. The conversion afterwards does no further I/O through
        // the client except the service lookup inside TransformException.
        DAVtqResult[] vtqResultArray = client.ReadMultipleItems(argumentsArray);
        // The output length follows the client's result array, not the input array. Each result i
        // is later paired with argumentsArray[i].
        int count = vtqResultArray.Length;
        var valueResultArray = new ValueResult[count];
        // The iterations run in parallel, and each one writes only its own slot of
        // valueResultArray, so no locking is used. If an iteration throws, Parallel.For reports it
        // wrapped in an AggregateException, not as the original exception.
        System.Threading.Tasks.Parallel.For(0, count, i =>
        {
            DAVtqResult vtqResult = vtqResultArray[i];
            // The lambda closes over i, so the exception transformer receives the arguments of the
            // item that produced this result, along with the total operand count.
            valueResultArray[i] = vtqResult.ToGoodValueResult((exception) =>
                TransformException(exception, client, argumentsArray[i], argumentsArray.Length));
        });
        return valueResultArray;
    }

    /// <summary>
    /// Value batch against one server with the default read parameters.
    /// </summary>
    [NotNull]
    [ElementsNotNull]
    [Throws(typeof(ArgumentNullException))]
    public static ValueResult[] ReadMultipleItemValues(
        [NotNull] this IEasyDAClient client,
        [NotNull] ServerDescriptor serverDescriptor,
        [NotNull] [ElementsNotNull] DAItemDescriptor[] itemDescriptorArray)
    {
        Always.RequiresNotNull(client, "client");
        Always.RequiresNotNull(serverDescriptor, "serverDescriptor");
        Always.RequiresAllNotNull(itemDescriptorArray, "itemDescriptorArray");
        return ReadMultipleItemValues(client, serverDescriptor, itemDescriptorArray, DAReadParameters.Default);
    }

    /// <summary>
    /// Same pairing as the descriptor-based ReadMultipleItems: one server, one set of read
    /// parameters, one DAReadItemArguments per descriptor, in input order. The value conversion
    /// runs afterwards.
    /// </summary>
    [NotNull]
    [ElementsNotNull]
    [Throws(typeof(ArgumentNullException))]
    public static ValueResult[] ReadMultipleItemValues(
        [NotNull] this IEasyDAClient client,
        [NotNull] ServerDescriptor serverDescriptor,
        [NotNull] [ElementsNotNull] DAItemDescriptor[] itemDescriptorArray,
        [NotNull] DAReadParameters readParameters)
    {
        Always.RequiresNotNull(client, "client");
        Always.RequiresNotNull(serverDescriptor, "serverDescriptor");
        Always.RequiresAllNotNull(itemDescriptorArray, "itemDescriptorArray");
        Always.RequiresNotNull(readParameters, "readParameters");

        int operandCount = itemDescriptorArray.Length;
        var readItemArgumentsArray = new DAReadItemArguments[operandCount];
        for (int i = 0; i < operandCount; i++)
        {
            DAItemDescriptor itemDescriptor = itemDescriptorArray[i];
            readItemArgumentsArray[i] = new DAReadItemArguments(serverDescriptor, itemDescriptor, readParameters);
        }

        return ReadMultipleItemValues(client, readItemArgumentsArray);
    }

    #endregion




    #region DAPropertyClient extensions

    /// <summary>
    /// Every single-property overload ends here. The argument goes into a one-element array for the
    /// client's multi-property call, and the single result is checked.
    /// </summary>
    [CanBeNull]
    [Throws(typeof(ArgumentNullException))]
    [Throws(typeof(OpcException))]
    public static object GetPropertyValue(
        [NotNull] this IEasyDAClient client,
        [NotNull] DAPropertyArguments propertyArguments)
    {
        Always.RequiresNotNull(client, "client");
        Always.RequiresNotNull(propertyArguments, "propertyArguments");

        DAPropertyArguments[] propertyArgumentsArray = { propertyArguments };
        // Element 0 is read without checking the length. The value path is not used, because
        // GetMultiplePropertyValues already returns ValueResult.
        ValueResult result = client.GetMultiplePropertyValues(propertyArgumentsArray)[0];
        // This is where a failed property read is stopped before Value is returned. The method
        // declares OpcException for that case.
        EasyUtilities.CheckSuccess(result);
        // May return null for a property whose value is null, as allowed by CanBeNull.
        return result.Value;
    }

    /// <summary>
    /// Combines server, node and property descriptors into one DAPropertyArguments and forwards it.
    /// </summary>
    [CanBeNull]
    [Throws(typeof(ArgumentNullException))]
    [Throws(typeof(OpcException))]
    public static object GetPropertyValue(
        [NotNull] this IEasyDAClient client,
        [NotNull] ServerDescriptor serverDescriptor,
        [NotNull] DANodeDescriptor nodeDescriptor,
        [NotNull] DAPropertyDescriptor propertyDescriptor)
    {
        Always.RequiresNotNull(client, "client");
        Always.RequiresNotNull(serverDescriptor, "serverDescriptor");
        Always.RequiresNotNull(nodeDescriptor, "nodeDescriptor");
        Always.RequiresNotNull(propertyDescriptor, "propertyDescriptor");

        return GetPropertyValue(client, new DAPropertyArguments(serverDescriptor, nodeDescriptor, propertyDescriptor));
    }

    /// <summary>
    /// itemId is used as the node of a DANodeDescriptor, and propertyId is wrapped in a
    /// DAPropertyDescriptor. Then the descriptor overload is called.
    /// </summary>
    [CanBeNull]
    [Throws(typeof(ArgumentNullException))]
    [Throws(typeof(OpcException))]
    public static object GetPropertyValue(
        [NotNull] this IEasyDAClient client,
        [NotNull] [ValueDomain(typeof(BaseLib.ValueDomains.MachineNameValueDomain))] string machineName,
        [NotNull] string serverClass,
        [NotNull] string itemId,
        [NotNull] DAPropertyId propertyId)
    {
        Always.RequiresNotNull(client, "client");
        Always.RequiresNotNull(machineName, "machineName");
        Always.RequiresNotNull(serverClass, "serverClass");
        Always.RequiresNotNull(itemId, "itemId");
        Always.RequiresNotNull(propertyId, "propertyId");

        return GetPropertyValue(client, new ServerDescriptor(machineName, serverClass),
            new DANodeDescriptor(itemId), new DAPropertyDescriptor(propertyId));
    }

    /// <summary>
    /// Reads several properties of one node. Every generated DAPropertyArguments shares the same
    /// server and node descriptors and differs only in its property.
    /// </summary>
    [NotNull]
    [ElementsNotNull]
    [Throws(typeof(ArgumentNullException))]
    public static ValueResult[] GetMultiplePropertyValues(
        [NotNull] this IEasyDAClient client,
        [NotNull] ServerDescriptor serverDescriptor,
        [NotNull] DANodeDescriptor nodeDescriptor,
        [NotNull] [ElementsNotNull] DAPropertyDescriptor[] propertyDescriptorArray)
    {
        Always.RequiresNotNull(client, "client");
        Always.RequiresNotNull(serverDescriptor, "serverDescriptor");
        Always.RequiresNotNull(nodeDescriptor, "nodeDescriptor");
        Always.RequiresAllNotNull(propertyDescriptorArray, "propertyDescriptorArray");

        // ConvertAllWithCheck runs the lambda once per descriptor to build the argument array. For
        // two descriptors, two property arguments are produced for the same node.
        DAPropertyArguments[] propertyArgumentsArray = propertyDescriptorArray.ConvertAllWithCheck(
            (propertyDescriptor) => new DAPropertyArguments(serverDescriptor, nodeDescriptor, propertyDescriptor));
        // The per-property results are returned unchecked, so a failed property appears only in
        // its own ValueResult.
        return client.GetMultiplePropertyValues(propertyArgumentsArray);
    }

    /// <summary>
    /// The reverse pairing: one property read from many nodes on the same server. There is one
    /// DAPropertyArguments per node.
    /// </summary>
    [NotNull]
    [ElementsNotNull]
    [Throws(typeof(ArgumentNullException))]
    public static ValueResult[] GetMultiplePropertyValues(
        [NotNull] this IEasyDAClient client,
        [NotNull] ServerDescriptor serverDescriptor,
        [NotNull] [ElementsNotNull] DANodeDescriptor[] nodeDescriptorArray,
        [NotNull] DAPropertyDescriptor propertyDescriptor)
    {
        Always.RequiresNotNull(client, "client");
        Always.RequiresNotNull(serverDescriptor, "serverDescriptor");
        Always.RequiresAllNotNull(nodeDescriptorArray, "nodeDescriptorArray");
        Always.RequiresNotNull(propertyDescriptor, "propertyDescriptor");

        DAPropertyArguments[] propertyArgumentsArray = nodeDescriptorArray.ConvertAllWithCheck(
            (nodeDescriptor) => new DAPropertyArguments(serverDescriptor, nodeDescriptor, propertyDescriptor));
        return client.GetMultiplePropertyValues(propertyArgumentsArray);
    }

    /// <summary>
    /// Each property ID is first turned into a DAPropertyDescriptor. The resulting array then goes
    /// to the one-node, many-descriptors overload.
    /// </summary>
    [NotNull]
    [ElementsNotNull]
    [Throws(typeof(ArgumentNullException))]
    public static ValueResult[] GetMultiplePropertyValues(
        [NotNull] this IEasyDAClient client,
        [NotNull] ServerDescriptor serverDescriptor,
        [NotNull] DANodeDescriptor nodeDescriptor,
        [NotNull] [ElementsNotNull] DAPropertyId[] propertyIdArray)
    {
        Always.RequiresNotNull(client, "client");
        Always.RequiresNotNull(serverDescriptor, "serverDescriptor");
        Always.RequiresNotNull(nodeDescriptor, "nodeDescriptor");
        Always.RequiresAllNotNull(propertyIdArray, "propertyIdArray");

        DAPropertyDescriptor[] propertyDescriptorArray = propertyIdArray.ConvertAllWithCheck(
            (propertyId) => new DAPropertyDescriptor(propertyId));
        return GetMultiplePropertyValues(client, serverDescriptor, nodeDescriptor, propertyDescriptorArray);
    }

    /// <summary>
    /// Builds the ServerDescriptor from the two strings and forwards with itemId as the node and
    /// the property IDs unchanged.
    /// </summary>
    [NotNull]
    [ElementsNotNull]
    [Throws(typeof(ArgumentNullException))]
    public static ValueResult[] GetMultiplePropertyValues(
        [NotNull] this IEasyDAClient client,
        [NotNull] [ValueDomain(typeof(BaseLib.ValueDomains.MachineNameValueDomain))] string machineName,
        [NotNull] string serverClass,
        [NotNull] string itemId,
        [NotNull] [ElementsNotNull] DAPropertyId[] propertyIdArray)
    {
        Always.RequiresNotNull(client, "client");
        Always.RequiresNotNull(machineName, "machineName");
        Always.RequiresNotNull(serverClass, "serverClass");
        Always.RequiresNotNull(itemId, "itemId");
        Always.RequiresAllNotNull(propertyIdArray, "propertyIdArray");

        return GetMultiplePropertyValues(client, new ServerDescriptor(machineName, serverClass), itemId,
            propertyIdArray);
    }

    #endregion

    #region DAItemStatementClient extensions

    /// <summary>
    /// Every WriteItem overload ends here. The server, item and Vtq are wrapped into one
    /// DAItemVtqArguments in a one-element array, and the single OperationResult is checked.
    /// </summary>
    [Throws(typeof(ArgumentNullException))]
    [Throws(typeof(OpcException))]
    public static void WriteItem(
        [NotNull] this IEasyDAClient client,
        [NotNull] ServerDescriptor serverDescriptor,
        [NotNull] DAItemDescriptor itemDescriptor,
        [NotNull] DAVtq vtq)
    {
        Always.RequiresNotNull(client, "client");
        Always.RequiresNotNull(serverDescriptor, "serverDescriptor");
        Always.RequiresNotNull(itemDescriptor, "itemDescriptor");
        Always.RequiresNotNull(vtq, "vtq");
        DAItemVtqArguments[] itemVtqArgumentsArray = { new DAItemVtqArguments(serverDescriptor, itemDescriptor, vtq) };
        // Element 0 is the only result, and a failed write is stopped by CheckSuccess on the next
        // line. Because the method returns nothing, that check is the only way a failure reaches
        // the caller.
        OperationResult result = client.WriteMultipleItems(itemVtqArgumentsArray)[0];
        EasyUtilities.CheckSuccess(result);
    }

    /// <summary>
    /// String overload. It validates dataType, builds both descriptors and writes the Vtq
    /// unchanged.
    /// </summary>
    [Throws(typeof(ArgumentException))]
    [Throws(typeof(ArgumentNullException))]
    [Throws(typeof(OpcException))]
    public static void WriteItem(
        [NotNull] this IEasyDAClient client,
        [NotNull] [ValueDomain(typeof(BaseLib.ValueDomains.MachineNameValueDomain))] string machineName,
        [NotNull] string serverClass,
        [NotNull] string itemId,
        [NotNull] DAVtq vtq,
        [NotNull] VarType dataType)
    {
        Always.RequiresNotNull(client, "client");
        Always.RequiresNotNull(machineName, "machineName");
        Always.RequiresNotNull(serverClass, "serverClass");
        Always.RequiresNotNull(itemId, "itemId");
        Always.RequiresNotNull(vtq, "vtq");
        Always.RequiresNotNull(dataType, "dataType");
        DAUtilities.ValidateDataType(dataType, "dataType");
        WriteItem(client, new ServerDescriptor(machineName, serverClass),
            new DAItemDescriptor(itemId, dataType), vtq);
    }

    /// <summary>
    /// Passes VarTypes.Empty as the data type, which is then validated by the overload above.
    /// </summary>
    [Throws(typeof(ArgumentException))]
    [Throws(typeof(ArgumentNullException))]
    [Throws(typeof(OpcException))]
    public static void WriteItem(
        [NotNull] this IEasyDAClient client,
        [NotNull] [ValueDomain(typeof(BaseLib.ValueDomains.MachineNameValueDomain))] string machineName,
        [NotNull] string serverClass,
        [NotNull] string itemId,
        [NotNull] DAVtq vtq)
    {
        Always.RequiresNotNull(client, "client");
        Always.RequiresNotNull(machineName, "machineName");
        Always.RequiresNotNull(serverClass, "serverClass");
        Always.RequiresNotNull(itemId, "itemId");
        Always.RequiresNotNull(vtq, "vtq");
        WriteItem(client, machineName, serverClass, itemId, vtq, VarTypes.Empty);
    }

    /// <summary>
    /// Builds a DAVtq from separate value, timestamp and quality. A null value is allowed and is
    /// not checked.
    /// </summary>
    [Throws(typeof(ArgumentException))]
    [Throws(typeof(ArgumentNullException))]
    [Throws(typeof(OpcException))]
    public static void WriteItem(
        [NotNull] this IEasyDAClient client,
        [NotNull] [ValueDomain(typeof(BaseLib.ValueDomains.MachineNameValueDomain))] string machineName,
        [NotNull] string serverClass,
        [NotNull] string itemId,
        [CanBeNull] object value,
        DateTime timestamp,
        [NotNull] DAQuality quality,
        [NotNull] VarType dataType)
    {
        Always.RequiresNotNull(client, "client");
        Always.RequiresNotNull(machineName, "machineName");
        Always.RequiresNotNull(serverClass, "serverClass");
        Always.RequiresNotNull(itemId, "itemId");
        // Here quality is null-checked before the timestamp is validated. The overload below
        // checks them in the opposite order, so with both inputs bad the two overloads raise
        // different exceptions.
        Always.RequiresNotNull(quality, "quality");
        // ValidateTime is a source of the declared ArgumentException. DateTime is a value type, so
        // there is no null check for it.
        DAUtilities.ValidateTime(timestamp, "timestamp");
        Always.RequiresNotNull(dataType, "dataType");
        DAUtilities.ValidateDataType(dataType, "dataType");
        WriteItem(client, machineName, serverClass, itemId,
            new DAVtq(value, timestamp, quality), dataType);
    }

    /// <summary>
    /// Same as the overload above without a data type. After validating, it forwards with
    /// VarTypes.Empty and the validation runs again in the callee.
    /// </summary>
    [Throws(typeof(ArgumentException))]
    [Throws(typeof(ArgumentNullException))]
    [Throws(typeof(OpcException))]
    public static void WriteItem(
        [NotNull] this IEasyDAClient client,
        [NotNull] [ValueDomain(typeof(BaseLib.ValueDomains.MachineNameValueDomain))] string machineName,
        [NotNull] string serverClass,
        [NotNull] string itemId,
        [CanBeNull] object value,
        DateTime timestamp,
        [NotNull] DAQuality quality)
    {
        Always.RequiresNotNull(client, "client");
        Always.RequiresNotNull(machineName, "machineName");
        Always.RequiresNotNull(serverClass, "serverClass");
        Always.RequiresNotNull(itemId, "itemId");
        DAUtilities.ValidateTime(timestamp, "timestamp");
        Always.RequiresNotNull(quality, "quality");
        WriteItem(client, machineName, serverClass, itemId, value, timestamp, quality, VarTypes.Empty);
    }

    /// <summary>
    /// Every WriteItemValue overload ends here. It uses the client's value-only write, and one
    /// result is checked the same way as for WriteItem.
    /// </summary>
    [Throws(typeof(ArgumentNullException))]
    [Throws(typeof(OpcException))]
    public static void WriteItemValue(
        [NotNull] this IEasyDAClient client,
        [NotNull] DAItemValueArguments itemValueArguments)
    {
        Always.RequiresNotNull(client, "client");
        Always.RequiresNotNull(itemValueArguments, "itemValueArguments");

        DAItemValueArguments[] itemValueArgumentsArray = { itemValueArguments };
        // The result at index 0 goes to CheckSuccess, which is the only path for a failed write to
        // reach the caller.
        OperationResult result = client.WriteMultipleItemValues(itemValueArgumentsArray)[0];
        EasyUtilities.CheckSuccess(result);
    }

    /// <summary>
    /// value is not null-checked, so a null value is passed into DAItemValueArguments as it is.
    /// </summary>
    [Throws(typeof(ArgumentNullException))]
    [Throws(typeof(OpcException))]
    public static void WriteItemValue(
        [NotNull] this IEasyDAClient client,
        [NotNull] ServerDescriptor serverDescriptor,
        [NotNull] DAItemDescriptor itemDescriptor,
        [CanBeNull] object value)
    {
        Always.RequiresNotNull(client, "client");
        Always.RequiresNotNull(serverDescriptor, "serverDescriptor");
        Always.RequiresNotNull(itemDescriptor, "itemDescriptor");
        WriteItemValue(client,
            new DAItemValueArguments(serverDescriptor, itemDescriptor, value));
    }

    /// <summary>
    /// Validates dataType, builds the server and item descriptors, and forwards with the value
    /// unchanged.
    /// </summary>
    [Throws(typeof(ArgumentException))]
    [Throws(typeof(ArgumentNullException))]
    [Throws(typeof(OpcException))]
    public static void WriteItemValue(
        [NotNull] this IEasyDAClient client,
        [NotNull] [ValueDomain(typeof(BaseLib.ValueDomains.MachineNameValueDomain))] string machineName,
        [NotNull] string serverClass,
        [NotNull] string itemId,
        [CanBeNull] object value,
        [NotNull] VarType dataType)
    {
        Always.RequiresNotNull(client, "client");
        Always.RequiresNotNull(machineName, "machineName");
        Always.RequiresNotNull(serverClass, "serverClass");
        Always.RequiresNotNull(itemId, "itemId");
        Always.RequiresNotNull(dataType, "dataType");
        DAUtilities.ValidateDataType(dataType, "dataType");
        WriteItemValue(client,
            new ServerDescriptor(machineName, serverClass),
            new DAItemDescriptor(itemId, dataType), value);
    }

    /// <summary>
    /// Passes VarTypes.Empty as the data type to the overload above.
    /// </summary>
    [Throws(typeof(ArgumentNullException))]
    [Throws(typeof(OpcException))]
    public static void WriteItemValue(
        [NotNull] this IEasyDAClient client,
        [NotNull] [ValueDomain(typeof(BaseLib.ValueDomains.MachineNameValueDomain))] string machineName,
        [NotNull] string serverClass,
        [NotNull] string itemId,
        [CanBeNull] object value)
    {
        Always.RequiresNotNull(client, "client");
        Always.RequiresNotNull(machineName, "machineName");
        Always.RequiresNotNull(serverClass, "serverClass");
        Always.RequiresNotNull(itemId, "itemId");
        WriteItemValue(client, machineName, serverClass, itemId, value, VarTypes.Empty);
    }

    #endregion

    #region DAServerSetClient extensions

    /// <summary>
    /// Forwards with an empty location string.
    /// </summary>
    [NotNull]
    [ElementsNotNull]
    [Throws(typeof(ArgumentNullException))]
    [Throws(typeof(OpcException))]
    public static ServerElementCollection BrowseServers(
        [NotNull] this IEasyDAClient client)
    {
        Always.RequiresNotNull(client, "client");
        return BrowseServers(client, "");
    }

    /// <summary>
    /// The client's own SupportedTechnologies property supplies the second argument. The result
    /// therefore depends on how that client instance is configured, not on anything passed in here.
    /// </summary>
    [NotNull]
    [ElementsNotNull]
    [Throws(typeof(ArgumentNullException))]
    [Throws(typeof(OpcException))]
    public static ServerElementCollection BrowseServers(
        [NotNull] this IEasyDAClient client,
        [NotNull] [ValueDomain(typeof(BaseLib.ValueDomains.LocationValueDomain))] string location)
    {
        Always.RequiresNotNull(client, "client");
        Always.RequiresNotNull(location, "location");
        // Location is only null-checked here; it is not otherwise validated before being passed to
        // the client.
        return client.BrowseServers(location, client.SupportedTechnologies);
    }

    #endregion

    #region DANodeDiscoveryClient extensions

    /// <summary>
    /// Every BrowseBranches chain ends here. It is one client BrowseNodes call whose
    /// DABrowseParameters use DABrowseFilter.Branches with the given name and vendor filters.
    /// </summary>
    [NotNull]
    [ElementsNotNull]
    [Throws(typeof(ArgumentNullException))]
    [Throws(typeof(OpcException))]
    public static DANodeElementCollection BrowseBranches(
        [NotNull] this IEasyDAClient client,
        [NotNull] ServerDescriptor serverDescriptor,
        [NotNull] DANodeDescriptor parentNodeDescriptor,
        [NotNull] string elementNameFilter,
        [NotNull] string vendorFilter)
    {
        Always.RequiresNotNull(client, "client");
        Always.RequiresNotNull(serverDescriptor, "serverDescriptor");
        Always.RequiresNotNull(parentNodeDescriptor, "parentNodeDescriptor");
        Always.RequiresNotNull(elementNameFilter, "elementNameFilter");
        Always.RequiresNotNull(vendorFilter, "vendorFilter");
        return client.BrowseNodes(serverDescriptor, parentNodeDescriptor, new DABrowseParameters(
            DABrowseFilter.Branches, elementNameFilter, vendorFilter));
    }

    /// <summary>
    /// Passes an empty vendor filter to the five-argument overload.
    /// </summary>
    [NotNull]
    [ElementsNotNull]
    [Throws(typeof(ArgumentNullException))]
    [Throws(typeof(OpcException))]
    public static DANodeElementCollection BrowseBranches(
        [NotNull] this IEasyDAClient client,
        [NotNull] ServerDescriptor serverDescriptor,
        [NotNull] DANodeDescriptor parentNodeDescriptor,
        [NotNull] string elementNameFilter)
    {
        Always.RequiresNotNull(client, "client");
        Always.RequiresNotNull(serverDescriptor, "serverDescriptor");
        Always.RequiresNotNull(parentNodeDescriptor, "parentNodeDescriptor");
        Always.RequiresNotNull(elementNameFilter, "elementNameFilter");
        return BrowseBranches(client, serverDescriptor, parentNodeDescriptor, elementNameFilter, "");
    }

    /// <summary>
    /// Passes an empty element name filter, which then gets an empty vendor filter one step further
    /// on.
    /// </summary>
    [NotNull]
    [ElementsNotNull]
    [Throws(typeof(ArgumentNullException))]
    [Throws(typeof(OpcException))]
    public static DANodeElementCollection BrowseBranches(
        [NotNull] this IEasyDAClient client,
        [NotNull] ServerDescriptor serverDescriptor,
        [NotNull] DANodeDescriptor parentNodeDescriptor)
    {
        Always.RequiresNotNull(client, "client");
        Always.RequiresNotNull(serverDescriptor, "serverDescriptor");
        Always.RequiresNotNull(parentNodeDescriptor, "parentNodeDescriptor");
        return BrowseBranches(client, serverDescriptor, parentNodeDescriptor, "");
    }

    /// <summary>
    /// Passes an empty string as the parent node descriptor argument.
    /// </summary>
    [NotNull]
    [ElementsNotNull]
    [Throws(typeof(ArgumentNullException))]
    [Throws(typeof(OpcException))]
    public static DANodeElementCollection BrowseBranches(
        [NotNull] this IEasyDAClient client,
        [NotNull] ServerDescriptor serverDescriptor)
    {
        Always.RequiresNotNull(client, "client");
        Always.RequiresNotNull(serverDescriptor, "serverDescriptor");
        return BrowseBranches(client, serverDescriptor, "");
    }

    /// <summary>
    /// String overload. It builds the ServerDescriptor and passes parentItemId where a
    /// DANodeDescriptor is expected.
    /// </summary>
    [NotNull]
    [ElementsNotNull]
    [Throws(typeof(ArgumentNullException))]
    [Throws(typeof(OpcException))]
    public static DANodeElementCollection BrowseBranches(
        [NotNull] this IEasyDAClient client,
        [NotNull] [ValueDomain(typeof(BaseLib.ValueDomains.MachineNameValueDomain))] string machineName,
        [NotNull] string serverClass,
        [NotNull] string parentItemId,
        [NotNull] string elementNameFilter,
        [NotNull] string vendorFilter)
    {
        Always.RequiresNotNull(client, "client");
        Always.RequiresNotNull(machineName, "machineName");
        Always.RequiresNotNull(serverClass, "serverClass");
        Always.RequiresNotNull(parentItemId, "parentItemId");
        Always.RequiresNotNull(elementNameFilter, "elementNameFilter");
        Always.RequiresNotNull(vendorFilter, "vendorFilter");
        return BrowseBranches(client, new ServerDescriptor(machineName, serverClass), parentItemId,
            elementNameFilter, vendorFilter);
    }

    /// <summary>
    /// Passes an empty vendor filter.
    /// </summary>
    [NotNull]
    [ElementsNotNull]
    [Throws(typeof(ArgumentNullException))]
    [Throws(typeof(OpcException))]
    public static DANodeElementCollection BrowseBranches(
        [NotNull] this IEasyDAClient client,
        [NotNull] [ValueDomain(typeof(BaseLib.ValueDomains.MachineNameValueDomain))] string machineName,
        [NotNull] string serverClass,
        [NotNull] string parentItemId,
        [NotNull] string elementNameFilter)
    {
        Always.RequiresNotNull(client, "client");
        Always.RequiresNotNull(machineName, "machineName");
        Always.RequiresNotNull(serverClass, "serverClass");
        Always.RequiresNotNull(parentItemId, "parentItemId");
        Always.RequiresNotNull(elementNameFilter, "elementNameFilter");
        return BrowseBranches(client, machineName, serverClass, parentItemId, elementNameFilter, "");
    }

    /// <summary>
    /// Passes an empty element name filter.
    /// </summary>
    [NotNull]
    [ElementsNotNull]
    [Throws(typeof(ArgumentNullException))]
    [Throws(typeof(OpcException))]
    public static DANodeElementCollection BrowseBranches(
        [NotNull] this IEasyDAClient client,
        [NotNull] [ValueDomain(typeof(BaseLib.ValueDomains.MachineNameValueDomain))] string machineName,
        [NotNull] string serverClass,
        [NotNull] string parentItemId)
    {
        Always.RequiresNotNull(client, "client");
        Always.RequiresNotNull(machineName, "machineName");
        Always.RequiresNotNull(serverClass, "serverClass");
        Always.RequiresNotNull(parentItemId, "parentItemId");
        return BrowseBranches(client, machineName, serverClass, parentItemId, "");
    }

    /// <summary>
    /// Example chain: BrowseBranches(client, "m", "c") goes here, then to parentItemId "", then
    /// elementNameFilter "", then vendorFilter "". The ServerDescriptor is built next, and finally
    /// the client's BrowseNodes is called with DABrowseFilter.Branches.
    /// </summary>
    [NotNull]
    [ElementsNotNull]
    [Throws(typeof(ArgumentNullException))]
    [Throws(typeof(OpcException))]
    public static DANodeElementCollection BrowseBranches(
        [NotNull] this IEasyDAClient client,
        [NotNull] [ValueDomain(typeof(BaseLib.ValueDomains.MachineNameValueDomain))] string machineName,
        [NotNull] string serverClass)
    {
        Always.RequiresNotNull(client, "client");
        Always.RequiresNotNull(machineName, "machineName");
        Always.RequiresNotNull(serverClass, "serverClass");
        return BrowseBranches(client, machineName, serverClass, "");
    }

    /// <summary>
    /// Same as the Branches chain except the DABrowseParameters use DABrowseFilter.Leaves. Each
    /// shorter overload below adds one empty filter or parent in the same order.
    /// </summary>
    [NotNull]
    [ElementsNotNull]
    [Throws(typeof(ArgumentNullException))]
    [Throws(typeof(OpcException))]
    public static DANodeElementCollection BrowseLeaves(
        [NotNull] this IEasyDAClient client,
        [NotNull] ServerDescriptor serverDescriptor,
        [NotNull] DANodeDescriptor parentNodeDescriptor,
        [NotNull] string elementNameFilter,
        [NotNull] string vendorFilter)
    {
        Always.RequiresNotNull(client, "client");
        Always.RequiresNotNull(serverDescriptor, "serverDescriptor");
        Always.RequiresNotNull(parentNodeDescriptor, "parentNodeDescriptor");
        Always.RequiresNotNull(elementNameFilter, "elementNameFilter");
        Always.RequiresNotNull(vendorFilter, "vendorFilter");
        return client.BrowseNodes(serverDescriptor, parentNodeDescriptor, new DABrowseParameters(
            DABrowseFilter.Leaves, elementNameFilter, vendorFilter));
    }

    /// <summary>
    /// Passes an empty vendor filter.
    /// </summary>
    [NotNull]
    [ElementsNotNull]
    [Throws(typeof(ArgumentNullException))]
    [Throws(typeof(OpcException))]
    public static DANodeElementCollection BrowseLeaves(
        [NotNull] this IEasyDAClient client,
        [NotNull] ServerDescriptor serverDescriptor,
        [NotNull] DANodeDescriptor parentNodeDescriptor,
        [NotNull] string elementNameFilter)
    {
        Always.RequiresNotNull(client, "client");
        Always.RequiresNotNull(serverDescriptor, "serverDescriptor");
        Always.RequiresNotNull(parentNodeDescriptor, "parentNodeDescriptor");
        Always.RequiresNotNull(elementNameFilter, "elementNameFilter");
        return BrowseLeaves(client, serverDescriptor, parentNodeDescriptor, elementNameFilter, "");
    }

    /// <summary>
    /// Passes an empty element name filter.
    /// </summary>
    [NotNull]
    [ElementsNotNull]
    [Throws(typeof(ArgumentNullException))]
    [Throws(typeof(OpcException))]
    public static DANodeElementCollection BrowseLeaves(
        [NotNull] this IEasyDAClient client,
        [NotNull] ServerDescriptor serverDescriptor,
        [NotNull] DANodeDescriptor parentNodeDescriptor)
    {
        Always.RequiresNotNull(client, "client");
        Always.RequiresNotNull(serverDescriptor, "serverDescriptor");
        Always.RequiresNotNull(parentNodeDescriptor, "parentNodeDescriptor");
        return BrowseLeaves(client, serverDescriptor, parentNodeDescriptor, "");
    }

    /// <summary>
    /// Passes an empty string as the parent node descriptor argument.
    /// </summary>
    [NotNull]
    [ElementsNotNull]
    [Throws(typeof(ArgumentNullException))]
    [Throws(typeof(OpcException))]
    public static DANodeElementCollection BrowseLeaves(
        [NotNull] this IEasyDAClient client,
        [NotNull] ServerDescriptor serverDescriptor)
    {
        Always.RequiresNotNull(client, "client");
        Always.RequiresNotNull(serverDescriptor, "serverDescriptor");
        return BrowseLeaves(client, serverDescriptor, "");
    }

    /// <summary>
    /// String overload. It builds the ServerDescriptor and passes parentItemId where a
    /// DANodeDescriptor is expected.
    /// </summary>
    [NotNull]
    [ElementsNotNull]
    [Throws(typeof(ArgumentNullException))]
    [Throws(typeof(OpcException))]
    public static DANodeElementCollection BrowseLeaves(
        [NotNull] this IEasyDAClient client,
        [NotNull] [ValueDomain(typeof(BaseLib.ValueDomains.MachineNameValueDomain))] string machineName,
        [NotNull] string serverClass,
        [NotNull] string parentItemId,
        [NotNull] string elementNameFilter,
        [NotNull] string vendorFilter)
    {
        Always.RequiresNotNull(client, "client");
        Always.RequiresNotNull(machineName, "machineName");
        Always.RequiresNotNull(serverClass, "serverClass");
        Always.RequiresNotNull(parentItemId, "parentItemId");
        Always.RequiresNotNull(elementNameFilter, "elementNameFilter");
        Always.RequiresNotNull(vendorFilter, "vendorFilter");
        return BrowseLeaves(client, new ServerDescriptor(machineName, serverClass), parentItemId,
            elementNameFilter, vendorFilter);
    }

    /// <summary>
    /// Passes an empty vendor filter.
    /// </summary>
    [NotNull]
    [ElementsNotNull]
    [Throws(typeof(ArgumentNullException))]
    [Throws(typeof(OpcException))]
    public static DANodeElementCollection BrowseLeaves(
        [NotNull] this IEasyDAClient client,
        [NotNull] [ValueDomain(typeof(BaseLib.ValueDomains.MachineNameValueDomain))] string machineName,
        [NotNull] string serverClass,
        [NotNull] string parentItemId,
        [NotNull] string elementNameFilter)
    {
        Always.RequiresNotNull(client, "client");
        Always.RequiresNotNull(machineName, "machineName");
        Always.RequiresNotNull(serverClass, "serverClass");
        Always.RequiresNotNull(parentItemId, "parentItemId");
        Always.RequiresNotNull(elementNameFilter, "elementNameFilter");
        return BrowseLeaves(client, machineName, serverClass, parentItemId, elementNameFilter, "");
    }

    /// <summary>
    /// Passes an empty element name filter.
    /// </summary>
    [NotNull]
    [ElementsNotNull]
    [Throws(typeof(ArgumentNullException))]
    [Throws(typeof(OpcException))]
    public static DANodeElementCollection BrowseLeaves(
        [NotNull] this IEasyDAClient client,
        [NotNull] [ValueDomain(typeof(BaseLib.ValueDomains.MachineNameValueDomain))] string machineName,
        [NotNull] string serverClass,
        [NotNull] string parentItemId)
    {
        Always.RequiresNotNull(client, "client");
        Always.RequiresNotNull(machineName, "machineName");
        Always.RequiresNotNull(serverClass, "serverClass");
        Always.RequiresNotNull(parentItemId, "parentItemId");
        return BrowseLeaves(client, machineName, serverClass, parentItemId, "");
    }

    /// <summary>
    /// Passes an empty parent item ID and then follows the same chain as the other Leaves
    /// overloads.
    /// </summary>
    [NotNull]
    [ElementsNotNull]
    [Throws(typeof(ArgumentNullException))]
    [Throws(typeof(OpcException))]
    public static DANodeElementCollection BrowseLeaves(
        [NotNull] this IEasyDAClient client,
        [NotNull] [ValueDomain(typeof(BaseLib.ValueDomains.MachineNameValueDomain))] string machineName,
        [NotNull] string serverClass)
    {
        Always.RequiresNotNull(client, "client");
        Always.RequiresNotNull(machineName, "machineName");
        Always.RequiresNotNull(serverClass, "serverClass");
        return BrowseLeaves(client, machineName, serverClass, "");
    }

    /// <summary>
    /// Lets the caller choose any browse filter through browseParameters instead of a fixed
    /// Branches or Leaves filter. Only the server descriptor is built here.
    /// </summary>
    [NotNull]
    [ElementsNotNull]
    [Throws(typeof(ArgumentNullException))]
    [Throws(typeof(OpcException))]
    public static DANodeElementCollection BrowseNodes(
        [NotNull] this IEasyDAClient client,
        [NotNull] [ValueDomain(typeof(BaseLib.ValueDomains.MachineNameValueDomain))] string machineName,
        [NotNull] string serverClass,
        [NotNull] string parentItemId,
        [NotNull] DABrowseParameters browseParameters)
    {
        Always.RequiresNotNull(client, "client");
        Always.RequiresNotNull(machineName, "machineName");
        Always.RequiresNotNull(serverClass, "serverClass");
        Always.RequiresNotNull(parentItemId, "parentItemId");
        Always.RequiresNotNull(browseParameters, "browseParameters");
        return client.BrowseNodes(new ServerDescriptor(machineName, serverClass), parentItemId, browseParameters);
    }

    /// <summary>
    /// Builds the ServerDescriptor from the strings and asks the client for the access paths of
    /// itemId.
    /// </summary>
    [NotNull]
    [ElementsNotNull]
    [Throws(typeof(ArgumentNullException))]
    [Throws(typeof(OpcException))]
    public static string[] BrowseAccessPaths(
        [NotNull] this IEasyDAClient client,
        [NotNull] [ValueDomain(typeof(BaseLib.ValueDomains.MachineNameValueDomain))] string machineName,
        [NotNull] string serverClass,
        [NotNull] string itemId)
    {
        Always.RequiresNotNull(client, "client");
        Always.RequiresNotNull(machineName, "machineName");
        Always.RequiresNotNull(serverClass, "serverClass");
        Always.RequiresNotNull(itemId, "itemId");
        return client.BrowseAccessPaths(new ServerDescriptor(machineName, serverClass), itemId);
    }

    /// <summary>
    /// Builds the ServerDescriptor and asks the client for the property elements of itemId.
    /// </summary>
    [NotNull]
    [ElementsNotNull]
    [Throws(typeof(ArgumentNullException))]
    [Throws(typeof(OpcException))]
    public static DAPropertyElementCollection BrowseProperties(
        [NotNull] this IEasyDAClient client,
        [NotNull] [ValueDomain(typeof(BaseLib.ValueDomains.MachineNameValueDomain))] string machineName,
        [NotNull] string serverClass,
        [NotNull] string itemId)
    {
        Always.RequiresNotNull(client, "client");
        Always.RequiresNotNull(machineName, "machineName");
        Always.RequiresNotNull(serverClass, "serverClass");
        Always.RequiresNotNull(itemId, "itemId");
        return client.BrowseProperties(new ServerDescriptor(machineName, serverClass), itemId);
    }

    #endregion

    #region DAItemSubscriptionClient extensions

    /// <summary>
    /// Every single-item SubscribeItem chain ends here. The subscription arguments go into a
    /// one-element array, and the handle at index 0 is returned.
    /// </summary>
    [Throws(typeof(ArgumentNullException))]
    public static int SubscribeItem(
        [NotNull] this IEasyDAClient client,
        [NotNull] EasyDAItemSubscriptionArguments easyItemSubscriptionArguments)
    {
        Always.RequiresNotNull(client, "client");
        Always.RequiresNotNull(easyItemSubscriptionArguments, "easyItemSubscriptionArguments");

        EasyDAItemSubscriptionArguments[] easyItemSubscriptionArgumentsArray = { easyItemSubscriptionArguments };
        // Unlike the read and write wrappers, no CheckSuccess call is made. The handle is returned
        // exactly as the client produced it.
        return client.SubscribeMultipleItems(easyItemSubscriptionArgumentsArray)[0];
    }

    /// <summary>
    /// Supplies a null callback. The only shown overload taking (DAItemGroupArguments,
    /// EasyDAItemChangedEventHandler) is the next one.
    /// </summary>
    [Throws(typeof(ArgumentNullException))]
    public static int SubscribeItem(
        [NotNull] this IEasyDAClient client,
        [NotNull] DAItemGroupArguments itemGroupArguments)
    {
        Always.RequiresNotNull(client, "client");
        Always.RequiresNotNull(itemGroupArguments, "itemGroupArguments");
        return SubscribeItem(client, itemGroupArguments, null);
    }

    /// <summary>
    /// The callback may be null and is stored with the group arguments in a new
    /// EasyDAItemSubscriptionArguments.
    /// </summary>
    [Throws(typeof(ArgumentNullException))]
    public static int SubscribeItem(
        [NotNull] this IEasyDAClient client,
        [NotNull] DAItemGroupArguments itemGroupArguments,
        [CanBeNull] EasyDAItemChangedEventHandler callback)
    {
        Always.RequiresNotNull(client, "client");
        Always.RequiresNotNull(itemGroupArguments, "itemGroupArguments");
        return SubscribeItem(client,
            new EasyDAItemSubscriptionArguments(itemGroupArguments, callback));
    }

    /// <summary>
    /// Builds EasyDAItemSubscriptionArguments from server, item, group parameters, callback and
    /// state. Both the callback and state may be null.
    /// </summary>
    [Throws(typeof(ArgumentNullException))]
    public static int SubscribeItem(
        [NotNull] this IEasyDAClient client,
        [NotNull] ServerDescriptor serverDescriptor,
        [NotNull] DAItemDescriptor itemDescriptor,
        [NotNull] DAGroupParameters groupParameters,
        [CanBeNull] EasyDAItemChangedEventHandler callback,
        [CanBeNull] object state)
    {
        Always.RequiresNotNull(client, "client");
        Always.RequiresNotNull(serverDescriptor, "serverDescriptor");
        Always.RequiresNotNull(itemDescriptor, "itemDescriptor");
        Always.RequiresNotNull(groupParameters, "groupParameters");
        return SubscribeItem(client, new EasyDAItemSubscriptionArguments(serverDescriptor,
            itemDescriptor, groupParameters, callback, state));
    }

    /// <summary>
    /// Passes a null callback and the given state. The six arguments bind to the overload above.
    /// </summary>
    [Throws(typeof(ArgumentNullException))]
    public static int SubscribeItem(
        [NotNull] this IEasyDAClient client,
        [NotNull] ServerDescriptor serverDescriptor,
        [NotNull] DAItemDescriptor itemDescriptor,
        [NotNull] DAGroupParameters groupParameters,
        [CanBeNull] object state)
    {
        Always.RequiresNotNull(client, "client");
        Always.RequiresNotNull(serverDescriptor, "serverDescriptor");
        Always.RequiresNotNull(itemDescriptor, "itemDescriptor");
        Always.RequiresNotNull(groupParameters, "groupParameters");
        return SubscribeItem(client, serverDescriptor, itemDescriptor, groupParameters, null, state);
    }

    /// <summary>
    /// Every string-based SubscribeItem chain passes through here. The strings, update rate and
    /// deadband are turned into ServerDescriptor, DAItemDescriptor and DAGroupParameters.
    /// </summary>
    [Throws(typeof(ArgumentException))]
    [Throws(typeof(ArgumentNullException))]
    [Throws(typeof(ArgumentOutOfRangeException))]
    public static int SubscribeItem(
        [NotNull] this IEasyDAClient client,
        [NotNull] [ValueDomain(typeof(BaseLib.ValueDomains.MachineNameValueDomain))] string machineName,
        [NotNull] string serverClass,
        [NotNull] string itemId,
        [NotNull] VarType dataType,
        int requestedUpdateRate,
        float percentDeadband,
        [CanBeNull] EasyDAItemChangedEventHandler callback,
        [CanBeNull] object state)
    {
        Always.RequiresNotNull(client, "client");
        Always.RequiresNotNull(machineName, "machineName");
        Always.RequiresNotNull(serverClass, "serverClass");
        Always.RequiresNotNull(itemId, "itemId");
        Always.RequiresNotNull(dataType, "dataType");
        DAUtilities.ValidateDataType(dataType, "dataType");
        // ValidateUpdateRate and ValidatePercentDeadband are the sources of the declared
        // ArgumentOutOfRangeException. Overloads higher in the chain call the same validators, so
        // a value may be validated more than once before arriving here.
        DAUtilities.ValidateUpdateRate(requestedUpdateRate, "requestedUpdateRate");
        DAUtilities.ValidatePercentDeadband(percentDeadband, "percentDeadband");
        return SubscribeItem(client,
            new ServerDescriptor(machineName, serverClass),
            new DAItemDescriptor(itemId, dataType),
            new DAGroupParameters(requestedUpdateRate, percentDeadband),
            callback,
            state);
    }

    /// <summary>
    /// Forwards with a null callback. The nine arguments bind to the overload above, because the
    /// state parameter is object there.
    /// </summary>
    [Throws(typeof(ArgumentException))]
    [Throws(typeof(ArgumentNullException))]
    [Throws(typeof(ArgumentOutOfRangeException))]
    public static int SubscribeItem(
        [NotNull] this IEasyDAClient client,
        [NotNull] [ValueDomain(typeof(BaseLib.ValueDomains.MachineNameValueDomain))] string machineName,
        [NotNull] string serverClass,
        [NotNull] string itemId,
        [NotNull] VarType dataType,
        int requestedUpdateRate,
        float percentDeadband,
        [CanBeNull] object state)
    {
        Always.RequiresNotNull(client, "client");
        Always.RequiresNotNull(machineName, "machineName");
        Always.RequiresNotNull(serverClass, "serverClass");
        Always.RequiresNotNull(itemId, "itemId");
        Always.RequiresNotNull(dataType, "dataType");
        DAUtilities.ValidateDataType(dataType, "dataType");
        DAUtilities.ValidateUpdateRate(requestedUpdateRate, "requestedUpdateRate");
        DAUtilities.ValidatePercentDeadband(percentDeadband, "percentDeadband");
        return SubscribeItem(client,
            machineName,
            serverClass,
            itemId,
            dataType,
            requestedUpdateRate,
            percentDeadband,
            null,
            state);
    }

    /// <summary>
    /// Fixes the deadband at 0, so the callee's DAGroupParameters gets requestedUpdateRate with a
    /// zero deadband.
    /// </summary>
    [Throws(typeof(ArgumentException))]
    [Throws(typeof(ArgumentNullException))]
    [Throws(typeof(ArgumentOutOfRangeException))]
    public static int SubscribeItem(
        [NotNull] this IEasyDAClient client,
        [NotNull] [ValueDomain(typeof(BaseLib.ValueDomains.MachineNameValueDomain))] string machineName,
        [NotNull] string serverClass,
        [NotNull] string itemId,
        [NotNull] VarType dataType,
        int requestedUpdateRate,
        [CanBeNull] EasyDAItemChangedEventHandler callback,
        [CanBeNull] object state)
    {
        Always.RequiresNotNull(client, "client");
        Always.RequiresNotNull(machineName, "machineName");
        Always.RequiresNotNull(serverClass, "serverClass");
        Always.RequiresNotNull(itemId, "itemId");
        Always.RequiresNotNull(dataType, "dataType");
        DAUtilities.ValidateDataType(dataType, "dataType");
        DAUtilities.ValidateUpdateRate(requestedUpdateRate, "requestedUpdateRate");
        // The literal 0 converts implicitly to float, so this call binds to the nine-parameter
        // overload with percentDeadband.
        return SubscribeItem(client,
            machineName,
            serverClass,
            itemId,
            dataType,
            requestedUpdateRate,
            0,
            callback,
            state);
    }

    /// <summary>
    /// Forwards with a zero deadband. The literal 0 cannot convert to a delegate type, so this
    /// binds to the state-only overload with a float deadband, not to the callback overload.
    /// </summary>
    [Throws(typeof(ArgumentException))]
    [Throws(typeof(ArgumentNullException))]
    [Throws(typeof(ArgumentOutOfRangeException))]
    public static int SubscribeItem(
        [NotNull] this IEasyDAClient client,
        [NotNull] [ValueDomain(typeof(BaseLib.ValueDomains.MachineNameValueDomain))] string machineName,
        [NotNull] string serverClass,
        [NotNull] string itemId,
        [NotNull] VarType dataType,
        int requestedUpdateRate,
        [CanBeNull] object state)
    {
        Always.RequiresNotNull(client, "client");
        Always.RequiresNotNull(machineName, "machineName");
        Always.RequiresNotNull(serverClass, "serverClass");
        Always.RequiresNotNull(itemId, "itemId");
        Always.RequiresNotNull(dataType, "dataType");
        DAUtilities.ValidateDataType(dataType, "dataType");
        DAUtilities.ValidateUpdateRate(requestedUpdateRate, "requestedUpdateRate");
        return SubscribeItem(client,
            machineName,
            serverClass,
            itemId,
            dataType,
            requestedUpdateRate,
            0,
            state);
    }

    /// <summary>
    /// Supplies VarTypes.Empty as the data type. The callback argument is typed as
    /// EasyDAItemChangedEventHandler, so the call binds to the callback-and-state overload.
    /// </summary>
    [Throws(typeof(ArgumentNullException))]
    [Throws(typeof(ArgumentOutOfRangeException))]
    public static int SubscribeItem(
        [NotNull] this IEasyDAClient client,
        [NotNull] [ValueDomain(typeof(BaseLib.ValueDomains.MachineNameValueDomain))] string machineName,
        [NotNull] string serverClass,
        [NotNull] string itemId,
        int requestedUpdateRate,
        [CanBeNull] EasyDAItemChangedEventHandler callback,
        [CanBeNull] object state)
    {
        Always.RequiresNotNull(client, "client");
        Always.RequiresNotNull(machineName, "machineName");
        Always.RequiresNotNull(serverClass, "serverClass");
        Always.RequiresNotNull(itemId, "itemId");
        DAUtilities.ValidateUpdateRate(requestedUpdateRate, "requestedUpdateRate");
        return SubscribeItem(client,
            machineName,
            serverClass,
            itemId,
            VarTypes.Empty,
            requestedUpdateRate,
            callback,
            state);
    }

    /// <summary>
    /// Passes a null state and forwards to the overload above.
    /// </summary>
    [Throws(typeof(ArgumentNullException))]
    [Throws(typeof(ArgumentOutOfRangeException))]
    public static int SubscribeItem(
        [NotNull] this IEasyDAClient client,
        [NotNull] [ValueDomain(typeof(BaseLib.ValueDomains.MachineNameValueDomain))] string machineName,
        [NotNull] string serverClass,
        [NotNull] string itemId,
        int requestedUpdateRate,
        [CanBeNull] EasyDAItemChangedEventHandler callback)
    {
        Always.RequiresNotNull(client, "client");
        Always.RequiresNotNull(machineName, "machineName");
        Always.RequiresNotNull(serverClass, "serverClass");
        Always.RequiresNotNull(itemId, "itemId");
        DAUtilities.ValidateUpdateRate(requestedUpdateRate, "requestedUpdateRate");
        return SubscribeItem(client,
            machineName,
            serverClass,
            itemId,
            VarTypes.Empty,
            requestedUpdateRate,
            callback,
            null);
    }

    /// <summary>
    /// Supplies VarTypes.Empty. The seven arguments bind to the state-only overload that takes a
    /// data type and update rate.
    /// </summary>
    [Throws(typeof(ArgumentNullException))]
    [Throws(typeof(ArgumentOutOfRangeException))]
    public static int SubscribeItem(
        [NotNull] this IEasyDAClient client,
        [NotNull] [ValueDomain(typeof(BaseLib.ValueDomains.MachineNameValueDomain))] string machineName,
        [NotNull] string serverClass,
        [NotNull] string itemId,
        int requestedUpdateRate,
        [CanBeNull] object state)
    {
        Always.RequiresNotNull(client, "client");
        Always.RequiresNotNull(machineName, "machineName");
        Always.RequiresNotNull(serverClass, "serverClass");
        Always.RequiresNotNull(itemId, "itemId");
        DAUtilities.ValidateUpdateRate(requestedUpdateRate, "requestedUpdateRate");
        return SubscribeItem(client,
            machineName,
            serverClass,
            itemId,
            VarTypes.Empty,
            requestedUpdateRate,
            state);
    }

    /// <summary>
    /// Adds specified item to a OPC group and subscribes to its changes.
    /// </summary>
    /// <param name="client">This client.</param>
    /// <param name="machineName">Name of the machine where the OPC server is.</param>
    /// <param name="serverClass">Class of the OPC server.</param>
    /// <param name="itemId">OPC item identifier.</param>
    /// <param name="requestedUpdateRate">Requested update rate (in milliseconds).</param>
    /// <returns>
    /// A client handle identifying the group in the client (this) application.
    /// This client handle must be used to subsequently access the group and to unsubscribe from the item.
    /// </returns>
    [Throws(typeof(ArgumentNullException))]
    [Throws(typeof(ArgumentOutOfRangeException))]
    public static int SubscribeItem(
        [NotNull] this IEasyDAClient client,
        [NotNull] [ValueDomain(typeof(BaseLib.ValueDomains.MachineNameValueDomain))] string machineName,
        [NotNull] string serverClass,
        [NotNull] string itemId,
        int requestedUpdateRate)
    {
        // Worked chain: the null below is an untyped literal, and C# picks the overload whose last
        // parameter is EasyDAItemChangedEventHandler, because that type is more specific than
        // object. The chain then runs through VarTypes.Empty, a null state, a zero deadband, the
        // descriptor overload, and finally the array-wrapping overload.
        Always.RequiresNotNull(client, "client");
        Always.RequiresNotNull(machineName, "machineName");
        Always.RequiresNotNull(serverClass, "serverClass");
        Always.RequiresNotNull(itemId, "itemId");
        DAUtilities.ValidateUpdateRate(requestedUpdateRate, "requestedUpdateRate");
        return SubscribeItem(client,
            machineName,
            serverClass,
            itemId,
            requestedUpdateRate,
            null);
    }

    /// <summary>
    /// Forwards with a null callback. Every item in the batch is then subscribed without a
    /// callback.
    /// </summary>
    [NotNull]
    [Throws(typeof(ArgumentNullException))]
    public static int[] SubscribeMultipleItems(
        [NotNull] this IEasyDAClient client,
        [NotNull] [ElementsNotNull] DAItemGroupArguments[] itemGroupArgumentsArray)
    {
        Always.RequiresNotNull(client, "client");
        Always.RequiresAllNotNull(itemGroupArgumentsArray, "itemGroupArgumentsArray");
        return SubscribeMultipleItems(client, itemGroupArgumentsArray, null);
    }

    /// <summary>
    /// The one callback, possibly null, is attached to every item. ConvertAllWithCheck builds one
    /// EasyDAItemSubscriptionArguments per group argument.
    /// </summary>
    [NotNull]
    [Throws(typeof(ArgumentNullException))]
    public static int[] SubscribeMultipleItems(
        [NotNull] this IEasyDAClient client,
        [NotNull] [ElementsNotNull] DAItemGroupArguments[] itemGroupArgumentsArray,
        [CanBeNull] EasyDAItemChangedEventHandler callback)
    {
        Always.RequiresNotNull(client, "client");
        Always.RequiresAllNotNull(itemGroupArgumentsArray, "itemGroupArgumentsArray");
        EasyDAItemSubscriptionArguments[] easyItemSubscriptionArgumentsArray =
            itemGroupArgumentsArray.ConvertAllWithCheck(
                (itemGroupArguments) => new EasyDAItemSubscriptionArguments(itemGroupArguments, callback));
        // Returns the client's handle array as it is, without a per-item check.
        return client.SubscribeMultipleItems(easyItemSubscriptionArgumentsArray);
    }

    /// <summary>
    /// Wraps one handle-and-parameters pair in an array for the client's batch change. Nothing is
    /// returned, and no CheckSuccess call is made here.
    /// </summary>
    [Throws(typeof(ArgumentException))]
    [Throws(typeof(ArgumentNullException))]
    public static void ChangeItemSubscription(
        [NotNull] this IEasyDAClient client,
        [NotNull] DAHandleGroupArguments handleGroupArguments)
    {
        Always.RequiresNotNull(client, "client");
        Always.RequiresNotNull(handleGroupArguments, "handleGroupArguments");
        DAHandleGroupArguments[] handleGroupArgumentsArray = { handleGroupArguments };
        client.ChangeMultipleItemSubscriptions(handleGroupArgumentsArray);
    }

    [Throws(typeof(ArgumentException))]
    [Throws(typeof(ArgumentNullException))]
    public static void ChangeItemSubscription(
        [NotNull] this IEasyDAClient client,
        int handle,
        [NotNull] DAGroupParameters groupParameters)
    {
        // PassThroughNonNull checks a value and hands it on inline. Arguments are evaluated left
        // to right, so client is checked before groupParameters, and both are checked before
        // DAHandleGroupArguments is constructed.
        ChangeItemSubscription(Always.PassThroughNonNull(client, "client"),
            new DAHandleGroupArguments(handle, Always.PassThroughNonNull(groupParameters, "groupParameters")));
    }

    /// <summary>
    /// The handle is passed to the client as given; only client is checked in this method.
    /// </summary>
    [Throws(typeof(ArgumentException))]
    [Throws(typeof(ArgumentNullException))]
    public static void UnsubscribeItem(
        [NotNull] this IEasyDAClient client,
        int handle)
    {
        Always.RequiresNotNull(client, "client");
        int[] intArray = { handle };
        client.UnsubscribeMultipleItems(intArray);
    }

    /// <summary>
    /// Called from the parallel conversion in ReadMultipleItemValues. It looks up an
    /// IExceptionTransformer through the GetService extension from
    /// Microsoft.Extensions.DependencyInjection, which returns null when no such service is
    /// available.
    /// </summary>
    [NotNull]
    [ThrowsNothing]
    private static Exception TransformException([NotNull] Exception exception,
        [NotNull] IEasyDAClient client, [NotNull] DAReadItemArguments readItemArguments, int operandCount)
    {
        BaseLib.Internal.IExceptionTransformer? exceptionTransformer = client.GetService<BaseLib.Internal.IExceptionTransformer>();
        // If the client provides no transformer, the original exception is returned unchanged, so
        // reads still work without one.
        if (exceptionTransformer == null)
            return exception;

        // The transformer gets the exception as a one-element list and a lambda that maps a key to
        // data drawn from this item's arguments. It also gets the batch size and the operation
        // name "ReadMultipleItems" that the transformer receives.
        return exceptionTransformer.TransformException(BriviNex.BaseLib.Collections.Generic.FunctionalList.One(exception),
            (key) => Internal.ErrorTransformingEasyDAClient.GetDataItem(readItemArguments, key),
            operandCount, "ReadMultipleItems");
    }

    /// <summary>
    /// Pulls at most one item change. It asks the client for a batch of size 1 and unwraps it.
    /// </summary>
    [CanBeNull]
    [Throws(typeof(ArgumentException))]
    [Throws(typeof(ArgumentOutOfRangeException))]
    [Description("Attempts to pull an OPC item change subscribed to by the SubscribeMultipleItems or SubscribeItem method.")]
    public static EasyDAItemChangedEventArgs? PullItemChanged(
        [NotNull] this IEasyDAClient client, int millisecondsTimeout)
    {
        Always.RequiresNotNull(client, "client");
        // An invalid timeout fails here as ArgumentException, through the generic Requires, before
        // the client is asked.
        Always.Requires<ArgumentException>(TimeoutUtilities.IsValidTimeout(millisecondsTimeout));

        EasyDAItemChangedEventArgs[] changedEventArgsArray = client.PullMultipleItemChanges(1, millisecondsTimeout);
        // A null array from the client becomes a null return, which the nullable return type
        // allows. Otherwise element 0, the single requested change, is returned.
        return changedEventArgsArray == null ? (EasyDAItemChangedEventArgs?) null : changedEventArgsArray[0];
    }

    #endregion

}



}

// ReSharper restore CheckNamespace
