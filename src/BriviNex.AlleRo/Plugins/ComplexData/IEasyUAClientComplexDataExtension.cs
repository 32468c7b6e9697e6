/*
 * Resolves OPC UA data types into DataType results, one per input and in input order, from data
 * type node descriptors plus an encoding name. The public batch method first finds the data type
 * system for the encoding on the complex data client; without one, every item fails with the same
 * error. Otherwise two lookups run in sequence. The data type model provider maps data type IDs to
 * encoding IDs, then the private overload maps encoding IDs to dictionary descriptors and asks the
 * data type system for each data type. A failure at either stage stays in that item's slot.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.Globalization;
using System.Linq;
using System.Runtime.InteropServices;
using JetBrains.Annotations;
using BriviNex.BaseLib.Collections.Generic.Internal.Extensions;
using BriviNex.BaseLib.DataTypeModel;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Extensions.Internal;
using BriviNex.BaseLib.OperationModel;
using BriviNex.BaseLib.OperationModel.Generic;
using BriviNex.BaseLib.Portable;
using BriviNex.BaseLib.Utilities.Internal;
using BriviNex.EasyOpc.UA.AddressSpace;
using BriviNex.EasyOpc.UA.DataTypeModel;
using BriviNex.EasyOpc.UA.DataTypeModel.Extensions;
using BriviNex.EasyOpc.UA.InformationModel;

namespace BriviNex.EasyOpc.UA.Plugins.ComplexData;


[ComVisible(false)]
public static class IEasyUAClientComplexDataExtension
{
    #region Resolution

    [Description("Resolves a data type from a given data type ID and an encoding name.")]
    [NotNull]
    public static ValueResult<DataType> ResolveDataType([NotNull] this IEasyUAClientComplexData clientComplexData,
        [NotNull] UAModelNodeDescriptor dataTypeId, [NotNull] UAQualifiedName encodingName)
    {
        clientComplexData.RequiresNotNull(nameof(clientComplexData));
        dataTypeId.RequiresNotNull(nameof(dataTypeId));
        encodingName.RequiresNotNull(nameof(encodingName));

        // Wraps the single ID in a one-element array and takes element 0, relying on the batch
        // method giving exactly one result per input.
        return clientComplexData.ResolveDataTypes(new[] { dataTypeId }, encodingName)[0];
    }

    [Description("Resolves data types from given data type IDs and an encoding name.")]
    [NotNull, ItemNotNull]
    public static ValueResult<DataType>[] ResolveDataTypes([NotNull] this IEasyUAClientComplexData clientComplexData,
        [ItemNotNull, NotNull] IReadOnlyList<UAModelNodeDescriptor> dataTypeIdList,
        [NotNull] UAQualifiedName encodingName)
    {
        clientComplexData.RequiresNotNull(nameof(clientComplexData));
        dataTypeIdList.RequiresAllNotNull(nameof(dataTypeIdList));
        encodingName.RequiresNotNull(nameof(encodingName));

        // The system is looked up before either provider lookup runs, so a missing system fails
        // all items without consulting the providers.
        IUADataTypeSystem dataTypeSystem = clientComplexData.FindDataTypeSystem(encodingName);
        if (dataTypeSystem == null)
        {
            // Each slot gets the same failure, which carries the encoding name and the error ID,
            // and the array length matches the input count.
            return ArrayUtilities.Repeat(
                ValueResult.Failure<DataType>(new CustomException(string.Format(CultureInfo.CurrentCulture,
                        "No data type system found for encoding name \"{0}\".", encodingName))
                    .SetErrorId("BriviNex.{6E9D32E1}")),
                (long)dataTypeIdList.Count);
        }

        // Items whose encoding ID lookup failed stay failures; the others are resolved further, and
        // the results keep the order of the input.
        return clientComplexData.DataTypeModelProvider.ResolveEncodingIdsFromDataTypeIds(dataTypeIdList, encodingName).ToList()
            .IfThenElse(
                result => !result.Succeeded,
                list => list.Select(ValueResult.FromFailed<DataType>).ToList(),
                list => clientComplexData.ResolveDataTypes(list.Select(result => result.Value).ToList(), dataTypeSystem));
    }

    /// <summary>
    /// Second stage, reached only from the public batch method: its input already holds encoding
    /// IDs rather than data type IDs, and arguments are not checked again here.
    /// </summary>
    [NotNull, ItemNotNull]
    private static ValueResult<DataType>[] ResolveDataTypes([NotNull] this IEasyUAClientComplexData clientComplexData,
        [ItemNotNull, NotNull] IReadOnlyList<UAModelNodeDescriptor> encodingIdList,
        [NotNull] IUADataTypeSystem dataTypeSystem)
    {
        // As in the first stage, an item whose descriptor lookup failed carries its own failure, and
        // the others get their data types.
        return clientComplexData.DataTypeDictionaryProvider.ResolveDataTypeDescriptorsFromDataTypeEncodingIds(encodingIdList)
            .IfThenElse(
                result => !result.Succeeded,
                list => list.Select(ValueResult.FromFailed<DataType>),
                list => list.Select(result => dataTypeSystem.GetDataTypeInDataTypeDictionaryModel(result.Value)));
    }

    #endregion
}
