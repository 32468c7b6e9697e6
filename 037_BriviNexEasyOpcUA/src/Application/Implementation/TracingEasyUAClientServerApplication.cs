/*
 * Wraps another IEasyUAClientServerApplication and forwards every member to it, writing trace
 * lines around most calls to one static TraceSource. Each traced call draws a grouping id from
 * GroupingCounter and puts it on its entry, result and error lines, so the lines of one call share
 * that id. A typical method follows a fixed order. It checks its arguments, writes a Verbose entry
 * line, calls the inner object, writes an Error line and rethrows on UAException, and otherwise
 * writes an Information line with the result. The inner object is held for the wrapper's lifetime
 * and disposed with it, while events, service lookup, event locking and a few properties pass
 * straight through with no trace.
 */
using System;
using System.Diagnostics;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;

using JetBrains.Annotations;

using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Diagnostics.Managed;
using BriviNex.BaseLib.Instrumentation.Internal;
using BriviNex.BaseLib.Collections.Specialized;
using BriviNex.BaseLib.ComponentModel;
using BriviNex.BaseLib.Configuration.Discovery;
using BriviNex.BaseLib.Identification;
using BriviNex.BaseLib.Internal;
using BriviNex.BaseLib.Security;
using BriviNex.BaseLib.Security.Cryptography.PkiCertificates;

using BriviNex.EasyOpc.UA.AddressSpace;
using BriviNex.EasyOpc.UA.Discovery;
using BriviNex.EasyOpc.UA.OperationModel;
using BriviNex.EasyOpc.UA.Diagnostics.Managed;
using BriviNex.EasyOpc.UA.Gds;
using BriviNex.EasyOpc.UA.Administration;

namespace BriviNex.EasyOpc.UA.Application.Implementation
{

/// <summary>
/// <see cref="IEasyUAClientServerApplication"/> implementation that just wraps another object,
/// adding tracing functionality.
/// </summary>
[Designable(false)]
[SurfacesPublicly(typeof(IEasyUAClientServerApplication))]
internal class TracingEasyUAClientServerApplication : IEasyUAClientServerApplication, ITraceable
{
    #region Construction

    /// <summary>Constructor.</summary>
    /// <param name="innerClientApplication">Inner client application object.</param>
    public TracingEasyUAClientServerApplication([NotNull] IEasyUAClientServerApplication innerClientApplication)
    {
        // The parameter is marked NotNull and is stored as given. Every member below delegates
        // through this field, so the wrapper keeps no state of its own apart from the lineage and
        // the counter.
        _innerClientApplication = innerClientApplication;
        // If the inner object is itself ITraceable, its lineage is reused, so a chain of wrappers
        // around one object reports a single lineage. Otherwise a new Luid is created for this
        // wrapper. Example: wrapping a traceable inner object whose lineage is L gives this
        // wrapper TracingLineage L as well.
        TracingLineage = (innerClientApplication as ITraceable)?.TracingLineage ?? Luid.NewLuid();
        // The counter is built from TracingLineage, so this line must run after the lineage is
        // assigned. If the two lines were swapped, the counter would be built from the default
        // Luid value.
        GroupingCounter = new LongObjectCounter<Luid>(TracingLineage);
    }

    /// <summary>
    /// Returns a string that represents the current object.
    /// </summary>
    /// <returns>A string that represents the current object.</returns>
    [MustUseReturnValue]
    public override string ToString()
    {
        // Prefixes the inner object's own text. Nested wrappers therefore read as "Tracing ->
        // Tracing -> ..." with the innermost object's text last.
        return @"Tracing -> "+_innerClientApplication;
    }

    #endregion

    #region Implementation of IDisposable

    /// <summary>
    /// Disposal is forwarded with no trace line. Members that later reach the disposed inner object
    /// are documented below as throwing ObjectDisposedException, and the wrapper passes that
    /// exception on without writing an error line.
    /// </summary>
    public void Dispose()
    {
        _innerClientApplication.Dispose();
    }

    #endregion

    #region Implementation of IEventLocking

    /// <summary>
    /// Determines whether events are currently locked.
    /// </summary>
    [DefaultValue(false)]
    [Description("Determines whether events are currently locked.")]
    [DisplayName("Are Events Locked")]
    [ThrowsNothing]
    public bool AreEventsLocked
    {
        // Read from the inner object on every access and never cached. The value reflects lock
        // changes made through this wrapper or made on the inner object directly.
        [DebuggerStepThrough]
        get { return _innerClientApplication.AreEventsLocked; }
    }

    /// <summary>
    /// Locking and unlocking are forwarded with no trace. Because the wrapper keeps no lock state,
    /// callers must pair LockEvents and UnlockEvents in whatever way the inner object requires.
    /// </summary>
    public void LockEvents()
    {
        _innerClientApplication.LockEvents();
    }

    public void UnlockEvents()
    {
        _innerClientApplication.UnlockEvents();
    }

    #endregion

    #region Implementation of IServiceProvider

    /// <summary>
    /// Service lookups go to the inner object with no trace, so the wrapper offers the same
    /// services as the object it wraps.
    /// </summary>
    [CanBeNull]
    public object GetService([NotNull] Type serviceType)
    {
        // A null service type is rejected here, before the inner object sees the call.
        Always.RequiresNotNull(serviceType);
        {
            return _innerClientApplication.GetService(serviceType);
        }
    }

    #endregion

    #region Implementation of IEasyUAClientServerApplication

    /// <summary>
    /// A traced getter. It writes a header line, then one Verbose line for each entry, mapping a
    /// GDS endpoint URI string to an application id, and returns the inner dictionary object. No
    /// closing result line is written, so an empty dictionary produces only the header line. If the
    /// inner getter throws, the exception escapes with no error line.
    /// </summary>
    public IReadOnlyDictionary<string, UANodeId> ApplicationIdDictionary
    {
        [DebuggerStepThrough]
        get
        {
            // Each read of the property draws its own id. The header line and all the entry lines
            // of that read share the id.
            var groupingId = GroupingCounter.Next();

            TraceSource.TraceEvent(TraceEventType.Verbose, 0, "{0} {1}:",
                groupingId, "ApplicationIdDictionary");

            var result = _innerClientApplication.ApplicationIdDictionary;
            // The loop runs on every read, whatever the switch level, because the level check
            // happens inside each TraceEvent call. Its cost therefore grows with the number of
            // entries even when Verbose lines are filtered out.
            foreach (var pair in result)
            {
                TraceSource.TraceEvent(TraceEventType.Verbose, 0,
                    "{0} {1}: gdsEndpointUriString \"{2}\" -> applicationId {3}",
                    groupingId, "ApplicationIdDictionary", pair.Key, pair.Value);
            }
            // Returns the same dictionary object that was just enumerated, not a new one.
            return result;
        }
    }

    /// <summary>
    /// The simple traced getters all work the same way: draw an id, read the inner value, then
    /// write one Information line of the form "id Name: -&gt; value". They write no entry line, and
    /// an exception from the inner getter escapes with no trace.
    /// </summary>
    public IPkiApplicationStoreGroup ApplicationStoreGroup
    {
        get
        {
            var groupingId = GroupingCounter.Next();

            var result = _innerClientApplication.ApplicationStoreGroup;

            // The result is formatted through its ToString. A null result leaves the slot after
            // "->" empty in the composite format.
            TraceSource.TraceInformation("{0} {1}: -> {2}",
                groupingId, "ApplicationStoreGroup", result);

            return result;
        }
    }

