using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using JetBrains.Annotations;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Collections.Generic.Extensions;
using BriviNex.BaseLib.Collections.Specialized;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Extensions.Internal;
using BriviNex.BaseLib.Portable;
using BriviNex.BaseLib.Security;
using BriviNex.BaseLib.Security.Cryptography.PkiCertificates;
using BriviNex.BaseLib.Security.Cryptography.PkiCertificates.Internal;
using BriviNex.BaseLib.Security.Cryptography.PkiCertificates.Utilities;
using BriviNex.BaseLib.Utilities.Internal;
using BriviNex.EasyOpc.UA.AddressSpace;
using BriviNex.EasyOpc.UA.Administration;
using BriviNex.EasyOpc.UA.Application;
using BriviNex.EasyOpc.UA.Gds;
using BriviNex.EasyOpc.UA.Gds.Internal;
using BriviNex.EasyOpc.UA.OperationModel;
using BriviNex.EasyOpc.UA.Toolkit.ClientServer;
using StringCollection = BriviNex.BaseLib.Collections.Specialized.StringCollection;

namespace BriviNex.EasyOpc.UA.Implementation.NetSdk;

/// <summary>
/// Infrastructure. An implementation of OPC UA client/server application using the OPC Foundation's UA SDK.
/// </summary>

[ComDefaultInterface(typeof(BriviNex.EasyOpc.UA.Application.ComTypes._EasyUAClientServerApplication))]
    [ComVisible(true)]
    [Guid("669E0C81-104E-44D7-A6FB-BCD5F1DDFF94")]
    [ClassInterface(ClassInterfaceType.None)]
[CLSCompliant(true)]

[PublicAPI]
[Description("Infrastructure. An implementation of OPC UA client/server application using the OPC Foundation's UA SDK.")]
[DisplayName(".NET SDK AlleRo Client-Server Application")]
[Designable(true)]
[ExceptionContractAnnotation(true)]
[ExceptionContractVerification(true)]
public sealed class NetSdkEasyUAClientServerApplication : AbstractEasyUAClientServerApplication
{
    // Own members

    #region Private

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [NotNull]
    private readonly ISdkClientServerApplication _sdkClientServerApplication;

    #endregion

    #region Construction

    /// <summary>
    /// Constructor.
    /// </summary>
    /// <param name="client">Client.</param>
    /// <param name="sdkClientServerApplication">Client/server application.</param>
    /// <exclude/>
    [ThrowsNothing]
    internal NetSdkEasyUAClientServerApplication([NotNull] IEasyUAClient client,
        [NotNull] ISdkClientServerApplication sdkClientServerApplication)
        : base(Check.PassThroughNonNull(client, nameof(client)))
    {
        // The wrapped object is not checked for null here; the client is checked through the base
        // constructor.
        _sdkClientServerApplication = sdkClientServerApplication;
        // Subscribing in the constructor ties the lifetime of this object to the SDK application's
        // event list; the handler re-raises with this object as sender.
        _sdkClientServerApplication.CertificatesChanged += SdkClientServerApplicationOnCertificatesChanged;
    }
    #endregion

    // Own properties

    /// <summary>
    /// Determines whether it will be allowed to find the certificate just by its common name.
    /// </summary>
    [Description("Determines whether it will be allowed to find the certificate just by its common name.")]
    [DisplayName("Relaxed Certificate Search")]
    [DefaultValue(true)]
    [ThrowsNothing]
    public bool RelaxedCertificateSearch
    {
        get => _sdkClientServerApplication.RelaxedCertificateSearch;
    }

    /// <summary>
    /// Provides a string that represents the object.
    /// </summary>
    [MustUseReturnValue]
    [ThrowsNothing]
    public override string ToString()
    {
        // Includes SupportsCreatingCsr, which is always true in this implementation.
        return $"{this.GetStaticType().Name}; {nameof(SupportsCreatingCsr)}: {SupportsCreatingCsr}";
    }

    /// <summary>
    /// Determines whether events are currently locked.
    /// </summary>
    [ThrowsNothing]
    [Description("Determines whether events are currently locked.")]
    [DisplayName("Are Events Locked")]
    [DefaultValue(false)]
    public override bool AreEventsLocked
    {
        get => _sdkClientServerApplication.AreEventsLocked;
    }

    /// <summary>
    /// Locks events. When events are locked, no events are detected.
    /// </summary>
    [ThrowsNothing]
    public override void LockEvents()
    {
        _sdkClientServerApplication.LockEvents();
    }

