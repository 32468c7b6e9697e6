using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using JetBrains.Annotations;
using BriviNex.BaseLib.Extensions.Internal;
using BriviNex.BaseLib.OperationModel;
using BriviNex.BaseLib.OperationModel.Generic;
using BriviNex.BaseLib.Utilities.Internal;
using BriviNex.EasyOpc.UA.AddressSpace;
using BriviNex.EasyOpc.UA.InformationModel;

namespace BriviNex.EasyOpc.UA.DataTypeModel.Implementation;

/// <summary>
/// A data type model provider that performs no processing and fails any operations.
/// </summary>
internal sealed class UAEmptyDataTypeModelProvider : IUADataTypeModelProvider
{
    /// <summary>
    /// The instance.
    /// </summary>
    [NotNull]
    public static readonly UAEmptyDataTypeModelProvider Instance = new UAEmptyDataTypeModelProvider();

    /// <summary>
    /// Called once per batch request rather than once per item, so a delegate that builds a new
    /// exception still yields one exception per returned array.
    /// </summary>
    [NotNull]
    private readonly Func<Exception> _createExceptionFunction;


    /// <summary>
    /// Default constructor.
    /// </summary>
    public UAEmptyDataTypeModelProvider()
        : this(() => NotSupportedException)
    {
    }

    /// <summary>
    /// Constructor with a delegate that provides the exception object.
    /// </summary>
    /// <param name="createExceptionFunction"> A delegate that provides the exception object. </param>
    public UAEmptyDataTypeModelProvider([NotNull] Func<Exception> createExceptionFunction)
    {
        // The delegate is stored without a null check; a null value would only fail when a request
        // method runs.
        _createExceptionFunction = createExceptionFunction;
    }

    [SuppressMessage("Style", "IDE1006:NamingStyle", Justification = "JetBrains Annotations")]
    [UsedImplicitly]
    private static void ClassInvariant()
    {
    }

    /// <summary>
    /// Gets the data type ids for each item in the data type encoding id list.
    /// </summary>
    /// <param name="dataTypeEncodingIdList"> The list of data type encoding ids. </param>
    /// <returns> For each data type encoding node, retrieval result, where success contains the resulting data type node id. </returns>
    public ValueResult<UAModelNodeDescriptor>[] GetDataTypeIdsFromDataTypeEncodingIds(IReadOnlyList<UAModelNodeDescriptor> dataTypeEncodingIdList)
    {
        // The result array always has exactly one failure per input item, keeping results aligned
        // with the request list by index.
        return MakeFailureResultArray<UAModelNodeDescriptor>(dataTypeEncodingIdList.Count);
    }

    /// <summary>
    /// Gets the data type ids for each item in the model node descriptor list.
    /// </summary>
    /// <param name="modelNodeDescriptorList"> The list of model node descriptors. </param>
    /// <returns> For each model node, retrieval result, where success contains the resulting data type node id. </returns>
    public ValueResult<UAModelNodeDescriptor>[] GetDataTypeIdsFromModelNodeDescriptors(IReadOnlyList<UAModelNodeDescriptor> modelNodeDescriptorList)
    {
        return MakeFailureResultArray<UAModelNodeDescriptor>(modelNodeDescriptorList.Count);
    }

    /// <summary>
    /// Gets the encoding node collection for each item in the data type id list.
    /// </summary>
    /// <param name="dataTypeIdList"> The list of data type node ids. </param>
    /// <returns>
    /// For each data type node id, retrieval result, where success contains the collection of either two or four
    /// encoding UA nodes (depending on whether the original data type ID is an encoding ID or data type ID).
    /// </returns>
    public ValueResult<UANodeElementCollection>[] GetEncodingNodeElementCollectionsFromDataTypeIds(IReadOnlyList<UAModelNodeDescriptor> dataTypeIdList)
    {
        return MakeFailureResultArray<UANodeElementCollection>(dataTypeIdList.Count);
    }

    [NotNull]
    private Exception CreateException()
    {
        // Whatever the delegate returns is used as the failure cause, so it is expected never to
        // return null.
        return _createExceptionFunction();
    }

    [NotNull]
    [ItemNotNull]
    private ValueResult<TValue>[] MakeFailureResultArray<TValue>(int count)
    {
        // The exception is created once per call and the same failure result fills every slot, so
        // all items in one result array share one exception object; a count of zero gives an empty
        // array.
        return ArrayUtilities.Repeat(ValueResult.Failure<TValue>(CreateException()), (long)count);
    }

    /// <summary>
    /// One shared, frozen exception with a fixed error id serves every instance built with the
    /// default constructor, so callers see the same object across calls.
    /// </summary>
    [NotNull]
    private static readonly NotSupportedException NotSupportedException =
        new NotSupportedException("The empty data type model provider does not support any operations.")
            .SetErrorId("BriviNex.{EC903C27}").Freeze();
}
