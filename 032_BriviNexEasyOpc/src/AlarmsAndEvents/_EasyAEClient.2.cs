using System;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Diagnostics.Contracts;
using System.Runtime.InteropServices;
using JetBrains.Annotations;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Collections.Specialized;
using BriviNex.BaseLib.Testing;
using BriviNex.BaseLib.Widgets;
using BriviNex.EasyOpc.AlarmsAndEvents.AddressSpace;
using BriviNex.EasyOpc.AlarmsAndEvents.Engine;
using BriviNex.EasyOpc.AlarmsAndEvents.OperationModel;

namespace BriviNex.EasyOpc.AlarmsAndEvents
{
    /// <summary>
    /// The <see cref="EasyAEClient"/> object is the main object that allows simple access to
    /// OPC Alarms and Events servers.
    /// </summary>
    [CLSCompliant(false)]
    [ComVisible(true)]
    [ContractClass(typeof(_EasyAEClientContract))]
    [Guid("F8A67414-B0C8-4F78-BFE5-968A7ED0E81E")]
    [InterfaceKind(ComInterfaceKind.DualInterface)]
    [InterfaceType(ComInterfaceType.InterfaceIsDual)]
    [MembersFrom(typeof(_NotifyingWidget))]
    [Description("The EasyAEClient object is the main object that allows simple access to OPC Alarms and Events servers.")]
    [SuppressMessage("Microsoft.Naming", "CA1707:IdentifiersShouldNotContainUnderscores")]
    [SuppressMessage("Microsoft.Naming", "CA1715:IdentifiersShouldHaveCorrectPrefix", MessageId = "I")]
    [SuppressMessage("BriviNex.VSI", "CX5202:DescriptionTextMeetsStandard", MessageId = "CheckSpelling_EasyAEClient")]
// ReSharper disable once InconsistentNaming
    public interface _EasyAEClient //NOSONAR: Naming as by .NET framework technique to have underscore-prefixed names.
    {
        #region _EasyAEClient methods
        /// <summary>
        /// Gets the <see cref="T:System.Type"/> of the current instance.
        /// </summary>
        /// <returns>
        /// The exact runtime type of the current instance.
        /// </returns>
        [CanBeNull]
        [SuppressMessage("Microsoft.Design", "CA1024:UsePropertiesWhereAppropriate")]
        [SuppressMessage("Microsoft.Naming", "CA1716:IdentifiersShouldNotMatchKeywords", MessageId = "GetType")]
        [Description("Gets the Type of the current instance.")]
        new Type GetType();
        #endregion

        #region Widget members
        /// <summary>
        /// Gets the display string for the current object.
        /// </summary>
        [DispId(0)]
        [CanBeNull]
        string DisplayString
        {
            // The display string is marked CanBeNull, so COM callers must handle a null result.
            [Description("The display string for the current object.")]
            get;
        }

        /// <summary>
        /// Gets or sets a custom reference that can be used to distinguish otherwise equal widgets.
        /// </summary>
        [NotNull]
        string CustomReference
        {
            // The getter is marked NotNull, but the setter accepts null, so an implementation must
            // turn a null assignment into a non-null value.
            [Description("Can be used to distinguish otherwise equal widgets.")]
            get;
            // Null is allowed on assignment and must not make the getter return null afterwards.
            [CanBeNull]
            set;
        }
        #endregion

        #region Configuration
        /// <summary>
        /// Gets the <see cref="P:BriviNex.EasyOpc.AlarmsAndEvents.Engine.EasyAEClient.InstanceParameters"/> property of the specified instance of the <see cref="EasyAEClient"/> object.
        /// </summary>
        /// <value>
        /// The value of the property.
        /// The default value is <see cref="EasyAEInstanceParameters.Default"/>.
        /// </value>
        /// <exception cref="ArgumentNullException">The value is <see langword="null"/>.</exception>
        [InvalidValue(null, typeof(ArgumentNullException))]
        [NotNull]
        EasyAEInstanceParameters InstanceParameters
        {
            // The default value is EasyAEInstanceParameters.Default.
            [Description("Contains parameters that influence the behavior of just this instance of the component.")]
            get;
            // A null value is listed as invalid and must raise ArgumentNullException.
            set;
        }

