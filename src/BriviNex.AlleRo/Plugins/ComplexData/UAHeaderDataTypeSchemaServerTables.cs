/*
 * Supplies the namespace table from a header data type schema given at construction, without
 * contacting any server.
 */
using JetBrains.Annotations;
using BriviNex.BaseLib.OperationModel;
using BriviNex.BaseLib.OperationModel.Generic;
using BriviNex.EasyOpc.UA.DataTypeSchema;
using BriviNex.EasyOpc.UA.Services;

namespace BriviNex.EasyOpc.UA.Plugins.ComplexData;

/// <summary>
/// Provides OPC UA server tables via a data type schema.
/// </summary>
internal class UAHeaderDataTypeSchemaServerTables : IUAServerTables
{
    [NotNull]
    private readonly UAHeaderDataTypeSchema _headerDataTypeSchema;

    public UAHeaderDataTypeSchemaServerTables([NotNull] UAHeaderDataTypeSchema headerDataTypeSchema)
    {
        _headerDataTypeSchema = headerDataTypeSchema;
    }

    #region IUAServerTables Members

    public ValueResult<string[]> GetNamespaceTable(UAEndpointDescriptor endpointDescriptor)
    {
        // The endpoint is ignored, so every call for any endpoint succeeds with the NamespaceArray
        // of the same schema.
        return ValueResult.Success(_headerDataTypeSchema.NamespaceArray);
    }

    #endregion
}
