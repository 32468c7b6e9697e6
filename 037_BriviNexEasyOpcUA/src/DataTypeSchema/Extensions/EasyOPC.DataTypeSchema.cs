using JetBrains.Annotations;

using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Extensions;
using BriviNex.BaseLib.OperationModel;
using BriviNex.BaseLib.OperationModel.Generic;
using BriviNex.BaseLib.Testing;
using BriviNex.BaseLib.Utilities.Internal;
using BriviNex.EasyOpc.UA.Core.Internal;
using BriviNex.EasyOpc.UA.DataTypeModel;
using BriviNex.EasyOpc.UA.InformationModel;
using BriviNex.EasyOpc.UA.Internal.DataTypeModel.Converters;

namespace BriviNex.EasyOpc.UA.DataTypeSchema.Extensions
{
    ///<summary>
    ///Internal extension methods to support other EasyOPC-UA classes.
    ///</summary>
    internal static class IUAReadOnlyDataTypeSchemaExtension
    {
        /// <summary>
        /// Returns a result with the OPC UA data type description having the specified data type ID.
        /// </summary>
        [JetBrains.Annotations.NotNullAttribute]
        public static BriviNex.BaseLib.OperationModel.Generic.ValueResult<UADataTypeDescription>
            FindDataTypeDescription([JetBrains.Annotations.NotNullAttribute] this IUAReadOnlyDataTypeSchema readOnlyDataTypeSchema, [JetBrains.Annotations.NotNullAttribute] BriviNex.EasyOpc.UA.AddressSpace.UANodeId dataTypeId, bool searchSupertypes)
        {
            // Wraps the single ID in a one-element array and takes element zero, so the result for
            // this one lookup always sits at index 0 of the batch result.
            return (readOnlyDataTypeSchema.FindDataTypeDescriptions(new BriviNex.EasyOpc.UA.AddressSpace.UANodeId[] { dataTypeId }, searchSupertypes))[0];
        }

        /// <summary>
        /// Returns a result with the OPC UA data type info having the specified data type ID.
        /// </summary>
        [JetBrains.Annotations.NotNullAttribute]
        public static BriviNex.BaseLib.OperationModel.Generic.ValueResult<UADataTypeInfo> FindDataTypeInfo([JetBrains.Annotations.NotNullAttribute] this IUAReadOnlyDataTypeSchema readOnlyDataTypeSchema, [JetBrains.Annotations.NotNullAttribute] BriviNex.EasyOpc.UA.AddressSpace.UANodeId dataTypeId, bool searchSupertypes, bool requireBaseDataType)
        {
            // Find the data type
            var dataTypeDescriptionResult = readOnlyDataTypeSchema.FindDataTypeDescription(dataTypeId, searchSupertypes);
            // A failed lookup is passed on with its failure details rather than raising, so
            // callers see one result type whether the search or the conversion fails.
            if (!dataTypeDescriptionResult.Succeeded)
                return BriviNex.BaseLib.OperationModel.ValueResult.FromFailed<UADataTypeInfo>(dataTypeDescriptionResult);

            // The conversion needs the schema as well as the description, since it may resolve
            // further types; requireBaseDataType is handed through unchanged.
            var dataTypeInfoResult = dataTypeDescriptionResult.Value.ToUADataTypeInfoResult(readOnlyDataTypeSchema, requireBaseDataType);
            // Conversion failure is forwarded the same way as a lookup failure.
            if (!dataTypeInfoResult.Succeeded)
                return BriviNex.BaseLib.OperationModel.ValueResult.FromFailed<UADataTypeInfo>(dataTypeInfoResult);
            // Re-wraps the converted value so the method returns a result typed for
            // UADataTypeInfo.
            return BriviNex.BaseLib.OperationModel.ValueResult.Success<UADataTypeInfo>(dataTypeInfoResult.Value);
        }
    }

    /// <summary>
    /// Empty class kept only as a holder for namespace-level documentation.
    /// </summary>
    internal class NamespaceDoc
    {
    }
}
