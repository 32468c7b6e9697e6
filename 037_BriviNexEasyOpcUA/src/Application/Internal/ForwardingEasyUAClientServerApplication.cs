using System;
using System.Collections.Generic;
using System.IO;
using JetBrains.Annotations;
using BriviNex.BaseLib;
using BriviNex.BaseLib.Collections.Specialized;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Security;
using BriviNex.BaseLib.Security.Cryptography.PkiCertificates;
using BriviNex.EasyOpc.UA.AddressSpace;
using BriviNex.EasyOpc.UA.Administration;
using BriviNex.EasyOpc.UA.Discovery;
using BriviNex.EasyOpc.UA.Gds;

namespace BriviNex.EasyOpc.UA.Application.Internal;

/// <summary>
/// UA client or server application.
/// </summary>
[PublicAPI]
internal class ForwardingEasyUAClientServerApplication : IEasyUAClientServerApplication
{
    #region Private fields ...

    /// <summary>
    /// Every member of the interface is passed on to this inner application, which the wrapper does
    /// not own or dispose.
    /// </summary>
    [NotNull]
    private readonly IEasyUAClientServerApplication _innerClientApplication;

    #endregion

    #region Construction and destruction ...

    /// <summary>
    /// Relays the inner application's password-change events so subscribers to this wrapper receive
    /// them with the wrapper as sender.
    /// </summary>
    public ForwardingEasyUAClientServerApplication([NotNull] IEasyUAClientServerApplication innerClientApplication)
    {
        _innerClientApplication = innerClientApplication;
        // The handler is never removed, so the inner application keeps a reference to this wrapper
        // for as long as it lives.
        _innerClientApplication.PrivateKeyPasswordChanged += InnerClientApplicationOnPrivateKeyPasswordChanged;
    }

    #endregion

    #region IEasyUAClientServerApplication implementation ...

    /// <summary>
    /// Gets the collection of host names that identify the client or server host.
    /// </summary>
    public StringCollection HostNames => _innerClientApplication.HostNames;

    /// <summary>
    /// Dictionary of application identifiers.
    /// </summary>
    public IReadOnlyDictionary<string, UANodeId> ApplicationIdDictionary => _innerClientApplication.ApplicationIdDictionary;

    /// <summary>
    /// Application store group object.
    /// </summary>
    public IPkiApplicationStoreGroup ApplicationStoreGroup => _innerClientApplication.ApplicationStoreGroup;

    /// <summary>
    /// Certificate-generation parameters.
    /// </summary>
    /// <value>
    /// A <see cref="CertificateGenerationParameters"/> object.
    /// </value>
    public CertificateGenerationParameters CertificateGenerationParameters => _innerClientApplication.CertificateGenerationParameters;

    /// <summary>
    /// Certificate request parameters.
    /// </summary>
    /// <value>
    /// A <see cref="UACertificateRequestParameters"/> object.
    /// </value>
    public UACertificateRequestParameters CertificateRequestParameters => _innerClientApplication.CertificateRequestParameters;

    /// <summary>
    /// Gets a value indicating whether this client or server application supports GDS.
    /// </summary>
    /// 
    /// <value>
    /// <c>true</c> if this client or server supports GDS; otherwise, <c>false</c>.
    /// </value>
    public bool SupportsGds => _innerClientApplication.SupportsGds;

    /// <summary>
    /// A method specific for UA stack.
    /// </summary>
    public bool AssureOwnCertificate(UAAssureCertificateArguments assureCertificateArguments)
    {
        return _innerClientApplication.AssureOwnCertificate(assureCertificateArguments);
    }

    /// <summary>
    /// A method specific for UA stack.
    /// </summary>
    public IAsyncResult BeginObtainNewCertificate(UAObtainCertificateArguments arguments, AsyncCallback asyncCallback, object state, IProgress<string[]> progress)
    {
        return _innerClientApplication.BeginObtainNewCertificate(arguments, asyncCallback, state, progress);
    }

