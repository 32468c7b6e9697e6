using BriviNex.BaseLib.Extensions.Internal;

namespace BriviNex.EasyOpc.UA.DataTypeModel.Implementation;

/// <summary>
/// A data type dictionary provider that returns "not supported" failures for all of its members.
/// </summary>
internal sealed class UAEmptyDataTypeDictionaryProvider : IUADataTypeDictionaryProvider
{
    #region Private static methods

    /// <summary>
    /// The invariant is empty because the class has no instance state to check; the attribute keeps
    /// the member from being reported as unused.
    /// </summary>
    [JetBrains.Annotations.UsedImplicitlyAttribute]
    private static void ClassInvariant()
    {
        // Nothing here
    }

    #endregion

    #region Private static fields

    /// <summary>
    /// One shared exception instance backs every failure this provider returns; it is frozen and
    /// carries a fixed error id so that all results report the same identifiable error.
    /// </summary>
    [JetBrains.Annotations.NotNullAttribute]
    private static readonly System.NotSupportedException NotSupportedException =
        new System.NotSupportedException("The empty data type dictionary provider does not support any operations.").
            SetErrorId("BriviNex.{6B59B196}").Freeze();

    #endregion

    #region Private static methods

    [JetBrains.Annotations.ItemNotNullAttribute]
    [JetBrains.Annotations.NotNullAttribute]
    private static BaseLib.OperationModel.ValueResult[] MakeNotSupportedResultArray(int count)
    {
        // Every element is a failure wrapping the same static exception, so a request for 3
        // identifiers yields 3 failures that differ only in position.
        return BaseLib.Utilities.Internal.ArrayUtilities.Repeat(BaseLib.OperationModel.ValueResult.Failure(NotSupportedException), count);
    }

    [JetBrains.Annotations.ItemNotNullAttribute]
    [JetBrains.Annotations.NotNullAttribute]
    private static BaseLib.OperationModel.Generic.ValueResult<TValue>[] MakeNotSupportedResultArray<TValue>(int count)
    {
        // Same as the non-generic overload, but typed by TValue so each interface method can
        // return its own result element type with the same shared failure.
        return BaseLib.Utilities.Internal.ArrayUtilities.Repeat(BaseLib.OperationModel.ValueResult.Failure<TValue>(NotSupportedException), count);
    }
    #endregion

    #region Class instance (singleton)

    /// <summary>
    /// Singleton class instance.
    /// </summary>
    [JetBrains.Annotations.NotNullAttribute]
    public static readonly UAEmptyDataTypeDictionaryProvider Instance = new();

    #endregion

    #region Interface IUADataTypeDictionaryProvider implementation

    /// <summary>
    /// Gets the filled <see cref="BaseLib.OperationModel.Generic.ValueResult{T}"/> array, corresponding to the array of
    /// <paramref name="dataTypeEncodingIdList"/> value provided as the method argument, from the <b>DataTypeEncodingId</b>
    /// property, if the variable has the <b>HasEncoding</b> reference.
    /// </summary>
    /// <param name="dataTypeEncodingIdList">
    /// The array of values of the "DataTypeEncodingId" property of (data type) variables.
    /// </param>
    /// <returns>
    /// The filled <see cref="BaseLib.OperationModel.Generic.ValueResult{T}"/> array,
    /// corresponding to the <paramref name="dataTypeEncodingIdList"/> argument, from the
    /// <b>DataTypeDescriptionId</b> properties of the variable that has the
    /// <b>HasEncoding[encoding]</b> reference,
    /// where <b>[encoding]</b> corresponds to the <c>DataTypeEncodingId</c> property
    /// that was provided, and the <b>encoding</b> is one of: <b>Default binary</b>,
    /// <b>Default XML</b> or <b>Default JSON</b>.
    /// </returns>
    public BaseLib.OperationModel.Generic.ValueResult<InformationModel.UAModelNodeDescriptor>[] GetDataTypeDescriptionIdsFromDataTypeEncodingIds(
        System.Collections.Generic.IReadOnlyList<InformationModel.UAModelNodeDescriptor> dataTypeEncodingIdList)
    {
        // The result array always has exactly one element per requested identifier, in the same
        // order, so callers can pair results with inputs by index; an empty list yields an empty
        // array. A null list throws when Count is read.
        return MakeNotSupportedResultArray<InformationModel.UAModelNodeDescriptor>(dataTypeEncodingIdList.Count);
    }