        /// <summary>
        /// Gets the <see cref="P:BriviNex.EasyOpc.AlarmsAndEvents.Engine.EasyAEClient.Isolated"/> property of the specified instance of the <see cref="EasyAEClient"/> object.
        /// </summary>
        /// <value>
        /// The value of the property.
        /// The default value is <see langword="false"/>.
        /// </value>
        [SuppressMessage("BriviNex.VSI", "CX5202:DescriptionTextMeetsStandard", MessageId = "CheckSpelling_EasyAEClient")]
        bool Isolated
        {
            // When true, this instance does not share its server connection with other instances
            // and uses IsolatedParameters.
            [Description("Specifies that you wish that the EasyAEClient object instance works with an \"isolated\" connection to the OPC server, i.e. one that is not shared with other instances.")]
            get;
            // The default value is false.
            set;
        }

        /// <summary>
        /// Gets the <see cref="P:BriviNex.EasyOpc.AlarmsAndEvents.Engine.EasyAEClient.IsolatedParameters"/> property of the specified instance of the <see cref="EasyAEClient"/> object.
        /// </summary>
        /// <value>
        /// The value of the property.
        /// The default value is <see cref="EasyAEAdaptableParameters.UsingContainerDefault"/>.
        /// </value>
        /// <exception cref="ArgumentNullException">The value is <see langword="null"/>.</exception>
        [InvalidValue(null, typeof(ArgumentNullException))]
        [NotNull]
        EasyAEAdaptableParameters IsolatedParameters
        {
            // These parameters are the ones that apply when Isolated is true; the default is
            // EasyAEAdaptableParameters.UsingContainerDefault.
            [Description("Contains parameters that influence the behavior of the component when it is isolated.")]
            get;
            // A null value must raise ArgumentNullException.
            set;
        }

        #endregion

        #region Licensing
        /// <summary>
        /// Gets the <see cref="P:BriviNex.EasyOpc.AlarmsAndEvents.Engine.EasyAEClient.LicenseInfo"/> property of the specified instance of the <see cref="EasyAEClient"/> object.
        /// </summary>
        /// <value>
        /// The value of the property.
        /// </value>
        [NotNull]
        StringObjectDictionary LicenseInfo
        {
            // The property is read-only from COM and is never null.
            [Description("Provides dictionary of license data fields and their values.")]
            get;
        }
        #endregion

        #region Event notification retrieval
        /// <summary>
        /// Gets the <see cref="PullNotificationQueueCapacity"/> property of the specified instance of the <see cref="EasyAEClient"/> object.
        /// </summary>
        /// <value>
        /// The value of the property.
        /// The default value is <see cref="EasyAEClient.DefaultPullNotificationQueueCapacity"/>.
        /// </value>
        [PropertyBehavior(true), InvalidValue(-1, typeof(ArgumentOutOfRangeException)), InvalidValue(int.MinValue, typeof(ArgumentOutOfRangeException)), ValidValue(0), ValidValue(1), ValidValue(2222), ValidValue(33333333), ValidValue(int.MaxValue)]
        int PullNotificationQueueCapacity
        {
            // The listed valid values run from 0 up to int.MaxValue, so a capacity of zero is
            // accepted.
            [Description("Capacity of the event pull queue for notifications.")]
            get;
            // Negative values, including -1 and int.MinValue, must raise
            // ArgumentOutOfRangeException.
            set;
        }
        #endregion

        #region Conditions
        /// <summary>
        /// Acknowledges a condition in the Event Server.
        /// </summary>
        /// <param name="serverDescriptor">The OPC server descriptor object. May not be <see langword="null"/>.</param>
        /// <param name="sourceDescriptor">The source node descriptor object. May not be <see langword="null"/>.</param>
        /// <param name="conditionName">The condition name.</param>
        /// <param name="activeTime">The active time of the condition.</param>
        /// <param name="cookie">The cookie of the condition.</param>
        /// <param name="acknowledgerId">The ID of the acknowledger.</param>
        /// <param name="comment">The acknowledgement comment.</param>
        [Description("Acknowledges a condition in the Event Server. Uses server descriptor for specifying the OPC server. Pass in acknowledger ID and comment.")]
        void AcknowledgeCondition([NotNull] object serverDescriptor, [NotNull] object sourceDescriptor, [CanBeNull] string conditionName, DateTime activeTime, int cookie, [CanBeNull] string acknowledgerId, [CanBeNull] string comment);
        #endregion

        #region Discovery

        /// <summary>
        /// Browses the specified area for child areas.
        /// </summary>
        /// <param name="machineName">The name of the computer where the OPC server resides.</param>
        /// <param name="serverClass">The OPC server class.</param>
        /// <param name="parentQualifiedName">The qualified name of the parent area.</param>
        /// <returns>
        /// A collection of element objects describing areas found.
        /// </returns>
        [Description("Browses the specified area for child areas. Uses computer name and server class for specifying the OPC server. A parent area is passed in. No filtering.")]
        [NotNull]
        AENodeElementCollection BrowseAreas([CanBeNull] string machineName, [CanBeNull] string serverClass, [CanBeNull] string parentQualifiedName);

