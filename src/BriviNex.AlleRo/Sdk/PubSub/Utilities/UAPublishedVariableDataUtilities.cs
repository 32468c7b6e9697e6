/*
 * Converts an SDK PublishedVariableDataType into a UAPublishedVariableData. Enum fields are cast
 * numerically, and out-of-range numbers are normalized: an invalid deadband becomes 0 and a
 * negative sampling hint becomes -1. The index range, metadata names and node ID go through parse
 * or converter calls whose null return the code treats as success. A failed parse or node ID
 * leaves the target field unchanged, while a failed metadata name is kept as UAQualifiedName.Null.
 * The substitute value is converted last, using the AttributeId already set.
 */
using JetBrains.Annotations;
using Opc.Ua;
using BriviNex.EasyOpc.UA.AddressSpace;
using BriviNex.EasyOpc.UA.PubSub.Configuration;
using BriviNex.EasyOpc.UA.Toolkit;

namespace BriviNex.EasyOpc.UA.Sdk.PubSub.Utilities
{
    internal static class UAPublishedVariableDataUtilities
    {
        public static void AssignFrom([NotNull] UAPublishedVariableData uaPublishedVariableData,
            [NotNull] PublishedVariableDataType sdkPublishedVariableData, [NotNull] UAConverter converter)
        {
            // Copy content of sdkPublishedVariableData into uaPublishedVariableData
            uaPublishedVariableData.AttributeId =
                (UAAttributeId) (int) sdkPublishedVariableData.AttributeId;
            // Casting through int maps each SDK deadband value to the UADeadbandType member with
            // the same number.
            uaPublishedVariableData.DeadbandType = (UADeadbandType) (int) sdkPublishedVariableData.DeadbandType;
            // A deadband value that IsValidDeadbandValue rejects is replaced by 0 and is not kept.
            uaPublishedVariableData.DeadbandValue = UAUtilities.IsValidDeadbandValue(
                sdkPublishedVariableData.DeadbandValue)
                ? sdkPublishedVariableData.DeadbandValue
                : 0;
            // A null IndexRange is parsed as the empty string. If parsing fails, IndexRangeList
            // keeps its previous value.
            if (UAIndexRangeList.TryParse(sdkPublishedVariableData.IndexRange ?? string.Empty, out var indexRangeList) is
                null)
                uaPublishedVariableData.IndexRangeList = indexRangeList;

            if (sdkPublishedVariableData.MetaDataProperties is not null)
            {
                foreach (QualifiedName sdkQualifiedName in sdkPublishedVariableData.MetaDataProperties)
                {
                    // A null or unconvertible name is added as UAQualifiedName.Null, so each SDK
                    // entry still yields one entry in the set.
                    if (sdkQualifiedName is null ||
                        converter.ConvertToQualifiedName(sdkQualifiedName, out var uaQualifiedName) is not null)
                    {
                        uaQualifiedName = UAQualifiedName.Null;
                    }

                    uaPublishedVariableData.MetaDataPropertyNameSet.Add(uaQualifiedName);
                }
            }

            if (sdkPublishedVariableData.PublishedVariable is not null)
            {
                // PublishedVariable is set only when conversion returns null; otherwise the
                // previous node ID stays.
                if (converter.ConvertToNodeId(sdkPublishedVariableData.PublishedVariable, out UANodeId uaPublishedVariableNodeId)
                    is null)
                    uaPublishedVariableData.PublishedVariable = uaPublishedVariableNodeId;
            }

            // Any negative hint becomes -1, while zero and positive values pass through: -5 gives
            // -1, 0 stays 0 and 250 stays 250.
            uaPublishedVariableData.SamplingIntervalHint = sdkPublishedVariableData.SamplingIntervalHint >= 0
                ? sdkPublishedVariableData.SamplingIntervalHint
                : -1;
            {
                // The conversion depends on AttributeId, which is why that field is set at the
                // top. The exceptions output is not read, and the produced value is assigned
                // whatever it is.
                converter.MakeValueFromSdkVariant(sdkPublishedVariableData.SubstituteValue, 
                    uaPublishedVariableData.AttributeId, out var uaSubstituteValue, out var exceptions);
                uaPublishedVariableData.SubstituteValue = uaSubstituteValue;
            }
        }

        /// <summary>
        /// Returns a new published variable filled by AssignFrom.
        /// </summary>
        [NotNull]
        public static UAPublishedVariableData CreateFrom([NotNull] PublishedVariableDataType sdkPublishedVariableData,
            [NotNull] UAConverter converter)
        {
            var uaPublishedVariableData = new UAPublishedVariableData();
            AssignFrom(uaPublishedVariableData, sdkPublishedVariableData, converter);
            return uaPublishedVariableData;
        }
    }
}
