using System;
using System.Runtime.CompilerServices;
using JetBrains.Annotations;
using BriviNex.BaseLib.Extensions.Internal;
using Opc.Ua;

namespace BriviNex.EasyOpc.UA.Sdk.Extensions
{
#pragma warning disable 1591
    // ReSharper disable once InconsistentNaming
    internal static class FieldMetaDataExtension
    {
        /// <summary>
        /// Checks if fields configured in field metadata are allowed to be used with padding,
        /// throws a <see cref="ServiceResultException"/> if not.
        /// </summary>
        public static void CheckForUseWithPadding([NotNull] this FieldMetaData fieldMetaData)
        {
            // All values are read up front so that every error message can report the field name,
            // type and rank.
            string fieldName = fieldMetaData.Name;
            var builtInType = (BuiltInType) fieldMetaData.BuiltInType;
            int valueRank = fieldMetaData.ValueRank;
            UInt32Collection arrayDimensions = fieldMetaData.ArrayDimensions;
            var maxStringLength = fieldMetaData.MaxStringLength;
            
            // The built-in type can't be a Variant, DataValue or composite.
            if (!builtInType.IsAllowedWithPaddingForTerminals())
            {
                throw new ServiceResultException(
                    $"Invalid built-in type ('{builtInType}') in field metadata '{fieldName}'. When padding is used, dataset fields must not have built-in type NodeId, ExpandedNodeId, QualifiedName, LocalizedText, XmlElement, DataValue, ExtensionObject, Variant, or DiagnosticsInfo.")
                    .SetErrorId("BriviNex.{033A4E5A}");
            }

            // The value rank must be concrete.
            if (valueRank != ValueRanks.Scalar && valueRank <= ValueRanks.OneOrMoreDimensions)
            {
                throw new ServiceResultException(
                    $"Invalid value rank ({valueRank}) in field metadata '{fieldName}'. When padding is used, the value rank must be concrete.")
                    .SetErrorId("BriviNex.{AE163B8F}");
            }
            
            // Strings and ByteStrings must have a maximum string length.
            if (builtInType is BuiltInType.String or BuiltInType.ByteString)
            {
                // Zero means the length is not bounded, so a padded size cannot be computed.
                if (maxStringLength == 0)
                {
                    throw new ServiceResultException(
                        $"Maximum string length is not defined in field metadata '{fieldName}'. Built-in type of this field is '{builtInType}'. When padding is used, fields must have dimensions defined if the data type is String or ByteString.")
                        .SetErrorId("BriviNex.{3D202A78}");
                }
            }
            // The array must have a dimension list if it is an array.
            if (valueRank != ValueRanks.Scalar)
            {
                // A concrete array rank needs a size for every dimension. The number of dimensions
                // is not compared against the rank.
                if (arrayDimensions == null)
                {
                    throw new ServiceResultException(
                        $"Array dimensions are not defined in field metadata '{fieldName}'. Value rank of this field is {valueRank}. When padding is used, fields must have dimensions defined if the data type is an array.")
                        .SetErrorId("BriviNex.{BC4E6937}");
                }
                // Each array dimension must be over zero.
                for (int index = 0; index < arrayDimensions.Count; index++)
                {
                    // A zero entry means that dimension is unbounded, so it is rejected the same
                    // way as a missing list.
                    if (arrayDimensions[index] == 0)
                    {
                        throw new ServiceResultException(
                            $"Array dimension #{index} is not defined in field metadata '{fieldName}' in OPC UA binary decoder. Value rank of this field is {valueRank}. Fields must have dimensions defined if the data type is an array.")
                            .SetErrorId("BriviNex.{EB37BB04}");
                    }
                }
            }
        }
    }
#pragma warning restore 1591
}
