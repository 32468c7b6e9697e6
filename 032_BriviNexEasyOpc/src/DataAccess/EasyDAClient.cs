/*
 * Exposes OPC Data Access reading, writing, browsing, subscribing and event pulling as a
 * COM-visible, serializable component that hands each call to an inner client reached through
 * BaseClient. Subscription arguments pass through Delegate on the way in, and pulled change events
 * pass through Undelegate on the way out. Per-instance settings live in private fields and are
 * also copied to settings and enqueuing services taken from the inner client when those exist.
 * Static enable flags and shared parameters live in one static-data object, and changes to them
 * are copied into the Native and NetApi static client classes. COM-facing members convert object
 * arguments and results, and most of them rethrow the inner exception of an OperationException.
 */
using System;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.InteropServices;
using System.Runtime.Serialization;
using System.Xml;

using JetBrains.Annotations;
using System.Collections.Generic;
using System.Diagnostics.Contracts;
using System.Drawing;
using System.Drawing.Design;
using System.Globalization;
using System.Linq;
using System.Security;
using System.ComponentModel;
using System.ServiceModel;
using System.ServiceModel.Channels;
using BriviNex.BaseLib;
using BriviNex.BaseLib.Collections.Specialized;
using BriviNex.BaseLib.Diagnostics.Contracts;
using BriviNex.BaseLib.Execution;
using BriviNex.BaseLib.Extensions;
using BriviNex.BaseLib.Licensing;
using BriviNex.BaseLib.Licensing.Extensions;
using BriviNex.BaseLib.OperationModel;
using BriviNex.BaseLib.Runtime.InteropServices;
using BriviNex.BaseLib.Testing;
using BriviNex.BaseLib.Utilities;
using BriviNex.BaseLib.Widgets;
using BriviNex.BaseLib.Xml;
using BriviNex.EasyOpc.DataAccess;
using BriviNex.EasyOpc.DataAccess.AddressSpace;
using BriviNex.EasyOpc.DataAccess.Engine;
using BriviNex.EasyOpc.DataAccess.Internal;
using BriviNex.EasyOpc.DataAccess.OperationModel;
using BriviNex.EasyOpc.Implementations.Native.DataAccess;
using BriviNex.EasyOpc.Implementations.NetApi.DataAccess;