    /// <exception cref="ObjectDisposedException">The object has been disposed.</exception>
    public CertificateGenerationParameters CertificateGenerationParameters
    {
        get
        {
            var groupingId = GroupingCounter.Next();

            // Follows the same pattern as ApplicationStoreGroup. The parameters object is read
            // first and written afterwards, so the line appears only when the read succeeds.
            var result = _innerClientApplication.CertificateGenerationParameters;

            TraceSource.TraceInformation("{0} {1}: -> {2}",
                groupingId, "CertificateGenerationParameters", result);

            return result;
        }
    }

    public UACertificateRequestParameters CertificateRequestParameters
    {
        get
        {
            var groupingId = GroupingCounter.Next();

            var result = _innerClientApplication.CertificateRequestParameters;

            // The line appears at Information level and carries only the grouping id, the property
            // name and the result text.
            TraceSource.TraceInformation("{0} {1}: -> {2}",
                groupingId, "CertificateRequestParameters", result);

            return result;
        }
    }

    /// <exception cref="ObjectDisposedException">The object has been disposed.</exception>
    public UANodeId DefaultCertificateTypeId
    {
        get
        {
            var groupingId = GroupingCounter.Next();

            // The node id is written after the read. A failing read therefore leaves no line at
            // all for this id.
            var result = _innerClientApplication.DefaultCertificateTypeId;

            TraceSource.TraceInformation("{0} {1}: -> {2}",
                groupingId, "DefaultCertificateTypeId", result);

            return result;
        }
    }

    /// <summary>
    /// HostNames and PackCertificateTypeIds pass through with no trace. The caller receives
    /// whatever collection the inner getter returns, and no grouping id is consumed.
    /// </summary>
    public StringCollection HostNames
    {
        [DebuggerStepThrough]
        get
        {
            return _innerClientApplication.HostNames;
        }
    }

    public UANodeIdCollection PackCertificateTypeIds
    {
        [DebuggerStepThrough]
        get
        {
            return _innerClientApplication.PackCertificateTypeIds;
        }
    }

    /// <exception cref="ObjectDisposedException">The object has been disposed.</exception>
    public bool SupportsGds
    {
        get
        {
            var groupingId = GroupingCounter.Next();

            // The flag is written as True or False in the Information line that follows.
            var result = _innerClientApplication.SupportsGds;

            TraceSource.TraceInformation("{0} {1}: -> {2}",
                groupingId, "SupportsGds", result);

            return result;
        }
    }

    /// <exception cref="ArgumentNullException">Argument '{0}' is a <b>null</b> reference (<b>Nothing</b> in Visual Basic).</exception>
    /// <exception cref="ObjectDisposedException">The object has been disposed.</exception>
    /// <exception cref="UAException">An UA exception occurs while executing the operation.</exception>
    [Throws(typeof(ArgumentNullException))]
    [Throws(typeof(ObjectDisposedException))]
    [Throws(typeof(UAException))]
    public void AssureOwnTrustedPeersCertificateOrCertificatePack(string certificateSubId, UANodeId certificateTypeId)
    {
        // A null certificateSubId is rejected before any id is drawn or any line is written, so an
        // argument failure leaves no trace from this wrapper. certificateTypeId is passed on as
        // given, and the inner object decides how to handle a null value.
        Always.RequiresNotNull(certificateSubId);
        {
            var groupingId = GroupingCounter.Next();

            // The entry line is written at Verbose level with the sub id in quotes, so it appears
            // only when the switch lets Verbose through. The matching success line below is
            // written at Information level.
            TraceSource.TraceEvent(TraceEventType.Verbose, 0, "{0} {1}: certificateSubId \"{2}\", certificateTypeId {3}",
                groupingId, "AssureOwnTrustedPeersCertificateOrCertificatePack", certificateSubId, certificateTypeId);

            // Only UAException is caught. Any other exception type leaves the method with only the
            // entry line written for this id.
            try
            {
                _innerClientApplication.AssureOwnTrustedPeersCertificateOrCertificatePack(certificateSubId, certificateTypeId);
            }
            catch (UAException exception)
            {
                // The error line formats the exception's InnerException rather than the
                // UAException itself. When InnerException is null, that slot is empty.
                TraceSource.TraceEvent(TraceEventType.Error, 0, "{0} {1}: certificateSubId \"{2}\", certificateTypeId {3} -> *** {4}",
                    groupingId, "AssureOwnTrustedPeersCertificateOrCertificatePack", certificateSubId, certificateTypeId, exception.InnerException);
                // A bare throw rethrows the same UAException object with its original stack trace,
                // so callers see the inner failure unchanged.
                throw;
            }
            // This line is reached only on success. The trailing "->" with nothing after it marks
            // a void call that completed.
            TraceSource.TraceInformation("{0} {1}: certificateSubId \"{2}\", certificateTypeId {3} ->",
                groupingId, "AssureOwnTrustedPeersCertificateOrCertificatePack", certificateSubId, certificateTypeId);
        }
    }

    /// <exception cref="ArgumentNullException">Argument '{0}' is a <b>null</b> reference (<b>Nothing</b> in Visual Basic).</exception>
    /// <exception cref="ObjectDisposedException">The object has been disposed.</exception>
    [Throws(typeof(ArgumentNullException))]
    [Throws(typeof(ObjectDisposedException))]
    public IAsyncResult BeginObtainNewCertificateOrCertificatePack(UAObtainCertificateArguments arguments,
        AsyncCallback asyncCallback, object state, IProgress<string[]> progress)
    {
        // A null arguments object is rejected before any id is drawn. The callback, the state and
        // the progress may each be null.
        Always.RequiresNotNull(arguments);
        {
            // Both wrapper lambdas below capture this id. Callback and progress lines written
            // later therefore carry the same id as the Begin lines.
            var groupingId = GroupingCounter.Next();

            TraceSource.TraceEvent(TraceEventType.Verbose, 0, "{0} {1}: arguments {2}",
                groupingId, "BeginObtainNewCertificateOrCertificatePack", arguments);

            // A null callback stays null and is not wrapped. The inner object then sees exactly
            // whether the caller asked to be called back.
            AsyncCallback newAsyncCallback = null;
            if (asyncCallback != null)
            {
                // The wrapper writes its line first and then calls the caller's callback with the
                // same IAsyncResult. An exception thrown by the caller's callback leaves this
                // lambda after the line has been written.
                newAsyncCallback = asyncResult =>
                    {
                        TraceSource.TraceInformation("{0} {1}: asyncCallback",
                            groupingId, "BeginObtainNewCertificateOrCertificatePack");
                        asyncCallback(asyncResult);
                    };
            }

            // Progress follows the same rule as the callback: it is wrapped only when the caller
            // supplied one.
            IProgress<string[]> newProgress = null;
            if (progress != null)
            {
                // Each report is written with its messages joined by string.Concat, with no
                // separator, and is then forwarded unchanged. Example: the messages {"a","b"}
                // appear as "ab" in the trace, but the caller still receives the two-element
                // array.
                newProgress = new ActionDefinedProgress<string[]>(
                    messages =>
                    {
                        TraceSource.TraceInformation("{0} {1}: progress {2}",
                            groupingId, "BeginObtainNewCertificateOrCertificatePack", string.Concat(messages));
                        progress.Report(messages);
                    });
            }
            // The wrapped callback and progress are passed instead of the caller's originals. The
            // state object is passed through untouched.
            var result = _innerClientApplication.BeginObtainNewCertificateOrCertificatePack(arguments, newAsyncCallback, state, newProgress);

            // This line is written only after Begin returns. If the inner object invokes the
            // callback before returning, the callback line appears in the trace before this one.
            TraceSource.TraceInformation("{0} {1}: arguments {2} -> {3}",
                groupingId, "BeginObtainNewCertificateOrCertificatePack", arguments, result);
            return result;
        }
    }

