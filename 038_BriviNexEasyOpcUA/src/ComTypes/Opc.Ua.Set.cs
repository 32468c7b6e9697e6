/*
 * Declares Code Contracts contract classes for several COM-facing interfaces of an OPC UA client,
 * plus a serializable node-browse filter and a string-resource accessor. Each contract class is
 * abstract and tied to its interface by ContractClassFor. Its bodies only state preconditions and
 * non-null results through Contract.Requires and the ContractUtils helpers; the placeholder return
 * values are never what callers receive. The browse filter holds one flag, IncludeProperties. Its
 * constructor, Clone, serialization constructor and GetObjectData all have to handle that flag in
 * step. Resource1 creates one ResourceManager on first use and looks up each message by key in the
 * culture chosen through Culture.
 */
namespace BriviNex.EasyOpc.UA.ComTypes {
    using System.Diagnostics.CodeAnalysis;
    using System.Diagnostics.Contracts;
    using BriviNex.BaseLib.Diagnostics.Contracts;
    /// <summary>
    /// Contract for the time-zone data interface. Only Clone carries a condition, a non-null
    /// result; the abstract members state no contract, so implementations may return any value
    /// there.
    /// </summary>
    [ContractClassFor(typeof(_UATimeZoneData))]
    internal abstract class UATimeZoneDataContract: _UATimeZoneData {
        public abstract bool DaylightSavingInOffset {
            get;
            set;
        }

        public abstract short Offset {
            get;
            set;
        }

        /// <summary>
        /// The default return only satisfies the compiler. Code Contracts reads the postcondition
        /// above it and never runs this body, so callers are promised a non-null clone.
        /// </summary>
        public object Clone() {
            ContractUtils.EnsuresNotNullResult<object>();
            object ret = default(object);
            return ret;
        }
        /// <summary>
        /// The explicit interface member forwards to the runtime type. Inside the class,
        /// this.GetType() binds to object.GetType and not back to this explicit member, so the call
        /// does not recurse.
        /// </summary>
        System.Type _UATimeZoneData.GetType() {
            return this.GetType();
        }

        public abstract string DisplayString {
            get;
        }
    }
    /// <summary>
    /// Event-sink contract. The handler requires both sender and event arguments to be non-null, so
    /// implementations can dereference them without their own checks.
    /// </summary>
    [ContractClassFor(typeof(DEasyUAClientConfigurationEvents))]
    internal abstract class DEasyUAClientConfigurationEventsContract: DEasyUAClientConfigurationEvents {
        public void LogEntry(object sender0, BriviNex.BaseLib.Instrumentation.LogEntryEventArgs eventArgs) {
            ContractUtils.RequiresNotNull(sender0, "sender0");
            ContractUtils.RequiresNotNull(eventArgs, "eventArgs");
        }
    }
    /// <summary>
    /// The same non-null rule for sender and arguments applies to each of the client's three
    /// notification kinds: data change, event notification and server condition change.
    /// </summary>
    [ContractClassFor(typeof(DEasyUAClientEvents))]
    internal abstract class DEasyUAClientEventsContract: DEasyUAClientEvents {
        public void DataChangeNotification(object sender0, BriviNex.EasyOpc.UA.OperationModel.EasyUADataChangeNotificationEventArgs eventArgs) {
            ContractUtils.RequiresNotNull(sender0, "sender0");
            ContractUtils.RequiresNotNull(eventArgs, "eventArgs");
        }

        public void EventNotification(object sender0, BriviNex.EasyOpc.UA.OperationModel.EasyUAEventNotificationEventArgs eventArgs) {
            ContractUtils.RequiresNotNull(sender0, "sender0");
            ContractUtils.RequiresNotNull(eventArgs, "eventArgs");
        }

