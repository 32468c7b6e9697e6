/*
 * Wraps another IEasyDAClient so that every client call, plus the ItemChanged and EventingFailure
 * handler invocations, passes through one ApiMonitor before or around the real work in the
 * delegating base class. Each override hands the monitor three things: a reflection handle naming
 * the interface member, a delegate that performs the base call, and the call's arguments. The
 * monitor is built once per instance with a callback. That callback turns each monitoring entry
 * into a MonitorApi event raised with this object as sender. The reflection handles are static and
 * shared by all instances.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Reflection;
using System.Runtime.CompilerServices;
using JetBrains.Annotations;
using BriviNex.BaseLib;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Identification;
using BriviNex.BaseLib.Instrumentation.Internal;
using BriviNex.BaseLib.OperationModel;
using BriviNex.BaseLib.ValueDomains;
using BriviNex.EasyOpc.DataAccess.AddressSpace;
using BriviNex.EasyOpc.DataAccess.OperationModel;
using BriviNex.EasyOpc.InternalUtilities;

namespace BriviNex.EasyOpc.DataAccess.Implementation
{
    [CLSCompliant(false)]
    internal class ApiMonitoringEasyDAClient : DelegatingEasyDAClient, IApiMonitoring
    {
        #region Private fields

        /// <summary>
        /// Resolved once, when the type is first initialized, against IEasyDAClient rather than
        /// this class, so entries name the interface member. GetMethod by name alone needs that
        /// name to be unique on the interface. An overload would make type initialization fail, and
        /// a missing member would leave null here despite the null-forgiving operator.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [NotNull]
        private static readonly MethodInfo BrowseAccessPathsMethodInfo = typeof(IEasyDAClient).GetMethod(nameof(IEasyDAClient.BrowseAccessPaths))!;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [NotNull]
        private static readonly MethodInfo BrowseNodesMethodInfo = typeof(IEasyDAClient).GetMethod(nameof(IEasyDAClient.BrowseNodes))!;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [NotNull]
        private static readonly MethodInfo BrowsePropertiesMethodInfo = typeof(IEasyDAClient).GetMethod(nameof(IEasyDAClient.BrowseProperties))!;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [NotNull]
        private static readonly MethodInfo BrowseServersMethodInfo = typeof(IEasyDAClient).GetMethod(nameof(IEasyDAClient.BrowseServers))!;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [NotNull]
        private static readonly MethodInfo ChangeMultipleItemSubscriptionsMethodInfo = typeof(IEasyDAClient).GetMethod(nameof(IEasyDAClient.ChangeMultipleItemSubscriptions))!;

        /// <summary>
        /// Events are described by EventInfo rather than MethodInfo, so handler invocations are
        /// reported under the event itself and not under an add or remove accessor.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [NotNull]
        private static readonly EventInfo EventingFailureEventInfo = typeof(IEasyDAClient).GetEvent(nameof(IEasyDAClient.EventingFailure))!;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [NotNull]
        private static readonly MethodInfo GetMultiplePropertyValuesMethodInfo = typeof(IEasyDAClient).GetMethod(nameof(IEasyDAClient.GetMultiplePropertyValues))!;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [NotNull]
        private static readonly MethodInfo GetItemSubscriptionArgumentsMethodInfo = typeof(IEasyDAClient).GetMethod(nameof(IEasyDAClient.GetItemSubscriptionArguments))!;

        /// <summary>
        /// Taken from IServiceProvider, not IEasyDAClient, because GetService below overrides that
        /// interface's member.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [NotNull]
        private static readonly MethodInfo GetServiceMethodInfo = typeof(IServiceProvider).GetMethod(nameof(IServiceProvider.GetService))!;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [NotNull]
        private static readonly MethodInfo IsKnownItemSubscriptionHandleMethodInfo = typeof(IEasyDAClient).GetMethod(nameof(IEasyDAClient.IsKnownItemSubscriptionHandle))!;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [NotNull]
        private static readonly EventInfo ItemChangedEventInfo = typeof(IEasyDAClient).GetEvent(nameof(IEasyDAClient.ItemChanged))!;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [NotNull]
        private static readonly MethodInfo PullMultipleItemChangesMethodInfo = typeof(IEasyDAClient).GetMethod(nameof(IEasyDAClient.PullMultipleItemChanges))!;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [NotNull]
        private static readonly MethodInfo ReadMultipleItemsMethodInfo = typeof(IEasyDAClient).GetMethod(nameof(IEasyDAClient.ReadMultipleItems))!;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [NotNull]
        private static readonly MethodInfo SubscribeMultipleItemsMethodInfo = typeof(IEasyDAClient).GetMethod(nameof(IEasyDAClient.SubscribeMultipleItems))!;

        /// <summary>
        /// A property has no MethodInfo of its own, so the getter accessor is fetched. The
        /// SupportedTechnologies override reports under this getter.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [NotNull]
        private static readonly MethodInfo SupportedTechnologiesGetMethodInfo = typeof(IEasyDAClient).GetProperty(nameof(IEasyDAClient.SupportedTechnologies))!.GetGetMethod()!;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [NotNull]
        private static readonly MethodInfo UnsubscribeAllItemsMethodInfo = typeof(IEasyDAClient).GetMethod(nameof(IEasyDAClient.UnsubscribeAllItems))!;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [NotNull]
        private static readonly MethodInfo UnsubscribeMultipleItemsMethodInfo = typeof(IEasyDAClient).GetMethod(nameof(IEasyDAClient.UnsubscribeMultipleItems))!;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [NotNull]
        private static readonly MethodInfo WriteMultipleItemsMethodInfo = typeof(IEasyDAClient).GetMethod(nameof(IEasyDAClient.WriteMultipleItems))!;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [NotNull]
        private static readonly MethodInfo WriteMultipleItemValuesMethodInfo = typeof(IEasyDAClient).GetMethod(nameof(IEasyDAClient.WriteMultipleItemValues))!;

        #endregion

        #region Private fields

        /// <summary>
        /// Created in the constructor and never replaced, so every monitored call on one instance
        /// goes through the same monitor and lineage.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [NotNull]
        private readonly ApiMonitor _apiMonitor;

        #endregion

        #region Constructor

        /// <summary>
        /// innerClient is validated before the base constructor runs. A null argument therefore
        /// fails before any state is set. The same client is also given to the monitor.
        /// </summary>
        public ApiMonitoringEasyDAClient([NotNull] IEasyDAClient innerClient, Luid lineage)
            : base(Check.PassThroughNonNull(innerClient, nameof(innerClient)))
        {
            // The lambda captures this and reads MonitorApi each time an entry arrives, so
            // subscribers added after construction still receive entries. With no subscribers, the
            // null-conditional call discards the entry.
            _apiMonitor = new ApiMonitor(
                (entry) => MonitorApi?.Invoke(this, new DataEventArgs<ApiMonitoringEntry>(entry)),
                lineage, innerClient);
        }

        #endregion

        #region IEasyDAClient implementation

        #region IApiMonitoring implementation

        /// <summary>
        /// NonSerialized on the backing field keeps subscriber delegates out of any serialized form
        /// of this object.
        /// </summary>
        [CLSCompliant(false)]
        [field: NonSerialized]
        public event DataEventHandler<ApiMonitoringEntry>? MonitorApi;

        #endregion

        #region IEasyDAClient implementation (synchronous)

        // Information

        public override OpcTechnologies SupportedTechnologies => _apiMonitor.MonitorCall(
            SupportedTechnologiesGetMethodInfo, () => base.SupportedTechnologies);

        // Address space browsing

        public override string[] BrowseAccessPaths(ServerDescriptor serverDescriptor, DANodeDescriptor nodeDescriptor) =>
            _apiMonitor.MonitorCallNonNull<string[]>(
                BrowseAccessPathsMethodInfo,
                delegate {return base.BrowseAccessPaths(serverDescriptor, nodeDescriptor);},
                serverDescriptor, nodeDescriptor);

        /// <summary>
        /// Each browse override follows one pattern: the delegate calls base with the same
        /// parameters, and those parameters are passed again in declaration order as the logged
        /// argument list.
        /// </summary>
        public override DANodeElementCollection BrowseNodes(ServerDescriptor serverDescriptor, DANodeDescriptor parentNodeDescriptor,
            DABrowseParameters browseParameters) =>
                _apiMonitor.MonitorCallNonNull<DANodeElementCollection>(
                    BrowseNodesMethodInfo,
                    delegate {return base.BrowseNodes(serverDescriptor, parentNodeDescriptor, browseParameters);},
                    serverDescriptor, parentNodeDescriptor, browseParameters);

        public override DAPropertyElementCollection BrowseProperties(ServerDescriptor serverDescriptor, DANodeDescriptor nodeDescriptor) =>
            _apiMonitor.MonitorCallNonNull<DAPropertyElementCollection>(
                BrowsePropertiesMethodInfo,
                delegate {return base.BrowseProperties(serverDescriptor, nodeDescriptor);},
                serverDescriptor, nodeDescriptor);

        /// <summary>
        /// location is nullable and is forwarded unchanged, null included, both to the base call
        /// and to the monitor.
        /// </summary>
        public override ServerElementCollection BrowseServers([ValueDomain(typeof(LocationValueDomain))] string? location,
            OpcTechnologies technologies) =>
                _apiMonitor.MonitorCallNonNull<ServerElementCollection>(
                    BrowseServersMethodInfo,
                    delegate {return base.BrowseServers(location, technologies);},
                    location, technologies);

        // Item subscription

        public override void ChangeMultipleItemSubscriptions(DAHandleGroupArguments[] argumentsArray) =>
            _apiMonitor.MonitorCall(
                ChangeMultipleItemSubscriptionsMethodInfo,
                delegate {base.ChangeMultipleItemSubscriptions(argumentsArray);},
                argumentsArray);

        /// <summary>
        /// Result types declared non-nullable go through MonitorCallNonNull with the type given
        /// explicitly. Methods returning bool or void use plain MonitorCall.
        /// </summary>
        public override ValueResult[] GetMultiplePropertyValues(DAPropertyArguments[] argumentsArray) =>
            _apiMonitor.MonitorCallNonNull<ValueResult[]>(
                GetMultiplePropertyValuesMethodInfo,
                delegate {return base.GetMultiplePropertyValues(argumentsArray);},
                argumentsArray);

        /// <summary>
        /// The handle is passed straight through. Whatever base does with an unknown handle
        /// surfaces through the monitor, since no check is made here.
        /// </summary>
        public override EasyDAItemSubscriptionArguments GetItemSubscriptionArguments(int handle) =>
            _apiMonitor.MonitorCallNonNull<EasyDAItemSubscriptionArguments>(
                GetItemSubscriptionArgumentsMethodInfo,
                delegate {return base.GetItemSubscriptionArguments(handle);},
                handle);

        /// <summary>
        /// The anonymous delegate returns bool, so the generic MonitorCall overload infers bool as
        /// its result type.
        /// </summary>
        public override bool IsKnownItemSubscriptionHandle(int handle) =>
            _apiMonitor.MonitorCall(
                IsKnownItemSubscriptionHandleMethodInfo,
                delegate { return base.IsKnownItemSubscriptionHandle(handle); },
                handle);

        /// <summary>
        /// Both limits are forwarded unchanged, for example maximumCount 10 and millisecondsTimeout
        /// 500 reach base as 10 and 500, and both appear as logged arguments.
        /// </summary>
        public override EasyDAItemChangedEventArgs[] PullMultipleItemChanges(int maximumCount, int millisecondsTimeout) =>
            _apiMonitor.MonitorCall(
                PullMultipleItemChangesMethodInfo,
                delegate { return base.PullMultipleItemChanges(maximumCount, millisecondsTimeout); },
                maximumCount, millisecondsTimeout);

        // Item read

        public override DAVtqResult[] ReadMultipleItems(DAReadItemArguments[] argumentsArray) =>
            _apiMonitor.MonitorCallNonNull<DAVtqResult[]>(
                ReadMultipleItemsMethodInfo,
                delegate {return base.ReadMultipleItems(argumentsArray);},
                argumentsArray);

        // Item subscription

        public override int[] SubscribeMultipleItems(EasyDAItemSubscriptionArguments[] itemSubscriptionArgumentsArray) => 
            _apiMonitor.MonitorCallNonNull<int[]>(
                SubscribeMultipleItemsMethodInfo,
                delegate {return base.SubscribeMultipleItems(itemSubscriptionArgumentsArray);},
                itemSubscriptionArgumentsArray);
            
        /// <summary>
        /// No parameters exist, so the monitor is called with only the member handle and the
        /// delegate, and no argument list follows.
        /// </summary>
        public override void UnsubscribeAllItems() => _apiMonitor.MonitorCall(
            UnsubscribeAllItemsMethodInfo, () => base.UnsubscribeAllItems());

        /// <summary>
        /// The same enumerable instance is given to base and to the monitor as an argument; it is
        /// not copied here.
        /// </summary>
        public override void UnsubscribeMultipleItems(IEnumerable<int> handlesToUnsubscribe) =>
            _apiMonitor.MonitorCall(
                UnsubscribeMultipleItemsMethodInfo,
                delegate {base.UnsubscribeMultipleItems(handlesToUnsubscribe);},
                handlesToUnsubscribe);

        // Item write

        public override OperationResult[] WriteMultipleItems(DAItemVtqArguments[] argumentsArray) => 
            _apiMonitor.MonitorCallNonNull<OperationResult[]>(
                WriteMultipleItemsMethodInfo,
                delegate {return base.WriteMultipleItems(argumentsArray);},
                argumentsArray);
        
        /// <summary>
        /// Same shape as WriteMultipleItems, but the arguments carry only values, and the call is
        /// reported under WriteMultipleItemValues.
        /// </summary>
        public override OperationResult[] WriteMultipleItemValues(DAItemValueArguments[] argumentsArray) => 
            _apiMonitor.MonitorCallNonNull<OperationResult[]>(
                WriteMultipleItemValuesMethodInfo,
                delegate {return base.WriteMultipleItemValues(argumentsArray);},
                argumentsArray);

        #endregion

        #endregion

        #region DelegatingEasyClientBase overrides

        /// <summary>
        /// Returning true tells the base class that ItemChanged delivery is intercepted. This pairs
        /// with the InvokeItemChangedEventHandler override below, which wraps each handler call in
        /// monitoring.
        /// </summary>
        protected override bool DoesInterceptItemChanged => true;
        /// <summary>
        /// Nothing in this class alters item subscription arguments before they reach the inner
        /// client; SubscribeMultipleItems forwards them as received. It therefore reports that no
        /// transformation can fail.
        /// </summary>
        protected override bool ItemSubscriptionArgumentsTransformationCanFail => false;

        /// <summary>
        /// Service lookups are monitored too, and reported under the IServiceProvider.GetService
        /// member resolved above.
        /// </summary>
        protected override object GetService(Type serviceType) => _apiMonitor.MonitorCall(
            GetServiceMethodInfo, () => base.GetService(serviceType));

        /// <summary>
        /// The logged arguments are this client and the failure args, which is the sender and
        /// argument pair a handler of the event would see. The handler delegate itself is not
        /// logged.
        /// </summary>
        protected override void InvokeEventingFailureEventHandler(FailureEventHandler eventingFailureEventHandler, FailureEventArgs failureEventArgs) =>
            _apiMonitor.MonitorCall(
                EventingFailureEventInfo, () => base.InvokeEventingFailureEventHandler(eventingFailureEventHandler, failureEventArgs),
                this, failureEventArgs);
            
        /// <summary>
        /// Each ItemChanged delivery becomes a monitored call reported under the ItemChanged event,
        /// with this client as sender and the change args as the logged arguments.
        /// </summary>
        protected override void InvokeItemChangedEventHandler(EasyDAItemChangedEventHandler itemChangedEventHandler,
            EasyDAItemChangedEventArgs itemChangedEventArgs) =>
                _apiMonitor.MonitorCall(
                    ItemChangedEventInfo, () => base.InvokeItemChangedEventHandler(itemChangedEventHandler, itemChangedEventArgs),
                    this, itemChangedEventArgs);

        #endregion
    }
}