    /// <exception cref="ArgumentNullException">Argument '{0}' is a <b>null</b> reference (<b>Nothing</b> in Visual Basic).</exception>
    /// <exception cref="ObjectDisposedException">The object has been disposed.</exception>
    [Throws(typeof(ArgumentNullException))]
    [Throws(typeof(ObjectDisposedException))]
    public void CancelObtainNewCertificateOrCertificatePack(IAsyncResult asyncResult)
    {
        // A null asyncResult is rejected before any trace line. Cancel draws a new id, not the one
        // used by the matching Begin call.
        Always.RequiresNotNull(asyncResult);
        {
            var groupingId = GroupingCounter.Next();

            TraceSource.TraceEvent(TraceEventType.Verbose, 0, "{0} {1}:",
                groupingId, "CancelObtainNewCertificateOrCertificatePack");

            // No exception is caught here. A failing cancel leaves only the entry line and lets
            // the exception reach the caller.
            _innerClientApplication.CancelObtainNewCertificateOrCertificatePack(asyncResult);

            // The closing line carries no result, because the call returns nothing.
            TraceSource.TraceInformation("{0} {1}: ->",
                groupingId, "CancelObtainNewCertificateOrCertificatePack");
        }
    }

    /// <exception cref="ArgumentNullException">Argument '{0}' is a <b>null</b> reference (<b>Nothing</b> in Visual Basic).</exception>
    /// <exception cref="ObjectDisposedException">The object has been disposed.</exception>
    /// <exception cref="UAException">An UA exception occurs while executing the operation.</exception>
    [Throws(typeof(ArgumentNullException))]
    [Throws(typeof(ObjectDisposedException))]
    [Throws(typeof(UAException))]
    public void CreateOwnCertificateOrCertificatePack(UACreateCertificateArguments createCertificateArguments)
    {
        // A null argument object is rejected before the id is drawn. The object is then passed to
        // the inner method as given.
        Always.RequiresNotNull(createCertificateArguments);
        {
            var groupingId = GroupingCounter.Next();

            // The arguments object is formatted through its ToString in the entry, error and
            // success lines, so all three show the same text for one call.
            TraceSource.TraceEvent(TraceEventType.Verbose, 0, "{0} {1}: createCertificateArguments {2}",
                groupingId, "CreateOwnCertificateOrCertificatePack", createCertificateArguments);

            try
            {
                // Only the UAException path is traced as an error. Other exceptions from the inner
                // object escape with the entry line alone.
                _innerClientApplication.CreateOwnCertificateOrCertificatePack(createCertificateArguments);
            }
            catch (UAException exception)
            {
                TraceSource.TraceEvent(TraceEventType.Error, 0, "{0} {1}: createCertificateArguments {2} -> *** {3}",
                    groupingId, "CreateOwnCertificateOrCertificatePack", createCertificateArguments, exception.InnerException);
                throw;
            }
            TraceSource.TraceInformation("{0} {1}: createCertificateArguments {2} ->",
                groupingId, "CreateOwnCertificateOrCertificatePack", createCertificateArguments);
        }
    }

    /// <exception cref="ArgumentNullException">Argument '{0}' is a <b>null</b> reference (<b>Nothing</b> in Visual Basic).</exception>
    /// <exception cref="ObjectDisposedException">The object has been disposed.</exception>
    /// <exception cref="UAException">An UA exception occurs while executing the operation.</exception>
    /// <exception cref="OperationCanceledException">The asynchronous operation was cancelled.</exception>
    /// <exception cref="InvalidOperationException">The <b>EndXxx</b> method has already been called once for this asynchronous operation.</exception>
    [Throws(typeof(ArgumentNullException))]
    [Throws(typeof(InvalidOperationException))]
    [Throws(typeof(ObjectDisposedException))]
    [Throws(typeof(OperationCanceledException))]
    [Throws(typeof(UAException))]
    public UANodeIdPkiCertificateDictionary EndObtainNewCertificateOrCertificatePack(IAsyncResult asyncResult)
    {
        // End draws its own id, separate from the id of the Begin group. End writes no
        // IAsyncResult text, so its lines cannot be tied to a particular Begin call by id.
        Always.RequiresNotNull(asyncResult);
        {
            var groupingId = GroupingCounter.Next();

            TraceSource.TraceEvent(TraceEventType.Verbose, 0, "{0} {1}:",
                groupingId, "EndObtainNewCertificateOrCertificatePack");

            // The result is declared outside the try so it can be used after the catch blocks. It
            // is definitely assigned there, because every catch block rethrows.
            UANodeIdPkiCertificateDictionary result;
            try
            {
                result = _innerClientApplication.EndObtainNewCertificateOrCertificatePack(asyncResult);
            }
            catch (OperationCanceledException exception)
            {
                // A cancellation writes the whole OperationCanceledException at Error level. This
                // differs from the UAException branch, which writes only the InnerException. Both
                // branches rethrow the original exception.
                TraceSource.TraceEvent(TraceEventType.Error, 0, "{0} {1}: -> *** {2}",
                    groupingId, "EndObtainNewCertificateOrCertificatePack", exception);
                throw;
            }
            catch (UAException exception)
            {
                TraceSource.TraceEvent(TraceEventType.Error, 0, "{0} {1}: -> *** {2}",
                    groupingId, "EndObtainNewCertificateOrCertificatePack", exception.InnerException);
                throw;
            }
            // On success, one Information line reports the entry count, followed by one Verbose
            // line for each key and value. Example: a result with two entries writes "-> count 2"
            // and then two Verbose lines.
            TraceSource.TraceInformation("{0} {1}: -> count {2}",
                groupingId, "EndObtainNewCertificateOrCertificatePack", result.Count);
            // Exceptions other than the two caught types, such as the InvalidOperationException
            // documented for a second End call, pass through with only the entry line written.
            foreach (var pair in result)
            {
                TraceSource.TraceEvent(TraceEventType.Verbose, 0, "{0} {1}: {2} -> {3}",
                    groupingId, "EndObtainNewCertificateOrCertificatePack", pair.Key, pair.Value);
            }
            return result;
        }
    }

    /// <exception cref="ArgumentNullException">Argument '{0}' is a <b>null</b> reference (<b>Nothing</b> in Visual Basic).</exception>
    /// <exception cref="ObjectDisposedException">The object has been disposed.</exception>
    /// <exception cref="UAException">An UA exception occurs while executing the operation.</exception>
    [Throws(typeof(ArgumentNullException))]
    [Throws(typeof(ObjectDisposedException))]
    [Throws(typeof(UAException))]
    public void ExportApplicationConfiguration(Stream stream)
    {
        // A null stream is rejected here. The wrapper never reads from the stream, moves it or
        // closes it, and only formats it in its trace lines.
        Always.RequiresNotNull(stream);
        {
            var groupingId = GroupingCounter.Next();

            // The stream is formatted through its ToString. For stream types that do not override
            // ToString, this gives only the type name, so the line does not identify which stream
            // was used.
            TraceSource.TraceEvent(TraceEventType.Verbose, 0, "{0} {1}: stream {2}",
                groupingId, "ExportApplicationConfiguration", stream);

            try
            {
                // The inner object writes to the caller's stream. If it fails partway, the error
                // line below is written and the stream is left as the inner call left it.
                _innerClientApplication.ExportApplicationConfiguration(stream);
            }
            catch (UAException exception)
            {
                TraceSource.TraceEvent(TraceEventType.Error, 0, "{0} {1}: stream {2} -> *** {3}",
                    groupingId, "ExportApplicationConfiguration", stream, exception.InnerException);
                throw;
            }
            TraceSource.TraceInformation("{0} {1}: stream {2} ->",
                groupingId, "ExportApplicationConfiguration", stream);
        }
    }

