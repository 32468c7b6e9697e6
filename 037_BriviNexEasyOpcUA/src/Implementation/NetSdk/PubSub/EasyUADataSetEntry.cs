using JetBrains.Annotations;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.EasyOpc.UA.PubSub.OperationModel;
using BriviNex.EasyOpc.UA.Toolkit.PubSub;


namespace BriviNex.EasyOpc.UA.Implementation.NetSdk.PubSub
{
    /// <summary>
    /// Represents a data set descriptor in EasyUASubscriber.
    /// </summary>
    /// <remarks>
    /// Do not create instances of this type yourself, use the <see cref="EasyUASubscriber.Subscribe"/> member or higher-level methods at your disposal.
    /// </remarks>
    /// <threadsafety static="true" instance="true" />
    /// <seealso cref="EasyUASubscriber.Subscribe"/>
    [System.Runtime.InteropServices.ComVisible(false)]
    [System.CLSCompliant(false)]
    public sealed class EasyUADataSetEntry
    {
        // --- Construction -------------------------------------------------

        /// <summary>
        /// Initializes a new instance of this type.
        /// </summary>
        /// <param name="easyResolver">The resolver.</param>
        /// <param name="dataSetSubscriptionEntry">The data set subscription entry.</param>
        public EasyUADataSetEntry(
            [NotNull] EasyUAPubSubResolver easyResolver, [NotNull] UADataSetSubscriptionEntry dataSetSubscriptionEntry)
        {
            // Both arguments are checked before any property is set, so a failed check never
            // leaves an instance holding only one of them.
            Always.RequiresNotNull(easyResolver, nameof(easyResolver));
            Always.RequiresNotNull(dataSetSubscriptionEntry, nameof(dataSetSubscriptionEntry));
            // Only the subscription entry and the resolver are fixed here; the connection, reader,
            // reader group and handles start unset and are filled in afterwards through their
            // setters.
            this.DataSetSubscriptionEntry = dataSetSubscriptionEntry;
            this.EasyResolver = easyResolver;
        }

        /// <summary>
        /// (Low-level) Gets the underlying data set subscription entry.
        /// </summary>
        /// <value>
        /// The data set subscription entry.
        /// </value>
        [NotNull]
        public UADataSetSubscriptionEntry DataSetSubscriptionEntry { get; }

        /// <summary>
        /// (Low-level) Gets or sets the underlying connection.
        /// </summary>
        /// <value>
        /// The easy connection.
        /// </value>
        [CanBeNull]
        public EasyUAPubSubConnection EasyConnection { get; set; }

        /// <summary>
        /// (Low-level) Gets or sets the underlying reader.
        /// </summary>
        /// <value>
        /// The easy data set reader.
        /// </value>
        [CanBeNull]
        public EasyUAPubSubDataSetReader EasyDataSetReader { get; set; }

        /// <summary>
        /// (Low-level) Gets or sets the underlying reader group.
        /// </summary>
        /// <value>
        /// The easy reader group.
        /// </value>
        [CanBeNull]
        public EasyUAPubSubReaderGroup EasyReaderGroup { get; set; }

        /// <summary>
        /// Gets the resolver.
        /// </summary>
        /// <value>
        /// The easy resolver.
        /// </value>
        [NotNull]
        public EasyUAPubSubResolver EasyResolver { get; }

        /// <summary>
        /// (Low-level) Gets or sets the resolution handle.
        /// </summary>
        /// <value>
        /// The resolution handle.
        /// </value>
        [CanBeNull]
        public object ResolutionHandle { get; set; }

        /// <summary>
        /// (Low-level) Gets or sets the subscription handle.
        /// </summary>
        /// <value>
        /// The subscription handle.
        /// </value>
        public int SubscriptionHandle { get; set; }
    }
}
