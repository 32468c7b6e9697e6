/*
 * Provides the base for the client engine and a record type for one monitored item. The engine
 * constructor hooks three AppDomain events, joins the shared default parameters and starts an
 * external connect, in that order. The parameter properties expose base-class storage cast to the
 * engine's own parameter types. The unhandled-exception handler traces details when the static
 * switch allows it, then reports the event as a warning or an error. EasyUAMonitoredItem groups
 * the client, session, optional subscription and monitored item, arguments and a handle for one
 * item.
 */
using Opc.Ua;
using BriviNex.BaseLib.Reflection.Extensions;

namespace BriviNex.EasyOpc.UA.Implementations.NetSdk
{
    [System.ComponentModel.Description("EasyOPC-UA engine base.")]
    internal class EasyUAEngineBase : BriviNex.EasyOpc.UA.Toolkit.UASmartEngine
    {
        protected const string OptionName = "EasyUAClient";

        // IMPORTANT: Make sure the engine base class constructor does not throw any exceptions!
        protected EasyUAEngineBase()
        {
            // Static AppDomain events keep a reference to this engine, so it stays reachable for
            // as long as the domain lives unless the handlers are removed.
            System.AppDomain.CurrentDomain.DomainUnload += this.CurrentDomainDomainUnloadHandler;
            System.AppDomain.CurrentDomain.ProcessExit += this.CurrentDomainProcessExitHandler;
            System.AppDomain.CurrentDomain.UnhandledException += this.CurrentDomainOnUnhandledException;

            // Join the shared engine settings
            this.SharedParameters = BriviNex.EasyOpc.UA.Engine.EasyUASharedParameters.Default;

            // Runs after SharedParameters is assigned, so ClientEngineParameters, which reads
            // through SharedParameters, does not hit a null reference during the connect.
            this.BeginExternalConnect(null);
        }


        [System.Diagnostics.Contracts.ContractInvariantMethod]
        [JetBrains.Annotations.UsedImplicitly]
        private static void ClassInvariant()
        {
        }


        /// <summary>
        /// The getter casts whatever ClientIsolator holds. Storing an object of another type makes
        /// the getter throw InvalidCastException, while a stored null comes back as null.
        /// </summary>
        public BriviNex.EasyOpc.UA.Engine.EasyUAAdaptableParameters AdaptableParameters
        {
            [System.Diagnostics.Contracts.Pure]
            [BriviNex.BaseLib.Testing.InvalidValue(null, typeof(System.ArgumentNullException))]
            [return: JetBrains.Annotations.NotNull]
            get { return (BriviNex.EasyOpc.UA.Engine.EasyUAAdaptableParameters) this.ClientIsolator; }
            set { this.ClientIsolator = value; }
        }


        /// <exclude/>
        public override BriviNex.EasyOpc.UA.Engine.UAClientEngineParameters ClientEngineParameters
        {
            // Reads through SharedParameters on each call, so assigning a different shared
            // instance changes the parameters the engine sees at once.
            get { return this.SharedParameters.EngineParameters; }
        }


        /// <summary>
        /// Casts the base SmartEngineParameters, so that object must be an EasyUAEngineParameters
        /// or the getter throws.
        /// </summary>
        public BriviNex.EasyOpc.UA.Engine.EasyUAEngineParameters EasyEngineParameters
        {
            [System.Diagnostics.Contracts.Pure]
            [return: JetBrains.Annotations.NotNull]
            get { return (BriviNex.EasyOpc.UA.Engine.EasyUAEngineParameters) this.SmartEngineParameters; }
        }


        public BriviNex.EasyOpc.UA.Engine.EasyUASharedParameters SharedParameters
        {
            [System.Diagnostics.Contracts.Pure]
            [BriviNex.BaseLib.Testing.InvalidValue(null, typeof(System.ArgumentNullException))]
            [return: JetBrains.Annotations.NotNull]
            get;
            set;
        }


        private void CurrentDomainDomainUnloadHandler([JetBrains.Annotations.NotNull] object sender, [JetBrains.Annotations.NotNull] System.EventArgs e)
        {
            // Disposes the engine when its AppDomain unloads, releasing it before the domain's
            // objects are torn down.
            this.Dispose();
        }