    /// <summary>
    /// Unlocks events. When events are unlocked, events are detected.
    /// </summary>
    /// <exception cref="InvalidOperationException">Events are not locked.</exception>
    [Throws(typeof(InvalidOperationException))]
    public override void UnlockEvents()
    {
        // Throws InvalidOperationException when events are not locked, so calls must pair with
        // LockEvents.
        _sdkClientServerApplication.UnlockEvents();
    }

    /// <summary>
    /// Default certificate type ID used in this application instance.
    /// </summary>
    public override UANodeId DefaultCertificateTypeId => _sdkClientServerApplication.DefaultCertificateTypeId;

    /// <summary>
    /// Host names used for generation of certificates.
    /// </summary>
    [ThrowsNothing]
    public override StringCollection HostNames => _sdkClientServerApplication.HostNames;

    /// <summary>
    /// Collection of certificate type IDs used when packing and unpacking certificate packs.
    /// </summary>
    [ThrowsNothing]
    public override UANodeIdCollection PackCertificateTypeIds => _sdkClientServerApplication.PackCertificateTypeIds;

    /// <summary>
    /// Application store group.
    /// </summary>
    public override IPkiApplicationStoreGroup ApplicationStoreGroup
    {
        [ThrowsNothing]
        get
        {
            // The SDK layer reports failure by returning an exception instead of throwing; every
            // call in this class follows that pattern and rethrows it wrapped in UAException.
            var exception = _sdkClientServerApplication.GetApplicationStoreGroup(out var applicationStoreGroup);

            if (exception != null)
            {
                // A property getter must not throw here, so on failure a placeholder group is
                // returned that creates the wrapped exception lazily when the group is used. The
                // base exception type is put into the message so the root cause is visible even
                // when the outer exception is a wrapper.
                IPkiApplicationStoreGroup GetFailingApplicationStoreGroup() =>
                    PkiApplicationStoreGroup.CreateFailing(() => new CustomException(
                        $"Failure getting application store group ({exception.GetBaseException().GetType()}).",
                        exception).SetErrorId("BriviNex.{3FB3D468}"));

                return GetFailingApplicationStoreGroup();
            }

            return applicationStoreGroup;
        }
    }

    /// <summary>
    /// Certificate generation parameters used in this application instance.
    /// </summary>
    public override CertificateGenerationParameters CertificateGenerationParameters => _sdkClientServerApplication.CertificateGenerationParameters;

    /// <summary>
    /// Certificate request parameters.
    /// </summary>
    public override UACertificateRequestParameters CertificateRequestParameters => _sdkClientServerApplication.CertificateRequestParameters;

    /// <summary>
    /// Makes sure that the trusted peers certificate or certificate pack with the specified SubId is actually available
    /// and trusted in all applicable trust lists.
    /// </summary>
    /// <param name="certificateSubId">Certificate SubId</param>
    /// <param name="certificateTypeId">Certificate type ID.</param>
    /// <exception cref="ArgumentNullException">One or more required arguments are null.</exception>
    /// <exception cref="ObjectDisposedException">The object has been disposed.</exception>
    /// <exception cref="UAException">Generic OPC UA error.</exception>
    [Throws(typeof(ArgumentNullException))]
    [Throws(typeof(ObjectDisposedException))]
    [Throws(typeof(UAException))]
    public override void AssureOwnTrustedPeersCertificateOrCertificatePack(string certificateSubId,
        UANodeId certificateTypeId)
    {
        Always.RequiresNotNull(certificateSubId, nameof(certificateSubId));
        // Arguments are checked before the disposed state, so a null argument is reported as
        // ArgumentNullException even on a disposed object.
        Always.RequiresState<ObjectDisposedException>(!IsDisposed);

        // The type ID is not checked here; null is passed through to the SDK layer unchanged.
        var exception = _sdkClientServerApplication.AssureOwnTrustedPeersCertificateOrCertificatePack(certificateSubId, certificateTypeId);

        if (exception != null)
        {
            throw UAException.Create(exception);
        }
    }

