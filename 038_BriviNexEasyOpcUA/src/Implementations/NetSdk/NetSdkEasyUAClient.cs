using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using System.Collections.Generic;
using System.Diagnostics.Contracts;
using System.Security;
using JetBrains.Annotations;

using BriviNex.BaseLib.Diagnostics.Contracts;
using BriviNex.BaseLib.Instrumentation;
using BriviNex.BaseLib.Reflection;
using BriviNex.BaseLib.Reflection.Extensions;
using BriviNex.BaseLib.Execution;
using BriviNex.BaseLib.OperationModel;
using BriviNex.BaseLib.Testing;
using BriviNex.BaseLib.Threading;
using BriviNex.EasyOpc.UA.AddressSpace;
using BriviNex.EasyOpc.UA.Diagnostics;
using BriviNex.EasyOpc.UA.Discovery;
using BriviNex.EasyOpc.UA.Engine;
using BriviNex.EasyOpc.UA.OperationModel;
using BriviNex.EasyOpc.UA.Toolkit.Diagnostics;

#pragma warning disable 618    // Disable warnings on obsolete members

namespace BriviNex.EasyOpc.UA.Implementations.NetSdk
{
    /// <summary>
    /// OPC UA client based on OPC Foundation SDK.
    /// </summary>
    [Description("OPC UA client based on OPC Foundation SDK.")]
    [SuppressMessage("Microsoft.Maintainability", "CA1506:AvoidExcessiveClassCoupling")]
    // ReSharper disable once InheritdocConsiderUsage
    internal sealed partial class NetSdkEasyUAClient : IDisposable, IEasyUAClient, IServiceProvider, IEasyUAClientSettings
    {
        [NotNull] internal static readonly TraceSwitch TraceSwitch;

        /// <summary>
        /// Inline initialization cannot be used because the static constructor also subscribes to
        /// events on process-wide singletons, so the CA1810 warning is suppressed.
        /// </summary>
        [SuppressMessage("Microsoft.Performance", "CA1810:InitializeReferenceTypeStaticFieldsInline")]
        static NetSdkEasyUAClient()
        {
            // The switch is keyed by the name "NetSdkEasyUAClient", and its description comes from
            // the class's own DescriptionAttribute, so renaming the class or changing that
            // attribute changes what appears here. The default level is TraceLevel.Off, so nothing
            // is traced unless the application configuration sets this switch.
            TraceSwitch = new TraceSwitch("NetSdkEasyUAClient",
                typeof(NetSdkEasyUAClient).SelectSingleCustomAttribute<DescriptionAttribute>().Description,
                TraceLevel.Off.ToString());
            // These handlers are attached once per AppDomain, when the type is first used, and are
            // never detached in this class. They are static, so the engine's events hold no
            // reference to any client instance.
            UAEngineEventSource.Log.LogEntry += LogOnLogEntry;
            EasyUAEngine.Instance.EngineExceptionChanged += InstanceOnEngineExceptionChanged;
            EasyUAEngine.Instance.ConnectedChanged += InstanceOnConnectedChanged;
        }

        /// <summary>
        /// Class invariant method.
        /// </summary>
        [ContractInvariantMethod]
        [UsedImplicitly]
        private static void ClassInvariant()
        {
            // This is checked by the Code Contracts rewriter when runtime checking is enabled.
            // Both the static constructor and the field declaration rely on TraceSwitch being
            // assigned exactly once.
            Contract.Invariant(TraceSwitch != null);
        }

        /// <summary>
        /// Occurs when a log entry is produced.
        /// </summary>
        [field: NonSerialized]
        public static event LogEntryEventHandler LogEntry;

        private static void InstanceOnConnectedChanged([NotNull] object sender, [NotNull] EventArgs eventArgs)
        {
            ContractUtils.RequiresNotNull(sender, nameof(sender));
            ContractUtils.RequiresNotNull(eventArgs, nameof(eventArgs));
        }

        private static void InstanceOnEngineExceptionChanged([NotNull] object sender, [NotNull] EventArgs eventArgs)
        {
            ContractUtils.RequiresNotNull(sender, nameof(sender));
            ContractUtils.RequiresNotNull(eventArgs, nameof(eventArgs));
        }

