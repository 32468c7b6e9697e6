namespace BriviNex.EasyOpc.UA.Engine.ComTypes
{
    #region Used Namespaces

    using System;
    using System.Diagnostics.CodeAnalysis;
    using System.Diagnostics.Contracts;
    using System.Runtime.InteropServices;
    using System.ComponentModel;

    using JetBrains.Annotations;

    using BriviNex.BaseLib.Annotations;

    #endregion

    /// <summary>
    /// Contains parameters that influence the behavior of the component on the subscription level.
    /// </summary>
    [CLSCompliant(false)]
    [ComVisible(true)]
    [ContractClass(typeof(_UAClientSubscriptionParametersContract))]
    [Guid("0CCA8354-6931-4EDB-B85A-740F0FC6CC62")]
    [InterfaceType(ComInterfaceType.InterfaceIsDual)]
    [SuppressMessage("Microsoft.Naming", "CA1707:IdentifiersShouldNotContainUnderscores")]
    [SuppressMessage("Microsoft.Naming", "CA1711:IdentifiersShouldNotHaveIncorrectSuffix")]
    [SuppressMessage("Microsoft.Naming", "CA1715:IdentifiersShouldHaveCorrectPrefix", MessageId = "I")]
    [Description("Contains parameters that influence the behavior of the component on the subscription level.")]
    [MembersFrom(typeof(BriviNex.BaseLib.ComTypes._Parameters))]
    [InterfaceKind(ComInterfaceKind.Customer)]
    public interface _UAClientSubscriptionParameters
    {
        /// <summary>
        /// Gets the Type of the current instance.
        /// </summary>
        [CanBeNull]
        [Description("Gets the Type of the current instance.")]
        [SuppressMessage("Microsoft.Design", "CA1024:UsePropertiesWhereAppropriate")]
        [SuppressMessage("Microsoft.Naming", "CA1716:IdentifiersShouldNotMatchKeywords", MessageId = "GetType")]
        System.Type GetType();

        /// <summary>
        /// The display string for the current object.
        /// </summary>
        [DispId(0)] // Default indexed property. Useful for Visual Basic 6 scripting, for example.
        [CanBeNull]
        string DisplayString
        {
            // Description sits on the getter for scripting tools; dispatch id zero makes this the
            // default member for COM clients.
            [Description("The display string for the current object.")]
            get;
        }

        /// <summary>
        /// Creates a new object that is a copy of the current instance.
        /// </summary>
        /// <returns>A clone of the object.</returns>
        [NotNull]
        [Description("Creates a new object that is a copy of the current instance.")]
        object Clone();

        /// <summary>
        /// A symbolic name of the current parameter combination if it has a standard name. Empty otherwise.
        /// </summary>
        [NotNull]
        string StandardName
        {
            // The getter never returns null even though the setter accepts it, so a null
            // assignment is stored as an empty string.
            [Description("A symbolic name of the current parameter combination if it has a standard name. Empty otherwise.")]
            get;
            [param: CanBeNull]
            set;
        }

        /// <summary>
        /// Determines whether notification messages with publish time that is too much ahead will be accepted for processing.
        /// </summary>
        bool AllowPublishTimeAhead
        {
            // Goes together with AllowPublishTimeStale; one covers publish times ahead of the
            // clock, the other covers stale ones.
            [Description("Determines whether notification messages with publish time that is too much ahead will be accepted for processing.")]
            get;
            set;
        }

        /// <summary>
        /// Determines whether notification messages with publish time that is too much stale will be accepted for processing.
        /// </summary>
        bool AllowPublishTimeStale
        {
            [Description("Determines whether notification messages with publish time that is too much stale will be accepted for processing.")]
            get;
            set;
        }

        /// <summary>
        /// Assumed minimum publishing interval. For client overflow protection.
        /// </summary>
        int AssumedMinimumKeepAliveCount
        {
            // The text repeats the publishing interval wording from
            // AssumedMinimumPublishingInterval, but this value is the keep-alive count.
            [Description("Assumed minimum publishing interval. For client overflow protection.")]
            get;
            set;
        }

        /// <summary>
        /// Assumed minimum publishing interval. For client overflow protection.
        /// </summary>
        int AssumedMinimumLifetimeCount
        {
            // This value is the lifetime count, though the description repeats the publishing
            // interval wording.
            [Description("Assumed minimum publishing interval. For client overflow protection.")]
            get;
            set;
        }

        /// <summary>
        /// Assumed minimum publishing interval. For client overflow protection.
        /// </summary>
        int AssumedMinimumPublishingInterval
        {
            // Together with the two counts above, this is an assumed lower bound that guards the
            // client against overflow.
            [Description("Assumed minimum publishing interval. For client overflow protection.")]
            get;
            set;
        }

        /// <summary>
        /// Check the subscription ID.
        /// </summary>
        bool CheckSubscriptionId
        {
            [Description("Check the subscription ID.")]
            get;
            set;
        }

        /// <summary>
        /// The fastest keep-alive interval that the client will request from the server.
        /// </summary>
        int FastestKeepAliveInterval
        {
            [Description("The fastest keep-alive interval that the client will request from the server.")]
            get;
            set;
        }

        /// <summary>
        /// The fastest keep-alive interval that the client will request from the server when a debugger is attached.
        /// </summary>
        int FastestKeepAliveIntervalDebug
        {
            // Used in place of FastestKeepAliveInterval only while a debugger is attached.
            [Description("The fastest keep-alive interval that the client will request from the server when a debugger is attached.")]
            get;
            set;
        }

        /// <summary>
        /// The fastest lifetime interval that the client will request from the server.
        /// </summary>
        int FastestLifetimeInterval
        {
            [Description("The fastest lifetime interval that the client will request from the server.")]
            get;
            set;
        }

        /// <summary>
        /// The fastest lifetime interval that the client will request from the server when a debugger is attached.
        /// </summary>
        int FastestLifetimeIntervalDebug
        {
            // Used in place of FastestLifetimeInterval only while a debugger is attached.
            [Description("The fastest lifetime interval that the client will request from the server when a debugger is attached.")]
            get;
            set;
        }

        /// <summary>
        /// Number of empty publishing cycles before the server returns a keep-alive message.
        /// </summary>
        int KeepAliveCount
        {
            // Counted in publishing cycles, not milliseconds; for example, a count of 10 at a 1000
            // ms interval means a keep-alive about every 10 s.
            [Description("Number of empty publishing cycles before the server returns a keep-alive message.")]
            get;
            set;
        }

        /// <summary>
        /// Number of missing publishing cycles before the server closes the subscription.
        /// </summary>
        int LifetimeCount
        {
            // Counted in publishing cycles; for example, a count of 30 at a 1000 ms interval lets
            // about 30 s pass before the subscription is closed.
            [Description("Number of missing publishing cycles before the server closes the subscription.")]
            get;
            set;
        }

        /// <summary>
        /// Maximum lifetime due time. For server overflow protection.
        /// </summary>
        double MaximumLifetimeDueTime
        {
            // A double, unlike the int counts, and meant to guard the server against overflow
            // rather than the client.
            [Description("Maximum lifetime due time. For server overflow protection.")]
            get;
            set;
        }

        /// <summary>
        /// The period before a subscription with stopped publishing is considered halted.
        /// </summary>
        int PublishingHaltedProbationaryPeriod
        {
            [Description("The period before a subscription with stopped publishing is considered halted.")]
            get;
            set;
        }

        /// <summary>
        /// Capacity of the queue that holds publish status changes.
        /// </summary>
        int PublishStatusChangedQueueLimit
        {
            [Description("Capacity of the queue that holds publish status changes.")]
            get;
            set;
        }

        /// <summary>
        /// Enforces that the revised lifetime count returned by the server is at least 3 times the revised keep alive count.
        /// </summary>
        bool RequireMinimumRevisedLifetimeCount
        {
            // For example, a revised keep-alive count of 10 needs a revised lifetime count of at
            // least 30 to pass this check.
            [Description("Enforces that the revised lifetime count returned by the server is at least 3 times the revised keep alive count.")]
            get;
            set;
        }

        /// <summary>
        /// A delay before the component will try to recreate the subscription (in milliseconds).
        /// </summary>
        int RetrialDelay
        {
            // In milliseconds, and set apart from the session-level RetrialDelay.
            [Description("A delay before the component will try to recreate the subscription (in milliseconds).")]
            get;
            set;
        }
    }
}