    /// <summary>
    /// Creates own certificate or certificate pack.
    /// </summary>
    /// <param name="createCertificateArguments">Creation arguments.</param>
    /// <exception cref="ArgumentNullException">One or more required arguments are null.</exception>
    /// <exception cref="ObjectDisposedException">The object has been disposed.</exception>
    /// <exception cref="UAException">Generic OPC UA error.</exception>
    [Throws(typeof(ArgumentNullException))]
    [Throws(typeof(ObjectDisposedException))]
    [Throws(typeof(UAException))]
    public override void CreateOwnCertificateOrCertificatePack(UACreateCertificateArguments createCertificateArguments)
    {
        Always.RequiresNotNull(createCertificateArguments, nameof(createCertificateArguments));
        Always.RequiresState<ObjectDisposedException>(!IsDisposed);

        var exception = _sdkClientServerApplication.CreateOwnCertificateOrCertificatePack(
            createCertificateArguments.CertificateSubId,
            createCertificateArguments.CertificateTypeId,
            createCertificateArguments.Parameters,
            createCertificateArguments.NewPrivateKeyPassword,
            createCertificateArguments.SetNewPassword,
            createCertificateArguments.MustNotExist,
            createCertificateArguments.UpdateTrustedPeerCertificates,
            createCertificateArguments.HostNames);

        if (exception != null)
        {
            throw UAException.Create(exception);
        }
    }

    /// <summary>
    /// Tries to find and load the specified own certificate.
    /// </summary>
    /// <param name="certificateSubId">Certificate SubId</param>
    /// <param name="certificateTypeId">Certificate type ID.</param>
    /// <returns>Certificate if found and loaded; <b>null</b> otherwise.</returns>
    /// <exception cref="ArgumentNullException">One or more required arguments are null.</exception>
    /// <exception cref="ObjectDisposedException">The object has been disposed.</exception>
    /// <exception cref="UAException">Generic OPC UA error.</exception>
    [Throws(typeof(ArgumentNullException))]
    [Throws(typeof(ObjectDisposedException))]
    [Throws(typeof(UAException))]
    public override IPkiCertificate FindOwnCertificate(string certificateSubId, UANodeId certificateTypeId)
    {
        Always.RequiresNotNull(certificateSubId, nameof(certificateSubId));
        Always.RequiresNotNull(certificateTypeId, nameof(certificateTypeId));
        Always.RequiresState<ObjectDisposedException>(!IsDisposed);

        // The relaxed search is disabled and an empty password passed, so this public lookup never
        // matches by common name alone and never unlocks a protected private key.
        var exception = _sdkClientServerApplication.FindOwnCertificate(certificateSubId, certificateTypeId, false,
            "", out var certificate);

        if (exception != null)
        {
            throw UAException.Create(exception);
        }

        // Null when the certificate is not found; absence is not an error.
        return certificate;
    }

        /// <summary>
    /// Gets the effective manifest.
    /// </summary>
    /// <exception cref="ObjectDisposedException">The object has been disposed.</exception>
    /// <exception cref="UAException">Generic OPC UA error.</exception>
    [Throws(typeof(ObjectDisposedException))]
    [Throws(typeof(UAException))]
    public override IUAReadOnlyApplicationManifest GetEffectiveApplicationManifest()
    {
        Always.RequiresState<ObjectDisposedException>(!IsDisposed);

        var exception = _sdkClientServerApplication.GetEffectiveApplicationManifest(out var effectiveApplicationManifest);

        if (exception != null)
        {
            throw UAException.Create(exception);
        }

        return effectiveApplicationManifest;
    }

    /// <summary>
    /// Gets the effective host names using application manifest data, taking into account also the
    /// effective host names of this application instance.
    /// </summary>
    /// <param name="hostNames">Host names. If null, local host names are used.</param>
    /// <exception cref="ArgumentNullException">One or more required arguments are null.</exception>
    /// <exception cref="ObjectDisposedException">The object has been disposed.</exception>
    /// <exception cref="UAException">Generic OPC UA error.</exception>
    [Throws(typeof(ArgumentNullException))]
    [Throws(typeof(ObjectDisposedException))]
    [Throws(typeof(UAException))]
    public override StringCollection GetEffectiveHostNames(StringCollection hostNames)
    {
        // Null is allowed and means local host names; a non-null collection must not contain null
        // entries.
        Always.RequiresNullOrAllNotNull(hostNames, nameof(hostNames));
        Always.RequiresState<ObjectDisposedException>(!IsDisposed);

        var exception = _sdkClientServerApplication.GetEffectiveHostNames(hostNames, out var resultHostNames);

        if (exception != null)
        {
            throw UAException.Create(exception);
        }

        return resultHostNames;
    }