        /// <summary>
        /// Browses the specified area (or the root) in OPC server's process area space, and returns information about child nodes (areas or sources) found.
        /// </summary>
        /// <param name="serverDescriptor">The OPC server descriptor object. May not be <see langword="null"/>.</param>
        /// <param name="parentNodeDescriptor">The parent node descriptor object. May not be <see langword="null"/>.</param>
        /// <param name="browseParameters">An object describing node filtering criteria. May not be <see langword="null"/>.</param>
        /// <returns>
        /// A collection of element objects describing nodes found.
        /// </returns>
        /// <exception cref="ArgumentNullException">
        /// <para>The <paramref name="serverDescriptor"/> is <see langword="null"/>.</para>
        /// <para>- or -</para>
        /// <para>The <paramref name="parentNodeDescriptor"/> is <see langword="null"/>.</para>
        /// <para>- or -</para>
        /// <para>The <paramref name="browseParameters"/> is <see langword="null"/>.</para>
        /// </exception>
        [NotNull]
        [Description("Browses the specified area (or root) in OPC server's process area space, and returns information about child nodes (areas or sources) found.")]
        AENodeElementCollection BrowseNodes([NotNull] object serverDescriptor, [NotNull] object parentNodeDescriptor, [NotNull] object browseParameters);

        /// <summary>
        /// Browses the specified computer and returns information about OPC (Alarms and Events) servers found.
        /// </summary>
        /// <param name="location">The computer to browse. Use <see langword="null"/>, empty string, or ".", to specify
        /// the local machine. May not be <see langword="null"/>.</param>
        /// <returns>
        /// Server element collection containing all connectable OPC servers on the specified computer.
        /// </returns>
        /// <exception cref="ArgumentNullException">
        /// <para>The <paramref name="location"/> is <see langword="null"/>.</para>
        /// </exception>
        /// <exception cref="OpcEnumerationFailedException">
        /// Server browsing failed.
        /// </exception>
        [NotNull]
        [Description("Browses the specified computer and returns information about OPC (Alarms and Events) servers found.")]
        ServerElementCollection BrowseServers([CanBeNull] string location);

        /// <summary>
        /// Browses the specified area for child sources.
        /// </summary>
        /// <param name="machineName">The name of the computer where the OPC server resides.</param>
        /// <param name="serverClass">The OPC server class.</param>
        /// <param name="parentQualifiedName">The qualified name of the parent area.</param>
        /// <returns>
        /// A collection of element objects describing sources found.
        /// </returns>
        [Description("Browses the specified area for child sources. Uses computer name and server class for specifying the OPC server. A parent area is passed in. No filtering.")]
        [NotNull]
        AENodeElementCollection BrowseSources([CanBeNull] string machineName, [CanBeNull] string serverClass, [CanBeNull] string parentQualifiedName);

        #endregion

        #region Subscriptions and queries
        /// <summary>
        /// Changes parameters of an event subscription.
        /// </summary>
        /// <param name="handle">The handle of the event subscription.</param>
        /// <param name="notificationRate">The new notification rate.</param>
        /// <param name="filter">The new subscription filter object. May not be <see langword="null"/>.</param>
        /// <param name="active">The new "active" flag.</param>
        [Description("Changes parameters of an event subscription. Specify new notification rate, subscription filter object, and an \"active\" flag.")]
        void ChangeEventSubscription(int handle, int notificationRate, [NotNull] object filter, bool active);

        /// <summary>
        /// Returns the current state information for the condition instance corresponding to the source and condition name.
        /// </summary>
        /// <param name="serverDescriptor">The OPC server descriptor object. May not be <see langword="null"/>.</param>
        /// <param name="sourceDescriptor">The source node descriptor object. May not be <see langword="null"/>.</param>
        /// <param name="conditionName">The condition name.</param>
        /// <param name="attributes">The event attributes to retrieve. May not be <see langword="null"/>.</param>
        /// <returns>
        /// The current state of the condition.
        /// </returns>
        [Description("Returns the current state information for the condition instance corresponding to the source and condition name, passing in a server descriptor. Also allows to retrieve specified event attributes.")]
        [NotNull]
        [SuppressMessage("Microsoft.Design", "CA1045:DoNotPassTypesByReference", MessageId = "3#")]
        AEConditionState GetConditionState([NotNull] object serverDescriptor, [NotNull] object sourceDescriptor, [CanBeNull] string conditionName, [NotNull] ref object[] attributes);

