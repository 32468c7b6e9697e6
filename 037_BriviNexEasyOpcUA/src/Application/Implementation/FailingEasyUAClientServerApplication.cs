/*
 * Implements the client-server application interface so that its operations fail instead of doing
 * work. Almost every method throws a UAException built by CreateException. The exception message
 * names the calling member, and its inner exception comes from the delegate given to the
 * constructor. The constructor builds the store group from three communication store groups made
 * failing with that same delegate, so certificate store access reports the same underlying cause.
 * Only a few members return values without throwing: the empty id dictionary, the default
 * parameter objects and SupportsGds. Disposal releases the store group after the base cleanup.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Runtime.CompilerServices;
using JetBrains.Annotations;
using BriviNex.BaseLib;
using BriviNex.BaseLib.Collections.Specialized;
using BriviNex.BaseLib.Security;
using BriviNex.BaseLib.Security.Cryptography.PkiCertificates;
using BriviNex.BaseLib.Security.Cryptography.PkiCertificates.Internal;
using BriviNex.BaseLib.Internal;
using BriviNex.EasyOpc.UA.AddressSpace;
using BriviNex.EasyOpc.UA.Administration;
using BriviNex.EasyOpc.UA.Discovery;
using BriviNex.EasyOpc.UA.Gds;
using BriviNex.EasyOpc.UA.OperationModel;

namespace BriviNex.EasyOpc.UA.Application.Implementation
{
    internal class FailingEasyUAClientServerApplication : DisposableObject, IEasyUAClientServerApplication
    {
        /// <summary>
        /// Supplies the inner exception and is invoked each time an exception is built. Whether
        /// each failure gets a new exception object or a shared one depends on the delegate passed
        /// in.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never), NotNull] private readonly Func<Exception> _createInnerExceptionFunction;

        /// <summary>
        /// This dictionary is created empty and never filled, so readers see no application ids
        /// rather than an exception.
        /// </summary>
        public IReadOnlyDictionary<string, UANodeId> ApplicationIdDictionary { get; } = new Dictionary<string, UANodeId>();
        /// <summary>
        /// These two parameter objects are returned in their default state and never throw. Callers
        /// can read or change them, but no method here ever uses them.
        /// </summary>
        public CertificateGenerationParameters CertificateGenerationParameters { get; } = new CertificateGenerationParameters();
        public UACertificateRequestParameters CertificateRequestParameters { get; } = new UACertificateRequestParameters();

        public FailingEasyUAClientServerApplication([NotNull] Func<Exception> createInnerExceptionFunction)
        {
            _createInnerExceptionFunction = createInnerExceptionFunction;
            // Each of the three communication store groups is created by CreateFailing from the
            // same delegate. Store operations reached through ApplicationStoreGroup therefore fail
            // with the same cause as the methods below.
            this.ApplicationStoreGroup = new PkiApplicationStoreGroup(PkiCommunicationStoreGroup.CreateFailing(createInnerExceptionFunction), PkiCommunicationStoreGroup.CreateFailing(createInnerExceptionFunction), PkiCommunicationStoreGroup.CreateFailing(createInnerExceptionFunction));
        }

        public IPkiApplicationStoreGroup ApplicationStoreGroup { get; }
        /// <summary>
        /// Reports false, because every GDS and CM member fails with the wrapped cause.
        /// </summary>
        public bool SupportsGds => false;

        /// <summary>
        /// The compiler supplies "AssureOwnCertificate" as the member name. The thrown message then
        /// reads "Member 'AssureOwnCertificate' called in failing OPC UA application."
        /// </summary>
        public bool AssureOwnCertificate(UAAssureCertificateArguments assureCertificateArguments)
        {
            throw CreateException();
        }

        /// <summary>
        /// The exception is thrown synchronously, before any IAsyncResult exists. The callback is
        /// never invoked, and there is no result to pass to EndObtainNewCertificate or
        /// CancelObtainNewCertificate.
        /// </summary>
        public IAsyncResult BeginObtainNewCertificate(UAObtainCertificateArguments arguments, AsyncCallback asyncCallback, object state, IProgress<string[]> progress)
        {
            throw CreateException();
        }

        public void CancelObtainNewCertificate(IAsyncResult asyncResult)
        {
            throw CreateException();
        }

        public void CreateOwnCertificate(UACreateCertificateArguments createCertificateArguments)
        {
            throw CreateException();
        }

        public IPkiCertificate EndObtainNewCertificate(IAsyncResult asyncResult)
        {
            throw CreateException();
        }

        public void ExportApplicationConfiguration(Stream stream)
        {
            throw CreateException();
        }

        public void ExportOwnCertificateToFile(UAExportCertificateArguments exportCertificateArguments)
        {
            throw CreateException();
        }

        public void ExportRegisteredApplication(Stream stream)
        {
            throw CreateException();
        }

        public void ExportSecuredApplication(Stream stream)
        {
            throw CreateException();
        }

        public IReadOnlyDictionary<UANodeId, UAApplicationElement> FindGdsRegistrations(UAEndpointDescriptor gdsEndpointDescriptor)
        {
            throw CreateException();
        }

        public IPkiCertificate FindOwnCertificate(string certificateSubId)
        {
            throw CreateException();
        }

        public IUAReadOnlyApplicationManifest GetEffectiveApplicationManifest()
        {
            throw CreateException();
        }

        public string GetCertificateSubjectName(string certificateSubId)
        {
            throw CreateException();
        }

        public float GetPrivateKeyPasswordStrength(string certificateSubId)
        {
            throw CreateException();
        }

        public void ImportOwnCertificateFromFile(UAImportCertificateArguments importCertificateArguments)
        {
            throw CreateException();
        }

        public StringSet ListCertificateSubIds()
        {
            throw CreateException();
        }

        public UACertificateTypeElementCollection ListCertificateTypeElements(UAEndpointDescriptor gdsEndpointDescriptor, PkiApplicationStoreKind applicationStoreKind)
        {
            throw CreateException();
        }

        public bool ProtectOrUnprotectOwnCertificate(string certificateSubId, string newPrivateKeyPassword)
        {
            throw CreateException();
        }
        #pragma warning disable CS0067
        /// <summary>
        /// The event is declared only to satisfy the interface and is never raised, which is why
        /// the unused-event warning is suppressed. The field target keeps attached handler
        /// delegates out of serialization.
        /// </summary>
        [field: NonSerialized]
        public event DataEventHandler<string> PrivateKeyPasswordChanged;
        #pragma warning restore CS0067

        public UATrustListMasks RefreshTrustLists(UAEndpointDescriptor gdsEndpointDescriptor, bool updateGdsRegistration)
        {
            throw CreateException();
        }

        public UANodeId RegisterToGds(UAEndpointDescriptor gdsEndpointDescriptor)
        {
            throw CreateException();
        }

        public int RemoveOwnCertificates(string certificateSubIdPattern, bool mustExist, bool updateTrustedPeerCertificates)
        {
            throw CreateException();
        }

        public void RemovePrivateKeyPassword(string certificateSubId)
        {
            throw CreateException();
        }

        public void SetPrivateKeyPassword(string certificateSubId, string privateKeyPassword)
        {
            throw CreateException();
        }

        public void UnregisterFromGds(UAEndpointDescriptor gdsEndpointDescriptor)
        {
            throw CreateException();
        }

        public UANodeId UpdateGdsRegistration(UAEndpointDescriptor gdsEndpointDescriptor)
        {
            throw CreateException();
        }

        public void ValidateOwnCertificate(UAValidateCertificateArguments validateCertificateArguments)
        {
            throw CreateException();
        }

        /// <summary>
        /// Base cleanup runs first, then the store group is disposed. The cast is needed because
        /// the group is held through its interface type.
        /// </summary>
        protected override void FreeManagedObjects()
        {
            base.FreeManagedObjects();
            ((IDisposable)this.ApplicationStoreGroup).Dispose();
        }

        [NotNull]
        private Exception CreateException([CallerMemberName] [NotNull] string memberName = "")
        {
            return new UAException("Member '" + memberName + "' called in failing OPC UA application.", CreateInnerException());
        }

        [NotNull]
        private Exception CreateInnerException()
        {
            // Invoked once per CreateException call, so each thrown UAException asks the delegate
            // again for its inner exception.
            return _createInnerExceptionFunction.Invoke();
        }
    }
}
