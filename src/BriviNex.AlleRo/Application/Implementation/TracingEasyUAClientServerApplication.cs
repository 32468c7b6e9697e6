using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.IO;

using JetBrains.Annotations;

using BriviNex.BaseLib;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Collections.Specialized;
using BriviNex.BaseLib.ComponentModel;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Diagnostics.Managed;
using BriviNex.BaseLib.Identification;
using BriviNex.BaseLib.Instrumentation.Internal;
using BriviNex.BaseLib.Internal;
using BriviNex.BaseLib.Security;
using BriviNex.BaseLib.Security.Cryptography.PkiCertificates;
using BriviNex.EasyOpc.UA.AddressSpace;
using BriviNex.EasyOpc.UA.Administration;
using BriviNex.EasyOpc.UA.Discovery;
using BriviNex.EasyOpc.UA.Gds;
using BriviNex.EasyOpc.UA.OperationModel;

namespace BriviNex.EasyOpc.UA.Application.Implementation
{
#region Type declaration

    ///////////////////////////////////////////////////////////////////////////////////////////
    // NOTE! This is a generated file. Any manual modifications will be lost.
    ///////////////////////////////////////////////////////////////////////////////////////////

    /// <summary>
    /// Tracing wrapping class for <c>IEasyUAClientServerApplication</c> instances.
    /// </summary>

    [DesignableAttribute(false)]
    [SurfacesPubliclyAttribute(typeof(IEasyUAClientServerApplication))]
    internal class TracingEasyUAClientServerApplication :
        IEasyUAClientServerApplication,
        ITraceable

