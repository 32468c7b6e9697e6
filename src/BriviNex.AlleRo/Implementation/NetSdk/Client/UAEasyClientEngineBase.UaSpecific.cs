/*
 * Ties an OPC UA client engine to the lifetime of its process and exposes typed views of its
 * parameter objects. The constructor subscribes to the AppDomain unload, process-exit and
 * unhandled-exception events. It then stores default shared parameters and begins an external
 * connect. When the domain unloads, the engine is disposed; unhandled exceptions are only logged.
 * Certificate acceptance goes to an interaction service that is looked up on each use, with a
 * null-object fallback.
 */
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.Reflection.Emit;
using Microsoft.Extensions.DependencyInjection;
using Opc.Ua;
using System.ComponentModel;
using BriviNex.BaseLib.ComponentModel;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Diagnostics.Managed;
using BriviNex.BaseLib.Internal;
using BriviNex.BaseLib.IO;
using BriviNex.BaseLib.Net;
using BriviNex.BaseLib.Net.NetworkInformation;
using BriviNex.BaseLib.Runtime;
using BriviNex.BaseLib.Runtime.InteropServices;
using BriviNex.BaseLib.Security.Cryptography.PkiCertificates;
using BriviNex.BaseLib.Threading;
using BriviNex.BaseLib.Xml;
using BriviNex.EasyOpc.UA.Engine;
using BriviNex.EasyOpc.UA.Interaction;
using BriviNex.EasyOpc.UA.Internal;
using BriviNex.EasyOpc.UA.OperationModel;
using BriviNex.EasyOpc.UA.Toolkit.Client;
using Enumerable = System.Linq.Enumerable;
using Testing = BriviNex.BaseLib.Testing;
using Managed = BriviNex.BaseLib.Diagnostics.Managed;

namespace BriviNex.EasyOpc.UA.Implementation.NetSdk.Client;

[Description("EasyOPC-UA client engine base.")]
internal class UAEasyClientEngineBase : UASmartClientEngine
{
    #region Protected Static Properties

    /// <summary>
    /// Created once, when the type is initialized, from the manager under TraceSourceName; the
    /// switch defaults to the "Error" level.
    /// </summary>
    [JetBrains.Annotations.NotNull]
    [System.Diagnostics.Switch(TraceSourceName, typeof(SourceSwitch), SwitchDescription = "EasyOPC-UA client engine base.")]
    [Managed.SwitchDefault(TraceSourceName, "Error")]
    [Managed.TraceSource(TraceSourceName)]
    internal static TraceSource TraceSource { get; } = TraceSourceManager.Instance.ProtectedGetTraceSource(TraceSourceName);

    [JetBrains.Annotations.NotNull]
    [Managed.ActivitySource(ProfilingActivitySourceName, ServiceName = "UAEngine", ServiceNamespace = "BriviNex.EasyOpc.UA", TelemetryArea = "Profiling")]
    protected static ActivitySource ProfilingActivitySource { get; } = ActivitySourceManager.Instance.ProtectedGetActivitySource(ProfilingActivitySourceName);

    #endregion

    #region Constructor

    /// <summary>
    /// Passes NullServiceProvider.Instance, so the base class always receives a non-null provider.
    /// </summary>
    protected UAEasyClientEngineBase()
    :
        this(NullServiceProvider.Instance)
    {
    }

    protected UAEasyClientEngineBase([JetBrains.Annotations.NotNull] IServiceProvider serviceProvider)
    :
        base(serviceProvider.PassThroughNonNull(nameof(serviceProvider)))
    {
        // These static AppDomain events keep delegates to this instance, which keeps the engine
        // reachable from them for as long as the domain lives.
        AppDomain.CurrentDomain.DomainUnload += this.CurrentDomainDomainUnloadHandler;
        AppDomain.CurrentDomain.ProcessExit += this.CurrentDomainProcessExitHandler;
        AppDomain.CurrentDomain.UnhandledException += this.CurrentDomainOnUnhandledException;

        // Set before BeginExternalConnect, so SharedParameters and ClientEngineParameters already
        // hold a value if anything reads them during that call.
        _sharedParameters = EasyUAClientSharedParameters.Default;

        // Starts from the constructor with a null argument, after the event subscriptions and the
        // shared parameters are in place.
        BeginExternalConnect(null);
    }

    [UsedImplicitly]
    private void ObjectInvariant()
    {
    }

    #endregion

    #region Public Properties

    [Testing.InvalidValue(null, typeof(ArgumentNullException))]
    [JetBrains.Annotations.NotNull]
    public new EasyUAClientAdaptableParameters AdaptableParameters
    {
        // Reads through to the base property and casts; an object of another type there throws
        // InvalidCastException.
        get { return (EasyUAClientAdaptableParameters) base.ClientAdaptableParameters; }
        set { base.ClientAdaptableParameters = value; }
    }

