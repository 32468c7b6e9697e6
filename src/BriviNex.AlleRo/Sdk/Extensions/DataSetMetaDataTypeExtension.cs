/*
 * IsEmpty treats a DataSetMetaDataType as empty only when its name and description are null, it
 * has no fields, its class id is the empty Uuid and both configuration version parts are 0.
 */
using JetBrains.Annotations;
using Opc.Ua;

namespace BriviNex.EasyOpc.UA.Sdk.Extensions;

/// <summary>
/// Provides extension methods for <see cref="DataSetMetaDataType"/>.
/// </summary>
static class DataSetMetaDataTypeExtension
{
    public static bool IsEmpty([NotNull] this DataSetMetaDataType dataSetMetaData)
    {
        return dataSetMetaData.Name == null &&
               dataSetMetaData.Description is null &&
               dataSetMetaData.Fields.Count == 0 &&
               dataSetMetaData.DataSetClassId == Uuid.Empty &&
               dataSetMetaData.ConfigurationVersion.MajorVersion == 0 &&
               dataSetMetaData.ConfigurationVersion.MinorVersion == 0;
    }
}
