/*
 * Provides a single-ID convenience form of the batch data type info lookup on a data type
 * definition provider. The method checks both arguments, sends a one-element batch and returns its
 * only entry.
 */
using System.Linq;
using System.Runtime.InteropServices;
using JetBrains.Annotations;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.OperationModel;
using System.ComponentModel;
using BriviNex.EasyOpc.UA.DataTypeSchema; 
using BriviNex.EasyOpc.UA.InformationModel;
using BriviNex.BaseLib.OperationModel.Generic;

namespace BriviNex.EasyOpc.UA.DataTypeModel.Extensions
{
    [ComVisible(false)]
    public static class IUADataTypeDefinitionProviderExtension
    {
        [Description(
            "In DataTypeDictionary model, gets a data type info from given data type ID.")]
        [CanBeNull]
        public static ValueResult<UADataTypeInfo> GetDataTypeInfoFromDataTypeId
            ([NotNull] this IUADataTypeDefinitionProvider dataTypeDefinitionProvider, [NotNull] UAModelNodeDescriptor dataTypeId,
                bool searchSupertypes, bool requireBaseDataType)
        {
            Always.RequiresNotNull(dataTypeDefinitionProvider, nameof(dataTypeDefinitionProvider));
            Always.RequiresNotNull(dataTypeId, nameof(dataTypeId));
            // The ID is wrapped in a one-element array for the batch method, and entry 0 is taken
            // as this ID's result. The two flags are passed on unchanged.
            return dataTypeDefinitionProvider.GetDataTypeInfosFromDataTypeIds(new[] {dataTypeId}, searchSupertypes, requireBaseDataType)[0];
        }
    }
}