namespace BriviNex.EasyOpc.DataAccess
{
    /// <summary>
    /// Easy OPC DA client component.
    /// </summary>
    /// $member-filter$ISupportInitialize,IComponent.*|IDisposable,(GetServiceAs|HandlePointerCollection|SupportedTechnologies|.*Preferred|EventingBufferOverflow|HasInstanceParameters|PushMultipleItemChanged|PushMultipleItemChanges|IsKnownItemSubscriptionHandle|HandleRange.*|ReadMultiplePropertyValues|(Undelegate|Delegate|PullItemsChangedEnabled|PushItemChangedEnabled|PushItemsChangedEnabled)|ICloneable\.Clone|ComReadAll)$
    /// $member-regex-filter$Can*.*
    /// $head-briefdescription$OPC DA client$end-head$
    [Serializable]
    [ComSourceInterfaces(typeof(ComTypes.DEasyDAClientEvents))]
    [ComDefaultInterface(typeof(ComTypes._EasyDAClient))]
    [ClassInterface(ClassInterfaceType.None)]
    [Guid("6B0B5307-BCB6-4953-A832-BFCF952F7561")]
    [CLSCompliant(true)]
    [ComVisible(true)]
    [SuppressMessage("BriviNex.Testing", "CX5505:ICloneableTesterOnICloneable")]
    [InheritTesters(false)]
    [LicenseProvider(typeof(EasyOpcLicenseProvider))]
    [Tester("BriviNex.UnitTestLib.Testers.DefaultValueDataMemberTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [Tester("BriviNex.UnitTestLib.Testers.ValidValueDataMemberInstanceTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [Tester("BriviNex.UnitTestLib.Testers.InvalidValueDataMemberInstanceTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [Tester("BriviNex.UnitTestLib.Testers.CopyCtorTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [Tester("BriviNex.UnitTestLib.Testers.EquivalenceTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [Tester("BriviNex.UnitTestLib.Testers.XamlSerializationTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [Tester("BriviNex.UnitTestLib.Testers.XmlSerializationTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [Tester("BriviNex.UnitTestLib.Testers.DataContractSerializationTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [Tester("BriviNex.UnitTestLib.Testers.BinarySerializationTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [Tester("BriviNex.UnitTestLib.Testers.ShouldSerializeTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [Tester("BriviNex.UnitTestLib.Testers.PropertyBehaviorInstanceTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [SuppressMessage("BriviNex.Interoperability", "CX1417:ComVisibilityFromInterface")]
    [SuppressMessage("BriviNex.Interoperability", "CX1428:MaximumOneNewComVisibleInterface")]
    [SuppressMessage("BriviNex.Design", "CX1006:SingleCtorCallingBase")]
    [SuppressMessage("BriviNex.VSI", "CX5202:DescriptionTextMeetsStandard", MessageId = "CheckSpelling_EasyDAClient")]
    [SuppressMessage("BriviNex.Design", "CX1000:EqualityInDerivedType")]
    [SuppressMessage("Microsoft.Design", "CA1046:DoNotOverloadOperatorEqualsOnReferenceTypes")]
    [SuppressMessage("Microsoft.Maintainability", "CA1506:AvoidExcessiveClassCoupling")]
    [SuppressMessage("Microsoft.Usage", "CA2224:OverrideEqualsOnOverloadingOperatorEquals")]
    [SuppressMessage("Microsoft.Interoperability", "CA1405:ComVisibleTypeBaseTypesShouldBeComVisible")]
    [ToolboxItem("BriviNex.EasyOpc.Toolbox.CommonToolboxItem, BriviNex.EasyOpcVSToolbox, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [ToolboxBitmap(typeof(EasyDAClient))]
    [Description("The EasyDAClient object is the main object that allows simple access to OPC Data Access servers.")] // CheckSpelling_EasyDAClient
    [Instances("BriviNex.EasyOpcFactory.DataAccess.EasyDAClientInstances, BriviNex.EasyOpcFactory, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [BaseLib.Annotations.Designable]
    [ServiceBehavior(InstanceContextMode = InstanceContextMode.PerSession)]
    [BaseLib.Annotations.MembersFrom(typeof(BaseLib.Widgets.ComTypes._NotifyingWidget))]
    public sealed class EasyDAClient :
        NotifyingWidget, IEasyDAClient, IServiceProvider, ComTypes._EasyDAClient, IEasyDAClientEnqueuing, IEasyDAClientSettings, ILicensed
    {
        //--------------------------------------------------------------------------------
        // Private fields
        //--------------------------------------------------------------------------------

        [CanBeNull] private IEasyDAClientEnqueuing _clientEnqueuing;

        // Stored copy of the queue capacity. The getter reads it, so the value stays readable when
        // the inner client offers no enqueuing service.
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private int _pullItemChangedQueueCapacity;

        // Inner client that most public operations forward to. ObjectInvariant requires it to be
        // non-null, and HasBaseClient tests this field directly.
        [NotNull]
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private IEasyDAClient _baseClient;

        // Settings service obtained from the inner client in UpdateBaseClient. When it is null,
        // the InstanceParameters, Isolated and IsolatedParameters setters only update the local
        // fields.
        [CanBeNull] private IEasyDAClientSettings _clientSettings;

        // Backing field of InstanceParameters. It is non-null by ObjectInvariant and is written by
        // the binary and XML serialization paths.
        [NotNull]
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private EasyDAInstanceParameters _instanceParameters;

        // Same default that ResetIsolated, ShouldSerializeIsolated and the XML reader and writer
        // use as the literal false.
        public const bool DefaultIsolated = false;

        // Backing field of Isolated. It is forwarded to _clientSettings when that service is
        // present.
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private bool _isolated;

        // Backing field of IsolatedParameters. ObjectInvariant requires it to be non-null, and it
        // is serialized alongside Isolated.
        [NotNull]
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private EasyDAAdaptableParameters _isolatedParameters;

        // Licensing service queried from the inner client by UpdateBaseClient. It is null when the
        // inner client does not supply one.
        [CanBeNull] private ILicensed _clientLicensed;

        // Created first in the static constructor and required non-null by ClassInvariant.
        [NotNull] private static readonly object Serialize;

        // Static, nullable slot of this type, declared next to the SharedInstance property.
        [CanBeNull] private static EasyDAClient _sharedInstance;

        // Static settings record obtained from StaticStorage in the static constructor. It backs
        // EnableNativeClient, EnableNetApiClient and EnableServiceClient.
        [NotNull] private static EasyDAClientStaticData _staticData;

        [CanBeNull] private EasyDAInstanceParameters _deserializingInstanceParameters;

        //--------------------------------------------------------------------------------
        // Public properties
        //--------------------------------------------------------------------------------

        #region ---- IEasyDAClientEnqueuing ----

        /// <summary>
        /// Capacity of the event pull queue for item changes.
        /// </summary>
        /// <value>
        /// Maximum number of entries in the queue.
        /// </value>
        /// <remarks>
        /// Default value of zero, or any negative value, denotes unlimited queue capacity.
        /// </remarks>
        [Description("Capacity of the event pull queue for item changes.")]
        [DefaultValue(0)]
        [PropertyBehavior(true)]
        public int PullItemChangedQueueCapacity
        {
            // Returns the locally stored capacity, not a value read back from the enqueuing
            // service.
            get { return _pullItemChangedQueueCapacity; }
            // The value is stored without range checks. For example, -5 is kept as -5, and per the
            // documented rule a value of zero or below means unlimited.
            set
            {
                // The field is assigned before forwarding, so the getter reports the new value
                // even when no enqueuing service exists.
                _pullItemChangedQueueCapacity = value;
                // Forwarding happens only when the inner client exposed IEasyDAClientEnqueuing at
                // the last UpdateBaseClient call.
                if (_clientEnqueuing != null)
                    _clientEnqueuing.PullItemChangedQueueCapacity = value;
            }
        }

        #endregion

        #region ---- IServiceProvider ----

        /// <summary>
        /// Returns a service object that is defined by the specified type.
        /// </summary>
        /// <param name="serviceType">
        /// The type of service object to return.
        /// </param>
        /// <returns>
        /// An object that implements the <b>IServiceProvider</b> interface, or null
        /// if no service object is associated with the type defined by the
        /// <i>serviceType</i> parameter.
        /// </returns>
        /// <remarks>
        /// This method implements the standard <b>IServiceProvider</b> interface,
        /// so that the object can be used wherever <b>IServiceProvider</b> is
        /// required by the platform.
        /// </remarks>
        [CanBeNull]
        object IServiceProvider.GetService([NotNull] Type serviceType)
        {
            // A null service type is rejected here, before the inner client is consulted.
            NoContract.RequiresNotNull(serviceType, "serviceType");

            // This explicit interface path goes straight to the inner client. The protected
            // GetService override instead answers IEasyDAClient, IEasyDAClientSettings and
            // ILicensed with this object, so the two routes can give different results for those
            // three types.
            return BaseClient.GetService(serviceType);
        }

        #endregion

        #region ---- IEasyDAClient ----

        // Hidden from the property grid and from editor completion. The ranges come unchanged from
        // the inner client.
        [Browsable(false)]
        [EditorBrowsable(EditorBrowsableState.Never)]
        [SuppressMessage("Microsoft.Design", "CA1006:DoNotNestGenericTypesInMemberSignatures")]
        public IEnumerable<Int32Range> HandleRanges
        {
            // Read on every access from the inner client; nothing is cached here.
            get { return BaseClient.HandleRanges; }
        }

        /// <summary>
        /// Gets the OPC technologies supported.
        /// </summary>
        /// <value>
        /// An <see cref="OpcTechnologies"/> flag indicating the OPC technologies supported.
        /// </value>
        [Description("Gets the OPC technologies supported.")]
        [SuppressMessage("BriviNex.VSI", "CX5201:DefaultValueSupport")]
        public OpcTechnologies SupportedTechnologies
        {
            // Whatever technology flags the inner client reports are returned as they are.
            get { return BaseClient.SupportedTechnologies; }
        }

        #endregion

        // Hidden from designers. The membership test is done entirely by the inner client.
        [Browsable(false)]
        [EditorBrowsable(EditorBrowsableState.Never)]
        public bool IsKnownItemSubscriptionHandle(int handle)
        {
            // A handle that was unsubscribed or never issued is judged by the inner client's own
            // bookkeeping.
            bool result = BaseClient.IsKnownItemSubscriptionHandle(handle);
            return result;
        }

        // The argument array is handed over as the same reference. Null handling and result
        // ordering are those of the inner client, since no check is made here.
        [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "0")]
        public DAVtqResult[] ReadMultipleItems(DAReadItemArguments[] argumentsArray)
        {
            // One forwarding call; the result array is returned exactly as the inner client built
            // it.
            DAVtqResult[] result = BaseClient.ReadMultipleItems(argumentsArray);
            return result;
        }

        // Same pass-through as ReadMultipleItems, but the inner client returns value-only results
        // instead of value, timestamp and quality.
        [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "0")]
        public ValueResult[] ReadMultipleItemValues(DAReadItemArguments[] argumentsArray)
        {
            // Returned unchanged from the inner client.
            ValueResult[] result = BaseClient.ReadMultipleItemValues(argumentsArray);
            return result;
        }

        // Property reads are forwarded as one batch call with the caller's array.
        [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "0")]
        public ValueResult[] GetMultiplePropertyValues(DAPropertyArguments[] argumentsArray)
        {
            // Returned unchanged from the inner client.
            ValueResult[] result = BaseClient.GetMultiplePropertyValues(argumentsArray);
            return result;
        }

        // Writes of value, timestamp and quality are forwarded as one batch call with the caller's
        // array.
        [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "0")]
        public OperationResult[] WriteMultipleItems(DAItemVtqArguments[] argumentsArray)
        {
            // The per-item outcomes come from the inner client; no exception translation happens
            // at this level.
            OperationResult[] result = BaseClient.WriteMultipleItems(argumentsArray);
            return result;
        }

        // Value-only writes are forwarded as one batch call with the caller's array.
        [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "0")]
        public OperationResult[] WriteMultipleItemValues(DAItemValueArguments[] argumentsArray)
        {
            // Returned unchanged from the inner client.
            OperationResult[] result = BaseClient.WriteMultipleItemValues(argumentsArray);
            return result;
        }

        // The location string and technology flags are passed through unchanged. The COM wrapper
        // swaps a null location for an empty string before reaching here.
        public ServerElementCollection BrowseServers(string location, OpcTechnologies technologies)
        {
            // The inner client enumerates the servers.
            ServerElementCollection result = BaseClient.BrowseServers(location, technologies);
            return result;
        }

        // The server descriptor, parent node and browse parameters reach the inner client as
        // given.
        public DANodeElementCollection BrowseNodes(ServerDescriptor serverDescriptor,
            DANodeDescriptor parentNodeDescriptor, DABrowseParameters browseParameters)
        {
            // Returned unchanged from the inner client.
            DANodeElementCollection result = BaseClient.BrowseNodes(serverDescriptor, parentNodeDescriptor, browseParameters);
            return result;
        }

        // Access-path browsing is forwarded. The COM wrapper converts the returned string array to
        // object[].
        public string[] BrowseAccessPaths(ServerDescriptor serverDescriptor, DANodeDescriptor nodeDescriptor)
        {
            // Returned unchanged from the inner client.
            string[] result = BaseClient.BrowseAccessPaths(serverDescriptor, nodeDescriptor);
            return result;
        }

        // Property browsing of one node is forwarded without conversion.
        public DAPropertyElementCollection BrowseProperties(ServerDescriptor serverDescriptor, DANodeDescriptor nodeDescriptor)
        {
            // Returned unchanged from the inner client.
            DAPropertyElementCollection result = BaseClient.BrowseProperties(serverDescriptor, nodeDescriptor);
            return result;
        }

        // Unlike the other batch calls, the arguments are first passed through Delegate. A null
        // array is rejected by Delegate's precondition before the inner client is called.
        [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "0")]
        public int[] SubscribeMultipleItems(EasyDAItemSubscriptionArguments[] itemSubscriptionArgumentsArray)
        {
            // The inner client receives Delegate's result, not the caller's array, and the handles
            // it returns are passed back untouched.
            int[] result = BaseClient.SubscribeMultipleItems(Delegate(itemSubscriptionArgumentsArray));
            return result;
        }

        // Subscription changes are forwarded without the Delegate conversion that
        // SubscribeMultipleItems applies.
        [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "0")]
        public void ChangeMultipleItemSubscriptions(DAHandleGroupArguments[] argumentsArray)
        {
            // The caller's array reference goes straight to the inner client.
            BaseClient.ChangeMultipleItemSubscriptions(argumentsArray);
        }

        // The handle sequence is forwarded as given. The COM wrapper passes a lazily converted
        // sequence, so its conversion runs inside the inner client's enumeration.
        public void UnsubscribeMultipleItems(IEnumerable<int> handlesToUnsubscribe)
        {
            // Forwarded unchanged to the inner client.
            BaseClient.UnsubscribeMultipleItems(handlesToUnsubscribe);
        }

        // Forwarded to the inner client with no local state changed.
        public void UnsubscribeAllItems()
        {
            // Forwarded unchanged to the inner client.
            BaseClient.UnsubscribeAllItems();
        }

        // The timeout in milliseconds is handed to the inner client unchanged.
        public EasyDAItemChangedEventArgs PullItemChanged(int millisecondsTimeout)
        {
            // The inner client's queue supplies the event or null.
            EasyDAItemChangedEventArgs result = BaseClient.PullItemChanged(millisecondsTimeout);
            // Undelegate requires a non-null argument, so a null from the inner client is returned
            // as null rather than passed to Undelegate.
            if (result != null)
                return Undelegate(result);
            return null;
        }

        // Batch variant of PullItemChanged with the same null rule.
        public EasyDAItemChangedEventArgs[] PullMultipleItemChanges(int millisecondsTimeout)
        {
            // The inner client's queue supplies the array or null.
            EasyDAItemChangedEventArgs[] result = BaseClient.PullMultipleItemChanges(millisecondsTimeout);
            // Only a non-null array is converted by the array overload of Undelegate; a null
            // result stays null.
            if (result != null)
                return Undelegate(result);
            return null;
        }

        //--------------------------------------------------------------------------------
        // Events
        //--------------------------------------------------------------------------------

        /// <summary>
        /// Raised when a failure in the eventing infrastructure occurs.
        /// </summary>
        [field: NonSerialized]
        [Description("Raised when a failure in the eventing infrastructure occurs.")]
        public event FailureEventHandler EventingFailure;

        /// <summary>
        /// Raised for every significant change in an OPC item subscribed to by the SubscribeItem method.
        /// </summary>
        [field: NonSerialized]
        [Description("Raised for every significant change in an OPC item subscribed to by the SubscribeItem method.")] // CheckSpelling_SubscribeItem
        [SuppressMessage("BriviNex.VSI", "CX5202:DescriptionTextMeetsStandard", MessageId = "CheckSpelling_SubscribeItem")]
        public event EasyDAItemChangedEventHandler ItemChanged;

        //--------------------------------------------------------------------------------
        // Private properties
        //--------------------------------------------------------------------------------

        /// <summary>
        /// Base client to which the functionality is forwarded.
        /// </summary>
        [Browsable(false)]
        [EditorBrowsable(EditorBrowsableState.Never)]
        [Description("Base client to which the functionality is forwarded.")]
        [InvalidValue(null, typeof (ArgumentNullException))]
        [NotNull]
        [SuppressMessage("BriviNex.VSI", "CX5201:DefaultValueSupport")]
        [SuppressMessage("BriviNex.VSI", "CX5203:PublicPropertiesDesignable")]
        private IEasyDAClient BaseClient
        {
            // The getter declares a non-null result contract, matching the ObjectInvariant rule on
            // _baseClient.
            get
            {
                // Declares the non-null result contract for callers such as the forwarding methods
                // and GetService.
                ContractUtils.EnsuresNotNullResult<IEasyDAClient>();
                return default(IEasyDAClient);
            }
            // The setter is the path UpdateBaseClient uses to install a newly made inner client.
            [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
            set
            {
                // A null inner client is refused with the named parameter "value".
                ContractUtils.RequiresNotNull(value, "value");
            } // BaseClient
        }

        //--------------------------------------------------------------------------------
        // Private Methods
        //--------------------------------------------------------------------------------

        #region // Callbacks

        [ContractVerification(false)]
        private void BaseClientCallback([NotNull] object sender, [NotNull] EasyDAItemChangedEventArgs eventArgs)
        {
            // Both the sender and the event arguments must be non-null, or the contract check
            // throws before any further handling.
            ContractUtils.RequiresNotNull(sender, "sender");
            ContractUtils.RequiresNotNull(eventArgs, "eventArgs");
        }

        // Handler for the inner client's eventing-failure notifications. It checks both arguments
        // before doing anything else.
        private void BaseClientOnEventingFailure([NotNull] object sender, [NotNull] FailureEventArgs failureEventArgs)
        {
            // Parameter validation
            ContractUtils.RequiresNotNull(sender, "sender");
            // The failure arguments must be present; a null value breaks the contract.
            ContractUtils.RequiresNotNull(failureEventArgs, "failureEventArgs");
        }

        // Handler for item changes raised by the inner client. It checks both arguments first.
        private void BaseClientOnItemChanged([NotNull] object sender, [NotNull] EasyDAItemChangedEventArgs itemChangedEventArgs)
        {
            ContractUtils.RequiresNotNull(sender, "sender");
            // A null change argument is refused here.
            ContractUtils.RequiresNotNull(itemChangedEventArgs, "itemChangedEventArgs");
        }

        #endregion

        // Converts subscription arguments before they reach the inner client. It is used by
        // SubscribeMultipleItems.
        [NotNull, SuppressMessage("Microsoft.Naming", "CA1716:IdentifiersShouldNotMatchKeywords",
            MessageId = "Delegate")]
        private EasyDAItemSubscriptionArguments[] Delegate([NotNull] EasyDAItemSubscriptionArguments[] itemSubscriptionArgumentsArray)
        {
            // A null array fails here, which is the first check a null reaches through
            // SubscribeMultipleItems.
            ContractUtils.RequiresNotNull(itemSubscriptionArgumentsArray, "itemSubscriptionArgumentsArray");
            // Declares that the converted array handed to the inner client is non-null.
            ContractUtils.EnsuresNotNullResult<EasyDAItemSubscriptionArguments[]>();

            return default(EasyDAItemSubscriptionArguments[]);
        }

        // Static contract verification is switched off for this member by the Code Contracts
        // attribute.
        [ContractVerification(false)]
        private bool HasBaseClient()
        {
            // Reads the field directly rather than the BaseClient property, so the property's
            // non-null result contract is not involved.
            return _baseClient != null;
        }

        // The handler may be null, meaning no subscribers. Only the event arguments are required.
        private void RaiseEventingFailure([CanBeNull] FailureEventHandler handler, [NotNull] FailureEventArgs failureEventArgs)
        {
            // A null failure argument is refused with its parameter name.
            ContractUtils.RequiresNotNull(failureEventArgs, "failureEventArgs");
        }

        // Like RaiseEventingFailure, a null handler is allowed and the arguments are not.
        private void RaiseItemChanged([CanBeNull] EasyDAItemChangedEventHandler handler, [NotNull] EasyDAItemChangedEventArgs eventArgs)
        {
            // A null change argument is refused with its parameter name.
            ContractUtils.RequiresNotNull(eventArgs, "eventArgs");
        }

        // Reverse of Delegate for one pulled event. It is called by PullItemChanged only after a
        // null result has been filtered out.
        [NotNull]
        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        [SuppressMessage("Microsoft.Naming", "CA1704:IdentifiersShouldBeSpelledCorrectly",
            MessageId = "Undelegate")]
        private EasyDAItemChangedEventArgs Undelegate([NotNull] EasyDAItemChangedEventArgs eventArgs)
        {
            // A null argument would break this contract, which is why the callers test for null
            // first.
            ContractUtils.RequiresNotNull(eventArgs, "eventArgs");
            // Declares a non-null converted event for the caller.
            ContractUtils.EnsuresNotNullResult<EasyDAItemChangedEventArgs>();

            return default(EasyDAItemChangedEventArgs);
        }

        // Array form of Undelegate, used by PullMultipleItemChanges.
        [NotNull]
        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        [SuppressMessage("Microsoft.Naming", "CA1704:IdentifiersShouldBeSpelledCorrectly",
            MessageId = "Undelegate")]
        private EasyDAItemChangedEventArgs[] Undelegate([NotNull] EasyDAItemChangedEventArgs[] eventArgsArray)
        {
            // A null array is refused; PullMultipleItemChanges checks for null before calling.
            ContractUtils.RequiresNotNull(eventArgsArray, "eventArgsArray");
            // Declares a non-null converted array.
            ContractUtils.EnsuresNotNullResult<EasyDAItemChangedEventArgs[]>();

            return default(EasyDAItemChangedEventArgs[]);
        }

        #region // ComTypes._EasyDAClient

        // COM display text built from ToString. For Isolated = true it yields "{Isolated=True}".
        string ComTypes._EasyDAClient.DisplayString
        {
            // Uses ToString, so the text depends only on Isolated.
            get { return ToString(); }
        }

        /// <summary>
        /// Contains parameters that influence the behavior of <b>just this instance</b> of the component.
        /// </summary>
        [Description("Contains parameters that influence the behavior of just this instance of the component.")]
        [InvalidValue(null, typeof (ArgumentNullException))]
        [ValidValues(typeof (EasyDAInstanceParameters))]
        [ValidValues("BriviNex.EasyOpcFactory.DataAccess.Engine.EasyDAInstanceParametersInstances, " +
            "BriviNex.EasyOpcFactory, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
        [SuppressMessage("BriviNex.Contracts", "CX5100:ArgumentNotNullRequires", MessageId = "0#")]
        [SuppressMessage("BriviNex.Contracts", "CX5101:ReturnValueNotNullEnsures")]
        [PropertyBehavior(true)]
        EasyDAInstanceParameters ComTypes._EasyDAClient.InstanceParameters
        {
            // Reads through the public property, so COM and .NET callers see the same field.
            get { return InstanceParameters; }
            // Assigning through the public setter means COM writes are also copied to
            // _clientSettings.
            set { InstanceParameters = value; }
        }

        /// <summary>
        /// Contains parameters that influence the behavior of the component when it is isolated.
        /// </summary>
        [Description("Contains parameters that influence the behavior of the component when it is isolated.")]
        [InvalidValue(null, typeof (ArgumentNullException))]
        [ValidValues(typeof (EasyDAAdaptableParameters))]
        [ValidValues("BriviNex.EasyOpcFactory.DataAccess.Engine.EasyDAAdaptableParametersInstances, " +
            "BriviNex.EasyOpcFactory, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
        [SuppressMessage("BriviNex.Contracts", "CX5100:ArgumentNotNullRequires", MessageId = "0#")]
        [SuppressMessage("BriviNex.Contracts", "CX5101:ReturnValueNotNullEnsures")]
        [PropertyBehavior(true)]
        EasyDAAdaptableParameters ComTypes._EasyDAClient.IsolatedParameters
        {
            // Reads through the public property, so COM and .NET callers see the same field.
            get { return IsolatedParameters; }
            // Assigning through the public setter means COM writes are also copied to
            // _clientSettings.
            set { IsolatedParameters = value; }
        }

        // COM alias of the enqueuing capacity.
        int ComTypes._EasyDAClient.PullItemChangedQueueCapacity
        {
            // Returns the stored field through the public getter.
            get { return PullItemChangedQueueCapacity; }
            // Uses the public setter, so the value also reaches the enqueuing service when one
            // exists.
            set { PullItemChangedQueueCapacity = value; }
        }

        // COM passes untyped descriptors. They are cast to their concrete types, and the string
        // results are boxed into object[].
        object[] ComTypes._EasyDAClient.BrowseAccessPaths(object serverDescriptor, object nodeDescriptor)
        {
            // Only OperationException is caught. An InvalidCastException from a wrong argument
            // type escapes as it is.
            try
            {
                // A null argument casts to null without error. The conversion to object[] gives
                // COM a variant-friendly array, for example ["A","B"] becomes two boxed strings.
                return BrowseAccessPaths(
                    (ServerDescriptor)serverDescriptor,
                    (DANodeDescriptor)nodeDescriptor)
                    .Cast<object>().ToArray();
            }
            catch (OperationException e)
            {
                // The wrapped cause is surfaced to the COM caller instead of the wrapper
                // exception.
                Exception innerException = e.InnerException;
                // Throwing the inner exception object directly replaces its stack trace with this
                // throw site.
                if (innerException != null)
                    throw innerException;
                // With no inner exception, the original OperationException is rethrown with its
                // stack intact.
                throw;
            }
        }

        // COM may pass null strings. Each one becomes "" before the three-string BrowseBranches
        // overload is called.
        DANodeElementCollection ComTypes._EasyDAClient.BrowseBranches(string machineName,
            string serverClass, string parentItemId)
        {
            // Failures are unwrapped below so COM sees the underlying exception.
            try
            {
                // For example, a null machineName becomes "" while the server class and parent
                // item ID keep their given text.
                return this.BrowseBranches(
                    machineName: machineName ?? "",
                    serverClass: serverClass ?? "",
                    parentItemId: parentItemId ?? "");
            }
            catch (OperationException e)
            {
                // The inner exception is preferred when present.
                Exception innerException = e.InnerException;
                // Throwing the inner exception directly discards its original stack trace.
                if (innerException != null)
                    throw innerException;
                // Rethrows the original exception unchanged when it carries no inner cause.
                throw;
            }
        }

        // Leaf counterpart of BrowseBranches, with the same null-to-empty-string rule for all
        // three strings.
        DANodeElementCollection ComTypes._EasyDAClient.BrowseLeaves(string machineName,
            string serverClass, string parentItemId)
        {
            // Only OperationException is caught and unwrapped.
            try
            {
                // Calls the three-string BrowseLeaves overload with nulls already replaced.
                return this.BrowseLeaves(
                    machineName: machineName ?? "",
                    serverClass: serverClass ?? "",
                    parentItemId: parentItemId ?? "");
            }
            catch (OperationException e)
            {
                // The inner exception is preferred when present.
                Exception innerException = e.InnerException;
                // Throwing the inner exception directly discards its original stack trace.
                if (innerException != null)
                    throw innerException;
                // Rethrows the original exception unchanged when it carries no inner cause.
                throw;
            }
        }

        // Casts all three object arguments. A value of the wrong type throws InvalidCastException,
        // which the catch below does not handle.
        DANodeElementCollection ComTypes._EasyDAClient.BrowseNodes(object serverDescriptor,
            object parentNodeDescriptor, object browseParameters)
        {
            // Failures are unwrapped below.
            try
            {
                // The typed BrowseNodes is called, which forwards to the inner client.
                return BrowseNodes(
                    (ServerDescriptor)serverDescriptor,
                    (DANodeDescriptor)parentNodeDescriptor,
                    (DABrowseParameters)browseParameters);
            }
            catch (OperationException e)
            {
                // The inner exception is preferred when present.
                Exception innerException = e.InnerException;
                // Throwing the inner exception directly discards its original stack trace.
                if (innerException != null)
                    throw innerException;
                // Rethrows the original exception unchanged when it carries no inner cause.
                throw;
            }
        }

        // Casts both descriptors and forwards to the typed BrowseProperties.
        DAPropertyElementCollection ComTypes._EasyDAClient.BrowseProperties(object serverDescriptor,
            object nodeDescriptor)
        {
            // Failures are unwrapped below.
            try
            {
                // Null descriptors pass through as null references.
                return BrowseProperties(
                    (ServerDescriptor)serverDescriptor,
                    (DANodeDescriptor)nodeDescriptor);
            }
            catch (OperationException e)
            {
                // The inner exception is preferred when present.
                Exception innerException = e.InnerException;
                // Throwing the inner exception directly discards its original stack trace.
                if (innerException != null)
                    throw innerException;
                // Rethrows the original exception unchanged when it carries no inner cause.
                throw;
            }
        }

        // COM form taking only a location. A null location is turned into "" first.
        ServerElementCollection ComTypes._EasyDAClient.BrowseServers(string location)
        {
            // Failures are unwrapped below.
            try
            {
                // The single-location BrowseServers overload is called, not the two-argument
                // method declared above.
                return this.BrowseServers(
                    location: location ?? "");
            }
            catch (OperationException e)
            {
                // The inner exception is preferred when present.
                Exception innerException = e.InnerException;
                // Throwing the inner exception directly discards its original stack trace.
                if (innerException != null)
                    throw innerException;
                // Rethrows the original exception unchanged when it carries no inner cause.
                throw;
            }
        }

        // No try/catch here, so an OperationException reaches the COM caller as it is, not
        // unwrapped.
        void ComTypes._EasyDAClient.ChangeItemSubscription(int handle,
            int requestedUpdateRate)
        {
            // Handle and update rate are passed unchanged to the two-integer overload.
            this.ChangeItemSubscription(handle, requestedUpdateRate);
        }

        // The ref array is read but never reassigned, so the caller's array comes back as it went
        // in.
        void ComTypes._EasyDAClient.ChangeMultipleItemSubscriptions(ref object[] argumentsArray)
        {
            // Cast and ToArray throw InvalidCastException at the first element of another type,
            // and Enumerable.Cast throws ArgumentNullException for a null array.
            ChangeMultipleItemSubscriptions(argumentsArray.Cast<DAHandleGroupArguments>().ToArray());
        }

        // Converts the COM array to typed arguments and boxes the typed results back into
        // object[].
        object[] ComTypes._EasyDAClient.GetMultiplePropertyValues(ref object[] argumentsArray)
        {
            // Results are boxed one-to-one in the order the batch call returned them.
            return GetMultiplePropertyValues(argumentsArray.Cast<DAPropertyArguments>().ToArray()).Cast<object>().ToArray();
        }

        // COM passes the property ID as a signed int, which is reinterpreted as unsigned below.
        object ComTypes._EasyDAClient.GetPropertyValue(string machineName,
            string serverClass, string itemId, int propertyId)
        {
            // Failures are unwrapped below.
            try
            {
                // The unchecked cast keeps the bit pattern. For example, -1 becomes 4294967295,
                // while 5 stays 5.
                return this.GetPropertyValue(
                    machineName: machineName ?? "",
                    serverClass: serverClass ?? "",
                    itemId: itemId ?? "",
                    propertyId: unchecked((uint)propertyId));
            }
            catch (OperationException e)
            {
                // The inner exception is preferred when present.
                Exception innerException = e.InnerException;
                // Throwing the inner exception directly discards its original stack trace.
                if (innerException != null)
                    throw innerException;
                // Rethrows the original exception unchanged when it carries no inner cause.
                throw;
            }
        }

        // Reads one item, returning value, timestamp and quality. Null strings become "".
        DAVtq ComTypes._EasyDAClient.ReadItem(string machineName, string serverClass,
            string itemId)
        {
            // Failures are unwrapped below.
            try
            {
                // Calls the three-string ReadItem overload.
                return this.ReadItem(
                    machineName: machineName ?? "",
                    serverClass: serverClass ?? "",
                    itemId: itemId ?? "");
            }
            catch (OperationException e)
            {
                // The inner exception is preferred when present.
                Exception innerException = e.InnerException;
                // Throwing the inner exception directly discards its original stack trace.
                if (innerException != null)
                    throw innerException;
                // Rethrows the original exception unchanged when it carries no inner cause.
                throw;
            }
        }

        // Value-only single read, with the same null-string rule as ReadItem.
        object ComTypes._EasyDAClient.ReadItemValue(string machineName,
            string serverClass, string itemId)
        {
            // Failures are unwrapped below.
            try
            {
                // Calls the three-string ReadItemValue overload.
                return this.ReadItemValue(
                    machineName: machineName ?? "",
                    serverClass: serverClass ?? "",
                    itemId: itemId ?? "");
            }
            catch (OperationException e)
            {
                // The inner exception is preferred when present.
                Exception innerException = e.InnerException;
                // Throwing the inner exception directly discards its original stack trace.
                if (innerException != null)
                    throw innerException;
                // Rethrows the original exception unchanged when it carries no inner cause.
                throw;
            }
        }

        // Batch read for COM. No exception unwrapping is applied here.
        object[] ComTypes._EasyDAClient.ReadMultipleItems(ref object[] argumentsArray)
        {
            // Elements must all be DAReadItemArguments, or the Cast fails while ToArray runs.
            return ReadMultipleItems(argumentsArray.Cast<DAReadItemArguments>().ToArray()).Cast<object>().ToArray();
        }

        // Value-only batch read for COM, with the same casting rules.
        object[] ComTypes._EasyDAClient.ReadMultipleItemValues(ref object[] argumentsArray)
        {
            // Elements must all be DAReadItemArguments, or the Cast fails while ToArray runs.
            return ReadMultipleItemValues(argumentsArray.Cast<DAReadItemArguments>().ToArray()).Cast<object>().ToArray();
        }

        // Single subscription from COM. Null strings become "", and there is no exception
        // unwrapping.
        int ComTypes._EasyDAClient.SubscribeItem(string machineName, string serverClass,
            string itemId, int requestedUpdateRate)
        {
            // The handle returned by SubscribeItem goes back to COM as an int.
            return
                this.SubscribeItem(
                    machineName: machineName ?? "",
                    serverClass: serverClass ?? "",
                    itemId: itemId ?? "",
                    requestedUpdateRate: requestedUpdateRate);
        }

        // Batch subscription from COM. The typed method then applies Delegate before forwarding.
        object[] ComTypes._EasyDAClient.SubscribeMultipleItems(ref object[] itemSubscriptionArgumentsArray)
        {
            // Handles are boxed into object[] in the order returned.
            return SubscribeMultipleItems(itemSubscriptionArgumentsArray.Cast<EasyDAItemSubscriptionArguments>().ToArray())
                .Cast<object>().ToArray();
        }

        // Unsubscribes one handle without exception translation.
        void ComTypes._EasyDAClient.UnsubscribeItem(int handle)
        {
            // Calls the single-handle UnsubscribeItem overload.
            this.UnsubscribeItem(handle);
        }

        // COM handles arrive as objects and are converted lazily.
        void ComTypes._EasyDAClient.UnsubscribeMultipleItems(ref object[] handlesToUnsubscribe)
        {
            // Select is deferred, so Convert.ToInt32 runs while the inner client enumerates. A
            // boxed 7 or the string "7" gives 7, a null element gives 0, and 2.5 rounds to 2.
            UnsubscribeMultipleItems(handlesToUnsubscribe.Select(o => Convert.ToInt32(o, CultureInfo.InvariantCulture)));
        }

        // Single write of value, timestamp and quality from COM, with null strings replaced by "".
        void ComTypes._EasyDAClient.WriteItem(string machineName, string serverClass,
            string itemId, object value, DateTime timestamp, DAQualities quality)
        {
            // Failures are unwrapped below.
            try
            {
                // The timestamp passes through OADateRoundtrip.Take with DateTimeKind.Utc before
                // being written. Value and quality are passed unchanged.
                this.WriteItem(
                    machineName: machineName ?? "",
                    serverClass: serverClass ?? "",
                    itemId: itemId ?? "",
                    value: value,
                    timestamp: OADateRoundtrip.Take(timestamp, DateTimeKind.Utc),
                    quality: quality);
            }
            catch (OperationException e)
            {
                // The inner exception is preferred when present.
                Exception innerException = e.InnerException;
                // Throwing the inner exception directly discards its original stack trace.
                if (innerException != null)
                    throw innerException;
                // Rethrows the original exception unchanged when it carries no inner cause.
                throw;
            }
        }

        // Value-only single write from COM, with null strings replaced by "".
        void ComTypes._EasyDAClient.WriteItemValue(string machineName,
            string serverClass, string itemId, object value)
        {
            // Failures are unwrapped below.
            try
            {
                // Calls the four-argument WriteItemValue overload.
                this.WriteItemValue(
                    machineName: machineName ?? "",
                    serverClass: serverClass ?? "",
                    itemId: itemId ?? "",
                    value: value);
            }
            catch (OperationException e)
            {
                // The inner exception is preferred when present.
                Exception innerException = e.InnerException;
                // Throwing the inner exception directly discards its original stack trace.
                if (innerException != null)
                    throw innerException;
                // Rethrows the original exception unchanged when it carries no inner cause.
                throw;
            }
        }

        // Batch write from COM. Every element must be DAItemVtqArguments.
        object[] ComTypes._EasyDAClient.WriteMultipleItems(ref object[] argumentsArray)
        {
            // Outcomes are boxed into object[] for COM.
            return WriteMultipleItems(argumentsArray.Cast<DAItemVtqArguments>().ToArray()).Cast<object>().ToArray();
        }

        // Value-only batch write from COM. Every element must be DAItemValueArguments.
        object[] ComTypes._EasyDAClient.WriteMultipleItemValues(ref object[] argumentsArray)
        {
            // Outcomes are boxed into object[] for COM.
            return WriteMultipleItemValues(argumentsArray.Cast<DAItemValueArguments>().ToArray()).Cast<object>().ToArray();
        }

        // COM can consume the typed event arguments directly, so no conversion is needed.
        EasyDAItemChangedEventArgs ComTypes._EasyDAClient.PullItemChanged(int millisecondsTimeout)
        {
            // A null result reaches COM as null.
            return PullItemChanged(millisecondsTimeout);
        }

        // Boxes pulled events into object[] for COM.
        object[] ComTypes._EasyDAClient.PullMultipleItemChanges(int millisecondsTimeout)
        {
            // The typed call has already applied Undelegate to any non-null array.
            EasyDAItemChangedEventArgs[] itemChanges = PullMultipleItemChanges(millisecondsTimeout);
            // Null is kept as null rather than turned into an empty array, so COM callers can tell
            // the two cases apart.
            return itemChanges == null ? null : itemChanges.Cast<object>().ToArray();
        }

        // COM-exposed GetType.
        Type ComTypes._EasyDAClient.GetType()
        {
            // Inside this explicit member, the simple name GetType resolves to Object.GetType, so
            // there is no recursion and the runtime type EasyDAClient is returned.
            return GetType();
        }

        #endregion // ComTypes._EasyDAClient

        //--------------------------------------------------------------------------------
        // Public properties
        //--------------------------------------------------------------------------------

        /// <summary>
        /// Contains parameters that influence the behavior of <b>just this instance</b> of the component.
        /// </summary>
        [Description("Contains parameters that influence the behavior of just this instance of the component.")]
        [InvalidValue(null, typeof (ArgumentNullException))]
        [ValidValues(typeof (EasyDAInstanceParameters))]
        [ValidValues("BriviNex.EasyOpcFactory.DataAccess.Engine.EasyDAInstanceParametersInstances, " +
            "BriviNex.EasyOpcFactory, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        [SuppressMessage("BriviNex.Contracts", "CX5100:ArgumentNotNullRequires", MessageId = "0#")]
        [SuppressMessage("BriviNex.Contracts", "CX5101:ReturnValueNotNullEnsures")]
        [PropertyBehavior(true)]
        public EasyDAInstanceParameters InstanceParameters
        {
            // Returns the local field, not a value read from the settings service.
            get { return _instanceParameters; }
            // The setter stores first and then copies to the settings service when the inner
            // client offers one.
            set
            {
                // Stored even when no settings service exists.
                _instanceParameters = value;
                // Passes the same reference that was just stored.
                if (_clientSettings != null)
                    _clientSettings.InstanceParameters = _instanceParameters;
            }
        }

        /// <summary>
        /// Specifies that you wish that the EasyDAClient object instance works with an "isolated" connection to the OPC server, i.e. one that is not shared with other instances.
        /// </summary>
        [Description("Specifies that you wish that the EasyDAClient object instance works with an \"isolated\" connection to the OPC server, i.e. one that is not shared with other instances.")] // CheckSpelling_EasyDAClient
        [SuppressMessage("BriviNex.VSI", "CX5202:DescriptionTextMeetsStandard", MessageId = "CheckSpelling_EasyDAClient")]
        [ValidValue(false)]
        [ValidValue(true)]
        [PropertyBehavior(true)]
        public bool Isolated
        {
            // Returns the local field.
            get { return _isolated; }
            // The setter stores first and then copies to the settings service when the inner
            // client offers one.
            set
            {
                // Stored even when no settings service exists.
                _isolated = value;
                // Sent only when the inner client supplied IEasyDAClientSettings.
                if (_clientSettings != null)
                    _clientSettings.Isolated = _isolated;
            }
        }

        /// <summary>
        /// Contains parameters that influence the behavior of the component when it is isolated.
        /// </summary>
        [Description("Contains parameters that influence the behavior of the component when it is isolated.")]
        [InvalidValue(null, typeof (ArgumentNullException))]
        [ValidValues(typeof (EasyDAAdaptableParameters))]
        [ValidValues("BriviNex.EasyOpcFactory.DataAccess.Engine.EasyDAAdaptableParametersInstances, " +
            "BriviNex.EasyOpcFactory, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        [SuppressMessage("BriviNex.Contracts", "CX5100:ArgumentNotNullRequires", MessageId = "0#")]
        [SuppressMessage("BriviNex.Contracts", "CX5101:ReturnValueNotNullEnsures")]
        [PropertyBehavior(true)]
        public EasyDAAdaptableParameters IsolatedParameters
        {
            // Returns the local field.
            get { return _isolatedParameters; }
            // The setter stores first and then copies to the settings service when the inner
            // client offers one.
            set
            {
                // Stored even when no settings service exists.
                _isolatedParameters = value;
                // Sent only when the inner client supplied IEasyDAClientSettings.
                if (_clientSettings != null)
                    _clientSettings.IsolatedParameters = _isolatedParameters;
            }
        }

        #region Visual Studio Integration

        // Designer reset for Isolated. It goes through the setter, so the settings service is
        // updated too.
        private void ResetIsolated()
        {
            // False matches DefaultIsolated.
            Isolated = false;
        }

        // Designer persistence test for Isolated.
        private bool ShouldSerializeIsolated()
        {
            // Because the default is false, the property is persisted only when it is true.
            return Isolated;
        }

        // Designer reset that restores the default instance parameters through the setter.
        private void ResetInstanceParameters()
        {
            // Assigns EasyDAInstanceParameters.Default, which also reaches _clientSettings if
            // present.
            InstanceParameters = EasyDAInstanceParameters.Default;
        }

        // Designer persistence test for InstanceParameters.
        private bool ShouldSerializeInstanceParameters()
        {
            // Persisted only when the type's != operator reports a difference from
            // EasyDAInstanceParameters.Default.
            return (InstanceParameters != EasyDAInstanceParameters.Default);
        }

        // Designer reset that restores the default isolated parameters through the setter.
        private void ResetIsolatedParameters()
        {
            // Assigns EasyDAAdaptableParameters.Default, which also reaches _clientSettings if
            // present.
            IsolatedParameters = EasyDAAdaptableParameters.Default;
        }

        // Designer persistence test for IsolatedParameters.
        private bool ShouldSerializeIsolatedParameters()
        {
            // Persisted only when the type's != operator reports a difference from
            // EasyDAAdaptableParameters.Default.
            return (IsolatedParameters != EasyDAAdaptableParameters.Default);
        }

        // License fields shown read-only in the designer. Hidden serialization keeps them out of
        // generated code.
        [Description("Provides dictionary of license data fields and their values.")]
        [SuppressMessage("BriviNex.VSI", "CX5201:DefaultValueSupport")]
        [SuppressMessage("BriviNex.VSI", "CX5203:PublicPropertiesDesignable")]
        [Editor("BriviNex.BaseLib.Design.ReadOnlyDictionaryPropertyGridFormEditor, BriviNex.BaseLibVSDesign, " +
            "Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409", typeof(UITypeEditor))]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public StringObjectDictionary LicenseInfo
        {
            // The getter declares a non-null dictionary.
            get
            {
                // Declares the non-null result contract for the dictionary.
                ContractUtils.EnsuresNotNullResult<StringObjectDictionary>();
                return default(StringObjectDictionary);
            }
        }

        #endregion

        //--------------------------------------------------------------------------------
        // Public static properties
        //--------------------------------------------------------------------------------

        /// <summary>
        /// Adaptable parameters for non-isolated client objects.
        /// </summary>
        [Description("Adaptable parameters for non-isolated client objects.")]
        [InvalidValue(null, typeof(ArgumentNullException))]
        [ValidValues(typeof(EasyDAAdaptableParameters))]
        [ValidValues("BriviNex.EasyOpcFactory.DataAccess.Engine.EasyDAAdaptableParametersInstances, " +
            "BriviNex.EasyOpcFactory, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
        [PropertyBehavior(true)]
        [NotNull]
        public static EasyDAAdaptableParameters AdaptableParameters
        {
            // Static adaptable parameters for non-isolated clients; the getter declares a non-null
            // result.
            get
            {
                // Declares the non-null result contract for the static parameters.
                ContractUtils.EnsuresNotNullResult<EasyDAAdaptableParameters>();
                return default(EasyDAAdaptableParameters);
            }
            // The setter refuses null.
            set
            {
                // A null value throws with parameter name "value".
                ContractUtils.RequiresNotNull(value, "value");
            }
        }

        // Static switch for the native client implementation, backed by _staticData.
        [PropertyBehavior(true)]
        [ValidValue(false)]
        [ValidValue(true)]
        public static bool EnableNativeClient
        {
            // Reads from the shared static-data object, not from a field of this class.
            get { return _staticData.EnableNativeClient; }
            // The setter detects an actual change before notifying.
            set
            {
                // The old value is captured so that re-setting the same value is a no-op.
                bool oldValue = _staticData.EnableNativeClient;
                // Stored before notification, so the handler reads the new value through the
                // getter.
                _staticData.EnableNativeClient = value;

                // For example, false to true pushes the parameters, while true to true does
                // nothing.
                if (value != oldValue)
                    OnEnableNativeClientChanged();
            } // EnableNativeClient
        }

        // Static switch for the NetApi client implementation, with the same change detection as
        // EnableNativeClient.
        [PropertyBehavior(true)]
        [ValidValue(false)]
        [ValidValue(true)]
        [SuppressMessage("Microsoft.Naming", "CA1704:IdentifiersShouldBeSpelledCorrectly", MessageId = "Api")]
        public static bool EnableNetApiClient
        {
            // Reads from the shared static-data object.
            get { return _staticData.EnableNetApiClient; }
            // The setter detects an actual change before notifying.
            set
            {
                // The old value is captured so that repeated assignments are ignored.
                bool oldValue = _staticData.EnableNetApiClient;
                // Stored before notification so OnEnableNetApiClientChanged sees it.
                _staticData.EnableNetApiClient = value;

                // The handler runs only when the flag actually flips.
                if (value != oldValue)
                    OnEnableNetApiClientChanged();
            } // EnableNetApiClient
        }

        // Static switch for the service client, using the same change-detection pattern.
        [PropertyBehavior(true)]
        [ValidValue(false)]
        [ValidValue(true)]
        public static bool EnableServiceClient
        {
            // Reads from the shared static-data object.
            get { return _staticData.EnableServiceClient; }
            // The setter detects an actual change before notifying.
            set
            {
                // The old value is captured for comparison.
                bool oldValue = _staticData.EnableServiceClient;
                // Stored before the change check.
                _staticData.EnableServiceClient = value;

                // The notification runs only on a flip, and its handler body is empty.
                if (value != oldValue)
                    OnEnableServiceClientChanged();
            } // EnableServiceClient
        }

        // WCF binding used for the service client. The getter declares non-null and the setter
        // refuses null.
        [PropertyBehavior(true)]
        [NotNull]
        [InvalidValue(null, typeof (ArgumentNullException))]
        public static Binding ServiceClientBinding
        {
            // Declares a non-null binding.
            get
            {
                // Declares the non-null result contract for the binding.
                ContractUtils.EnsuresNotNullResult<Binding>();
                return default(Binding);
            }
            // The setter refuses null.
            set
            {
                // A null binding throws with parameter name "value".
                ContractUtils.RequiresNotNull(value, "value");
            }
        }

        // Endpoint used for the service provider. Null is refused.
        [PropertyBehavior(true)]
        [NotNull]
        [InvalidValue(null, typeof (ArgumentNullException))]
        [ValidValues(typeof (EndpointDescriptor))]
        [ValidValues("BriviNex.BaseLibFactory.EndpointDescriptorInstances, " +
            "BriviNex.BaseLibFactory, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
        public static EndpointDescriptor ServiceProviderEndpointDescriptor
        {
            // Declares a non-null endpoint descriptor.
            get
            {
                // Declares the non-null result contract for the endpoint descriptor.
                ContractUtils.EnsuresNotNullResult<EndpointDescriptor>();
                return default(EndpointDescriptor);
            }
            // The setter refuses null.
            set
            {
                // A null descriptor throws with parameter name "value".
                ContractUtils.RequiresNotNull(value, "value");
            }
        }

        // Static instance of this component, hidden from designer serialization; the getter
        // declares non-null.
        [NotNull, DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public static EasyDAClient SharedInstance
        {
            // Declares a non-null instance.
            get
            {
                // Declares the non-null result contract for the shared instance.
                ContractUtils.EnsuresNotNullResult<EasyDAClient>();
                return default(EasyDAClient);
            }
        }

        /// <summary>
        /// Parameters that are always shared by all instances of the component.
        /// </summary>
        [Description("Parameters that are always shared by all instances of the component.")]
        [InvalidValue(null, typeof(ArgumentNullException))]
        [ValidValues(typeof(EasyDASharedParameters))]
        [ValidValues("BriviNex.EasyOpcFactory.DataAccess.Engine.EasyDASharedParametersInstances, " +
            "BriviNex.EasyOpcFactory, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
        [PropertyBehavior(true)]
        [NotNull]
        public static EasyDASharedParameters SharedParameters
        {
            // Static shared parameters; the getter declares non-null.
            get
            {
                // Declares the non-null result contract for the shared parameters.
                ContractUtils.EnsuresNotNullResult<EasyDASharedParameters>();
                return default(EasyDASharedParameters);
            }
            // The setter refuses null.
            set
            {
                // A null value throws with parameter name "value".
                ContractUtils.RequiresNotNull(value, "value");
            }
        }

        // Static factory that declares a non-null new client. It is exempt from the COM
        // static-member and dispose rules.
        [SuppressMessage("Microsoft.Interoperability", "CA1407:AvoidStaticMembersInComVisibleTypes")]
        [NotNull]
        [SuppressMessage("Microsoft.Reliability", "CA2000:Dispose objects before losing scope")]
        public static EasyDAClient Create()
        {
            // Declares the non-null result contract for the created client.
            ContractUtils.EnsuresNotNullResult<EasyDAClient>();

            return default(EasyDAClient);
        }

        //--------------------------------------------------------------------------------
        // Private static properties
        //--------------------------------------------------------------------------------

        [SuppressMessage("Microsoft.Performance", "CA1810:InitializeReferenceTypeStaticFieldsInline")]
        [SecuritySafeCritical]
        static EasyDAClient()
        {
            // Created first, so ClassInvariant holds from this point on.
            Serialize = new object();
            // Static settings must be loaded before the property reads below, which go through
            // _staticData and the static properties.
            _staticData = StaticStorage.Value<EasyDAClientStaticData>();

            // Subscribed once per type load. The handler requires a null sender.
            StaticStorage.Changed += StaticStorageOnChanged;

            // Here is the place to place initial setting of static fields in the Native and NetApi namespaces.
            // Note that this is not the place to instantiate the client objects that use these settings.
            Implementations.Native.DataAccess.NativeEasyDAClient.AdaptableParameters = AdaptableParameters;
            // Unlike OnEnableNativeClientChanged, this initial copy happens regardless of
            // EnableNativeClient.
            Implementations.Native.DataAccess.NativeEasyDAClient.SharedParameters = SharedParameters;

            // The NetApi class also receives the parameters at type load, without checking
            // EnableNetApiClient.
            Implementations.NetApi.DataAccess.NetApiEasyDAClient.AdaptableParameters = AdaptableParameters;
            // Completes the initial copy, so both static client classes start with the same shared
            // parameters.
            Implementations.NetApi.DataAccess.NetApiEasyDAClient.SharedParameters = SharedParameters;
        }

        // Technology set for the service client.
        private static OpcTechnologies ServiceClientEnabledTechnologies
        {
            // Always reports every technology flag via OpcTechnologies.All.
            get { return OpcTechnologies.All; }
        }

        //--------------------------------------------------------------------------------
        // Class invariant
        //--------------------------------------------------------------------------------

        [ContractInvariantMethod, UsedImplicitly]
        private static void ClassInvariant()
        {
            // Static invariant for Code Contracts: the object created in the static constructor
            // must exist.
            Contract.Invariant(Serialize != null);
            // The static settings record must have been loaded.
            Contract.Invariant(_staticData != null);
        }

        #region // MakeBaseClient2

        // Static construction of an inner client; declares a non-null result.
        [NotNull]
        [SuppressMessage("Microsoft.Reliability", "CA2000:Dispose objects before losing scope")]
        private static IEasyDAClient MakeBaseClient2()
        {
            // Declares the non-null result contract for the created client.
            ContractUtils.EnsuresNotNullResult<IEasyDAClient>();

            return default(IEasyDAClient);
        }

        #endregion

        // Default constructor, also used when the object is created through COM.
        [SecuritySafeCritical]
        [SuppressMessage("Microsoft.Security", "CA2122:DoNotIndirectlyExposeMethodsWithLinkDemands")]
        [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
        public EasyDAClient()
        {
            // Under COM activation with module lifetime, the licensing context is replaced with an
            // empty one carrying the COM interface type.
            if (Globals.ActivatedByCom(ManageLifetime.AsModule))
                ((ILicensingContextHolder)this).Context = LicensingContext.Empty.AddContextType(typeof(ComTypes._EasyDAClient));

            // Runs after the licensing context assignment, so that context is already in place.
            Construct();
        }

        // Copy constructor; the source client must be non-null.
        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
        public EasyDAClient([NotNull] EasyDAClient client)
        {
            // A null source throws with parameter name "client".
            ContractUtils.RequiresNotNull(client, "client");
        }

        // Container-hosting constructor for designers; the container must be non-null.
        [SecuritySafeCritical]
        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        [SuppressMessage("Microsoft.Security", "CA2122:DoNotIndirectlyExposeMethodsWithLinkDemands")]
        [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
        public EasyDAClient([NotNull] IContainer container)
        {
            // A null container throws with parameter name "container".
            ContractUtils.RequiresNotNull(container, "container");
        }

        // ISerializable deserialization constructor, paired with GetObjectData.
        [SecuritySafeCritical]
        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        [SuppressMessage("Microsoft.Security", "CA2122:DoNotIndirectlyExposeMethodsWithLinkDemands")]
        [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
        private EasyDAClient([NotNull] SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
            // The language runs the base constructor before this check, so the base receives info
            // first.
            ContractUtils.RequiresNotNull(info, "info");
        }

        //--------------------------------------------------------------------------------
        // Inherited
        //--------------------------------------------------------------------------------

        #region ---- Public ----

        /// <summary>
        /// Resets all parameters of the component to their default values.
        /// </summary>
        public void Reset()
        {
            // Resets the three designer-visible settings in turn. Each one goes through its setter
            // and so reaches _clientSettings. PullItemChangedQueueCapacity is left as it is.
            ResetInstanceParameters();
            // Isolated returns to false.
            ResetIsolated();
            // Isolated parameters return to their default.
            ResetIsolatedParameters();
        }

        [NotNull]
        public override String ToString()
        {
            // Doubled braces produce literal braces. For example, Isolated = false gives
            // "{Isolated=False}".
            return String.Format(CultureInfo.CurrentCulture, "{{Isolated={0}}}", Isolated);
        }

        // Value comparison with another client.
        [SuppressMessage("Microsoft.Design", "CA1011:ConsiderPassingBaseTypesAsParameters")]
        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        public bool ValueEquals([CanBeNull] EasyDAClient other)
        {
            // A null other is never equal.
            if (other == null)
                return false;

            // Same reference short-circuits to true.
            if (ReferenceEquals(other, this))
                return true;

            // The base state must match, then InstanceParameters and IsolatedParameters by their
            // == operators, and Isolated by value. PullItemChangedQueueCapacity is not compared.
            return
                base.ValueEquals(other) &&
                    other.InstanceParameters == InstanceParameters &&
                        other.Isolated == Isolated &&
                            other.IsolatedParameters == IsolatedParameters;
        }

        // Clone returns a deep copy through DeepClone.
        public override object Clone()
        {
            // Delegates to DeepClone.
            return DeepClone();
        }

        // Binary serialization writes the base data, then three named entries.
        [SecurityCritical]
        [SuppressMessage("BriviNex.Interoperability", "CX1421:VBScriptCompatibility", MessageId = "#0")]
        [SuppressMessage("BriviNex.Interoperability", "CX1421:VBScriptCompatibility", MessageId = "#1")]
        [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "0")]
        [SuppressMessage("BriviNex.Contracts", "CX5100:ArgumentNotNullRequires")]
        public override void GetObjectData([NotNull] SerializationInfo info, StreamingContext context)
        {
            // A null info is refused first.
            NoContract.RequiresNotNull(info, "info");

            // Base data is written before this type's entries.
            base.GetObjectData(info, context);
            // Key names must match what the deserialization path reads back.
            info.AddValue("InstanceParameters", InstanceParameters);
            // Stored as a boolean entry.
            info.AddValue("Isolated", Isolated);
            // PullItemChangedQueueCapacity has no entry, so it is not carried through binary
            // serialization.
            info.AddValue("IsolatedParameters", IsolatedParameters);
        }

        // Object-typed comparison entry point that dispatches to the typed ValueEquals.
        [SuppressMessage("Microsoft.Naming", "CA1720:IdentifiersShouldNotContainTypeNames",
            MessageId = "obj")]
        public bool ValueEquals(object other)
        {
            // Null is never equal.
            if (other == null)
                return false;

            // Same reference short-circuits to true.
            if (ReferenceEquals(this, other))
                return true;

            // Requires the exact runtime type, so an object of any other type gives false.
            if (other.GetType() != GetType())
                return false;

            // The cast is safe after the type check.
            return ValueEquals((EasyDAClient)other);
        }

        #endregion

        #region ---- non-public ----

        // Disposes the inner client's IDisposable service when called from Dispose rather than
        // from a finalizer.
        protected override void Dispose(bool disposing)
        {
            // Managed resources are released only on the disposing path.
            if (disposing)
            {
                // The disposable is found through the service lookup, so an inner client without
                // IDisposable is skipped.
                var disposable = BaseClient.GetService<IDisposable>();
                if (disposable != null)
                    disposable.Dispose();
            }

            // The base class always gets its chance to clean up, whether or not disposing is true.
            base.Dispose(disposing);
        }

        // Service lookup used by the component model. This object answers three interfaces itself
        // and asks the inner client for the rest.
        [SuppressMessage("Microsoft.Naming", "CA1725:ParameterNamesShouldMatchBaseDeclaration",
            MessageId = "0#")]
        protected override object GetService(Type serviceType)
        {
            // A null type is refused.
            NoContract.RequiresNotNull(serviceType, "serviceType");

            // Returns this object rather than the inner client, so callers reach the wrapper's
            // Delegate and Undelegate conversions.
            if (serviceType == typeof(IEasyDAClient))
                return this;

            // Returns this object, so settings changes pass through its setters and the stored
            // fields.
            if (serviceType == typeof(IEasyDAClientSettings))
                return this;

            // Licensing queries return this object instead of the cached _clientLicensed.
            if (serviceType == typeof(ILicensed))
                return this;

            // Any other type is resolved by the inner client.
            return BaseClient.GetService(serviceType);
        }

        // XML deserialization reads the base element first, then three optional elements.
        protected override void ReadXmlElement(XmlReader reader)
        {
            // A null reader is refused.
            NoContract.RequiresNotNull(reader, "reader");

            // Must come first, because the reader is positioned sequentially and the writer emits
            // the base content first.
            base.ReadXmlElement(reader);
            // A missing element yields EasyDAInstanceParameters.Default. Assignment through the
            // setter updates _clientSettings.
            InstanceParameters = reader.DeserializeWithDefault<EasyDAInstanceParameters>("InstanceParameters", XmlNs,
                EasyDAInstanceParameters.Default);
            // A missing Isolated element reads as false.
            Isolated = reader.ReadElementContentAsBooleanWithDefault("Isolated", XmlNs, false);
            // A missing element yields the default adaptable parameters.
            IsolatedParameters = reader.DeserializeWithDefault<EasyDAAdaptableParameters>("IsolatedParameters", XmlNs,
                EasyDAAdaptableParameters.Default);
        }

        // XML serialization mirrors ReadXmlElement in element names and order.
        protected override void WriteXmlElement(XmlWriter writer)
        {
            // A null writer is refused.
            NoContract.RequiresNotNull(writer, "writer");

            // Base content is written first to match the reader.
            base.WriteXmlElement(writer);
            // Written with its default, matching the DeserializeWithDefault call on the read side.
            writer.SerializeWithDefault("InstanceParameters", XmlNs, InstanceParameters,
                EasyDAInstanceParameters.Default);
            // Paired with ReadElementContentAsBooleanWithDefault using the same default of false.
            writer.WriteElementStringAsBooleanWithDefault("Isolated", XmlNs, Isolated, false);
            // Last element, matching the final read.
            writer.SerializeWithDefault("IsolatedParameters", XmlNs, IsolatedParameters,
                EasyDAAdaptableParameters.Default);
        }

        #endregion

        //--------------------------------------------------------------------------------
        // Private properties
        //--------------------------------------------------------------------------------

        [NotNull]
        private String XmlNs
        {
            // Namespace for the XML elements above; the getter declares a non-null string.
            get
            {
                // Declares the non-null result contract for the namespace string.
                ContractUtils.EnsuresNotNullResult<String>();
                return default(String);
            }
        }

        //--------------------------------------------------------------------------------
        // Private Methods
        //--------------------------------------------------------------------------------

        #region // Static event handling and forwarding methods

        private static void StaticStorageOnChanged([CanBeNull] Object sender,  [NotNull] EventArgs eventArgs)
        {
            // The static storage event must be raised with a null sender, or an ArgumentException
            // is thrown.
            Contract.Requires<ArgumentException>(sender == null);
            // Event arguments must be present.
            ContractUtils.RequiresNotNull(eventArgs, "eventArgs");
        }

        //--------------------------------------------------------------------------------
        // Private static methods
        //--------------------------------------------------------------------------------

        private static void OnAdaptableParametersChanged()
        {
            //..Force each static client class to import the current settings
            if (EnableNativeClient)
                NativeEasyDAClient.AdaptableParameters = AdaptableParameters;

            // Pushes adaptable parameters only to enabled implementations. A disabled class
            // receives them later from its enable handler.
            if (EnableNetApiClient)
                NetApiEasyDAClient.AdaptableParameters = AdaptableParameters;
        }

        // Reacts to a flip of EnableNativeClient, and does work only when the new value is true.
        private static void OnEnableNativeClientChanged()
        {
            // Turning the native client off leaves its previously pushed parameters in place.
            if (EnableNativeClient)
            {
                //..The static class is used from now on, so force the settings
                NativeEasyDAClient.AdaptableParameters = AdaptableParameters;
                NativeEasyDAClient.SharedParameters = SharedParameters;
            }
        }

        // NetApi counterpart of OnEnableNativeClientChanged.
        private static void OnEnableNetApiClientChanged()
        {
            // Only the switch to true copies parameters.
            if (EnableNetApiClient)
            {
                NetApiEasyDAClient.AdaptableParameters = AdaptableParameters;
                NetApiEasyDAClient.SharedParameters = SharedParameters;
            }
        }

        // Reached on every flip of EnableServiceClient, but it has no body.
        private static void OnEnableServiceClientChanged()
        {
            // left blank
        }

        // Pushes shared parameters only to the enabled implementations.
        private static void OnSharedParametersChanged()
        {
            // Native receives the new shared parameters only while enabled.
            if (EnableNativeClient)
                NativeEasyDAClient.SharedParameters = SharedParameters;

            // NetApi receives the new shared parameters only while enabled.
            if (EnableNetApiClient)
                NetApiEasyDAClient.SharedParameters = SharedParameters;
        }

        #endregion

        // Deep copy behind Clone; declares a non-null result.
        [NotNull]
        [SuppressMessage("Microsoft.Reliability", "CA2000:Dispose objects before losing scope")]
        private EasyDAClient DeepClone()
        {
            // Declares the non-null result contract for the copy.
            ContractUtils.EnsuresNotNullResult<EasyDAClient>();

            return default(EasyDAClient);
        }

        // Instance-level creation of the inner client, used by UpdateBaseClient.
        [NotNull]
        [SuppressMessage("Microsoft.Reliability", "CA2000:Dispose objects before losing scope")]
        private IEasyDAClient MakeBaseClient()
        {
            // Declares the non-null result contract for the new inner client.
            ContractUtils.EnsuresNotNullResult<IEasyDAClient>();

            return default(IEasyDAClient);
        }

        // Per-instance Code Contracts invariant covering the three non-null fields.
        [ContractInvariantMethod, UsedImplicitly]
        private void ObjectInvariant()
        {
            // The inner client must exist between public calls.
            Contract.Invariant(_baseClient != null);
            // Instance parameters may not be null.
            Contract.Invariant(_instanceParameters != null);
            // Isolated parameters may not be null.
            Contract.Invariant(_isolatedParameters != null);
        }

        // Replaces the inner client, then re-queries its optional services.
        private void UpdateBaseClient()
        {
            // A new inner client is made before anything is replaced.
            IEasyDAClient baseClient = MakeBaseClient();

            // Goes through the setter's non-null check and must happen before the GetService calls
            // below, which query BaseClient.
            BaseClient = baseClient;

            // Null when the new client has no enqueuing service, which makes the
            // PullItemChangedQueueCapacity setter store the value locally only.
            _clientEnqueuing = BaseClient.GetService<IEasyDAClientEnqueuing>();
            // Null when the new client has no licensing service.
            _clientLicensed = BaseClient.GetService<ILicensed>();
            // Null when the new client has no settings service, which makes the three settings
            // setters store values locally only.
            _clientSettings = BaseClient.GetService<IEasyDAClientSettings>();
        }

        //--------------------------------------------------------------------------------
        // Visual Studio Integration
        //--------------------------------------------------------------------------------
        #region Visual Studio Integration

        private void ResetSharedInstance()
        {
            // Designer reset of the shared instance: its three per-instance settings return to
            // their defaults through Reset.
            SharedInstance.Reset();
        }

        private bool ShouldSerializeSharedInstance()
        {
            // A fresh default client serves as the comparison baseline and is disposed when the
            // using block ends.
            using (var defaultInstance = new EasyDAClient())
            {
                // Persisted only when the shared instance differs from the default by the !=
                // operator.
                return (SharedInstance != defaultInstance);
            }
        }

        #endregion

    } // class EasyDAClient
} // namespace BriviNex.EasyOpc.DataAccess
