using System.Collections.Generic;
using System.Linq;
using JetBrains.Annotations;
using BriviNex.BaseLib.Collections.Generic.Internal.Extensions;
using BriviNex.BaseLib.OperationModel;
using BriviNex.BaseLib.OperationModel.Generic;
using BriviNex.EasyOpc.UA.AddressSpace;
using BriviNex.EasyOpc.UA.DataTypeSchema;
using BriviNex.EasyOpc.UA.InformationModel;

namespace BriviNex.EasyOpc.UA.DataTypeModel.Implementation;

/// <summary>
/// Supplies type definitions from a header data type schema; identifiers are matched by node ID
/// only, and their endpoints are ignored.
/// </summary>
internal class UAHeaderDataTypeSchemaDataTypeDefinitionProvider : IUADataTypeDefinitionProvider
{
    #region Private Fields

    [NotNull]
    private readonly UAHeaderDataTypeSchema _headerDataTypeSchema;

    #endregion

    #region Constructors

    /// <summary>
    /// Constructor.
    /// </summary>
    /// <param name="headerDataTypeSchema">
    /// Header data type schema to use as the data type definition provider.
    /// </param>
    public UAHeaderDataTypeSchemaDataTypeDefinitionProvider([NotNull] UAHeaderDataTypeSchema headerDataTypeSchema)
    {
        // The schema is stored by reference, so later changes to it affect lookups.
        _headerDataTypeSchema = headerDataTypeSchema;
    }

    #endregion

    #region Implementation of IUADataTypeDefinitionProvider

    /// <summary>
    /// Returns information about data types identified by their data type identifiers.
    /// </summary>
    /// <param name="dataTypeIdList">A list of data type identifiers.</param>
    /// <param name="searchSupertypes">A value indicating whether to search supertypes if needed.</param>
    /// <param name="requireBaseDataTypes">A value indicating whether to require base data types.</param>
    /// <returns>
    /// An array of operation result values that indicate success or failure of the operation on the individual items
    /// of <paramref name="dataTypeIdList"/>; when successful, they also contain the corresponding
    /// <see cref="UADataTypeInfo" /> objects.
    /// </returns>
    public ValueResult<UADataTypeInfo>[] GetDataTypeInfosFromDataTypeIds(
        IReadOnlyList<UAModelNodeDescriptor> dataTypeIdList,
        bool searchSupertypes, bool requireBaseDataTypes)
    {
        // If the batch lookup succeeds, each description is converted on its own and may still
        // fail per item, for example over base types; if it fails, every item is returned as a
        // failure. The sequence is returned as the result array.
        return _headerDataTypeSchema.FindDataTypeDescriptions(
            dataTypeIdList.Select(descriptor => descriptor.NodeDescriptor.NodeId).ToList(),
            searchSupertypes).IfThenElse(
            result => result.Succeeded,
            list => list.Select(result =>
                result.Value.ToUADataTypeInfoResult(_headerDataTypeSchema, requireBaseDataTypes)),
            list => list.Select(ValueResult.FromFailed<UADataTypeInfo>));
    }
    #endregion
}