        /// <summary>
        /// Finds out events categories supported by the server.
        /// </summary>
        /// <param name="serverDescriptor">The OPC server descriptor object. May not be <see langword="null"/>.</param>
        /// <param name="eventTypes">The event types to query the categories for.</param>
        /// <returns>
        /// A collection of element objects describing the event categories found.
        /// </returns>
        [Description("Finds out events categories supported by the server. Server descriptor is used for specifying the OPC server. Queries event categories for given event types.")]
        [NotNull]
        AECategoryElementCollection QueryEventCategories([NotNull] object serverDescriptor, int eventTypes);

        /// <summary>
        /// Finds out event conditions associated with the specified source.
        /// </summary>
        /// <param name="serverDescriptor">The OPC server descriptor object. May not be <see langword="null"/>.</param>
        /// <param name="sourceNodeDescriptor">The source node descriptor object. May not be <see langword="null"/>.</param>
        /// <returns>
        /// A collection of element objects describing the conditions found.
        /// </returns>
        [Description("Finds out event conditions associated with the specified source name. Uses server descriptor for specifying the OPC server.")]
        [NotNull]
        AEConditionElementCollection QuerySourceConditions([NotNull] object serverDescriptor, [NotNull] object sourceNodeDescriptor);

        /// <summary>
        /// Forces a refresh for all active conditions and inactive, unacknowledged conditions of the event subscription.
        /// </summary>
        /// <param name="handle">The handle of the event subscription.</param>
        [Description("Force a refresh for all active conditions and inactive, unacknowledged conditions whose event notifications match the filter of the event subscription.")]
        void RefreshEventSubscription(int handle);

        /// <summary>
        /// Subscribes to OPC events.
        /// </summary>
        /// <param name="serverDescriptor">The OPC server descriptor object. May not be <see langword="null"/>.</param>
        /// <param name="subscriptionParameters">The subscription parameters object. May not be <see langword="null"/>.</param>
        /// <param name="refreshWhenActive">Determines whether a refresh is performed when the subscription becomes active.</param>
        /// <param name="state">A state object passed to the notifications. May be <see langword="null"/>.</param>
        /// <returns>
        /// The handle of the new event subscription.
        /// </returns>
        [Description("Subscribe to OPC events. Specify server descriptor and subscription parameters objects, \"refresh when active\" flag, and a callback method.")]
        int SubscribeEvents([NotNull] object serverDescriptor, [NotNull] object subscriptionParameters, bool refreshWhenActive, [CanBeNull] object state);

        /// <summary>
        /// Unsubscribes from all OPC events.
        /// </summary>
        [Description("Unsubscribe from changes to all OPC events.")]
        void UnsubscribeAllEvents();

        /// <summary>
        /// Unsubscribes from particular OPC event notifications.
        /// </summary>
        /// <param name="handle">The handle of the event subscription.</param>
        [Description("Unsubscribe from particular OPC event notifications.")]
        void UnsubscribeEvents(int handle);
        #endregion

        #region Event notification pulling
        /// <summary>
        /// Attempts to pull an OPC event notification.
        /// </summary>
        /// <param name="millisecondsTimeout">The timeout in milliseconds.</param>
        /// <returns>
        /// The notification pulled, or <see langword="null"/>.
        /// </returns>
        [SuppressMessage("BriviNex.VSI", "CX5202:DescriptionTextMeetsStandard", MessageId = "CheckSpelling_SubscribeEvents")]
        [CanBeNull]
        [Description("Attempts to pull an OPC event subscribed to by the SubscribeEvents method. Returns refresh or standard event notifications.")]
        EasyAENotificationEventArgs PullNotification(int millisecondsTimeout);

        /// <summary>
        /// Attempts to pull multiple OPC event notifications.
        /// </summary>
        /// <param name="millisecondsTimeout">The timeout in milliseconds.</param>
        /// <returns>
        /// The notifications pulled, or <see langword="null"/>.
        /// </returns>
        [SuppressMessage("BriviNex.VSI", "CX5202:DescriptionTextMeetsStandard", MessageId = "CheckSpelling_SubscribeEvents")]
        [CanBeNull]
        [Description("Attempts to pull multiple OPC events subscribed to by the SubscribeEvents method. Returns refresh or standard event notifications.")]
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        object[] PullMultipleNotifications(int millisecondsTimeout);
        #endregion
    }
}
