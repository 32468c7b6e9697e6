/*
 * Decides how a PubSub field value is shaped on the wire from a DataSetFieldContentMask: as a
 * DataValue, as raw data, or as a Variant. AnyDataValueFieldEnabled and GetRawData read the
 * deciding bits. The JSON predicates also depend on specification level and encoding type, while
 * the UADP ones depend only on the mask. For any given arguments exactly one of the three JSON
 * predicates, and exactly one of the three UADP predicates, returns true.
 */
using System.Runtime.InteropServices;
using JetBrains.Annotations;
using Opc.Ua;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.EasyOpc.UA.PubSub.Json;

namespace BriviNex.EasyOpc.UA.Sdk.Extensions;

/// <summary>
/// Provides extension methods for <see cref="DataSetFieldContentMask"/>.
/// </summary>
[CLSCompliant(false)]
[ComVisible(false)]
// ReSharper disable once InconsistentNaming
public static class DataSetFieldContentMaskExtension
{
    [MustUseReturnValue]
    [Pure]
    public static bool AnyDataValueFieldEnabled(this DataSetFieldContentMask dataSetFieldContentMask)
    {
        // True when any of the five status or timestamp flags is set; RawData and other bits are
        // not considered.
        return ((dataSetFieldContentMask & DataSetFieldContentMask.StatusCode) != 0 ||
                (dataSetFieldContentMask & DataSetFieldContentMask.SourceTimestamp) != 0 ||
                (dataSetFieldContentMask & DataSetFieldContentMask.ServerTimestamp) != 0 ||
                (dataSetFieldContentMask & DataSetFieldContentMask.SourcePicoseconds) != 0 ||
                (dataSetFieldContentMask & DataSetFieldContentMask.ServerPicoseconds) != 0);
    }

    [MustUseReturnValue]
    [Pure]
    public static bool GetRawData(this DataSetFieldContentMask dataSetFieldContentMask)
    {
        return (dataSetFieldContentMask & DataSetFieldContentMask.RawData) != 0;
    }

    [MustUseReturnValue]
    [Pure]
    public static bool IsRepresentedAsJsonDataValue(this DataSetFieldContentMask dataSetFieldContentMask,
        JsonMessageSpecificationLevel jsonMessageSpecificationLevel, JsonEncodingType jsonEncodingType)
    {
        bool anyDataValueFieldEnabled = dataSetFieldContentMask.AnyDataValueFieldEnabled();
        // From specification level 1.05.01 on, with an optimized encoding, the RawData bit is
        // ignored: StatusCode|RawData is then a DataValue, while at an earlier level or with a
        // non-optimized encoding the same mask is not.
        if (jsonMessageSpecificationLevel >= JsonMessageSpecificationLevel.Version_1_05_01 &&
            jsonEncodingType.IsOptimized())
        {
            return anyDataValueFieldEnabled;
        }

        return anyDataValueFieldEnabled && !dataSetFieldContentMask.GetRawData();
    }

    [MustUseReturnValue]
    [Pure]
    public static bool IsRepresentedAsJsonRawData(this DataSetFieldContentMask dataSetFieldContentMask,
        JsonMessageSpecificationLevel jsonMessageSpecificationLevel, JsonEncodingType jsonEncodingType)
    {
        // Under 1.05.01 or later with an optimized encoding, raw data is never chosen, even when
        // the RawData bit is set.
        if (jsonMessageSpecificationLevel >= JsonMessageSpecificationLevel.Version_1_05_01 &&
            jsonEncodingType.IsOptimized())
        {
            return false;
        }

        return dataSetFieldContentMask.GetRawData();
    }

    [MustUseReturnValue]
    [Pure]
    public static bool IsRepresentedAsJsonVariant(this DataSetFieldContentMask dataSetFieldContentMask,
        JsonMessageSpecificationLevel jsonMessageSpecificationLevel, JsonEncodingType jsonEncodingType)
    {
        bool anyDataValueFieldEnabled = dataSetFieldContentMask.AnyDataValueFieldEnabled();
        // Variant is the remaining case: no DataValue field and, outside the optimized 1.05.01
        // path, no RawData bit either.
        if (jsonMessageSpecificationLevel >= JsonMessageSpecificationLevel.Version_1_05_01 &&
            jsonEncodingType.IsOptimized())
        {
            return !anyDataValueFieldEnabled;
        }

        return !anyDataValueFieldEnabled && !dataSetFieldContentMask.GetRawData();
    }

    [MustUseReturnValue]
    [Pure]
    public static bool IsRepresentedAsUadpDataValue(this DataSetFieldContentMask dataSetFieldContentMask)
    {
        // In UADP, RawData takes precedence, so StatusCode|RawData is raw data, not a DataValue.
        return dataSetFieldContentMask.AnyDataValueFieldEnabled() &&
               !dataSetFieldContentMask.GetRawData();
    }

    [MustUseReturnValue]
    [Pure]
    public static bool IsRepresentedAsUadpRawData(this DataSetFieldContentMask dataSetFieldContentMask)
    {
        return (dataSetFieldContentMask & (DataSetFieldContentMask.RawData)) != 0;
    }

    [MustUseReturnValue]
    [Pure]
    public static bool IsRepresentedAsUadpVariant(this DataSetFieldContentMask dataSetFieldContentMask)
    {
        // Equivalent to neither AnyDataValueFieldEnabled nor the RawData bit being set, so None
        // yields true.
        return ((dataSetFieldContentMask & DataSetFieldContentMask.StatusCode) == 0 &&
                (dataSetFieldContentMask & DataSetFieldContentMask.SourceTimestamp) == 0 &&
                (dataSetFieldContentMask & DataSetFieldContentMask.ServerTimestamp) == 0 &&
                (dataSetFieldContentMask & DataSetFieldContentMask.SourcePicoseconds) == 0 &&
                (dataSetFieldContentMask & DataSetFieldContentMask.ServerPicoseconds) == 0 &&
                (dataSetFieldContentMask & DataSetFieldContentMask.RawData) == 0);
    }
}