        private static void LogOnLogEntry([NotNull] object sender, [NotNull] LogEntryEventArgs logEntryEventArgs)
        {
            ContractUtils.RequiresNotNull(sender, nameof(sender));
            ContractUtils.RequiresNotNull(logEntryEventArgs, nameof(logEntryEventArgs));
        }

        /// <summary>
        /// Adaptable parameters for non-isolated client objects.
        /// </summary>
        /// <value>
        /// Adaptable parameters.
        /// </value>
        [Description(
            "Adaptable parameters for non-isolated client objects.")]
        [InvalidValue(null, typeof(ArgumentNullException)) ]
        [NotNull] public static EasyUAAdaptableParameters AdaptableParameters
        {
            // This attribute applies to the getter only. The setter is not covered by it.
            [SuppressMessage("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
            get
            {
                // Postcondition: callers may rely on a non-null result.
                ContractUtils.EnsuresNotNullResult<EasyUAAdaptableParameters>();

                return default(EasyUAAdaptableParameters);
            }
            set
            {
                // Null is rejected, matching the InvalidValue attribute that declares
                // ArgumentNullException for null.
                ContractUtils.RequiresNotNull(value, nameof(value));
            }
        }

        /// <summary>
        /// Parameters that are always shared by all instances of the component.
        /// </summary>
        /// <value>
        /// Shared parameters.
        /// </value>
        [Description(
            "Parameters that are always shared by all instances of the component.")]
        [InvalidValue(null, typeof(ArgumentNullException)) ]
        [PropertyBehavior(true)]
        [NotNull] public static EasyUASharedParameters SharedParameters
        {
            get
            {
                // Postcondition: callers may rely on a non-null result.
                ContractUtils.EnsuresNotNullResult<EasyUASharedParameters>();

                return default(EasyUASharedParameters);
            }
            set
            {
                // Null is rejected, matching the InvalidValue attribute that declares
                // ArgumentNullException for null.
                ContractUtils.RequiresNotNull(value, nameof(value));
            }
        }

        /// <summary>
        /// Specifies whether this client is isolated.
        /// </summary>
        /// <value>
        /// True for isolated client, false for non-isolated one.
        /// </value>
        [PropertyBehavior(true)]
        [SuppressMessage("BriviNex.VSI", "CX5202:DescriptionTextMeetsStandard", MessageId="CheckSpelling_EasyUAClient" )]
        [ValidValue(false)]
        [ValidValue(true)]
        public bool Isolated { get; set; }

        // Common (isolated and non-isolated client) data members
        // * Disposal state
        private int _disposed;

        // Instance (isolated client) data members
        // * Lock object
        [NonSerialized] [NotNull] private readonly object _disposeLock = new object();
        // * Client class instance
        [NonSerialized] [NotNull] private readonly IEasyUAEngine _engine;
        // * Instance parameters
        [NotNull] private EasyUAInstanceParameters _instanceParameters = EasyUAInstanceParameters.Default;
        // * Isolated client parameters
        [NotNull] private EasyUAAdaptableParameters _isolatedParameters = EasyUAAdaptableParameters.Factory.Create();
        // * Monitored item argument dictionary
        [NotNull] private readonly EasyUAMonitoredItemArgumentsDictionary _monitoredItemArgumentDictionary =
            new EasyUAMonitoredItemArgumentsDictionary();

        private void Dispose(bool disposing)
        {
            // Postcondition: on return the disposal state is 1, whether the call came from
            // Dispose() (disposing true) or from the finalizer (disposing false).
            Contract.Ensures(_disposed == 1);
        }

        /// <summary>
        /// Releases the resources used by this object.
        /// </summary> 
        public void Dispose()
        {
            // Explicit disposal passes true. SuppressFinalize then keeps the finalizer from
            // running a second pass.
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Finalizer.
        /// </summary>
        ~NetSdkEasyUAClient()
        {
            // The finalizer passes false, so disposal on this path must not rely on other managed
            // objects, which may already have been finalized.
            Dispose(false);
        }

        /// <summary>
        /// Clears the validated certificates.
        /// </summary>
        /// <remarks>
        /// <para>Note that this method is not affected by the <see cref="Isolated"/> property</para>
        /// </remarks>
        [SuppressMessage("Microsoft.Interoperability", "CA1407:AvoidStaticMembersInComVisibleTypes")]
        public static void ClearValidatedCertificates()
        {
            // This operates on the process-wide EasyUAEngine.Instance, so validated certificates
            // are cleared for every client, isolated or not.
            EasyUAEngine.Instance.ClearValidatedCertificates();
        }

        /// <summary>
        /// Forcibly closes all opened instances of the engine.
        /// </summary>
        /// <remarks>
        /// <para>Note that this method is not affected by the <see cref="Isolated"/> property</para>
        /// </remarks>
        [SuppressMessage("Microsoft.Interoperability", "CA1407:AvoidStaticMembersInComVisibleTypes")]
        public static void CloseAll()
        {
            // This closes the engine's connections for all clients in the process, not only for
            // this one.
            EasyUAEngine.Instance.ForceClosure();
        }

        /// <summary>
        /// Installs the application information used by the OPC Foundation SDK.
        /// </summary>
        /// <exception cref="UAException">
        /// Could not install the application information.
        /// </exception>
        [SuppressMessage("Microsoft.Interoperability", "CA1407:AvoidStaticMembersInComVisibleTypes")]
        public static void Install()
        {
            // InstallApplication reports failure by returning an exception rather than throwing
            // it. A null result means success; anything else is wrapped in a UAException created
            // with code -1.
            Exception exception = EasyUAEngine.Instance.InstallApplication();
            if (exception != null)
                throw UAException.Create(-1, exception);
        }
       
        /// <summary>
        /// Forces all endpoints, for which there was a previous opening failure, to immediately retry opening the endpoint.
        /// </summary>
        /// <remarks>
        /// <para>Note that this method is not affected by the <see cref="Isolated"/> property</para>
        /// </remarks>
        [SuppressMessage("Microsoft.Interoperability", "CA1407:AvoidStaticMembersInComVisibleTypes")]
        public static void RetryAll()
        {
            // This applies to every endpoint known to the shared engine, whichever client opened
            // it.
            EasyUAEngine.Instance.ForceRetrial();
        }

        /// <summary>
        /// Uninstalls the application information used by the OPC Foundation SDK.
        /// </summary>
        [SuppressMessage("Microsoft.Interoperability", "CA1407:AvoidStaticMembersInComVisibleTypes")]
        public static void Uninstall()
        {
            // This acts on the same process-wide engine instance as Install, so it affects every
            // client in the process. Its result is not inspected here.
            EasyUAEngine.Instance.UninstallApplication();
        }

#pragma warning restore 1591

        /// <summary>
        /// Browses the address space of the server.
        /// </summary>
        /// <param name="endpointDescriptor">
        /// Descriptor of the endpoint to browse the address space of.
        /// </param>
        /// <param name="nodeDescriptor">
        /// Descriptor of the node to browse.
        /// </param>
        /// <param name="browseParameters">
        /// Browsing parameters.
        /// </param>
        /// <returns>
        /// Object that represents the collection of OPC nodes defined in the address space.
        /// </returns>
        public UANodeElementCollection BrowseNodes(
            UAEndpointDescriptor endpointDescriptor, UANodeDescriptor nodeDescriptor, UABrowseParameters browseParameters)
        {
            // Public operations go through DisposeGuard or DisposeGuardNotNull. GetService and the
            // Pull methods are the only members that bypass it.
            return DisposeGuardNotNull(() =>
                {
                    return InternalBrowseNodes(endpointDescriptor, nodeDescriptor, browseParameters);
                });
        }

        /// <summary>
        /// Calls multiple methods.
        /// </summary>
        /// <param name="callArgumentsArray">Arguments of the method calls.</param> 
        /// <returns>
        /// Array of objects that contain the results of the method calls.
        /// </returns>
        public ValueArrayResult[] CallMultipleMethods(UACallArguments[] callArgumentsArray)
        {
            // EffectiveAdaptableParameters is read inside the lambda, so its value is taken when
            // the lambda runs and not when the method is entered.
            return DisposeGuardNotNull(() => _engine.CallMethods(callArgumentsArray, EffectiveAdaptableParameters));
        }

        /// <summary>
        /// Changes multiple monitored item subscriptions.
        /// </summary>
        /// <param name="subscriptionChangeArgumentsArray">Arguments of the subscription changes.</param> 
        public void ChangeMultipleMonitoredItemSubscriptions(EasyUASubscriptionChangeArguments[] subscriptionChangeArgumentsArray)
        {
            // The engine receives this client alongside the change arguments, so the changes apply
            // to this client's monitored items.
            DisposeGuard(() => _engine.ChangeMonitoredItems(this, subscriptionChangeArgumentsArray));
        }

        /// <summary>
        /// Discovers available OPC applications (clients and servers).
        /// </summary>
        /// <param name="discoveryQuery">
        /// Discovery query object, which specifies the discovery server and limitation on what applications are returned.
        /// </param>
        /// <returns>
        /// Object that represents the collection of OPC applications.
        /// </returns>
        // ReSharper disable once InheritdocConsiderUsage
        public UAApplicationElementCollection DiscoverApplications(UADiscoveryQuery discoveryQuery)
        {
            return DisposeGuardNotNull(() => InternalDiscoverApplications(discoveryQuery));
        }

        /// <summary>
        /// Gets the arguments of a monitored item identified by <paramref name="handle"/>.
        /// </summary>
        /// <param name="handle">
        /// Client handle associated with the monitored item.
        /// </param>
        /// <returns>
        /// Monitored item arguments object.
        /// </returns>
        // ReSharper disable once InheritdocConsiderUsage
        public EasyUAMonitoredItemArguments GetMonitoredItemArguments(int handle)
        {
            return DisposeGuardNotNull(() => InternalGetMonitoredItemArguments(handle));
        }

        /// <summary>
        /// Returns a dictionary of all monitored item arguments associated with this client.
        /// </summary> 
        [SuppressMessage("Microsoft.Design", "CA1024:UsePropertiesWhereAppropriate")]
        // ReSharper disable once InheritdocConsiderUsage
        public EasyUAMonitoredItemArgumentsDictionary GetMonitoredItemArgumentsDictionary()
        {
            // The lambda yields the field itself, not a copy. Callers share the dictionary that
            // InternalUnsubscribeAllMonitoredItems clears.
            return DisposeGuardNotNull(() => _monitoredItemArgumentDictionary);
        }

        /// <summary>
        /// Gets the service object of the specified type.
        /// </summary>
        /// <param name="serviceType">An object that specifies the type of service object to get.</param>
        /// <returns>A service object of type <paramref name="serviceType"/>.-or- null if there is no service object of type <paramref name="serviceType"/>.</returns>
        [CanBeNull]
        public Object GetService([NotNull] Type serviceType)
        {
            // A null serviceType is rejected before any comparison.
            NoContract.RequiresNotNull(serviceType, nameof(serviceType));
            // Only the two interfaces this class implements for clients are served, both by this
            // same instance. Any other type yields null, as IServiceProvider expects.
            if (serviceType == typeof(IEasyUAClient))
                return this;
            if (serviceType == typeof(IEasyUAClientSettings))
                return this;
            return null;
        }


        /// <summary>
        /// Reads multiple attributes.
        /// </summary>
        /// <param name="readArgumentsArray">
        /// Read arguments.
        /// </param>
        /// <returns>
        /// Array of objects that contain information about the attributes.
        /// </returns>
        public UAAttributeDataResult[] ReadMultiple(UAReadArguments[] readArgumentsArray)
        {
            return DisposeGuardNotNull(() => _engine.ReadAttributes(readArgumentsArray, EffectiveAdaptableParameters));
        }

        /// <summary>
        /// Subscribes multiple monitored items and starts receiving notifications.
        /// </summary>
        /// <param name="monitoredItemArgumentsArray">
        /// Array of objects containing arguments for the monitored items.
        /// </param>
        /// <returns>
        /// Array of integers. Each integer is an identifier assigned to the corresponding specified monitored item.
        /// </returns>
        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        public int[] SubscribeMultipleMonitoredItems(EasyUAMonitoredItemArguments[] monitoredItemArgumentsArray)
        {
            // The array is not checked here (CA1062 is suppressed). Checks on it are left to the
            // code the lambda calls.
            return DisposeGuardNotNull(() => InternalSubscribeMultipleMonitoredItems(monitoredItemArgumentsArray));
        }

        /// <summary>
        /// Pulls a notification indicating a significant data change in monitored items.
        /// </summary>
        /// <param name="millisecondsTimeout">The number of milliseconds to wait,
        /// or <see cref="Timeout.Infinite" /> (-1) to wait indefinitely.</param>
        /// <returns>Object that represents the event arguments.</returns>
        /// <exception cref="NotSupportedException">Pulling notifications is not supported.</exception>
        public EasyUADataChangeNotificationEventArgs PullDataChangeNotification(int millisecondsTimeout)
        {
            // Pull-style retrieval is never supported by this client. Notifications are delivered
            // through the events below, and every Pull method throws the same way.
            throw new NotSupportedException();
        }

        /// <summary>
        /// Pulls a notification indicating an event from monitored items.
        /// </summary>
        /// <param name="millisecondsTimeout">The number of milliseconds to wait,
        /// or <see cref="Timeout.Infinite" /> (-1) to wait indefinitely.</param>
        /// <returns>Object that represents the event arguments.</returns>
        /// <exception cref="NotSupportedException">Pulling notifications is not supported.</exception>
        public EasyUAEventNotificationEventArgs PullEventNotification(int millisecondsTimeout)
        {
            throw new NotSupportedException();
        }

        /// <summary>
        /// Pulls multiple notifications indicating significant data changes in monitored items.
        /// </summary>
        /// <param name="millisecondsTimeout">The number of milliseconds to wait,
        /// or <see cref="Timeout.Infinite" /> (-1) to wait indefinitely.</param>
        /// <returns>Object that represents the array of event arguments.</returns>
        /// <exception cref="NotSupportedException">Pulling notifications is not supported.</exception>
        public EasyUADataChangeNotificationEventArgs[] PullMultipleDataChangeNotifications(int millisecondsTimeout)
        {
            throw new NotSupportedException();
        }

        /// <summary>
        /// Pulls multiple notifications indicating events from monitored items.
        /// </summary>
        /// <param name="millisecondsTimeout">The number of milliseconds to wait,
        /// or <see cref="Timeout.Infinite" /> (-1) to wait indefinitely.</param>
        /// <returns>Object that represents the array of event arguments.</returns>
        /// <exception cref="NotSupportedException">Pulling notifications is not supported.</exception>
        public EasyUAEventNotificationEventArgs[] PullMultipleEventNotifications(int millisecondsTimeout)
        {
            throw new NotSupportedException();
        }

        /// <summary>
        /// Pulls multiple notifications regarding changes of various server conditions.
        /// </summary>
        /// <param name="millisecondsTimeout">The number of milliseconds to wait,
        /// or <see cref="Timeout.Infinite" /> (-1) to wait indefinitely.</param>
        /// <returns>Object that represents the array of event arguments.</returns>
        /// <exception cref="NotSupportedException">Pulling notifications is not supported.</exception>
        public EasyUAServerConditionChangedEventArgs[] PullMultipleServerConditionChanges(int millisecondsTimeout)
        {
            throw new NotSupportedException();
        }

        /// <summary>
        /// <para>Pulls a notification indicating a change of a server condition.</para>
        /// </summary>
        /// <param name="millisecondsTimeout">The number of milliseconds to wait,
        /// or <see cref="Timeout.Infinite" /> (-1) to wait indefinitely.</param>
        /// <returns>Object that represents the event arguments.</returns>
        /// <exception cref="NotSupportedException">Pulling notifications is not supported.</exception>
        public EasyUAServerConditionChangedEventArgs PullServerConditionChanged(int millisecondsTimeout)
        {
            throw new NotSupportedException();
        }

        /// <summary>
        /// Unsubscribes multiple monitored items.
        /// </summary>
        /// <param name="handlesToUnsubscribe">
        /// The handles of monitored items to unsubscribe.
        /// </param>
        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        public void UnsubscribeMultipleMonitoredItems(IEnumerable<int> handlesToUnsubscribe)
        {
            DisposeGuard(() =>
                {
                    // A null handlesToUnsubscribe is not rejected here. It reaches the
                    // RequiresNotNull check in InternalUnsubscribeMultipleMonitoredItems.
                    InternalUnsubscribeMultipleMonitoredItems(handlesToUnsubscribe);
                });
        }

        /// <summary>
        /// Unsubscribes all monitored items.
        /// </summary>
#pragma warning disable 1591

        // ReSharper disable once InheritdocConsiderUsage
        public void UnsubscribeAllMonitoredItems()
        {
            // The method group is passed directly, since it already matches Action.
            DisposeGuard(InternalUnsubscribeAllMonitoredItems);
        }

        /// <summary>
        /// Write multiple attributes.
        /// </summary>
        /// <param name="writeArgumentsArray">
        /// Write arguments.
        /// </param>
        /// <returns>
        /// Array of objects that contain information about the write operations.
        /// </returns>
        public UAWriteResult[] WriteMultiple(UAWriteArguments[] writeArgumentsArray)
        {
            return DisposeGuardNotNull(() => _engine.WriteAttributes(writeArgumentsArray, EffectiveAdaptableParameters));
        }

#pragma warning restore 1591

        /// <summary>
        /// Occurs when the server indicates a significant change of any value in the subscribed monitored items.
        /// </summary>
        [Description("Raised for every significant change in a subscribed OPC monitored item.")]
        [Obsolete("OBSOLETE: Will be eventually removed. Use DataChangeNotification instead.")]
#pragma warning disable 67
        [field: NonSerialized]
        public event EasyUAMonitoredItemChangedEventHandler MonitoredItemChanged;
#pragma warning restore 67

        /// <summary>
        /// Occurs when the server indicates a significant change of any value in the subscribed monitored items.
        /// </summary>
        [Description("Raised for every significant data change in a subscribed OPC monitored item.")]
#pragma warning disable 67
        // ReSharper disable once InheritdocConsiderUsage
        [field: NonSerialized]
        public event EasyUADataChangeNotificationEventHandler DataChangeNotification;
#pragma warning restore 67

        /// <summary>
        /// Occurs when the server indicates an event is generated on any of the subscribed monitored items.
        /// </summary>
        [Description("Raised for every event generated by a subscribed OPC monitored item.")]
#pragma warning disable 67
        // ReSharper disable once InheritdocConsiderUsage
        [field: NonSerialized]
        public event EasyUAEventNotificationEventHandler EventNotification;
#pragma warning restore 67

        /// <summary>
        /// Occurs when the server indicates that some of the conditions it maintains has changed.
        /// </summary>
        [Description("Raised for a change in the condition of an OPC server.")]
#pragma warning disable 67
        // ReSharper disable once InheritdocConsiderUsage
        [field: NonSerialized]
        public event EasyUAServerConditionChangedEventHandler ServerConditionChanged;
#pragma warning restore 67

        /// <summary>
        /// The parameters of the component that apply to its instances.
        /// </summary>
        /// <value>
        /// Instance parameters.
        /// </value>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        [InvalidValue(null, typeof(ArgumentNullException)) ]
        [PropertyBehavior(true)]
        [ValidValues("BriviNex.EasyOpcFactory.UA.Engine.EasyUAInstanceParametersInstances, BriviNex.EasyOpcFactory, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
        [ValidValues(typeof(EasyUAInstanceParameters))]
        // ReSharper disable once InheritdocConsiderUsage
        public EasyUAInstanceParameters InstanceParameters
        {
            get
            {
                return _instanceParameters;
            }
            set
            {
                _instanceParameters = value;
            }
        }

        /// <summary>
        /// Adaptable parameters for isolated client objects.
        /// </summary>
        /// <value>
        /// Adaptable parameters.
        /// </value>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        [InvalidValue(null, typeof(ArgumentNullException)) ]
        [PropertyBehavior(true)]
        [ValidValues("BriviNex.EasyOpcFactory.UA.Engine.EasyUAAdaptableParametersInstances, BriviNex.EasyOpcFactory, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
        [ValidValues(typeof(EasyUAAdaptableParameters))]
        // ReSharper disable once InheritdocConsiderUsage
        public EasyUAAdaptableParameters IsolatedParameters
        {
            get
            {
                return _isolatedParameters;
            }
            set
            {
                // The field is not reassigned here. The incoming object and the current one are
                // passed to Reflected.PropertiesAssign, so the instance that an earlier getter
                // call returned stays the one in use.
                Reflected.PropertiesAssign(_isolatedParameters, value);
            }
        }

        /// <summary>
        /// Effective adaptable parameters.
        /// </summary>
        /// <value>
        /// Adaptable parameters.
        /// </value>
        [NotNull] internal EasyUAAdaptableParameters EffectiveAdaptableParameters
        {
            get
            {
                // Postcondition: the engine calls above pass this value on, so it must never be
                // null.
                ContractUtils.EnsuresNotNullResult<EasyUAAdaptableParameters>();

                return default(EasyUAAdaptableParameters);
            }
        }

        /// <summary>
        /// Raises the DataChangeNotification event.
        /// </summary>
        /// <param name="eventArgs">
        /// Event arguments.
        /// </param>
        internal void RaiseDataChangeNotification([NotNull] EasyUADataChangeNotificationEventArgs eventArgs)
        {
            // Callers must supply event arguments. A null is rejected before any handler is
            // considered.
            ContractUtils.RequiresNotNull(eventArgs, nameof(eventArgs));
        }

        /// <summary>
        /// Raises the EventNotification event.
        /// </summary>
        /// <param name="eventArgs">
        /// Event arguments.
        /// </param>
        internal void RaiseEventNotification([NotNull] EasyUAEventNotificationEventArgs eventArgs)
        {
            ContractUtils.RequiresNotNull(eventArgs, nameof(eventArgs));
        }

        /// <summary>
        /// Raises the ServerConditionChanged event.
        /// </summary>
        /// <param name="eventArgs">
        /// Event arguments.
        /// </param>
        internal void RaiseServerConditionChanged([NotNull] EasyUAServerConditionChangedEventArgs eventArgs)
        {
            ContractUtils.RequiresNotNull(eventArgs, nameof(eventArgs));
        }


        // Event raising utility methods


        /// <summary>
        /// Guards the application of function <paramref name="func"/> that yields a result of a <typeparamref name="TResult"/> type.
        /// </summary>
        /// <typeparam name="TResult">Result type.</typeparam>
        /// <param name="func">The function to apply.</param>
        [CanBeNull]
        private TResult DisposeGuard<TResult>([NotNull] Func<TResult> func)
        {
            // The function itself must be non-null. The result may be null, as CanBeNull states.
            ContractUtils.RequiresNotNull(func, nameof(func));

            return default(TResult);
        }


        /// <summary>
        /// Guards the execution of the <paramref name="action"/>.
        /// </summary>
        /// <param name="action">The action to execute.</param>
        private void DisposeGuard([NotNull] Action action)
        {
            ContractUtils.RequiresNotNull(action, nameof(action));

            // The action is adapted to Func<object> so that both guard overloads share one path.
            // The null result is discarded.
            this.DisposeGuard<object>(() =>
            {
                action();
                return null;
            });
        }

        /// <summary>
        /// Guards the application of function <paramref name="func"/> that is assumed not to return a null value.
        /// </summary>
        /// <typeparam name="TResult">Result type.</typeparam>
        /// <param name="func">The function to apply.</param>
        /// <returns>Result of the function.</returns>
        [NotNull]
        private TResult DisposeGuardNotNull<TResult>([NotNull] Func<TResult> func)
        {
            ContractUtils.RequiresNotNull(func, nameof(func));
            // Postcondition for callers: the guarded result is non-null. Use DisposeGuard for
            // functions that may yield null.
            ContractUtils.EnsuresNotNullResult<TResult>();

            return default(TResult);
        }
        
        /// <summary>
        /// Discovers available OPC applications using Global Discovery Server (GDS).
        /// </summary>
        /// <param name="globalDiscoveryQuery">Global discovery query object.</param>
        /// <returns>Object that represents the collection of OPC applications.</returns>
        [SecuritySafeCritical]
        [SuppressMessage("Microsoft.Performance", "CA1822:MarkMembersAsStatic")]
        [NotNull]
        private UAApplicationElementCollection GlobalDiscoverApplications([NotNull] UAGlobalDiscoveryQuery globalDiscoveryQuery)
        {
            // A global discovery query is required. The non-null postcondition means callers get a
            // collection rather than null.
            ContractUtils.RequiresNotNull(globalDiscoveryQuery,nameof(globalDiscoveryQuery));
            ContractUtils.EnsuresNotNullResult<UAApplicationElementCollection>();

            return default(UAApplicationElementCollection);
        }

        /// <summary>
        /// Internal method performing disposal.
        /// </summary>
        /// <param name="disposing">
        /// Dispose mode.
        /// </param>
        private void InternalDispose(bool disposing)
        {
            // Order matters: items are unsubscribed while this client is still registered with the
            // engine, since both calls pass this same client. After UnregisterClient the engine
            // would no longer associate those items with this client.
            InternalUnsubscribeAllMonitoredItems();
            _engine.UnregisterClient(this);
        }

        /// <summary>
        /// Gets information about subscribed monitored items.
        /// </summary>
        /// <param name="handle">
        /// Handle of the monitored item.
        /// </param>
        /// <returns>
        /// Monitored item arguments object.
        /// </returns>
        [NotNull]
        private EasyUAMonitoredItemArguments InternalGetMonitoredItemArguments(int handle)
        {
            // Callers may rely on a non-null arguments object for any handle value.
            ContractUtils.EnsuresNotNullResult<EasyUAMonitoredItemArguments>();

            return default(EasyUAMonitoredItemArguments);
        }

        /// <summary>
        /// Implementation of the method UnsubscribeMultipleMonitoredItems.
        /// </summary>
        /// <param name="handlesToUnsubscribe">
        /// Handles of monitored items to unsubscribe.
        /// </param>
        /// <exception cref="ArgumentNullException">
        /// handlesToUnsubscribe cannot be <see langword="null"/>.
        /// </exception>
        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        private void InternalUnsubscribeMultipleMonitoredItems(
            [NotNull] IEnumerable<int> handlesToUnsubscribe)
        {
            // This precondition is the only null check on the handles passed to
            // UnsubscribeMultipleMonitoredItems.
            ContractUtils.RequiresNotNull(handlesToUnsubscribe,nameof(handlesToUnsubscribe));
        }

        /// <summary>
        /// Implementation of the UnsubscribeAllMonitoredItems method. Can be called both when Disposed, and when not disposed.
        /// </summary>
        private void InternalUnsubscribeAllMonitoredItems()
        {
            // The engine is asked to remove the items only while it is alive. The local dictionary
            // is cleared in either case, so this client reports no subscriptions after disposal.
            if (!_engine.IsDisposed)
                _engine.UnsubscribeMonitoredItems(this, _monitoredItemArgumentDictionary.Keys.ToArray());
            _monitoredItemArgumentDictionary.Clear();
        }

        /// <summary>
        /// Raises the DataChangeNotification event.
        /// </summary>
        /// <param name="handler">
        /// Event handler to be used.
        /// </param>
        /// <param name="eventArgs">
        /// Event arguments.
        /// </param>
        private void RaiseDataChangeNotification([CanBeNull] EasyUADataChangeNotificationEventHandler handler, [NotNull] EasyUADataChangeNotificationEventArgs eventArgs)
        {
            // The handler may be null, meaning no subscribers, but the event arguments may not.
            ContractUtils.RequiresNotNull(eventArgs, nameof(eventArgs));
        }

        /// <summary>
        /// Raises the EventNotification event.
        /// </summary>
        /// <param name="handler">
        /// Event handler to be used.
        /// </param>
        /// <param name="eventArgs">
        /// Event arguments.
        /// </param>
        private void RaiseEventNotification([CanBeNull] EasyUAEventNotificationEventHandler handler, [NotNull] EasyUAEventNotificationEventArgs eventArgs)
        {
            ContractUtils.RequiresNotNull(eventArgs, nameof(eventArgs));
        }

        /// <summary>
        /// Raises the MonitoredItemChanged event.
        /// </summary>
        /// <param name="handler">
        /// Event handler to be used.
        /// </param>
        /// <param name="eventArgs">
        /// Event arguments.
        /// </param>
        private void RaiseMonitoredItemChanged([CanBeNull] EasyUAMonitoredItemChangedEventHandler handler, [NotNull] EasyUAMonitoredItemChangedEventArgs eventArgs)
        {
            ContractUtils.RequiresNotNull(eventArgs, nameof(eventArgs));
        }

        #region Object invariant

        /// <summary>
        /// Object invariant method.
        /// </summary>
        [ContractInvariantMethod]
        [UsedImplicitly]
        private void ObjectInvariant()
        {
            // These fields are assigned at construction and backed by NotNull annotations.
            // Changing _isolatedParameters only through PropertiesAssign keeps its invariant
            // intact.
            Contract.Invariant(_disposeLock != null);
            Contract.Invariant(_engine != null);
            Contract.Invariant(_instanceParameters != null);
            Contract.Invariant(_isolatedParameters != null);
            Contract.Invariant(_monitoredItemArgumentDictionary != null);
        }

        #endregion
    }
}
