/*
 * A base client engine that, when constructed, subscribes to app-domain lifecycle events, starts
 * from the default shared parameters and then calls BeginExternalConnect with a null argument. On
 * domain unload the engine disposes itself. An unhandled exception is traced as critical and
 * reported as an internal warning or error, depending on whether the runtime will terminate. Typed
 * properties cast the base class's adaptable and smart engine parameters, and the client engine
 * parameters are read through the shared parameters. Certificate acceptance prompts go to an
 * interaction service resolved from the interaction provider, falling back to a null
 * implementation.
 */
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Globalization;
using JetBrains.Annotations;
using Microsoft.Extensions.DependencyInjection;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Diagnostics.Extensions;
using BriviNex.BaseLib.Diagnostics.Managed;
using BriviNex.BaseLib.Internal;
using BriviNex.BaseLib.Security.Cryptography.PkiCertificates;
using BriviNex.BaseLib.Testing;
using BriviNex.EasyOpc.UA.Engine;
using BriviNex.EasyOpc.UA.Interaction;
using BriviNex.EasyOpc.UA.Toolkit;
using BriviNex.EasyOpc.UA.Toolkit.ClientServer;

namespace BriviNex.EasyOpc.UA.Implementation.NetSdk.ClientServer
{

#region Class EasyUAClientEngineBase

/// <summary>
/// EasyOPC-UA client engine base.
/// </summary>
[Description("EasyOPC-UA client engine base.")]
internal class EasyUAClientEngineBase : UASmartClientEngine
{

/// <summary>
/// EasyOPC-UA client engine base.
/// </summary>
protected EasyUAClientEngineBase()
    : this(NullServiceProvider.Instance)
{
}

/// <summary>
/// EasyOPC-UA client engine base.
/// </summary>
/// <param name="serviceProvider">IServiceProvider containing services to be used by the object.</param>
protected EasyUAClientEngineBase([NotNull] IServiceProvider serviceProvider)
    : base(Check.PassThroughNonNull(serviceProvider, "serviceProvider"))
{
    // The AppDomain events are static, so these subscriptions keep this engine reachable for as
    // long as the domain lives.
    AppDomain.CurrentDomain.DomainUnload += CurrentDomainDomainUnloadHandler;
    AppDomain.CurrentDomain.ProcessExit += CurrentDomainProcessExitHandler;
    AppDomain.CurrentDomain.UnhandledException += CurrentDomainOnUnhandledException;

    // Assigned before BeginExternalConnect, so SharedParameters and ClientEngineParameters, which
    // reads through it, are non-null from this point on.
    _sharedParameters = EasyUASharedParameters.Default;

    this.BeginExternalConnect(null);
}

private void CurrentDomainDomainUnloadHandler([NotNull] object sender, [NotNull] EventArgs e)
{
    // Releases the engine's resources before the domain goes away.
    Dispose();
}

private void CurrentDomainOnUnhandledException([CanBeNull] object sender, [NotNull] UnhandledExceptionEventArgs unhandledExceptionEventArgs)
{
    var exceptionObject = unhandledExceptionEventArgs.ExceptionObject;
    var isTerminating = unhandledExceptionEventArgs.IsTerminating;
    var currentDomain = AppDomain.CurrentDomain;

    // Logged before the type test, so a thrown object that is not an Exception is still recorded
    // by its type; a null object logs an empty type through the null-conditional call.
    TraceSource.SafeTraceEvent(TraceEventType.Critical, 0,
        "Exception not caught in application domain \"{0}\", id {1}. Exception object type: '{2}', is terminating: {3}.",
        currentDomain.FriendlyName,
        currentDomain.Id,
        exceptionObject?.GetType(),
        isTerminating);

    // ExceptionObject can be any object, so full details are traced only when it is an Exception.
    var exception = exceptionObject as Exception;
    if (exception != null)
    {
        TraceSource.SafeTraceEvent(TraceEventType.Critical, 0,
            "Application domain unhandled exception details:\n{0}", exception);
    }

    // A terminating exception is reported as a warning, while one the application survives is
    // reported as an error.
    if (isTerminating)
    {
        // .NET Runtime will terminate the process.
        var errorMessage = string.Format(CultureInfo.CurrentCulture,
            Resource1.EasyUAEngineBase_CurrentDomainOnUnhandledException_Terminating_ErrorMessageFormat,
            exceptionObject?.GetType(), currentDomain.FriendlyName, currentDomain.Id);
        UAEngineBase.InternalWarning(errorMessage);
    }
    else
    {
        // .NET Runtime will (by default) print exception details on the console window,
        // and the application continues to run.
        var errorMessage = string.Format(CultureInfo.CurrentCulture,
            Resource1.EasyUAEngineBase_CurrentDomainOnUnhandledException_NotTerminating_ErrorMessageFormat,
            exceptionObject?.GetType(), currentDomain.FriendlyName, currentDomain.Id);
        UAEngineBase.InternalError(errorMessage);
    }
}

/// <summary>
/// Subscribed in the constructor, but it does nothing on process exit.
/// </summary>
private void CurrentDomainProcessExitHandler([NotNull] object sender, [NotNull] EventArgs e)
{
}

[UsedImplicitly]
private void ObjectInvariant()
{
}

[InvalidValue(null, typeof(ArgumentNullException))]
[NotNull]
public EasyUAAdaptableParameters AdaptableParameters
{
    // The cast throws InvalidCastException if the base class holds adaptable parameters of another
    // type.
    get { return (EasyUAAdaptableParameters)this.ClientAdaptableParameters; }
    set { this.ClientAdaptableParameters = value; }
}

public override UAClientEngineParameters ClientEngineParameters
{
    // Read on each access, so assigning a new SharedParameters changes what this returns.
    get { return this.SharedParameters.EngineParameters; }
}

[NotNull]
public EasyUAEngineParameters EasyEngineParameters
{
    get { return (EasyUAEngineParameters)this.SmartEngineParameters; }
}

[InvalidValue(null, typeof(ArgumentNullException))]
[NotNull]
public EasyUASharedParameters SharedParameters
{
    get { return _sharedParameters; }
    // Null is rejected by the check, and the value is returned and stored unchanged.
    set { _sharedParameters = Check.PassThroughNonNull(value, "value"); }
}

protected override bool UserAcceptCertificate(string caption, string endpointUriString, string validationErrorMessage, IPkiCertificate certificate,
    bool defaultAccept, int millisecondsTimeout, [CanBeNull] object cancellationGroup)
{
    // The interaction is resolved on every call, so a service registered later on the provider is
    // picked up here.
    var userInteraction = this.ClientInteraction;
    return userInteraction.AcceptCertificate(this.ServiceProvider, caption, endpointUriString, validationErrorMessage, certificate, defaultAccept,
        millisecondsTimeout, cancellationGroup);
}

[NotNull]
internal IEasyUAClientInteraction ClientInteraction
{
    get
    {
        // Requires InteractionProvider to implement IServiceProvider, otherwise the cast throws;
        // if no service is registered, the null interaction object is used.
        var interactionProvider = (IServiceProvider)this.InteractionProvider;
        return interactionProvider.GetService<IEasyUAClientInteraction>() ?? NullEasyUAClientInteraction.Instance;
    }
}

#region Tracing

[NotNull]
[Switch(TraceSourceName, typeof(SourceSwitch), SwitchDescription = "EasyOPC-UA client engine base.")]
[SwitchDefault(TraceSourceName, "Error")]
[TraceSource(TraceSourceName)]
internal static TraceSource TraceSource { get; } = TraceSourceManager.Instance.ProtectedGetTraceSource(TraceSourceName);

protected const string OptionName = "EasyUAClient";

/// <summary>
/// Keys both the trace source and its switch, which defaults to the Error level.
/// </summary>
private const string TraceSourceName = "BriviNex.EasyOpc.UA.EasyUAClientEngineBase";

#endregion

// ReSharper disable NotNullMemberIsNotInitialized
[NotNull]
private EasyUASharedParameters _sharedParameters;
// ReSharper restore NotNullMemberIsNotInitialized

}

#endregion

}
