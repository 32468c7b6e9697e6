using System;
using System.Runtime.InteropServices;
using BriviNex.EasyOpc.UA.PubSub.Json;
using BriviNex.EasyOpc.UA.Sdk.Extensions;
using Opc.Ua;

namespace BriviNex.EasyOpc.UA.Sdk.PubSub.Json
{
    // ---------------------------------------------------------------------------
    /// <summary>
    /// Part of the implementation of the SDK.
    /// This class provides part of the application programming interface (API) for manipulation of JSON messages.
    /// <i>This is an advanced API.
    /// Comply with the System Architecture to use this API in an acceptable manner.</i>
    /// </summary>
    [CLSCompliant(false)]
    [ComVisible(false)]
    public static class JsonPubSubUtilities
    {
        #region Utility methods
        /// <summary>
        ///   Returns the <see cref="JsonDataSetFieldContentType"/> given the individual parameters.
        /// </summary>
        public static JsonDataSetFieldContentType DetermineDataSetFieldContentType(
            JsonDataSetMessageContentMask jsonDataSetMessageContentMask,
            DataSetFieldContentMask dataSetFieldContentMask,
            JsonMessageSpecificationLevel jsonMessageSpecificationLevel,
            JsonEncodingType jsonEncodingType)
        {
            // Before V1.05, or with an encoding that is not optimized, only the three basic types
            // are produced. Variant takes precedence over DataValue, and RawData is the fallback.
            if (jsonMessageSpecificationLevel < JsonMessageSpecificationLevel.Version_1_05_01 || !jsonEncodingType.IsOptimized())
            {
                if (dataSetFieldContentMask.IsRepresentedAsJsonVariant(jsonMessageSpecificationLevel, jsonEncodingType))
                    return JsonDataSetFieldContentType.Variant;
                if (dataSetFieldContentMask.IsRepresentedAsJsonDataValue(jsonMessageSpecificationLevel, jsonEncodingType))
                    return JsonDataSetFieldContentType.DataValue;
                return JsonDataSetFieldContentType.RawData;
            }

            // FieldEncoding1 selects the nested, non-flat form. When it is not set, the flat
            // top-level form is chosen.
            var reversibleEncodingEnabled = jsonDataSetMessageContentMask.HasFlag(JsonDataSetMessageContentMask.FieldEncoding1);
            var rawData = dataSetFieldContentMask.GetRawData();

            // Any field mask that is not represented as a Variant falls through to the DataValue
            // variants, including RawData masks. For example, with no FieldEncoding1 and raw data,
            // the result is DataValueFlatTopLevelRawMode.
            if (dataSetFieldContentMask.IsRepresentedAsJsonVariant(jsonMessageSpecificationLevel, jsonEncodingType))
            {
                if (!reversibleEncodingEnabled)
                {
                    return rawData
                        ? JsonDataSetFieldContentType.VariantFlatTopLevelRawMode
                        : JsonDataSetFieldContentType.VariantFlatTopLevel;
                }
                return rawData
                    ? JsonDataSetFieldContentType.VariantRawMode
                    : JsonDataSetFieldContentType.Variant;
            }
            else
            {
                if (!reversibleEncodingEnabled)
                {
                    return rawData
                        ? JsonDataSetFieldContentType.DataValueFlatTopLevelRawMode
                        : JsonDataSetFieldContentType.DataValueFlatTopLevel;
                }
                return rawData
                    ? JsonDataSetFieldContentType.DataValueRawMode
                    : JsonDataSetFieldContentType.DataValue;
            }
        }

        /// <summary>
        ///   For a data set message, returns the <see cref="JsonEncodingType"/> that should be used for encoding the whole
        ///   message or the Data Value or Variant structures separately (whichever is in effect in this
        ///   client application).
        /// </summary>
        public static JsonEncodingType DetermineDataSetFieldEncodingType(
            JsonDataSetMessageContentMask jsonDataSetMessageContentMask,
            DataSetFieldContentMask dataSetFieldContentMask,
            JsonMessageSpecificationLevel jsonMessageSpecificationLevel)
        {
            if (jsonMessageSpecificationLevel < JsonMessageSpecificationLevel.Version_1_05_01)
            {
                // From V1.03 the FieldEncoding1 flag decides the encoding. Below V1.03 the
                // expression reduces to having no RawData and no DataValue fields enabled. For
                // example, an empty mask gives Reversible.
                var reversibleEncodingNeeded = jsonMessageSpecificationLevel >= JsonMessageSpecificationLevel.Version_1_04
                    ? jsonDataSetMessageContentMask.HasFlag(JsonDataSetMessageContentMask.FieldEncoding1)
                    : !dataSetFieldContentMask.GetRawData() && (!dataSetFieldContentMask.AnyDataValueFieldEnabled() || dataSetFieldContentMask.GetRawData());
                return reversibleEncodingNeeded ? JsonEncodingType.Reversible : JsonEncodingType.NonReversible;
            }
            else
            {
                // The two flags together select one of four encodings. FieldEncoding2 set with
                // FieldEncoding1 set gives Compact. FieldEncoding2 set without FieldEncoding1
                // gives Verbose. Without FieldEncoding2, FieldEncoding1 alone chooses between
                // Reversible and NonReversible.
                var reversibleEncodingEnabled = jsonDataSetMessageContentMask.HasFlag(JsonDataSetMessageContentMask.FieldEncoding1);
                var nonReversibleOptimizedEncodingEnabled = jsonDataSetMessageContentMask.HasFlag(JsonDataSetMessageContentMask.FieldEncoding2);

                if (!nonReversibleOptimizedEncodingEnabled)
                {
                    return reversibleEncodingEnabled ? JsonEncodingType.Reversible : JsonEncodingType.NonReversible;
                }
                else
                {
                    return reversibleEncodingEnabled ? JsonEncodingType.Compact : JsonEncodingType.Verbose;
                }
            }
        }

        /// <summary>
        ///   For a data set message, returns the <see cref="JsonEncodingType"/> that should be used for encoding the whole
        ///   message (whichever is in effect in this client application).
        /// </summary>
        /// <remarks>
        ///   <para>
        ///     Since JSON specification V1.05, the encoding of the individual fields in the JSON specification are
        ///     handled separately via another method (<see cref="DetermineDataSetFieldEncodingType"/>).
        ///   </para>
        /// </remarks>
        public static JsonEncodingType DetermineMessageEncodingType(JsonMessageSpecificationLevel jsonMessageSpecificationLevel)
        {
            // The whole message uses Reversible below V1.05 and Compact from V1.05 on, regardless
            // of the field settings.
            return jsonMessageSpecificationLevel < JsonMessageSpecificationLevel.Version_1_05_01
                ? JsonEncodingType.Reversible
                : JsonEncodingType.Compact;
        }
        #endregion
    }
}
