/*
 * Sorts JsonDataSetFieldContentType values into families using pure switch and equality tests. The
 * Any* methods test for the DataValue or Variant family, four members each. FlatTopLevel and
 * RawMode pick out the flat and raw-mode members across both families, and the *OrRawData forms
 * add RawData on top of an existing test. Lossless and PureRawMode also take a JsonEncodingType
 * and treat the enum's zero value like DataValue. No method holds state, so calls can be made in
 * any order.
 */
using JetBrains.Annotations;
using Opc.Ua;
using BriviNex.EasyOpc.UA.Sdk.Extensions;

namespace BriviNex.EasyOpc.UA.Sdk.PubSub.Json
{
    // ---------------------------------------------------------------------------
    /// <summary>
    /// Part of the implementation of the SDK.
    /// This class provides part of the application programming interface (API) for manipulation of JSON messages.
    /// <i>This is an advanced API.
    /// Comply with the System Architecture to use this API in an acceptable manner.</i>
    /// </summary>
    internal static class JsonDataSetFieldContentTypeExtension
    {
        #region Extension methods

        #region Any* methods

        /// <summary>
        /// True for exactly the four DataValue-based members, flat or not, raw-mode or not; Variant
        /// members and RawData give false.
        /// </summary>
        [Pure, MustUseReturnValue]
        public static bool AnyDataValue(this JsonDataSetFieldContentType dataSetFieldContentType)
        {
            switch (dataSetFieldContentType)
            {
                case JsonDataSetFieldContentType.DataValue:
                case JsonDataSetFieldContentType.DataValueFlatTopLevel:
                case JsonDataSetFieldContentType.DataValueRawMode:
                case JsonDataSetFieldContentType.DataValueFlatTopLevelRawMode:
                    return true;
                default:
                    return false;
            }
        }

        /// <summary>
        /// Mirrors AnyDataValue for the four Variant-based members; DataValue members and RawData
        /// give false.
        /// </summary>
        [Pure, MustUseReturnValue]
        public static bool AnyVariant(this JsonDataSetFieldContentType dataSetFieldContentType)
        {
            switch (dataSetFieldContentType)
            {
                case JsonDataSetFieldContentType.Variant:
                case JsonDataSetFieldContentType.VariantFlatTopLevel:
                case JsonDataSetFieldContentType.VariantRawMode:
                case JsonDataSetFieldContentType.VariantFlatTopLevelRawMode:
                    return true;
                default:
                    return false;
            }
        }

        /// <summary>
        /// Extends AnyVariant with RawData. For example, RawData gives true here but false from
        /// AnyVariant, while DataValue gives false from both.
        /// </summary>
        [Pure, MustUseReturnValue]
        public static bool AnyVariantOrRawData(this JsonDataSetFieldContentType dataSetFieldContentType)
        {
            return dataSetFieldContentType.AnyVariant() || dataSetFieldContentType == JsonDataSetFieldContentType.RawData;
        }
        #endregion

        /// <summary>
        /// True only for the two FlatTopLevel members and their two raw-mode forms. Plain
        /// DataValue, plain Variant, their non-flat raw modes and RawData all give false.
        /// </summary>
        [Pure, MustUseReturnValue]
        public static bool FlatTopLevel(this JsonDataSetFieldContentType jsonDataSetFieldContentType)
        {
            return jsonDataSetFieldContentType == JsonDataSetFieldContentType.DataValueFlatTopLevel
                || jsonDataSetFieldContentType == JsonDataSetFieldContentType.VariantFlatTopLevel
                || jsonDataSetFieldContentType == JsonDataSetFieldContentType.DataValueFlatTopLevelRawMode
                || jsonDataSetFieldContentType == JsonDataSetFieldContentType.VariantFlatTopLevelRawMode;
        }

        /// <summary>
        /// Same as FlatTopLevel, with RawData also giving true.
        /// </summary>
        [Pure, MustUseReturnValue]
        public static bool FlatTopLevelOrRawData(this JsonDataSetFieldContentType jsonDataSetFieldContentType)
        {
            return jsonDataSetFieldContentType.FlatTopLevel() || jsonDataSetFieldContentType == JsonDataSetFieldContentType.RawData;
        }

        /// <summary>
        /// Both parts must hold: the type is DataValue or the zero value, and the encoding passes
        /// IsFullyDecodable. For example, VariantRawMode is never lossless whatever the encoding.
        /// </summary>
        [Pure, MustUseReturnValue]
        public static bool Lossless(this JsonDataSetFieldContentType jsonDataSetFieldContentType, JsonEncodingType jsonEncodingType)
        {
            return (jsonDataSetFieldContentType == JsonDataSetFieldContentType.DataValue || jsonDataSetFieldContentType == 0)
                && jsonEncodingType.IsFullyDecodable();
        }

        /// <summary>
        /// DataValueRawMode or VariantRawMode alone is enough, regardless of encoding. DataValue,
        /// or the zero value, counts only with NonReversible encoding. The flat top-level raw modes
        /// give false here even though RawMode returns true for them.
        /// </summary>
        [Pure, MustUseReturnValue]
        public static bool PureRawMode(this JsonDataSetFieldContentType jsonDataSetFieldContentType, JsonEncodingType jsonEncodingType)
        {
            return jsonDataSetFieldContentType == JsonDataSetFieldContentType.DataValueRawMode
                || jsonDataSetFieldContentType == JsonDataSetFieldContentType.VariantRawMode
                || ((jsonDataSetFieldContentType == JsonDataSetFieldContentType.DataValue || jsonDataSetFieldContentType == 0)
                    && jsonEncodingType == JsonEncodingType.NonReversible);
        }

        /// <summary>
        /// Matches all four raw-mode members, flat or not, and unlike PureRawMode never looks at an
        /// encoding.
        /// </summary>
        [Pure, MustUseReturnValue]
        public static bool RawMode(this JsonDataSetFieldContentType jsonDataSetFieldContentType)
        {
            return jsonDataSetFieldContentType == JsonDataSetFieldContentType.DataValueFlatTopLevelRawMode
                || jsonDataSetFieldContentType == JsonDataSetFieldContentType.VariantFlatTopLevelRawMode
                || jsonDataSetFieldContentType == JsonDataSetFieldContentType.DataValueRawMode
                || jsonDataSetFieldContentType == JsonDataSetFieldContentType.VariantRawMode;
        }
        #endregion
    }
}