    /// <exception cref="ArgumentNullException">Argument '{0}' is a <b>null</b> reference (<b>Nothing</b> in Visual Basic).</exception>
    /// <exception cref="ObjectDisposedException">The object has been disposed.</exception>
    /// <exception cref="UAException">An UA exception occurs while executing the operation.</exception>
    [Throws(typeof(ArgumentNullException))]
    [Throws(typeof(ObjectDisposedException))]
    [Throws(typeof(UAException))]
    public void ExportOwnCertificateOrCertificatePackToFile(UAExportCertificateArguments
        exportCertificateArguments)
    {
        // A null argument object is rejected before the id is drawn. The object is formatted in
        // each trace line of this call.
        Always.RequiresNotNull(exportCertificateArguments);
        {
            var groupingId = GroupingCounter.Next();

            TraceSource.TraceEvent(TraceEventType.Verbose, 0, "{0} {1}: exportCertificateArguments {2}",
                groupingId, "ExportOwnCertificateOrCertificatePackToFile", exportCertificateArguments);

            try
            {
                // The export itself, including any file access, is done entirely by the inner
                // object.
                _innerClientApplication.ExportOwnCertificateOrCertificatePackToFile(exportCertificateArguments);
            }
            catch (UAException exception)
            {
                TraceSource.TraceEvent(TraceEventType.Error, 0, "{0} {1}: exportCertificateArguments {2} -> *** {3}",
                    groupingId, "ExportOwnCertificateOrCertificatePackToFile", exportCertificateArguments, exception.InnerException);
                throw;
            }
            TraceSource.TraceInformation("{0} {1}: exportCertificateArguments {2} ->",
                groupingId, "ExportOwnCertificateOrCertificatePackToFile", exportCertificateArguments);
        }
    }

    /// <exception cref="ArgumentNullException">Argument '{0}' is a <b>null</b> reference (<b>Nothing</b> in Visual Basic).</exception>
    /// <exception cref="ObjectDisposedException">The object has been disposed.</exception>
    /// <exception cref="UAException">An UA exception occurs while executing the operation.</exception>
    [Throws(typeof(ArgumentNullException))]
    [Throws(typeof(ObjectDisposedException))]
    [Throws(typeof(UAException))]
    public void ExportRegisteredApplication(Stream stream)
    {
        // Follows the same stream-based pattern as ExportApplicationConfiguration. The stream is
        // only formatted in the trace and otherwise handed on.
        Always.RequiresNotNull(stream);
        {
            var groupingId = GroupingCounter.Next();

            TraceSource.TraceEvent(TraceEventType.Verbose, 0, "{0} {1}: stream {2}",
                groupingId, "ExportRegisteredApplication", stream);

            try
            {
                _innerClientApplication.ExportRegisteredApplication(stream);
            }
            catch (UAException exception)
            {
                TraceSource.TraceEvent(TraceEventType.Error, 0, "{0} {1}: stream {2} -> *** {3}",
                    groupingId, "ExportRegisteredApplication", stream, exception.InnerException);
                throw;
            }
            TraceSource.TraceInformation("{0} {1}: stream {2} ->",
                groupingId, "ExportRegisteredApplication", stream);
        }
    }

    /// <exception cref="ArgumentNullException">Argument '{0}' is a <b>null</b> reference (<b>Nothing</b> in Visual Basic).</exception>
    /// <exception cref="ObjectDisposedException">The object has been disposed.</exception>
    /// <exception cref="UAException">An UA exception occurs while executing the operation.</exception>
    [Throws(typeof(ArgumentNullException))]
    [Throws(typeof(ObjectDisposedException))]
    [Throws(typeof(UAException))]
    public void ExportSecuredApplication(Stream stream)
    {
        // A null stream fails the argument check before any trace line is written for this call.
        Always.RequiresNotNull(stream);
        {
            var groupingId = GroupingCounter.Next();

            TraceSource.TraceEvent(TraceEventType.Verbose, 0, "{0} {1}: stream {2}",
                groupingId, "ExportSecuredApplication", stream);

            try
            {
                // A UAException from here is written at Error level with its InnerException and
                // then rethrown unchanged.
                _innerClientApplication.ExportSecuredApplication(stream);
            }
            catch (UAException exception)
            {
                TraceSource.TraceEvent(TraceEventType.Error, 0, "{0} {1}: stream {2} -> *** {3}",
                    groupingId, "ExportSecuredApplication", stream, exception.InnerException);
                throw;
            }
            TraceSource.TraceInformation("{0} {1}: stream {2} ->",
                groupingId, "ExportSecuredApplication", stream);
        }
    }

    /// <exception cref="ArgumentNullException">Argument '{0}' is a <b>null</b> reference (<b>Nothing</b> in Visual Basic).</exception>
    /// <exception cref="ObjectDisposedException">The object has been disposed.</exception>
    /// <exception cref="UAException">An UA exception occurs while executing the operation.</exception>
    [Throws(typeof(ArgumentNullException))]
    [Throws(typeof(ObjectDisposedException))]
    [Throws(typeof(UAException))]
    public IReadOnlyDictionary<UANodeId, UAApplicationElement> FindGdsRegistrations(
        UAEndpointDescriptor gdsEndpointDescriptor)
    {
        // A null descriptor is rejected before the id is drawn. The descriptor appears in every
        // line of this call.
        Always.RequiresNotNull(gdsEndpointDescriptor);
        {
            var groupingId = GroupingCounter.Next();

            TraceSource.TraceEvent(TraceEventType.Verbose, 0, "{0} {1}: gdsEndpointDescriptor {2}",
                groupingId, "FindGdsRegistrations", gdsEndpointDescriptor);

            IReadOnlyDictionary<UANodeId, UAApplicationElement> result;
            try
            {
                result = _innerClientApplication.FindGdsRegistrations(gdsEndpointDescriptor);
            }
            catch (UAException exception)
            {
                TraceSource.TraceEvent(TraceEventType.Error, 0, "{0} {1}: gdsEndpointDescriptor {2} -> *** {3}",
                    groupingId, "FindGdsRegistrations", gdsEndpointDescriptor, exception.InnerException);
                throw;
            }
            // The success line carries the registration count. Each application id and its element
            // then follows on its own Verbose line with the same id.
            TraceSource.TraceInformation("{0} {1}: gdsEndpointDescriptor {2} -> count {3}",
                groupingId, "FindGdsRegistrations", gdsEndpointDescriptor, result.Count);
            // An empty result gives only the "-> count 0" line and no entry lines.
            foreach (var pair in result)
            {
                TraceSource.TraceEvent(TraceEventType.Verbose, 0, "{0} {1}: applicationId {2} -> applicationElement {3}",
                    groupingId, "FindGdsRegistrations", pair.Key, pair.Value);
            }
            return result;
        }
    }

    /// <exception cref="ArgumentNullException">Argument '{0}' is a <b>null</b> reference (<b>Nothing</b> in Visual Basic).</exception>
    /// <exception cref="ObjectDisposedException">The object has been disposed.</exception>
    /// <exception cref="UAException">An UA exception occurs while executing the operation.</exception>
    [Throws(typeof(ArgumentNullException))]
    [Throws(typeof(ObjectDisposedException))]
    [Throws(typeof(UAException))]
    public IPkiCertificate FindOwnCertificate(string certificateSubId,
        UANodeId certificateTypeId)
    {
        // Both the sub id and the certificate type id are checked here before the id is drawn. An
        // invalid argument therefore leaves no trace line.
        Always.RequiresNotNull(certificateSubId);
        Always.RequiresNotNull(certificateTypeId);
        {
            var groupingId = GroupingCounter.Next();

            TraceSource.TraceEvent(TraceEventType.Verbose, 0, "{0} {1}: certificateSubId \"{2}\", certificateTypeId {3}",
                groupingId, "FindOwnCertificate", certificateSubId, certificateTypeId);

            IPkiCertificate result;
            try
            {
                result = _innerClientApplication.FindOwnCertificate(certificateSubId, certificateTypeId);
            }
            catch (UAException exception)
            {
                TraceSource.TraceEvent(TraceEventType.Error, 0, "{0} {1}: certificateSubId \"{2}\", certificateTypeId {3} -> *** {4}",
                    groupingId, "FindOwnCertificate", certificateSubId, certificateTypeId, exception.InnerException);
                throw;
            }
            // The certificate is formatted through its ToString. A null result leaves the slot
            // after "->" empty.
            TraceSource.TraceInformation("{0} {1}: certificateSubId \"{2}\", certificateTypeId {3} -> {4}",
                groupingId, "FindOwnCertificate", certificateSubId, certificateTypeId, result);
            return result;
        }
    }

