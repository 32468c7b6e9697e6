using System.Runtime.InteropServices;
using BriviNex.BaseLib.DataTypeModel;
using BriviNex.BaseLib.OperationModel;
using BriviNex.BaseLib.OperationModel.Generic;
using BriviNex.EasyOpc.UA.DataTypeSchema;
using BriviNex.EasyOpc.UA.Engine;
using JetBrains.Annotations;
using Always = BriviNex.BaseLib.Diagnostics.Always;

namespace BriviNex.EasyOpc.UA.DataTypeModel.Extensions;

/// <summary>
/// Extends the operation of <see cref="IUADataTypeSystem"/>.
/// </summary>
[ComVisible(false)]
public static class IUADataTypeSystemExtension
{
    /// <summary>
    /// Gets the data type for given data type info, as a data type of the given kind.
    /// </summary>
    /// <typeparam name="TDataType">The kind of data type expected.</typeparam>
    /// <returns>The data type; a failure when it cannot be got, or is of another kind.</returns>
    [NotNull]
    public static ValueResult<TDataType> GetDataType<TDataType>([NotNull] this IUADataTypeSystem dataTypeSystem,
        [NotNull] UADataTypeInfo dataTypeInfo)
        where TDataType : DataType
    {
        Always.RequiresNotNull(dataTypeSystem, nameof(dataTypeSystem));

        ValueResult<DataType> dataTypeResult = dataTypeSystem.GetDataType(dataTypeInfo);
        if (!dataTypeResult.Succeeded)
            return ValueResult.FromFailed<TDataType>(dataTypeResult);
        if (dataTypeResult.Value is TDataType dataType)
            return ValueResult.Success(dataType);
        return ValueResult.Failure<TDataType>(new UAEngineException(Implementation.UADataTypeModelErrorCodes.DataTypeSystemDataTypeClassUnexpected,
            $"The data type for data type info \"{dataTypeInfo}\" is a {dataTypeResult.Value?.GetType().Name ?? "null"}, not a {typeof(TDataType).Name}."));
    }
}
