using System;
using System.Linq;
using JetBrains.Annotations;
using Opc.Ua;
using BriviNex.BaseLib.Collections.Generic.Internal;
using BriviNex.BaseLib.Extensions.Internal;
using BriviNex.BaseLib.OperationModel;
using BriviNex.BaseLib.OperationModel.Generic;
using BriviNex.BaseLib.Portable;
using BriviNex.EasyOpc.UA.Sdk.Extensions;
using BriviNex.EasyOpc.UA.Sdk.PubSub.Uadp;
using BriviNex.BaseLib.Collections.Generic;
namespace BriviNex.EasyOpc.UA.Toolkit.PubSub.Sdk.Uadp
{
    /// <summary>
    /// Toolkit UADP raw data parser callbacks.
    /// </summary>
    /// <seealso cref="IUadpRawDataParserCallbacks"/>
    internal class ToolkitUadpRawDataParserCallbacks : IUadpRawDataParserCallbacks
    {
        /// <summary>
        /// The singleton instance.
        /// </summary>
        [NotNull]
        public static readonly ToolkitUadpRawDataParserCallbacks Instance = new ToolkitUadpRawDataParserCallbacks();

        /// <summary>
        /// Protected constructor defends against subclassing.
        /// </summary>
        // ReSharper disable once VirtualMemberCallInConstructor
        protected ToolkitUadpRawDataParserCallbacks()
        {
        }

        /// <summary>
        /// Sizes an enum field. An ExtensionObject-based enum gets twice a 4-byte header plus one
        /// bit per defined field rounded up to whole bytes; 10 fields gives 2 * (4 + 2) = 12. Any
        /// other base type uses the fixed element size of that built-in type.
        /// </summary>
        [NotNull]
        private static ValueResult<long> GetEncodedSizeForEnumDescription([NotNull] EnumDescription enumDescription)
        {
            var builtInType = (BuiltInType)enumDescription.BuiltInType;
            var size = builtInType == BuiltInType.ExtensionObject
                ? 2 * (4 + (enumDescription.EnumDefinition.Fields.Count + 7) / 8) // Extra Byte encoding mask field for Extension Object (string, numeric, guid, ByteString)
                : builtInType.GetElementSize(0, true);
            return ValueResult.Success<long>(size);
        }

        /// <summary>
        /// Sizes a simple type from its built-in type; maxStringLength is passed through, so
        /// string-like types can get a bounded size.
        /// </summary>
        [NotNull]
        private static ValueResult<long> GetEncodedSizeForSimpleTypeDescription([NotNull] SimpleTypeDescription simpleTypeDescription, uint maxStringLength)
        {
            var builtInType = (BuiltInType)simpleTypeDescription.BuiltInType;
            var size = builtInType.GetElementSize(maxStringLength, true);
            return ValueResult.Success<long>(size);
        }

        /// <summary>
        /// Gets the encoded size for a metadata field as declared in the metadata.
        /// </summary>
        /// <param name="dataSetMetaData">Data set metadata.</param>
        /// <param name="fieldIndex">Index of a field in the data set metadata.</param>
        /// <returns>
        /// The encoded size of the field, or <c>-1</c> if variable.
        /// </returns>
        public ValueResult<long> GetEncodedSizeForMetaDataField(DataSetMetaDataType dataSetMetaData, int fieldIndex)
        {
            // (All arguments passed all the time just to avoid method argument null checks)
            var fieldMetaData = dataSetMetaData.Fields[fieldIndex];
            // Starts with an empty trace, because a top-level field has no enclosing types yet. A
            // missing DataType becomes NodeId.Null, which then fails lookup as an unknown type.
            return GetEncodedSizeForField(dataSetMetaData, fieldMetaData.DataType ?? NodeId.Null, fieldMetaData.ValueRank, fieldMetaData.ArrayDimensions, fieldMetaData.MaxStringLength, FunctionalList.Empty<NodeId>());
        }

