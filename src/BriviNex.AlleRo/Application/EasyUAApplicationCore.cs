/*
 * Provides a designer-visible component that implements the OPC UA client/server application
 * interface by forwarding its members, other than HostNames, to the object returned by the virtual
 * InnerApplication property. In this class that property returns a shared static placeholder built
 * with an exception factory, so working behavior comes from an override. Application parameters
 * live in one static field: the static constructor fills it from host configuration, and every
 * instance reads and writes it through ApplicationParameters. Forwarded methods check required
 * arguments, then check that the component is not disposed, then call the inner application.
 * Serialization and the designer helper methods persist or reset the parameters, host names and
 * pack type ids according to SerializeSharedData and the defaults.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using System.Runtime.Serialization;
using JetBrains.Annotations;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Collections.Specialized;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Extensions.Configuration;
using BriviNex.BaseLib.Extensions.Hosting;
using BriviNex.BaseLib.Extensions.Internal;
using BriviNex.BaseLib.Portable;
using BriviNex.BaseLib.Runtime.Serialization.Extensions;
using BriviNex.BaseLib.Security.Cryptography.PkiCertificates;
using BriviNex.BaseLib.Testing;
using BriviNex.BaseLib.Widgets;
using BriviNex.EasyOpc.UA.AddressSpace;
using BriviNex.EasyOpc.UA.AddressSpace.Standard;
using BriviNex.EasyOpc.UA.Administration;
using BriviNex.EasyOpc.UA.Discovery;
using BriviNex.EasyOpc.UA.Application.Internal;
using BriviNex.EasyOpc.UA.Engine;
using BriviNex.EasyOpc.UA.OperationModel;
using BriviNex.EasyOpc.UA.Gds;
using Microsoft.Extensions.Configuration;

namespace BriviNex.EasyOpc.UA.Application
{
    /// <summary>
    /// The core part of the <see cref="EasyUAApplication"/> object.
    /// </summary>
    [Serializable]
    [ComVisible(false)]
    [Description("The core part of the EasyUAApplication object.")]
    [DisplayName("AlleRo Application Core")]
    [Designable(true)]
    public class EasyUAApplicationCore : Widget, IEasyUAClientServerApplication
    {
        #region Construction

        /// <summary>
        /// Runs once, before the type is first used. C# runs static field initializers before this
        /// body, so _internalApplicationParameters already holds the default parameters when
        /// configuration is bound here.
        /// </summary>
        static EasyUAApplicationCore()
        {
            // The object currently stored in the static field is given to SafeBind as the bind
            // target, so settings read from the configuration section land in the parameters that
            // every instance shares.
            StaticHost.GetConfiguration()
                .GetSectionNonNull("BriviNex.EasyOpc.UA.Application.EasyUAApplication")
                .SafeBind("ApplicationParameters", InternalApplicationParameters);
        }

        /// <summary>
        /// Constructs an <i>EasyUAApplicationCore</i> object.
        /// </summary>
        [ThrowsNothing]
        public EasyUAApplicationCore()
        {
            // Construct has no body, so this constructor only runs the Widget base constructor and
            // the SerializeSharedData initializer, which sets it to true.
            Construct();
        }

        /// <summary>
        /// Constructs an <i>EasyUAApplicationCore</i> object as a copy of another.
        /// </summary>
        /// <param name="application"><i>BriviNex.EasyOpc.UA.Application.EasyUAApplicationCore</i> to create this instance from.</param>
        [Throws(typeof(ArgumentNullException))]
        public EasyUAApplicationCore([NotNull] EasyUAApplicationCore application)
            : base(Always.PassThroughNonNull(application, nameof(application)))
        {
            // PassThroughNonNull in the base call has already thrown ArgumentNullException for a
            // null source before this line runs.
            Construct();
            // Only the flag needs copying: ApplicationParameters is backed by a static field, so
            // the new instance already sees the same parameters object as the source.
            SerializeSharedData = application.SerializeSharedData;
        }

        /// <summary>
        /// Constructs an <i>EasyUAApplicationCore</i> object and adds it to a container.
        /// </summary>
        /// <param name="container"><i>IContainer</i> to put the newly created object to.</param>
        [Throws(typeof(ArgumentNullException))]
        public EasyUAApplicationCore([NotNull] IContainer container)
        {
            // Validated first, so a null container fails with ArgumentNullException instead of a
            // NullReferenceException at container.Add.
            Always.RequiresNotNull(container, nameof(container));
            Construct();
            // Adding happens last, so the object is fully constructed before the container takes
            // it in.
            container.Add(this);
        }

        /// <summary>
        /// Called by the three public constructors but not by the deserialization constructor. It
        /// has no body, so those paths currently set up the same state.
        /// </summary>
        [ThrowsNothing]
        private void Construct()
        {
        }

        #endregion

        #region Deserialization

        /// <summary>
        /// Deserializes a <i>EasyUAApplicationCore</i> from serialization information.
        /// </summary>
        /// <param name="info"><i>SerializationInfo</i> from which the object is deserialized.</param>
        /// <param name="context">Serialization context.</param>
        [Throws(typeof(ArgumentNullException)), Throws(typeof(SerializationException))]
        protected EasyUAApplicationCore([NotNull] SerializationInfo info, StreamingContext context)
            : base(Always.PassThroughNonNull(info, nameof(info)), context)
        {
            // The key must match the one written in GetObjectData. SerializationInfo.GetBoolean
            // throws SerializationException when the entry is missing.
            SerializeSharedData = info.GetBoolean("SerializeSharedData");
            // GetObjectData writes the parameters only when the flag was true, so they are read
            // back only under the same condition.
            if (SerializeSharedData)
            {
                // Assigning through ApplicationParameters replaces the static shared value, so
                // deserializing one instance changes the parameters every other instance sees.
                ApplicationParameters = info.GetObjectNotNull<UAClientServerApplicationParameters>("ApplicationParameters");
            }
        }

        #endregion

        #region Public properties

        /// <summary>
        /// Controls both binary serialization of ApplicationParameters (GetObjectData and the
        /// deserialization constructor) and the designer checks
        /// ShouldSerializeApplicationParameters and ShouldSerializeHostNames. It defaults to true
        /// and is carried over by the copy constructor.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        [Description(
            "Determines whether shared data made available by this component (such as ApplicationParameters) will be serialized.")]
        [DefaultValue(true)]
        [DisplayName("Serialize Shared Data")]
        [PropertyBehavior(true)]
        [ThrowsNothing]
        public bool SerializeSharedData { get; set; } = true;

        #endregion // Public properties

        #region Internal properties (non-shareable; serializable)

        /// <summary>
        /// Application parameters
        /// </summary>
        [PropertyBehavior(true)]
        [RefreshProperties(RefreshProperties.All)]
        [ValidValues(typeof(UAClientServerApplicationParameters))]
        [ValidValues("BriviNex.EasyOpcFactory.UA.Engine.UAClientServerApplicationParametersInstances, BriviNex.EasyOpcFactory, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
        [InvalidValue(null, typeof(ArgumentNullException))]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        [Description("Contains parameters that define the OPC UA application and its behavior.")]
        [DisplayName("Application Parameters")]
        [NotNull]
        [System.Diagnostics.CodeAnalysis.SuppressMessage("ReSharper", "DisallowConstantExpressionOverload", Justification = "Design issue.")]
        public UAClientServerApplicationParameters ApplicationParameters
        {
            // Although this is an instance property, both accessors go to the static
            // InternalApplicationParameters, so all EasyUAApplicationCore objects in the process
            // share one parameters object. HostNames and the designer reset methods work on that
            // same object.
            [Pure]
            [ThrowsNothing]
            get => InternalApplicationParameters;
            [Throws(typeof(ArgumentNullException))]
            set
            {
                // Null is rejected before the shared value is touched. The static setter checks
                // again, so the getter's NotNull contract holds through either entry point.
                Always.RequiresNotNull(value, nameof(value));
                InternalApplicationParameters = value;
            }
        }

        #endregion Internal properties (non-shareable; serializable)

        #region Internal properties (non-shareable; non-serializable)

        /// <summary>
        /// Public static access to the shared parameters, hidden from the debugger. The static
        /// constructor binds configuration into it, and the setter's PassThroughNonNull throws
        /// ArgumentNullException for null, so the backing field stays non-null after
        /// initialization.
        /// </summary>
        [NotNull]
        [PropertyBehavior(true)]
        [InvalidValue(null, typeof(ArgumentNullException))]
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public static UAClientServerApplicationParameters InternalApplicationParameters
        {
            get => _internalApplicationParameters;
            set => _internalApplicationParameters = Always.PassThroughNonNull(value, nameof(value));
        }

        #endregion // Internal properties

        #region Private static properties

        /// <summary>
        /// Read on each access. It supplies the field's initial value, the value
        /// ResetApplicationParameters restores, and the comparand in
        /// ShouldSerializeApplicationParameters.
        /// </summary>
        [NotNull]
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private static UAClientServerApplicationParameters DefaultApplicationParameters
        {
            [ThrowsNothing]
            get => UAClientServerApplicationParameters.Default;
        }

        /// <summary>
        /// Builds a new collection on every read, so changing a returned collection has no effect
        /// on later reads. The five entries are in a fixed order, and
        /// ShouldSerializePackCertificateTypeIds compares against exactly this order.
        /// </summary>
        [ItemNotNull]
        [NotNull]
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private static UANodeIdCollection DefaultPackCertificateTypeIds
        {
            [ThrowsNothing]
            get
            {
                UANodeIdCollection result = new UANodeIdCollection();
                result.Add(UAObjectTypeIds.RsaSha256ApplicationCertificateType);
                result.Add(UAObjectTypeIds.EccNistP256ApplicationCertificateType);
                result.Add(UAObjectTypeIds.EccNistP384ApplicationCertificateType);
                result.Add(UAObjectTypeIds.EccBrainpoolP256r1ApplicationCertificateType);
                result.Add(UAObjectTypeIds.EccBrainpoolP384r1ApplicationCertificateType);
                return result;
            }
        }

        #endregion // Private static properties

        #region Private static fields

        /// <summary>
        /// A single static placeholder that InnerApplication returns in this class. It receives a
        /// factory delegate rather than an exception object, and the lambda builds a new
        /// CustomException with its error id each time it is invoked.
        /// </summary>
        [NotNull] [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private static readonly IEasyUAClientServerApplication FailingInnerApplication =
            new FailingEasyUAClientServerApplication(
                () => new CustomException("No OPC UA client/server application (a semi-abstract OPC-UA application core class).").
                    SetErrorId("BriviNex.{BD25CC9C}"));

        /// <summary>
        /// Backing store for the shared parameters. Its initializer runs before the static
        /// constructor body, so the configuration binding there always has a non-null target.
        /// </summary>
        [NotNull] [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private static UAClientServerApplicationParameters _internalApplicationParameters = DefaultApplicationParameters;

        #endregion // Private static fields

        #region Invariants

        /// <summary>
        /// Marked UsedImplicitly because no code in this class calls it. It has no body, so it
        /// checks no class invariant.
        /// </summary>
        [UsedImplicitly]
        [ThrowsNothing]
        private static void ClassInvariant()
        {
        }

        #endregion // Invariants

        #region ICloneable Members

        /// <summary>
        /// Creates a new object that is a copy of the current instance.
        /// </summary>
        /// <returns>
        /// New object that is a deep copy of this instance.
        /// </returns>
        [ThrowsNothing]
        public override object Clone()
        {
            // Returns a new instance made by the copy constructor. Because ApplicationParameters
            // is static, the clone shares the parameters object with the source.
            return DeepClone();
        }

        #endregion // ICloneable Members

        #region IEasyUAClientServerApplication Members

        /// <summary>
        /// Determines whether events are currently locked.
        /// </summary>
        [Description("Determines whether events are currently locked.")]
        [DefaultValue(false)]
        [DisplayName("Are Events Locked")]
        [ThrowsNothing]
        public bool AreEventsLocked => InnerApplication.AreEventsLocked;

        /// <summary>
        /// Locks the events on the component.
        /// </summary>
        [Description("Locks the events on the component.")]
        [ThrowsNothing]
        public void LockEvents()
        {
            // Locking and unlocking go straight to the inner application with no disposed check,
            // so the lock state is whatever the inner object keeps. AreEventsLocked reads it back
            // from the same place.
            InnerApplication.LockEvents();
        }

        /// <summary>
        /// Unlocks the events on the component.
        /// </summary>
        [Description("Unlocks the events on the component.")]
        public void UnlockEvents()
        {
            // Unlike LockEvents, this carries no ThrowsNothing attribute; whether it throws
            // depends entirely on the inner application.
            InnerApplication.UnlockEvents();
        }

        #region Properties

        /// <summary>
        /// A dictionary containing the application ID for each GDS endpoint the application is registered with,
        /// as known to the application.
        /// </summary>
        [Browsable(false)]
        [Description("A dictionary containing the application ID for each GDS endpoint the application is registered with, as known to the application.")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [ThrowsNothing]
        public IReadOnlyDictionary<string, UANodeId> ApplicationIdDictionary => InnerApplication.ApplicationIdDictionary;

        /// <summary>
        /// Like the other forwarded getters in this region, this reads InnerApplication on every
        /// access and performs no disposed check. Browsable(false) and Hidden keep it out of the
        /// property grid and out of generated designer code.
        /// </summary>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [ThrowsNothing]
        public IPkiApplicationStoreGroup ApplicationStoreGroup => InnerApplication.ApplicationStoreGroup;

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [ThrowsNothing]
        public BaseLib.Security.CertificateGenerationParameters CertificateGenerationParameters => InnerApplication.CertificateGenerationParameters;

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [ThrowsNothing]
        public UACertificateRequestParameters CertificateRequestParameters => InnerApplication.CertificateRequestParameters;

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [ThrowsNothing]
        public UANodeId DefaultCertificateTypeId => InnerApplication.DefaultCertificateTypeId;

        /// <summary>
        /// Unlike its neighbors, this reads the shared ApplicationParameters rather than
        /// InnerApplication, so it needs no overriding inner application and the collection is
        /// common to all instances. ResetHostNames clears it, and ShouldSerializeHostNames persists
        /// it only when it is non-empty.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Description("A collection of host names for the application instance.")]
        [DisplayName("Host Names")]
        [ThrowsNothing]
        public StringCollection HostNames => ApplicationParameters.HostNames;

        /// <summary>
        /// The inner application supplies this collection. ShouldSerializePackCertificateTypeIds
        /// compares it with DefaultPackCertificateTypeIds to decide whether designer code keeps it.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Description("The certificate type Ids of the certificates in the application certificate pack.")]
        [DisplayName("Pack Certificate Type Ids")]
        [ThrowsNothing]
        public UANodeIdCollection PackCertificateTypeIds => InnerApplication.PackCertificateTypeIds;

        /// <summary>
        /// Forwarded as is. Callers can check it before using the GDS methods below, all of which
        /// call the inner application.
        /// </summary>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [ThrowsNothing]
        public bool SupportsGds => InnerApplication.SupportsGds;

        #endregion // Properties

        #region Methods

        /// <summary>
        /// Methods in this region share one order: argument null checks first, then the
        /// ObjectDisposedException check, then the call to InnerApplication. A null argument on a
        /// disposed component therefore reports ArgumentNullException. Here certificateTypeId is
        /// not checked and reaches the inner application as given.
        /// </summary>
        [Throws(typeof(ArgumentNullException)), Throws(typeof(ObjectDisposedException)), Throws(typeof(UAException))]
        public void AssureOwnTrustedPeersCertificateOrCertificatePack(string certificateSubId, UANodeId certificateTypeId)
        {
            Always.RequiresNotNull(certificateSubId, nameof(certificateSubId));
            Always.RequiresState<ObjectDisposedException>(!IsDisposed);

            InnerApplication.AssureOwnTrustedPeersCertificateOrCertificatePack(certificateSubId, certificateTypeId);
        }

        /// <summary>
        /// Starts the asynchronous certificate request on the inner application. The returned
        /// IAsyncResult is what the Cancel and End methods below take. The callback, state and
        /// progress arguments are not checked here.
        /// </summary>
        [Throws(typeof(ArgumentNullException)), Throws(typeof(ObjectDisposedException))]
        public IAsyncResult BeginObtainNewCertificateOrCertificatePack(
            UAObtainCertificateArguments arguments, AsyncCallback asyncCallback, object state, IProgress<string[]> progress)
        {
            Always.RequiresNotNull(arguments, nameof(arguments));
            Always.RequiresState<ObjectDisposedException>(!IsDisposed);

            return InnerApplication.BeginObtainNewCertificateOrCertificatePack(arguments, asyncCallback, state, progress);
        }

        /// <summary>
        /// This wrapper raises only ArgumentNullException and ObjectDisposedException itself; the
        /// declared InvalidOperationException can only come from the inner application.
        /// </summary>
        [Throws(typeof(ArgumentNullException)), Throws(typeof(ObjectDisposedException)), Throws(typeof(InvalidOperationException))]
        public void CancelObtainNewCertificateOrCertificatePack(IAsyncResult asyncResult)
        {
            Always.RequiresNotNull(asyncResult, nameof(asyncResult));
            Always.RequiresState<ObjectDisposedException>(!IsDisposed);

            InnerApplication.CancelObtainNewCertificateOrCertificatePack(asyncResult);
        }

        [Throws(typeof(ArgumentNullException)), Throws(typeof(ObjectDisposedException)), Throws(typeof(UAException))]
        public void CreateOwnCertificateOrCertificatePack(UACreateCertificateArguments createCertificateArguments)
        {
            Always.RequiresNotNull(createCertificateArguments, nameof(createCertificateArguments));
            Always.RequiresState<ObjectDisposedException>(!IsDisposed);

            InnerApplication.CreateOwnCertificateOrCertificatePack(createCertificateArguments);
        }

        /// <summary>
        /// Completes a request begun with BeginObtainNewCertificateOrCertificatePack and returns
        /// the inner application's certificate dictionary unchanged. OperationCanceledException,
        /// InvalidOperationException and UAException are not raised in this method, so any of them
        /// comes from the inner call.
        /// </summary>
        [Throws(typeof(ArgumentNullException)), Throws(typeof(InvalidOperationException)),
        Throws(typeof(ObjectDisposedException)), Throws(typeof(OperationCanceledException)), Throws(typeof(UAException))]
        public UANodeIdPkiCertificateDictionary EndObtainNewCertificateOrCertificatePack(
                IAsyncResult asyncResult)
        {
            Always.RequiresNotNull(asyncResult, nameof(asyncResult));
            Always.RequiresState<ObjectDisposedException>(!IsDisposed);

            return InnerApplication.EndObtainNewCertificateOrCertificatePack(asyncResult);
        }

        /// <summary>
        /// The stream is only checked for null. This class neither positions, flushes nor disposes
        /// it, so the caller keeps ownership before and after the call.
        /// </summary>
        [Throws(typeof(ArgumentNullException)), Throws(typeof(ObjectDisposedException)), Throws(typeof(UAException))]
        public void ExportApplicationConfiguration(Stream stream)
        {
            Always.RequiresNotNull(stream, nameof(stream));
            Always.RequiresState<ObjectDisposedException>(!IsDisposed);

            InnerApplication.ExportApplicationConfiguration(stream);
        }

        [Throws(typeof(ArgumentNullException)), Throws(typeof(ObjectDisposedException)), Throws(typeof(UAException))]
        public void ExportOwnCertificateOrCertificatePackToFile(UAExportCertificateArguments exportCertificateArguments)
        {
            Always.RequiresNotNull(exportCertificateArguments, nameof(exportCertificateArguments));
            Always.RequiresState<ObjectDisposedException>(!IsDisposed);

            InnerApplication.ExportOwnCertificateOrCertificatePackToFile(exportCertificateArguments);
        }

        /// <summary>
        /// Handles the stream the same way as ExportApplicationConfiguration: null-checked here,
        /// written by the inner application, and left open for the caller.
        /// </summary>
        [Throws(typeof(ArgumentNullException)), Throws(typeof(ObjectDisposedException)), Throws(typeof(UAException))]
        public void ExportRegisteredApplication(Stream stream)
        {
            Always.RequiresNotNull(stream, nameof(stream));
            Always.RequiresState<ObjectDisposedException>(!IsDisposed);

            InnerApplication.ExportRegisteredApplication(stream);
        }

        [Throws(typeof(ArgumentNullException)), Throws(typeof(ObjectDisposedException)), Throws(typeof(UAException))]
        public void ExportSecuredApplication(Stream stream)
        {
            Always.RequiresNotNull(stream, nameof(stream));
            Always.RequiresState<ObjectDisposedException>(!IsDisposed);

            InnerApplication.ExportSecuredApplication(stream);
        }

        /// <summary>
        /// The GDS endpoint must be non-null. The returned dictionary comes from the inner
        /// application unchanged.
        /// </summary>
        [Throws(typeof(ArgumentNullException)), Throws(typeof(ObjectDisposedException)), Throws(typeof(UAException))]
        public IReadOnlyDictionary<UANodeId, UAApplicationElement> FindGdsRegistrations(UAEndpointDescriptor gdsEndpointDescriptor)
        {
            Always.RequiresNotNull(gdsEndpointDescriptor, nameof(gdsEndpointDescriptor));
            Always.RequiresState<ObjectDisposedException>(!IsDisposed);

            return InnerApplication.FindGdsRegistrations(gdsEndpointDescriptor);
        }

        /// <summary>
        /// One of the few methods that also requires a non-null certificateTypeId.
        /// AssureOwnTrustedPeersCertificateOrCertificatePack and
        /// RemoveOwnCertificatesOrCertificatePack pass theirs through unchecked.
        /// </summary>
        [Throws(typeof(ArgumentNullException)), Throws(typeof(UAException)), Throws(typeof(ObjectDisposedException))]
        public IPkiCertificate FindOwnCertificate(string certificateSubId, UANodeId certificateTypeId)
        {
            Always.RequiresNotNull(certificateSubId, nameof(certificateSubId));
            Always.RequiresNotNull(certificateTypeId, nameof(certificateTypeId));
            Always.RequiresState<ObjectDisposedException>(!IsDisposed);

            return InnerApplication.FindOwnCertificate(certificateSubId, certificateTypeId);
        }

        /// <summary>
        /// Takes no arguments, so the disposed check is the only precondition before delegation.
        /// </summary>
        [Throws(typeof(ObjectDisposedException)), Throws(typeof(UAException))]
        public IUAReadOnlyApplicationManifest GetEffectiveApplicationManifest()
        {
            Always.RequiresState<ObjectDisposedException>(!IsDisposed);

            return InnerApplication.GetEffectiveApplicationManifest();
        }

        /// <summary>
        /// Here the disposed check runs before argument handling, the reverse of the order used
        /// elsewhere in this region.
        /// </summary>
        [Throws(typeof(ObjectDisposedException)), Throws(typeof(UAException))]
        public StringCollection GetEffectiveHostNames(StringCollection hostNames)
        {
            Always.RequiresState<ObjectDisposedException>(!IsDisposed);

            // hostNames goes through PassThroughNullOrAllNonNull rather than RequiresNotNull, and
            // the result of that call is what the inner application receives.
            return InnerApplication.GetEffectiveHostNames(Always.PassThroughNullOrAllNonNull(hostNames, nameof(hostNames)));
        }

        [Throws(typeof(ArgumentNullException)), Throws(typeof(ObjectDisposedException)), Throws(typeof(UAException))]
        public string GetCertificateSubjectName(string certificateSubId)
        {
            Always.RequiresNotNull(certificateSubId, nameof(certificateSubId));

            Always.RequiresState<ObjectDisposedException>(!IsDisposed);

            return InnerApplication.GetCertificateSubjectName(certificateSubId);
        }

        /// <summary>
        /// The float strength is computed entirely by the inner application; this wrapper adds only
        /// the null and disposed checks.
        /// </summary>
        [Throws(typeof(ArgumentNullException)), Throws(typeof(ObjectDisposedException)), Throws(typeof(UAException))]
        public float GetPrivateKeyPasswordStrength(string certificateSubId)
        {
            Always.RequiresNotNull(certificateSubId, nameof(certificateSubId));

            Always.RequiresState<ObjectDisposedException>(!IsDisposed);

            return InnerApplication.GetPrivateKeyPasswordStrength(certificateSubId);
        }

        [Throws(typeof(ArgumentNullException)), Throws(typeof(ObjectDisposedException)), Throws(typeof(UAException))]
        public void ImportOwnCertificateOrCertificatePackFromFile(UAImportCertificateArguments importCertificateArguments)
        {
            Always.RequiresNotNull(importCertificateArguments, nameof(importCertificateArguments));
            Always.RequiresState<ObjectDisposedException>(!IsDisposed);

            InnerApplication.ImportOwnCertificateOrCertificatePackFromFile(importCertificateArguments);
        }

        [Throws(typeof(ObjectDisposedException)), Throws(typeof(UAException))]
        public StringSet ListCertificateSubIds(string certificateSubIdPattern)
        {
            // The pattern must be non-null. Matching it against sub ids, and building the returned
            // set, is done by the inner application.
            Always.RequiresNotNull(certificateSubIdPattern, nameof(certificateSubIdPattern));
            Always.RequiresState<ObjectDisposedException>(!IsDisposed);

            return InnerApplication.ListCertificateSubIds(certificateSubIdPattern);
        }

        [Throws(typeof(ArgumentNullException)), Throws(typeof(ObjectDisposedException)), Throws(typeof(UAException))]
        public UACertificateTypeElementCollection ListCertificateTypeElements(UAEndpointDescriptor gdsEndpointDescriptor,
            PkiApplicationStoreKind applicationStoreKind)
        {
            // Only the disposed state is checked. Both the GDS endpoint descriptor and the store
            // kind go to the inner application as given.
            Always.RequiresState<ObjectDisposedException>(!IsDisposed);

            return InnerApplication.ListCertificateTypeElements(gdsEndpointDescriptor, applicationStoreKind);
        }

        [Throws(typeof(ArgumentNullException)), Throws(typeof(ObjectDisposedException)), Throws(typeof(UAException))]
        public bool ProtectOrUnprotectOwnCertificateOrCertificatePack(
            string certificateSubId, UANodeId certificateTypeId, string newPrivateKeyPassword)
        {
            // Both the sub id and the new password must be non-null, while certificateTypeId is
            // forwarded unchecked. The boolean result, and how an empty password is treated, are
            // decided by the inner application.
            Always.RequiresNotNull(certificateSubId, nameof(certificateSubId));
            Always.RequiresNotNull(newPrivateKeyPassword, nameof(newPrivateKeyPassword));

            Always.RequiresState<ObjectDisposedException>(!IsDisposed);

            return InnerApplication.ProtectOrUnprotectOwnCertificateOrCertificatePack(certificateSubId, certificateTypeId, newPrivateKeyPassword);
        }

        [Throws(typeof(ArgumentNullException)), Throws(typeof(ObjectDisposedException)), Throws(typeof(UAException))]
        public UATrustListMasks RefreshTrustLists(UAEndpointDescriptor gdsEndpointDescriptor, bool updateGdsRegistration)
        {
            // updateGdsRegistration is forwarded unchanged. The returned trust list masks come
            // from the inner application.
            Always.RequiresNotNull(gdsEndpointDescriptor, nameof(gdsEndpointDescriptor));

            Always.RequiresState<ObjectDisposedException>(!IsDisposed);

            return InnerApplication.RefreshTrustLists(gdsEndpointDescriptor, updateGdsRegistration);
        }

        [Throws(typeof(ArgumentNullException)), Throws(typeof(ObjectDisposedException)), Throws(typeof(UAException))]
        public UANodeId RegisterToGds(UAEndpointDescriptor gdsEndpointDescriptor)
        {
            // Returns the node id that the inner application reports for the registration.
            // ApplicationIdDictionary is the property that exposes the ids known per GDS endpoint.
            Always.RequiresNotNull(gdsEndpointDescriptor, nameof(gdsEndpointDescriptor));

            Always.RequiresState<ObjectDisposedException>(!IsDisposed);

            return InnerApplication.RegisterToGds(gdsEndpointDescriptor);
        }

        [Throws(typeof(ArgumentNullException)), Throws(typeof(ObjectDisposedException)), Throws(typeof(UAException))]
        public int RemoveOwnCertificatesOrCertificatePack(string certificateSubIdPattern,
            UANodeId certificateTypeId, bool mustExist, bool updateTrustedPeerCertificates)
        {
            // Only the pattern is required. certificateTypeId, mustExist and
            // updateTrustedPeerCertificates are forwarded unchanged, and the returned count comes
            // from the inner application.
            Always.RequiresNotNull(certificateSubIdPattern, nameof(certificateSubIdPattern));

            Always.RequiresState<ObjectDisposedException>(!IsDisposed);

            return InnerApplication.RemoveOwnCertificatesOrCertificatePack(certificateSubIdPattern, certificateTypeId, mustExist, updateTrustedPeerCertificates);
        }

        [Throws(typeof(ArgumentNullException)), Throws(typeof(ObjectDisposedException)), Throws(typeof(UAException))]
        public void RemovePrivateKeyPassword(string certificateSubId)
        {
            Always.RequiresNotNull(certificateSubId, nameof(certificateSubId));

            Always.RequiresState<ObjectDisposedException>(!IsDisposed);

            InnerApplication.RemovePrivateKeyPassword(certificateSubId);
        }

        [Throws(typeof(ArgumentNullException)), Throws(typeof(ObjectDisposedException)), Throws(typeof(UAException))]
        public int RevokeOwnCertificatesOrCertificatePack(UAEndpointDescriptor gdsEndpointDescriptor, string certificateSubIdPattern, UANodeId certificateTypeId)
        {
            // Both the endpoint and the pattern are required, while certificateTypeId is forwarded
            // unchecked. The count comes from the inner application.
            Always.RequiresNotNull(gdsEndpointDescriptor, nameof(gdsEndpointDescriptor));
            Always.RequiresNotNull(certificateSubIdPattern, nameof(certificateSubIdPattern));

            Always.RequiresState<ObjectDisposedException>(!IsDisposed);

            return InnerApplication.RevokeOwnCertificatesOrCertificatePack(gdsEndpointDescriptor, certificateSubIdPattern, certificateTypeId);
        }

        [Throws(typeof(ArgumentNullException)), Throws(typeof(ObjectDisposedException)), Throws(typeof(UAException))]
        public void SetPrivateKeyPassword(string certificateSubId, string privateKeyPassword)
        {
            Always.RequiresNotNull(certificateSubId, nameof(certificateSubId));
            // Both the sub id and the password must be non-null. This wrapper keeps no copy of the
            // password and only hands it to the inner application.
            Always.RequiresNotNull(privateKeyPassword, nameof(privateKeyPassword));

            Always.RequiresState<ObjectDisposedException>(!IsDisposed);

            InnerApplication.SetPrivateKeyPassword(certificateSubId, privateKeyPassword);
        }

        [Throws(typeof(ArgumentNullException)), Throws(typeof(ObjectDisposedException)), Throws(typeof(UAException))]
        public void UnregisterFromGds(UAEndpointDescriptor gdsEndpointDescriptor)
        {
            Always.RequiresNotNull(gdsEndpointDescriptor, nameof(gdsEndpointDescriptor));

            Always.RequiresState<ObjectDisposedException>(!IsDisposed);

            InnerApplication.UnregisterFromGds(gdsEndpointDescriptor);
        }

        [Throws(typeof(ArgumentNullException)), Throws(typeof(ObjectDisposedException)), Throws(typeof(UAException))]
        public UANodeId UpdateGdsRegistration(UAEndpointDescriptor gdsEndpointDescriptor)
        {
            // Same checks as RegisterToGds, and it likewise returns the node id that the inner
            // application reports.
            Always.RequiresNotNull(gdsEndpointDescriptor, nameof(gdsEndpointDescriptor));

            Always.RequiresState<ObjectDisposedException>(!IsDisposed);

            return InnerApplication.UpdateGdsRegistration(gdsEndpointDescriptor);
        }

        [Throws(typeof(ArgumentNullException)), Throws(typeof(ObjectDisposedException)), Throws(typeof(UAException))]
        public void ValidateOwnCertificateOrCertificatePack(UAValidateCertificateArguments validateCertificateArguments)
        {
            // Validation is performed entirely by the inner application; this wrapper adds only
            // the null and disposed checks.
            Always.RequiresNotNull(validateCertificateArguments, nameof(validateCertificateArguments));

            Always.RequiresState<ObjectDisposedException>(!IsDisposed);

            InnerApplication.ValidateOwnCertificateOrCertificatePack(validateCertificateArguments);
        }

        #endregion // Methods

        #region Events

        /// <summary>
        /// Raised when the application certificate environment has changed.
        /// </summary>
        [Description("Raised when the application certificate environment has changed.")]
        [DisplayName("Certificates Changed")]
        public event UACertificatesChangedEventHandler CertificatesChanged
        {
            // Handlers are stored on the inner application's event, not on this object. Remove
            // reaches a handler only if InnerApplication returns the same instance it returned
            // when the handler was added.
            add => InnerApplication.CertificatesChanged += value;
            remove => InnerApplication.CertificatesChanged -= value;
        }

        #endregion // Events

        #endregion // IEasyUAClientServerApplication Members

        #region ISerializable Members

        /// <summary>
        /// Populates a SerializationInfo with the data needed to serialize the target object.
        /// </summary>
        /// <param name="info">SerializationInfo to populate with data.</param>
        /// <param name="context">Serialization context.</param>
        [Throws(typeof(ArgumentNullException)), Throws(typeof(SerializationException))]
        public override void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            // Base data is written first, then the flag, then the parameters only when the flag is
            // true. The deserialization constructor reads the same keys under the same condition,
            // so the key names must change together.
            Always.RequiresNotNull(info, nameof(info));

            base.GetObjectData(info, context);

            info.AddValue("SerializeSharedData", SerializeSharedData);
            if (SerializeSharedData)
            {
                // Writes the shared static parameters, so the saved value is whatever any instance
                // assigned last.
                info.AddValue("ApplicationParameters", ApplicationParameters);
            }
        }

        #endregion // ISerializable Members

        #region IServiceProvider Members

        /// <summary>
        /// Gets the service object of the specified type.
        /// </summary>
        /// <param name="serviceType">The type of service object to get.</param>
        /// <returns>The service object, or <c>null</c> if there is none of the specified type.</returns>
        public override object GetService(Type serviceType)
        {
            Always.RequiresNotNull(serviceType, nameof(serviceType));

            // The exact-type comparison returns this only when EasyUAApplicationCore itself is
            // requested. A request for a derived type, a base type or an interface falls through
            // to the base GetService.
            if (serviceType == typeof(EasyUAApplicationCore))
            {
                return this;
            }
            return base.GetService(serviceType);
        }

        #endregion // IServiceProvider Members

        #region Private methods

        [NotNull]
        [ThrowsNothing]
        private EasyUAApplicationCore DeepClone()
        {
            // Uses the copy constructor, which copies SerializeSharedData and lets the static
            // parameters be shared.
            return new EasyUAApplicationCore(this);
        }

        [ThrowsNothing]
        private void ResetApplicationParameters()
        {
            // Found by the component model through the Reset-plus-property-name convention. It
            // writes the default into the shared static field, so every instance is reset at once.
            ApplicationParameters = DefaultApplicationParameters;
        }

        [ThrowsNothing]
        private bool ShouldSerializeApplicationParameters()
        {
            // Persisted only when SerializeSharedData is true and the current object differs from
            // the default by that type's != operator; without an overload, this is a reference
            // comparison.
            return SerializeSharedData && (ApplicationParameters != DefaultApplicationParameters);
        }

        [ThrowsNothing]
        private void ResetHostNames()
        {
            // Clears the collection inside the shared parameters object in place rather than
            // replacing it, so all instances see it emptied.
            HostNames.Clear();
        }

        [ThrowsNothing]
        private bool ShouldSerializeHostNames()
        {
            // An empty collection counts as the default. For example, with SerializeSharedData
            // true, a Count of 0 returns false and two host names return true.
            return SerializeSharedData && (HostNames.Count != 0);
        }

        [ThrowsNothing]
        private bool ShouldSerializePackCertificateTypeIds()
        {
            // The comparison is order-sensitive: the same five type ids in another order, or any
            // extra or missing id, make this return true. Unlike the other two checks, it does not
            // consult SerializeSharedData.
            return !PackCertificateTypeIds.SequenceEqual(DefaultPackCertificateTypeIds);
        }

        #endregion // Private methods

        #region Protected properties

        /// <summary>
        /// Every forwarded member reads this on each call. Here it returns the static placeholder,
        /// so calls reach FailingEasyUAClientServerApplication unless an override supplies another
        /// application.
        /// </summary>
        [NotNull]
        [System.Diagnostics.CodeAnalysis.SuppressMessage("ReSharper", "ReturnTypeCanBeNotNullable", Justification = "This may be redefined in the derived classes.")]
        [ThrowsNothing]
        protected virtual IEasyUAClientServerApplication InnerApplication => FailingInnerApplication;

        #endregion // Protected properties
    }
}
