using System;

namespace BriviNex.EasyOpc.UA.Toolkit.PubSub.Sdk;

/// <summary>
/// Defines string equivalents for some of the property names.
/// </summary>
internal static class DataSetReaderPropertyNames
{
    /// <summary>
    /// String equivalent of "CaptureMode".
    /// </summary>
    public const string CaptureMode = "CaptureMode";

    /// <summary>
    /// String equivalent of "PromotedFieldsFilter".
    /// </summary>
    public const string PromotedFieldsFilter = "PromotedFieldsFilter";
}