    /// <summary>
    /// Gets subject name of the specified own certificate.
    /// </summary>
    /// <param name="certificateSubId">Certificate SubId</param>
    /// <returns>Certificate subject name.</returns>
    /// <exception cref="ArgumentNullException">One or more required arguments are null.</exception>
    /// <exception cref="ObjectDisposedException">The object has been disposed.</exception>
    /// <exception cref="UAException">Generic OPC UA error.</exception>
    [Throws(typeof(ArgumentNullException))]
    [Throws(typeof(ObjectDisposedException))]
    [Throws(typeof(UAException))]
    public override string GetCertificateSubjectName(string certificateSubId)
    {
        Always.RequiresNotNull(certificateSubId, nameof(certificateSubId));
        Always.RequiresState<ObjectDisposedException>(!IsDisposed);

        var exception = _sdkClientServerApplication.GetCertificateSubjectName(certificateSubId, out var certificateSubjectName);

        if (exception != null)
        {
            throw UAException.Create(exception);
        }

        return certificateSubjectName;
    }

    /// <summary>
    /// Gets private key password strength of the specified own certificate, in bits.
    /// </summary>
    /// <param name="certificateSubId">Certificate SubId</param>
    /// <returns>An estimate of the password strength, in bits.</returns>
    /// <exception cref="ArgumentNullException">One or more required arguments are null.</exception>
    /// <exception cref="ObjectDisposedException">The object has been disposed.</exception>
    /// <exception cref="UAException">Generic OPC UA error.</exception>
    [Throws(typeof(ArgumentNullException))]
    [Throws(typeof(ObjectDisposedException))]
    [Throws(typeof(UAException))]
    public override float GetPrivateKeyPasswordStrength(string certificateSubId)
    {
        Always.RequiresNotNull(certificateSubId, nameof(certificateSubId));
        Always.RequiresState<ObjectDisposedException>(!IsDisposed);

        var exception = _sdkClientServerApplication.GetPrivateKeyPassword(certificateSubId, out var privateKeyPassword);

        if (exception != null)
        {
            throw UAException.Create(exception);
        }

        // The float constant keeps the logarithm in floating point; the result is a
        // length-proportional estimate, not a measured strength.
        const float symbolCount = 96; // A standard real-life keyboard
        // Entropy estimate assumes each character is drawn uniformly from 96 symbols, so each
        // contributes log2(96) ≈ 6.58 bits; a 10-character password yields about 65.8 bits.
        // Character repetition or dictionary words are not considered, and an empty password
        // yields 0.
        return privateKeyPassword.Length * MathUtilities.Log(symbolCount, 2);
    }

    /// <summary>
    /// Finds all certificates Sub IDs matching the provided pattern.
    /// </summary>
    /// <param name="certificateSubIdPattern">Certificate SubId pattern.</param>
    /// <exception cref="ArgumentNullException">One or more required arguments are null.</exception>
    /// <exception cref="ObjectDisposedException">The object has been disposed.</exception>
    /// <exception cref="UAException">Generic OPC UA error.</exception>
    [Throws(typeof(ArgumentNullException))]
    [Throws(typeof(ObjectDisposedException))]
    [Throws(typeof(UAException))]
    public override StringSet ListCertificateSubIds(string certificateSubIdPattern)
    {
        Always.RequiresNotNull(certificateSubIdPattern, nameof(certificateSubIdPattern));
        Always.RequiresState<ObjectDisposedException>(!IsDisposed);

        var exception =
            _sdkClientServerApplication.ListCertificateSubIds(certificateSubIdPattern, out var certificateSubIds);

        if (exception != null)
        {
            throw UAException.Create(exception);
        }

        return certificateSubIds;
    }

    /// <summary>
    /// Protects or unprotects the private key of the specified own certificate.
    /// </summary>
    /// <param name="certificateSubId">Certificate SubId</param>
    /// <param name="certificateTypeId">Certificate type ID.</param>
    /// <param name="newPrivateKeyPassword">If not empty, the new password to protect the private key by.
    /// If empty, the private key gets stored unprotected.</param>
    /// <returns><b>true</b> if the certificate/pack existed, <b>false</b> otherwise.</returns>
    /// <exception cref="ArgumentNullException">One or more required arguments are null.</exception>
    /// <exception cref="ObjectDisposedException">The object has been disposed.</exception>
    /// <exception cref="UAException">Generic OPC UA error.</exception>
    [Throws(typeof(ArgumentNullException))]
    [Throws(typeof(ObjectDisposedException))]
    [Throws(typeof(UAException))]
    public override bool ProtectOrUnprotectOwnCertificateOrCertificatePack(string certificateSubId,
        UANodeId certificateTypeId, string newPrivateKeyPassword)
    {
        Always.RequiresNotNull(certificateSubId, nameof(certificateSubId));
        // An empty password, not null, stores the private key unprotected.
        Always.RequiresNotNull(newPrivateKeyPassword, nameof(newPrivateKeyPassword));
        Always.RequiresState<ObjectDisposedException>(!IsDisposed);

        var exception = _sdkClientServerApplication.ProtectOrUnprotectOwnCertificateOrCertificatePack(
            certificateSubId, certificateTypeId, newPrivateKeyPassword, out var result);

        if (exception != null)
        {
            throw UAException.Create(exception);
        }

        return result;
    }

