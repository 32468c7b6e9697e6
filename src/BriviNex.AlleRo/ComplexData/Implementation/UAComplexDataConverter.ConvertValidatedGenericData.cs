/*
 * Converts validated generic data into OPC UA extension objects in two stages. The overload taking
 * convert-info objects first resolves a data type ID for each item. Items that fail get a failed
 * result, and the rest go with their IDs to the overload taking argument/ID pairs. That overload
 * looks up data type infos for all IDs in one batch and gives failed lookups a failed result. It
 * sends the other items to dictionary-model conversion when the info value is null, and to
 * definition-model conversion otherwise.
 */
using System.Collections.Generic;
using System.Linq;

using JetBrains.Annotations;

using BriviNex.BaseLib.Collections.Generic.Internal.Extensions;
using BriviNex.BaseLib.OperationModel;
using BriviNex.BaseLib.OperationModel.Generic;
using BriviNex.EasyOpc.UA.ComplexData.Internal;
using BriviNex.EasyOpc.UA.DataTypeSchema;
using BriviNex.EasyOpc.UA.InformationModel;


namespace BriviNex.EasyOpc.UA.ComplexData.Implementation;

/// <summary>
/// Complex data converter for OPC UA.
/// </summary>
internal partial class UAComplexDataConverter
{
    #region Private methods

    /// <summary>
    /// Zip pairs each argument tuple with its lookup result by position and stops at the shorter
    /// sequence, so the lookup must return results in input order. The dictionary-model branch
    /// receives the original argument/ID tuples, while the definition-model branch receives the
    /// arguments with the non-null info value.
    /// </summary>
    [NotNull]
    [ItemNotNull]
    private BriviNex.BaseLib.OperationModel.Generic.ValueResult<UAExtensionObject>[]
        ConvertValidatedGenericData(
        [NotNull]
        IReadOnlyList<(
            UAEncodeBodyArguments Arguments, UAModelNodeDescriptor DataTypeId)> argumentsList)
    {
        // Get the data type infos
        var dataTypeInfoResults = _dataTypeDefinitionProvider.GetDataTypeInfosFromDataTypeIds(
            argumentsList.Select(tuple => tuple.DataTypeId).ToList(), false, false);
        

        // Process the succeeded and failed results separately
        return argumentsList
            .Zip(dataTypeInfoResults, (arguments, dataTypeInfoResult) => (arguments, dataTypeInfoResult))
            .ToList()
            .IfThenElse(
                tuple => !tuple.Item2.Succeeded,
                list => list.Select(tuple => ValueResult.FromFailed<UAExtensionObject>(tuple.Item2)),
                list => list.IfThenElse(
                    tuple => tuple.Item2.Value is null,
                    dictionaryList => ConvertValidatedGenericDataInDataTypeDictionaryModel(
                        dictionaryList.Select(tuple => tuple.Item1).ToList()),
                    definitionList => ConvertValidatedGenericDataInDataTypeDefinitionModel(
                        definitionList.Select(tuple => (tuple.Item1.Arguments, tuple.Item2.Value)).ToList())));
    }

    /// <summary>
    /// Each failed ID resolution carries its failure into ValueResult.FromFailed. Successful items
    /// are paired with their resolved IDs and fed to the argument/ID overload.
    /// </summary>
    [NotNull]
    [ItemNotNull]
    private BriviNex.BaseLib.OperationModel.Generic.ValueResult<UAExtensionObject>[]
        ConvertValidatedGenericData(
        [NotNull]
        [ItemNotNull]
        IReadOnlyList<UAConvertGenericObjectInfo> convertGenericObjectInfoList)
    {
        // Resolve the data type IDs
        var dataTypeIdResults = ResolveDataTypeIdsForEncode(convertGenericObjectInfoList);

        // Process the succeeded and failed results separately
        return convertGenericObjectInfoList
            .Zip(dataTypeIdResults, (convertGenericObjectInfo, dataTypeIdResult) =>
                (convertGenericObjectInfo, dataTypeIdResult))
            .ToList()
            .IfThenElse(
                tuple => !tuple.Item2.Succeeded,
                list => list.Select(tuple => ValueResult.FromFailed<UAExtensionObject>(tuple.Item2)),
                list => ConvertValidatedGenericData(
                    list
                        .Select(tuple => (tuple.Item1, tuple.Item2.Value))
                        .ToList()));
    }

    #endregion
}