        public void ServerConditionChanged(object sender0, BriviNex.EasyOpc.UA.OperationModel.EasyUAServerConditionChangedEventArgs eventArgs) {
            ContractUtils.RequiresNotNull(sender0, "sender0");
            ContractUtils.RequiresNotNull(eventArgs, "eventArgs");
        }
    }
    /// <summary>
    /// Client interface contract. It mixes non-null result guarantees, non-null argument
    /// requirements and range checks on capacities, sampling intervals and timeouts; abstract
    /// members carry no contract.
    /// </summary>
    [ContractClassFor(typeof(_EasyUAClient))]
    internal abstract class _EasyUAClientContract: _EasyUAClient {
        public object Clone() {
            ContractUtils.EnsuresNotNullResult<object>();
            object ret = default(object);
            return ret;
        }

        /// <summary>
        /// The getter promises a non-null value and the setter rejects null. Assigning null
        /// therefore fails at the assignment rather than later, when the parameters are used.
        /// </summary>
        public BriviNex.EasyOpc.UA.Engine.EasyUAInstanceParameters InstanceParameters {
            get {
                ContractUtils.EnsuresNotNullResult<BriviNex.EasyOpc.UA.Engine.EasyUAInstanceParameters>();
                BriviNex.EasyOpc.UA.Engine.EasyUAInstanceParameters ret = default(BriviNex.EasyOpc.UA.Engine.EasyUAInstanceParameters);
                return ret;
            }
            set {
                ContractUtils.RequiresNotNull(value, "value");
            }
        }

        public abstract bool Isolated {
            get;
            set;
        }

        /// <summary>
        /// Same pairing as InstanceParameters: the value is never null on read and is refused if
        /// null on write.
        /// </summary>
        public BriviNex.EasyOpc.UA.Engine.EasyUAAdaptableParameters IsolatedParameters {
            get {
                ContractUtils.EnsuresNotNullResult<BriviNex.EasyOpc.UA.Engine.EasyUAAdaptableParameters>();
                BriviNex.EasyOpc.UA.Engine.EasyUAAdaptableParameters ret = default(BriviNex.EasyOpc.UA.Engine.EasyUAAdaptableParameters);
                return ret;
            }
            set {
                ContractUtils.RequiresNotNull(value, "value");
            }
        }

        /// <summary>
        /// Read-only; the dictionary is promised non-null, but nothing is said about whether it
        /// holds entries.
        /// </summary>
        public BriviNex.BaseLib.Collections.Specialized.StringObjectDictionary LicenseInfo {
            get {
                ContractUtils.EnsuresNotNullResult<BriviNex.BaseLib.Collections.Specialized.StringObjectDictionary>();
                BriviNex.BaseLib.Collections.Specialized.StringObjectDictionary ret = default(BriviNex.BaseLib.Collections.Specialized.StringObjectDictionary);
                return ret;
            }
        }

        /// <summary>
        /// Only the setter has a contract. Zero and any positive capacity pass, while a negative
        /// value such as -1 throws ArgumentOutOfRangeException. The two capacity setters below
        /// follow the same rule.
        /// </summary>
        public int PullDataChangeNotificationQueueCapacity {
            set {
                Contract.Requires<System.ArgumentOutOfRangeException>(value >= 0);
            }
        }

        public int PullEventNotificationQueueCapacity {
            set {
                Contract.Requires<System.ArgumentOutOfRangeException>(value >= 0);
            }
        }

        public int PullServerConditionChangedQueueCapacity {
            set {
                Contract.Requires<System.ArgumentOutOfRangeException>(value >= 0);
            }
        }

        /// <summary>
        /// Whether samplingInterval is acceptable is decided by
        /// UAUtilities.IsValidSamplingInterval. The handle has no precondition here, so unknown
        /// handles are left to the implementation.
        /// </summary>
        public void ChangeMonitoredItemSubscription(int handle, int samplingInterval) {
            Contract.Requires<System.ArgumentOutOfRangeException>(UAUtilities.IsValidSamplingInterval(samplingInterval));
        }

        /// <summary>
        /// discoveryHost is unconstrained, even null. The result is promised non-null, so callers
        /// can iterate it without a null test, though it may hold no elements.
        /// </summary>
        public BriviNex.EasyOpc.UA.Discovery.UAApplicationElementCollection DiscoverServers(string discoveryHost) {
            ContractUtils.EnsuresNotNullResult<BriviNex.EasyOpc.UA.Discovery.UAApplicationElementCollection>();
            BriviNex.EasyOpc.UA.Discovery.UAApplicationElementCollection ret = default(BriviNex.EasyOpc.UA.Discovery.UAApplicationElementCollection);
            return ret;
        }

