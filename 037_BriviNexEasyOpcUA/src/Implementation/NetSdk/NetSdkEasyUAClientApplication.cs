/*
 * Gives a client application's certificate and trust-list management to the abstract base class by
 * forwarding each operation to an injected SDK client application object. Each call into that
 * object reports failure as a returned Exception instead of throwing. Most members rethrow that
 * exception through UAException.Create, but the store-group getter returns a failing store group
 * that holds the error until it is used. The only state is the readonly SDK object set in the
 * constructor. BinaryDecodeTrustList decodes an SDK trust-list structure and copies across only
 * the lists that its mask marks as present. GetDomainNames takes its names from the local host,
 * not from the SDK.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Opc.Ua;
using JetBrains.Annotations;
using BriviNex.BaseLib.Security.Cryptography.PkiCertificates;
using BriviNex.BaseLib.Security.Cryptography.PkiCertificates.Internal;
using Opc.Ua.Gds.Client;
using Opc.Ua.Security;
using BriviNex.BaseLib.Portable;
using BriviNex.EasyOpc.UA.Administration;
using BriviNex.EasyOpc.UA.Gds;
using BriviNex.EasyOpc.UA.Gds.Internal;
using BriviNex.EasyOpc.UA.OperationModel;
using BriviNex.EasyOpc.UA.Toolkit.Client;
using System.Diagnostics;
using System.ComponentModel;
using System.Runtime.InteropServices;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Extensions.Internal;
using BriviNex.BaseLib.Networking.Internal;
using BriviNex.BaseLib.Collections.Generic.Extensions;
using BriviNex.EasyOpc.UA.Application;
using BriviNex.EasyOpc.UA.Application.ComTypes;

namespace BriviNex.EasyOpc.UA.Implementation.NetSdk
{

////////////////////////////////////////////////////////////////////////////////////////////////////
/// <summary>
/// Class NetSdkEasyUAClientApplication.
/// Implements the <see cref="AbstractEasyUAClientApplication" />
/// </summary>
/// <seealso cref="AbstractEasyUAClientApplication" />
////////////////////////////////////////////////////////////////////////////////////////////////////
[ClassInterface(ClassInterfaceType.None)]
[ComDefaultInterface(typeof(_EasyUAClientApplication))]
[CLSCompliant(true)]
[ComVisible(true)]
[Description("Infrastructure. An implementation of OPC UA client application using the OPC Foundation's UA SDK.")]
[Guid("669E0C81-104E-44D7-A6FB-BCD5F1DDFF94")]
[ExceptionContractVerification(true)]
public sealed class NetSdkEasyUAClientApplication : AbstractEasyUAClientApplication
{
    #region Object Invariant

    ////////////////////////////////////////////////////////////////////////////////////////////////////
    /// <summary>
    /// Object invariant.
    /// </summary>
    ////////////////////////////////////////////////////////////////////////////////////////////////////
    [UsedImplicitly]
    [ThrowsNothing]
    private void ObjectInvariant()
    {}

    #endregion

    #region Private Fields

    ////////////////////////////////////////////////////////////////////////////////////////////////////
    /// <summary>
    /// The SDK client application.
    /// </summary>
    ////////////////////////////////////////////////////////////////////////////////////////////////////
    [NotNull]
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private readonly ISdkClientApplication _sdkClientApplication;

    #endregion

    #region Construction

    ////////////////////////////////////////////////////////////////////////////////////////////////////
    /// <summary>
    /// Initializes a new instance of the <see cref="NetSdkEasyUAClientApplication" /> class.
    /// </summary>
    /// <param name="client">The client.</param>
    /// <param name="sdkClientApplication">The SDK client application</param>
    ////////////////////////////////////////////////////////////////////////////////////////////////////
    [Throws(typeof(ArgumentNullException))]
    internal NetSdkEasyUAClientApplication(
        [NotNull] IEasyUAClient client,
        [NotNull] ISdkClientApplication sdkClientApplication)
        : base(client.PassThroughNonNull(nameof(client)))
    {
        // PassThroughNonNull checks client for null before it reaches the base constructor. The
        // SDK application is stored as given, and every SDK-backed member below goes through this
        // field.
        _sdkClientApplication = sdkClientApplication;
    }


    #endregion

    #region Object Methods

    ////////////////////////////////////////////////////////////////////////////////////////////////////
    /// <summary>
    /// Returns a <see cref="System.String" /> that represents this instance.
    /// </summary>
    /// <returns>A <see cref="System.String" /> that represents this instance.</returns>
    ////////////////////////////////////////////////////////////////////////////////////////////////////
    [ThrowsNothing]
    public override string ToString()
    {
        // The text pairs the type name reported by GetStaticType with SupportsCreatingCsr, which
        // is always true for this class.
        return $"{this.GetStaticType().Name}; {nameof(SupportsCreatingCsr)}: {this.SupportsCreatingCsr}";
    }

    #endregion

    #region Public Properties

    ////////////////////////////////////////////////////////////////////////////////////////////////////
    /// <summary>
    /// Gets the application store group.
    /// </summary>
    /// <value>The application store group.</value>
    ////////////////////////////////////////////////////////////////////////////////////////////////////
    public override IPkiApplicationStoreGroup ApplicationStoreGroup
    {
        // The getter is marked ThrowsNothing, so an SDK failure must not escape from here as an
        // exception.
        [ThrowsNothing]
        get
        {
            // A non-null exception means the out value cannot be used, and the code ignores it on
            // that path.
            Exception exception = _sdkClientApplication.GetApplicationStoreGroup(out var applicationStoreGroup);
            if (exception != null)
            {
                // CreateFailing is given a factory lambda instead of an exception. The wrapper,
                // with the SDK exception as its inner exception and its error ID, is built only
                // when the failing store group invokes the lambda.
                return PkiApplicationStoreGroup.CreateFailing(() =>
                    (new CustomException("Failure getting application store group.", exception))
                        .SetErrorId("BriviNex.{3FB3D468}"));
            }
            // On success, the store group is returned exactly as the SDK produced it.
            return applicationStoreGroup;
        }
    }
    #endregion

    #region Public Methods

    ////////////////////////////////////////////////////////////////////////////////////////////////////
    /// <summary>
    /// Gets the application manifest.
    /// </summary>
    /// <returns>The application manifest.</returns>
    ////////////////////////////////////////////////////////////////////////////////////////////////////
    [Throws(typeof(UAException))]
    public override UAApplicationManifest GetApplicationManifest()
    {
        // The SDK reports the manifest through an out parameter and any failure through the return
        // value.
        Exception exception = _sdkClientApplication.GetApplicationManifest(out var applicationManifest);
        // UAException.Create turns the SDK's returned exception into the exception type this API
        // declares, so callers see one failure type for every SDK-backed member.
        if (exception != null)
            throw UAException.Create(exception);
        // The out value is returned without a null check of its own.
        return applicationManifest;
    }

    ////////////////////////////////////////////////////////////////////////////////////////////////////
    /// <summary>
    /// Gets the instance certificate as a PKI certificate.
    /// </summary>
    /// <returns>The instance certificate, as a PKI certificate.</returns>
    ////////////////////////////////////////////////////////////////////////////////////////////////////
    [Throws(typeof(UAException))]
    public override IPkiCertificate GetInstanceCertificate()
    {
        // This returns only the public certificate as the SDK gives it.
        // GetInstanceCertificatePrivateKey below is the separate path that includes the private
        // key.
        Exception exception = _sdkClientApplication.GetInstanceCertificate(out var pkiCertificate);
        if (exception != null)
            throw UAException.Create(exception);
        // The certificate object comes straight from the SDK and is not wrapped or copied here.
        return pkiCertificate;
    }


    ////////////////////////////////////////////////////////////////////////////////////////////////////
    /// <summary>
    /// Removes the instance certificate.
    /// </summary>
    ////////////////////////////////////////////////////////////////////////////////////////////////////
    [Throws(typeof(UAException))]
    public override void RemoveInstanceCertificate()
    {
        // There is no out value, so only the returned exception decides whether the call
        // succeeded.
        Exception exception = _sdkClientApplication.RemoveInstanceCertificate();
        // A failed removal throws, and nothing is rolled back here.
        if (exception != null)
            throw UAException.Create(exception);
    }

    #endregion

    #region // Privates

    ////////////////////////////////////////////////////////////////////////////////////////////////////
    /// <summary>
    /// Gets a value indicating whether <see cref="CreateCsr" /> method is supported.
    /// </summary>
    /// <value><c>true</c> if <see cref="CreateCsr" /> method is supported; otherwise, <c>false</c>.</value>
    ////////////////////////////////////////////////////////////////////////////////////////////////////
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    protected override bool SupportsCreatingCsr => true;

    ////////////////////////////////////////////////////////////////////////////////////////////////////
    /// <summary>
    /// Add to the application certificate a list of trust list.
    /// </summary>
    /// <param name="trustList">The trust list.</param>
    ////////////////////////////////////////////////////////////////////////////////////////////////////
    protected override void AddTrustList(UATrustListDataType trustList)
    {
        // The trust list is passed to the SDK unchanged. Any conversion into SDK types happens
        // inside that call.
        Exception exception = this._sdkClientApplication.AddTrustList(trustList);
        // A failure becomes a UAException, so the base class never sees a null-or-exception return
        // from this method.
        if (exception != null)
            throw UAException.Create(exception);
    }

    ////////////////////////////////////////////////////////////////////////////////////////////////////
    /// <summary>
    /// Binary decode trust list.
    /// </summary>
    /// <param name="stream">The stream.</param>
    /// <returns></returns>
    ////////////////////////////////////////////////////////////////////////////////////////////////////

    [Throws(typeof(UAException))]
    protected override UATrustListDataType BinaryDecodeTrustList(Stream stream)
    {
        // An empty SDK trust-list object is created first, and the decoder fills it in place from
        // the stream.
        var sdkTrustListDataType = new TrustListDataType();
        // The decode runs through the SDK application, so a failure there surfaces as a returned
        // exception and not as a thrown one.
        Exception exception = this._sdkClientApplication.BinaryDecodeSdkObject(stream, sdkTrustListDataType);
        if (exception != null)
            throw UAException.Create(exception);

        // The double cast reinterprets the SDK's SpecifiedLists flags bit for bit as
        // UATrustListMasks. Both flag sets must therefore keep the same bit values. For example, a
        // decoded mask with the trusted-certificate and issuer-CRL bits set produces a result in
        // which only those two lists are filled.
        var uaTrustsListMasks = (UATrustListMasks)(int)sdkTrustListDataType.SpecifiedLists;
        // Only SpecifiedLists is set at construction. The four lists are filled below with
        // AddRange, so UATrustListDataType must provide non-null collections.
        var result = new UATrustListDataType
        {
            SpecifiedLists = uaTrustsListMasks,
        };

        // Each list is copied only when its mask bit is set. If the bit is clear, the result list
        // stays as constructed even if the SDK structure held entries for it. The certificate
        // sequence is materialized with ToArray before it is added.
        if ((uaTrustsListMasks & UATrustListMasks.TrustedCertificates) != 0)
            result.TrustedCertificates.AddRange(CreateCertificates(sdkTrustListDataType.TrustedCertificates).ToArray());
        // Trusted CRLs go through CreateCrls and are passed to AddRange without a ToArray step.
        if ((uaTrustsListMasks & UATrustListMasks.TrustedCrls) != 0)
            result.TrustedCrls.AddRange(CreateCrls(sdkTrustListDataType.TrustedCrls));

        // Issuer certificates follow the same rule as trusted certificates: they are copied only
        // when their bit is set and are materialized before being added.
        if ((uaTrustsListMasks & UATrustListMasks.IssuerCertificates) != 0)
            result.IssuerCertificates.AddRange(CreateCertificates(sdkTrustListDataType.IssuerCertificates).ToArray());
        // This last bit check finishes the mapping. Each of the four mask bits controls exactly
        // one target list.
        if ((uaTrustsListMasks & UATrustListMasks.IssuerCrls) != 0)
            result.IssuerCrls.AddRange(CreateCrls(sdkTrustListDataType.IssuerCrls));

        // The returned object belongs to the caller and shares nothing with the SDK trust-list
        // object, which goes out of scope here.
        return result;
    }




    ////////////////////////////////////////////////////////////////////////////////////////////////////
    /// <summary>
    /// Creates the certificate signing request.
    /// </summary>
    /// <param name="privateKeyFileName">Name of the private key file.</param>
    /// <param name="privateKeyPassword">The private key password.</param>
    /// <param name="domainNames">The domain names.</param>
    /// <returns></returns>
    ////////////////////////////////////////////////////////////////////////////////////////////////////
    [Throws(typeof(UAException))]
    protected override byte[] CreateCsr(
        string privateKeyFileName,
        string privateKeyPassword,
        IEnumerable<string> domainNames)
    {
        // The private key file name, the password and the domain names are forwarded unchanged.
        // Because SupportsCreatingCsr returns true, the base class may call this method.
        Exception exception = _sdkClientApplication.CreateCsr(privateKeyFileName, privateKeyPassword, domainNames, out var csr);
        // CSR creation failures surface as UAException, like the other SDK-backed operations.
        if (exception != null)
            throw UAException.Create(exception);
        // The CSR bytes are returned exactly as the SDK produced them.
        return csr;
    }

    ////////////////////////////////////////////////////////////////////////////////////////////////////
    /// <summary>
    /// Gets the application configuration.
    /// </summary>
    /// <returns></returns>
    ////////////////////////////////////////////////////////////////////////////////////////////////////
    protected override object GetApplicationConfiguration()
    {
        // The SDK configuration is exposed as object, so callers must cast it to the SDK type they
        // expect.
        Exception exception = _sdkClientApplication.GetApplicationConfiguration(out var applicationConfiguration);
        if (exception != null)
            throw UAException.Create(exception);
        // Only the success path reaches here, because a non-null exception has already thrown.
        return applicationConfiguration;
    }

    ////////////////////////////////////////////////////////////////////////////////////////////////////
    /// <summary>
    /// Gets the domain names.
    /// </summary>
    /// <returns>The domain names.</returns>
    ////////////////////////////////////////////////////////////////////////////////////////////////////
    [ThrowsNothing]
    protected override IEnumerable<string> GetDomainNames()
    {
        // The names come from the local host name utility and not from the SDK, so this member has
        // no error path.
        return HostNameUtilities.ThisComputerNames;
    }

    ////////////////////////////////////////////////////////////////////////////////////////////////////
    /// <summary>
    /// Gets the instance certificate's private key.
    /// </summary>
    /// <returns>IPkiCertificate.</returns>
    ////////////////////////////////////////////////////////////////////////////////////////////////////
    [Throws(typeof(UAException))]
    protected override IPkiCertificate GetInstanceCertificatePrivateKey()
    {
        // The SDK returns the instance certificate with its private key as an IPkiCertificate.
        // This is separate from GetInstanceCertificate, which returns only the public certificate.
        Exception exception = _sdkClientApplication.GetInstanceCertificatePrivateKey(out var privateKeyPKiCertificate);
        // Failure follows the same rule as everywhere else here: the SDK's exception is wrapped
        // and thrown.
        if (exception != null)
            throw UAException.Create(exception);
        return privateKeyPKiCertificate;
    }

    ////////////////////////////////////////////////////////////////////////////////////////////////////
    /// <summary>
    /// Gets the registered application.
    /// </summary>
    /// <returns>RegisteredApplication.</returns>
    ////////////////////////////////////////////////////////////////////////////////////////////////////
    [CLSCompliant(false)]
    protected override RegisteredApplication GetRegisteredApplication()
    {
        // The GDS registration data is read from the SDK. The member is not CLS-compliant because
        // RegisteredApplication is an SDK type.
        Exception exception = _sdkClientApplication.GetRegisteredApplication(out var registeredApplication);
        if (exception != null)
            throw UAException.Create(exception);
        // The SDK's RegisteredApplication is returned unchanged.
        return registeredApplication;
    }

    ////////////////////////////////////////////////////////////////////////////////////////////////////
    /// <summary>
    /// Gets the secured application.
    /// </summary>
    /// <returns>A secured application.</returns>
    ////////////////////////////////////////////////////////////////////////////////////////////////////
    protected override object GetSecuredApplication()
    {
        // The secured-application description is typed as object, the same as the application
        // configuration above.
        Exception exception = _sdkClientApplication.GetSecuredApplication(out var securedApplication);
        if (exception != null)
            throw UAException.Create(exception);
        // The caller receives the SDK object itself.
        return securedApplication;
    }

    ////////////////////////////////////////////////////////////////////////////////////////////////////
    /// <summary>
    /// Sets the instance certificate.
    /// </summary>
    /// <param name="pkiCertificate">The PKI certificate.</param>
    /// <param name="privateKeyFormat">The private key format.</param>
    /// <param name="formattedPrivateKey">The formatted private key.</param>
    ////////////////////////////////////////////////////////////////////////////////////////////////////
    [Throws(typeof(UAException))]
    protected override void SetInstanceCertificate(IPkiCertificate pkiCertificate, string privateKeyFormat, byte[] formattedPrivateKey)
    {
        // The certificate, the format name and the formatted key bytes go to the SDK together, and
        // the key format is interpreted there.
        Exception exception = _sdkClientApplication.SetInstanceCertificate(pkiCertificate, privateKeyFormat, formattedPrivateKey);
        // If the SDK rejects the certificate or key, the error is thrown here and no partial state
        // is handled by this class.
        if (exception != null)
            throw UAException.Create(exception);
    }


    #endregion
}

}