    /// <summary>
    /// Removes the specified own certificate or certificate pack.
    /// </summary>
    /// <param name="certificateSubIdPattern">Certificate SubId pattern.</param>
    /// <param name="certificateTypeId">Certificate type ID.</param>
    /// <param name="mustExist">A <see cref="bool"/> value that indicates whether an exception should be thrown
    /// if the certificate or certificate pack does not exist.</param>
    /// <param name="updateTrustedPeerCertificates">Determines whether trusted peer certificates will be updated.
    /// Note: If the certificate is both own and trusted peer, all other copies will be removed too,
    /// not just the own one.</param>
    /// <returns>Count of removed certificates.</returns>
    /// <exception cref="ArgumentNullException">One or more required arguments are null.</exception>
    /// <exception cref="ObjectDisposedException">The object has been disposed.</exception>
    /// <exception cref="UAException">Generic OPC UA error.</exception>
    [Throws(typeof(ArgumentNullException))]
    [Throws(typeof(ObjectDisposedException))]
    [Throws(typeof(UAException))]
    public override int RemoveOwnCertificatesOrCertificatePack(string certificateSubIdPattern, UANodeId certificateTypeId,
        bool mustExist, bool updateTrustedPeerCertificates)
    {
        Always.RequiresNotNull(certificateSubIdPattern, nameof(certificateSubIdPattern));
        Always.RequiresState<ObjectDisposedException>(!IsDisposed);

        // The pattern may match several SubIds, so the returned count can exceed one; with
        // mustExist false, zero matches returns 0 instead of throwing.
        var exception = _sdkClientServerApplication.RemoveOwnCertificatesOrCertificatePack(
            certificateSubIdPattern, certificateTypeId, mustExist, updateTrustedPeerCertificates, out var count);

        if (exception != null)
        {
            throw UAException.Create(exception);
        }

        return count;
    }

    /// <summary>
    /// Removes private key password for the specified certificate.
    /// </summary>
    /// <param name="certificateSubId">Certificate SubId</param>
    /// <exception cref="ArgumentNullException">One or more required arguments are null.</exception>
    /// <exception cref="ObjectDisposedException">The object has been disposed.</exception>
    /// <exception cref="UAException">Generic OPC UA error.</exception>
    [Throws(typeof(ArgumentNullException))]
    [Throws(typeof(ObjectDisposedException))]
    [Throws(typeof(UAException))]
    public override void RemovePrivateKeyPassword(string certificateSubId)
    {
        Always.RequiresNotNull(certificateSubId, nameof(certificateSubId));
        Always.RequiresState<ObjectDisposedException>(!IsDisposed);

        var exception = _sdkClientServerApplication.RemovePrivateKeyPassword(certificateSubId);

        if (exception != null)
        {
            throw UAException.Create(exception);
        }
    }

    /// <summary>
    /// Sets private key password for the specified certificate.
    /// </summary>
    /// <param name="certificateSubId">Certificate SubId</param>
    /// <param name="privateKeyPassword">New private key password.</param>
    /// <exception cref="ArgumentNullException">One or more required arguments are null.</exception>
    /// <exception cref="ObjectDisposedException">The object has been disposed.</exception>
    /// <exception cref="UAException">Generic OPC UA error.</exception>
    [Throws(typeof(ArgumentNullException))]
    [Throws(typeof(ObjectDisposedException))]
    [Throws(typeof(UAException))]
    public override void SetPrivateKeyPassword(string certificateSubId, string privateKeyPassword)
    {
        Always.RequiresNotNull(certificateSubId, nameof(certificateSubId));
        Always.RequiresNotNull(privateKeyPassword, nameof(privateKeyPassword));
        Always.RequiresState<ObjectDisposedException>(!IsDisposed);

        var exception = _sdkClientServerApplication.SetPrivateKeyPassword(certificateSubId, privateKeyPassword);

        if (exception != null)
        {
            throw UAException.Create(exception);
        }
    }