        /// <summary>
        /// Gets the DefaultEncodingId for a metadata field as declared in the metadata.
        /// </summary>
        /// <param name="dataSetMetaData">Data set metadata.</param>
        /// <param name="fieldIndex">Index of a field in the data set metadata.</param>
        /// <returns>
        /// The encoding ID of the field, or the operation result is a failure, if the encoded Id cannot be determined.
        /// </returns>
        public ValueResult<NodeId> GetEncodingIdForMetaDataField(DataSetMetaDataType dataSetMetaData, int fieldIndex)
        {
            var fieldMetaData = dataSetMetaData.Fields[fieldIndex];
            var dataTypeId = fieldMetaData.DataType ?? NodeId.Null;
            // Only structure descriptions carry a DefaultEncodingId, so enum and simple types end
            // up on the failure path.
            var structureDescription = dataSetMetaData.StructureDataTypes?.Find(description => description.DataTypeId == dataTypeId);
            if (structureDescription == null)
                return ValueResult.Failure<NodeId>(new CustomException($"Cannot determine encoding ID for metadata field. DataTypeId \"{dataTypeId}\" for field '{fieldMetaData.Name}' of dataset metadata '{dataSetMetaData.Name}' not found in the structure descriptions of the DataTypeSchemaHeader.").SetErrorId("BriviNex.{97AD78F1}"));

            var encodedId = structureDescription.StructureDefinition.DefaultEncodingId;
            return ValueResult.Success(encodedId);
        }

        /// <summary>
        /// A fixed-size array is the product of all dimensions times the element size; dimensions
        /// {2, 3} of a 4-byte element give 24.
        /// </summary>
        [NotNull]
        private ValueResult<long> GetEncodedSizeForArrayField([NotNull] DataTypeSchemaHeader dataTypeSchemaHeader, [NotNull] NodeId dataTypeId, int valueRank, [NotNull] UInt32Collection arrayDimensions,
        uint maxStringLength, [ItemNotNull][NotNull] FunctionalList<NodeId> dataTypeIdsTrace)
        {
            // Each rank needs its own declared length; a mismatch fails instead of guessing the
            // shape.
            if(arrayDimensions.Count != valueRank)
                return ValueResult.Failure<long>(new CustomException($"The count of array dimensions ({arrayDimensions.Count}) for an array field with DataTypeId \"{dataTypeId}\" differs from its value rank ({valueRank}).").SetErrorId("BriviNex.{368349B7}"));

            long arrayDimensionsLength = 1;
            foreach(var dimensionLength in arrayDimensions)
            {
                // A zero dimension means the length is not fixed, so the whole array is variable
                // (-1). This check runs before any element lookup.
                if (dimensionLength == 0)
                {
                    return ValueResult.Success<long>(-1);
                }
                try
                {
                    // checked turns a product above long.MaxValue into an OverflowException, which
                    // is reported as a failure instead of wrapping around.
                    arrayDimensionsLength = checked(arrayDimensionsLength * dimensionLength);
                }
                catch (OverflowException ex)
                {
                    string arrayDimensionsString = String.Join(", ", arrayDimensions.Select(u => u.ToString(System.Globalization.CultureInfo.InvariantCulture)));
                    return ValueResult.Failure<long>(new CustomException($"Arithmetic overflow when computing element count for an array field with DataTypeId \"{dataTypeId}\" and dimensions {{{arrayDimensionsString}}}", ex).SetErrorId("BriviNex.{DC56AFC6}"));
                }
            }

            // Get size of a single element of the array
            var sizeResult = GetEncodedSizeForScalarField(dataTypeSchemaHeader, dataTypeId, maxStringLength, dataTypeIdsTrace);
            if(!sizeResult.Succeeded)
            {
                return sizeResult;
            }
            var elementSize = sizeResult.Value;

            // check for variable element size within array => return variable array at this point
            if(elementSize == -1)
            {
                return ValueResult.Success<long>(-1);
            }

            // Calculate size of array
            try
            {
                // This product can also overflow when the element count and element size are both
                // large.
                var encodedSize = checked(arrayDimensionsLength * elementSize);
                return ValueResult.Success(encodedSize);
            }
            catch (OverflowException ex)
            {
                return ValueResult.Failure<long>(new CustomException($"Arithmetic overflow when computing encoded size for an array field with DataTypeId \"{dataTypeId}\", element count {arrayDimensionsLength} and element encoded size {elementSize}.", ex).SetErrorId("BriviNex.{C3944DD6}"));
            }
        }