    /// <summary>
    /// Gets the filled <see cref="BaseLib.OperationModel.ValueResult"/> array, corresponding to the array of
    /// <paramref name="dataTypeDescriptionIdList"/> value provided as the method argument, for the <b>DataTypeDescription</b>
    /// data type — from the variables' <b>Value</b> property for nodes having the <b>HasDescription</b> reference, else null.
    /// </summary>
    /// <param name="dataTypeDescriptionIdList">
    /// The array of values of the "DataTypeDescriptionId" property of (data type) variables.
    /// </param>
    /// <returns>
    /// The filled <see cref="BaseLib.OperationModel.ValueResult"/> array, corresponding to the <paramref name="dataTypeDescriptionIdList"/>
    /// argument, of the <b>DataTypeDescription</b> data type. The value is read from the <b>Value</b> property of the variable, which is
    /// the target of the <b>HasDescription</b> reference, where the source of the reference is the node, whose <b>NodeId</b> property
    /// is the <c>DataTypeDescriptionId</c> property that was provided as the method argument.
    /// </returns>
    public BaseLib.OperationModel.ValueResult[] GetDataTypeDescriptionsFromDataTypeDescriptionIds(
        System.Collections.Generic.IReadOnlyList<InformationModel.UAModelNodeDescriptor> dataTypeDescriptionIdList)
    {
        // Each requested description id gets a failure rather than a null value, so callers cannot
        // mistake this provider for a node that merely lacks a HasDescription reference.
        return MakeNotSupportedResultArray(dataTypeDescriptionIdList.Count);
    }

    /// <summary>
    /// Gets the filled <see cref="BaseLib.OperationModel.Generic.ValueResult{T}"/> array, corresponding to the array of
    /// <paramref name="dataTypeDictionaryIdList"/> provided as the method argument.
    /// </summary>
    /// <param name="dataTypeDictionaryIdList">
    /// The array of values of the "NodeId" property of nodes that are referenced with
    /// the <b>HasComponent</b> reference (or subtype).
    /// </param>
    /// <returns>
    /// The filled <see cref="BaseLib.OperationModel.Generic.ValueResult{T}"/> array,
    /// corresponding to the <paramref name="dataTypeDictionaryIdList"/> argument.
    /// Each element provides the data types dictionary file that was successfully read, as a raw byte array.
    /// </returns>
    public BaseLib.OperationModel.Generic.ValueResult<byte[]>[] GetDataTypeDictionariesFromDataTypeDictionaryIds(
        System.Collections.Generic.IReadOnlyList<InformationModel.UAModelNodeDescriptor> dataTypeDictionaryIdList)
    {
        // Dictionary contents are never read; each requested dictionary id maps to a failure
        // instead of a byte array, keeping the count equal to the input count.
        return MakeNotSupportedResultArray<byte[]>(dataTypeDictionaryIdList.Count);
    }

    /// <summary>
    /// Gets the filled <see cref="BaseLib.OperationModel.Generic.ValueResult{T}"/> array, corresponding to the array of
    /// <paramref name="dataTypeDescriptionIdList"/> value provided as the method argument, from the <b>DataTypeDictionaryId</b>
    /// property, if the node has the <b>HasDictionaryEntry</b> reference.
    /// </summary>
    /// <param name="dataTypeDescriptionIdList">
    /// The array of values of the "DataTypeDescriptionId" property of (data type) variables.
    /// </param>
    /// <returns>
    /// The filled <see cref="BaseLib.OperationModel.Generic.ValueResult{T}"/> array,
    /// corresponding to the <paramref name="dataTypeDescriptionIdList"/> argument, from the
    /// <b>DataTypeDictionaryId</b> property of the node that has the
    /// <b>HasDictionaryEntry</b> reference
    /// </returns>
    public BaseLib.OperationModel.Generic.ValueResult<InformationModel.UAModelNodeDescriptor>[] GetDataTypeDictionaryIdsFromDataTypeDescriptionIds(
        System.Collections.Generic.IReadOnlyList<InformationModel.UAModelNodeDescriptor> dataTypeDescriptionIdList)
    {
        // No HasDictionaryEntry lookup is made; the result holds one failure per description id,
        // in input order.
        return MakeNotSupportedResultArray<InformationModel.UAModelNodeDescriptor>(dataTypeDescriptionIdList.Count);
    }

    #endregion
}
