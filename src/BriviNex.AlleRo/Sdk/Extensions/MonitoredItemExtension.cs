using System.Reflection;
using JetBrains.Annotations;
using Opc.Ua.Client;
using BriviNex.BaseLib.Extensions.Internal;

namespace BriviNex.EasyOpc.UA.Sdk.Extensions;

/// <summary>
/// A class providing extension methods for the <see cref="MonitoredItem"/> type.
/// </summary>
internal static class MonitoredItemExtension
{
    /// <summary>
    /// Lookups happen once in the static constructor. If a member is not found, the type
    /// initializer fails and every method of this class throws TypeInitializationException.
    /// </summary>
    static MonitoredItemExtension()
    {
        InternalAttributesModifiedPropertyInfo = typeof(MonitoredItem).GetRequiredProperty(
            "AttributesModified",
            BindingFlags.Public | BindingFlags.Instance);
        // This binds by the private event name, so it breaks if the SDK renames that event.
        InternalNotificationEventInfo = typeof(MonitoredItem).GetRequiredEvent("m_Notification",
            BindingFlags.NonPublic | BindingFlags.Instance);
    }

    #region Public Extension Methods

    /// <summary>
    /// Adds an internal notification handler.
    /// </summary>
    /// <param name="monitoredItem">The monitored item.</param>
    /// <param name="monitoredItemNotificationEventHandler">Notification event handler to be added.</param>
    /// <remarks>
    /// Since m_Notification is a private event of the MonitoredItem type, reflection is used to add / remove
    /// entries to the invocation list of that private event.
    /// </remarks>
    public static void AddInternalNotification(
        [NotNull] this MonitoredItem monitoredItem,
        [NotNull] MonitoredItemNotificationEventHandler monitoredItemNotificationEventHandler)
    {
        // Must call via reflection
        InternalNotificationEventInfo.AddMethod?.Invoke(monitoredItem, new object[] { monitoredItemNotificationEventHandler });
    }

    /// <summary>
    /// Removes a handler previously added with AddInternalNotification through the same private
    /// event, using reflection.
    /// </summary>
    public static void RemoveInternalNotification(
        [NotNull] this MonitoredItem monitoredItem,
        [NotNull] MonitoredItemNotificationEventHandler monitoredItemNotificationEventHandler)
    {
        // Must call via reflection
        InternalNotificationEventInfo.RemoveMethod?.Invoke(monitoredItem, new object[] { monitoredItemNotificationEventHandler });
    }

    /// <summary>
    /// The property is public, but its setter is not, which is why this goes through reflection.
    /// </summary>
    public static void SetInternalAttributesModified([NotNull] this MonitoredItem monitoredItem, bool value)
    {
        // Must call via reflection
        InternalAttributesModifiedPropertyInfo.SetValue(monitoredItem, value); // Nonpublic setter
    }
    #endregion

    #region Private Class Invariant

    [UsedImplicitly]
    private static void ClassInvariant()
    {
    }

    #endregion

    #region Private Fields

    [NotNull] private static readonly PropertyInfo InternalAttributesModifiedPropertyInfo;
    [NotNull] private static readonly EventInfo InternalNotificationEventInfo;

    #endregion
}