        private void CurrentDomainOnUnhandledException([JetBrains.Annotations.NotNull] object sender, [JetBrains.Annotations.NotNull] System.UnhandledExceptionEventArgs unhandledExceptionEventArgs)
        {
            object exceptionObject = unhandledExceptionEventArgs.ExceptionObject;
            bool isTerminating = unhandledExceptionEventArgs.IsTerminating;
            System.AppDomain appDomain = System.AppDomain.CurrentDomain;

            // Tracing runs only when the switch is set to Error or a more verbose level. The
            // switch starts at Off, so nothing is written unless its level is raised.
            if (TraceSwitch.Level >= System.Diagnostics.TraceLevel.Error)
            {
                System.Diagnostics.Trace.WriteLine(System.String.Format("Exception not caught in application domain \"{0}\", id {1}. Exception object type: '{2}', is terminating: {3}.", appDomain.FriendlyName, appDomain.Id, exceptionObject?.GetType(), isTerminating));
                // ExceptionObject may be a non-Exception object. In that case only the summary
                // line is written, with its runtime type or an empty value if it is null.
                System.Exception exception = exceptionObject as System.Exception;
                if (exception != null)
                {
                    System.Diagnostics.Trace.WriteLine("Application domain unhandled exception details follow.");
                    System.Diagnostics.Trace.WriteLine(exception);
                    System.Diagnostics.Trace.WriteLine("End of application domain unhandled exception details.");
                }
            }

            // A terminating exception goes to InternalWarning and any other to InternalError. Both
            // messages use the same arguments: object type, domain name and domain id.
            if (isTerminating)
                InternalWarning(System.String.Format(System.Globalization.CultureInfo.CurrentCulture, Resource1.EasyUAEngineBase_CurrentDomainOnUnhandledException_Terminating_ErrorMessageFormat, exceptionObject?.GetType(), appDomain.FriendlyName, appDomain.Id));
            else
                InternalError(System.String.Format(System.Globalization.CultureInfo.CurrentCulture, Resource1.EasyUAEngineBase_CurrentDomainOnUnhandledException_NotTerminating_ErrorMessageFormat, exceptionObject?.GetType(), appDomain.FriendlyName, appDomain.Id));
        }


        [JetBrains.Annotations.UsedImplicitly]
        private void ObjectInvariant()
        {
        }


        private void CurrentDomainProcessExitHandler([JetBrains.Annotations.NotNull] object sender, [JetBrains.Annotations.NotNull] System.EventArgs e)
        {
        }


        /// <summary>
        /// Built during type initialization. Its description is read by reflection from the class's
        /// Description attribute, and its default level is TraceLevel.Off passed as a string.
        /// </summary>
        [JetBrains.Annotations.NotNull]
        internal static readonly System.Diagnostics.TraceSwitch TraceSwitch =
            new System.Diagnostics.TraceSwitch("EasyUAEngineBase",
                typeof(EasyUAEngineBase).SelectSingleCustomAttribute<System.ComponentModel.DescriptionAttribute>().Description,
                System.Diagnostics.TraceLevel.Off.ToString());
    }


    /// <summary>
    /// Holds the objects tied to one monitored item. The client, session and arguments are fixed at
    /// construction, while the subscription, monitored item and handle can be set later from inside
    /// the assembly.
    /// </summary>
    class EasyUAMonitoredItem
    {
        public EasyUAMonitoredItem
        (
            [JetBrains.Annotations.NotNull]
            NetSdkEasyUAClient easyClient,
            [JetBrains.Annotations.NotNull]
            BriviNex.EasyOpc.UA.Toolkit.UASmartSession smartSession,
            [JetBrains.Annotations.CanBeNull]
            BriviNex.EasyOpc.UA.Toolkit.UASmartSubscription smartSubscription,
            [JetBrains.Annotations.CanBeNull]
            BriviNex.EasyOpc.UA.Toolkit.UASmartMonitoredItem smartMonitoredItem,
            [JetBrains.Annotations.NotNull]
            BriviNex.EasyOpc.UA.OperationModel.EasyUAMonitoredItemArguments monitoredItemArguments
        )
        {
            this.EasyClient = easyClient;
            this.SmartSession = smartSession;
            this.SmartSubscription = smartSubscription;
            this.SmartMonitoredItem = smartMonitoredItem;
            this.MonitoredItemArguments = monitoredItemArguments;
        }


        [JetBrains.Annotations.NotNull]
        public NetSdkEasyUAClient EasyClient { [System.Diagnostics.Contracts.Pure] [JetBrains.Annotations.NotNull] get; private set; }


        [JetBrains.Annotations.NotNull]
        public BriviNex.EasyOpc.UA.OperationModel.EasyUAMonitoredItemArguments MonitoredItemArguments { [System.Diagnostics.Contracts.Pure] [JetBrains.Annotations.NotNull] get; private set; }


        [JetBrains.Annotations.NotNull]
        public BriviNex.EasyOpc.UA.Toolkit.UASmartSession SmartSession { [System.Diagnostics.Contracts.Pure] [JetBrains.Annotations.NotNull] get; private set; }


        /// <summary>
        /// Null is allowed. Code inside the assembly can set or replace it after construction.
        /// </summary>
        [JetBrains.Annotations.CanBeNull]
        public BriviNex.EasyOpc.UA.Toolkit.UASmartSubscription SmartSubscription { [System.Diagnostics.Contracts.Pure] [JetBrains.Annotations.CanBeNull] get; internal set; }


        /// <summary>
        /// Null is allowed, like SmartSubscription, and it can be assigned after the item is
        /// created.
        /// </summary>
        [JetBrains.Annotations.CanBeNull]
        public BriviNex.EasyOpc.UA.Toolkit.UASmartMonitoredItem SmartMonitoredItem { [System.Diagnostics.Contracts.Pure] [JetBrains.Annotations.CanBeNull] get; internal set; }



        /// <summary>
        /// Stays 0 until code inside the assembly assigns a value.
        /// </summary>
        [System.Diagnostics.Contracts.Pure]
        public int Handle { get; internal set; }


        [JetBrains.Annotations.UsedImplicitly]
        private void ObjectInvariant()
        {
        }
    }
}