        /// <summary>
        /// Unlike QueryServers, neither the capability filter nor the host is required to be
        /// non-null here; only the returned collection is guaranteed.
        /// </summary>
        public BriviNex.EasyOpc.UA.Discovery.UAApplicationElementCollection DiscoverServersOnNetwork(object serverCapabilityFilter, string discoveryHost) {
            ContractUtils.EnsuresNotNullResult<BriviNex.EasyOpc.UA.Discovery.UAApplicationElementCollection>();
            BriviNex.EasyOpc.UA.Discovery.UAApplicationElementCollection ret = default(BriviNex.EasyOpc.UA.Discovery.UAApplicationElementCollection);
            return ret;
        }

        /// <summary>
        /// The contract promises non-null arguments for any handle; it states no precondition that
        /// the handle is currently subscribed.
        /// </summary>
        public BriviNex.EasyOpc.UA.OperationModel.EasyUAMonitoredItemArguments GetMonitoredItemArguments(int handle) {
            ContractUtils.EnsuresNotNullResult<BriviNex.EasyOpc.UA.OperationModel.EasyUAMonitoredItemArguments>();
            BriviNex.EasyOpc.UA.OperationModel.EasyUAMonitoredItemArguments ret = default(BriviNex.EasyOpc.UA.OperationModel.EasyUAMonitoredItemArguments);
            return ret;
        }

        /// <summary>
        /// The dictionary of all monitored-item arguments is promised non-null, so an absence of
        /// subscriptions shows up as an empty result rather than null.
        /// </summary>
        public BriviNex.EasyOpc.UA.OperationModel.EasyUAMonitoredItemArgumentsDictionary GetMonitoredItemArgumentsDictionary() {
            ContractUtils.EnsuresNotNullResult<BriviNex.EasyOpc.UA.OperationModel.EasyUAMonitoredItemArgumentsDictionary>();
            BriviNex.EasyOpc.UA.OperationModel.EasyUAMonitoredItemArgumentsDictionary ret = default(BriviNex.EasyOpc.UA.OperationModel.EasyUAMonitoredItemArgumentsDictionary);
            return ret;
        }

        /// <summary>
        /// The timeout must pass TimeoutUtilities.IsValidTimeout, otherwise ArgumentException is
        /// thrown (not ArgumentOutOfRangeException as for the capacities). No postcondition is
        /// stated, so a null result is allowed by the contract and callers must test for it.
        /// </summary>
        public BriviNex.EasyOpc.UA.OperationModel.EasyUADataChangeNotificationEventArgs PullDataChangeNotification(int millisecondsTimeout) {
            Contract.Requires<System.ArgumentException>(BriviNex.BaseLib.Threading.Utilities.TimeoutUtilities.IsValidTimeout(millisecondsTimeout));
            BriviNex.EasyOpc.UA.OperationModel.EasyUADataChangeNotificationEventArgs ret = default(BriviNex.EasyOpc.UA.OperationModel.EasyUADataChangeNotificationEventArgs);
            return ret;
        }

        /// <summary>
        /// Same timeout rule and the same absence of a non-null guarantee as
        /// PullDataChangeNotification.
        /// </summary>
        public BriviNex.EasyOpc.UA.OperationModel.EasyUAEventNotificationEventArgs PullEventNotification(int millisecondsTimeout) {
            Contract.Requires<System.ArgumentException>(BriviNex.BaseLib.Threading.Utilities.TimeoutUtilities.IsValidTimeout(millisecondsTimeout));
            BriviNex.EasyOpc.UA.OperationModel.EasyUAEventNotificationEventArgs ret = default(BriviNex.EasyOpc.UA.OperationModel.EasyUAEventNotificationEventArgs);
            return ret;
        }