        /// <summary>
        /// Sends a field to the scalar or array path. The trace lists the data type IDs on the
        /// current nesting path, so a type that contains itself is reported instead of recursing
        /// without end.
        /// </summary>
        [NotNull]
        private ValueResult<long> GetEncodedSizeForField([NotNull] DataTypeSchemaHeader dataTypeSchemaHeader, [NotNull] NodeId dataTypeId, int valueRank, [NotNull] UInt32Collection arrayDimensions,
            uint maxStringLength, [ItemNotNull][NotNull] FunctionalList<NodeId> dataTypeIdsTrace)
        {
            // Prevent cycle and expensive calculation of size
            if (dataTypeIdsTrace.Contains(dataTypeId))
            {
                // A cycle is a failure, not -1, so callers can tell it apart from an ordinary
                // variable size.
                return ValueResult.Failure<long>(new CustomException($"DataTypeId \"{dataTypeId}\" recursively referenced in the DataTypeSchemaHeader, encoded field size in RawData field encoding cannot be determined.").SetErrorId("BriviNex.{0E0CA076}"));
            }

            // Pushes this type onto a new list, so sibling fields do not see each other's entries.
            var trace = new FunctionalList<NodeId>(dataTypeId, dataTypeIdsTrace);

            // Variable array or scalar
            if (valueRank == -1)
            {
                // Only value rank -1, a plain scalar, is sized here. Ranks 0 and -2 and below fall
                // through to the variable result.
                return GetEncodedSizeForScalarField(dataTypeSchemaHeader, dataTypeId, maxStringLength, trace);
            }
            // Array
            else if (valueRank >= 1)
            {
                return GetEncodedSizeForArrayField(dataTypeSchemaHeader, dataTypeId, valueRank, arrayDimensions, maxStringLength, trace);
            }
            else
            {
                // not supported
                return ValueResult.Success<long>(-1);
            }
        }

        /// <summary>
        /// The lookup order is structure, then enum, then simple type; the first match by
        /// DataTypeId wins. An ID that is in none of them fails.
        /// </summary>
        [NotNull]
        private ValueResult<long> GetEncodedSizeForScalarField([NotNull] DataTypeSchemaHeader dataTypeSchemaHeader, [NotNull] NodeId dataTypeId, 
            uint maxStringLength, [ItemNotNull][NotNull] FunctionalList<NodeId> dataTypeIdsTrace)
        {
            // distinguish types (to cast to explicit type)
            var structureDescription = dataTypeSchemaHeader.StructureDataTypes?.Find(description => description.DataTypeId == dataTypeId);
            if(structureDescription != null)
            {
                return GetEncodedSizeForStructureDescription(dataTypeSchemaHeader, structureDescription, dataTypeIdsTrace);
            }
            var enumDescription = dataTypeSchemaHeader.EnumDataTypes?.Find(description => description.DataTypeId == dataTypeId);
            if (enumDescription != null)
            {
                return GetEncodedSizeForEnumDescription(enumDescription);
            }
            var simpleTypeDescription = dataTypeSchemaHeader.SimpleDataTypes?.Find(description => description.DataTypeId == dataTypeId);
            if(simpleTypeDescription != null)
            {
                return GetEncodedSizeForSimpleTypeDescription(simpleTypeDescription, maxStringLength); 
            }

            return ValueResult.Failure<long>(new CustomException($"DataTypeId \"{dataTypeId}\" not found in the DataTypeSchemaHeader.").SetErrorId("BriviNex.{A013ECA9}"));
        }

