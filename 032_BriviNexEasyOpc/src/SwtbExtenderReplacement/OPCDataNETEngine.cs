using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.Diagnostics.Contracts;
using System.Linq;
using System.Runtime.InteropServices;
using System.Threading;
using JetBrains.Annotations;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.ComInterop;
using BriviNex.BaseLib.Diagnostics.Contracts;
using BriviNex.BaseLib.Testing;
using BriviNex.BaseLib.Utilities;
using BriviNex.BaseLib.Widgets;
using BriviNex.EasyOpc.DataAccess;
using BriviNex.EasyOpc.DataAccess.OperationModel;

namespace BriviNex.EasyOpc.SwtbExtenderReplacement
{
    /// <summary><para>
    /// OBSOLETE: Data Collection engine based on OPC.
    /// Replacement for Software Toolbox Extender.
    /// </para></summary>
    /// <seealso cref="BriviNex.BaseLib.Widgets.Widget" />
    /// <seealso cref="BriviNex.EasyOpc.SwtbExtenderReplacement.ISwtbOPCDABasic" />
    [ComVisible(false)]
    [Serializable]
    [Description("OBSOLETE: Data Collection engine based on OPC. Replacement for Software Toolbox Extender.")]
    [Designable]
    [InheritTesters(false)]
    [Obsolete("This class is only made available to assist in migrating older code.")]
    [SuppressMessage("Microsoft.Naming", "CA1709:IdentifiersShouldBeCasedCorrectly")]
    [SuppressMessage("BriviNex.Design", "CX1000:EqualityInDerivedType")]
    [SuppressMessage("BriviNex.Design", "CX1006:SingleCtorCallingBase")]
    [SuppressMessage("BriviNex.Interoperability", "CX1417:ComVisibilityFromInterface")]
    [SuppressMessage("BriviNex.VSI", "CX5211:DesignableTypeBaseDesignable")]
    [Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.40.251.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [Tester("BriviNex.UnitTestLib.Testers.InvalidDataMemberTester, BriviNex.UnitTestLib, Version=5.40.251.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [Tester("BriviNex.UnitTestLib.Testers.PropertyBehaviorTester, BriviNex.UnitTestLib, Version=5.40.251.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [Tester("BriviNex.UnitTestLib.Testers.ValidDataMemberTester, BriviNex.UnitTestLib, Version=5.40.251.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [ToolboxItem("BriviNex.EasyOpc.Toolbox.CommonToolboxItem, BriviNex.EasyOpcClassicToolbox, Version=5.40.251.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    public partial class OPCDataNETEngine : Widget, ISwtbOPCDABasic
    {
        // Holds the handler passed to SetSubscriptionCallback; null until one is set, and nothing
        // in this class invokes it.
        [CanBeNull]
        private Common.NewDataEvent _subscriptionCallback;
        // These constants feed the DefaultValue attributes below, so the designer treats a
        // property as unchanged only while it still equals the matching constant.
        private const string DefaultDefaultComputer = "";
        private const float DefaultDefaultDeadband = 0f;
        // Milliseconds; the DefaultScanRate description gives the valid range as 100 to 60000, and
        // 1000 lies inside it.
        private const int DefaultDefaultScanRate = 1000;
        private const string DefaultDefaultServer = "";
        // Seconds, as used by the overloads that pass DefaultTimeout where a secondsTimeout is
        // expected.
        private const int DefaultDefaultTimeout = 60;
        // Must never be null: the DefaultComputer getter ensures a non-null result and the
        // invariant checks it.
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [NotNull]
        private string _defaultComputer;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [NotNull]
        private string _defaultServer;

        // Dispose ensures this equals 1 on exit, so it is meant to change from 0 to 1 exactly
        // once.
        private int _disposed;
        [CanBeNull]
        private System.ComponentModel.IContainer components;
        // Every browse, read, write and subscribe call goes through this client, so the invariant
        // requires it to be non-null.
        [NotNull]
        private EasyDAClient easyDAClient1;

        // Maps each (computer, server, item, tag) combination to the handle returned by
        // SubscribeItem, so Unsubscribe can find the handle from the same four values. A repeated
        // Subscribe with equal values overwrites the earlier handle.
        [NotNull]
        private readonly Dictionary<SubscriptionData, int> _subscriptionHandleDictionary = new Dictionary<SubscriptionData, int>();

        /// <summary>
        /// Initializes a new instance.
        /// </summary>
        [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
        public OPCDataNETEngine()
        {
            // Construct is overridable, which is why CA2214 is suppressed on this constructor.
            Construct();
        }

        /// <summary>
        /// Initializes a new instance with a specific container.
        /// </summary>
        /// <param name="container">Container this instance will be automatically added to.</param>
        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
        public OPCDataNETEngine([NotNull] System.ComponentModel.IContainer container)
        {
            // This overload checks the container, calls Construct and adds itself to the container.
            ContractUtils.RequiresNotNull(container, "container");
            Construct();
            container.Add(this);
        }

        /// <summary>
        /// BrowseBranches
        /// </summary>
        /// <param name="pc"></param>
        /// <param name="opc"></param>
        /// <param name="itemIds"></param>
        /// <param name="names"></param>
        [SuppressMessage("Microsoft.Design", "CA1021:AvoidOutParameters")]
        public void BrowseBranches(string pc, string opc, out string[] itemIds, out string[] names)
        {
            // An empty branch path is passed, so browsing starts at the server's root.
            BrowseBranches(pc, opc, "", out itemIds, out names);
        }

        /// <summary>
        /// BrowseComputers
        /// </summary>
        /// <param name="networkToSearch"></param>
        /// <returns></returns>
        public string[] BrowseComputers(string networkToSearch)
        {
            // networkToSearch is ignored; every computer the network browser finds is returned.
            return NetworkBrowser.GetNetworkComputers().ToArray();
        }

        /// <summary>
        /// BrowseItems
        /// </summary>
        /// <param name="pc"></param>
        /// <param name="opc"></param>
        /// <param name="itemIds"></param>
        /// <param name="names"></param>
        [SuppressMessage("Microsoft.Design", "CA1021:AvoidOutParameters")]
        public void BrowseItems(string pc, string opc, out string[] itemIds, out string[] names)
        {
            BrowseItems(pc, opc, "", out itemIds, out names);
        }

        /// <summary>
        /// Browses OPC servers (for given computer).
        /// </summary>
        /// <returns>The list of string representations of server ProgIDs</returns>
        public string[] BrowseServers()
        {
            // An empty computer name means the local machine.
            return BrowseServers("");
        }

        /// <summary>
        /// Browses OPC servers (for given computer).
        /// </summary>
        /// <param name="computerName">
        /// Name of the computer to browse. <c>""</c> or <c>null</c> means localhost.
        /// </param>
        /// <returns>The list of string representations of server ProgIDs</returns>
        public string[] BrowseServers([CanBeNull] string computerName)
        {
            // A null or empty computerName browses the local machine.
            var serverElementCollection = easyDAClient1.BrowseServers(computerName);
            // Only servers reported for OPC DA automation are kept. Each one is returned by its
            // server class string, in the order the client reports them.
            return serverElementCollection.Where(element => element.Technology == OpcTechnologies.OPCDAAutomation).Select(element => element.ServerClass).ToArray();
        }

        /// <summary>
        /// Reads data from an item synchronously.
        /// The client's caller might time-out while waiting. Never use in user interface threads.
        /// </summary>
        /// <param name="pc">
        /// The name of the computer, witch the remote OPC server runs on, as a network hostname or an IP address.
        /// <c>null</c> or <c>""</c> for local.
        /// </param>
        /// <param name="opc">The name or ClassID of the remote OPC server.</param>
        /// <param name="itemId">OPC item ID.</param>
        /// <returns>ITagVTQ</returns>
        public ITagVTQ Read(string pc, string opc, string itemId)
        {
            // Reads without a location default to the server cache, not the device.
            return Read(pc, opc, itemId, Common.DataLocation.Cache);
        }

        /// <summary>
        /// Reads data from an item synchronously.
        /// The client's caller might time-out while waiting. Never use in user interface threads.
        /// </summary>
        /// <param name="pc">
        /// The name of the computer, witch the remote OPC server runs on, as a network hostname or an IP address.
        /// <c>null</c> or <c>""</c> for local.
        /// </param>
        /// <param name="opc">The name or ClassID of the remote OPC server.</param>
        /// <param name="itemId">OPC item ID.</param>
        /// <param name="location">Reading location (cache or device).</param>
        /// <returns>ITagVTQ</returns>
        public ITagVTQ Read(string pc, string opc, string itemId, Common.DataLocation location)
        {
            // The timeout is read from DefaultTimeout on each call, so changing that property
            // affects later calls.
            return Read(pc, opc, itemId, location, DefaultTimeout);
        }

        /// <summary>
        /// Read data from multiple tags synchronously.
        /// The client's caller might time-out while waiting. Never use in user interface threads.
        /// </summary>
        /// <param name="pc">
        /// The name of the computer, witch the remote OPC server runs on, as a network hostname or an IP address.
        /// <c>null</c> or <c>""</c> for local.
        /// </param>
        /// <param name="opc">The name or ClassID of the remote OPC server.</param>
        /// <param name="tags">A list of OPC item IDs.</param>
        /// <returns>ITagVTQ[]</returns>
        public ITagVTQ[] Read(string pc, string opc, string[] tags)
        {
            // Multi-tag reads without a location also default to the cache.
            return Read(pc, opc, tags, Common.DataLocation.Cache);
        }

        /// <summary>
        /// Read data from multiple tags synchronously
        /// The client's caller might time-out while waiting. Never use in user interface threads.
        /// </summary>
        /// <param name="pc">
        /// The name of the computer, witch the remote OPC server runs on, as a network hostname or an IP address.
        /// <c>null</c> or <c>""</c> for local.
        /// </param>
        /// <param name="opc">The name or ClassID of the remote OPC server.</param>
        /// <param name="tags">A list of OPC item IDs.</param>
        /// <param name="location">Reading location (cache or device).</param>
        /// <returns>ITagVTQ[]</returns>
        public ITagVTQ[] Read(string pc, string opc, string[] tags, Common.DataLocation location)
        {
            // DefaultTimeout is passed in seconds.
            return Read(pc, opc, tags, location, DefaultTimeout);
        }

        /// <summary>
        /// Reads item asynchronously.
        /// </summary>
        /// <param name="pc">
        /// The name of the computer, witch the remote OPC server runs on, as a network hostname or an IP address.
        /// <c>null</c> or <c>""</c> for local.
        /// </param>
        /// <param name="opc">The name or ClassID of the remote OPC server.</param>
        /// <param name="itemId">OPC item ID.</param>
        /// <param name="callbackMethod">Callback procedure to invoke at "completed" event.</param>
        /// <param name="location">Reading location (cache or device).</param>
        /// <param name="secondsTimeout">Timeout (in seconds) expected to elapse until the operation succeeds.</param>
        /// <param name="tag">Tag object.</param>
        public void ReadAsync(string pc, string opc, string itemId, Common.AsyncComplete callbackMethod,
            Common.DataLocation location, int secondsTimeout, object tag)
        {
            // A single item is wrapped in a one-element array, so it takes the same path as a
            // multi-item read.
            ReadAsync(pc, opc, new[] { itemId }, callbackMethod, location, secondsTimeout, tag);
        }

        /// <summary>
        /// Reads item asynchronously.
        /// </summary>
        /// <param name="pc">
        /// The name of the computer, witch the remote OPC server runs on, as a network hostname or an IP address.
        /// <c>null</c> or <c>""</c> for local.
        /// </param>
        /// <param name="opc">The name or ClassID of the remote OPC server.</param>
        /// <param name="itemId">OPC item ID.</param>
        /// <param name="callbackMethod">Callback procedure to invoke at "completed" event.</param>
        /// <param name="location">Reading location (cache or device).</param>
        /// <param name="tag">Tag object.</param>
        public void ReadAsync(string pc, string opc, string itemId, Common.AsyncComplete callbackMethod,
            Common.DataLocation location, object tag)
        {
            // DefaultTimeout is read when the call is made, not when the object is constructed.
            ReadAsync(pc, opc, itemId, callbackMethod, location, DefaultTimeout, tag);
        }

        /// <summary>
        /// Reads item asynchronously.
        /// </summary>
        /// <param name="pc">
        /// The name of the computer, witch the remote OPC server runs on, as a network hostname or an IP address.
        /// <c>null</c> or <c>""</c> for local.
        /// </param>
        /// <param name="opc">The name or ClassID of the remote OPC server.</param>
        /// <param name="itemId">OPC item ID.</param>
        /// <param name="callbackMethod">Callback procedure to invoke at "completed" event.</param>
        /// <param name="tag">Tag object.</param>
        public void ReadAsync(string pc, string opc, string itemId, Common.AsyncComplete callbackMethod, object tag)
        {
            // Async reads without a location default to the cache, matching the synchronous
            // overloads.
            ReadAsync(pc, opc, itemId, callbackMethod, Common.DataLocation.Cache, tag);
        }

        /// <summary>
        /// Reads items asynchronously.
        /// </summary>
        /// <param name="pc">
        /// The name of the computer, witch the remote OPC server runs on, as a network hostname or an IP address.
        /// <c>null</c> or <c>""</c> for local.
        /// </param>
        /// <param name="opc">The name or ClassID of the remote OPC server.</param>
        /// <param name="tags">List of OPC item IDs.</param>
        /// <param name="callbackMethod">Callback procedure to invoke at "completed" event.</param>
        /// <param name="location">Reading location (cache or device).</param>
        /// <param name="tag">Tag object.</param>
        public void ReadAsync(string pc, string opc, string[] tags, Common.AsyncComplete callbackMethod,
            Common.DataLocation location, object tag)
        {
            // The timeout comes from DefaultTimeout, in seconds.
            ReadAsync(pc, opc, tags, callbackMethod, location, DefaultTimeout, tag);
        }

        /// <summary>
        /// Reads items asynchronously.
        /// </summary>
        /// <param name="pc">
        /// The name of the computer, witch the remote OPC server runs on, as a network hostname or an IP address.
        /// <c>null</c> or <c>""</c> for local.
        /// </param>
        /// <param name="opc">The name or ClassID of the remote OPC server.</param>
        /// <param name="tags">List of OPC item IDs.</param>
        /// <param name="callbackMethod">Callback procedure to invoke at "completed" event.</param>
        /// <param name="tag">Tag object.</param>
        public void ReadAsync(string pc, string opc, string[] tags, Common.AsyncComplete callbackMethod, object tag)
        {
            // The default location is the cache.
            ReadAsync(pc, opc, tags, callbackMethod, Common.DataLocation.Cache, tag);
        }

        /// <summary>
        /// SetSubscriptionCallback
        /// </summary>
        /// <param name="callback"></param>
        public void SetSubscriptionCallback(Common.NewDataEvent callback)
        {
            // Replaces any earlier handler; passing null clears it.
            _subscriptionCallback = callback;
        }

        /// <summary>
        /// Creates a new data subscription on the client.
        /// </summary>
        /// <param name="pc">
        /// The name of the computer, witch the remote OPC server runs on, as a network hostname or an IP address.
        /// <c>null</c> or <c>""</c> for local.
        /// </param>
        /// <param name="opc">The name or ClassID of the remote OPC server.</param>
        /// <param name="itemId">OPC item ID.</param>
        /// <param name="scanRate">Subscription scan rate (in ms).</param>
        /// <param name="tag">Tag object.</param>
        public void Subscribe(string pc, string opc, string itemId, int scanRate, object tag)
        {
            // The deadband comes from DefaultDeadband, which defaults to 0.
            Subscribe(pc, opc, itemId, scanRate, DefaultDeadband, tag);
        }

        /// <summary>
        /// Creates a new data subscription on the client.
        /// </summary>
        /// <param name="pc">
        /// The name of the computer, witch the remote OPC server runs on, as a network hostname or an IP address.
        /// <c>null</c> or <c>""</c> for local.
        /// </param>
        /// <param name="opc">The name or ClassID of the remote OPC server.</param>
        /// <param name="itemId">OPC item ID.</param>
        /// <param name="scanRate">Subscription scan rate (in ms).</param>
        /// <param name="deadband">Deadband value.</param>
        /// <param name="tag">Tag object.</param>
        public void Subscribe(string pc, string opc, string itemId, int scanRate, float deadband, object tag)
        {
            // All three must be non-null before the subscription key is built; SubscriptionData
            // has the same requirement.
            NoContract.RequiresNotNull(pc, "pc");
            NoContract.RequiresNotNull(opc, "opc");
            NoContract.RequiresNotNull(itemId, "itemId");

            // This must be set before SubscribeItem so the client uses this component's context,
            // which may be null, when raising item-change events.
            easyDAClient1.SynchronizationContext = SynchronizationContext;
            // The returned integer handle is the only way to cancel this subscription later.
            var subscriptionHandle = easyDAClient1.SubscribeItem(
                pc, opc, itemId,
                VarTypes.Empty,
                scanRate,
                deadband,
                tag);

            // Tag is part of the key, so the same item subscribed with different tags gets
            // separate entries.
            var subscriptionData = new SubscriptionData(pc, opc, itemId, tag);
            // Assignment by index overwrites an existing key instead of throwing, so the earlier
            // handle is no longer tracked.
            _subscriptionHandleDictionary[subscriptionData] = subscriptionHandle;
        }

        /// <summary>
        /// Removes an existing data subscription.
        /// </summary>
        /// <param name="pc"><c>null</c> or <c>""</c> for local.</param>
        /// <param name="opc">The name or ProgID of the remote OPC Server.</param>
        /// <param name="itemId">OPC item ID.</param>
        /// <param name="tag">Tag object.</param>
        public void Unsubscribe(string pc, string opc, string itemId, object tag)
        {
            // The key must equal the one built in Subscribe: same computer, server and item
            // strings, and a Tag that compares equal.
            var subscriptionData = new SubscriptionData(pc, opc, itemId, tag);
            // Throws KeyNotFoundException if there is no matching subscription. The entry is not
            // removed afterwards, so a repeated call looks up the same handle again.
            var subscriptionHandle = _subscriptionHandleDictionary[subscriptionData];
            easyDAClient1.UnsubscribeItem(subscriptionHandle);
        }

        /// <summary>
        /// Writes data to a single item and waits for a specified amount of time.
        /// The client's caller will definitely wait for the amount of time specified when calling the method.
        /// </summary>
        /// <param name="pc">
        /// The name of the computer, witch the remote OPC server runs on, as a network hostname or an IP address.
        /// <c>null</c> or <c>""</c> for local.
        /// </param>
        /// <param name="opc">The name or ProgID of the remote OPC Server.</param>
        /// <param name="itemId">OPC item ID.</param>
        /// <param name="value">Value to be written.</param>
        public int Write(string pc, string opc, string itemId, object value)
        {
            // Writes without a location default to the device, unlike reads, which default to the
            // cache.
            return Write(pc, opc, itemId, value, Common.DataLocation.Device);
        }

        /// <summary>
        /// Writes data to a single item and waits for a specified amount of time.
        /// The client's caller will definitely wait for the amount of time specified when calling the method.
        /// </summary>
        /// <param name="pc">
        /// The name of the computer, witch the remote OPC server runs on, as a network hostname or an IP address.
        /// <c>null</c> or <c>""</c> for local.
        /// </param>
        /// <param name="opc">The name or ProgID of the remote OPC Server.</param>
        /// <param name="itemId">OPC item ID.</param>
        /// <param name="value">Value to be written.</param>
        /// <param name="location">Writing location (cache or device).</param>
        public int Write(string pc, string opc, string itemId, object value, Common.DataLocation location)
        {
            // DefaultTimeout is in seconds.
            return Write(pc, opc, itemId, value, location, DefaultTimeout);
        }

        /// <summary>
        /// Writes data to a single item and waits for a specified amount of time.
        /// The client's caller will definitely wait for the amount of time specified when calling the method.
        /// </summary>
        /// <param name="pc">
        /// The name of the computer, witch the remote OPC server runs on, as a network hostname or an IP address.
        /// <c>null</c> or <c>""</c> for local.
        /// </param>
        /// <param name="opc">The name or ProgID of the remote OPC Server.</param>
        /// <param name="itemId">OPC item ID.</param>
        /// <param name="value">Value to be written.</param>
        /// <param name="location">Writing location (cache or device).</param>
        /// <param name="secondsTimeout">Operation timeout in seconds.</param>
        public int Write(string pc, string opc, string itemId, object value, Common.DataLocation location, int secondsTimeout)
        {
            // A one-element write; the single status code is taken from index 0 of the result.
            return Write(pc, opc, new[] { itemId }, new[] { value }, location, secondsTimeout)[0];
        }

        /// <summary>
        /// Writes data to specified tags and waits for specified amount of time.
        /// The client's caller will definitely wait for the amount of time specified when calling the method.
        /// Never use in user interface threads.
        /// </summary>
        /// <param name="pc">
        /// The name of the computer, witch the remote OPC server runs on, as a network hostname or an IP address.
        /// <c>null</c> or <c>""</c> for local.
        /// </param>
        /// <param name="opc">The name or ProgID of the remote OPC Server.</param>
        /// <param name="tags">List of OPC item IDs.</param>
        /// <param name="values">Array of values to be written.</param>
        public int[] Write(string pc, string opc, string[] tags, object[] values)
        {
            // Multi-tag writes also default to the device.
            return Write(pc, opc, tags, values, Common.DataLocation.Device);
        }

        /// <summary>
        /// Writes data to specified tags and waits for specified amount of time.
        /// The client's caller will definitely wait for the amount of time specified when calling the method.
        /// </summary>
        /// <param name="pc">
        /// The name of the computer, witch the remote OPC server runs on, as a network hostname or an IP address.
        /// <c>null</c> or <c>""</c> for local.
        /// </param>
        /// <param name="opc">The name or ProgID of the remote OPC Server.</param>
        /// <param name="tags">List of OPC item IDs.</param>
        /// <param name="values">Array of values to be written.</param>
        /// <param name="location">Writing location (cache or device).</param>
        public int[] Write(string pc, string opc, string[] tags, object[] values, Common.DataLocation location)
        {
            // The timeout is read from DefaultTimeout each time.
            return Write(pc, opc, tags, values, location, DefaultTimeout);
        }

        /// <summary>
        /// Writes data to a single item asynchronously.
        /// </summary>
        /// <param name="pc">
        /// The name of the computer, witch the remote OPC server runs on, as a network hostname or an IP address.
        /// <c>null</c> or <c>""</c> for local.
        /// </param>
        /// <param name="opc">The name or ProgID of the remote OPC Server.</param>
        /// <param name="itemId">OPC item ID.</param>
        /// <param name="value">Value to be written.</param>
        /// <param name="callbackMethod">Callback procedure to invoke at "completed" event.</param>
        /// <param name="location">Writing location (cache or device).</param>
        /// <param name="secondsTimeout">Operation timeout in seconds.</param>
        /// <param name="tag">Tag object.</param>
        public void WriteAsync(string pc, string opc, string itemId, object value, Common.AsyncComplete callbackMethod,
            Common.DataLocation location, int secondsTimeout, object tag)
        {
            // A single item and value are wrapped in one-element arrays, so they stay at matching
            // positions.
            WriteAsync(pc, opc, new[] { itemId }, new[] { value }, callbackMethod, location, secondsTimeout, tag);
        }

        /// <summary>
        /// Writes data to a single item asynchronously.
        /// </summary>
        /// <param name="pc">
        /// The name of the computer, witch the remote OPC server runs on, as a network hostname or an IP address.
        /// <c>null</c> or <c>""</c> for local.
        /// </param>
        /// <param name="opc">The name or ProgID of the remote OPC Server.</param>
        /// <param name="itemId">OPC item ID.</param>
        /// <param name="value">Value to be written.</param>
        /// <param name="callbackMethod">Callback procedure to invoke at "completed" event.</param>
        /// <param name="location">Writing location (cache or device).</param>
        /// <param name="tag">Tag object.</param>
        public void WriteAsync(string pc, string opc, string itemId, object value, Common.AsyncComplete callbackMethod,
            Common.DataLocation location, object tag)
        {
            // DefaultTimeout is in seconds.
            WriteAsync(pc, opc, itemId, value, callbackMethod, location, DefaultTimeout, tag);
        }

        /// <summary>
        /// Writes data to a single item asynchronously.
        /// </summary>
        /// <param name="pc">
        /// The name of the computer, witch the remote OPC server runs on, as a network hostname or an IP address.
        /// <c>null</c> or <c>""</c> for local.
        /// </param>
        /// <param name="opc">The name or ProgID of the remote OPC Server.</param>
        /// <param name="itemId">OPC item ID.</param>
        /// <param name="value">Value to be written.</param>
        /// <param name="callbackMethod">Callback procedure to invoke at "completed" event.</param>
        /// <param name="tag">Tag object.</param>
        public void WriteAsync(string pc, string opc, string itemId, object value, Common.AsyncComplete callbackMethod,
            object tag)
        {
            // Async writes without a location default to the device.
            WriteAsync(pc, opc, itemId, value, callbackMethod, Common.DataLocation.Device, tag);
        }

        /// <summary>
        /// Writes data to specified tags asynchronously.
        /// </summary>
        /// <param name="pc">
        /// The name of the computer, witch the remote OPC server runs on, as a network hostname or an IP address.
        /// <c>null</c> or <c>""</c> for local.
        /// </param>
        /// <param name="opc">The name or ProgID of the remote OPC Server.</param>
        /// <param name="tags">List of OPC item IDs.</param>
        /// <param name="value">Array of values to be written.</param>
        /// <param name="callbackMethod">Callback procedure to invoke at "completed" event.</param>
        /// <param name="location">Writing location (cache or device).</param>
        /// <param name="tag">Tag object.</param>
        public void WriteAsync(string pc, string opc, string[] tags, object[] value, Common.AsyncComplete callbackMethod,
            Common.DataLocation location, object tag)
        {
            // The timeout comes from DefaultTimeout.
            WriteAsync(pc, opc, tags, value, callbackMethod, location, DefaultTimeout, tag);
        }

        /// <summary>
        /// Writes data to specified tags asynchronously.
        /// </summary>
        /// <param name="pc">
        /// The name of the computer, witch the remote OPC server runs on, as a network hostname or an IP address.
        /// <c>null</c> or <c>""</c> for local.
        /// </param>
        /// <param name="opc">The name or ProgID of the remote OPC Server.</param>
        /// <param name="tags">List of OPC item IDs.</param>
        /// <param name="values">Array of values to be written.</param>
        /// <param name="callbackMethod">Callback procedure to invoke at "completed" event.</param>
        /// <param name="tag">Tag object.</param>
        public void WriteAsync(string pc, string opc, string[] tags, object[] values, Common.AsyncComplete callbackMethod, object tag)
        {
            // The default location is the device.
            WriteAsync(pc, opc, tags, values, callbackMethod, Common.DataLocation.Device, tag);
        }

        /// <summary>Gets or sets the SynchronizationContext.</summary>
        /// <value>
        /// The SynchronizationContext.
        /// </value>
        [Browsable(false)]
        [CanBeNull]
        [DefaultValue(null)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [PropertyBehavior(designable: true)]
        public SynchronizationContext SynchronizationContext { get; set; }

        #region Default settings properties

        /// <summary>
        /// Computer-part of the <see cref="EasyOpcServerDescriptor"/>.
        /// </summary>
        /// <value>
        /// <see cref="string"/> value. Never <c>null</c>.
        /// </value>
        [DefaultValue(DefaultDefaultComputer)]
        [Description("The computer where the OPC Server resides.")]
        [InvalidValue(null, typeof(ArgumentNullException))]
        [NotNull]
        [PropertyBehavior(designable: true)]
        public string DefaultComputer
        {
            // CA1062 is suppressed because this getter takes no argument to validate.
            [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
            get
            {
                // Callers may rely on a non-null result without checking it.
                Contract.Ensures(Contract.Result<string>() != null);
                Contract.Ensures(ReferenceEquals(Contract.Result<string>(), _defaultComputer));

                return _defaultComputer;
            }
            set
            {
                // Null is rejected with ArgumentNullException, as the InvalidValue attribute
                // declares.
                ContractUtils.RequiresNotNull(value, "value");
                // The same reference is stored; the string is not copied or normalized.
                Contract.Ensures(ReferenceEquals(_defaultComputer, value));

                _defaultComputer = value;
            }
        }

        /// <summary>
        /// GroupDeadband
        /// </summary>
        [DefaultValue(DefaultDefaultDeadband)]
        [Description("The requested Deadband that the subscription should be applied with.")]
        [PropertyBehavior(designable: true)]
        public float DefaultDeadband { get; set; }

        /// <summary>
        /// ScanRate
        /// </summary>
        [DefaultValue(DefaultDefaultScanRate)]
        [Description("The default scan-rate to use when none is specified. Valid ranges are from 100 to 60000 (times in milliseconds).")]
        [Editor("BriviNex.BaseLib.Design.MillisecondsInt32Editor, BriviNex.BaseLibDesign, Version=5.40.251.1, Culture=neutral, PublicKeyToken=6faddca41dacb409", typeof(System.Drawing.Design.UITypeEditor))]
        [PropertyBehavior(designable: true)]
        public int DefaultScanRate { get; set; }

        /// <summary>
        /// ProgID/ClassID-part of the <see cref="EasyOpcServerDescriptor"/>.
        /// </summary>
        /// <value>
        /// <see cref="string"/> value. Never <c>null</c>.
        /// </value>
        [DefaultValue(DefaultDefaultServer)]
        [Description("The name or classid of the OPC Server to connect to.")]
        [InvalidValue(null, typeof(ArgumentNullException))]
        [NotNull]
        [PropertyBehavior(designable: true)]
        [SuppressMessage("BriviNex.VSI", "CX5202:DescriptionTextMeetsStandard", MessageId = "CheckSpelling_classid")]
        public string DefaultServer
        {
            // CA1062 is suppressed because this getter takes no argument to validate.
            [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
            get
            {
                // Callers may rely on a non-null result without checking it.
                Contract.Ensures(Contract.Result<string>() != null);
                Contract.Ensures(ReferenceEquals(Contract.Result<string>(), _defaultServer));

                return _defaultServer;
            }
            set
            {
                // Null is rejected with ArgumentNullException, as the InvalidValue attribute
                // declares.
                ContractUtils.RequiresNotNull(value, "value");
                // The same reference is stored; the string is not copied or normalized.
                Contract.Ensures(ReferenceEquals(_defaultServer, value));

                _defaultServer = value;
            }
        }

        /// <summary>
        /// Timeout
        /// </summary>
        [DefaultValue(DefaultDefaultTimeout)]
        [Description("The Default Timeout setting.")]
        [PropertyBehavior(designable: true)]
        public int DefaultTimeout { get; set; }

        #endregion
        #region Subscribe/Unsubscribe methods

        /// <summary>
        /// Creates a new data subscription on the client.
        /// </summary>
        /// <param name="pc">
        /// The name of the computer, witch the remote OPC server runs on, as a network hostname or an IP address.
        /// <c>null</c> or <c>""</c> for local.
        /// </param>
        /// <param name="opc">The name or ClassID of the remote OPC server.</param>
        /// <param name="itemId">OPC item ID.</param>
        /// <param name="tag">Tag object.</param>
        public void Subscribe([NotNull] string pc, [NotNull] string opc, [NotNull] string itemId, [CanBeNull] object tag)
        {
            // This overload only validates its arguments; it does not create a subscription or add
            // a dictionary entry.
            ContractUtils.RequiresNotNull(pc, "pc");
            ContractUtils.RequiresNotNull(opc, "opc");
            ContractUtils.RequiresNotNull(itemId, "itemId");
        }

        // CA1062 is suppressed because the arguments are checked below through ContractUtils.
        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        private void easyDAClient1_ItemChanged(
            [NotNull] object sender, [NotNull] EasyDAItemChangedEventArgs e)
        {
            // This handler is attached in InitializeComponent, but after checking its arguments it
            // does nothing with the change.
            ContractUtils.RequiresNotNull(sender, "sender");
            ContractUtils.RequiresNotNull(e, "e");
        }

        #endregion

        // Code Contracts checks these after each public member, so every constructor path must set
        // all four fields.
        [ContractInvariantMethod]
        [UsedImplicitly]
        private void ObjectInvariant()
        {
            Contract.Invariant(_subscriptionHandleDictionary != null);
            Contract.Invariant(easyDAClient1 != null);
            Contract.Invariant(_defaultComputer != null);
            Contract.Invariant(_defaultServer != null);
        }

        // Contract.Ensures only declares what must be true on exit; any override must still set
        // _disposed to 1.
        protected override void Dispose(bool disposing)
        {
            Contract.Ensures(_disposed == 1);
            if (Interlocked.Exchange(ref _disposed, 1) == 0)
            {
                if (disposing && (components != null))
                    components.Dispose();
            }
            base.Dispose(disposing);
        }

        // This creates the container and client and wires the handler. The client is owned by
        // components, so it is disposed with that container.
        private void InitializeComponent()
        {
            components = new System.ComponentModel.Container();
            easyDAClient1 = new EasyDAClient(components);
            easyDAClient1.ItemChanged += easyDAClient1_ItemChanged;
        }
    }

    /// <exclude/>
    internal class SubscriptionData
    {
        /// <summary>
        /// Initializes a new instance.
        /// </summary>
        /// <param name="pc"></param>
        /// <param name="opc"></param>
        /// <param name="itemId"></param>
        /// <param name="tag"></param>
        [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
        public SubscriptionData([NotNull] string pc, [NotNull] string opc, [NotNull] string itemId, [CanBeNull] object tag)
        {
            // A null part would make GetHashCode throw, so nulls are rejected at construction.
            ContractUtils.RequiresNotNull(pc, "pc");
            ContractUtils.RequiresNotNull(opc, "opc");
            ContractUtils.RequiresNotNull(itemId, "itemId");

            Pc = pc;
            Opc = opc;
            ItemId = itemId;
            Tag = tag;
        }

        /// <summary>
        /// The setters are public, so changing a part after the object is used as a dictionary key
        /// would make that entry impossible to find.
        /// </summary>
        [InvalidValue(null, typeof(ArgumentNullException))]
        [NotNull]
        public string Pc { get; set; }

        [InvalidValue(null, typeof(ArgumentNullException))]
        [NotNull]
        public string Opc { get; set; }

        [InvalidValue(null, typeof(ArgumentNullException))]
        [NotNull]
        public string ItemId { get; set; }
        
        /// <summary>
        /// Tag may be null; Equals and GetHashCode both handle null.
        /// </summary>
        [CanBeNull]
        public object Tag { get; set; }

        /// <summary>
        /// Determines whether the specified <see cref="object" />, is equal to this instance.
        /// </summary>
        /// <param name="obj">The <see cref="object" /> to compare with this instance.</param>
        /// <returns>
        ///   <c>true</c> if the specified <see cref="object" /> is equal to this instance; otherwise, <c>false</c>.
        /// </returns>
        public override bool Equals([CanBeNull] object obj)
        {
            // The exact runtime type must match, so a derived type never equals this one.
            if ((obj == null) || (this.GetType() != obj.GetType()))
                return false;
            var x = (SubscriptionData)obj;

            // The strings are compared by ordinal value. Tag is compared with object.Equals, which
            // treats two nulls as equal.
            return (this.Pc == x.Pc) && (this.Opc == x.Opc) && (this.ItemId == x.ItemId) && Equals(this.Tag, x.Tag);
        }

        /// <summary>
        /// Returns the hash code for this instance.
        /// </summary>
        /// <returns>A hash code for this instance.</returns>
        public override int GetHashCode()
        {
            // XOR combines the hashes, so swapping equal values between parts gives the same hash;
            // Equals still tells such keys apart.
            return (this.Pc.GetHashCode() ^ this.Opc.GetHashCode() ^ this.ItemId.GetHashCode() ^ ObjectUtilities.GetHashCode(this.Tag));
        }

        /// <summary>
        /// Code Contracts checks these; they mirror the null checks in the constructor.
        /// </summary>
        [ContractInvariantMethod]
        [UsedImplicitly]
        private void ObjectInvariant()
        {
            Contract.Invariant(this.Pc != null);
            Contract.Invariant(this.Opc != null);
            Contract.Invariant(this.ItemId != null);
        }
    }

    /// <summary>
    /// The TagVTQ exposes the value, timestamp, and quality of
    /// the object.
    /// </summary>
    /// <seealso cref="BriviNex.EasyOpc.SwtbExtenderReplacement.ITagVTQ" />
    [ComVisible(false)]
    [Obsolete("This class is only made available to assist in migrating older code.")]
    [SuppressMessage("Microsoft.Naming", "CA1709:IdentifiersShouldBeCasedCorrectly")]
    [SuppressMessage("BriviNex.Design", "CX1006:SingleCtorCallingBase")]
    public class TagVTQ : ITagVTQ
    {
        /// <summary>
        /// TagVTQ
        /// </summary>
        /// <param name="itemId"></param>
        [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
        public TagVTQ([NotNull] string itemId)
        {
            // Only itemId is checked here; none of these constructors stores any argument, so
            // every property keeps its default.
            ContractUtils.RequiresNotNull(itemId, "itemId");
        }

        /// <summary>
        /// TagVTQ
        /// </summary>
        /// <param name="itemId"></param>
        /// <param name="initialValue"></param>
        [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
        public TagVTQ([NotNull] string itemId, [CanBeNull] object initialValue)
        {
            ContractUtils.RequiresNotNull(itemId, "itemId");
        }

        /// <summary>
        /// TagVTQ
        /// </summary>
        /// <param name="itemId"></param>
        /// <param name="scanRate"></param>
        /// <param name="deadband"></param>
        [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
        public TagVTQ([NotNull] string itemId, int scanRate, float deadband)
        {
            ContractUtils.RequiresNotNull(itemId, "itemId");
        }

        /// <summary>
        /// TagVTQ
        /// </summary>
        /// <param name="itemId"></param>
        /// <param name="quality"></param>
        /// <param name="timestamp"></param>
        /// <param name="initialValue"></param>
        /// <param name="deadband"></param>
        [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
        public TagVTQ([NotNull] string itemId, int quality, System.DateTime timestamp, [CanBeNull] object initialValue,
            float deadband)
        {
            ContractUtils.RequiresNotNull(itemId, "itemId");
        }

        /// <summary>
        /// TagVTQ
        /// </summary>
        /// <param name="itemId">OPC item ID.</param>
        /// <param name="error">error value</param>
        [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
        public TagVTQ([NotNull] string itemId, [CanBeNull] System.Exception error)
        {
            ContractUtils.RequiresNotNull(itemId, "itemId");
        }

        public float Deadband { get; set; }

        public System.Exception Error { get; set; }

        /// <summary>
        /// Null is declared invalid, but no constructor sets ItemID, so it stays null until
        /// something assigns it.
        /// </summary>
        [InvalidValue(null, typeof(ArgumentNullException))]
        public string ItemID { get; set; }

        public int Quality { get; set; }

        public int ScanRate { get; set; }

        public System.DateTime Timestamp { get; set; }

        public object Value { get; set; }

        [ContractInvariantMethod]
        [UsedImplicitly]
        private void ObjectInvariant()
        {
        }
    }
}
