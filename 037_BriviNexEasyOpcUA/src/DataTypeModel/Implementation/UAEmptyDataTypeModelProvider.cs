using System;
using System.Collections.Generic;
using JetBrains.Annotations;
using BriviNex.BaseLib.OperationModel;
using BriviNex.BaseLib.OperationModel.Generic;
using BriviNex.BaseLib.Utilities.Internal;
using BriviNex.EasyOpc.UA.AddressSpace;
using BriviNex.EasyOpc.UA.InformationModel;
using BriviNex.BaseLib.Extensions.Internal;

namespace BriviNex.EasyOpc.UA.DataTypeModel.Implementation;
#region class UAEmptyDataTypeModelProvider

/// <summary>
/// Implements an empty data type model provider.
/// </summary>
internal sealed class UAEmptyDataTypeModelProvider
    : IUADataTypeModelProvider
{
    #region Private Static Fields

    /// <summary>
    /// One shared exception instance serves every failure from the default constructor. It is
    /// frozen, presumably so that no caller can alter the error id or data seen by all others.
    /// </summary>
    [NotNull]
    private static readonly NotSupportedException NotSupportedException =
        new NotSupportedException(message: "The empty data type model provider does not support any operations.")
            .SetErrorId("BriviNex.{EC903C27}").Freeze();

    #endregion
    #region Public Static Properties/Fields

    /// <summary>
    /// An instance of <see cref="UAEmptyDataTypeModelProvider"/>.
    /// </summary>
    [NotNull]
    public static readonly UAEmptyDataTypeModelProvider Instance = new UAEmptyDataTypeModelProvider();

    #endregion
    #region Private Fields

    /// <summary>
    /// Called once per request, not per item, so every element of a returned array carries the same
    /// exception.
    /// </summary>
    [NotNull]
    private readonly Func<Exception> _createExceptionFunction;

    #endregion
    #region Construction

    /// <summary>
    /// Initializes a new instance of the <see cref="UAEmptyDataTypeModelProvider"/> class.
    /// </summary>
    public UAEmptyDataTypeModelProvider()
        : this(createExceptionFunction: (() => NotSupportedException))
    {
    }

    /// <summary>
    /// Initializes a new instance of the <see cref="UAEmptyDataTypeModelProvider"/> class.
    /// </summary>
    public UAEmptyDataTypeModelProvider([NotNull] Func<Exception> createExceptionFunction)
    {
        // The function is stored without a null check. A null function fails only when a method is
        // first called.
        _createExceptionFunction = createExceptionFunction;
    }

    #endregion
    #region Private Methods

    [UsedImplicitly]
    private static void ClassInvariant()
    {
    }

    [NotNull]
    private Exception CreateException()
    {
        return _createExceptionFunction();
    }

    /// <summary>
    /// Builds count identical failures, so the result has one entry per input item. A count of zero
    /// gives an empty array.
    /// </summary>
    [NotNull, ItemNotNull]
    private ValueResult<TValue>[] MakeFailureResultArray<TValue>(int count)
    {
        return ArrayUtilities.Repeat(ValueResult.Failure<TValue>(CreateException()), count);
    }


    #endregion
    #region IUADataTypeModelProvider Members

    /// <summary>
    /// Gets the collection of data type Ids given the collection of encoding Ids.
    /// </summary>
    /// <param name="dataTypeEncodingIdList">The collection of encoding Ids.</param>
    /// <returns>The collection of data type Ids.</returns>
    public ValueResult<UAModelNodeDescriptor>[] GetDataTypeIdsFromDataTypeEncodingIds(
        IReadOnlyList<UAModelNodeDescriptor> dataTypeEncodingIdList)
    {
        // Only the list count is read. The descriptors themselves are never inspected, so null
        // items do not matter.
        return MakeFailureResultArray<UAModelNodeDescriptor>(dataTypeEncodingIdList.Count);
    }

    /// <summary>
    /// Gets the collection of data type Ids given the collection of model node descriptors.
    /// </summary>
    /// <param name="modelNodeDescriptorList">The collection of model node descriptors.</param>
    /// <returns>The collection of data type Ids.</returns>
    public ValueResult<UAModelNodeDescriptor>[] GetDataTypeIdsFromModelNodeDescriptors(
        IReadOnlyList<UAModelNodeDescriptor> modelNodeDescriptorList)
    {
        // Same shape as the encoding lookup, with one failure per input descriptor.
        return MakeFailureResultArray<UAModelNodeDescriptor>(modelNodeDescriptorList.Count);
    }

    /// <summary>
    /// Gets the collection of encoding node element collections given the collection of data type Ids.
    /// </summary>
    /// <param name="dataTypeIdList">The collection of data type Ids.</param>
    /// <returns>The collection of encoding node element collections.</returns>
    public ValueResult<UANodeElementCollection>[] GetEncodingNodeElementCollectionsFromDataTypeIds(
        IReadOnlyList<UAModelNodeDescriptor> dataTypeIdList)
    {
        // Every data type Id maps to a failure. Callers must handle a failed entry at each
        // position.
        return MakeFailureResultArray<UANodeElementCollection>(dataTypeIdList.Count);
    }

    #endregion
}

#endregion