        /// <summary>
        /// Same timeout rule again; the server-condition pull also leaves null results allowed.
        /// </summary>
        public BriviNex.EasyOpc.UA.OperationModel.EasyUAServerConditionChangedEventArgs PullServerConditionChanged(int millisecondsTimeout) {
            Contract.Requires<System.ArgumentException>(BriviNex.BaseLib.Threading.Utilities.TimeoutUtilities.IsValidTimeout(millisecondsTimeout));
            BriviNex.EasyOpc.UA.OperationModel.EasyUAServerConditionChangedEventArgs ret = default(BriviNex.EasyOpc.UA.OperationModel.EasyUAServerConditionChangedEventArgs);
            return ret;
        }

        /// <summary>
        /// The filter is required non-null while the endpoint descriptor string is not checked; the
        /// returned collection is always non-null.
        /// </summary>
        public BriviNex.EasyOpc.UA.Discovery.UAApplicationElementCollection QueryServers(string gdsEndpointDescriptorString, object queryServersFilter) {
            ContractUtils.RequiresNotNull(queryServersFilter, "queryServersFilter");
            ContractUtils.EnsuresNotNullResult<BriviNex.EasyOpc.UA.Discovery.UAApplicationElementCollection>();
            BriviNex.EasyOpc.UA.Discovery.UAApplicationElementCollection ret = default(BriviNex.EasyOpc.UA.Discovery.UAApplicationElementCollection);
            return ret;
        }

        /// <summary>
        /// Read promises a non-null attribute data object, whereas ReadValue below is abstract and
        /// gives no guarantee, so its result may be null.
        /// </summary>
        public UAAttributeData Read(string endpointDescriptorString, string nodeDescriptorString) {
            ContractUtils.EnsuresNotNullResult<UAAttributeData>();
            UAAttributeData ret = default(UAAttributeData);
            return ret;
        }

        public abstract object ReadValue(string endpointDescriptorString, string nodeDescriptorString);

        /// <summary>
        /// SubscribeDataChange uses the same sampling-interval check as
        /// ChangeMonitoredItemSubscription. The returned handle carries no range contract, so
        /// callers should not assume it is positive.
        /// </summary>
        public int SubscribeDataChange(string endpointDescriptorString, string nodeDescriptorString, int samplingInterval) {
            Contract.Requires<System.ArgumentOutOfRangeException>(UAUtilities.IsValidSamplingInterval(samplingInterval));
            int ret = default(int);
            return ret;
        }

        /// <summary>
        /// Event subscriptions apply the identical sampling-interval precondition; the descriptor
        /// strings are not constrained.
        /// </summary>
        public int SubscribeEvent(string endpointDescriptorString, string nodeDescriptorString, int samplingInterval) {
            Contract.Requires<System.ArgumentOutOfRangeException>(UAUtilities.IsValidSamplingInterval(samplingInterval));
            int ret = default(int);
            return ret;
        }

        public abstract void UnsubscribeMonitoredItem(int handle);

        public abstract void UnsubscribeAllMonitoredItems();

        /// <summary>
        /// Write requires its attribute data object to be non-null. WriteValue below is abstract
        /// and states no requirement on value, so null is not rejected by contract there.
        /// </summary>
        public void Write(string endpointDescriptorString, string nodeDescriptorString, object attributeData) {
            ContractUtils.RequiresNotNull(attributeData, "attributeData");
        }

        public abstract void WriteValue(string endpointDescriptorString, string nodeDescriptorString, object value);

        System.Type _EasyUAClient.GetType() {
            return this.GetType();
        }

        public abstract string DisplayString {
            get;
        }

        public abstract string CustomReference {
            get;
            set;
        }
    }
    /// <summary>
    /// Configuration interface contract: the parameter objects are non-null on read and rejected if
    /// null on write, and the shared client is always available.
    /// </summary>
    [ContractClassFor(typeof(_EasyUAClientConfiguration))]
    internal abstract class _EasyUAClientConfigurationContract: _EasyUAClientConfiguration {
        public BriviNex.EasyOpc.UA.Engine.EasyUAAdaptableParameters AdaptableParameters {
            get {
                ContractUtils.EnsuresNotNullResult<BriviNex.EasyOpc.UA.Engine.EasyUAAdaptableParameters>();
                BriviNex.EasyOpc.UA.Engine.EasyUAAdaptableParameters ret = default(BriviNex.EasyOpc.UA.Engine.EasyUAAdaptableParameters);
                return ret;
            }
            set {
                ContractUtils.RequiresNotNull(value, "value");
            }
        }