    /// <summary>
    /// Validates the specfied certificate or certificate pack to determine whether it is usable as an own
    /// certificate or certificate pack, using the provided parameters.
    /// </summary>
    /// <param name="validateCertificateArguments">Validation arguments.</param>
    /// <exception cref="ArgumentNullException">One or more required arguments are null.</exception>
    /// <exception cref="ObjectDisposedException">The object has been disposed.</exception>
    /// <exception cref="UAException">Generic OPC UA error.</exception>
    [Throws(typeof(ArgumentNullException))]
    [Throws(typeof(ObjectDisposedException))]
    [Throws(typeof(UAException))]
    public override void ValidateOwnCertificateOrCertificatePack(UAValidateCertificateArguments validateCertificateArguments)
    {
        Always.RequiresNotNull(validateCertificateArguments, nameof(validateCertificateArguments));
        Always.RequiresState<ObjectDisposedException>(!IsDisposed);

        var exception = _sdkClientServerApplication.ValidateOwnCertificateOrCertificatePack(
            validateCertificateArguments.CertificateSubId,
            validateCertificateArguments.CertificateTypeId,
            validateCertificateArguments.Parameters);

        if (exception != null)
        {
            throw UAException.Create(exception);
        }
    }

    /// <summary>
    /// Raised when the application certificate environment has changed.
    /// </summary>
    [Description("Raised when the application certificate environment has changed.")]
    [DisplayName("Certificates Changed")]
    [field: NonSerialized]
    public override event UACertificatesChangedEventHandler CertificatesChanged;

    /// <summary>
    /// Gets the service object of the specified type.
    /// </summary>
    /// <param name="serviceType">An object that specifies the type of service object to get.</param>
    /// <returns>A service object of type serviceType -or- <b>null</b> if there is no service object of type serviceType.</returns>
    /// <exception cref="ArgumentNullException"><paramref name="serviceType"/> is <b>null</b>.</exception>
    public override object GetService(Type serviceType)
    {
        Always.RequiresNotNull(serviceType, nameof(serviceType));

        // Only an exact runtime type match returns this; requests for base types or interfaces go
        // to the base implementation.
        if (serviceType == GetType())
        {
            return this;
        }

        return base.GetService(serviceType);
    }

    /// <summary>
    /// SDK client/server application state.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [ThrowsNothing]
    protected override UAApplicationState ApplicationState => _sdkClientServerApplication.ApplicationState;

    /// <summary>
    /// True if this implementation supports creating CSRs.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    protected override bool SupportsCreatingCsr => true;

    /// <summary>
    /// Adds trust list to the Trusted and Issuer lists in applicable Certificate Stores.
    /// </summary>
    /// <param name="trustList">Trust list data type object.</param>
    [Throws(typeof(UAException))]
    protected override void AddTrustList(UATrustListDataType trustList)
    {
        // Called without disposal or null checks; callers in the base class are relied on to
        // validate.
        var exception = _sdkClientServerApplication.AddTrustList(trustList);

        if (exception != null)
        {
            throw UAException.Create(exception);
        }
    }

    /// <summary>
    /// Decodes the TrustList contained in the stream.
    /// </summary>
    /// <param name="stream">Stream.</param>
    /// <returns>Trust list data type object.</returns>
    [Throws(typeof(UAException))]
    protected override UATrustListDataType BinaryDecodeTrustList(Stream stream)
    {
        // The SDK object is filled in place by the decoder, so it must be created before the call
        // and read only after a null exception.
        var trustListDataType = new Opc.Ua.TrustListDataType();
        var exception = _sdkClientServerApplication.BinaryDecodeSdkObject(stream, trustListDataType);

        if (exception != null)
        {
            throw UAException.Create(exception);
        }

        // SpecifiedLists is a bit mask; only the lists whose bits are set were decoded, so only
        // those are copied below. A list whose bit is clear stays empty in the result even if the
        // SDK object carries entries.
        var specifiedLists = (UATrustListMasks)trustListDataType.SpecifiedLists;

        var uaTrustListDataType = new UATrustListDataType()
        {
            SpecifiedLists = specifiedLists
        };

        // Each of the four lists is guarded by its own bit, so any combination, including none, is
        // valid and yields an empty collection for each unset list.
        if ((specifiedLists & UATrustListMasks.TrustedCertificates) != 0)
        {
            // The certificate conversion goes through the "Safe" helper, so the number of entries
            // added can be smaller than the number decoded.
            uaTrustListDataType.TrustedCertificates.AddRange(IPkiCertificateUtilities
                .SafeCreatePkiCertificates(trustListDataType.TrustedCertificates).ToArray());
        }

        if ((specifiedLists & UATrustListMasks.TrustedCrls) != 0)
        {
            // Same mask rule as for trusted certificates; CRLs are converted by the "Safe" helper
            // as well.
            uaTrustListDataType.TrustedCrls.AddRange(SafeCreateCrls(trustListDataType.TrustedCrls));
        }

        if ((specifiedLists & UATrustListMasks.IssuerCertificates) != 0)
        {
            uaTrustListDataType.IssuerCertificates.AddRange(IPkiCertificateUtilities
                .SafeCreatePkiCertificates(trustListDataType.IssuerCertificates).ToArray());
        }

        if ((specifiedLists & UATrustListMasks.IssuerCrls) != 0)
        {
            uaTrustListDataType.IssuerCrls.AddRange(SafeCreateCrls(trustListDataType.IssuerCrls));
        }

        return uaTrustListDataType;
    }

