/*
 * Maps a data type or a generic data instance to its DataTypeKind by testing its runtime class
 * against six classes in a fixed order.
 */
using JetBrains.Annotations;
using BriviNex.BaseLib.Annotations;

namespace BriviNex.BaseLib.DataTypeModel.Implementation
{
    internal static class DataTypeKindUtilities
    {
        internal static DataTypeKind FromDataType([NotNull] DataType dataType)
        {
            // The checks run primitive, sequence, opaque, enumeration, structured, union, and the
            // first match wins. A null argument fails every is test and yields DataTypeKind.None,
            // as does any class outside the six.
            return (dataType is PrimitiveDataType) ? DataTypeKind.Primitive :
                ((dataType is SequenceDataType) ? DataTypeKind.Sequence :
                 ((dataType is OpaqueDataType) ? DataTypeKind.Opaque :
                  ((dataType is EnumerationDataType) ? DataTypeKind.Enumeration :
                   ((dataType is StructuredDataType) ? DataTypeKind.Structured :
                    ((dataType is UnionDataType) ? DataTypeKind.Union : DataTypeKind.None)))));
        }

        [ThrowsNothing]
        internal static DataTypeKind FromGenericData([NotNull] GenericData genericData)
        {
            // Same order and None fallback as FromDataType, applied to the data classes, so a null
            // argument returns None instead of throwing.
            return (genericData is PrimitiveData) ? DataTypeKind.Primitive :
                ((genericData is SequenceData) ? DataTypeKind.Sequence :
                 ((genericData is OpaqueData) ? DataTypeKind.Opaque :
                  ((genericData is EnumerationData) ? DataTypeKind.Enumeration :
                   ((genericData is StructuredData) ? DataTypeKind.Structured :
                    ((genericData is UnionData) ? DataTypeKind.Union : DataTypeKind.None)))));
        }
    }
}