        /// <summary>
        /// Read-only and promised non-null, so callers can use the shared client directly without
        /// creating one.
        /// </summary>
        public EasyUAClient SharedInstance {
            get {
                ContractUtils.EnsuresNotNullResult<EasyUAClient>();
                EasyUAClient ret = default(EasyUAClient);
                return ret;
            }
        }

        /// <summary>
        /// Same non-null read and write rule as AdaptableParameters.
        /// </summary>
        public BriviNex.EasyOpc.UA.Engine.EasyUASharedParameters SharedParameters {
            get {
                ContractUtils.EnsuresNotNullResult<BriviNex.EasyOpc.UA.Engine.EasyUASharedParameters>();
                BriviNex.EasyOpc.UA.Engine.EasyUASharedParameters ret = default(BriviNex.EasyOpc.UA.Engine.EasyUASharedParameters);
                return ret;
            }
            set {
                ContractUtils.RequiresNotNull(value, "value");
            }
        }

        public object Clone() {
            ContractUtils.EnsuresNotNullResult<object>();
            object ret = default(object);
            return ret;
        }

        System.Type _EasyUAClientConfiguration.GetType() {
            return this.GetType();
        }

        public abstract string DisplayString {
            get;
        }

        public abstract string CustomReference {
            get;
            set;
        }
    }
    /// <summary>
    /// Exception interface contract. Every exception member is abstract and carries no condition;
    /// only StatusCode promises a non-null value.
    /// </summary>
    [ContractClassFor(typeof(_UAStatusCodeException))]
    internal abstract class _UAStatusCodeExceptionContract: _UAStatusCodeException {
        public abstract string DisplayString {
            get;
        }

        public abstract string Message {
            get;
        }

        public abstract string StackTrace {
            get;
        }

        public abstract string HelpLink {
            get;
            set;
        }

        public abstract string Source {
            get;
            set;
        }

        public abstract System.Exception InnerException {
            get;
        }

        public abstract System.Reflection.MethodBase TargetSite {
            get;
        }

        public abstract System.Exception GetBaseException();

        public abstract void GetObjectData(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context);

        /// <summary>
        /// The status code is promised non-null, so COM callers can read it without first checking
        /// for null.
        /// </summary>
        public UAStatusCode StatusCode {
            get {
                ContractUtils.EnsuresNotNullResult<UAStatusCode>();
                UAStatusCode ret = default(UAStatusCode);
                return ret;
            }
        }

        System.Type _UAStatusCodeException.GetType() {
            return this.GetType();
        }
    }
}
namespace BriviNex.EasyOpc.UA.Browsing {
    using System.ComponentModel;
    using System.Diagnostics.CodeAnalysis;
    using System.Diagnostics.Contracts;
    using BaseLib;
    using BaseLib.Annotations;
    using BaseLib.Diagnostics.Contracts;
    using BaseLib.Testing;
    using ComTypes;
    using JetBrains.Annotations;
    using System.Reflection;
    using System.Runtime.Serialization;
    using System.Runtime.InteropServices;

