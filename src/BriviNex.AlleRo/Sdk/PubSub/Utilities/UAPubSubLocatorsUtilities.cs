using System.Diagnostics;
using JetBrains.Annotations;
using BriviNex.EasyOpc.UA.PubSub;
using BriviNex.EasyOpc.UA.Toolkit.PubSub;


namespace BriviNex.EasyOpc.UA.Sdk.PubSub.Utilities;

/// <summary>
/// Contains utility functions related to the <see cref="BriviNex.EasyOpc.UA.PubSub.UAPubSubLocators"/> class.
/// </summary>
internal static class UAPubSubLocatorsUtilities
{
    /// <summary>
    /// Assigns values from an SDK notification header.
    /// </summary>
    /// <param name="uaPubSubLocators">UA PubSub locators.</param>
    /// <param name="sdkNotificationHeader">SDK notification header.</param>
    public static void AssignFrom([NotNull] UAPubSubLocators uaPubSubLocators, [NotNull] NotificationHeader sdkNotificationHeader)
    {
        Debug.Assert(uaPubSubLocators is not null);
        Debug.Assert(sdkNotificationHeader is not null);

        // The SDK header carries the writer ID unsigned; it is cast to the library's int property
        // as is.
        uaPubSubLocators.DataSetWriterId = (int) sdkNotificationHeader.DataSetWriterId;
        // A missing writer name becomes an empty string, so the property is never null.
        uaPubSubLocators.DataSetWriterName = sdkNotificationHeader.DataSetWriterName ?? "";
        // A publisher ID that fails the validity check becomes UAPublisherId.Null instead of
        // raising an error; a null ID is accepted as valid.
        uaPubSubLocators.PublisherId = (UAPublisherId.IsValidInternalValue(sdkNotificationHeader.PublisherId)
            ? UAPublisherId.FromInternalValue(sdkNotificationHeader.PublisherId)
            : UAPublisherId.Null);
        // Group names and IDs follow the same rules as the writer fields above.
        uaPubSubLocators.WriterGroupId = (int) sdkNotificationHeader.WriterGroupId;
        uaPubSubLocators.WriterGroupName = sdkNotificationHeader.WriterGroupName ?? "";
    }

    /// <summary>
    /// Assigns values from an SDK PubSub locators.
    /// </summary>
    /// <param name="uaPubSubLocators">UA PubSub locators.</param>
    /// <param name="sdkPubSubLocators">SDK PubSub locators.</param>
    public static void AssignFrom([NotNull] UAPubSubLocators uaPubSubLocators, [NotNull] PubSubLocators sdkPubSubLocators)
    {
        Debug.Assert(uaPubSubLocators is not null);
        Debug.Assert(sdkPubSubLocators is not null);

        // Same mapping as the notification header overload, so both sources produce identical
        // locators for identical values.
        uaPubSubLocators.DataSetWriterId = (int) sdkPubSubLocators.DataSetWriterId;
        uaPubSubLocators.DataSetWriterName = sdkPubSubLocators.DataSetWriterName ?? "";
        // An unrecognized publisher ID value falls back to UAPublisherId.Null.
        uaPubSubLocators.PublisherId = (UAPublisherId.IsValidInternalValue(sdkPubSubLocators.PublisherId)
            ? UAPublisherId.FromInternalValue(sdkPubSubLocators.PublisherId)
            : UAPublisherId.Null);
        uaPubSubLocators.WriterGroupId = (int) sdkPubSubLocators.WriterGroupId;
        uaPubSubLocators.WriterGroupName = sdkPubSubLocators.WriterGroupName ?? "";
    }

    /// <summary>
    /// Creates UA PubSub locators from an SDK PubSub locators.
    /// </summary>
    /// <param name="sdkPubSubLocators">SDK PubSub locators.</param>
    [NotNull]
    public static UAPubSubLocators CreateFrom([NotNull] this PubSubLocators sdkPubSubLocators)
    {
        // A fresh instance is filled through AssignFrom, so both paths share one mapping.
        var result = new UAPubSubLocators();
        AssignFrom(result, sdkPubSubLocators);
        return result;
    }
}