        [NotNull]
        private ValueResult<long> GetEncodedSizeForStructureDescription([NotNull] DataTypeSchemaHeader dataTypeSchemaHeader, [NotNull] StructureDescription structureDescription, 
            [ItemNotNull][NotNull] FunctionalList<NodeId> dataTypeIdsTrace)
        {
            var structureDefinition = structureDescription.StructureDefinition;
            var structureType = structureDefinition.StructureType;
            // A plain structure and a structure with optional fields share one path and differ
            // only by the 4-byte prefix. Any other StructureType is a failure.
            if (structureType == StructureType.Structure || structureType == StructureType.StructureWithOptionalFields)
            {
                return GetEncodedSizeForStructureWithOrWithoutOptionalFields(dataTypeSchemaHeader, structureDefinition, dataTypeIdsTrace);
            }
            if (structureType == StructureType.Union)
            {
                return GetEncodedSizeForUnion(dataTypeSchemaHeader, structureDefinition, dataTypeIdsTrace);
            }

            return ValueResult.Failure<long>(new CustomException($"Invalid StructureType ({structureType}) in StructureDefinition with DataTypeId \"{structureDescription.DataTypeId}\" and Name \"{structureDescription.Name}\".").SetErrorId("BriviNex.{D4A1A386}"));
        }

        [NotNull]
        private ValueResult<long> GetEncodedSizeForStructureField([NotNull] DataTypeSchemaHeader dataTypeSchemaHeader, [NotNull] StructureField structureField, [ItemNotNull][NotNull] FunctionalList<NodeId> dataTypeIdsTrace)
        {
            return GetEncodedSizeForField(dataTypeSchemaHeader, structureField.DataType, structureField.ValueRank, structureField.ArrayDimensions, structureField.MaxStringLength, dataTypeIdsTrace);
        }

        [NotNull]
        private ValueResult<long> GetEncodedSizeForStructureWithOrWithoutOptionalFields([NotNull] DataTypeSchemaHeader dataTypeSchemaHeader, [NotNull] StructureDefinition structureDefinition, [ItemNotNull][NotNull] FunctionalList<NodeId> dataTypeIdsTrace)
        {
            var structureType = structureDefinition.StructureType;

            // Start the structure size value.
            // For StructureType.StructureWithOptionalFields the No-Mask field of 4 bytes must be added, for StructureType.Structure the add-on is zero.
            long size = structureType == StructureType.StructureWithOptionalFields ? 4 : 0;

                // The first variable field ends the loop with -1, and the first failing field's
                // result is returned unchanged. A structure with no fields has a size of 0 or 4.
                foreach (var field in structureDefinition.Fields)
                {
                    // Getting field size
                    var fieldResult = GetEncodedSizeForStructureField(dataTypeSchemaHeader, field, dataTypeIdsTrace);
                    if (!fieldResult.Succeeded)
                    {
                        return fieldResult;
                    }
                    var fieldSize = fieldResult.Value;
                    if (fieldSize == -1)
                    {
                        // variable size => return variable size
                        return ValueResult.Success(-1L);
                    }

                    // Add field size to size of struct
                    size += fieldSize;
                }

            return ValueResult.Success(size);
        }

        /// <summary>
        /// A union is sized for its largest member plus the selector, so every choice fits the same
        /// slot. Members of 4 and 8 bytes give 8 + 4 = 12, and a union with no fields gives 4.
        /// </summary>
        [NotNull]
        private ValueResult<long> GetEncodedSizeForUnion([NotNull] DataTypeSchemaHeader dataTypeSchemaHeader, [NotNull] StructureDefinition structureDefinition, [ItemNotNull][NotNull] FunctionalList<NodeId> dataTypeIdsTrace)
        {
            // Start the structure size value.
            // For StructureType.Union the add-on is the size of the Selector field.
            long size = 0;

                // Get the maximum size of all fields (just one field encoded in serialization)
                long maxSize = 0;
                foreach (var field in structureDefinition.Fields)
                {
                    // Getting field size
                    var fieldResult = GetEncodedSizeForStructureField(dataTypeSchemaHeader, field, dataTypeIdsTrace);
                    if (!fieldResult.Succeeded)
                    {
                        return fieldResult;
                    }
                    var fieldSize = fieldResult.Value;
                    // One variable member makes the whole union variable, because the chosen
                    // member is unknown until decoding.
                    if (fieldSize == -1)
                    {
                        // variable size => return variable size
                        return ValueResult.Success(-1L);
                    }

                    // Set maximum size of the union
                    maxSize = Math.Max(fieldSize, maxSize);
                }

                // Add maximum field size to size of struct
                size += maxSize;

            // Add Selector field size (uint32)
            size += 4;

            return ValueResult.Success(size);
        }
    }
}