    /// <summary>
    /// Browse filter exposed to COM through _UANodeBrowseFilter only, with no generated class
    /// interface. It is serializable and shown as an expandable object in property editors.
    /// </summary>
    [Serializable, ComVisible(true), BriviNex.BaseLib.Annotations.Designable, ClassInterface(ClassInterfaceType.None), ComDefaultInterface(typeof(ComTypes._UANodeBrowseFilter)), Description("Filter for OPC-UA node browsing."), Guid("11E22E80-E639-4330-996D-8A80CB6F5A0F"), Instances("BriviNex.EasyOpcFactory.UA.Browsing.UANodeBrowseFilterInstances, BriviNex.EasyOpcFactory, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409"), Instances(typeof(BriviNex.EasyOpc.UA.Browsing.UANodeBrowseFilter)), Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409"), Tester("BriviNex.UnitTestLib.Testers.DefaultValueDataMemberTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409"), Tester("BriviNex.UnitTestLib.Testers.ICloneableTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409"), TypeConverter(typeof(ExpandableObjectConverter))]
    public sealed class UANodeBrowseFilter: BriviNex.BaseLib.Parameters, BriviNex.EasyOpc.UA.Browsing.ComTypes._UANodeBrowseFilter {
        /// <summary>
        /// This constant, the DefaultValue attribute on IncludeProperties and the constructor
        /// assignment all state the same default; changing one without the others makes them
        /// disagree.
        /// </summary>
        public const bool DefaultIncludeProperties = true;
        /// <summary>
        /// A new filter includes Property nodes unless told otherwise.
        /// </summary>
        public UANodeBrowseFilter() {
            this.IncludeProperties = true;
        }

        [DefaultValue(true), Description("Determines whether Property nodes will be included in browse results."), DisplayName("Include Properties"), PropertyBehavior(true), ValidValue(false), ValidValue(true)]
        public bool IncludeProperties {
            get;
            set;
        }

        /// <summary>
        /// The copy is built with the default constructor and then given this filter's
        /// IncludeProperties. Any base-class state comes from that constructor, not from this
        /// instance.
        /// </summary>
        public override object Clone() {
            return new UANodeBrowseFilter() {IncludeProperties = this.IncludeProperties};
        }

        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods"), System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
        private UANodeBrowseFilter([JetBrains.Annotations.NotNull] SerializationInfo info, StreamingContext context) : base(info, context) {
            ContractUtils.RequiresNotNull(info, "info");
            this.IncludeProperties = info.GetBoolean("IncludeProperties");
        }

        [System.Security.SecurityCritical, System.Diagnostics.CodeAnalysis.SuppressMessage("BriviNex.Interoperability", "CX1421:VBScriptCompatibility", MessageId = "#0"), System.Diagnostics.CodeAnalysis.SuppressMessage("BriviNex.Interoperability", "CX1421:VBScriptCompatibility", MessageId = "#1"), System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "0"), System.Diagnostics.CodeAnalysis.SuppressMessage("BriviNex.Contracts", "CX5100:ArgumentNotNullRequires")]
        public override void GetObjectData(SerializationInfo info, StreamingContext context) {
            NoContract.RequiresNotNull(info, "info");
            base.GetObjectData(info, context);
            info.AddValue("IncludeProperties", this.IncludeProperties);
        }

        string BriviNex.EasyOpc.UA.Browsing.ComTypes._UANodeBrowseFilter.StandardName {
            get {
                ContractUtils.EnsuresNotNullResult<string>();
                string ret = default(string);
                return ret;
            }
            // The setter forwards to StandardName of the base _Parameters interface, reached by
            // casting this, so the value is handled by the base implementation.
            set {
                ((BriviNex.BaseLib.ComTypes._Parameters)this).StandardName = value;
            }
        }

        /// <summary>
        /// The COM display text is whatever ToString produces for this filter.
        /// </summary>
        string BriviNex.EasyOpc.UA.Browsing.ComTypes._UANodeBrowseFilter.DisplayString {
            get {
                return this.ToString();
            }
        }

        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        private bool Equals([JetBrains.Annotations.NotNull] UANodeBrowseFilter other) {
            BriviNex.BaseLib.Diagnostics.Contracts.ContractUtils.RequiresNotNull(other, "other");
            bool ret = default(bool);
            return ret;
        }

        /// <summary>
        /// object.Equals returns true when both sides are the same reference or both are null, and
        /// false when only one is null. Otherwise it calls the overridden Equals(object) on left.
        /// </summary>
        public static bool operator ==([JetBrains.Annotations.CanBeNull] UANodeBrowseFilter left, [JetBrains.Annotations.CanBeNull] UANodeBrowseFilter right) {
            return object.Equals(left, right);
        }

        /// <summary>
        /// Defined as the exact negation of ==, so the two operators can never both be true.
        /// </summary>
        public static bool operator !=([JetBrains.Annotations.CanBeNull] UANodeBrowseFilter left, [JetBrains.Annotations.CanBeNull] UANodeBrowseFilter right) {
            return !object.Equals(left, right);
        }

        /// <summary>
        /// Checks run in this order: null gives false, the same reference gives true, and a
        /// different runtime type gives false. The last check also rejects plain Parameters
        /// objects. Only then is the typed comparison reached.
        /// </summary>
        public override bool Equals([JetBrains.Annotations.CanBeNull] object obj) {
            if (obj == null)
                return false;
            if (object.ReferenceEquals(this, obj) == true)
                return true;
            if (obj.GetType() != this.GetType())
                return false;
            return this.Equals((UANodeBrowseFilter) obj);
        }

        /// <summary>
        /// Combines the base hash with the flag's hash by XOR. A bool hashes to 1 for true and 0
        /// for false, so a base hash of 6 becomes 7 when IncludeProperties is true and stays 6 when
        /// false.
        /// </summary>
        public override int GetHashCode() {
            return base.GetHashCode() ^ this.IncludeProperties.GetHashCode();
        }

        [JetBrains.Annotations.NotNull]
        public static UANodeBrowseFilter Default {
            get {
                ContractUtils.EnsuresNotNullResult<UANodeBrowseFilter>();
                UANodeBrowseFilter ret = default(UANodeBrowseFilter);
                return ret;
            }
        }

        /// <summary>
        /// Marked as the invariant method but declares no conditions, so no object invariant is
        /// checked for this class.
        /// </summary>
        [ContractInvariantMethod, UsedImplicitly]
        private void ObjectInvariant() {
        }

        /// <summary>
        /// Same forwarding as the other explicit GetType members: it binds to object.GetType and
        /// does not recurse.
        /// </summary>
        System.Type BriviNex.EasyOpc.UA.Browsing.ComTypes._UANodeBrowseFilter.GetType() {
            return this.GetType();
        }
    }
    /// <summary>
    /// Strongly typed access to the namespace's localized message strings, each looked up by key in
    /// the culture stored in Culture.
    /// </summary>
    [System.Diagnostics.DebuggerNonUserCode()]
    public class Resource1 {
        /// <summary>
        /// Created on first access and then reused by every property below.
        /// </summary>
        private static System.Resources.ResourceManager resourceMan;
        private static System.Globalization.CultureInfo resourceCulture;
        internal Resource1() {
        }
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public static System.Resources.ResourceManager ResourceManager {
            get {
                // Built on first read, using the resource base name and the assembly that contains
                // this type; later reads return the cached instance.
                if ((resourceMan == null)) {
                    System.Resources.ResourceManager temp = new System.Resources.ResourceManager("BriviNex.EasyOpc.UA.Browsing.Resource1", typeof(Resource1).GetTypeInfo().Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public static System.Globalization.CultureInfo Culture {
            // A null culture, the initial value, makes ResourceManager.GetString use the current
            // UI culture.
            get {
                return resourceCulture;
            }
            set {
                resourceCulture = value;
            }
        }
        /// <summary>
        /// Returns the localized string for this key, or null if no resource for the culture or its
        /// fallbacks contains the key.
        /// </summary>
        public static string ProblemBrowsingUANodes {
            get {
                return ResourceManager.GetString("ProblemBrowsingUANodes", resourceCulture);
            }
        }
        public static string ProblemDiscoveringUAApplications {
            get {
                return ResourceManager.GetString("ProblemDiscoveringUAApplications", resourceCulture);
            }
        }
        public static string UAEndpointBrowseable_CreateNode_EndpointUrlStringHostNameMismatch {
            get {
                return ResourceManager.GetString("UAEndpointBrowseable_CreateNode_EndpointUrlStringHostNameMismatch", resourceCulture);
            }
        }
        public static string UAEndpointBrowseable_CreateNode_EndpointUrlStringInvalidOrRelative {
            get {
                return ResourceManager.GetString("UAEndpointBrowseable_CreateNode_EndpointUrlStringInvalidOrRelative", resourceCulture);
            }
        }
        public static string UAEndpointBrowseable_EndpointUrlStringCannotBeEmpty {
            get {
                return ResourceManager.GetString("UAEndpointBrowseable_EndpointUrlStringCannotBeEmpty", resourceCulture);
            }
        }
    }
}