    /// <exception cref="ArgumentNullException">Argument '{0}' is a <b>null</b> reference (<b>Nothing</b> in Visual Basic).</exception>
    /// <exception cref="ObjectDisposedException">The object has been disposed.</exception>
    /// <exception cref="UAException">An UA exception occurs while executing the operation.</exception>
    [Throws(typeof(ArgumentNullException))]
    [Throws(typeof(ObjectDisposedException))]
    [Throws(typeof(UAException))]
    public string GetCertificateSubjectName(string certificateSubId)
    {
        // A null sub id is rejected before any tracing happens for this call.
        Always.RequiresNotNull(certificateSubId);
        {
            var groupingId = GroupingCounter.Next();

            TraceSource.TraceEvent(TraceEventType.Verbose, 0, "{0} {1}: certificateSubId \"{2}\"",
                groupingId, "GetCertificateSubjectName", certificateSubId);

            string result;
            try
            {
                result = _innerClientApplication.GetCertificateSubjectName(certificateSubId);
            }
            catch (UAException exception)
            {
                TraceSource.TraceEvent(TraceEventType.Error, 0, "{0} {1}: certificateSubId \"{2}\" -> *** {3}",
                    groupingId, "GetCertificateSubjectName", certificateSubId, exception.InnerException);
                throw;
            }
            // The result is written in quotes. A null result and an empty string both appear as ""
            // in the trace line.
            TraceSource.TraceInformation("{0} {1}: certificateSubId \"{2}\" -> \"{3}\"",
                groupingId, "GetCertificateSubjectName", certificateSubId, result);
            return result;
        }
    }

    /// <exception cref="ObjectDisposedException">The object has been disposed.</exception>
    /// <exception cref="UAException">An UA exception occurs while executing the operation.</exception>
    [Throws(typeof(ObjectDisposedException))]
    [Throws(typeof(UAException))]
    public IUAReadOnlyApplicationManifest GetEffectiveApplicationManifest()
    {
        {
            // The method has no arguments to check, so drawing the id is its first step.
            var groupingId = GroupingCounter.Next();

            TraceSource.TraceEvent(TraceEventType.Verbose, 0, "{0} {1}:",
                groupingId, "GetEffectiveApplicationManifest");

            IUAReadOnlyApplicationManifest result;
            try
            {
                result = _innerClientApplication.GetEffectiveApplicationManifest();
            }
            catch (UAException exception)
            {
                TraceSource.TraceEvent(TraceEventType.Error, 0, "{0} {1}: -> *** {2}",
                    groupingId, "GetEffectiveApplicationManifest", exception.InnerException);
                throw;
            }
            // The manifest is written as one value through its ToString, not member by member.
            TraceSource.TraceInformation("{0} {1}: -> {2}",
                groupingId, "GetEffectiveApplicationManifest", result);
            return result;
        }
    }

    /// <exception cref="ArgumentNullException">Argument '{0}' is a <b>null</b> reference (<b>Nothing</b> in Visual Basic).</exception>
    /// <exception cref="ObjectDisposedException">The object has been disposed.</exception>
    /// <exception cref="UAException">An UA exception occurs while executing the operation.</exception>
    [Throws(typeof(ArgumentNullException))]
    [Throws(typeof(ObjectDisposedException))]
    [Throws(typeof(UAException))]
    public StringCollection GetEffectiveHostNames(StringCollection hostNames)
    {
        // hostNames goes through a different check from the RequiresNotNull used in the other
        // methods. The entry line does not include the input collection, so only the resulting
        // collection appears in the trace.
        Always.RequiresNullOrAllNotNull(hostNames);
        {
            var groupingId = GroupingCounter.Next();

            TraceSource.TraceEvent(TraceEventType.Verbose, 0, "{0} {1}:",
                groupingId, "GetEffectiveHostNames");

            StringCollection result;
            try
            {
                result = _innerClientApplication.GetEffectiveHostNames(hostNames);
            }
            catch (UAException exception)
            {
                TraceSource.TraceEvent(TraceEventType.Error, 0, "{0} {1}: -> *** {2}",
                    groupingId, "GetEffectiveHostNames", exception.InnerException);
                throw;
            }
            // The resulting collection is formatted as a single value through its ToString.
            TraceSource.TraceInformation("{0} {1}: -> {2}",
                groupingId, "GetEffectiveHostNames", result);
            return result;
        }
    }

    /// <exception cref="ArgumentNullException">Argument '{0}' is a <b>null</b> reference (<b>Nothing</b> in Visual Basic).</exception>
    /// <exception cref="ObjectDisposedException">The object has been disposed.</exception>
    /// <exception cref="UAException">An UA exception occurs while executing the operation.</exception>
    [Throws(typeof(ArgumentNullException))]
    [Throws(typeof(ObjectDisposedException))]
    [Throws(typeof(UAException))]
    public float GetPrivateKeyPasswordStrength(string certificateSubId)
    {
        // A null sub id is rejected before the id is drawn.
        Always.RequiresNotNull(certificateSubId);
        {
            var groupingId = GroupingCounter.Next();

            TraceSource.TraceEvent(TraceEventType.Verbose, 0, "{0} {1}: certificateSubId \"{2}\"",
                groupingId, "GetPrivateKeyPasswordStrength", certificateSubId);

            float result;
            try
            {
                result = _innerClientApplication.GetPrivateKeyPasswordStrength(certificateSubId);
            }
            catch (UAException exception)
            {
                TraceSource.TraceEvent(TraceEventType.Error, 0, "{0} {1}: certificateSubId \"{2}\" -> *** {3}",
                    groupingId, "GetPrivateKeyPasswordStrength", certificateSubId, exception.InnerException);
                throw;
            }
            // The float result is written with the default formatting of the trace listener, and
            // the sub id is shown in quotes.
            TraceSource.TraceInformation("{0} {1}: certificateSubId \"{2}\" -> {3}",
                groupingId, "GetPrivateKeyPasswordStrength", certificateSubId, result);
            return result;
        }
    }

