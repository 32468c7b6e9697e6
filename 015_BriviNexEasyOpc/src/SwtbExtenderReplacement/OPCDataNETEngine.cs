/*
 * Wraps an EasyDAClient behind the ISwtbOPCDABasic call surface, covering browsing for computers
 * and COM OPC servers, reading and writing items, and managing item subscriptions. The short
 * overloads fill in defaults: Cache for reads, Device for writes, and DefaultTimeout,
 * DefaultScanRate, DefaultDeadband or the default computer and server where those are missing.
 * They then call through the interface into a few full methods, which build item descriptors, make
 * one batch call on the client and convert each per-item result into TagVTQ objects or integer
 * codes. The "async" variants switch the client to asynchronous mode, but they still block on the
 * batch call and run the caller's callback before returning. Subscription handles are kept in a
 * dictionary keyed by computer, server, item and tag, and change notifications go to the single
 * callback set by SetSubscriptionCallback.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.Diagnostics.Contracts;
using System.Drawing.Design;
using System.Linq;
using System.Runtime.InteropServices;
using System.Threading;

using JetBrains.Annotations;

using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.ComInterop;
using BriviNex.BaseLib.Diagnostics.Contracts;
using BriviNex.BaseLib.OperationModel;
using BriviNex.BaseLib.Testing;
using BriviNex.BaseLib.Widgets;

using BriviNex.EasyOpc.DataAccess;
using BriviNex.EasyOpc.DataAccess.Engine;
using BriviNex.EasyOpc.DataAccess.OperationModel;

// ReSharper disable once CheckNamespace
namespace BriviNex.EasyOpc.SwtbExtenderReplacement
{
    /// <summary>
    /// OBSOLETE: Data Collection engine based on OPC. Replacement for Software Toolbox Extender.
    /// </summary>
    /// <remarks>
    /// This class is only made available to assist in migrating older code.
    /// </remarks>
    [Serializable]
    [Designable]
    [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Naming", "CA1709:IdentifiersShouldBeCasedCorrectly",
        MessageId = "OPCDataNETEngine")]
    [SuppressMessage("BriviNex.VSI", "CX5211:DesignableTypeBaseDesignable",
        Justification = "Has designable settings, events, children.")]
    [SuppressMessage("BriviNex.Design", "CX1000:EqualityInDerivedType", Justification = "Inherited property-based behavior.")]
    [SuppressMessage("BriviNex.Design", "CX1006:SingleCtorCallingBase", Justification = "Inherited property-based behavior.")]
    [SuppressMessage("BriviNex.Interoperability", "CX1417:ComVisibilityFromInterface")]
    [ComVisible(false)]
    [InheritTesters(false)]
    [Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.41.1275.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [Tester("BriviNex.UnitTestLib.Testers.InvalidDataMemberTester, BriviNex.UnitTestLib, Version=5.41.1275.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [ToolboxItem(false)]
    [Description("OBSOLETE: Data Collection engine based on OPC. Replacement for Software Toolbox Extender.")]
    [Tester("BriviNex.UnitTestLib.Testers.PropertyBehaviorTester, BriviNex.UnitTestLib, Version=5.41.1275.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [Tester("BriviNex.UnitTestLib.Testers.ValidDataMemberTester, BriviNex.UnitTestLib, Version=5.41.1275.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [Obsolete("This class is only made available to assist in migrating older code.")]
    public sealed class OPCDataNETEngine : Widget, ISwtbOPCDABasic
    {
        // The dictionary is created before Construct because PerObjectAbstractInvariant requires
        // it to be non-null. Construct then builds the client and applies the default property
        // values.
        [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
        public OPCDataNETEngine()
        {
            _subscriptionHandleDictionary = new Dictionary<SubscriptionData, int>();
            Construct();
        }

        // A null container throws before any state is built. The instance is added to the
        // container only after Construct, so the container never holds a half-initialized
        // component.
        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods",
            MessageId = "0#", Justification = "Validated by code contracts.")]
        [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
        public OPCDataNETEngine([NotNull] IContainer container)
        {
            if (container == null)
                throw new ArgumentNullException("container");
            _subscriptionHandleDictionary = new Dictionary<SubscriptionData, int>();
            Construct();
            container.Add(this);
        }

        // Returns whatever NetworkBrowser.GetNetworkComputers yields, copied into an array. A null
        // networkToSearch is rejected before that.
        public string[] BrowseComputers(string networkToSearch)
        {
            if (networkToSearch == null)
                throw new ArgumentNullException(nameof(networkToSearch));
            Contract.Ensures(Contract.Result<string[]>() != null);

            // ReSharper disable once PossibleNullReferenceException
            return NetworkBrowser.GetNetworkComputers().ToArray();
        }

        // Browses with an empty computer name. DefaultComputer's documentation uses an empty
        // string to mean the local computer.
        public string[] BrowseServers()
        {
            Contract.Ensures(Contract.Result<string[]>() != null);

            return BrowseServers("");
        }

        public string[] BrowseServers(string computerName)
        {
            if (computerName == null)
                throw new ArgumentNullException(nameof(computerName));
            Contract.Ensures(Contract.Result<string[]>() != null);

            // Keeps only the servers whose Technology is OpcTechnologies.Com and returns their
            // ServerClass strings, in the order the client reported them.
            return
                easyDAClient1.BrowseServers(computerName).Where(element => element.Technology == OpcTechnologies.Com).Select(
                    element => element.ServerClass).ToArray();
        }

        // Single-item read from the cache with DefaultTimeout. It forwards to the location
        // overload, which forwards to the full single-item overload.
        public ITagVTQ Read(string pc, string opc, string itemId)
        {
            if (pc == null)
                throw new ArgumentNullException(nameof(pc));
            if (opc == null)
                throw new ArgumentNullException(nameof(opc));
            if (itemId == null)
                throw new ArgumentNullException(nameof(itemId));
            Contract.Ensures(Contract.Result<ITagVTQ>() != null);

            return ((ISwtbOPCDABasic) this).Read(pc, opc, itemId, Common.DataLocation.Cache);
        }

        // Adds DefaultTimeout, which is 60 unless changed, and forwards to the single-item
        // overload that takes an explicit timeout.
        public ITagVTQ Read(string pc, string opc, string itemId, Common.DataLocation location)
        {
            if (pc == null)
                throw new ArgumentNullException(nameof(pc));
            if (opc == null)
                throw new ArgumentNullException(nameof(opc));
            if (itemId == null)
                throw new ArgumentNullException(nameof(itemId));
            Contract.Ensures(Contract.Result<ITagVTQ>() != null);

            return ((ISwtbOPCDABasic) this).Read(pc, opc, itemId, location, DefaultTimeout);
        }

        // Wraps the item ID in a one-element array and runs it through the batch Read. The only
        // element of the result is returned, so a failure comes back as a TagVTQ carrying the
        // exception rather than as a thrown exception.
        public ITagVTQ Read(string pc, string opc, string itemId, Common.DataLocation location, int secondsTimeout)
        {
            if (pc == null)
                throw new ArgumentNullException(nameof(pc));
            if (opc == null)
                throw new ArgumentNullException(nameof(opc));
            if (itemId == null)
                throw new ArgumentNullException(nameof(itemId));
            Contract.Ensures(Contract.Result<ITagVTQ>() != null);

            var tagVtqArray = ((ISwtbOPCDABasic)this).Read(pc, opc, new[] { itemId }, location, secondsTimeout);
            Contract.Assume(tagVtqArray[0] != null);
            return tagVtqArray[0];
        }

        // Batch read from the cache. The tag array is passed on unchanged, so the results come
        // back in the same order as tags.
        [ContractVerification(false)]
        public ITagVTQ[] Read(string pc, string opc, string[] tags)
        {
            if (pc == null)
                throw new ArgumentNullException(nameof(pc));
            if (opc == null)
                throw new ArgumentNullException(nameof(opc));
            if (tags == null)
                throw new ArgumentNullException(nameof(tags));
            Contract.Requires(tags.All(s => s != null));
            Contract.Ensures(Contract.Result<ITagVTQ[]>() != null);

            return ((ISwtbOPCDABasic)this).Read(pc, opc, tags, Common.DataLocation.Cache);
        }

        // Adds DefaultTimeout and forwards to the full batch read.
        [ContractVerification(false)]
        public ITagVTQ[] Read(string pc, string opc, string[] tags,
            Common.DataLocation location)
        {
            if (pc == null)
                throw new ArgumentNullException(nameof(pc));
            if (opc == null)
                throw new ArgumentNullException(nameof(opc));
            if (tags == null)
                throw new ArgumentNullException(nameof(tags));
            Contract.Requires(tags.All(s => s != null));
            Contract.Ensures(Contract.Result<ITagVTQ[]>() != null);

            return ((ISwtbOPCDABasic) this).Read(pc, opc, tags, location, DefaultTimeout);
        }

        // Full synchronous batch read that every Read overload ends in. It sets the client mode
        // and timeout, reads all items from one server in a single call, and maps each result back
        // to its tag by index.
        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods", MessageId = "2#",
            Justification = "Contracts used.")]
        public ITagVTQ[] Read(string pc, string opc, string[] tags,
            Common.DataLocation location,
            int secondsTimeout)
        {
            if (pc == null)
                throw new ArgumentNullException(nameof(pc));
            if (opc == null)
                throw new ArgumentNullException(nameof(opc));
            if (tags == null)
                throw new ArgumentNullException(nameof(tags));
            Contract.Requires(tags.All(s => s != null));
            Contract.Ensures(Contract.Result<ITagVTQ[]>() != null);
            // These NoContract checks repeat the null checks above, plus a check that no tag is
            // null, which raises ArgumentException.
            NoContract.RequiresNotNull(pc, nameof(pc));
            NoContract.RequiresNotNull(opc, nameof(opc));
            NoContract.RequiresNotNull(tags, nameof(tags));
            NoContract.Requires<ArgumentException>(tags.All(s => s != null));

            // Read from the device
            easyDAClient1.InstanceParameters.Mode.DesiredMethod = DAReadWriteMethod.Synchronous;
            // The client was just switched to synchronous mode. That setting lives on the client's
            // InstanceParameters and stays in place after this call, so it also governs later
            // operations on the same client.
            DADataSource dataSource;
            // Device maps to DADataSource.Device and Cache maps to DADataSource.Cache. Any other
            // DataLocation value falls through to ByValueAge.
            switch (location)
            {
                case Common.DataLocation.Device:
                {
                    dataSource = DADataSource.Device;
                    break;
                }

                case Common.DataLocation.Cache:
                {
                    dataSource = DADataSource.Cache;
                    break;
                }

                default:
                {
                    dataSource = DADataSource.ByValueAge;
                    break;
                }
            }
            // The timeout is scaled by the constant 1000, so the default 60 becomes 60000. The
            // checked multiplication throws OverflowException for any timeout above 2147483.
            easyDAClient1.InstanceParameters.Timeouts.ReadItem = checked(secondsTimeout * DefaultDefaultScanRate);

            int n = tags.GetLength(0);
            // One server descriptor is built from pc and opc, so every tag in the batch is read
            // from the same server on the same computer.
            var serverDescriptor = new ServerDescriptor(pc, opc);
            var daItemDescriptorArray = new DAItemDescriptor[n];
            int i = 0;
            // Builds one descriptor per tag at the same index. The order of tags is what later
            // pairs each result with its item ID.
            foreach (var itemId in tags)
            {
                Contract.Assume(itemId != null); // Not defended due to performance => work around.
                daItemDescriptorArray[i++] = new DAItemDescriptor(itemId);
            }

            // The batch call is synchronous and is expected to return one result per descriptor,
            // at the matching index.
            DAVtqResult[] vtqResultArray = easyDAClient1.ReadMultipleItems(serverDescriptor, daItemDescriptorArray, dataSource);
            Contract.Assert(Contract.ForAll(vtqResultArray, result => result != null)); // Making sure it's all OK.

            // Convert the results
            var results = new TagVTQ[n];
            i = 0;
            // Walks tags a second time with the index reset, so results[i] pairs tags[i] with
            // vtqResultArray[i].
            foreach (var itemId in tags)
            {
                Contract.Assume(itemId != null); // Assume all our results were itemIds
                var vtqResult = vtqResultArray[i];
                Contract.Assume(vtqResult != null); // ReadItems never returns null.
                TagVTQ result;
                // A null Exception means success, and the VTQ is copied into a TagVTQ with its
                // quality cast to int. Otherwise the TagVTQ carries only the item ID and the
                // exception.
                if (vtqResult.Exception == null)
                {
                    Contract.Assume(vtqResult.Vtq != null);
                    // Synchronous reads always report a deadband of 0f. Only subscription
                    // notifications carry a real percent deadband.
                    result = new TagVTQ(itemId, (int)vtqResult.Vtq.Quality, vtqResult.Vtq.Timestamp, vtqResult.Vtq.Value, 0f);
                }
                else
                    result = new TagVTQ(itemId, vtqResult.Exception);
                results[i++] = result;
            }

            return results;
        }

        // Wraps the single item in an array and forwards to the full batch ReadAsync with the same
        // callback, location, timeout and tag.
        public void ReadAsync(string pc, string opc, string itemId, Common.AsyncComplete callbackMethod,
            Common.DataLocation location, int secondsTimeout, object tag)
        {
            if (pc == null)
                throw new ArgumentNullException(nameof(pc));
            if (opc == null)
                throw new ArgumentNullException(nameof(opc));
            if (itemId == null)
                throw new ArgumentNullException(nameof(itemId));
            if (callbackMethod == null)
                throw new ArgumentNullException(nameof(callbackMethod));

            ((ISwtbOPCDABasic) this).ReadAsync(pc, opc, new[] {itemId}, callbackMethod, location, secondsTimeout, tag);
        }

        // Adds DefaultTimeout and forwards to the single-item overload that takes a timeout.
        public void ReadAsync(string pc, string opc, string itemId, Common.AsyncComplete callbackMethod,
            Common.DataLocation location, object tag)
        {
            if (pc == null)
                throw new ArgumentNullException(nameof(pc));
            if (opc == null)
                throw new ArgumentNullException(nameof(opc));
            if (itemId == null)
                throw new ArgumentNullException(nameof(itemId));
            if (callbackMethod == null)
                throw new ArgumentNullException(nameof(callbackMethod));

            ((ISwtbOPCDABasic) this).ReadAsync(pc, opc, itemId, callbackMethod, location, DefaultTimeout, tag);
        }

        // Reads from the cache by default and forwards to the single-item overload that takes a
        // location.
        public void ReadAsync(string pc, string opc, string itemId, Common.AsyncComplete callbackMethod, object tag)
        {
            if (pc == null)
                throw new ArgumentNullException(nameof(pc));
            if (opc == null)
                throw new ArgumentNullException(nameof(opc));
            if (itemId == null)
                throw new ArgumentNullException(nameof(itemId));
            if (callbackMethod == null)
                throw new ArgumentNullException(nameof(callbackMethod));

            ((ISwtbOPCDABasic) this).ReadAsync(pc, opc, itemId, callbackMethod, Common.DataLocation.Cache, tag);
        }

        // Full "async" batch read. It matches the synchronous batch Read step for step, except
        // that it sets Asynchronous mode and hands the results to callbackMethod instead of
        // returning them.
        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods", MessageId = "4#",
            Justification = "Contracts used.")]
        [ContractVerification(false)]
        public void ReadAsync(string pc, string opc, string[] tags, Common.AsyncComplete callbackMethod,
            Common.DataLocation location,
            int timeoutSeconds, object tag)
        {
            if (pc == null)
                throw new ArgumentNullException(nameof(pc));
            if (opc == null)
                throw new ArgumentNullException(nameof(opc));
            if (tags == null)
                throw new ArgumentNullException(nameof(tags));
            if (callbackMethod == null)
                throw new ArgumentNullException(nameof(callbackMethod));
            Contract.Requires(tags.All(s => s != null));
            NoContract.RequiresNotNull(pc, nameof(pc));
            NoContract.RequiresNotNull(opc, nameof(opc));
            NoContract.RequiresNotNull(tags, nameof(tags));
            NoContract.RequiresNotNull(callbackMethod, nameof(callbackMethod));
            NoContract.Requires<ArgumentException>(tags.All(s => s != null));

            // Read from the device
            easyDAClient1.InstanceParameters.Mode.DesiredMethod = DAReadWriteMethod.Asynchronous;
            // The asynchronous mode set just above lives on the client's shared
            // InstanceParameters, so it stays in effect for later calls until another method
            // changes it.
            DADataSource dataSource;
            // Same location mapping as the synchronous read: Device, then Cache, then ByValueAge
            // for any other value.
            switch (location)
            {
                case Common.DataLocation.Device:
                {
                    dataSource = DADataSource.Device;
                    break;
                }

                case Common.DataLocation.Cache:
                {
                    dataSource = DADataSource.Cache;
                    break;
                }

                default:
                {
                    dataSource = DADataSource.ByValueAge;
                    break;
                }
            }
            // The same checked seconds-times-1000 scaling as Read, so a timeout of 5 becomes 5000.
            easyDAClient1.InstanceParameters.Timeouts.ReadItem = checked(timeoutSeconds * DefaultDefaultScanRate);

            int n = tags.GetLength(0);
            var serverDescriptor = new ServerDescriptor(pc, opc);
            var daItemDescriptorArray = new DAItemDescriptor[n];
            int i = 0;
            foreach (var itemId in tags)
            {
                Contract.Assume(itemId != null); // Not defended due to performance => work around.
                daItemDescriptorArray[i++] = new DAItemDescriptor(itemId);
            }

            // This call blocks until all items are read, even though the mode is asynchronous. The
            // callback below therefore runs on the calling thread.
            DAVtqResult[] vtqResultArray = easyDAClient1.ReadMultipleItems(serverDescriptor, daItemDescriptorArray, dataSource);
            Contract.Assert(Contract.ForAll(vtqResultArray, result => result != null)); // Making sure it's all OK.

            // Convert the results
            var results = new TagVTQ[n];
            i = 0;
            // Result conversion pairs tags[i] with vtqResultArray[i], exactly as in the
            // synchronous read.
            foreach (var itemId in tags)
            {
                Contract.Assume(itemId != null); // Assume all our results were item IDs. 
                var vtqResult = vtqResultArray[i];
                Contract.Assume(vtqResult != null); // ReadItems never returns null.
                TagVTQ result;
                if (vtqResult.Exception == null)
                {
                    Contract.Assume(vtqResult.Vtq != null);
                    result = new TagVTQ(itemId, (int)vtqResult.Vtq.Quality, vtqResult.Vtq.Timestamp, vtqResult.Vtq.Value, 0f);
                }
                else
                    result = new TagVTQ(itemId, vtqResult.Exception);
                results[i++] = result;
            }

            // The callback receives the converted array, null as its second argument and the
            // caller's tag. It runs before ReadAsync returns.
            callbackMethod(results, null, tag);
        }

        // Adds DefaultTimeout and forwards to the full batch ReadAsync.
        public void ReadAsync(string pc, string opc, string[] tags, Common.AsyncComplete callbackMethod,
            Common.DataLocation location, object tag)
        {
            if (pc == null)
                throw new ArgumentNullException(nameof(pc));
            if (opc == null)
                throw new ArgumentNullException(nameof(opc));
            if (tags == null)
                throw new ArgumentNullException(nameof(tags));
            if (callbackMethod == null)
                throw new ArgumentNullException(nameof(callbackMethod));

            ((ISwtbOPCDABasic) this).ReadAsync(pc, opc, tags, callbackMethod, location, DefaultTimeout, tag);
        }

        // Reads from the cache by default and forwards to the batch overload that takes a
        // location.
        public void ReadAsync(string pc, string opc, string[] tags, Common.AsyncComplete callbackMethod, object tag)
        {
            if (pc == null)
                throw new ArgumentNullException(nameof(pc));
            if (opc == null)
                throw new ArgumentNullException(nameof(opc));
            if (tags == null)
                throw new ArgumentNullException(nameof(tags));
            if (callbackMethod == null)
                throw new ArgumentNullException(nameof(callbackMethod));

            ((ISwtbOPCDABasic) this).ReadAsync(pc, opc, tags, callbackMethod, Common.DataLocation.Cache, tag);
        }

        // Only one callback is held at a time. Setting a new one replaces the old one for every
        // subscription, and setting null makes easyDAClient1_ItemChanged drop notifications.
        public void SetSubscriptionCallback(Common.NewDataEvent callback)
        {
            _subscriptionCallback = callback;
        }

        // Uses DefaultDeadband and forwards to the full Subscribe.
        public void Subscribe(string pc, string opc, string itemId, int scanRate, object tag)
        {
            if (pc == null)
                throw new ArgumentNullException(nameof(pc));
            if (opc == null)
                throw new ArgumentNullException(nameof(opc));
            if (itemId == null)
                throw new ArgumentNullException(nameof(itemId));

            ((ISwtbOPCDABasic) this).Subscribe(pc, opc, itemId, scanRate, DefaultDeadband, tag);
        }

        // Subscribes one item on the client and stores the returned handle so that Unsubscribe can
        // find it again by the same four values.
        public void Subscribe(string pc, string opc, string itemId, int scanRate, float deadband, object tag)
        {
            if (pc == null)
                throw new ArgumentNullException(nameof(pc));
            if (opc == null)
                throw new ArgumentNullException(nameof(opc));
            if (itemId == null)
                throw new ArgumentNullException(nameof(itemId));
            NoContract.RequiresNotNull(pc, nameof(pc));
            NoContract.RequiresNotNull(opc, nameof(opc));
            NoContract.RequiresNotNull(itemId, nameof(itemId));

            // The engine's context is copied onto the client at each Subscribe call rather than
            // when the property is set.
            easyDAClient1.SynchronizationContext = SynchronizationContext;
            // Passes VarTypes.Empty as the requested type, along with the caller's scan rate,
            // deadband and tag. The tag is sent to the client as the subscription's state.
            int subscriptionHandle = easyDAClient1.SubscribeItem(pc, opc, itemId, (VarType)VarTypes.Empty, scanRate, deadband, tag);
            var subscriptionData = new SubscriptionData(pc, opc, itemId, tag);
            // The dictionary indexer overwrites an existing key, so subscribing again with the
            // same computer, server, item and tag replaces the stored handle.
            _subscriptionHandleDictionary[subscriptionData] = subscriptionHandle;
        }

        public void Unsubscribe(string pc, string opc, string itemId, object tag)
        {
            if (pc == null)
                throw new ArgumentNullException(nameof(pc));
            if (opc == null)
                throw new ArgumentNullException(nameof(opc));
            if (itemId == null)
                throw new ArgumentNullException(nameof(itemId));

            // The lookup key is rebuilt from the same four values passed to Subscribe, so matching
            // relies on SubscriptionData's equality.
            var subscriptionData = new SubscriptionData(pc, opc, itemId, tag);
            // A key that was never stored makes the indexer throw KeyNotFoundException before the
            // client is called.
            var handle = _subscriptionHandleDictionary[subscriptionData];
            easyDAClient1.UnsubscribeItem(handle);
        }

        // Writes go to Device by default. They then forward to the overload that takes a location.
        public int Write(string pc, string opc, string itemId, object value)
        {
            if (pc == null)
                throw new ArgumentNullException(nameof(pc));
            if (opc == null)
                throw new ArgumentNullException(nameof(opc));
            if (itemId == null)
                throw new ArgumentNullException(nameof(itemId));

            return ((ISwtbOPCDABasic) this).Write(pc, opc, itemId, value, Common.DataLocation.Device);
        }

        // Adds DefaultTimeout and forwards to the single-item overload that takes a timeout.
        public int Write(string pc, string opc, string itemId, object value, Common.DataLocation location)
        {
            if (pc == null)
                throw new ArgumentNullException(nameof(pc));
            if (opc == null)
                throw new ArgumentNullException(nameof(opc));
            if (itemId == null)
                throw new ArgumentNullException(nameof(itemId));

            return ((ISwtbOPCDABasic) this).Write(pc, opc, itemId, value, location, DefaultTimeout);
        }

        // Wraps the item and value in one-element arrays and returns the single code from the
        // batch Write. That code is 0 on success.
        public int Write(string pc, string opc, string itemId, object value, Common.DataLocation location, int secondsTimeout)
        {
            if (pc == null)
                throw new ArgumentNullException(nameof(pc));
            if (opc == null)
                throw new ArgumentNullException(nameof(opc));
            if (itemId == null)
                throw new ArgumentNullException(nameof(itemId));

            return ((ISwtbOPCDABasic) this).Write(pc, opc, new[] {itemId}, new[] {value}, location, secondsTimeout)[0];
        }

        // Batch write to Device by default. Results come back as integer codes in tag order.
        public int[] Write(string pc, string opc, string[] tags, object[] values)
        {
            if (pc == null)
                throw new ArgumentNullException(nameof(pc));
            if (opc == null)
                throw new ArgumentNullException(nameof(opc));
            if (tags == null)
                throw new ArgumentNullException(nameof(tags));
            Contract.Requires(tags.All(s => s != null));
            if (values == null)
                throw new ArgumentNullException(nameof(values));
            Contract.Ensures(Contract.Result<int[]>() != null);

            return ((ISwtbOPCDABasic) this).Write(pc, opc, tags, values, Common.DataLocation.Device);
        }

        // Adds DefaultTimeout and forwards to the full batch write.
        public int[] Write(string pc, string opc, string[] tags, object[] values, Common.DataLocation location)
        {
            if (pc == null)
                throw new ArgumentNullException(nameof(pc));
            if (opc == null)
                throw new ArgumentNullException(nameof(opc));
            if (tags == null)
                throw new ArgumentNullException(nameof(tags));
            Contract.Requires(tags.All(s => s != null));
            if (values == null)
                throw new ArgumentNullException(nameof(values));
            Contract.Ensures(Contract.Result<int[]>() != null);

            return ((ISwtbOPCDABasic) this).Write(pc, opc, tags, values, location, DefaultTimeout);
        }

        // Full synchronous batch write that every Write overload ends in. It pairs tags with
        // values by position, makes one client call, and turns each result into an integer code.
        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods", MessageId = "4#",
            Justification = "Contracts used.")]
        [ContractVerification(false)]
        public int[] Write(string pc, string opc, string[] tags,
            object[] values,
            Common.DataLocation location,
            int secondsTimeout)
        {
            if (pc == null)
                throw new ArgumentNullException(nameof(pc));
            if (opc == null)
                throw new ArgumentNullException(nameof(opc));
            if (tags == null)
                throw new ArgumentNullException(nameof(tags));
            Contract.Requires(tags.All(s => s != null));
            if (values == null)
                throw new ArgumentNullException(nameof(values));
            Contract.Ensures(Contract.Result<int[]>() != null);
            NoContract.RequiresNotNull(pc, nameof(pc));
            NoContract.RequiresNotNull(opc, nameof(opc));
            NoContract.RequiresNotNull(tags, nameof(tags));
            NoContract.RequiresNotNull(values, nameof(values));
            NoContract.Requires<ArgumentException>(tags.All(s => s != null));

            // Write mode and WriteItem timeout go into the client's shared InstanceParameters,
            // with the timeout scaled by 1000 under checked arithmetic. The location argument does
            // not take part in the write.
            easyDAClient1.InstanceParameters.Mode.DesiredMethod = DAReadWriteMethod.Synchronous;
            easyDAClient1.InstanceParameters.Timeouts.WriteItem = checked(secondsTimeout * DefaultDefaultScanRate);

            int n = tags.GetLength(0);
            DAItemValueArguments[] itemValueArgumentsArray = new DAItemValueArguments[n];
            int i = 0;
            // values is read starting from its own lower bound, which is 0 for an ordinary array.
            // tags[k] pairs with values[lower+k], and a values array shorter than tags throws
            // IndexOutOfRangeException.
            int j = values.GetLowerBound(0);
            foreach (var itemId in tags)
            {
                Contract.Assume(itemId != null); // Not defended due to performance => work around.
                // Each argument carries pc and opc itself, so no separate server descriptor is
                // needed for writes.
                itemValueArgumentsArray[i++] = new DAItemValueArguments(pc, opc, itemId, values[j++]);
            }
            // One OperationResult is expected per argument, in the same order, so results[i]
            // matches tags[i].
            OperationResult[] operationResultArray = easyDAClient1.WriteMultipleItemValues(itemValueArgumentsArray);
            Contract.Assert(Contract.ForAll(operationResultArray, result => result != null),
                "itemValueArgumentsArray"); // Making sure it's all OK.

            // Convert the results
            int[] results = new int[n];
            i = 0;
            foreach (var operationResult in operationResultArray)
            {
                Contract.Assume(operationResult != null); // Not defended due to performance => work around.
                // The code starts at 0 for success. Any exception sets it to -1, and an
                // ExternalException, such as a COMException, replaces that with its ErrorCode. For
                // example, a COM failure with HRESULT 0x80004005 yields -2147467259.
                int errorCode = 0;
                if (operationResult.Exception != null)
                {
                    errorCode = -1;
                    var externalException = operationResult.Exception as ExternalException;
                    if (externalException != null)
                        errorCode = externalException.ErrorCode;
                }

                results[i++] = errorCode;
            }
            return results;
        }

        // Wraps the item and value in one-element arrays and forwards to the full batch
        // WriteAsync.
        [ContractVerification(false)]
        public void WriteAsync(string pc, string opc, string itemId, object value,
            Common.AsyncComplete callbackMethod, Common.DataLocation location, int secondsTimeout, object tag)
        {
            if (pc == null)
                throw new ArgumentNullException(nameof(pc));
            if (opc == null)
                throw new ArgumentNullException(nameof(opc));
            if (itemId == null)
                throw new ArgumentNullException(nameof(itemId));
            if (callbackMethod == null)
                throw new ArgumentNullException(nameof(callbackMethod));

            ((ISwtbOPCDABasic)this).WriteAsync(pc, opc, new[] {itemId}, new[] {value}, callbackMethod, location, secondsTimeout, tag);
        }

        // Adds DefaultTimeout and forwards to the single-item overload that takes a timeout.
        public void WriteAsync(string pc, string opc, string itemId, object value,
            Common.AsyncComplete callbackMethod, Common.DataLocation location, object tag)
        {
            if (pc == null)
                throw new ArgumentNullException(nameof(pc));
            if (opc == null)
                throw new ArgumentNullException(nameof(opc));
            if (itemId == null)
                throw new ArgumentNullException(nameof(itemId));
            if (callbackMethod == null)
                throw new ArgumentNullException(nameof(callbackMethod));

            ((ISwtbOPCDABasic) this).WriteAsync(pc, opc, itemId, value, callbackMethod, location, DefaultTimeout, tag);
        }

        // Writes to Device by default and forwards to the single-item overload that takes a
        // location.
        public void WriteAsync(string pc, string opc, string itemId, object value,
            Common.AsyncComplete callbackMethod, object tag)
        {
            if (pc == null)
                throw new ArgumentNullException(nameof(pc));
            if (opc == null)
                throw new ArgumentNullException(nameof(opc));
            if (itemId == null)
                throw new ArgumentNullException(nameof(itemId));
            if (callbackMethod == null)
                throw new ArgumentNullException(nameof(callbackMethod));

            ((ISwtbOPCDABasic) this).WriteAsync(pc, opc, itemId, value, callbackMethod, Common.DataLocation.Device, tag);
        }

        // Batch "async" write. It builds the arguments like Write but sets Asynchronous mode.
        // Instead of integer codes, it passes the callback one TagVTQ per item, each holding that
        // item's exception.
        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods", MessageId = "4#",
            Justification = "Contracts used.")]
        [ContractVerification(false)]
        public void WriteAsync(string pc, string opc, string[] tags, object[] value,
            Common.AsyncComplete callbackMethod, Common.DataLocation location, int secondsTimeout, object tag)
        {
            if (pc == null)
                throw new ArgumentNullException(nameof(pc));
            if (opc == null)
                throw new ArgumentNullException(nameof(opc));
            if (tags == null)
                throw new ArgumentNullException(nameof(tags));
            if (value == null)
                throw new ArgumentNullException(nameof(value));
            if (callbackMethod == null)
                throw new ArgumentNullException(nameof(callbackMethod));
            Contract.Requires(tags.All(s => s != null));
            NoContract.RequiresNotNull(pc, nameof(pc));
            NoContract.RequiresNotNull(opc, nameof(opc));
            NoContract.RequiresNotNull(tags, nameof(tags));
            NoContract.RequiresNotNull(value, nameof(value));
            NoContract.RequiresNotNull(callbackMethod, nameof(callbackMethod));
            NoContract.Requires<ArgumentException>(tags.All(s => s != null));

            // Mode and timeout go into the client's shared InstanceParameters, with the seconds
            // value scaled by 1000 under checked arithmetic, so 60 becomes 60000.
            easyDAClient1.InstanceParameters.Mode.DesiredMethod = DAReadWriteMethod.Asynchronous;
            easyDAClient1.InstanceParameters.Timeouts.WriteItem = checked(secondsTimeout * DefaultDefaultScanRate);

            int n = tags.GetLength(0);
            DAItemValueArguments[] itemValueArgumentsArray = new DAItemValueArguments[n];
            int i = 0;
            // Same positional pairing as Write: value is indexed from its lower bound alongside
            // tags, and a shorter value array throws IndexOutOfRangeException.
            var j = value.GetLowerBound(0);
            foreach (var itemId in tags)
            {
                Contract.Assume(itemId != null); // Not defended due to performance => work around.
                itemValueArgumentsArray[i++] = new DAItemValueArguments(pc, opc, itemId, value[j++]);
            }
            // Blocks until every write finishes, so the callback below runs on the calling thread
            // before WriteAsync returns.
            OperationResult[] operationResultArray = easyDAClient1.WriteMultipleItemValues(itemValueArgumentsArray);
            Contract.Assert(Contract.ForAll(operationResultArray, result => result != null),
                "Contract.ForAll(operationResultArray, result => result != null)");  // Making sure it's all OK.

            // Convert the results
            var results = new TagVTQ[n];
            i = 0;
            foreach (var itemId in tags)
            {
                Contract.Assume(itemId != null); // Assume all our results were item Ids.
                var operationResult = operationResultArray[i];
                Contract.Assume(operationResult != null);  // The write method will never return null.
                // The exception from OperationResult is stored as-is. A successful write therefore
                // produces a TagVTQ whose exception is null.
                results[i] = new TagVTQ(itemId, operationResult.Exception);
                i++;
            }

            // The callback gets the per-item TagVTQ array, null as its second argument and the
            // caller's tag.
            callbackMethod(results, null, tag);
        }

        // Adds DefaultTimeout and forwards to the full batch WriteAsync.
        public void WriteAsync(string pc, string opc, string[] tags, object[] value,
            Common.AsyncComplete callbackMethod, Common.DataLocation location, object tag)
        {
            if (pc == null)
                throw new ArgumentNullException(nameof(pc));
            if (opc == null)
                throw new ArgumentNullException(nameof(opc));
            if (tags == null)
                throw new ArgumentNullException(nameof(tags));
            if (value == null)
                throw new ArgumentNullException(nameof(value));
            if (callbackMethod == null)
                throw new ArgumentNullException(nameof(callbackMethod));

            ((ISwtbOPCDABasic) this).WriteAsync(pc, opc, tags, value, callbackMethod, location, DefaultTimeout, tag);
        }

        // Writes to Device by default and forwards to the batch overload that takes a location.
        public void WriteAsync(string pc, string opc, string[] tags,
            object[] values, Common.AsyncComplete callbackMethod, object tag)
        {
            if (pc == null)
                throw new ArgumentNullException(nameof(pc));
            if (opc == null)
                throw new ArgumentNullException(nameof(opc));
            if (tags == null)
                throw new ArgumentNullException(nameof(tags));
            if (values == null)
                throw new ArgumentNullException(nameof(values));
            if (callbackMethod == null)
                throw new ArgumentNullException(nameof(callbackMethod));

            ((ISwtbOPCDABasic) this).WriteAsync(pc, opc, tags, values, callbackMethod, Common.DataLocation.Device, tag);
        }

        /// <summary>
        /// Gets or sets the synchronization context to be used when posting data-change notifications.
        /// </summary>
        /// <value>
        /// The synchronization context to be used when posting data-change notifications.
        /// </value>
        /// <remarks>
        /// <para>
        /// If left unspecified, the default is <b>null</b>. This is different from all other EasyOPC client components.
        /// </para>
        /// </remarks>
        [DefaultValue(null)]
        [PropertyBehavior(true)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Browsable(false)] // It's not something that you'd specify at design-time.
        [CanBeNull]
        public SynchronizationContext SynchronizationContext
        {
            // Construct seeds this with the constructing thread's SynchronizationContext.Current,
            // which is null on a thread that has none. The value only reaches the client when
            // Subscribe copies it there.
            get { return _synchronizationContext; }
            set { _synchronizationContext = value; }
        }

        /// <summary>
        /// Gets or sets the default computer that this instance is working with.
        /// </summary>
        /// <value>
        /// The default computer that this instance is working with.
        /// </value>
        /// <remarks>
        /// <para>
        /// The <see cref="DefaultComputer"/> property gets or sets the computer where the OPC Server resides by default.
        /// </para>
        /// <para>
        /// To set the property to a value that represents a local computer, use "" (empty string).
        /// </para>
        /// <para>
        /// If left unspecified, the default is "" (empty string).
        /// </para>
        /// </remarks>
        /// <exception cref="ArgumentNullException">
        /// An attempt was made to set the property to a <b>null</b> reference.
        /// </exception>
        [DefaultValue(DefaultDefaultComputer)]
        [Description("The computer where the OPC Server resides.")]
        [PropertyBehavior(true)]
        [InvalidValue(null, typeof(ArgumentNullException))]
        [NotNull]
        public string DefaultComputer
        {
            [return: NotNull]
            get
            {
                Contract.Ensures(Contract.Result<string>() != null);
                return _defaultComputer;
            }
            set
            {
                // Rejecting null keeps _defaultComputer non-null, as the invariant requires.
                // Subscribe(params string[]) uses this value as the computer for every item.
                if (value == null)
                    throw new ArgumentNullException(nameof(value));
                _defaultComputer = value;
            }
        }

        // Used as the deadband by the Subscribe overload that takes no deadband. Construct sets it
        // to 0, and the setter accepts any float.
        [DefaultValue(DefaultDefaultDeadband)]
        [Description("The requested Deadband that the subscription should be applied with.")]
        [PropertyBehavior(true)]
        public float DefaultDeadband
        {
            get { return _defaultDeadband; }
            set { _defaultDeadband = value; }
        }

        // Used as the scan rate by the Subscribe overloads that take none. The setter stores any
        // int without checking it against the range in the description.
        [DefaultValue(DefaultDefaultScanRate)]
        [Description(
            @"The default scan-rate to use when none is specified. Valid ranges are from 100 to 60000 (times in milliseconds)."
            )]
        [Editor("BriviNex.BaseLib.Design.MillisecondsInt32Editor, BriviNex.BaseLibVSDesign, Version=5.41.1275.1, Culture=neutral, PublicKeyToken=6faddca41dacb409",
            typeof(UITypeEditor))]
        [PropertyBehavior(true)]
        public int DefaultScanRate
        {
            get { return _defaultScanRate; }
            set { _defaultScanRate = value; }
        }

        /// <summary>
        /// Gets or sets the default OPC Server that this instance is working with.
        /// </summary>
        /// <value>
        /// The default OPC Server that this instance is working with.
        /// </value>
        /// <remarks>
        /// <para>
        /// The <see cref="DefaultServer"/> property gets or sets the name or classId of the OPC Server to connect to
        /// by default.
        /// </para>
        /// <para>
        /// If left unspecified, the default is "" (empty string).
        /// </para>
        /// </remarks>
        [DefaultValue(DefaultDefaultServer)]
        [Description("The name or classid of the OPC Server to connect to.")]
        [PropertyBehavior(true)]
        [InvalidValue(null, typeof(ArgumentNullException))]
        [NotNull]
        [SuppressMessage("BriviNex.VSI", "CX5202:DescriptionTextMeetsStandard", Justification = "Not property named.",
            MessageId = "CheckSpelling_classid")]
        public string DefaultServer
        {
            [return: NotNull]
            get
            {
                Contract.Ensures(Contract.Result<string>() != null);
                return _defaultServer;
            }
            set
            {
                // Rejecting null keeps _defaultServer non-null for the invariant. Subscribe(params
                // string[]) uses it as the server for every item.
                if (value == null)
                    throw new ArgumentNullException(nameof(value));
                _defaultServer = value;
            }
        }

        // Timeout in seconds for every overload that omits one. The full methods scale it by 1000
        // under checked arithmetic, so values above 2147483 overflow at the time of use.
        [DefaultValue(DefaultDefaultTimeout)]
        [Description("The Default Timeout setting.")]
        [PropertyBehavior(true)]
        public int DefaultTimeout
        {
            get { return _defaultTimeout; }
            set { _defaultTimeout = value; }
        }

        // Adds DefaultScanRate and forwards to the five-argument Subscribe, which in turn adds
        // DefaultDeadband.
        [ContractVerification(false)]
        public void Subscribe([NotNull] string pc, [NotNull] string opc, [NotNull] string itemId, [CanBeNull] object tag)
        {
            if (pc == null)
                throw new ArgumentNullException(nameof(pc));
            if (opc == null)
                throw new ArgumentNullException(nameof(opc));
            if (itemId == null)
                throw new ArgumentNullException(nameof(itemId));

            ((ISwtbOPCDABasic) this).Subscribe(pc, opc, itemId, DefaultScanRate, tag);
        }

        // Subscribes each item on DefaultComputer and DefaultServer with DefaultScanRate,
        // DefaultDeadband and a null tag. An empty array subscribes nothing.
        [SuppressMessage("Microsoft.Design", "CA1021:AvoidOutParameters")]
        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods", MessageId = "0#",
            Justification = "Contract-verified.")]
        [ContractVerification(false)]
        public void Subscribe([NotNull] params string[] itemIds)
        {
            if (itemIds == null)
                throw new ArgumentNullException(nameof(itemIds));
            Contract.Requires<ArgumentException>(itemIds.All(s => s != null));

            // The items are subscribed one by one, so an exception from the client partway through
            // leaves the earlier items subscribed and recorded.
            foreach (var itemId in itemIds)
            {
                Contract.Assert(itemId != null, "itemId != null");
                ((ISwtbOPCDABasic) this).Subscribe(DefaultComputer, DefaultServer, itemId, DefaultScanRate, null);
            }
        }

        // Shared setup for both constructors. The order matters because the client must exist
        // before anything that checks or uses it.
        private void Construct()
        {
            // Builds the components container and the client and hooks ItemChanged. The later
            // assertions and every public method depend on easyDAClient1 being set here.
            InitializeComponent();
            SynchronizationContext = SynchronizationContext.Current;
            // Goes through the property setters. The string defaults are empty strings, which the
            // null checks accept.
            DefaultComputer = DefaultDefaultComputer;
            DefaultDeadband = DefaultDefaultDeadband;
            DefaultScanRate = DefaultDefaultScanRate;
            DefaultServer = DefaultDefaultServer;
            DefaultTimeout = DefaultDefaultTimeout;

            Contract.Assert(DefaultComputer != null);
            Contract.Assert(DefaultServer != null);
            Contract.Assert(easyDAClient1 != null);
        }

        // Forwards each client change notification as a one-element TagVTQ array to the callback
        // set by SetSubscriptionCallback.
        private void easyDAClient1_ItemChanged([NotNull] object sender, [NotNull] EasyDAItemChangedEventArgs e)
        {
            if (sender == null)
                throw new ArgumentNullException(nameof(sender));
            if (e == null)
                throw new ArgumentNullException(nameof(e));

            // Reading the field once into a local means a concurrent SetSubscriptionCallback(null)
            // cannot null it out between the check and the call.
            var callback = _subscriptionCallback;
            if (callback == null)
                return;

            TagVTQ[] tagVtqArray = new TagVTQ[1];
            TagVTQ result;
            if (e.Exception == null)
            {
                Contract.Assume(e.Vtq != null);
                // A null item ID is replaced by an empty string. Unlike synchronous reads, the
                // percent deadband comes from the subscription's group parameters.
                result = new TagVTQ(e.Arguments.ItemDescriptor.ItemId ?? "", (int)e.Vtq.Quality, e.Vtq.Timestamp, e.Vtq.Value,
                    e.Arguments.GroupParameters.PercentDeadband);
            }
            else
                result = new TagVTQ(e.Arguments.ItemDescriptor.ItemId ?? "", e.Exception);
            tagVtqArray[0] = result;

            // The second argument is the state stored with the subscription, which is the tag
            // passed to Subscribe, or null from Subscribe(params string[]).
            callback(tagVtqArray, e.Arguments.State);
        }

        // Interlocked.Exchange turns _disposed from 0 to 1 exactly once, so the cleanup runs only
        // on the first call, even under repeated or concurrent disposal. The base Dispose still
        // runs on every call.
        protected override void Dispose(bool disposing)
        {
            if (Interlocked.Exchange(ref _disposed, 1) == 0)
            {
                // Subscriptions are dropped before the container is disposed, because the client
                // was created inside that container.
                easyDAClient1.UnsubscribeAllItems();
                if (disposing && (components != null))
                    components.Dispose();
            }
            base.Dispose(disposing);
            Contract.Ensures(_disposed == 1);
        }

        // Creates the container first so that the client can be created inside it, then attaches
        // the handler that forwards item changes.
        private void InitializeComponent()
        {
            components = new Container();
            easyDAClient1 = new EasyDAClient(components);
            easyDAClient1.ItemChanged += easyDAClient1_ItemChanged;
        }

        // These fields are set in the constructors, and the string setters reject null, which
        // keeps all four non-null.
        [ContractInvariantMethod]
        protected override void PerObjectAbstractInvariant()
        {
            Contract.Invariant(_subscriptionHandleDictionary != null);
            Contract.Invariant(easyDAClient1 != null);
            Contract.Invariant(_defaultComputer != null);
            Contract.Invariant(_defaultServer != null);
        }

        // Backing fields for the public default properties. Construct assigns them all through the
        // property setters.
        private SynchronizationContext _synchronizationContext;
        private float _defaultDeadband;
        private int _defaultScanRate;
        private int _defaultTimeout;
        // 0 until the first Dispose, then 1. It is changed only through Interlocked.Exchange.
        private int _disposed;

        // Null means item-change notifications are discarded.
        [CanBeNull] private Common.NewDataEvent _subscriptionCallback;
        // Maps the computer, server, item and tag of a subscription to the handle returned by
        // SubscribeItem. Entries are written by Subscribe and looked up by Unsubscribe.
        [NotNull] private readonly Dictionary<SubscriptionData, int> _subscriptionHandleDictionary;

        private const string DefaultDefaultComputer = "";
        private const float DefaultDefaultDeadband = 0.0f;
        // Initial DefaultScanRate, which is also the factor that scales every timeout in seconds
        // before it is stored on the client.
        private const int DefaultDefaultScanRate = 1000;
        private const string DefaultDefaultServer = "";
        // Initial DefaultTimeout in seconds, which becomes 60000 after scaling.
        private const int DefaultDefaultTimeout = 60;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [NotNull] private string _defaultComputer;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [NotNull] private string _defaultServer;
        // Owns easyDAClient1 and is disposed in Dispose when disposing is true.
        [CanBeNull] private IContainer components;
        // The single client that all browsing, reads, writes and subscriptions go through. Its
        // InstanceParameters are changed by each read and write.
        [NotNull] private EasyDAClient easyDAClient1;
    }
}