    /// <summary>
    /// Creates a Certificate Signing Request (CSR) for a new certificate.
    /// </summary>
    /// <param name="certificateSubId">Certificate SubId</param>
    /// <param name="certificateTypeId">Certificate type ID.</param>
    /// <param name="privateKeyFileName">Private key file name to store the private key in, or <b>null</b> not to store the private key in a file.</param>
    /// <param name="filePrivateKeyPassword">If <b>null</b>, the private key will not be password protected (recommended by Opc Foundation).
    /// Otherwise, password the private key will be protected by in a file (not recommended by Opc Foundation).</param>
    /// <param name="oldPrivateKeyPassword">Old private key password.</param>
    /// <param name="domainNames">Domain names calculated from host names. Each of them must match the certificate application instance URI.</param>
    /// <returns>CSR, in DER format.</returns>
    /// <exception cref="UAException"><paramref name="privateKeyFileName"/> is <b>not</b> <b>null</b> and the file already exists.</exception>
    [Throws(typeof(UAException))]
    protected override byte[] CreateCsr(string certificateSubId,
        UANodeId certificateTypeId, string privateKeyFileName,
        string filePrivateKeyPassword, string oldPrivateKeyPassword, IEnumerable<string> domainNames)
    {
        // Fails when privateKeyFileName is given and the file already exists, so an existing key
        // file is never overwritten.
        var exception = _sdkClientServerApplication.CreateCsr(certificateSubId, certificateTypeId, privateKeyFileName,
            filePrivateKeyPassword, oldPrivateKeyPassword, domainNames, out var csr);
        if (exception != null)
        {
            throw UAException.Create(exception);
        }

        return csr;
    }

    /// <summary>
    /// Finds and loads own certificate private key only.
    /// </summary>
    /// <param name="certificateSubId">Certificate SubId</param>
    /// <param name="certificateTypeId">Certificate type ID.</param>
    /// <param name="privateKeyPassword">Private key password.</param>
    /// <returns>Private key found and loaded; <b>null</b> otherwise.</returns>
    [Throws(typeof(UAException))]
    protected override IPkiCertificate FindOwnCertificatePrivateKey(string certificateSubId, UANodeId certificateTypeId, string privateKeyPassword)
    {
        var exception = _sdkClientServerApplication.FindOwnCertificatePrivateKey(certificateSubId, certificateTypeId, privateKeyPassword,
            out var privateKey);

        if (exception != null)
        {
            throw UAException.Create(exception);
        }

        return privateKey;
    }

    /// <summary>
    /// Gets application configuration.
    /// </summary>
    /// <returns>Value of type <see cref="Opc.Ua.ApplicationConfiguration"/>.</returns>
    protected override object GetApplicationConfiguration()
    {
        var exception = _sdkClientServerApplication.GetApplicationConfiguration(
            out var applicationConfiguration);

        if (exception != null)
        {
            throw UAException.Create(exception);
        }

        return applicationConfiguration;
    }

    /// <summary>
    /// Gets the registered application.
    /// </summary>
    /// <param name="certificateSubId">Certificate SubId</param>
    /// <param name="certificateTypeId">Certificate type ID.</param>
    /// <returns>A value of type <see cref="Opc.Ua.Gds.Client.RegisteredApplication"/>.</returns>
    [CLSCompliant(false)]
    protected override Opc.Ua.Gds.Client.RegisteredApplication GetRegisteredApplication(string certificateSubId, UANodeId certificateTypeId)
    {
        var exception = _sdkClientServerApplication.GetRegisteredApplication(certificateSubId, certificateTypeId,
            out var registeredApplication);

        if (exception != null)
        {
            throw UAException.Create(exception);
        }

        return registeredApplication;
    }