    /// <exception cref="ArgumentNullException">Argument '{0}' is a <b>null</b> reference (<b>Nothing</b> in Visual Basic).</exception>
    /// <exception cref="ObjectDisposedException">The object has been disposed.</exception>
    /// <exception cref="UAException">An UA exception occurs while executing the operation.</exception>
    [Throws(typeof(ArgumentNullException))]
    [Throws(typeof(ObjectDisposedException))]
    [Throws(typeof(UAException))]
    public void ImportOwnCertificateOrCertificatePackFromFile(UAImportCertificateArguments importCertificateArguments)
    {
        // A null argument object is rejected before any trace line. The object is then formatted
        // in the entry, error and success lines.
        Always.RequiresNotNull(importCertificateArguments);
        {
            var groupingId = GroupingCounter.Next();

            TraceSource.TraceEvent(TraceEventType.Verbose, 0, "{0} {1}: importCertificateArguments {2}",
                groupingId, "ImportOwnCertificateOrCertificatePackFromFile", importCertificateArguments);

            try
            {
                // The import, including any file access, is done by the inner object. The wrapper
                // only adds lines around it.
                _innerClientApplication.ImportOwnCertificateOrCertificatePackFromFile(importCertificateArguments);
            }
            catch (UAException exception)
            {
                TraceSource.TraceEvent(TraceEventType.Error, 0, "{0} {1}: importCertificateArguments {2} -> *** {3}",
                    groupingId, "ImportOwnCertificateOrCertificatePackFromFile", importCertificateArguments, exception.InnerException);
                throw;
            }
            TraceSource.TraceInformation("{0} {1}: importCertificateArguments {2} ->",
                groupingId, "ImportOwnCertificateOrCertificatePackFromFile", importCertificateArguments);
        }
    }

    /// <exception cref="ObjectDisposedException">The object has been disposed.</exception>
    /// <exception cref="UAException">An UA exception occurs while executing the operation.</exception>
    [Throws(typeof(ObjectDisposedException))]
    [Throws(typeof(UAException))]
    public StringSet ListCertificateSubIds()
    {
        {
            // The method takes no arguments, so it draws its id straight away.
            var groupingId = GroupingCounter.Next();

            TraceSource.TraceEvent(TraceEventType.Verbose, 0, "{0} {1}:",
                groupingId, "ListCertificateSubIds");

            StringSet result;
            try
            {
                result = _innerClientApplication.ListCertificateSubIds();
            }
            catch (UAException exception)
            {
                TraceSource.TraceEvent(TraceEventType.Error, 0, "{0} {1}: -> *** {2}",
                    groupingId, "ListCertificateSubIds", exception.InnerException);
                throw;
            }
            // The set of sub ids is written as one value through its ToString. This differs from
            // the dictionary results above, which are written one entry per line.
            TraceSource.TraceInformation("{0} {1}: -> {2}",
                groupingId, "ListCertificateSubIds", result);
            return result;
        }
    }

    /// <exception cref="ArgumentNullException">Argument '{0}' is a <b>null</b> reference (<b>Nothing</b> in Visual Basic).</exception>
    /// <exception cref="ObjectDisposedException">The object has been disposed.</exception>
    /// <exception cref="UAException">An UA exception occurs while executing the operation.</exception>
    [Throws(typeof(ArgumentNullException))]
    [Throws(typeof(ObjectDisposedException))]
    [Throws(typeof(UAException))]
    public UACertificateTypeElementCollection ListCertificateTypeElements(UAEndpointDescriptor gdsEndpointDescriptor,
        PkiApplicationStoreKind applicationStoreKind)
    {
        {
            // The method runs no argument check before drawing the id. Both arguments are passed
            // on as given, so a null descriptor reaches the inner object.
            var groupingId = GroupingCounter.Next();

            // The store kind is written by its enum name.
            TraceSource.TraceEvent(TraceEventType.Verbose, 0, "{0} {1}: gdsEndpointDescriptor {2}, applicationStoreKind {3}",
                groupingId, "ListCertificateTypeElements", gdsEndpointDescriptor, applicationStoreKind);

            UACertificateTypeElementCollection result;
            try
            {
                result = _innerClientApplication.ListCertificateTypeElements(gdsEndpointDescriptor,
                    applicationStoreKind);
            }
            catch (UAException exception)
            {
                TraceSource.TraceEvent(TraceEventType.Error, 0, "{0} {1}: gdsEndpointDescriptor {2}, applicationStoreKind {3} -> *** {4}",
                    groupingId, "ListCertificateTypeElements", gdsEndpointDescriptor, applicationStoreKind, exception.InnerException);
                throw;
            }
            TraceSource.TraceInformation("{0} {1}: gdsEndpointDescriptor {2}, applicationStoreKind {3} -> {4}",
                groupingId, "ListCertificateTypeElements", gdsEndpointDescriptor, applicationStoreKind, result);
            return result;
        }
    }

    /// <exception cref="ArgumentNullException">Argument '{0}' is a <b>null</b> reference (<b>Nothing</b> in Visual Basic).</exception>
    /// <exception cref="ObjectDisposedException">The object has been disposed.</exception>
    /// <exception cref="UAException">An UA exception occurs while executing the operation.</exception>
    [Throws(typeof(ArgumentNullException))]
    [Throws(typeof(ObjectDisposedException))]
    [Throws(typeof(UAException))]
    public bool ProtectOrUnprotectOwnCertificateOrCertificatePack(string certificateSubId, UANodeId certificateTypeId,
        string newPrivateKeyPassword)
    {
        // The sub id and the new password are checked here. certificateTypeId is passed on as
        // given.
        Always.RequiresNotNull(certificateSubId);
        Always.RequiresNotNull(newPrivateKeyPassword);
        {
            var groupingId = GroupingCounter.Next();

            // The password is never formatted into the trace. A fixed mask string fills its slot
            // in the entry, error and success lines, so the trace reads the same whatever password
            // was passed, including an empty one.
            TraceSource.TraceEvent(TraceEventType.Verbose, 0, "{0} {1}: certificateSubId \"{2}\", certificateTypeId {3}, newPrivateKeyPassword \"{4}\"",
                groupingId, "ProtectOrUnprotectOwnCertificateOrCertificatePack", certificateSubId, certificateTypeId, @"***");

            bool result;
            try
            {
                result = _innerClientApplication.ProtectOrUnprotectOwnCertificateOrCertificatePack(certificateSubId,
                    certificateTypeId, newPrivateKeyPassword);
            }
            catch (UAException exception)
            {
                TraceSource.TraceEvent(TraceEventType.Error, 0, "{0} {1}: certificateSubId \"{2}\", certificateTypeId {3}, newPrivateKeyPassword \"{4}\" -> *** {5}",
                    groupingId, "ProtectOrUnprotectOwnCertificateOrCertificatePack", certificateSubId, certificateTypeId, @"***", exception.InnerException);
                throw;
            }
            // The bool returned by the inner call is written after the masked password, as True or
            // False.
            TraceSource.TraceInformation("{0} {1}: certificateSubId \"{2}\", certificateTypeId {3}, newPrivateKeyPassword \"{4}\" -> {5}",
                groupingId, "ProtectOrUnprotectOwnCertificateOrCertificatePack", certificateSubId, certificateTypeId, @"***", result);
            return result;
        }
    }

    /// <exception cref="ArgumentNullException">Argument '{0}' is a <b>null</b> reference (<b>Nothing</b> in Visual Basic).</exception>
    /// <exception cref="ObjectDisposedException">The object has been disposed.</exception>
    /// <exception cref="UAException">An UA exception occurs while executing the operation.</exception>
    [Throws(typeof(ArgumentNullException))]
    [Throws(typeof(ObjectDisposedException))]
    [Throws(typeof(UAException))]
    public UATrustListMasks RefreshTrustLists(UAEndpointDescriptor gdsEndpointDescriptor,
        Boolean updateGdsRegistration)
    {
        Always.RequiresNotNull(gdsEndpointDescriptor);
        {
            var groupingId = GroupingCounter.Next();

            TraceSource.TraceEvent(TraceEventType.Verbose, 0, "{0} {1}: gdsEndpointDescriptor {2}, updateGdsRegistration {3}",
                groupingId, "RefreshTrustLists", gdsEndpointDescriptor, updateGdsRegistration);

            UATrustListMasks result;
            try
            {
                result = _innerClientApplication.RefreshTrustLists(gdsEndpointDescriptor,
                    updateGdsRegistration);
            }
            catch (UAException exception)
            {
                TraceSource.TraceEvent(TraceEventType.Error, 0, "{0} {1}: gdsEndpointDescriptor {2}, updateGdsRegistration {3} -> *** {4}",
                    groupingId, "RefreshTrustLists", gdsEndpointDescriptor, updateGdsRegistration, exception.InnerException);
                throw;
            }
            TraceSource.TraceInformation("{0} {1}: gdsEndpointDescriptor {2}, updateGdsRegistration {3} -> {4}",
                groupingId, "RefreshTrustLists", gdsEndpointDescriptor, updateGdsRegistration, result);
            return result;
        }
    }