    public override UAClientEngineParameters ClientEngineParameters
    {
        // Not cached: replacing SharedParameters changes what this returns at once.
        get { return SharedParameters.EngineParameters; }
    }

    [JetBrains.Annotations.NotNull]
    public EasyUAClientEngineParameters EasyEngineParameters
    {
        // A direct cast of the base SmartEngineParameters, so it fails the same way if that object
        // has another type.
        get { return (EasyUAClientEngineParameters) this.SmartEngineParameters; }
    }

    [Testing.InvalidValue(null, typeof(ArgumentNullException))]
    [JetBrains.Annotations.NotNull]
    public EasyUAClientSharedParameters SharedParameters
    {
        // PassThroughNonNull rejects null, which keeps _sharedParameters non-null after
        // construction.
        set { _sharedParameters = value.PassThroughNonNull(nameof(value)); }
        get { return _sharedParameters; }
    }

    #endregion

    #region Private Methods

    [JetBrains.Annotations.NotNull]
    internal IEasyUAClientServerInteraction ClientServerInteraction
    {
        get
        {
            // Looked up on every access rather than cached, so a service registered later is
            // picked up; when none is found, the null instance is returned, so callers never need
            // a null check.
            IEasyUAClientServerInteraction result = this.InteractionProvider.GetService<IEasyUAClientServerInteraction>();
            return result ?? NullEasyUAClientServerInteraction.Instance;
        }
    }

    private void CurrentDomainOnUnhandledException([JetBrains.Annotations.CanBeNull]
    object sender, [JetBrains.Annotations.NotNull]
    UnhandledExceptionEventArgs unhandledExceptionEventArgs)
    {
        object exceptionObject = unhandledExceptionEventArgs.ExceptionObject;
        bool isTerminating = unhandledExceptionEventArgs.IsTerminating;

        AppDomain appDomain = AppDomain.CurrentDomain;
        // A null exception object gives a null type, which prints as empty text in the messages
        // below.
        Type exceptionObjectType = exceptionObject?.GetType();

        // A terminating runtime is logged as a warning, while a non-terminating one is logged as
        // an error; neither branch rethrows or handles the exception.
        if (isTerminating)
        {
            string message = $"An exception has not been handled by the application domain \"{appDomain.FriendlyName}\", Id {appDomain.Id}. The unhandled exception object is of type \"{exceptionObjectType}\". The common language runtime is terminating.";
            InternalWarning(message, exceptionObjectType);
            return;
        }

        string message2 = $"An exception has not been handled by the application domain \"{appDomain.FriendlyName}\", Id {appDomain.Id}. The unhandled exception object is of type \"{exceptionObjectType}\". The common language runtime is not terminating.";
        InternalError(message2, exceptionObjectType);
    }

    private void CurrentDomainDomainUnloadHandler([JetBrains.Annotations.NotNull] object sender, [JetBrains.Annotations.NotNull] EventArgs e)
    {
        // Unloading the domain disposes the whole engine through this handler.
        Dispose();
    }

    private void CurrentDomainProcessExitHandler([JetBrains.Annotations.NotNull] object sender, [JetBrains.Annotations.NotNull] EventArgs e)
    {
    }

    #endregion

    #region Protected Methods

    protected override bool UserAcceptCertificate(string caption, string endpointUriString, string validationErrorMessage, IPkiCertificate certificate, IPkiCommunicationStoreGroup pkiCommunicationStoreGroup, bool defaultAccept, int millisecondsTimeout, object cancellationGroup)
    {
        // Forwards every argument unchanged and puts the engine's ServiceProvider first; the
        // interaction service decides the result, including how defaultAccept and the timeout
        // apply.
        return ClientServerInteraction.AcceptCertificate
        (
            ServiceProvider,
            caption,
            endpointUriString,
            validationErrorMessage,
            certificate,
            pkiCommunicationStoreGroup,
            defaultAccept,
            millisecondsTimeout,
            cancellationGroup
        );
    }

    #endregion

    #region Private Constants

    // ReSharper disable StringLiteralTypo
    protected const string OptionName = "EasyUAClient";
    // ReSharper restore StringLiteralTypo

    private const string TraceSourceName = "BriviNex.EasyOpc.UA.UAEasyClientEngineBase";
    /// <summary>
    /// These names are compile-time constants, so the static property initializers above can use
    /// them whatever the declaration order.
    /// </summary>
    private const string ProfilingActivitySourceName = "BriviNex.EasyOpc.UA.UAEasyClientEngine.Profiling";

    #endregion

    #region Private Fields

    /// <summary>
    /// Always non-null: the constructor sets it to the default instance, and the setter refuses
    /// null.
    /// </summary>
    [JetBrains.Annotations.NotNull]
    private EasyUAClientSharedParameters _sharedParameters;

    #endregion
}
