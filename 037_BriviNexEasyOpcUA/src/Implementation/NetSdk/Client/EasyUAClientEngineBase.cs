/*
 * Provides the shared base of the EasyOPC-UA client engine on top of the smart client engine.
 * Construction subscribes the engine to process-wide application domain events, seeds the shared
 * parameters from their default and then begins an external connect. The parameter properties cast
 * or forward the base engine's generic parameter slots to their EasyOPC-UA types, and the engine
 * parameters are always read through the current shared parameters. Certificate acceptance is
 * handed to an interaction service resolved on each use, with a null interaction as fallback.
 * Diagnostics go through a static trace source and a profiling activity source, each created once
 * per type.
 */
namespace BriviNex.EasyOpc.UA.Implementation.NetSdk.Client
{
    #region Using Directives

    // ReSharper disable UnusedMember.Global

    using System;
    using System.ComponentModel;
    using System.Diagnostics;

    using JetBrains.Annotations;

    using Microsoft.Extensions.DependencyInjection;

    using BriviNex.BaseLib.Diagnostics;
    using BriviNex.BaseLib.Diagnostics.Extensions;
    using BriviNex.BaseLib.Diagnostics.Managed;
    using BriviNex.BaseLib.Testing;

    using BriviNex.EasyOpc.UA.Engine;
    using BriviNex.EasyOpc.UA.Interaction;
    using BriviNex.EasyOpc.UA.Toolkit.Client;

    #endregion

    /// <summary>EasyOPC-UA client engine base.</summary>
    [Description("EasyOPC-UA client engine base.")]
    internal class EasyUAClientEngineBase : UASmartClientEngine
    {
        #region Constants

        /// <summary>The option name.</summary>
        protected const string OptionName = "EasyUAClient";

        /// <summary>
        /// Each name is used both in its property's attribute and in its lookup, so the attribute
        /// and the lookup stay tied to the same source.
        /// </summary>
        private const string ProfilingActivitySourceName = "BriviNex.EasyOpc.UA.EasyUAClientEngine.Profiling";
        private const string TraceSourceName = "BriviNex.EasyOpc.UA.EasyUAClientEngineBase";

        #endregion

        #region Private Fields

        /// <summary>
        /// Holds a non-null value from construction on, because the SharedParameters setter rejects
        /// null.
        /// </summary>
        [NotNull]
        private EasyUASharedParameters _sharedParameters;

        #endregion

        #region Construction and Destruction

        /// <summary>Constructor.</summary>
        protected EasyUAClientEngineBase()
            : this(BaseLib.Internal.NullServiceProvider.Instance)
        {
        }

        /// <summary>Constructor.</summary>
        /// <param name="serviceProvider">The service provider.</param>
        protected EasyUAClientEngineBase([NotNull] IServiceProvider serviceProvider)
            : base(serviceProvider.PassThroughNonNull(nameof(serviceProvider)))
        {
            // The application domain's static events keep a reference to this instance, so the
            // engine stays reachable for as long as the domain lives.
            AppDomain.CurrentDomain.DomainUnload += CurrentDomainDomainUnloadHandler;
            AppDomain.CurrentDomain.ProcessExit += CurrentDomainProcessExitHandler;
            AppDomain.CurrentDomain.UnhandledException += CurrentDomainOnUnhandledException;

            // This is assigned before the connect below is begun, so ClientEngineParameters can
            // read through it from then on.
            _sharedParameters = EasyUASharedParameters.Default;

            // The connect is begun last, after the handlers and parameters are in place.
            BeginExternalConnect(null);
        }

        #endregion

        #region Public Properties

        /// <summary>The adaptable parameters.</summary>
        [NotNull]
        [InvalidValue(null, typeof(ArgumentNullException))]
        public EasyUAAdaptableParameters AdaptableParameters
        {
            // The base slot is cast directly, so it throws InvalidCastException if the slot holds
            // some other parameter type.
            get => (EasyUAAdaptableParameters)ClientAdaptableParameters;
            set => ClientAdaptableParameters = value;
        }

        /// <summary>The engine parameters.</summary>
        public override UAClientEngineParameters ClientEngineParameters
        {
            // The value follows whatever SharedParameters currently holds, so replacing the shared
            // parameters also changes what this returns.
            get => SharedParameters.EngineParameters;
        }

        /// <summary>The engine parameters.</summary>
        [NotNull]
        public EasyUAEngineParameters EasyEngineParameters
        {
            // This is the same direct cast as AdaptableParameters and has the same failure if the
            // type does not match.
            get => (EasyUAEngineParameters)SmartEngineParameters;
        }