    /// <exception cref="ArgumentNullException">Argument '{0}' is a <b>null</b> reference (<b>Nothing</b> in Visual Basic).</exception>
    /// <exception cref="ObjectDisposedException">The object has been disposed.</exception>
    /// <exception cref="UAException">An UA exception occurs while executing the operation.</exception>
    [Throws(typeof(ArgumentNullException))]
    [Throws(typeof(ObjectDisposedException))]
    [Throws(typeof(UAException))]
    public int RemoveOwnCertificatesOrCertificatePack(string certificateSubIdPattern,
        UANodeId certificateTypeId, bool mustExist, bool updateTrustedPeerCertificates)
    {
        // Only the pattern string is checked. The type id and the two flags are passed on as
        // given.
        Always.RequiresNotNull(certificateSubIdPattern);
        {
            var groupingId = GroupingCounter.Next();

            // In this method the type id is written in quotes. A null type id therefore appears as
            // "" in the trace.
            TraceSource.TraceEvent(TraceEventType.Verbose, 0, "{0} {1}: certificateSubIdPattern \"{2}\", certificateTypeId \"{3}\", mustExist {4}, updateTrustedPeerCertificates {5}",
                groupingId, "RemoveOwnCertificatesOrCertificatePack", certificateSubIdPattern, certificateTypeId, mustExist, updateTrustedPeerCertificates);

            int result;
            try
            {
                result = _innerClientApplication.RemoveOwnCertificatesOrCertificatePack(certificateSubIdPattern,
                    certificateTypeId, mustExist, updateTrustedPeerCertificates);
            }
            catch (UAException exception)
            {
                TraceSource.TraceEvent(TraceEventType.Error, 0, "{0} {1}: certificateSubIdPattern \"{2}\", certificateTypeId \"{3}\", mustExist {4}, updateTrustedPeerCertificates {5} -> *** {6}",
                    groupingId, "RemoveOwnCertificatesOrCertificatePack", certificateSubIdPattern, certificateTypeId, mustExist, updateTrustedPeerCertificates, exception.InnerException);
                throw;
            }
            // The int returned by the inner call is written as is and returned unchanged.
            TraceSource.TraceInformation("{0} {1}: certificateSubIdPattern \"{2}\", certificateTypeId \"{3}\", mustExist {4}, updateTrustedPeerCertificates {5} -> {6}",
                groupingId, "RemoveOwnCertificatesOrCertificatePack", certificateSubIdPattern, certificateTypeId, mustExist, updateTrustedPeerCertificates, result);
            return result;
        }
    }

    /// <exception cref="ArgumentNullException">Argument '{0}' is a <b>null</b> reference (<b>Nothing</b> in Visual Basic).</exception>
    /// <exception cref="ObjectDisposedException">The object has been disposed.</exception>
    /// <exception cref="UAException">An UA exception occurs while executing the operation.</exception>
    [Throws(typeof(ArgumentNullException))]
    [Throws(typeof(ObjectDisposedException))]
    [Throws(typeof(UAException))]
    public void RemovePrivateKeyPassword(string certificateSubId)
    {
        // A null sub id is rejected before the id is drawn.
        Always.RequiresNotNull(certificateSubId);
        {
            var groupingId = GroupingCounter.Next();

            TraceSource.TraceEvent(TraceEventType.Verbose, 0, "{0} {1}: certificateSubId \"{2}\"",
                groupingId, "RemovePrivateKeyPassword", certificateSubId);

            try
            {
                _innerClientApplication.RemovePrivateKeyPassword(certificateSubId);
            }
            catch (UAException exception)
            {
                TraceSource.TraceEvent(TraceEventType.Error, 0, "{0} {1}: certificateSubId \"{2}\" -> *** {3}",
                    groupingId, "RemovePrivateKeyPassword", certificateSubId, exception.InnerException);
                throw;
            }
            // This line has no value after "->", because the call returns nothing.
            TraceSource.TraceInformation("{0} {1}: certificateSubId \"{2}\" ->",
                groupingId, "RemovePrivateKeyPassword", certificateSubId);
        }
    }

    /// <exception cref="ArgumentNullException">Argument '{0}' is a <b>null</b> reference (<b>Nothing</b> in Visual Basic).</exception>
    /// <exception cref="ObjectDisposedException">The object has been disposed.</exception>
    /// <exception cref="UAException">An UA exception occurs while executing the operation.</exception>
    [Throws(typeof(ArgumentNullException))]
    [Throws(typeof(ObjectDisposedException))]
    [Throws(typeof(UAException))]
    public void SetPrivateKeyPassword(string certificateSubId, string privateKeyPassword)
    {
        // The sub id is checked before any tracing happens. In every line below, the password is
        // written as the same fixed mask and never as its value.
        Always.RequiresNotNull(certificateSubId);
        Always.RequiresNotNull(certificateSubId, privateKeyPassword);
        {
            var groupingId = GroupingCounter.Next();

            TraceSource.TraceEvent(TraceEventType.Verbose, 0, "{0} {1}: certificateSubId \"{2}\", privateKeyPassword \"{3}\"",
                groupingId, "SetPrivateKeyPassword", certificateSubId, @"***");

            try
            {
                // The real password is passed to the inner object. Only the trace lines carry the
                // mask.
                _innerClientApplication.SetPrivateKeyPassword(certificateSubId, privateKeyPassword);
            }
            catch (UAException exception)
            {
                TraceSource.TraceEvent(TraceEventType.Error, 0, "{0} {1}: certificateSubId \"{2}\", privateKeyPassword \"{3}\" -> *** {4}",
                    groupingId, "SetPrivateKeyPassword", certificateSubId, @"***", exception.InnerException);
                throw;
            }
            TraceSource.TraceInformation("{0} {1}: certificateSubId \"{2}\", privateKeyPassword \"{3}\" ->",
                groupingId, "SetPrivateKeyPassword", certificateSubId, @"***");
        }
    }

    /// <exception cref="ArgumentNullException">Argument '{0}' is a <b>null</b> reference (<b>Nothing</b> in Visual Basic).</exception>
    /// <exception cref="ObjectDisposedException">The object has been disposed.</exception>
    /// <exception cref="UAException">An UA exception occurs while executing the operation.</exception>
    [Throws(typeof(ArgumentNullException))]
    [Throws(typeof(ObjectDisposedException))]
    [Throws(typeof(UAException))]
    public UANodeId RegisterToGds(UAEndpointDescriptor gdsEndpointDescriptor)
    {
        // A null descriptor is rejected before the id is drawn.
        Always.RequiresNotNull(gdsEndpointDescriptor);
        {
            var groupingId = GroupingCounter.Next();

            TraceSource.TraceEvent(TraceEventType.Verbose, 0, "{0} {1}: gdsEndpointDescriptor {2}",
                groupingId, "RegisterToGds", gdsEndpointDescriptor);

            UANodeId result;
            try
            {
                result = _innerClientApplication.RegisterToGds(gdsEndpointDescriptor);
            }
            catch (UAException exception)
            {
                TraceSource.TraceEvent(TraceEventType.Error, 0, "{0} {1}: gdsEndpointDescriptor {2} -> *** {3}",
                    groupingId, "RegisterToGds", gdsEndpointDescriptor, exception.InnerException);
                throw;
            }
            // The node id returned by the inner call is written after "->" and returned unchanged.
            TraceSource.TraceInformation("{0} {1}: gdsEndpointDescriptor {2} -> {3}",
                groupingId, "RegisterToGds", gdsEndpointDescriptor, result);
            return result;
        }
    }