    /// <summary>
    /// A method specific for UA stack.
    /// </summary>
    public void CancelObtainNewCertificate(IAsyncResult asyncResult)
    {
        _innerClientApplication.CancelObtainNewCertificate(asyncResult);
    }

    /// <summary>
    /// A method specific for UA stack.
    /// </summary>
    public void CreateOwnCertificate(UACreateCertificateArguments createCertificateArguments)
    {
        _innerClientApplication.CreateOwnCertificate(createCertificateArguments);
    }

    /// <summary>
    /// A method specific for UA stack.
    /// </summary>
    public IPkiCertificate EndObtainNewCertificate(IAsyncResult asyncResult)
    {
        return _innerClientApplication.EndObtainNewCertificate(asyncResult);
    }

    /// <summary>
    /// A method specific for UA stack.
    /// </summary>
    public void ExportApplicationConfiguration(Stream stream)
    {
        _innerClientApplication.ExportApplicationConfiguration(stream);
    }

    /// <summary>
    /// A method specific for UA stack.
    /// </summary>
    public void ExportOwnCertificateToFile(UAExportCertificateArguments exportCertificateArguments)
    {
        _innerClientApplication.ExportOwnCertificateToFile(exportCertificateArguments);
    }

    /// <summary>
    /// A method specific for UA stack.
    /// </summary>
    public void ExportRegisteredApplication(Stream stream)
    {
        _innerClientApplication.ExportRegisteredApplication(stream);
    }

    /// <summary>
    /// A method specific for UA stack.
    /// </summary>
    public void ExportSecuredApplication(Stream stream)
    {
        _innerClientApplication.ExportSecuredApplication(stream);
    }

    /// <summary>
    /// Finds a GDS registration(s).
    /// </summary>
    /// <param name="gdsEndpointDescriptor">
    /// Service endpoint descriptor of the GDS.
    /// </param>
    /// <returns>
    /// Application registration(s), indexed by their respective node identifier in the GDS address space.
    /// </returns>
    public IReadOnlyDictionary<UANodeId, UAApplicationElement> FindGdsRegistrations(UAEndpointDescriptor gdsEndpointDescriptor)
    {
        return _innerClientApplication.FindGdsRegistrations(gdsEndpointDescriptor);
    }

    /// <summary>
    /// Finds a certificate in the own certificate store.
    /// </summary>
    public IPkiCertificate FindOwnCertificate(string certificateSubId)
    {
        return _innerClientApplication.FindOwnCertificate(certificateSubId);
    }

    /// <summary>
    /// Gets application manifest from the current state of the component.
    /// </summary>
    public IUAReadOnlyApplicationManifest GetEffectiveApplicationManifest()
    {
        return _innerClientApplication.GetEffectiveApplicationManifest();
    }

    /// <summary>
    /// Checks that the collection is either null or has no null elements before it is passed on to
    /// the inner application.
    /// </summary>
    public StringCollection GetEffectiveHostNames(StringCollection alternateHostNames)
    {
        // A null alternateHostNames is passed on unchanged; a collection that holds a null element
        // is rejected here.
        return _innerClientApplication.GetEffectiveHostNames(Check.PassThroughNullOrAllNonNull(alternateHostNames, nameof(alternateHostNames)));
    }

    /// <summary>
    /// Gets common name of the certificate's subject.
    /// </summary>
    public string GetCertificateSubjectName(string certificateSubId)
    {
        return _innerClientApplication.GetCertificateSubjectName(certificateSubId);
    }

    /// <summary>
    /// Gets private key password strength of the certificate.
    /// </summary>
    public float GetPrivateKeyPasswordStrength(string certificateSubId)
    {
        return _innerClientApplication.GetPrivateKeyPasswordStrength(certificateSubId);
    }

    /// <summary>
    /// A method specific for UA stack.
    /// </summary>
    public void ImportOwnCertificateFromFile(UAImportCertificateArguments importCertificateArguments)
    {
        _innerClientApplication.ImportOwnCertificateFromFile(importCertificateArguments);
    }