    /// <summary>
    /// Gets the secured application definition.
    /// </summary>
    /// <param name="certificateSubId">Certificate SubId</param>
    /// <param name="certificateTypeId">Certificate type ID.</param>
    /// <returns>A value of type <see cref="Opc.Ua.Security.SecuredApplication"/>.</returns>
    protected override object GetSecuredApplication(string certificateSubId, UANodeId certificateTypeId)
    {
        var exception = _sdkClientServerApplication.GetSecuredApplication(certificateSubId, certificateTypeId,
            out var securedApplication);

        if (exception != null)
        {
            throw UAException.Create(exception);
        }

        return securedApplication;
    }

    /// <summary>
    /// Sets the certificate to the secured application definition.
    /// </summary>
    /// <param name="certificateSubId">Certificate SubId</param>
    /// <param name="certificateTypeId">Certificate type ID.</param>
    /// <param name="pkiCertificate">New certificate.</param>
    /// <param name="privateKeyFormat">Private key format, "PFX" or "PEM".</param>
    /// <param name="formattedPrivateKey">Private key bytes.</param>
    /// <param name="oldPrivateKeyPassword">Old private key password.</param>
    /// <param name="newPrivateKeyPassword">If not <b>null</b>, password to protect the private key by, if not already.</param>
    /// <param name="updateTrustedPeerCertificates">Determines whether trusted peer certificates will be updated.</param>
    /// <param name="allowSubjectNameRemapping">Allows remapping subject name, when in normal operation it should not be allowed.</param>
    [Throws(typeof(UAException))]
    protected override void SetOwnCertificate(string certificateSubId, UANodeId certificateTypeId,
        IPkiCertificate pkiCertificate, string privateKeyFormat, byte[] formattedPrivateKey, string oldPrivateKeyPassword,
        string newPrivateKeyPassword, bool updateTrustedPeerCertificates, bool allowSubjectNameRemapping)
    {
        var exception = _sdkClientServerApplication.SetOwnCertificate(certificateSubId, certificateTypeId,
            pkiCertificate, privateKeyFormat, formattedPrivateKey, oldPrivateKeyPassword,
            newPrivateKeyPassword, updateTrustedPeerCertificates, allowSubjectNameRemapping);

        if (exception != null)
        {
            throw UAException.Create(exception);
        }
    }

    /// <summary>
    /// Gets private key password of the specified own certificate.
    /// In cases when the password is stored unencrypted, no interaction will occur.
    /// </summary>
    /// <param name="certificateSubId">Certificate SubId</param>
    /// <returns>Private key password.</returns>
    protected internal override string GetPrivateKeyPassword(string certificateSubId)
    {
        // Unlike GetPrivateKeyPasswordStrength, there is no argument or disposal check here.
        var exception = _sdkClientServerApplication.GetPrivateKeyPassword(certificateSubId, out var privateKeyPassword);

        if (exception != null)
        {
            throw UAException.Create(exception);
        }

        return privateKeyPassword;
    }


    [ThrowsNothing]
    [UsedImplicitly]
    private new void ObjectInvariant()
    {
    }

    [ThrowsNothing]
    private void SdkClientServerApplicationOnCertificatesChanged([NotNull] object sender,
        [NotNull] UACertificatesChangedEventArgs e)
    {
        // The null-conditional invoke means a change with no subscribers is simply dropped; the
        // sender is replaced by this wrapper so subscribers never see the SDK object.
        CertificatesChanged?.Invoke(this, e);
    }

    /// <summary>
    /// The ShouldSerialize members are found by name by the designer serialization machinery; each
    /// returns false for the default value so defaults are not persisted.
    /// </summary>
    [ThrowsNothing]
    private bool ShouldSerializeDefaultCertificateTypeId() =>
        DefaultCertificateTypeId != UANodeId.Null;

    [ThrowsNothing]
    private bool ShouldSerializeHostNames() => HostNames.Count != 0;

    [ThrowsNothing]
    private bool ShouldSerializePackCertificateTypeIds() => PackCertificateTypeIds.Count != 0;

    /// <summary>
    /// Relies on value equality of the parameter types; a fresh default instance is the reference
    /// for "unchanged".
    /// </summary>
    [ThrowsNothing]
    private bool ShouldSerializeCertificateGenerationParameters() =>
        CertificateGenerationParameters != new CertificateGenerationParameters();

    /// <summary>
    /// Same default-comparison rule as for the generation parameters.
    /// </summary>
    [ThrowsNothing]
    private bool ShouldSerializeCertificateRequestParameters() =>
        CertificateRequestParameters != new UACertificateRequestParameters();
}
