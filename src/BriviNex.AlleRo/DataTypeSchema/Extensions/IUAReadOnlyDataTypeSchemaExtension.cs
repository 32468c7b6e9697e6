using JetBrains.Annotations;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.OperationModel;
using BriviNex.BaseLib.OperationModel.Generic;
using BriviNex.BaseLib.Parsing;
using BriviNex.BaseLib.Utilities.Internal;
using BriviNex.EasyOpc.UA.AddressSpace;
using BriviNex.EasyOpc.UA.InformationModel;
using BriviNex.EasyOpc.UA.OperationModel;

namespace BriviNex.EasyOpc.UA.DataTypeSchema.Extensions
{
    /// <summary>
    /// Extension methods for <see cref="IUAReadOnlyDataTypeSchema"/>.
    /// </summary>
    internal static class IUAReadOnlyDataTypeSchemaExtension
    {
        /// <summary>
        /// Finds the data type description of the specified data type.
        /// </summary>
        /// <param name="readOnlyDataTypeSchema">The read-only data type schema.</param>
        /// <param name="dataTypeId">The data type ID.</param>
        /// <param name="searchSupertypes">
        /// Determines whether the schema should consider descriptions of supertypes in the search.
        /// </param>
        /// <returns>The description of the data type.</returns>
        [NotNull]
        public static ValueResult<UADataTypeDescription> FindDataTypeDescription(
            [NotNull] this IUAReadOnlyDataTypeSchema readOnlyDataTypeSchema,
            [NotNull] UANodeId dataTypeId, bool searchSupertypes)
        {
            // Wraps the batch lookup with a one-element array and takes result [0], so a lookup
            // failure comes back as a failed result instead of an exception.
            return readOnlyDataTypeSchema.FindDataTypeDescriptions(new[] { dataTypeId }, searchSupertypes)[0];
        }

        /// <summary>
        /// Finds the UA data type info of the specified data type.
        /// </summary>
        /// <param name="readOnlyDataTypeSchema">The read-only data type schema.</param>
        /// <param name="dataTypeId">The data type ID.</param>
        /// <param name="searchSupertypes">
        /// Determines whether the schema should consider descriptions of supertypes in the search.
        /// </param>
        /// <param name="requireBaseDataType">
        /// Determines whether the base data type is required and missing type info for the base data type
        /// should result in failure.
        /// </param>
        /// <returns>The UA data type info of the data type.</returns>
        [NotNull]
        public static ValueResult<UADataTypeInfo> FindDataTypeInfo(
            [NotNull] this IUAReadOnlyDataTypeSchema readOnlyDataTypeSchema,
            [NotNull] UANodeId dataTypeId,
            bool searchSupertypes, bool requireBaseDataType)
        {
            // Step one: resolve the description. A failure is passed on with its original error,
            // retyped to the info result type.
            ValueResult<UADataTypeDescription> dataTypeDescriptionResult =
                readOnlyDataTypeSchema.FindDataTypeDescription(dataTypeId, searchSupertypes);
            if (!dataTypeDescriptionResult.Succeeded)
                return ValueResult.FromFailed<UADataTypeInfo>(dataTypeDescriptionResult);

            // ---
            ValueResult<UADataTypeInfo> uaDataTypeInfoResult = dataTypeDescriptionResult.Value.ToUADataTypeInfoResult(
                readOnlyDataTypeSchema, requireBaseDataType);
            // Step two: convert the description. With requireBaseDataType set, a missing base-type
            // info makes this step fail.
            if (!uaDataTypeInfoResult.Succeeded)
                return ValueResult.FromFailed<UADataTypeInfo>(uaDataTypeInfoResult);

            // ---
            return ValueResult.Success(uaDataTypeInfoResult.Value);
        }
    }
}