    /// <summary>
    /// Returns the list of identifiers for all certificates in the own certificate store.
    /// </summary>
    /// <returns>
    /// The list of certificate identifiers.
    /// </returns>
    public StringSet ListCertificateSubIds()
    {
        return _innerClientApplication.ListCertificateSubIds();
    }

    /// <summary>
    /// A method specific for UA stack.
    /// </summary>
    public UACertificateTypeElementCollection ListCertificateTypeElements(UAEndpointDescriptor gdsEndpointDescriptor, PkiApplicationStoreKind applicationStoreKind)
    {
        return _innerClientApplication.ListCertificateTypeElements(gdsEndpointDescriptor, applicationStoreKind);
    }

    /// <summary>
    /// A method specific for UA stack.
    /// </summary>
    public bool ProtectOrUnprotectOwnCertificate(string certificateSubId, string newPrivateKeyPassword)
    {
        return _innerClientApplication.ProtectOrUnprotectOwnCertificate(certificateSubId, newPrivateKeyPassword);
    }

    /// <summary>
    /// A method specific for UA stack.
    /// </summary>
    public UATrustListMasks RefreshTrustLists(UAEndpointDescriptor gdsEndpointDescriptor, bool updateGdsRegistration)
    {
        return _innerClientApplication.RefreshTrustLists(gdsEndpointDescriptor, updateGdsRegistration);
    }

    /// <summary>
    /// A method specific for UA stack.
    /// </summary>
    public UANodeId RegisterToGds(UAEndpointDescriptor gdsEndpointDescriptor)
    {
        return _innerClientApplication.RegisterToGds(gdsEndpointDescriptor);
    }

    /// <summary>
    /// Removes certificates from the store.
    /// </summary>
    public int RemoveOwnCertificates(string certificateSubIdPattern, bool mustExist, bool updateTrustedPeerCertificates)
    {
        return _innerClientApplication.RemoveOwnCertificates(certificateSubIdPattern, mustExist, updateTrustedPeerCertificates);
    }

    /// <summary>
    /// A method specific for UA stack.
    /// </summary>
    public void RemovePrivateKeyPassword(string certificateSubId)
    {
        _innerClientApplication.RemovePrivateKeyPassword(certificateSubId);
    }

    /// <summary>
    /// A method specific for UA stack.
    /// </summary>
    public void SetPrivateKeyPassword(string certificateSubId, string privateKeyPassword)
    {
        _innerClientApplication.SetPrivateKeyPassword(certificateSubId, privateKeyPassword);
    }

    /// <summary>
    /// A method specific for UA stack.
    /// </summary>
    public void UnregisterFromGds(UAEndpointDescriptor gdsEndpointDescriptor)
    {
        _innerClientApplication.UnregisterFromGds(gdsEndpointDescriptor);
    }

    /// <summary>
    /// A method specific for UA stack.
    /// </summary>
    public UANodeId UpdateGdsRegistration(UAEndpointDescriptor gdsEndpointDescriptor)
    {
        return _innerClientApplication.UpdateGdsRegistration(gdsEndpointDescriptor);
    }

    /// <summary>
    /// A method specific for UA stack.
    /// </summary>
    public void ValidateOwnCertificate(UAValidateCertificateArguments validateCertificateArguments)
    {
        _innerClientApplication.ValidateOwnCertificate(validateCertificateArguments);
    }

    /// <summary>
    /// Event raised when a private key password changed for the own certificate.
    /// </summary>
    [field: NonSerialized]
    public event DataEventHandler<string>? PrivateKeyPasswordChanged;

    /// <summary>
    /// Only the event data is passed on; the inner sender is dropped and this wrapper becomes the
    /// sender.
    /// </summary>
    private void InnerClientApplicationOnPrivateKeyPasswordChanged([NotNull] object sender, [NotNull] DataEventArgs<string> e)
    {
        OnPrivateKeyPasswordChanged(e);
    }

    private void OnPrivateKeyPasswordChanged([NotNull] DataEventArgs<string> e)
    {
        // The delegate is read once, so a subscriber removed during the call does not cause a null
        // reference.
        PrivateKeyPasswordChanged?.Invoke(this, e);
    }

    #endregion
}
