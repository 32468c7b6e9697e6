using System;
using JetBrains.Annotations;
using static BriviNex.BaseLib.Diagnostics.Always;

namespace BriviNex.EasyOpc.UA.NodeSpace;

/// <summary>
/// Extension methods for IUADataSubscription.
/// </summary>
public static class IUADataSubscriptionExtension
{
    /// <summary>
    /// Pushes the specified update value into the data subscription.
    /// </summary>
    /// <param name="dataSubscription">Data subscription to push the update value into.</param>
    /// <param name="updateValue">Update value.</param>
    public static void OnNext([NotNull] this IUADataSubscription dataSubscription, [CanBeNull] object? updateValue) =>
        PassThroughNonNull(dataSubscription, nameof(dataSubscription)).OnNext(new UAAttributeData(updateValue, DateTime.UtcNow));

    /// <summary>
    /// Pushes the specified update value and status code into the data subscription.
    /// </summary>
    /// <param name="dataSubscription">Data subscription to push the update value and status code into.</param>
    /// <param name="updateValue">Update value.</param>
    /// <param name="statusCode">Update status code.</param>
    public static void OnNext([NotNull] this IUADataSubscription dataSubscription, [CanBeNull] object? updateValue, [NotNull] UAStatusCode statusCode) =>
        PassThroughNonNull(dataSubscription, nameof(dataSubscription)).OnNext(new UAAttributeData(updateValue, PassThroughNonNull(statusCode, nameof(statusCode)), DateTime.UtcNow));

    /// <summary>
    /// Pushes the specified status code, as the update value, into the data subscription.
    /// </summary>
    /// <param name="dataSubscription">Data subscription to push the status code into.</param>
    /// <param name="statusCode">Update status code.</param>
    public static void OnNext([NotNull] this IUADataSubscription dataSubscription, [NotNull] UAStatusCode statusCode) =>
        PassThroughNonNull(dataSubscription, nameof(dataSubscription)).OnNext(new UAAttributeData((object)PassThroughNonNull(statusCode, nameof(statusCode)), DateTime.UtcNow));
}