        /// <summary>The shared parameters.</summary>
        [NotNull]
        [InvalidValue(null, typeof(ArgumentNullException))]
        public EasyUASharedParameters SharedParameters
        {
            get => _sharedParameters;
            // The attribute declares that null is rejected with ArgumentNullException, which keeps
            // the field's non-null rule.
            set => _sharedParameters = value.PassThroughNonNull(nameof(value));
        }

        #endregion

        #region Private Methods

        private void CurrentDomainDomainUnloadHandler([NotNull] object sender, [NotNull] EventArgs e)
        {
            // The engine is disposed when its domain unloads, so its resources are released with
            // the domain.
            Dispose();
        }

        private void CurrentDomainOnUnhandledException([CanBeNull] object sender,
            [NotNull] UnhandledExceptionEventArgs unhandledExceptionEventArgs)
        {
            object exceptionObject = unhandledExceptionEventArgs.ExceptionObject;
            bool isTerminating = unhandledExceptionEventArgs.IsTerminating;
            AppDomain currentDomain = AppDomain.CurrentDomain;
            // This is null when no exception object is supplied, and then an empty type is
            // formatted in the messages below.
            Type exceptionType = exceptionObject?.GetType();

            TraceSource.SafeTraceEvent(TraceEventType.Critical, 0,
                "Exception not caught in application domain \"{0}\", id {1}. Exception object type: '{2}', is terminating: {3}.",
                currentDomain.FriendlyName,
                currentDomain.Id,
                exceptionType,
                isTerminating);

            // The exception object need not derive from Exception, so the full details are traced
            // only when it does.
            var exception = exceptionObject as Exception;
            if (exception != null)
            {
                TraceSource.SafeTraceEvent(TraceEventType.Critical, 0, "Application domain unhandled exception details:\n{0}",
                    exception);
            }

            // A terminating runtime is reported as a warning and a surviving one as an error,
            // after both critical traces above.
            if (isTerminating)
            {
                InternalWarning(
                    $"An exception has not been handled by the application domain \"{currentDomain.FriendlyName}\", Id {currentDomain.Id}. The unhandled exception object is of type \"{exceptionType}\". The common language runtime is terminating.",
                    exceptionType);
            }
            else
            {
                InternalError(
                    $"An exception has not been handled by the application domain \"{currentDomain.FriendlyName}\", Id {currentDomain.Id}. The unhandled exception object is of type \"{exceptionType}\". The common language runtime is not terminating.",
                    exceptionType);
            }
        }

        private void CurrentDomainProcessExitHandler([NotNull] object sender, [NotNull] EventArgs e)
        {
        }

        /// <summary>The object invariant method.</summary>
        [UsedImplicitly]
        private void ObjectInvariant()
        {
        }

        #endregion

        #region Overridden Methods

        /// <inheritdoc/>
        protected override bool UserAcceptCertificate(string caption, string endpointUriString, string validationErrorMessage,
            BaseLib.Security.Cryptography.PkiCertificates.IPkiCertificate certificate,
            BaseLib.Security.Cryptography.PkiCertificates.IPkiCommunicationStoreGroup pkiCommunicationStoreGroup,
            bool defaultAccept, int millisecondsTimeout, object cancellationGroup)
        {
            // The service provider is passed along with every certificate detail, the default
            // decision, the timeout and the cancellation group.
            return ClientInteraction.AcceptCertificate(ServiceProvider, caption, endpointUriString, validationErrorMessage,
                certificate, pkiCommunicationStoreGroup, defaultAccept, millisecondsTimeout, cancellationGroup);
        }

        #endregion

        #region Internal Protected Properties

        [NotNull]
        internal IEasyUAClientInteraction ClientInteraction
        {
            get
            {
                // The service is resolved again on each read, so a service registered later takes
                // effect.
                IEasyUAClientInteraction service = InteractionProvider.GetService<IEasyUAClientInteraction>();
                // This fallback means callers such as UserAcceptCertificate never need a null
                // check.
                return service ?? NullEasyUAClientInteraction.Instance;
            }
        }

        /// <summary>The activity source for profiling.</summary>
        [ActivitySource(ProfilingActivitySourceName, TelemetryArea = "Profiling", ServiceName = "UAEngine", ServiceNamespace = "BriviNex.EasyOpc.UA")]
        [NotNull]
        protected static ActivitySource ProfilingActivitySource { get; } =
            ActivitySourceManager.Instance.ProtectedGetActivitySource(ProfilingActivitySourceName);

        /// <summary>The trace source for troubleshooting.</summary>
        [Switch(TraceSourceName, typeof(SourceSwitch), SwitchDescription = "EasyOPC-UA client engine base.")]
        [SwitchDefault(TraceSourceName, "Error")]
        [TraceSource(TraceSourceName)]
        [NotNull]
        internal static TraceSource TraceSource { get; } = TraceSourceManager.Instance.ProtectedGetTraceSource(TraceSourceName);

        #endregion
    }
}