    /// <exception cref="ArgumentNullException">Argument '{0}' is a <b>null</b> reference (<b>Nothing</b> in Visual Basic).</exception>
    /// <exception cref="ObjectDisposedException">The object has been disposed.</exception>
    /// <exception cref="UAException">An UA exception occurs while executing the operation.</exception>
    [Throws(typeof(ArgumentNullException))]
    [Throws(typeof(ObjectDisposedException))]
    [Throws(typeof(UAException))]
    public void UnregisterFromGds(UAEndpointDescriptor gdsEndpointDescriptor)
    {
        // A null descriptor is rejected before any trace line is written for this call.
        Always.RequiresNotNull(gdsEndpointDescriptor);
        {
            var groupingId = GroupingCounter.Next();

            TraceSource.TraceEvent(TraceEventType.Verbose, 0, "{0} {1}: gdsEndpointDescriptor {2}",
                groupingId, "UnregisterFromGds", gdsEndpointDescriptor);

            try
            {
                // Only UAException is traced as an error here. Other exceptions pass through with
                // only the entry line written.
                _innerClientApplication.UnregisterFromGds(gdsEndpointDescriptor);
            }
            catch (UAException exception)
            {
                TraceSource.TraceEvent(TraceEventType.Error, 0, "{0} {1}: gdsEndpointDescriptor {2} -> *** {3}",
                    groupingId, "UnregisterFromGds", gdsEndpointDescriptor, exception.InnerException);
                throw;
            }
            TraceSource.TraceInformation("{0} {1}: gdsEndpointDescriptor {2} ->",
                groupingId, "UnregisterFromGds", gdsEndpointDescriptor);
        }
    }

    /// <exception cref="ArgumentNullException">Argument '{0}' is a <b>null</b> reference (<b>Nothing</b> in Visual Basic).</exception>
    /// <exception cref="ObjectDisposedException">The object has been disposed.</exception>
    /// <exception cref="UAException">An UA exception occurs while executing the operation.</exception>
    [Throws(typeof(ArgumentNullException))]
    [Throws(typeof(ObjectDisposedException))]
    [Throws(typeof(UAException))]
    public UANodeId UpdateGdsRegistration(UAEndpointDescriptor gdsEndpointDescriptor)
    {
        // A null descriptor is rejected before the id is drawn. The flow otherwise follows
        // RegisterToGds: the returned node id is written in the success line.
        Always.RequiresNotNull(gdsEndpointDescriptor);
        {
            var groupingId = GroupingCounter.Next();

            TraceSource.TraceEvent(TraceEventType.Verbose, 0, "{0} {1}: gdsEndpointDescriptor {2}",
                groupingId, "UpdateGdsRegistration", gdsEndpointDescriptor);

            UANodeId result;
            try
            {
                result = _innerClientApplication.UpdateGdsRegistration(gdsEndpointDescriptor);
            }
            catch (UAException exception)
            {
                TraceSource.TraceEvent(TraceEventType.Error, 0, "{0} {1}: gdsEndpointDescriptor {2} -> *** {3}",
                    groupingId, "UpdateGdsRegistration", gdsEndpointDescriptor, exception.InnerException);
                throw;
            }
            TraceSource.TraceInformation("{0} {1}: gdsEndpointDescriptor {2} -> {3}",
                groupingId, "UpdateGdsRegistration", gdsEndpointDescriptor, result);
            return result;
        }
    }

    /// <exception cref="ArgumentNullException">Argument '{0}' is a <b>null</b> reference (<b>Nothing</b> in Visual Basic).</exception>
    /// <exception cref="ObjectDisposedException">The object has been disposed.</exception>
    /// <exception cref="UAException">An UA exception occurs while executing the operation.</exception>
    [Throws(typeof(ArgumentNullException))]
    [Throws(typeof(ObjectDisposedException))]
    [Throws(typeof(UAException))]
    public void ValidateOwnCertificateOrCertificatePack(UAValidateCertificateArguments
        validateCertificateArguments)
    {
        // A null argument object is rejected before the id is drawn. The object is formatted in
        // each line of this call.
        Always.RequiresNotNull(validateCertificateArguments);
        {
            var groupingId = GroupingCounter.Next();

            TraceSource.TraceEvent(TraceEventType.Verbose, 0, "{0} {1}: validateCertificateArguments {2}",
                groupingId, "ValidateOwnCertificateOrCertificatePack", validateCertificateArguments);

            try
            {
                _innerClientApplication.ValidateOwnCertificateOrCertificatePack(validateCertificateArguments);
            }
            catch (UAException exception)
            {
                TraceSource.TraceEvent(TraceEventType.Error, 0, "{0} {1}: validateCertificateArguments {2} -> *** {3}",
                    groupingId, "ValidateOwnCertificateOrCertificatePack", validateCertificateArguments, exception.InnerException);
                throw;
            }
            // This line is reached only when validation returns without throwing. A failure leaves
            // the Error line instead.
            TraceSource.TraceInformation("{0} {1}: validateCertificateArguments {2} ->",
                groupingId, "ValidateOwnCertificateOrCertificatePack", validateCertificateArguments);
        }
    }

    /// <summary>
    /// Handlers are attached to the inner object directly and are not wrapped, so raising the event
    /// writes no trace line. Removal goes to the inner event with the same delegate, so a handler
    /// is removed only when the delegate passed matches one that was added.
    /// </summary>
    public event UACertificatesChangedEventHandler CertificatesChanged
    {
        add
        {
            _innerClientApplication.CertificatesChanged += value;
        }
        remove
        {
            _innerClientApplication.CertificatesChanged -= value;
        }
    }
    #endregion

    /// <summary>
    /// One TraceSource serves every instance of the wrapper. It is obtained once, when the type is
    /// initialized, under TraceSourceName. The attributes name that source and its switch, and give
    /// "Error" as the switch default.
    /// </summary>
    [NotNull]
    [Switch(TraceSourceName, typeof(SourceSwitch), SwitchDescription = "Management of the OPC UA client/server application.")]
    [SwitchDefault(TraceSourceName, @"Error"), BriviNex.BaseLib.Diagnostics.Managed.TraceSource(TraceSourceName)]
    static TraceSource TraceSource { get; } = TraceSourceManager.Instance.ProtectedGetTraceSource(TraceSourceName);
    /// <summary>
    /// This is a compile-time constant, so the static initializer above can use it even though it
    /// is declared later.
    /// </summary>
    private const string TraceSourceName = @"BriviNex.EasyOpc.UA.IEasyUAClientServerApplication";

    #region ITraceable

    /// <summary>
    /// Assigned only in the constructor, either from the inner object's lineage or as a new Luid,
    /// and never changed afterwards.
    /// </summary>
    public Luid TracingLineage { get; }

    #endregion

    /// <summary>
    /// Each instance has its own counter, created in the constructor from the lineage. Every traced
    /// member draws its grouping id from this counter.
    /// </summary>
    [NotNull]
    protected LongObjectCounter<Luid> GroupingCounter { get; }

    /// <summary>
    /// Hidden from debugger views. The wrapped object's text still shows through ToString, which
    /// begins with "Tracing -&gt; ".
    /// </summary>
    [NotNull, DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private readonly IEasyUAClientServerApplication _innerClientApplication;

}

}