    {

#endregion

#region Tracing infrastructure

        /// <summary>
        /// Trace source name, for tracing purposes.
        /// </summary>
        private const string TraceSourceName = "BriviNex.EasyOpc.UA.IEasyUAClientServerApplication";

        /// <summary>
        /// Trace source, for tracing purposes.
        /// </summary>
        [SwitchAttribute(TraceSourceName, typeof(SourceSwitch), SwitchDescription = "Management of the OPC UA client/server application.")]
        [SwitchDefaultAttribute(TraceSourceName, "Error")]
        [NotNull]
        [TraceSourceAttribute(TraceSourceName)]
        private static TraceSource TraceSource { get; } = TraceSourceManager.Instance.ProtectedGetTraceSource(TraceSourceName);

        /// <summary>
        /// Counter used for tracing individual groupings.
        /// </summary>
        [NotNull]
        protected LongObjectCounter<Luid> GroupingCounter { get; }

        /// <summary>
        /// Tracing lineage of this instance.
        /// </summary>
        public Luid TracingLineage { get; }

#endregion

#region Private fields

        /// <summary>
        /// Gets or sets the client application.
        /// </summary>
        [NotNull, DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private readonly IEasyUAClientServerApplication _innerClientApplication;

#endregion

#region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="TracingEasyUAClientServerApplication"/> class.
        /// </summary>
        /// <param name="innerClientApplication">Client application to use for OPC UA server access.</param>

        public TracingEasyUAClientServerApplication([NotNull] IEasyUAClientServerApplication innerClientApplication)
        {
            _innerClientApplication = innerClientApplication;

            // Reuse the inner object's lineage when it is traceable, so entries written by both
            // layers share one lineage. Otherwise a fresh lineage is created for this wrapper
            // alone.
            this.TracingLineage =
                ((innerClientApplication as ITraceable)?.TracingLineage ?? Luid.NewLuid());
            // The counter is seeded with the lineage. Every traced member takes one Next() value
            // and stamps it on all of its trace lines, so a call's entry, result and failure lines
            // can be matched to each other.
            this.GroupingCounter = new LongObjectCounter<Luid>(this.TracingLineage);
        }

#endregion

#region Private methods

        /// <summary>
        /// Returns a form of the password that is safe to be written to the trace.
        /// </summary>
        private static string MaskPassword(string password)
        {
            // Null and empty passwords are passed through unchanged, so the log still shows
            // whether a password was absent or blank. Any other value becomes "***", so neither
            // its content nor its length is written.
            return string.IsNullOrEmpty(password) ? password : "***";
        }

#endregion

#region Object overrides

        /// <summary>
        /// Returns a string that represents this instance, to be used in tracing.
        /// </summary>

        [MustUseReturnValue]
        public override string ToString()
        {
            // Shows the inner instance after the arrow, so chained wrappers read from the outside
            // in.
            return $"Tracing -> {_innerClientApplication}";
        }

#endregion

#region Implementation of IDisposable

        /// <summary>
        /// Performs application-defined tasks associated with freeing, releasing, or resetting unmanaged resources.
        /// </summary>

        public void Dispose()
        {
            // Disposing the wrapper disposes the inner application too, so the wrapper owns it.
            // Nothing is traced here.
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
            // Event-locking members pass straight through without tracing.
            get { return _innerClientApplication.AreEventsLocked; }
        }

        /// <summary>
        /// Locks all events, so that no further event handlers are invoked.
        /// </summary>
        public void LockEvents()
        {
            _innerClientApplication.LockEvents();
        }

        /// <summary>
        /// Unlocks all locked events.
        /// </summary>
        public void UnlockEvents()
        {
            _innerClientApplication.UnlockEvents();
        }

#endregion

#region Implementation of IServiceProvider

        /// <summary>
        /// Returns an object that provides custom support for addition of components to containers.
        /// </summary>

        [CanBeNull]
        public object GetService([NotNull] Type serviceType)
        {
            Always.RequiresNotNull(serviceType, nameof(serviceType));

            // The call goes through an explicit IServiceProvider cast, so it also reaches an
            // explicit interface implementation on the inner object.
            return ((IServiceProvider) _innerClientApplication).GetService(serviceType);
        }

#endregion

#region Implementation of IEasyUAClientServerApplication

        /// <summary>
        /// Gets a dictionary which maps a GDS endpoint URI string to a GDS application ID.
        /// </summary>
        /// <returns>Dictionary which maps a GDS endpoint URI string to a GDS application ID.</returns>

        public IReadOnlyDictionary<string, UANodeId> ApplicationIdDictionary
        {
            get
            {
                LongObjectId<Luid> groupingId = GroupingCounter.Next();
                // The entry line is Verbose. The switch defaults to Error, so this line and the
                // per-entry lines are not written unless the level is raised.
                TraceSource.TraceEvent(TraceEventType.Verbose, 0, "{0} {1}:", groupingId, nameof(ApplicationIdDictionary));
                IReadOnlyDictionary<string, UANodeId> result = _innerClientApplication.ApplicationIdDictionary;
                // Every entry is enumerated for tracing before the dictionary is returned, so a
                // large dictionary costs one extra pass on each read.
                foreach (KeyValuePair<string, UANodeId> keyValuePair in result)
                {
                    TraceSource.TraceEvent(TraceEventType.Verbose, 0, "{0} {1}: gdsEndpointUriString \"{2}\" -> applicationId {3}", groupingId, nameof(ApplicationIdDictionary), keyValuePair.Key, keyValuePair.Value);
                }

                return result;
            }
        }

        /// <summary>
        /// Information about the PKI application store group that this application uses.
        /// </summary>
        /// <returns>The PKI application store group.</returns>

        public IPkiApplicationStoreGroup ApplicationStoreGroup
        {
            get
            {
                LongObjectId<Luid> groupingId = GroupingCounter.Next();
                var result = _innerClientApplication.ApplicationStoreGroup;
                // Information level, so at the default Error switch only the counter advances and
                // nothing is written.
                TraceSource.TraceInformation("{0} {1}: -> {2}", groupingId, nameof(ApplicationStoreGroup), result);
                return result;
            }
        }

        /// <summary>
        /// Gets or sets the certificate generation parameters for this application.
        /// </summary>
        /// <returns>The certificate generation parameters for this application.</returns>

        public CertificateGenerationParameters CertificateGenerationParameters
        {
            get
            {
                LongObjectId<Luid> groupingId = GroupingCounter.Next();
                var result = _innerClientApplication.CertificateGenerationParameters;
                TraceSource.TraceInformation("{0} {1}: -> {2}", groupingId, nameof(CertificateGenerationParameters), result);
                return result;
            }
        }

        /// <summary>
        /// Gets or sets the parameters used for certificate requests to the GDS server.
        /// </summary>
        /// <returns>The certificate request parameters.</returns>

        public UACertificateRequestParameters CertificateRequestParameters
        {
            get
            {
                LongObjectId<Luid> groupingId = GroupingCounter.Next();
                var result = _innerClientApplication.CertificateRequestParameters;
                TraceSource.TraceInformation("{0} {1}: -> {2}", groupingId, nameof(CertificateRequestParameters), result);
                return result;
            }
        }

        /// <summary>
        /// Gets or sets the default certificate type ID.
        /// </summary>
        /// <returns>The default type certificate ID.</returns>

        public UANodeId DefaultCertificateTypeId
        {
            get
            {
                LongObjectId<Luid> groupingId = GroupingCounter.Next();
                var result = _innerClientApplication.DefaultCertificateTypeId;
                TraceSource.TraceInformation("{0} {1}: -> {2}", groupingId, nameof(DefaultCertificateTypeId), result);
                return result;
            }
        }

        /// <summary>
        /// Gets or sets the host names used when creating (or checking) the application certificate.
        /// </summary>
        /// <returns>The host names.</returns>
        /// <remarks>
        /// If not specified (the property is <b>null</b>), the host names are based on computer FQDNs and NetBIOS names.
        /// In addition, the values <b>localhost</b> and <b>127.0.0.1</b> are added when not already present in
        /// any of these, so that the application can work even if operated with connected transport or
        /// the user accesses the certificate using 127.0.0.1 in the browser.
        /// </remarks>

        public StringCollection HostNames
        {
            get
            {
                // Host names are returned untraced and no grouping ID is consumed.
                return _innerClientApplication.HostNames;
            }
        }

        /// <summary>
        /// Gets the certificate type IDs of the "certificate packs".
        /// </summary>
        /// <returns>The certificate type IDs of the "certificate packs".</returns>

        public UANodeIdCollection PackCertificateTypeIds
        {
            get
            {
                // Passed through untraced, like HostNames.
                return _innerClientApplication.PackCertificateTypeIds;
            }
        }

        /// <summary>
        /// Gets a value indicating whether GDS is supported.
        /// </summary>
        /// <value>A value indicating whether GDS is supported.</value>
        /// <returns>True if GDS is supported, false otherwise.</returns>
        /// <remarks>
        /// The property is <b>false</b>, when the underlying client/server API type is <see cref="UAClientServerApi.QuickOpc"/>.
        /// </remarks>

        public bool SupportsGds
        {
            get
            {
                LongObjectId<Luid> groupingId = GroupingCounter.Next();
                var result = _innerClientApplication.SupportsGds;
                TraceSource.TraceInformation("{0} {1}: -> {2}", groupingId, nameof(SupportsGds), result);
                return result;
            }
        }

        /// <summary>
        /// Performs the <see cref="IEasyUAClientServerApplication.AssureOwnTrustedPeersCertificateOrCertificatePack"/> operation.
        /// </summary>
        /// <exception cref="ArgumentNullException">A <b>null</b> reference is passed in <paramref name="certificateSubId"/>.</exception>
        /// <exception cref="System.ObjectDisposedException">The instance has already been disposed.</exception>
        /// <exception cref="UAException">An automation exception has occurred.</exception>
        /// <seealso cref="IEasyUAClientServerApplication.AssureOwnTrustedPeersCertificateOrCertificatePack"/>

        [ThrowsAttribute(typeof(ArgumentNullException))]
        [ThrowsAttribute(typeof(ObjectDisposedException))]
        [ThrowsAttribute(typeof(UAException))]
        public void AssureOwnTrustedPeersCertificateOrCertificatePack(string certificateSubId, UANodeId certificateTypeId)
        {
            // The argument is checked before a grouping ID is taken, so a null argument throws
            // without consuming a counter value or writing a trace line.
            Always.RequiresNotNull(certificateSubId, nameof(certificateSubId));

            LongObjectId<Luid> groupingId = GroupingCounter.Next();
            TraceSource.TraceEvent(TraceEventType.Verbose, 0, "{0} {1}: certificateSubId \"{2}\", certificateTypeId {3}", groupingId, nameof(AssureOwnTrustedPeersCertificateOrCertificatePack), certificateSubId, certificateTypeId);

            try
            {
                // Only UAException is traced on failure. Any other exception type propagates
                // without an error line.
                _innerClientApplication.AssureOwnTrustedPeersCertificateOrCertificatePack(certificateSubId, certificateTypeId);
            }
            catch (UAException exception)
            {
                // The inner exception is written, not the UAException wrapper. The bare "throw"
                // then rethrows the original exception with its stack trace unchanged.
                TraceSource.TraceEvent(TraceEventType.Error, 0, "{0} {1}: certificateSubId \"{2}\", certificateTypeId {3} -> *** {4}", groupingId, nameof(AssureOwnTrustedPeersCertificateOrCertificatePack), certificateSubId, certificateTypeId, exception.InnerException);
                throw;
            }

            // The completion line is written only when the inner call returns normally. A trace
            // with an entry line but no matching completion or error line means some other
            // exception escaped.
            TraceSource.TraceInformation("{0} {1}: certificateSubId \"{2}\", certificateTypeId {3} ->", groupingId, nameof(AssureOwnTrustedPeersCertificateOrCertificatePack), certificateSubId, certificateTypeId);
        }

        /// <summary>
        /// Performs the <see cref="IEasyUAClientServerApplication.BeginObtainNewCertificateOrCertificatePack(UAObtainCertificateArguments,AsyncCallback,object,IProgress{string[]})"/> operation.
        /// </summary>
        /// <exception cref="ArgumentNullException">A <b>null</b> reference is passed in <paramref name="arguments"/>.</exception>
        /// <exception cref="System.ObjectDisposedException">The instance has already been disposed.</exception>
        /// <returns>An <b>IAsyncResult</b> that represents the asynchronous operation, which could still be pending.</returns>
        /// <seealso cref="IEasyUAClientServerApplication.BeginObtainNewCertificateOrCertificatePack(UAObtainCertificateArguments,AsyncCallback,object,IProgress{string[]})"/>

        [ThrowsAttribute(typeof(ArgumentNullException))]
        [ThrowsAttribute(typeof(ObjectDisposedException))]
        public IAsyncResult BeginObtainNewCertificateOrCertificatePack(UAObtainCertificateArguments arguments, AsyncCallback asyncCallback, object state, IProgress<string[]> progress)
        {
            Always.RequiresNotNull(arguments, nameof(arguments));

            LongObjectId<Luid> groupingId = GroupingCounter.Next();
            TraceSource.TraceEvent(TraceEventType.Verbose, 0, "{0} {1}: arguments {2}", groupingId, nameof(BeginObtainNewCertificateOrCertificatePack), arguments);

            // A wrapper is built only for a non-null callback, so the inner application still
            // receives null when the caller gave none.
            AsyncCallback asyncCallbackWrapper = null;
            if (asyncCallback != null)
            {
                asyncCallbackWrapper =
                    delegate (IAsyncResult asyncResult)
                    {
                        // The groupingId is captured by the closure, so the callback line carries
                        // the same ID as the Begin call even though it runs later and possibly on
                        // another thread. It is logged before the caller's callback runs.
                        TraceSource.TraceInformation("{0} {1}: asyncCallback", groupingId, nameof(BeginObtainNewCertificateOrCertificatePack));
                        asyncCallback(asyncResult);
                    };
            }

            IProgress<string[]> progressWrapper = null;
            if (progress != null)
            {
                // Wrapped only when a progress sink was supplied, for the same reason as the
                // callback.
                progressWrapper =
                    new ActionDefinedProgress<string[]>(
                        delegate (string[] args)
                        {
                            // string.Concat joins the messages with no separator; for example,
                            // {"a", "b"} is traced as "ab". The caller's sink receives the
                            // original array.
                            TraceSource.TraceInformation("{0} {1}: progress {2}", groupingId, nameof(BeginObtainNewCertificateOrCertificatePack), string.Concat(args));
                            progress.Report(args);
                        }
                   );
            }

            // The caller's state object is passed through unchanged, so the IAsyncResult's
            // AsyncState is what the caller supplied.
            var result = _innerClientApplication.BeginObtainNewCertificateOrCertificatePack(arguments, asyncCallbackWrapper, state, progressWrapper);
            // The returned IAsyncResult may still be pending, so this line marks the start of the
            // operation, not its completion.
            TraceSource.TraceInformation("{0} {1}: arguments {2} -> {3}", groupingId, nameof(BeginObtainNewCertificateOrCertificatePack), arguments, result);
            return result;
        }

        /// <summary>
        /// Performs the <see cref="IEasyUAClientServerApplication.CancelObtainNewCertificateOrCertificatePack"/> operation.
        /// </summary>
        /// <exception cref="ArgumentNullException">A <b>null</b> reference is passed in <paramref name="asyncResult"/>.</exception>
        /// <exception cref="System.ObjectDisposedException">The instance has already been disposed.</exception>
        /// <seealso cref="IEasyUAClientServerApplication.CancelObtainNewCertificateOrCertificatePack"/>

        [ThrowsAttribute(typeof(ArgumentNullException))]
        [ThrowsAttribute(typeof(ObjectDisposedException))]
        public void CancelObtainNewCertificateOrCertificatePack(IAsyncResult asyncResult)
        {
            // Cancellation is traced only on entry and on return. Exceptions from the inner call
            // are not caught here.
            Always.RequiresNotNull(asyncResult, nameof(asyncResult));

            LongObjectId<Luid> groupingId = GroupingCounter.Next();
            TraceSource.TraceEvent(TraceEventType.Verbose, 0, "{0} {1}:", groupingId, nameof(CancelObtainNewCertificateOrCertificatePack));

            _innerClientApplication.CancelObtainNewCertificateOrCertificatePack(asyncResult);

            TraceSource.TraceInformation("{0} {1}: ->", groupingId, nameof(CancelObtainNewCertificateOrCertificatePack));
        }

        /// <summary>
        /// Performs the <see cref="IEasyUAClientServerApplication.CreateOwnCertificateOrCertificatePack"/> operation.
        /// </summary>
        /// <exception cref="ArgumentNullException">A <b>null</b> reference is passed in <paramref name="createCertificateArguments"/>.</exception>
        /// <exception cref="System.ObjectDisposedException">The instance has already been disposed.</exception>
        /// <exception cref="UAException">An automation exception has occurred.</exception>
        /// <seealso cref="IEasyUAClientServerApplication.CreateOwnCertificateOrCertificatePack"/>

        [ThrowsAttribute(typeof(ArgumentNullException))]
        [ThrowsAttribute(typeof(ObjectDisposedException))]
        [ThrowsAttribute(typeof(UAException))]
        public void CreateOwnCertificateOrCertificatePack(UACreateCertificateArguments createCertificateArguments)
        {
            // Arguments are traced through their own string form, both on entry and on completion.
            Always.RequiresNotNull(createCertificateArguments, nameof(createCertificateArguments));

            LongObjectId<Luid> groupingId = GroupingCounter.Next();
            TraceSource.TraceEvent(TraceEventType.Verbose, 0, "{0} {1}: createCertificateArguments {2}", groupingId, nameof(CreateOwnCertificateOrCertificatePack), createCertificateArguments);

            try
            {
                _innerClientApplication.CreateOwnCertificateOrCertificatePack(createCertificateArguments);
            }
            catch (UAException exception)
            {
                TraceSource.TraceEvent(TraceEventType.Error, 0, "{0} {1}: createCertificateArguments {2} -> *** {3}", groupingId, nameof(CreateOwnCertificateOrCertificatePack), createCertificateArguments, exception.InnerException);
                throw;
            }

            TraceSource.TraceInformation("{0} {1}: createCertificateArguments {2} ->", groupingId, nameof(CreateOwnCertificateOrCertificatePack), createCertificateArguments);
        }

        /// <summary>
        /// Performs the <see cref="IEasyUAClientServerApplication.EndObtainNewCertificateOrCertificatePack"/> operation.
        /// </summary>
        /// <exception cref="ArgumentNullException">A <b>null</b> reference is passed in <paramref name="asyncResult"/>.</exception>
        /// <exception cref="System.OperationCanceledException">The obtaining of new certificate/pack was canceled.</exception>
        /// <exception cref="System.InvalidOperationException">The <b>EndObtainNewCertificateOrCertificatePack</b> method was called more than once or the value of state is not equal to the value supplied in to the begin method.</exception>
        /// <exception cref="System.ObjectDisposedException">The instance has already been disposed.</exception>
        /// <exception cref="UAException">An automation exception has occurred.</exception>
        /// <returns>Dictionary with certificates.</returns>
        /// <seealso cref="IEasyUAClientServerApplication.EndObtainNewCertificateOrCertificatePack"/>

        [ThrowsAttribute(typeof(ArgumentNullException))]
        [ThrowsAttribute(typeof(OperationCanceledException))]
        [ThrowsAttribute(typeof(InvalidOperationException))]
        [ThrowsAttribute(typeof(ObjectDisposedException))]
        [ThrowsAttribute(typeof(UAException))]
        public UANodeIdPkiCertificateDictionary EndObtainNewCertificateOrCertificatePack(IAsyncResult asyncResult)
        {
            Always.RequiresNotNull(asyncResult, nameof(asyncResult));

            LongObjectId<Luid> groupingId = GroupingCounter.Next();
            // The entry line carries no argument, since the IAsyncResult has no useful text form.
            TraceSource.TraceEvent(TraceEventType.Verbose, 0, "{0} {1}:", groupingId, nameof(EndObtainNewCertificateOrCertificatePack));

            UANodeIdPkiCertificateDictionary result;
            try
            {
                result = _innerClientApplication.EndObtainNewCertificateOrCertificatePack(asyncResult);
            }
            catch (OperationCanceledException exception)
            {
                // Cancellation is logged with the whole exception at Error level. Unlike the
                // UAException branch, it is not unwrapped.
                TraceSource.TraceEvent(TraceEventType.Error, 0, "{0} {1}: -> *** {2}", groupingId, nameof(EndObtainNewCertificateOrCertificatePack), exception);
                throw;
            }
            catch (UAException exception)
            {
                // As elsewhere, only the inner exception of the UAException is written, and the
                // original is rethrown.
                TraceSource.TraceEvent(TraceEventType.Error, 0, "{0} {1}: -> *** {2}", groupingId, nameof(EndObtainNewCertificateOrCertificatePack), exception.InnerException);
                throw;
            }

            // The result's Count is read directly, so the inner call is expected to return a
            // non-null dictionary.
            TraceSource.TraceInformation("{0} {1}: -> count {2}", groupingId, nameof(EndObtainNewCertificateOrCertificatePack), result.Count);
            // Each certificate is written at Verbose level, keyed by certificate type ID.
            foreach (KeyValuePair<UANodeId, IPkiCertificate> keyValuePair in result)
            {
                TraceSource.TraceEvent(TraceEventType.Verbose, 0, "{0} {1}: {2} -> {3}", groupingId, nameof(EndObtainNewCertificateOrCertificatePack), keyValuePair.Key, keyValuePair.Value);
            }

            return result;
        }

        /// <summary>
        /// Performs the <see cref="IEasyUAClientServerApplication.ExportApplicationConfiguration"/> operation.
        /// </summary>
        /// <exception cref="ArgumentNullException">A <b>null</b> reference is passed in <paramref name="stream"/>.</exception>
        /// <exception cref="System.ObjectDisposedException">The instance has already been disposed.</exception>
        /// <exception cref="UAException">An automation exception has occurred.</exception>
        /// <seealso cref="IEasyUAClientServerApplication.ExportApplicationConfiguration"/>

        [ThrowsAttribute(typeof(ArgumentNullException))]
        [ThrowsAttribute(typeof(ObjectDisposedException))]
        [ThrowsAttribute(typeof(UAException))]
        public void ExportApplicationConfiguration(Stream stream)
        {
            Always.RequiresNotNull(stream, nameof(stream));

            LongObjectId<Luid> groupingId = GroupingCounter.Next();
            // Only the stream object's text form is logged, not its content, so the stream
            // position is untouched by tracing.
            TraceSource.TraceEvent(TraceEventType.Verbose, 0, "{0} {1}: stream {2}", groupingId, nameof(ExportApplicationConfiguration), stream);

            try
            {
                _innerClientApplication.ExportApplicationConfiguration(stream);
            }
            catch (UAException exception)
            {
                TraceSource.TraceEvent(TraceEventType.Error, 0, "{0} {1}: stream {2} -> *** {3}", groupingId, nameof(ExportApplicationConfiguration), stream, exception.InnerException);
                throw;
            }

            TraceSource.TraceInformation("{0} {1}: stream {2} ->", groupingId, nameof(ExportApplicationConfiguration), stream);
        }

        /// <summary>
        /// Performs the <see cref="IEasyUAClientServerApplication.ExportOwnCertificateOrCertificatePackToFile"/> operation.
        /// </summary>
        /// <exception cref="ArgumentNullException">A <b>null</b> reference is passed in <paramref name="exportCertificateArguments"/>.</exception>
        /// <exception cref="System.ObjectDisposedException">The instance has already been disposed.</exception>
        /// <exception cref="UAException">An automation exception has occurred.</exception>
        /// <seealso cref="IEasyUAClientServerApplication.ExportOwnCertificateOrCertificatePackToFile"/>

        [ThrowsAttribute(typeof(ArgumentNullException))]
        [ThrowsAttribute(typeof(ObjectDisposedException))]
        [ThrowsAttribute(typeof(UAException))]
        public void ExportOwnCertificateOrCertificatePackToFile(UAExportCertificateArguments exportCertificateArguments)
        {
            Always.RequiresNotNull(exportCertificateArguments, nameof(exportCertificateArguments));

            LongObjectId<Luid> groupingId = GroupingCounter.Next();
            TraceSource.TraceEvent(TraceEventType.Verbose, 0, "{0} {1}: exportCertificateArguments {2}", groupingId, nameof(ExportOwnCertificateOrCertificatePackToFile), exportCertificateArguments);

            try
            {
                _innerClientApplication.ExportOwnCertificateOrCertificatePackToFile(exportCertificateArguments);
            }
            catch (UAException exception)
            {
                TraceSource.TraceEvent(TraceEventType.Error, 0, "{0} {1}: exportCertificateArguments {2} -> *** {3}", groupingId, nameof(ExportOwnCertificateOrCertificatePackToFile), exportCertificateArguments, exception.InnerException);
                throw;
            }

            TraceSource.TraceInformation("{0} {1}: exportCertificateArguments {2} ->", groupingId, nameof(ExportOwnCertificateOrCertificatePackToFile), exportCertificateArguments);
        }

        /// <summary>
        /// Performs the <see cref="IEasyUAClientServerApplication.ExportRegisteredApplication"/> operation.
        /// </summary>
        /// <exception cref="ArgumentNullException">A <b>null</b> reference is passed in <paramref name="stream"/>.</exception>
        /// <exception cref="System.ObjectDisposedException">The instance has already been disposed.</exception>
        /// <exception cref="UAException">An automation exception has occurred.</exception>
        /// <seealso cref="IEasyUAClientServerApplication.ExportRegisteredApplication"/>

        [ThrowsAttribute(typeof(ArgumentNullException))]
        [ThrowsAttribute(typeof(ObjectDisposedException))]
        [ThrowsAttribute(typeof(UAException))]
        public void ExportRegisteredApplication(Stream stream)
        {
            Always.RequiresNotNull(stream, nameof(stream));

            LongObjectId<Luid> groupingId = GroupingCounter.Next();
            TraceSource.TraceEvent(TraceEventType.Verbose, 0, "{0} {1}: stream {2}", groupingId, nameof(ExportRegisteredApplication), stream);

            try
            {
                _innerClientApplication.ExportRegisteredApplication(stream);
            }
            catch (UAException exception)
            {
                TraceSource.TraceEvent(TraceEventType.Error, 0, "{0} {1}: stream {2} -> *** {3}", groupingId, nameof(ExportRegisteredApplication), stream, exception.InnerException);
                throw;
            }

            TraceSource.TraceInformation("{0} {1}: stream {2} ->", groupingId, nameof(ExportRegisteredApplication), stream);
        }

        /// <summary>
        /// Performs the <see cref="IEasyUAClientServerApplication.ExportSecuredApplication"/> operation.
        /// </summary>
        /// <exception cref="ArgumentNullException">A <b>null</b> reference is passed in <paramref name="stream"/>.</exception>
        /// <exception cref="System.ObjectDisposedException">The instance has already been disposed.</exception>
        /// <exception cref="UAException">An automation exception has occurred.</exception>
        /// <seealso cref="IEasyUAClientServerApplication.ExportSecuredApplication"/>

        [ThrowsAttribute(typeof(ArgumentNullException))]
        [ThrowsAttribute(typeof(ObjectDisposedException))]
        [ThrowsAttribute(typeof(UAException))]
        public void ExportSecuredApplication(Stream stream)
        {
            Always.RequiresNotNull(stream, nameof(stream));

            LongObjectId<Luid> groupingId = GroupingCounter.Next();
            TraceSource.TraceEvent(TraceEventType.Verbose, 0, "{0} {1}: stream {2}", groupingId, nameof(ExportSecuredApplication), stream);

            try
            {
                _innerClientApplication.ExportSecuredApplication(stream);
            }
            catch (UAException exception)
            {
                TraceSource.TraceEvent(TraceEventType.Error, 0, "{0} {1}: stream {2} -> *** {3}", groupingId, nameof(ExportSecuredApplication), stream, exception.InnerException);
                throw;
            }

            TraceSource.TraceInformation("{0} {1}: stream {2} ->", groupingId, nameof(ExportSecuredApplication), stream);
        }

        /// <summary>
        /// Performs the <see cref="IEasyUAClientServerApplication.FindGdsRegistrations"/> operation.
        /// </summary>
        /// <exception cref="ArgumentNullException">A <b>null</b> reference is passed in <paramref name="gdsEndpointDescriptor"/>.</exception>
        /// <exception cref="System.ObjectDisposedException">The instance has already been disposed.</exception>
        /// <exception cref="UAException">An automation exception has occurred.</exception>
        /// <returns>Dictionary of <see cref="UAApplicationElement"/>s keyed by application ID.</returns>
        /// <seealso cref="IEasyUAClientServerApplication.FindGdsRegistrations"/>

        [ThrowsAttribute(typeof(ArgumentNullException))]
        [ThrowsAttribute(typeof(ObjectDisposedException))]
        [ThrowsAttribute(typeof(UAException))]
        public IReadOnlyDictionary<UANodeId, UAApplicationElement> FindGdsRegistrations(UAEndpointDescriptor gdsEndpointDescriptor)
        {
            Always.RequiresNotNull(gdsEndpointDescriptor, nameof(gdsEndpointDescriptor));

            LongObjectId<Luid> groupingId = GroupingCounter.Next();
            // The grouping ID is shared by the count line and every per-entry line below.
            TraceSource.TraceEvent(TraceEventType.Verbose, 0, "{0} {1}: gdsEndpointDescriptor {2}", groupingId, nameof(FindGdsRegistrations), gdsEndpointDescriptor);

            IReadOnlyDictionary<UANodeId, UAApplicationElement> result;
            try
            {
                result = _innerClientApplication.FindGdsRegistrations(gdsEndpointDescriptor);
            }
            catch (UAException exception)
            {
                TraceSource.TraceEvent(TraceEventType.Error, 0, "{0} {1}: gdsEndpointDescriptor {2} -> *** {3}", groupingId, nameof(FindGdsRegistrations), gdsEndpointDescriptor, exception.InnerException);
                throw;
            }

            // The count goes at Information level and the entries at Verbose, so the default
            // levels show neither.
            TraceSource.TraceInformation("{0} {1}: gdsEndpointDescriptor {2} -> count {3}", groupingId, nameof(FindGdsRegistrations), gdsEndpointDescriptor, result.Count);
            foreach (KeyValuePair<UANodeId, UAApplicationElement> keyValuePair in result)
            {
                TraceSource.TraceEvent(TraceEventType.Verbose, 0, "{0} {1}: applicationId {2} -> applicationElement {3}", groupingId, nameof(FindGdsRegistrations), keyValuePair.Key, keyValuePair.Value);
            }

            return result;
        }

        /// <summary>
        /// Performs the <see cref="IEasyUAClientServerApplication.FindOwnCertificate"/> operation.
        /// </summary>
        /// <exception cref="ArgumentNullException">A <b>null</b> reference is passed in <paramref name="certificateSubId"/> or <paramref name="certificateTypeId"/>.</exception>
        /// <exception cref="System.ObjectDisposedException">The instance has already been disposed.</exception>
        /// <exception cref="UAException">An automation exception has occurred.</exception>
        /// <returns>Certificate, or <b>null</b> if not available.</returns>
        /// <seealso cref="IEasyUAClientServerApplication.FindOwnCertificate"/>

        [ThrowsAttribute(typeof(ArgumentNullException))]
        [ThrowsAttribute(typeof(ObjectDisposedException))]
        [ThrowsAttribute(typeof(UAException))]
        public IPkiCertificate FindOwnCertificate(string certificateSubId, UANodeId certificateTypeId)
        {
            Always.RequiresNotNull(certificateSubId, nameof(certificateSubId));
            Always.RequiresNotNull(certificateTypeId, nameof(certificateTypeId));

            LongObjectId<Luid> groupingId = GroupingCounter.Next();
            // Both IDs are checked for null above, unlike in the Assure and Protect methods.
            TraceSource.TraceEvent(TraceEventType.Verbose, 0, "{0} {1}: certificateSubId \"{2}\", certificateTypeId {3}", groupingId, nameof(FindOwnCertificate), certificateSubId, certificateTypeId);

            IPkiCertificate result;
            try
            {
                result = _innerClientApplication.FindOwnCertificate(certificateSubId, certificateTypeId);
            }
            catch (UAException exception)
            {
                TraceSource.TraceEvent(TraceEventType.Error, 0, "{0} {1}: certificateSubId \"{2}\", certificateTypeId {3} -> *** {4}", groupingId, nameof(FindOwnCertificate), certificateSubId, certificateTypeId, exception.InnerException);
                throw;
            }

            // A null result, meaning no certificate was found, is traced as an empty value and
            // returned as is.
            TraceSource.TraceInformation("{0} {1}: certificateSubId \"{2}\", certificateTypeId {3} -> {4}", groupingId, nameof(FindOwnCertificate), certificateSubId, certificateTypeId, result);
            return result;
        }

        /// <summary>
        /// Performs the <see cref="IEasyUAClientServerApplication.GetCertificateSubjectName"/> operation.
        /// </summary>
        /// <exception cref="ArgumentNullException">A <b>null</b> reference is passed in <paramref name="certificateSubId"/>.</exception>
        /// <exception cref="System.ObjectDisposedException">The instance has already been disposed.</exception>
        /// <exception cref="UAException">An automation exception has occurred.</exception>
        /// <returns>Subject name.</returns>
        /// <seealso cref="IEasyUAClientServerApplication.GetCertificateSubjectName"/>

        [ThrowsAttribute(typeof(ArgumentNullException))]
        [ThrowsAttribute(typeof(ObjectDisposedException))]
        [ThrowsAttribute(typeof(UAException))]
        public string GetCertificateSubjectName(string certificateSubId)
        {
            Always.RequiresNotNull(certificateSubId, nameof(certificateSubId));

            LongObjectId<Luid> groupingId = GroupingCounter.Next();
            TraceSource.TraceEvent(TraceEventType.Verbose, 0, "{0} {1}: certificateSubId \"{2}\"", groupingId, nameof(GetCertificateSubjectName), certificateSubId);

            string result;
            try
            {
                result = _innerClientApplication.GetCertificateSubjectName(certificateSubId);
            }
            catch (UAException exception)
            {
                TraceSource.TraceEvent(TraceEventType.Error, 0, "{0} {1}: certificateSubId \"{2}\" -> *** {3}", groupingId, nameof(GetCertificateSubjectName), certificateSubId, exception.InnerException);
                throw;
            }

            // The subject name is quoted in the trace, so a blank name can be told apart from a
            // missing value.
            TraceSource.TraceInformation("{0} {1}: certificateSubId \"{2}\" -> \"{3}\"", groupingId, nameof(GetCertificateSubjectName), certificateSubId, result);
            return result;
        }

        /// <summary>
        /// Performs the <see cref="IEasyUAClientServerApplication.GetEffectiveApplicationManifest"/> operation.
        /// </summary>
        /// <exception cref="System.ObjectDisposedException">The instance has already been disposed.</exception>
        /// <exception cref="UAException">An automation exception has occurred.</exception>
        /// <returns>Application manifest.</returns>
        /// <seealso cref="IEasyUAClientServerApplication.GetEffectiveApplicationManifest"/>

        [ThrowsAttribute(typeof(ObjectDisposedException))]
        [ThrowsAttribute(typeof(UAException))]
        public IUAReadOnlyApplicationManifest GetEffectiveApplicationManifest()
        {
            LongObjectId<Luid> groupingId = GroupingCounter.Next();
            TraceSource.TraceEvent(TraceEventType.Verbose, 0, "{0} {1}:", groupingId, nameof(GetEffectiveApplicationManifest));

            IUAReadOnlyApplicationManifest result;
            try
            {
                result = _innerClientApplication.GetEffectiveApplicationManifest();
            }
            catch (UAException exception)
            {
                TraceSource.TraceEvent(TraceEventType.Error, 0, "{0} {1}: -> *** {2}", groupingId, nameof(GetEffectiveApplicationManifest), exception.InnerException);
                throw;
            }

            TraceSource.TraceInformation("{0} {1}: -> {2}", groupingId, nameof(GetEffectiveApplicationManifest), result);
            return result;
        }

        /// <summary>
        /// Performs the <see cref="IEasyUAClientServerApplication.GetEffectiveHostNames"/> operation.
        /// </summary>
        /// <exception cref="ArgumentNullException">A non-null reference is passed in <paramref name="hostNames"/>, but contains at least one null reference.</exception>
        /// <exception cref="System.ObjectDisposedException">The instance has already been disposed.</exception>
        /// <exception cref="UAException">An automation exception has occurred.</exception>
        /// <returns>Host names.</returns>
        /// <seealso cref="IEasyUAClientServerApplication.GetEffectiveHostNames"/>

        [ThrowsAttribute(typeof(ArgumentNullException))]
        [ThrowsAttribute(typeof(ObjectDisposedException))]
        [ThrowsAttribute(typeof(UAException))]
        public StringCollection GetEffectiveHostNames(StringCollection hostNames)
        {
            // Null is accepted here. A non-null collection must not hold a null element.
            Always.RequiresNullOrAllNotNull(hostNames, nameof(hostNames));

            LongObjectId<Luid> groupingId = GroupingCounter.Next();
            // Neither the input names nor the argument is traced on entry; only the resulting
            // collection is written on completion.
            TraceSource.TraceEvent(TraceEventType.Verbose, 0, "{0} {1}:", groupingId, nameof(GetEffectiveHostNames));

            StringCollection result;
            try
            {
                result = _innerClientApplication.GetEffectiveHostNames(hostNames);
            }
            catch (UAException exception)
            {
                TraceSource.TraceEvent(TraceEventType.Error, 0, "{0} {1}: -> *** {2}", groupingId, nameof(GetEffectiveHostNames), exception.InnerException);
                throw;
            }

            TraceSource.TraceInformation("{0} {1}: -> {2}", groupingId, nameof(GetEffectiveHostNames), result);
            return result;
        }

        /// <summary>
        /// Performs the <see cref="IEasyUAClientServerApplication.GetPrivateKeyPasswordStrength"/> operation.
        /// </summary>
        /// <exception cref="ArgumentNullException">A <b>null</b> reference is passed in <paramref name="certificateSubId"/>.</exception>
        /// <exception cref="System.ObjectDisposedException">The instance has already been disposed.</exception>
        /// <exception cref="UAException">An automation exception has occurred.</exception>
        /// <returns>Returns a value between 0 and 1. 0 means that there is no password associated with the key and 1 denotes a key with a very well protected reasonably strong password.</returns>
        /// <seealso cref="IEasyUAClientServerApplication.GetPrivateKeyPasswordStrength"/>

        [ThrowsAttribute(typeof(ArgumentNullException))]
        [ThrowsAttribute(typeof(ObjectDisposedException))]
        [ThrowsAttribute(typeof(UAException))]
        public float GetPrivateKeyPasswordStrength(string certificateSubId)
        {
            Always.RequiresNotNull(certificateSubId, nameof(certificateSubId));

            LongObjectId<Luid> groupingId = GroupingCounter.Next();
            TraceSource.TraceEvent(TraceEventType.Verbose, 0, "{0} {1}: certificateSubId \"{2}\"", groupingId, nameof(GetPrivateKeyPasswordStrength), certificateSubId);

            float result;
            try
            {
                result = _innerClientApplication.GetPrivateKeyPasswordStrength(certificateSubId);
            }
            catch (UAException exception)
            {
                TraceSource.TraceEvent(TraceEventType.Error, 0, "{0} {1}: certificateSubId \"{2}\" -> *** {3}", groupingId, nameof(GetPrivateKeyPasswordStrength), certificateSubId, exception.InnerException);
                throw;
            }

            // The strength is traced as a plain float; per the return docs, it ranges from 0 (no
            // password) to 1.
            TraceSource.TraceInformation("{0} {1}: certificateSubId \"{2}\" -> {3}", groupingId, nameof(GetPrivateKeyPasswordStrength), certificateSubId, result);
            return result;
        }

        /// <summary>
        /// Performs the <see cref="IEasyUAClientServerApplication.ImportOwnCertificateOrCertificatePackFromFile"/> operation.
        /// </summary>
        /// <exception cref="ArgumentNullException">A <b>null</b> reference is passed in <paramref name="importCertificateArguments"/>.</exception>
        /// <exception cref="System.ObjectDisposedException">The instance has already been disposed.</exception>
        /// <exception cref="UAException">An automation exception has occurred.</exception>
        /// <seealso cref="IEasyUAClientServerApplication.ImportOwnCertificateOrCertificatePackFromFile"/>

        [ThrowsAttribute(typeof(ArgumentNullException))]
        [ThrowsAttribute(typeof(ObjectDisposedException))]
        [ThrowsAttribute(typeof(UAException))]
        public void ImportOwnCertificateOrCertificatePackFromFile(UAImportCertificateArguments importCertificateArguments)
        {
            Always.RequiresNotNull(importCertificateArguments, nameof(importCertificateArguments));

            LongObjectId<Luid> groupingId = GroupingCounter.Next();
            TraceSource.TraceEvent(TraceEventType.Verbose, 0, "{0} {1}: importCertificateArguments {2}", groupingId, nameof(ImportOwnCertificateOrCertificatePackFromFile), importCertificateArguments);

            try
            {
                _innerClientApplication.ImportOwnCertificateOrCertificatePackFromFile(importCertificateArguments);
            }
            catch (UAException exception)
            {
                TraceSource.TraceEvent(TraceEventType.Error, 0, "{0} {1}: importCertificateArguments {2} -> *** {3}", groupingId, nameof(ImportOwnCertificateOrCertificatePackFromFile), importCertificateArguments, exception.InnerException);
                throw;
            }

            TraceSource.TraceInformation("{0} {1}: importCertificateArguments {2} ->", groupingId, nameof(ImportOwnCertificateOrCertificatePackFromFile), importCertificateArguments);
        }

        /// <summary>
        /// Performs the <see cref="IEasyUAClientServerApplication.ListCertificateSubIds"/> operation.
        /// </summary>
        /// <exception cref="ArgumentNullException">A <b>null</b> reference is passed in <paramref name="certificateSubIdPattern"/>.</exception>
        /// <exception cref="System.ObjectDisposedException">The instance has already been disposed.</exception>
        /// <exception cref="UAException">An automation exception has occurred.</exception>
        /// <returns>String set of certificate sub-IDs.</returns>
        /// <seealso cref="IEasyUAClientServerApplication.ListCertificateSubIds"/>

        [ThrowsAttribute(typeof(ObjectDisposedException))]
        [ThrowsAttribute(typeof(UAException))]
        public StringSet ListCertificateSubIds(string certificateSubIdPattern)
        {
            // The pattern is quoted in the trace, so an empty pattern stays visible.
            Always.RequiresNotNull(certificateSubIdPattern, nameof(certificateSubIdPattern));

            LongObjectId<Luid> groupingId = GroupingCounter.Next();
            TraceSource.TraceEvent(TraceEventType.Verbose, 0, "{0} {1}: certificateSubIdPattern \"{2}\"", groupingId, nameof(ListCertificateSubIds), certificateSubIdPattern);

            StringSet result;
            try
            {
                result = _innerClientApplication.ListCertificateSubIds(certificateSubIdPattern);
            }
            catch (UAException exception)
            {
                TraceSource.TraceEvent(TraceEventType.Error, 0, "{0} {1}: certificateSubIdPattern \"{2}\" -> *** {3}", groupingId, nameof(ListCertificateSubIds), certificateSubIdPattern, exception.InnerException);
                throw;
            }

            TraceSource.TraceInformation("{0} {1}: certificateSubIdPattern \"{2}\" -> {3}", groupingId, nameof(ListCertificateSubIds), certificateSubIdPattern, result);
            return result;
        }

        /// <summary>
        /// Performs the <see cref="IEasyUAClientServerApplication.ListCertificateTypeElements(UAEndpointDescriptor,PkiApplicationStoreKind)"/> operation.
        /// </summary>
        /// <exception cref="ArgumentNullException">A <b>null</b> reference is passed in <paramref name="gdsEndpointDescriptor"/>.</exception>
        /// <exception cref="System.ObjectDisposedException">The instance has already been disposed.</exception>
        /// <exception cref="UAException">An automation exception has occurred.</exception>
        /// <returns><see cref="UACertificateTypeElementCollection"/> of certificate types.</returns>
        /// <seealso cref="IEasyUAClientServerApplication.ListCertificateTypeElements(UAEndpointDescriptor,PkiApplicationStoreKind)"/>

        [ThrowsAttribute(typeof(ArgumentNullException))]
        [ThrowsAttribute(typeof(ObjectDisposedException))]
        [ThrowsAttribute(typeof(UAException))]
        public UACertificateTypeElementCollection ListCertificateTypeElements(UAEndpointDescriptor gdsEndpointDescriptor, PkiApplicationStoreKind applicationStoreKind)
        {
            LongObjectId<Luid> groupingId = GroupingCounter.Next();
            // Both arguments are traced as given, including a null descriptor.
            TraceSource.TraceEvent(TraceEventType.Verbose, 0, "{0} {1}: gdsEndpointDescriptor {2}, applicationStoreKind {3}", groupingId, nameof(ListCertificateTypeElements), gdsEndpointDescriptor, applicationStoreKind);

            UACertificateTypeElementCollection result;
            try
            {
                result = _innerClientApplication.ListCertificateTypeElements(gdsEndpointDescriptor, applicationStoreKind);
            }
            catch (UAException exception)
            {
                TraceSource.TraceEvent(TraceEventType.Error, 0, "{0} {1}: gdsEndpointDescriptor {2}, applicationStoreKind {3} -> *** {4}", groupingId, nameof(ListCertificateTypeElements), gdsEndpointDescriptor, applicationStoreKind, exception.InnerException);
                throw;
            }

            TraceSource.TraceInformation("{0} {1}: gdsEndpointDescriptor {2}, applicationStoreKind {3} -> {4}", groupingId, nameof(ListCertificateTypeElements), gdsEndpointDescriptor, applicationStoreKind, result);
            return result;
        }

        /// <summary>
        /// Performs the <see cref="IEasyUAClientServerApplication.ProtectOrUnprotectOwnCertificateOrCertificatePack"/> operation.
        /// </summary>
        /// <exception cref="ArgumentNullException">A <b>null</b> reference is passed in <paramref name="certificateSubId"/> or <paramref name="newPrivateKeyPassword"/>.</exception>
        /// <exception cref="System.ObjectDisposedException">The instance has already been disposed.</exception>
        /// <exception cref="UAException">An automation exception has occurred.</exception>
        /// <returns>
        /// <b>True</b> if operation succeeded and a GDS registration is affected and not yet updated or registered.
        /// Call the <see cref="IEasyUAClientServerApplication.UpdateGdsRegistration(UAEndpointDescriptor)"/> method to propagate the operation to the GDS server.
        /// </returns>
        /// <seealso cref="IEasyUAClientServerApplication.ProtectOrUnprotectOwnCertificateOrCertificatePack"/>

        [ThrowsAttribute(typeof(ArgumentNullException))]
        [ThrowsAttribute(typeof(ObjectDisposedException))]
        [ThrowsAttribute(typeof(UAException))]
        public bool ProtectOrUnprotectOwnCertificateOrCertificatePack(string certificateSubId, UANodeId certificateTypeId, string newPrivateKeyPassword)
        {
            Always.RequiresNotNull(certificateSubId, nameof(certificateSubId));
            Always.RequiresNotNull(newPrivateKeyPassword, nameof(newPrivateKeyPassword));

            LongObjectId<Luid> groupingId = GroupingCounter.Next();
            // Every trace line in this method passes the password through MaskPassword, so the
            // clear text never reaches the log.
            TraceSource.TraceEvent(TraceEventType.Verbose, 0, "{0} {1}: certificateSubId \"{2}\", certificateTypeId {3}, newPrivateKeyPassword \"{4}\"", groupingId, nameof(ProtectOrUnprotectOwnCertificateOrCertificatePack), certificateSubId, certificateTypeId, MaskPassword(newPrivateKeyPassword));

            bool result;
            try
            {
                result = _innerClientApplication.ProtectOrUnprotectOwnCertificateOrCertificatePack(certificateSubId, certificateTypeId, newPrivateKeyPassword);
            }
            catch (UAException exception)
            {
                TraceSource.TraceEvent(TraceEventType.Error, 0, "{0} {1}: certificateSubId \"{2}\", certificateTypeId {3}, newPrivateKeyPassword \"{4}\" -> *** {5}", groupingId, nameof(ProtectOrUnprotectOwnCertificateOrCertificatePack), certificateSubId, certificateTypeId, MaskPassword(newPrivateKeyPassword), exception.InnerException);
                throw;
            }

            // A true result means a GDS registration still needs an UpdateGdsRegistration call;
            // the flag is only traced and returned, never acted on here.
            TraceSource.TraceInformation("{0} {1}: certificateSubId \"{2}\", certificateTypeId {3}, newPrivateKeyPassword \"{4}\" -> {5}", groupingId, nameof(ProtectOrUnprotectOwnCertificateOrCertificatePack), certificateSubId, certificateTypeId, MaskPassword(newPrivateKeyPassword), result);
            return result;
        }

        /// <summary>
        /// Performs the <see cref="IEasyUAClientServerApplication.RefreshTrustLists"/> operation.
        /// </summary>
        /// <exception cref="ArgumentNullException">A <b>null</b> reference is passed in <paramref name="gdsEndpointDescriptor"/>.</exception>
        /// <exception cref="System.ObjectDisposedException">The instance has already been disposed.</exception>
        /// <exception cref="UAException">An automation exception has occurred.</exception>
        /// <returns><see cref="UATrustListMasks"/> which can be passed to <b>IUAReadOnlyApplicationRecord.TrustList.SetTrustListOutOfDate</b> method.</returns>
        /// <seealso cref="IEasyUAClientServerApplication.RefreshTrustLists"/>

        [ThrowsAttribute(typeof(ArgumentNullException))]
        [ThrowsAttribute(typeof(ObjectDisposedException))]
        [ThrowsAttribute(typeof(UAException))]
        public UATrustListMasks RefreshTrustLists(UAEndpointDescriptor gdsEndpointDescriptor, bool updateGdsRegistration)
        {
            Always.RequiresNotNull(gdsEndpointDescriptor, nameof(gdsEndpointDescriptor));

            LongObjectId<Luid> groupingId = GroupingCounter.Next();
            TraceSource.TraceEvent(TraceEventType.Verbose, 0, "{0} {1}: gdsEndpointDescriptor {2}, updateGdsRegistration {3}", groupingId, nameof(RefreshTrustLists), gdsEndpointDescriptor, updateGdsRegistration);

            UATrustListMasks result;
            try
            {
                // The updateGdsRegistration flag is passed through unchanged; this wrapper
                // performs no registration itself.
                result = _innerClientApplication.RefreshTrustLists(gdsEndpointDescriptor, updateGdsRegistration);
            }
            catch (UAException exception)
            {
                TraceSource.TraceEvent(TraceEventType.Error, 0, "{0} {1}: gdsEndpointDescriptor {2}, updateGdsRegistration {3} -> *** {4}", groupingId, nameof(RefreshTrustLists), gdsEndpointDescriptor, updateGdsRegistration, exception.InnerException);
                throw;
            }

            TraceSource.TraceInformation("{0} {1}: gdsEndpointDescriptor {2}, updateGdsRegistration {3} -> {4}", groupingId, nameof(RefreshTrustLists), gdsEndpointDescriptor, updateGdsRegistration, result);
            return result;
        }

        /// <summary>
        /// Performs the <see cref="IEasyUAClientServerApplication.RemoveOwnCertificatesOrCertificatePack"/> operation.
        /// </summary>
        /// <exception cref="ArgumentNullException">A <b>null</b> reference is passed in <paramref name="certificateSubIdPattern"/>.</exception>
        /// <exception cref="System.ObjectDisposedException">The instance has already been disposed.</exception>
        /// <exception cref="UAException">An automation exception has occurred.</exception>
        /// <returns>Number of of certificates removed.</returns>
        /// <seealso cref="IEasyUAClientServerApplication.RemoveOwnCertificatesOrCertificatePack"/>

        [ThrowsAttribute(typeof(ArgumentNullException))]
        [ThrowsAttribute(typeof(ObjectDisposedException))]
        [ThrowsAttribute(typeof(UAException))]
        public int RemoveOwnCertificatesOrCertificatePack(string certificateSubIdPattern, UANodeId certificateTypeId, bool mustExist, bool updateTrustedPeerCertificates)
        {
            Always.RequiresNotNull(certificateSubIdPattern, nameof(certificateSubIdPattern));

            LongObjectId<Luid> groupingId = GroupingCounter.Next();
            // Here the certificate type ID is quoted in the format string, unlike in the
            // single-certificate methods.
            TraceSource.TraceEvent(TraceEventType.Verbose, 0, "{0} {1}: certificateSubIdPattern \"{2}\", certificateTypeId \"{3}\", mustExist {4}, updateTrustedPeerCertificates {5}", groupingId, nameof(RemoveOwnCertificatesOrCertificatePack), certificateSubIdPattern, certificateTypeId, mustExist, updateTrustedPeerCertificates);

            int result;
            try
            {
                result = _innerClientApplication.RemoveOwnCertificatesOrCertificatePack(certificateSubIdPattern, certificateTypeId, mustExist, updateTrustedPeerCertificates);
            }
            catch (UAException exception)
            {
                TraceSource.TraceEvent(TraceEventType.Error, 0, "{0} {1}: certificateSubIdPattern \"{2}\", certificateTypeId \"{3}\", mustExist {4}, updateTrustedPeerCertificates {5} -> *** {6}", groupingId, nameof(RemoveOwnCertificatesOrCertificatePack), certificateSubIdPattern, certificateTypeId, mustExist, updateTrustedPeerCertificates, exception.InnerException);
                throw;
            }

            // The returned count is traced as is; zero is a normal result and is not treated as a
            // failure.
            TraceSource.TraceInformation("{0} {1}: certificateSubIdPattern \"{2}\", certificateTypeId \"{3}\", mustExist {4}, updateTrustedPeerCertificates {5} -> {6}", groupingId, nameof(RemoveOwnCertificatesOrCertificatePack), certificateSubIdPattern, certificateTypeId, mustExist, updateTrustedPeerCertificates, result);
            return result;
        }

        /// <summary>
        /// Performs the <see cref="IEasyUAClientServerApplication.RemovePrivateKeyPassword"/> operation.
        /// </summary>
        /// <exception cref="ArgumentNullException">A <b>null</b> reference is passed in <paramref name="certificateSubId"/>.</exception>
        /// <exception cref="System.ObjectDisposedException">The instance has already been disposed.</exception>
        /// <exception cref="UAException">An automation exception has occurred.</exception>
        /// <seealso cref="IEasyUAClientServerApplication.RemovePrivateKeyPassword"/>

        [ThrowsAttribute(typeof(ArgumentNullException))]
        [ThrowsAttribute(typeof(ObjectDisposedException))]
        [ThrowsAttribute(typeof(UAException))]
        public void RemovePrivateKeyPassword(string certificateSubId)
        {
            Always.RequiresNotNull(certificateSubId, nameof(certificateSubId));

            LongObjectId<Luid> groupingId = GroupingCounter.Next();
            TraceSource.TraceEvent(TraceEventType.Verbose, 0, "{0} {1}: certificateSubId \"{2}\"", groupingId, nameof(RemovePrivateKeyPassword), certificateSubId);

            try
            {
                _innerClientApplication.RemovePrivateKeyPassword(certificateSubId);
            }
            catch (UAException exception)
            {
                TraceSource.TraceEvent(TraceEventType.Error, 0, "{0} {1}: certificateSubId \"{2}\" -> *** {3}", groupingId, nameof(RemovePrivateKeyPassword), certificateSubId, exception.InnerException);
                throw;
            }

            TraceSource.TraceInformation("{0} {1}: certificateSubId \"{2}\" ->", groupingId, nameof(RemovePrivateKeyPassword), certificateSubId);
        }

        /// <summary>
        /// Performs the <see cref="IEasyUAClientServerApplication.RevokeOwnCertificatesOrCertificatePack"/> operation.
        /// </summary>
        /// <exception cref="ArgumentNullException">A <b>null</b> reference is passed in <paramref name="gdsEndpointDescriptor"/> or <paramref name="certificateSubIdPattern"/>.</exception>
        /// <exception cref="System.ObjectDisposedException">The instance has already been disposed.</exception>
        /// <exception cref="UAException">An automation exception has occurred.</exception>
        /// <returns>Number of certificates revoked.</returns>
        /// <seealso cref="IEasyUAClientServerApplication.RevokeOwnCertificatesOrCertificatePack"/>

        [ThrowsAttribute(typeof(ArgumentNullException))]
        [ThrowsAttribute(typeof(ObjectDisposedException))]
        [ThrowsAttribute(typeof(UAException))]
        public int RevokeOwnCertificatesOrCertificatePack(UAEndpointDescriptor gdsEndpointDescriptor, string certificateSubIdPattern, UANodeId certificateTypeId)
        {
            Always.RequiresNotNull(gdsEndpointDescriptor, nameof(gdsEndpointDescriptor));
            Always.RequiresNotNull(certificateSubIdPattern, nameof(certificateSubIdPattern));

            LongObjectId<Luid> groupingId = GroupingCounter.Next();
            TraceSource.TraceEvent(TraceEventType.Verbose, 0, "{0} {1}: gdsEndpointDescriptor {2}, certificateSubIdPattern \"{3}\", certificateTypeId \"{4}\"", groupingId, nameof(RevokeOwnCertificatesOrCertificatePack), gdsEndpointDescriptor, certificateSubIdPattern, certificateTypeId);

            int result;
            try
            {
                result = _innerClientApplication.RevokeOwnCertificatesOrCertificatePack(gdsEndpointDescriptor, certificateSubIdPattern, certificateTypeId);
            }
            catch (UAException exception)
            {
                TraceSource.TraceEvent(TraceEventType.Error, 0, "{0} {1}: gdsEndpointDescriptor {2}, certificateSubIdPattern \"{3}\", certificateTypeId \"{4}\" -> *** {5}", groupingId, nameof(RevokeOwnCertificatesOrCertificatePack), gdsEndpointDescriptor, certificateSubIdPattern, certificateTypeId, exception.InnerException);
                throw;
            }

            TraceSource.TraceInformation("{0} {1}: gdsEndpointDescriptor {2}, certificateSubIdPattern \"{3}\", certificateTypeId \"{4}\" -> {5}", groupingId, nameof(RevokeOwnCertificatesOrCertificatePack), gdsEndpointDescriptor, certificateSubIdPattern, certificateTypeId, result);
            return result;
        }

        /// <summary>
        /// Performs the <see cref="IEasyUAClientServerApplication.SetPrivateKeyPassword"/> operation.
        /// </summary>
        /// <exception cref="ArgumentNullException">A <b>null</b> reference is passed in <paramref name="certificateSubId"/> argument.</exception>
        /// <exception cref="System.ObjectDisposedException">The instance has already been disposed.</exception>
        /// <exception cref="UAException">An automation exception has occurred.</exception>
        /// <seealso cref="IEasyUAClientServerApplication.SetPrivateKeyPassword"/>

        [ThrowsAttribute(typeof(ArgumentNullException))]
        [ThrowsAttribute(typeof(ObjectDisposedException))]
        [ThrowsAttribute(typeof(UAException))]
        public void SetPrivateKeyPassword(string certificateSubId, string privateKeyPassword)
        {
            Always.RequiresNotNull(certificateSubId, nameof(certificateSubId));
            Always.RequiresNotNull(certificateSubId, privateKeyPassword);

            LongObjectId<Luid> groupingId = GroupingCounter.Next();
            // The password is masked in the entry, error and completion lines alike.
            TraceSource.TraceEvent(TraceEventType.Verbose, 0, "{0} {1}: certificateSubId \"{2}\", privateKeyPassword \"{3}\"", groupingId, nameof(SetPrivateKeyPassword), certificateSubId, MaskPassword(privateKeyPassword));

            try
            {
                // The inner call receives the real password; masking affects only the trace text.
                _innerClientApplication.SetPrivateKeyPassword(certificateSubId, privateKeyPassword);
            }
            catch (UAException exception)
            {
                TraceSource.TraceEvent(TraceEventType.Error, 0, "{0} {1}: certificateSubId \"{2}\", privateKeyPassword \"{3}\" -> *** {4}", groupingId, nameof(SetPrivateKeyPassword), certificateSubId, MaskPassword(privateKeyPassword), exception.InnerException);
                throw;
            }

            TraceSource.TraceInformation("{0} {1}: certificateSubId \"{2}\", privateKeyPassword \"{3}\" ->", groupingId, nameof(SetPrivateKeyPassword), certificateSubId, MaskPassword(privateKeyPassword));
        }

        /// <summary>
        /// Performs the <see cref="IEasyUAClientServerApplication.RegisterToGds"/> operation.
        /// </summary>
        /// <exception cref="ArgumentNullException">A <b>null</b> reference is passed in <paramref name="gdsEndpointDescriptor"/>.</exception>
        /// <exception cref="System.ObjectDisposedException">The instance has already been disposed.</exception>
        /// <exception cref="UAException">An automation exception has occurred.</exception>
        /// <returns>GDS application ID returned from the GDS server.</returns>
        /// <seealso cref="IEasyUAClientServerApplication.RegisterToGds"/>

        [ThrowsAttribute(typeof(ArgumentNullException))]
        [ThrowsAttribute(typeof(ObjectDisposedException))]
        [ThrowsAttribute(typeof(UAException))]
        public UANodeId RegisterToGds(UAEndpointDescriptor gdsEndpointDescriptor)
        {
            Always.RequiresNotNull(gdsEndpointDescriptor, nameof(gdsEndpointDescriptor));

            LongObjectId<Luid> groupingId = GroupingCounter.Next();
            TraceSource.TraceEvent(TraceEventType.Verbose, 0, "{0} {1}: gdsEndpointDescriptor {2}", groupingId, nameof(RegisterToGds), gdsEndpointDescriptor);

            UANodeId result;
            try
            {
                result = _innerClientApplication.RegisterToGds(gdsEndpointDescriptor);
            }
            catch (UAException exception)
            {
                TraceSource.TraceEvent(TraceEventType.Error, 0, "{0} {1}: gdsEndpointDescriptor {2} -> *** {3}", groupingId, nameof(RegisterToGds), gdsEndpointDescriptor, exception.InnerException);
                throw;
            }

            // The application ID returned from the GDS is traced, so later UpdateGdsRegistration
            // and Unregister lines can be matched to it.
            TraceSource.TraceInformation("{0} {1}: gdsEndpointDescriptor {2} -> {3}", groupingId, nameof(RegisterToGds), gdsEndpointDescriptor, result);
            return result;
        }

        /// <summary>
        /// Performs the <see cref="IEasyUAClientServerApplication.UnregisterFromGds"/> operation.
        /// </summary>
        /// <exception cref="ArgumentNullException">A <b>null</b> reference is passed in <paramref name="gdsEndpointDescriptor"/>.</exception>
        /// <exception cref="System.ObjectDisposedException">The instance has already been disposed.</exception>
        /// <exception cref="UAException">An automation exception has occurred.</exception>
        /// <seealso cref="IEasyUAClientServerApplication.UnregisterFromGds"/>

        [ThrowsAttribute(typeof(ArgumentNullException))]
        [ThrowsAttribute(typeof(ObjectDisposedException))]
        [ThrowsAttribute(typeof(UAException))]
        public void UnregisterFromGds(UAEndpointDescriptor gdsEndpointDescriptor)
        {
            Always.RequiresNotNull(gdsEndpointDescriptor, nameof(gdsEndpointDescriptor));

            LongObjectId<Luid> groupingId = GroupingCounter.Next();
            TraceSource.TraceEvent(TraceEventType.Verbose, 0, "{0} {1}: gdsEndpointDescriptor {2}", groupingId, nameof(UnregisterFromGds), gdsEndpointDescriptor);

            try
            {
                _innerClientApplication.UnregisterFromGds(gdsEndpointDescriptor);
            }
            catch (UAException exception)
            {
                TraceSource.TraceEvent(TraceEventType.Error, 0, "{0} {1}: gdsEndpointDescriptor {2} -> *** {3}", groupingId, nameof(UnregisterFromGds), gdsEndpointDescriptor, exception.InnerException);
                throw;
            }

            TraceSource.TraceInformation("{0} {1}: gdsEndpointDescriptor {2} ->", groupingId, nameof(UnregisterFromGds), gdsEndpointDescriptor);
        }

        /// <summary>
        /// Performs the <see cref="IEasyUAClientServerApplication.UpdateGdsRegistration"/> operation.
        /// </summary>
        /// <exception cref="ArgumentNullException">A <b>null</b> reference is passed in <paramref name="gdsEndpointDescriptor"/>.</exception>
        /// <exception cref="System.ObjectDisposedException">The instance has already been disposed.</exception>
        /// <exception cref="UAException">An automation exception has occurred.</exception>
        /// <returns>GDS application ID returned from the GDS server.</returns>
        /// <seealso cref="IEasyUAClientServerApplication.UpdateGdsRegistration"/>

        [ThrowsAttribute(typeof(ArgumentNullException))]
        [ThrowsAttribute(typeof(ObjectDisposedException))]
        [ThrowsAttribute(typeof(UAException))]
        public UANodeId UpdateGdsRegistration(UAEndpointDescriptor gdsEndpointDescriptor)
        {
            Always.RequiresNotNull(gdsEndpointDescriptor, nameof(gdsEndpointDescriptor));

            LongObjectId<Luid> groupingId = GroupingCounter.Next();
            TraceSource.TraceEvent(TraceEventType.Verbose, 0, "{0} {1}: gdsEndpointDescriptor {2}", groupingId, nameof(UpdateGdsRegistration), gdsEndpointDescriptor);

            UANodeId result;
            try
            {
                result = _innerClientApplication.UpdateGdsRegistration(gdsEndpointDescriptor);
            }
            catch (UAException exception)
            {
                TraceSource.TraceEvent(TraceEventType.Error, 0, "{0} {1}: gdsEndpointDescriptor {2} -> *** {3}", groupingId, nameof(UpdateGdsRegistration), gdsEndpointDescriptor, exception.InnerException);
                throw;
            }

            // The returned ID is traced for comparison with the one from RegisterToGds.
            TraceSource.TraceInformation("{0} {1}: gdsEndpointDescriptor {2} -> {3}", groupingId, nameof(UpdateGdsRegistration), gdsEndpointDescriptor, result);
            return result;
        }

        /// <summary>
        /// Performs the <see cref="IEasyUAClientServerApplication.ValidateOwnCertificateOrCertificatePack"/> operation.
        /// </summary>
        /// <exception cref="ArgumentNullException">A <b>null</b> reference is passed in <paramref name="validateCertificateArguments"/>.</exception>
        /// <exception cref="System.ObjectDisposedException">The instance has already been disposed.</exception>
        /// <exception cref="UAException">An automation exception has occurred.</exception>
        /// <seealso cref="IEasyUAClientServerApplication.ValidateOwnCertificateOrCertificatePack"/>

        [ThrowsAttribute(typeof(ArgumentNullException))]
        [ThrowsAttribute(typeof(ObjectDisposedException))]
        [ThrowsAttribute(typeof(UAException))]
        public void ValidateOwnCertificateOrCertificatePack(UAValidateCertificateArguments validateCertificateArguments)
        {
            Always.RequiresNotNull(validateCertificateArguments, nameof(validateCertificateArguments));

            LongObjectId<Luid> groupingId = GroupingCounter.Next();
            TraceSource.TraceEvent(TraceEventType.Verbose, 0, "{0} {1}: validateCertificateArguments {2}", groupingId, nameof(ValidateOwnCertificateOrCertificatePack), validateCertificateArguments);

            try
            {
                // Validation failures that surface as UAException are traced and rethrown; normal
                // completion writes only the arguments.
                _innerClientApplication.ValidateOwnCertificateOrCertificatePack(validateCertificateArguments);
            }
            catch (UAException exception)
            {
                TraceSource.TraceEvent(TraceEventType.Error, 0, "{0} {1}: validateCertificateArguments {2} -> *** {3}", groupingId, nameof(ValidateOwnCertificateOrCertificatePack), validateCertificateArguments, exception.InnerException);
                throw;
            }

            TraceSource.TraceInformation("{0} {1}: validateCertificateArguments {2} ->", groupingId, nameof(ValidateOwnCertificateOrCertificatePack), validateCertificateArguments);
        }

        /// <summary>
        /// Occurs when certificates related to this application have changed.
        /// </summary>

        public event UACertificatesChangedEventHandler CertificatesChanged
        {
            add
            {
                // Handlers are attached directly to the inner application, so event raising is not
                // traced. Removing a handler must use the same delegate instance to take effect.
                _innerClientApplication.CertificatesChanged += value;
            }
            remove
            {
                _innerClientApplication.CertificatesChanged -= value;
            }
        }

#endregion
    }
}
