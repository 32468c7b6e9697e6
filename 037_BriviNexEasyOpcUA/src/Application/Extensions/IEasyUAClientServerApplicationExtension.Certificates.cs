using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Runtime.Serialization;
using System.Runtime.InteropServices;
using System.Threading;
using System.Threading.Tasks;
using JetBrains.Annotations;
using BriviNex.BaseLib.Collections.Generic.Internal.Extensions;
using BriviNex.BaseLib.Extensions.Internal;
using BriviNex.BaseLib.IO.Utilities;
using BriviNex.BaseLib.Security.Cryptography.PkiCertificates;
using BriviNex.BaseLib.Portable;
using BriviNex.EasyOpc.UA.AddressSpace;
using BriviNex.EasyOpc.UA.Administration;
using BriviNex.EasyOpc.UA.Gds;
using BriviNex.EasyOpc.UA.Discovery;
using BriviNex.EasyOpc.UA.OperationModel;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.OperationModel;
using BriviNex.BaseLib.Runtime.Serialization.Extensions;
using BriviNex.BaseLib.Utilities.Internal;

namespace BriviNex.EasyOpc.UA.Application.Extensions
{

    /// <summary>
    /// Extension methods for <see cref="IEasyUAClientServerApplication"/>.
    /// </summary>
    /// <remarks>
    /// <para>This class extends the <see cref="IEasyUAClientServerApplication"/> interface with additional, higher-level methods, making typical tasks easier.</para>
    /// </remarks>
    [ComVisible(false)]
    [ExceptionContractAnnotation(true)]
    [ExceptionContractVerification(true)]
    public static partial class IEasyUAClientServerApplicationExtension
    {
        /// <summary>
        /// <para>Assures presence and validity of the own certificate or certificate pack the application is currently configured to use.</para>
        /// </summary>
        [Description("Assures presence and validity of the own certificate or certificate pack the application is currently configured to use.")]
        [Throws(typeof(ArgumentNullException))]
        [Throws(typeof(UAException))]
        public static bool AssureOwnCertificateOrCertificatePack([NotNull] this IEasyUAClientServerApplication application,
            [NotNull] UAAssureCertificateArguments assureCertificateArguments)
        {
            Always.RequiresNotNull(application, nameof(application));
            Always.RequiresNotNull(assureCertificateArguments, nameof(assureCertificateArguments));

            // Null means every type in the pack, a null-valued node id means the default type, and
            // any other id means just that one type.
            var certificateTypeIdList = GetCertificateTypeIdList(application, assureCertificateArguments.CertificateTypeId);
            // Stays null until the first failure, so a fully successful run never allocates the
            // list.
            List<Exception> errorList = null;
            var anyNewCertificate = false;

            try
            {
                // Events are held back while several certificates may be created, and the finally
                // block always releases them, even when a failure escapes the loop.
                application.LockEvents();
                foreach (var eachCertificateTypeId in certificateTypeIdList)
                {
                    var certificateCreated = false;
                    // Only UAException is captured here, so one failing type does not stop the
                    // others from being assured; any other exception leaves the loop at once.
                    var operationResult = OperationResult.PerformOperation<UAException>(() =>
                    {
                        // Each type gets its own copy of the caller's arguments with only the type
                        // id replaced, so the caller's object is never changed.
                        certificateCreated = AssureOwnCertificate(application, new UAAssureCertificateArguments(assureCertificateArguments)
                        {
                            CertificateTypeId = eachCertificateTypeId,
                        });
                    });
                    // A failed type is never counted as newly created, even when its creation had
                    // started.
                    if (!operationResult.Succeeded)
                    {
                        if (errorList == null)
                        {
                            errorList = new List<Exception>();
                        }
                        errorList.Add(operationResult.Exception);
                    }
                    else if (certificateCreated)
                    {
                        anyNewCertificate = true;
                    }
                }
            }
            finally
            {
                application.UnlockEvents();
            }

            // Errors are raised only after all types have been tried and events unlocked, so
            // certificates created for the good types stay in place.
            if (errorList != null)
            {
                // Every per-type failure is wrapped together into one exception, so the caller
                // sees them all at once.
                throw UAException.Create(AggregateExceptionUtilities.Create(errorList, "BriviNex.{C3090DF1}"));
            }

            // True when at least one type had no certificate and one was created; false when all
            // types already existed and were only validated.
            return anyNewCertificate;
        }

        /// <summary>
        /// <para>Assures presence of the own certificate pack the application is currently configured to use.</para>
        /// </summary>
        [Description("Assures presence of the own certificate pack the application is currently configured to use.")]
        [Throws(typeof(ArgumentNullException))]
        [Throws(typeof(UAException))]
        public static bool AssureOwnCertificatePack([NotNull] this IEasyUAClientServerApplication application)
        {
            Always.RequiresNotNull(application, nameof(application));

            // The empty string stands for the default certificate sub-id throughout these
            // overloads.
            return AssureOwnCertificatePack(application, "");
        }

        /// <summary>
        /// <para>Assures presence of the own certificate pack the application is currently configured to use, specifying the sub-id of the certificate.</para>
        /// </summary>
        [Description("Assures presence of the own certificate pack the application is currently configured to use, specifying the sub-id of the certificate.")]
        [Throws(typeof(ArgumentNullException))]
        [Throws(typeof(UAException))]
        public static bool AssureOwnCertificatePack([NotNull] this IEasyUAClientServerApplication application, [NotNull] string certificateSubId)
        {
            Always.RequiresNotNull(application, nameof(application));
            Always.RequiresNotNull(certificateSubId, nameof(certificateSubId));

            // The arguments carry no type id, so every certificate type in the pack is assured.
            return AssureOwnCertificateOrCertificatePack(application, new UAAssureCertificateArguments(certificateSubId));
        }

        /// <summary>
        /// Brings the trusted peers store in line with the own certificates of the whole pack for
        /// the given sub-id.
        /// </summary>
        [Throws(typeof(ArgumentNullException))]
        [Throws(typeof(UAException))]
        public static void AssureOwnTrustedPeersCertificatePack([NotNull] this IEasyUAClientServerApplication application,
            [NotNull] string certificateSubId)
        {
            Always.RequiresNotNull(application, nameof(application));
            Always.RequiresNotNull(certificateSubId, nameof(certificateSubId));

            // A null type id selects the whole pack rather than a single type.
            application.AssureOwnTrustedPeersCertificateOrCertificatePack(certificateSubId, null);
        }

        [Throws(typeof(ArgumentNullException))]
        [Throws(typeof(UAException))]
        public static void AssureOwnTrustedPeersCertificatePack([NotNull] this IEasyUAClientServerApplication application)
        {
            Always.RequiresNotNull(application, nameof(application));

            // The empty sub-id selects the default certificate.
            application.AssureOwnTrustedPeersCertificatePack("");
        }

        /// <summary>
        /// <para>Begins asynchronous obtaining of a new application own certificate pack or certificate from the certificate manager, and storing it for subsequent usage.</para>
        /// </summary>
        /// <remarks>
        /// <para>In cases the arguments refer to a GDS and it requires user credentials, this method will show the credentials dialog if necessary. At least the GDS must be installed locally.</para>
        /// </remarks>
        [NotNull]
        [Throws(typeof(ArgumentNullException))]
        public static IAsyncResult BeginObtainNewCertificateOrCertificatePack([NotNull] this IEasyUAClientServerApplication application,
            [NotNull] UAObtainCertificateArguments arguments)
        {
            Always.RequiresNotNull(application, nameof(application));
            Always.RequiresNotNull(arguments, nameof(arguments));

            // Starts the operation with no progress reporting.
            return application.BeginObtainNewCertificateOrCertificatePack(arguments, null);
        }

        /// <summary>
        /// <para>Begins asynchronous obtaining of a new application own certificate pack or certificate from the certificate manager, and storing it for subsequent usage.</para>
        /// </summary>
        /// <remarks>
        /// <para>In cases the arguments refer to a GDS and it requires user credentials, this method will show the credentials dialog if necessary. At least the GDS must be installed locally.</para>
        /// </remarks>
        [NotNull]
        [Throws(typeof(ArgumentNullException))]
        public static IAsyncResult BeginObtainNewCertificateOrCertificatePack([NotNull] this IEasyUAClientServerApplication application,
            [NotNull] UAObtainCertificateArguments arguments, [CanBeNull] IProgress<string[]> progress)
        {
            Always.RequiresNotNull(application, nameof(application));
            Always.RequiresNotNull(arguments, nameof(arguments));

            // No callback and no state are passed; the caller completes the operation through the
            // returned handle.
            return application.BeginObtainNewCertificateOrCertificatePack(arguments, null, null, progress);
        }

        /// <summary>
        /// <para>Begins asynchronous obtaining of a new application own certificate pack from a registered GDS. Determines certificate pack request parameters (certificate pack type, lifetime and distinguished subject name) automatically.</para>
        /// </summary>
        /// <remarks>
        /// <para>The method returns immediately after initiating the asynchronous request, passing back the result handle. The final result can be obtained using the <see cref="IEasyUAClientServerApplication.EndObtainNewCertificateOrCertificatePack"/> call. The application can use the "async/await" language constructs:
        /// <code><![CDATA[
        ///await Task.Factory.FromAsync(
        ///    application.BeginObtainNewCertificatePack);
        /// ]]></code>
        /// </para>
        /// <para>This method may require the credentials set for the application. If credentials are required and not set, it will provide appropriate exceptions.</para>
        /// </remarks>
        [NotNull]
        [Throws(typeof(ArgumentNullException))]
        public static IAsyncResult BeginObtainNewCertificatePack([NotNull] this IEasyUAClientServerApplication application,
            [NotNull] UAEndpointDescriptor gdsEndpointDescriptor)
        {
            Always.RequiresNotNull(application, nameof(application));
            Always.RequiresNotNull(gdsEndpointDescriptor, nameof(gdsEndpointDescriptor));

            // Type, lifetime and subject name are left for the request parameters to work out from
            // the GDS endpoint alone.
            var parameters = new UACertificateRequestParameters(gdsEndpointDescriptor);

            return BeginObtainNewCertificatePack(application, parameters);
        }

        /// <summary>
        /// <para>Begins asynchronous obtaining of a new application own certificate pack from a registered GDS, using custom certificate pack request parameters.</para>
        /// </summary>
        /// <remarks>
        /// <para>The method returns immediately after initiating the asynchronous request, passing back the result handle. The final result can be obtained using the <see cref="IEasyUAClientServerApplication.EndObtainNewCertificateOrCertificatePack"/> call. The application can use the "async/await" language constructs:
        /// <code><![CDATA[
        ///await Task.Factory.FromAsync(
        ///    (callback, state) => application.BeginObtainNewCertificatePack(parameters, callback, state));
        /// ]]></code>
        /// </para>
        /// <para>This method may require the credentials set for the application. If credentials are required and not set, it will provide appropriate exceptions.</para>
        /// </remarks>
        [NotNull]
        [Throws(typeof(ArgumentNullException))]
        public static IAsyncResult BeginObtainNewCertificatePack([NotNull] this IEasyUAClientServerApplication application,
            [NotNull] UACertificateRequestParameters parameters)
        {
            Always.RequiresNotNull(application, nameof(application));
            Always.RequiresNotNull(parameters, nameof(parameters));

            return application.BeginObtainNewCertificatePack(parameters, null, null);
        }

        /// <summary>
        /// <para>Begins asynchronous obtaining of a new application own certificate pack from a registered GDS, using custom certificate pack request parameters.</para>
        /// </summary>
        /// <remarks>
        /// <para>The method returns immediately after initiating the asynchronous request, passing back the result handle. The final result can be obtained using the <see cref="IEasyUAClientServerApplication.EndObtainNewCertificateOrCertificatePack"/> call. The application can use the "async/await" language constructs:
        /// <code><![CDATA[
        ///await Task.Factory.FromAsync(
        ///    (callback, state) => application.BeginObtainNewCertificatePack(parameters, callback, state));
        /// ]]></code>
        /// </para>
        /// <para>This method may require the credentials set for the application. If credentials are required and not set, it will provide appropriate exceptions.</para>
        /// </remarks>
        [NotNull]
        [Throws(typeof(ArgumentNullException))]
        public static IAsyncResult BeginObtainNewCertificatePack([NotNull] this IEasyUAClientServerApplication application,
            [NotNull] UACertificateRequestParameters parameters, [CanBeNull] AsyncCallback asyncCallback, [CanBeNull] object state)
        {
            Always.RequiresNotNull(application, nameof(application));
            Always.RequiresNotNull(parameters, nameof(parameters));

            // Passes no progress receiver.
            return BeginObtainNewCertificatePack(application, parameters, asyncCallback, state, null);
        }

        /// <summary>
        /// <para>Begins asynchronous obtaining of a new application own certificate pack from a registered GDS, using custom certificate pack request parameters.</para>
        /// </summary>
        /// <remarks>
        /// <para>The method returns immediately after initiating the asynchronous request, passing back the result handle. The final result can be obtained using the <see cref="IEasyUAClientServerApplication.EndObtainNewCertificateOrCertificatePack"/> call. The application can use the "async/await" language constructs:
        /// <code><![CDATA[
        ///await Task.Factory.FromAsync(
        ///    (callback, state) => application.BeginObtainNewCertificatePack(parameters, callback, state));
        /// ]]></code>
        /// </para>
        /// 
        /// <para>In cases the arguments refer to a GDS and it requires user credentials, this method will show the credentials dialog if necessary. At least the GDS must be installed locally.</para>
        /// </remarks>
        [NotNull]
        [Throws(typeof(ArgumentNullException))]
        public static IAsyncResult BeginObtainNewCertificatePack([NotNull] this IEasyUAClientServerApplication application,
            [NotNull] UACertificateRequestParameters parameters, [CanBeNull] AsyncCallback asyncCallback, [CanBeNull] object state, [CanBeNull] IProgress<string[]> progress)
        {
            Always.RequiresNotNull(application, nameof(application));
            Always.RequiresNotNull(parameters, nameof(parameters));

            // Funnels the pack request into the general obtain operation, which handles both a
            // single certificate and a pack.
            return application.BeginObtainNewCertificateOrCertificatePack(new UAObtainCertificateArguments(parameters), asyncCallback, state, progress);
        }

        /// <summary>
        /// <para>Begins asynchronous obtaining of a new application own certificate pack from a registered GDS. Determines certificate pack request parameters (certificate pack type, lifetime and distinguished subject name) automatically.</para>
        /// </summary>
        /// <remarks>
        /// <para>The method returns immediately after initiating the asynchronous request, passing back the result handle. The final result can be obtained using the <see cref="IEasyUAClientServerApplication.EndObtainNewCertificateOrCertificatePack"/> call. The application can use the "async/await" language constructs:
        /// <code><![CDATA[
        ///await Task.Factory.FromAsync(
        ///    application.BeginObtainNewCertificatePack);
        /// ]]></code>
        /// </para>
        /// 
        /// <para>In cases the arguments refer to a GDS and it requires user credentials, this method will show the credentials dialog if necessary. At least the GDS must be installed locally.</para>
        /// </remarks>
        [NotNull]
        [Throws(typeof(ArgumentNullException))]
        public static IAsyncResult BeginObtainNewCertificatePack([NotNull] this IEasyUAClientServerApplication application,
            [NotNull] UACertificateRequestParameters parameters, [CanBeNull] IProgress<string[]> progress)
        {
            Always.RequiresNotNull(application, nameof(application));
            Always.RequiresNotNull(parameters, nameof(parameters));

            // No callback or state; finish the operation with
            // EndObtainNewCertificateOrCertificatePack.
            return application.BeginObtainNewCertificatePack(parameters, null, null, progress);
        }

        /// <summary>
        /// <para>Creates the own application certificate pack.</para>
        /// </summary>
        /// <remarks>
        /// <para>The certificate pack must not currently exist.</para>
        /// </remarks>
        [Description("Creates the own application certificate pack. The certificate pack must not currently exist.")]
        [Throws(typeof(ArgumentNullException))]
        [Throws(typeof(UAException))]
        public static void CreateOwnCertificatePack([NotNull] this IEasyUAClientServerApplication application)
        {
            // True means creating over an existing pack is an error.
            CreateOwnCertificatePack(Always.PassThroughNonNull(application, nameof(application)), true);
        }

        /// <summary>
        /// <para>Creates the own application certificate pack, specifying whether the certificate must not currently exist.</para>
        /// </summary>
        /// <param name="mustNotExist">Determines whether the certificate must not currently exist, resulting in an error otherwise.</param>
        [Description("Creates the own application certificate pack, specifying whether the certificate must not currently exist.")]
        [Throws(typeof(ArgumentNullException))]
        [Throws(typeof(UAException))]
        public static void CreateOwnCertificatePack([NotNull] this IEasyUAClientServerApplication application, bool mustNotExist)
        {
            // Targets the default sub-id.
            CreateOwnCertificatePack(Always.PassThroughNonNull(application, nameof(application)), "", mustNotExist);
        }

        /// <summary>
        /// <para>Creates the own application certificate pack, specifying the certificate sub-id, and whether the certificate must not currently exist.</para>
        /// </summary>
        /// <param name="certificateSubId">The certificate sub-id.</param>
        /// <param name="mustNotExist">Determines whether the certificate must not currently exist, resulting in an error otherwise.</param>
        [Description("Creates the own application certificate pack, specifying the certificate sub-id, and whether the certificate must not currently exist.")]
        [Throws(typeof(ArgumentNullException))]
        [Throws(typeof(UAException))]
        public static void CreateOwnCertificatePack([NotNull] this IEasyUAClientServerApplication application, [NotNull] string certificateSubId, bool mustNotExist)
        {
            // The arguments set no type id, so the whole pack is created.
            Always.PassThroughNonNull(application, nameof(application)).CreateOwnCertificateOrCertificatePack(new UACreateCertificateArguments()
            {
                CertificateSubId = Always.PassThroughNonNull(certificateSubId, nameof(certificateSubId)),
                MustNotExist = mustNotExist
            });
        }

        /// <summary>
        /// Writes the configuration to a file, creating the file or overwriting one that exists.
        /// </summary>
        [Throws(typeof(ArgumentNullException))]
        [Throws(typeof(UAException))]
        public static void ExportApplicationConfigurationToFile([NotNull] this IEasyUAClientServerApplication application, [NotNull] string filePath)
        {
            Always.RequiresNotNull(application, nameof(application));
            Always.RequiresNotNull(filePath, nameof(filePath));

            // The path is checked before the file is opened, so an invalid path is reported with
            // its own error id rather than as an I/O failure.
            if (!PathUtilities.IsValidPath(filePath))
            {
                throw UAException.Create(new CustomException($"The path \"{filePath}\" to application configuration export file is not valid.").SetErrorId("BriviNex.{C1FCBAE4}"));
            }

            // Declared outside the try block so the finally block can close the stream even when
            // the open or the export throws.
            FileStream stream = null;
            try
            {
                // Open failures are returned rather than thrown, then rethrown as UAException so
                // callers only have to handle that one type.
                Exception exception = filePath.TryOpen(FileMode.Create, FileAccess.Write, out stream);
                if (exception != null)
                {
                    throw UAException.Create(exception);
                }

                application.ExportApplicationConfiguration(stream);
            }
            finally
            {
                // Null when opening failed, so nothing is left to close in that case.
                stream?.Dispose();
            }
        }

        /// <summary>
        /// Serializes the effective manifest as an XML document to a stream the caller provides;
        /// the stream is not closed here.
        /// </summary>
        [Throws(typeof(ArgumentNullException))]
        [Throws(typeof(UAException))]
        public static void ExportApplicationManifest([NotNull] this IEasyUAClientServerApplication application, [NotNull] Stream stream)
        {
            Always.RequiresNotNull(application, nameof(application));
            Always.RequiresNotNull(stream, nameof(stream));

            // The effective manifest is written, not the configured one.
            var manifest = application.GetEffectiveApplicationManifest();
            // A serialization failure comes back as a value and is rethrown as UAException.
            Exception exception = new DataContractSerializer(typeof(UAApplicationManifest)).TryWriteXmlDocument(stream, manifest);
            if (exception != null)
            {
                throw UAException.Create(exception);
            }
        }

        /// <summary>
        /// <para>Exports the application manifest to a specified file.</para>
        /// </summary>
        [Throws(typeof(ArgumentNullException))]
        [Throws(typeof(UAException))]
        public static void ExportApplicationManifestToFile([NotNull] this IEasyUAClientServerApplication application, [NotNull] string filePath)
        {
            Always.RequiresNotNull(application, nameof(application));
            Always.RequiresNotNull(filePath, nameof(filePath));

            // Checked first so that a malformed path yields a dedicated error id.
            if (!PathUtilities.IsValidPath(filePath))
            {
                throw UAException.Create(new CustomException($"The path \"{filePath}\" to application manifest export file is not valid.").SetErrorId("BriviNex.{AE08AB0A}"));
            }

            FileStream stream = null;
            try
            {
                // FileMode.Create truncates a file that already exists.
                Exception exception = filePath.TryOpen(FileMode.Create, FileAccess.Write, out stream);
                if (exception != null)
                {
                    throw UAException.Create(exception);
                }

                application.ExportApplicationManifest(stream);
            }
            finally
            {
                // Disposed even if the export throws, so the file handle is not left open.
                stream?.Dispose();
            }
        }

        /// <summary>
        /// <para>Exports the own default certificate without its private key to a specified file, specifying its encoding.</para>
        /// </summary>
        [Throws(typeof(ArgumentNullException))]
        [Throws(typeof(UAException))]
        public static void ExportOwnCertificateToFile([NotNull] this IEasyUAClientServerApplication application,
            [NotNull] string filePath, PkiFileFormat pkiFileFormat)
        {
            // Exports without the private key.
            Always.PassThroughNonNull(application, nameof(application)).
                ExportOwnCertificateOrCertificatePackToFile(
                    new UAExportCertificateArguments(Always.PassThroughNonNull(filePath, nameof(filePath)), pkiFileFormat));
        }

        /// <summary>
        /// <para>Exports the own default certificate to a specified file, specifying its encoding and whether to export the certificate with its private key.</para>
        /// </summary>
        /// <param name="withPrivateKey">Specifies whether to export the certificate with or without its private key.</param>
        [Throws(typeof(ArgumentNullException))]
        [Throws(typeof(UAException))]
        public static void ExportOwnCertificateToFile([NotNull] this IEasyUAClientServerApplication application,
            [NotNull] string filePath, PkiFileFormat pkiFileFormat, bool withPrivateKey)
        {
            // When withPrivateKey is true, no password is given for protecting the exported key.
            Always.PassThroughNonNull(application, nameof(application)).
                ExportOwnCertificateOrCertificatePackToFile(
                    new UAExportCertificateArguments(Always.PassThroughNonNull(filePath, nameof(filePath)), pkiFileFormat, withPrivateKey));
        }

        /// <summary>
        /// <para>Exports the own default certificate with its private key to a specified file, specifying its encoding and private key password.</para>
        /// </summary>
        /// <param name="newPrivateKeyPassword">
        /// A new password with which to protect the exported private key.
        /// Cannot be null. If empty, then no encryption will be required for future use of the certificate.
        /// </param>
        [Throws(typeof(ArgumentNullException))]
        [Throws(typeof(UAException))]
        public static void ExportOwnCertificateToFile([NotNull] this IEasyUAClientServerApplication application,
            [NotNull] string filePath, PkiFileFormat pkiFileFormat, [NotNull] string newPrivateKeyPassword)
        {
            // An empty password is allowed and leaves the exported private key unencrypted; only
            // null is rejected.
            Always.PassThroughNonNull(application, nameof(application)).
                ExportOwnCertificateOrCertificatePackToFile(
                    new UAExportCertificateArguments(Always.PassThroughNonNull(filePath, nameof(filePath)), pkiFileFormat, Always.PassThroughNonNull(newPrivateKeyPassword, nameof(newPrivateKeyPassword))));
        }

        /// <summary>
        /// Exports the registered application record to a file, overwriting any existing file.
        /// </summary>
        [Throws(typeof(ArgumentNullException))]
        [Throws(typeof(UAException))]
        public static void ExportRegisteredApplicationToFile([NotNull] this IEasyUAClientServerApplication application, [NotNull] string filePath)
        {
            Always.RequiresNotNull(application, nameof(application));
            Always.RequiresNotNull(filePath, nameof(filePath));

            // Checked first so that a malformed path yields a dedicated error id.
            if (!PathUtilities.IsValidPath(filePath))
            {
                throw UAException.Create(new CustomException($"The path \"{filePath}\" to registered application export file is not valid.").SetErrorId("BriviNex.{E0BFA96D}"));
            }

            // Kept outside the try block so the finally block can release it.
            FileStream stream = null;
            try
            {
                // FileMode.Create overwrites any existing file.
                Exception exception = filePath.TryOpen(FileMode.Create, FileAccess.Write, out stream);
                if (exception != null)
                {
                    throw UAException.Create(exception);
                }

                application.ExportRegisteredApplication(stream);
            }
            finally
            {
                // Null when opening failed.
                stream?.Dispose();
            }
        }

        /// <summary>
        /// Exports the secured application record to a file, overwriting any existing file.
        /// </summary>
        [Throws(typeof(ArgumentNullException))]
        [Throws(typeof(UAException))]
        public static void ExportSecuredApplicationToFile([NotNull] this IEasyUAClientServerApplication application, [NotNull] string filePath)
        {
            Always.RequiresNotNull(application, nameof(application));
            Always.RequiresNotNull(filePath, nameof(filePath));

            // Checked first so that a malformed path yields a dedicated error id.
            if (!PathUtilities.IsValidPath(filePath))
            {
                throw UAException.Create(new CustomException($"The path \"{filePath}\" to secured application export file is not valid.").SetErrorId("BriviNex.{41FE1078}"));
            }

            // Kept outside the try block so the finally block can release it.
            FileStream stream = null;
            try
            {
                // Open failures are rethrown as UAException.
                Exception exception = filePath.TryOpen(FileMode.Create, FileAccess.Write, out stream);
                if (exception != null)
                {
                    throw UAException.Create(exception);
                }

                application.ExportSecuredApplication(stream);
            }
            finally
            {
                // Null when opening failed.
                stream?.Dispose();
            }
        }

        /// <summary>
        /// <para>Finds the own certificate the application is currently configured to use.</para>
        /// </summary>
        [Description("Finds the own certificate the application is currently configured to use.")]
        [CanBeNull]
        [Throws(typeof(ArgumentNullException))]
        [Throws(typeof(UAException))]
        public static IPkiCertificate FindOwnCertificate([NotNull] this IEasyUAClientServerApplication application)
        {
            // A null-valued node id selects the default certificate type, and the result is null
            // when no certificate is found.
            return Always.PassThroughNonNull(application, nameof(application)).FindOwnCertificate("", UANodeId.Null);
        }

        /// <summary>
        /// <para>Gets the OPC UA registration information for this application.</para>
        /// </summary>
        [Description("Gets the OPC UA registration information for this application.")]
        [NotNull]
        [Throws(typeof(ArgumentNullException))]
        [Throws(typeof(UAException))]
        public static UAApplicationElement GetApplicationElement([NotNull] this IEasyUAClientServerApplication application)
        {
            Always.RequiresNotNull(application, nameof(application));

            // Built from the effective manifest, so it reflects the settings actually in force.
            return new UAApplicationElement(application.GetEffectiveApplicationManifest());
        }

        /// <summary>
        /// Returns the id assigned by the given GDS, or throws when there is no single registration
        /// to take it from.
        /// </summary>
        [Description("Gets an application ID assigned to the application by a specified GDS.")]
        [NotNull]
        [Throws(typeof(ArgumentNullException))]
        [Throws(typeof(UAException))]
        public static UANodeId GetApplicationId([NotNull] this IEasyUAClientServerApplication application,
            [NotNull] UAEndpointDescriptor gdsEndpointDescriptor)
        {
            Always.RequiresNotNull(application, nameof(application));
            Always.RequiresNotNull(gdsEndpointDescriptor, nameof(gdsEndpointDescriptor));

            // Needed only for the application URI in the error messages below.
            var applicationElement = GetApplicationElement(application);
            // A suggested/updated application ID may be available only in a specific dictionary
            if (application.ApplicationIdDictionary.TryGetValue(gdsEndpointDescriptor.UrlString, out UANodeId applicationId))
            {
                // An id recorded for this GDS URL takes priority over looking up registrations.
                return applicationId;
            }

            // The application may have registered itself in multiple GDSes, so the registration for this particular one needs to be looked up
            var registrations = application.FindGdsRegistrations(gdsEndpointDescriptor);
            // Exactly one registration is required; zero or two or more cannot be resolved to a
            // single id.
            var registrationCount = registrations.Count;

            if (registrationCount == 0)
            {
                throw UAException.Create(new CustomException(
                   $"Cannot determine OPC UA application ID, because the application URI \"{applicationElement.ApplicationUriString}\" is not registered in the global discovery server \"{gdsEndpointDescriptor}\".").
                   SetErrorId("BriviNex.{8C8551E9}"));
            }

            if (registrationCount >= 2)
            {
                throw UAException.Create(new CustomException(
                   $"Cannot determine OPC UA application ID, because the application URI \"{applicationElement.ApplicationUriString}\" is registered more than once in the global discovery server \"{gdsEndpointDescriptor}\". There are {registrationCount} registrations for this application URI.").
                   SetErrorId("BriviNex.{851AD173}"));
            }

            // The count is 1 at this point, so First() cannot fail.
            applicationId = registrations.Keys.First();
            return applicationId;
        }

        /// <summary>
        /// <para>Gets the subject distinguished name the application is configured to use for its certificates.</para>
        /// </summary>
        [Description("Gets the subject distinguished name the application is configured to use for its certificates.")]
        [NotNull]
        [Throws(typeof(ArgumentNullException))]
        [Throws(typeof(UAException))]
        public static string GetCertificateSubjectName([NotNull] this IEasyUAClientServerApplication application)
        {
            Always.RequiresNotNull(application, nameof(application));

            // Subject name for the default sub-id.
            return application.GetCertificateSubjectName("");
        }

        /// <summary>
        /// <para>Gets a dictionary of certificate subject names corresponding to all application certificate sub-ids.</para>
        /// </summary>
        [Description("Gets a dictionary of certificate subject names corresponding to all application certificate sub-ids.")]
        [NotNull, ElementsNotNull]
        [Throws(typeof(ArgumentNullException))]
        [Throws(typeof(UAException))]
        public static IReadOnlyDictionary<string, string> GetCertificateSubjectNameDictionary([NotNull] this IEasyUAClientServerApplication application)
        {
            Always.RequiresNotNull(application, nameof(application));

            // One entry per sub-id; a failure for any sub-id propagates and no partial dictionary
            // is returned.
            return
                application.ListCertificateSubIds().ToDictionary(s => s, application.GetCertificateSubjectName);
        }

        /// <summary>
        /// <para>Gets the own certificate pack with default certificate sub-id.</para>
        /// </summary>
        [Description("Gets the own certificate pack with default certificate sub-id.")]
        [ElementsNotNull, NotNull]
        [Throws(typeof(ArgumentNullException))]
        [Throws(typeof(UAException))]
        public static UANodeIdPkiCertificateDictionary GetOwnCertificatePack([NotNull] this IEasyUAClientServerApplication application)
        {
            // Strict lookup: every type in the pack must be present.
            return GetOwnCertificatePack(Always.PassThroughNonNull(application, nameof(application)), "");
        }

        /// <summary>
        /// <para>Gets the own certificate pack with given certificate sub-id.</para>
        /// </summary>
        [Description("Gets the own certificate pack with given certificate sub-id.")]
        [ElementsNotNull, NotNull]
        [Throws(typeof(ArgumentNullException))]
        [Throws(typeof(UAException))]
        public static UANodeIdPkiCertificateDictionary GetOwnCertificatePack([NotNull] this IEasyUAClientServerApplication application, [NotNull] string certificateSubId)
        {
            Always.RequiresNotNull(application, nameof(application));
            Always.RequiresNotNull(certificateSubId, nameof(certificateSubId));

            // A missing certificate is an error here rather than a null entry.
            return GetOwnCertificatePack(application, certificateSubId, false);
        }

        /// <summary>
        /// <para>Gets the own certificate pack with given certificate sub-id, and optionally allowing for incomplete pack.</para>
        /// </summary>
        [Description("Gets the own certificate pack with given certificate sub-id, and optionally allowing for incomplete pack.")]
        [ElementsCanBeNull, NotNull]
        [Throws(typeof(ArgumentNullException))]
        [Throws(typeof(UAException))]
        public static UANodeIdPkiCertificateDictionary GetOwnCertificatePack([NotNull] this IEasyUAClientServerApplication application,
            [NotNull] string certificateSubId, bool allowIncomplete)
        {
            Always.RequiresNotNull(application, nameof(application));
            Always.RequiresNotNull(certificateSubId, nameof(certificateSubId));

            // Keyed by certificate type id.
            var resultDictionary = new UANodeIdPkiCertificateDictionary();

            // Stays null unless some type fails.
            List<Exception> exceptions = null;
            // ReSharper disable once LoopCanBePartlyConvertedToQuery
            foreach (var certificateTypeId in application.PackCertificateTypeIds)
            {
                IPkiCertificate pkiCertificate = null;
                // Only UAException is captured, so one failing type does not stop the others from
                // being tried.
                var operationResult = OperationResult.PerformOperation<UAException>(() =>
                {
                    // When incomplete packs are allowed, a missing certificate gives a null entry;
                    // otherwise it throws and is collected below.
                    pkiCertificate = allowIncomplete
                        ? application.FindOwnCertificate(certificateSubId, certificateTypeId)
                        : application.GetOwnCertificate(certificateSubId, certificateTypeId);
                });
                if (!operationResult.Succeeded)
                {
                    if (exceptions == null)
                    {
                        exceptions = new List<Exception>();
                    }

                    // A failed type is left out of the dictionary rather than given a null entry.
                    exceptions.Add(operationResult.Exception);
                    // Just skip this one:
                    continue;
                }
                resultDictionary.AddNew(certificateTypeId, pkiCertificate);
            }

            // Any failure discards the partial dictionary and throws all collected errors
            // together.
            if (exceptions != null)
            {
                throw UAException.Create(AggregateExceptionUtilities.Create(exceptions, "BriviNex.{AADFD562}"));
            }

            return resultDictionary;
        }

        /// <summary>
        /// <para>Determines strength of the password that is configured for use with the default certificate.</para>
        /// </summary>
        [Description("Determines strength of the password that is configured for use with the default certificate.")]
        [Throws(typeof(ArgumentNullException))]
        [Throws(typeof(UAException))]
        public static float GetPrivateKeyPasswordStrength(
            [NotNull] this IEasyUAClientServerApplication application)
        {
            Always.RequiresNotNull(application, nameof(application));

            // Strength for the default sub-id.
            return application.GetPrivateKeyPasswordStrength("");
        }

        /// <summary>
        /// <para>Determines whether the application's own certificate or certificate pack is present.</para>
        /// </summary>
        [Description("Determines whether the application's own certificate or certificate pack is present.")]
        [Throws(typeof(ArgumentNullException))]
        [Throws(typeof(UAException))]
        public static bool HasOwnCertificateOrCertificatePack([NotNull] this IEasyUAClientServerApplication application,
            [CanBeNull] UANodeId certificateTypeId)
        {
            Always.RequiresNotNull(application, nameof(application));

            // Checks the default sub-id.
            return application.HasOwnCertificateOrCertificatePack("", certificateTypeId);
        }

        /// <summary>
        /// <para>Determines whether the application's own certificate or certificate pack is present, specifying certificate sub-id.</para>
        /// </summary>
        [Description("Determines whether the application's own certificate or certificate pack is present, specifying certificate sub-id.")]
        [Throws(typeof(ArgumentNullException))]
        [Throws(typeof(UAException))]
        public static bool HasOwnCertificateOrCertificatePack([NotNull] this IEasyUAClientServerApplication application,
            [NotNull] string certificateSubId, [CanBeNull] UANodeId certificateTypeId)
        {
            Always.RequiresNotNull(application, nameof(application));
            Always.RequiresNotNull(certificateSubId, nameof(certificateSubId));

            // True only when every selected type has a certificate. A pack with no types gives
            // true, because All is true on an empty sequence.
            return GetCertificateTypeIdList(application, certificateTypeId).All(
                id => application.FindOwnCertificate(certificateSubId, id) != null
                );
        }
        /// <summary>
        /// <para>Determines whether the application's own certificate pack is present.</para>
        /// </summary>
        [Description("Determines whether the application's own certificate pack is present.")]
        [Throws(typeof(ArgumentNullException))]
        [Throws(typeof(UAException))]
        public static bool HasOwnCertificatePack([NotNull] this IEasyUAClientServerApplication application)
        {
            Always.RequiresNotNull(application, nameof(application));

            return application.HasOwnCertificatePack("");
        }

        /// <summary>
        /// <para>Determines whether the application's own certificate pack is present, specifying certificate sub-id.</para>
        /// </summary>
        [Description("Determines whether the application's own certificate pack is present, specifying certificate sub-id.")]
        [Throws(typeof(ArgumentNullException))]
        [Throws(typeof(UAException))]
        public static bool HasOwnCertificatePack([NotNull] this IEasyUAClientServerApplication application, [NotNull] string certificateSubId)
        {
            Always.RequiresNotNull(application, nameof(application));
            Always.RequiresNotNull(certificateSubId, nameof(certificateSubId));

            // A null type id checks the whole pack.
            return application.HasOwnCertificateOrCertificatePack(certificateSubId, null);
        }

        /// <summary>
        /// <para>Determines whether a non-empty password is in use for the default certificate.</para>
        /// </summary>
        [Description("Determines whether a non-empty password is in use for the default certificate.")]
        [Throws(typeof(ArgumentNullException))]
        [Throws(typeof(UAException))]
        public static bool HasPrivateKeyPassword(
            [NotNull] this IEasyUAClientServerApplication application)
        {
            // Checks the default sub-id.
            return HasPrivateKeyPassword(Always.PassThroughNonNull(application, nameof(application)), "");
        }

        /// <summary>
        /// <para>Determines whether a non-empty password is in use for the given certificate.</para>
        /// </summary>
        [Description("Determines whether a non-empty password is in use for the given certificate.")]
        [Throws(typeof(ArgumentNullException))]
        [Throws(typeof(UAException))]
        public static bool HasPrivateKeyPassword(
            [NotNull] this IEasyUAClientServerApplication application, [NotNull] string certificateSubId)
        {
            Always.RequiresNotNull(application, nameof(application));
            Always.RequiresNotNull(certificateSubId, nameof(certificateSubId));

            // Treats a strength of exactly zero as meaning there is no password.
            return application.GetPrivateKeyPasswordStrength(certificateSubId) != 0;
        }

        /// <summary>
        /// <para>Imports the own default certificate and its private key from a given file.</para>
        /// </summary>
        [Description("Imports the own default certificate and its private key from a given file.")]
        [Throws(typeof(ArgumentNullException))]
        [Throws(typeof(UAException))]
        public static void ImportOwnCertificateFromFile(
            [NotNull] this IEasyUAClientServerApplication application, [NotNull] string filePath)
        {
            Always.RequiresNotNull(application, nameof(application));
            Always.RequiresNotNull(filePath, nameof(filePath));

            // The file is expected to hold both the certificate and its private key.
            application.ImportOwnCertificateOrCertificatePackFromFile(new UAImportCertificateArguments(filePath));
        }

        /// <summary>
        /// Lists the certificate type elements for the trusted store.
        /// </summary>
        [ItemNotNull, NotNull]
        [Throws(typeof(ArgumentException))]
        [Throws(typeof(ArgumentNullException))]
        [Throws(typeof(UAException))]
        public static UACertificateTypeElementCollection ListCertificateTypeElements([NotNull] this IEasyUAClientServerApplication application,
            [CanBeNull] UAEndpointDescriptor gdsEndpointDescriptor)
        {
            // Always uses the trusted store kind.
            return Always.PassThroughNonNull(application, nameof(application)).ListCertificateTypeElements(gdsEndpointDescriptor, PkiApplicationStoreKind.Trusted);
        }

        /// <summary>
        /// <para>Synchronously obtains a new application own certificate pack from the certificate manager, and storing it for subsequent usage.</para>
        /// </summary>
        /// <remarks>
        /// <para>In cases the arguments refer to a GDS and it requires user credentials, this method will show the credentials dialog if necessary. At least the GDS must be installed locally.</para>
        /// </remarks>
        [ElementsCanBeNull, NotNull]
        [Throws(typeof(ArgumentNullException))]
        [Throws(typeof(OperationCanceledException))]
        [Throws(typeof(UAException))]
        public static UANodeIdPkiCertificateDictionary ObtainNewCertificateOrCertificatePack([NotNull] this IEasyUAClientServerApplication application,
            [NotNull] UAObtainCertificateArguments arguments)
        {
            Always.RequiresNotNull(application, nameof(application));
            Always.RequiresNotNull(arguments, nameof(arguments));

            // Passes no progress receiver.
            return application.ObtainNewCertificateOrCertificatePack(arguments, null);
        }

        /// <summary>
        /// <para>Synchronously obtains a new application own certificate pack from the certificate manager, and storing it for subsequent usage.</para>
        /// </summary>
        /// <remarks>
        /// <para>In cases the arguments refer to a GDS and it requires user credentials, this method will show the credentials dialog if necessary. At least the GDS must be installed locally.</para>
        /// </remarks>
        [ElementsCanBeNull, NotNull]
        [Throws(typeof(ArgumentNullException))]
        [Throws(typeof(OperationCanceledException))]
        [Throws(typeof(UAException))]
        public static UANodeIdPkiCertificateDictionary ObtainNewCertificateOrCertificatePack([NotNull] this IEasyUAClientServerApplication application,
            [NotNull] UAObtainCertificateArguments arguments, [CanBeNull] IProgress<string[]> progress)
        {
            Always.RequiresNotNull(application, nameof(application));
            Always.RequiresNotNull(arguments, nameof(arguments));

            // The Begin/End pair is called back to back, so this call blocks the caller until the
            // operation completes.
            var asyncResult = application.BeginObtainNewCertificateOrCertificatePack(arguments, progress);
            return application.EndObtainNewCertificateOrCertificatePack(asyncResult);
        }

        /// <summary>
        /// <para>Synchronously obtains a new application own certificate pack from the certificate manager, and storing it for subsequent usage. Can be cancelled using a <see cref="CancellationToken"/>.</para>
        /// </summary>
        /// <param name="cancellationToken">The cancellation token used to cancel the operation.</param>
        /// <returns>The new application own certificate for the application.</returns>
        /// <remarks>
        /// <para>In cases the arguments refer to a GDS and it requires user credentials, this method will show the credentials dialog if necessary. At least the GDS must be installed locally.</para>
        /// </remarks>
        [ElementsCanBeNull, NotNull]
        [Throws(typeof(ArgumentNullException))]
        [Throws(typeof(OperationCanceledException))]
        [Throws(typeof(UAException))]
        public static UANodeIdPkiCertificateDictionary ObtainNewCertificateOrCertificatePack([NotNull] this IEasyUAClientServerApplication application,
            [NotNull] UAObtainCertificateArguments arguments, [CanBeNull] IProgress<string[]> progress, CancellationToken cancellationToken)
        {
            Always.RequiresNotNull(application, nameof(application));
            Always.RequiresNotNull(arguments, nameof(arguments));

            // Begin runs before the token is registered, so the callback can only fire with a
            // valid handle.
            var asyncResult = application.BeginObtainNewCertificateOrCertificatePack(arguments, progress);

            // Cancelling the token asks the pending operation to stop; disposing the registration
            // after End keeps a late cancel from reaching a finished operation.
            using (cancellationToken.Register(() => { application.CancelObtainNewCertificateOrCertificatePack(asyncResult); }))
            {
                return application.EndObtainNewCertificateOrCertificatePack(asyncResult);
            }
        }

        /// <summary>
        /// <para>Synchronously obtains a new pack of application own certificates from a registered GDS. Determines certificate pack request parameters (certificate pack type, lifetime and distinguished subject name) automatically.</para>
        /// </summary>
        /// <remarks>
        /// <para>This method may require the credentials set for the application. If credentials are required and not set, it will provide appropriate exceptions.</para>
        /// </remarks>
        [ElementsCanBeNull, NotNull]
        [Throws(typeof(ArgumentNullException))]
        [Throws(typeof(OperationCanceledException))]
        [Throws(typeof(UAException))]
        public static UANodeIdPkiCertificateDictionary ObtainNewCertificatePack([NotNull] this IEasyUAClientServerApplication application,
            [NotNull] UAEndpointDescriptor gdsEndpointDescriptor)
        {
            Always.RequiresNotNull(application, nameof(application));
            Always.RequiresNotNull(gdsEndpointDescriptor, nameof(gdsEndpointDescriptor));

            var parameters = new UACertificateRequestParameters(gdsEndpointDescriptor);

            // Default request parameters, with no progress.
            return application.ObtainNewCertificatePack(parameters);
        }

        /// <summary>
        /// <para>Synchronously obtains a new pack of application own certificates from a registered GDS. Determines certificate pack request parameters (certificate pack type, lifetime and distinguished subject name) automatically.</para>
        /// </summary>
        /// <returns>The new application own certificate pack for the application.</returns>
        /// <remarks>
        /// <para>In cases the arguments refer to a GDS and it requires user credentials, this method will show the credentials dialog if necessary. At least the GDS must be installed locally.</para>
        /// </remarks>
        [ElementsCanBeNull, NotNull]
        [Throws(typeof(ArgumentNullException))]
        [Throws(typeof(OperationCanceledException))]
        [Throws(typeof(UAException))]
        public static UANodeIdPkiCertificateDictionary ObtainNewCertificatePack([NotNull] this IEasyUAClientServerApplication application,
            [NotNull] UAEndpointDescriptor gdsEndpointDescriptor, [CanBeNull] IProgress<string> progress)
        {
            Always.RequiresNotNull(application, nameof(application));
            Always.RequiresNotNull(gdsEndpointDescriptor, nameof(gdsEndpointDescriptor));

            var parameters = new UACertificateRequestParameters(gdsEndpointDescriptor);

            // Adapts the single-string progress receiver to the string-array form; null stays
            // null.
            var asyncResult = application.BeginObtainNewCertificatePack(parameters, progress == null ? null : progress.ToArrayOfStringProgress());
            return application.EndObtainNewCertificateOrCertificatePack(asyncResult);
        }

        /// <summary>
        /// <para>Synchronously obtains a new pack of application own certificates from a registered GDS. Determines certificate pack request parameters (certificate pack type, lifetime and distinguished subject name) automatically.</para>
        /// </summary>
        /// <returns>The new application own certificate pack for the application.</returns>
        /// <remarks>
        /// <para>In cases the arguments refer to a GDS and it requires user credentials, this method will show the credentials dialog if necessary. At least the GDS must be installed locally.</para>
        /// </remarks>
        [ElementsCanBeNull, NotNull]
        [Throws(typeof(ArgumentNullException))]
        [Throws(typeof(OperationCanceledException))]
        [Throws(typeof(UAException))]
        public static UANodeIdPkiCertificateDictionary ObtainNewCertificatePack([NotNull] this IEasyUAClientServerApplication application,
            [NotNull] UAEndpointDescriptor gdsEndpointDescriptor, [CanBeNull] IProgress<string[]> progress)
        {
            Always.RequiresNotNull(application, nameof(application));
            Always.RequiresNotNull(gdsEndpointDescriptor, nameof(gdsEndpointDescriptor));

            var parameters = new UACertificateRequestParameters(gdsEndpointDescriptor);

            // Blocks until the request completes.
            var asyncResult = application.BeginObtainNewCertificatePack(parameters, progress);
            return application.EndObtainNewCertificateOrCertificatePack(asyncResult);
        }

        /// <summary>
        /// <para>Synchronously obtains a new application own certificate pack from the certificate manager, and stores it for subsequent usage.</para>
        /// </summary>
        /// <remarks>
        /// <para>This method may require the credentials set for the application. If credentials are required and not set, it will provide appropriate exceptions.</para>
        /// </remarks>
        [Description("Obtains a new application own certificate pack from the certificate manager, and stores it for subsequent usage.")]
        [ElementsCanBeNull, NotNull]
        [Throws(typeof(ArgumentNullException))]
        [Throws(typeof(OperationCanceledException))]
        [Throws(typeof(UAException))]
        public static UANodeIdPkiCertificateDictionary ObtainNewCertificatePack([NotNull] this IEasyUAClientServerApplication application,
            [NotNull] UACertificateRequestParameters parameters)
        {
            Always.RequiresNotNull(application, nameof(application));
            Always.RequiresNotNull(parameters, nameof(parameters));

            // Blocks until the request completes.
            var asyncResult = application.BeginObtainNewCertificatePack(parameters);
            return application.EndObtainNewCertificateOrCertificatePack(asyncResult);
        }

        /// <summary>
        /// <para>Synchronously obtains a new application own certificate pack from the certificate manager, and stores it for subsequent usage.</para>
        /// </summary>
        /// <returns>The new application own certificate for the application.</returns>
        /// <remarks>
        /// <para>In cases the arguments refer to a GDS and it requires user credentials, this method will show the credentials dialog if necessary. At least the GDS must be installed locally.</para>
        /// </remarks>
        [ElementsCanBeNull, NotNull]
        [Throws(typeof(ArgumentNullException))]
        [Throws(typeof(OperationCanceledException))]
        [Throws(typeof(UAException))]
        public static UANodeIdPkiCertificateDictionary ObtainNewCertificatePack([NotNull] this IEasyUAClientServerApplication application,
            [NotNull] UACertificateRequestParameters parameters, [CanBeNull] IProgress<string[]> progress)
        {
            Always.RequiresNotNull(application, nameof(application));
            Always.RequiresNotNull(parameters, nameof(parameters));

            // Blocks until the request completes.
            var asyncResult = application.BeginObtainNewCertificatePack(parameters, progress);
            return application.EndObtainNewCertificateOrCertificatePack(asyncResult);
        }

        /// <summary>
        /// <para>Asynchronously obtains a new application own certificate pack from the certificate manager, and storing it for subsequent usage.</para>
        /// </summary>
        /// <returns>
        /// Task whose result is the new application own certificate pack for the application.
        /// </returns>
        /// <remarks>
        /// <para>In cases the arguments refer to a GDS and it requires user credentials, this method will show the credentials dialog if necessary. At least the GDS must be installed locally.</para>
        /// </remarks>
        [NotNull]
        [Throws(typeof(ArgumentNullException))]
        public static Task<UANodeIdPkiCertificateDictionary> ObtainNewCertificateOrCertificatePackAsync(
            [NotNull] this IEasyUAClientServerApplication application, [NotNull] UAObtainCertificateArguments arguments)
        {
            Always.RequiresNotNull(application, nameof(application));
            Always.RequiresNotNull(arguments, nameof(arguments));

            // Passes no progress receiver.
            return application.ObtainNewCertificateOrCertificatePackAsync(arguments, null);
        }

        /// <summary>
        /// <para>Asynchronously obtains a new application own certificate pack from the certificate manager, and storing it for subsequent usage.</para>
        /// </summary>
        /// <returns>
        /// Task whose result is the new application own certificate pack for the application.
        /// </returns>
        /// <remarks>
        /// <para>In cases the arguments refer to a GDS and it requires user credentials, this method will show the credentials dialog if necessary. At least the GDS must be installed locally.</para>
        /// </remarks>
        [NotNull]
        [Throws(typeof(ArgumentNullException))]
        public static Task<UANodeIdPkiCertificateDictionary> ObtainNewCertificateOrCertificatePackAsync(
            [NotNull] this IEasyUAClientServerApplication application, [NotNull] UAObtainCertificateArguments arguments, [CanBeNull] IProgress<string[]> progress)
        {
            Always.RequiresNotNull(application, nameof(application));
            Always.RequiresNotNull(arguments, nameof(arguments));

            // Wraps the Begin/End pair in a task; the task completes when the End call returns or
            // throws.
            return Task<UANodeIdPkiCertificateDictionary>.Factory.FromAsync(
                (callback, state) => application.BeginObtainNewCertificateOrCertificatePack(arguments, callback, state, progress),
                application.EndObtainNewCertificateOrCertificatePack,
                null);
        }

        /// <summary>
        /// <para>Asynchronously obtains a new application own certificate pack from the certificate manager, and storing it for subsequent usage. Can be cancelled using a <see cref="CancellationToken"/>.</para>
        /// </summary>
        /// <returns>
        /// Task whose result is the new application own certificate pack for the application.
        /// </returns>
        /// <remarks>
        /// <para>In cases the arguments refer to a GDS and it requires user credentials, this method will show the credentials dialog if necessary. At least the GDS must be installed locally.</para>
        /// </remarks>
        [NotNull]
        [Throws(typeof(ArgumentNullException))]
        public static Task<UANodeIdPkiCertificateDictionary> ObtainNewCertificateOrCertificatePackAsync(
            [NotNull] this IEasyUAClientServerApplication application, [NotNull] UAObtainCertificateArguments arguments, [CanBeNull] IProgress<string[]> progress, CancellationToken cancellationToken)
        {
            Always.RequiresNotNull(application, nameof(application));
            Always.RequiresNotNull(arguments, nameof(arguments));

            // A default registration is a harmless no-op to dispose, in case End runs before a
            // real one is assigned.
            var cancellationTokenRegistration = new CancellationTokenRegistration();

            return Task<UANodeIdPkiCertificateDictionary>.Factory.FromAsync(
                (callback, state) =>
                {
                    var result = application.BeginObtainNewCertificateOrCertificatePack(arguments, callback, state, progress);
                    // The token can be registered only once the handle exists, because cancelling
                    // needs that handle.
                    cancellationTokenRegistration = cancellationToken.Register(() => { application.CancelObtainNewCertificateOrCertificatePack(result); });
                    return result;
                },
                (result) =>
                {
                    try
                    {
                        return application.EndObtainNewCertificateOrCertificatePack(result);
                    }
                    finally
                    {
                        // Always unregistered after End, even on failure, so a later cancel cannot
                        // reach the finished operation.
                        cancellationTokenRegistration.Dispose();
                    }
                },
                null);
        }

        /// <summary>
        /// Asynchronously obtains a pack using request parameters derived from the GDS endpoint
        /// alone.
        /// </summary>
        [NotNull]
        [Throws(typeof(ArgumentNullException))]
        public static Task<UANodeIdPkiCertificateDictionary> ObtainNewCertificatePackAsync(
            [NotNull] this IEasyUAClientServerApplication application, [NotNull] UAEndpointDescriptor gdsEndpointDescriptor)
        {
            Always.RequiresNotNull(application, nameof(application));
            Always.RequiresNotNull(gdsEndpointDescriptor, nameof(gdsEndpointDescriptor));

            var parameters = new UACertificateRequestParameters(gdsEndpointDescriptor);

            return application.ObtainNewCertificatePackAsync(parameters);
        }

        /// <summary>
        /// Asynchronously obtains a pack with the given request parameters and no progress
        /// reporting.
        /// </summary>
        [NotNull]
        [Throws(typeof(ArgumentNullException))]
        public static Task<UANodeIdPkiCertificateDictionary> ObtainNewCertificatePackAsync(
            [NotNull] this IEasyUAClientServerApplication application, [NotNull] UACertificateRequestParameters parameters)
        {
            Always.RequiresNotNull(application, nameof(application));
            Always.RequiresNotNull(parameters, nameof(parameters));

            return application.ObtainNewCertificateOrCertificatePackAsync(new UAObtainCertificateArguments(parameters), null);
        }

        /// <summary>
        /// Adapts single-string progress to the string-array form; null stays null.
        /// </summary>
        [NotNull]
        [Throws(typeof(ArgumentNullException))]
        public static Task<UANodeIdPkiCertificateDictionary> ObtainNewCertificatePackAsync(
            [NotNull] this IEasyUAClientServerApplication application,
            [NotNull] UAEndpointDescriptor gdsEndpointDescriptor, [CanBeNull] IProgress<string> progress)
        {
            Always.RequiresNotNull(application, nameof(application));
            Always.RequiresNotNull(gdsEndpointDescriptor, nameof(gdsEndpointDescriptor));

            return application.ObtainNewCertificatePackAsync(gdsEndpointDescriptor, progress == null ? null : progress.ToArrayOfStringProgress());
        }

        /// <summary>
        /// Derives default request parameters from the GDS endpoint.
        /// </summary>
        [NotNull]
        [Throws(typeof(ArgumentNullException))]
        public static Task<UANodeIdPkiCertificateDictionary> ObtainNewCertificatePackAsync(
            [NotNull] this IEasyUAClientServerApplication application,
            [NotNull] UAEndpointDescriptor gdsEndpointDescriptor, [CanBeNull] IProgress<string[]> progress)
        {
            Always.RequiresNotNull(application, nameof(application));
            Always.RequiresNotNull(gdsEndpointDescriptor, nameof(gdsEndpointDescriptor));

            var parameters = new UACertificateRequestParameters(gdsEndpointDescriptor);

            return application.ObtainNewCertificatePackAsync(parameters, progress);
        }

        /// <summary>
        /// Wraps the parameters as general obtain arguments.
        /// </summary>
        [NotNull]
        [Throws(typeof(ArgumentNullException))]
        public static Task<UANodeIdPkiCertificateDictionary> ObtainNewCertificatePackAsync(
            [NotNull] this IEasyUAClientServerApplication application, [NotNull] UACertificateRequestParameters parameters, [CanBeNull] IProgress<string[]> progress)
        {
            Always.RequiresNotNull(application, nameof(application));
            Always.RequiresNotNull(parameters, nameof(parameters));

            return application.ObtainNewCertificateOrCertificatePackAsync(new UAObtainCertificateArguments(parameters), progress);
        }

        /// <summary>
        /// <para>Protects the default certificate and its private key so that it is accessible only using a given password.</para>
        /// </summary>
        /// <param name="newPrivateKeyPassword">
        /// The new password with which to protect the private key.
        /// Cannot be null nor empty.
        /// </param>
        [Throws(typeof(ArgumentException))]
        [Throws(typeof(ArgumentNullException))]
        [Throws(typeof(UAException))]
        public static void ProtectOwnCertificateOrCertificatePack(
            [NotNull] this IEasyUAClientServerApplication application, [CanBeNull] UANodeId certificateTypeId, [NotNull] string newPrivateKeyPassword)
        {
            Always.RequiresNotNull(application, nameof(application));
            Always.RequiresNotNull(newPrivateKeyPassword, nameof(newPrivateKeyPassword));
            // An empty password would mean unprotecting, so it is rejected here; the Unprotect
            // methods are the way to do that.
            Always.Requires(!string.IsNullOrEmpty(newPrivateKeyPassword), nameof(newPrivateKeyPassword));

            // Applies to the default sub-id.
            application.ProtectOwnCertificateOrCertificatePack("", certificateTypeId, newPrivateKeyPassword);
        }

        /// <summary>
        /// <para>Protects the default certificate and its private key so that it is accessible only using a given password.</para>
        /// </summary>
        [Throws(typeof(ArgumentException))]
        [Throws(typeof(ArgumentNullException))]
        [Throws(typeof(UAException))]
        public static void ProtectOwnCertificateOrCertificatePack(
            [NotNull] this IEasyUAClientServerApplication application, [NotNull] string certificateSubId, [CanBeNull] UANodeId certificateTypeId, [NotNull] string newPrivateKeyPassword)
        {
            Always.RequiresNotNull(application, nameof(application));
            Always.RequiresNotNull(certificateSubId, nameof(certificateSubId));
            Always.RequiresNotNull(newPrivateKeyPassword, nameof(newPrivateKeyPassword));
            // Rejected because an empty password is how unprotecting is requested from the shared
            // call below.
            Always.Requires(!string.IsNullOrEmpty(newPrivateKeyPassword), nameof(newPrivateKeyPassword));

            // Protect and unprotect share one operation, and the password chooses between them.
            application.ProtectOrUnprotectOwnCertificateOrCertificatePack(certificateSubId, certificateTypeId, newPrivateKeyPassword);
        }

        /// <summary>
        /// <para>Protects the default certificate and its private key so that it is accessible only using a given password.</para>
        /// </summary>
        [Throws(typeof(ArgumentException))]
        [Throws(typeof(ArgumentNullException))]
        [Throws(typeof(UAException))]
        public static void ProtectOwnCertificatePack(
            [NotNull] this IEasyUAClientServerApplication application, [NotNull] string newPrivateKeyPassword)
        {
            Always.RequiresNotNull(application, nameof(application));
            Always.RequiresNotNull(newPrivateKeyPassword, nameof(newPrivateKeyPassword));
            // An empty password is reserved for unprotecting.
            Always.Requires(!string.IsNullOrEmpty(newPrivateKeyPassword), nameof(newPrivateKeyPassword));

            application.ProtectOwnCertificatePack("", newPrivateKeyPassword);
        }

        /// <summary>
        /// <para>Protects the default certificate and its private key so that it is accessible only using a given password.</para>
        /// </summary>
        [Throws(typeof(ArgumentException))]
        [Throws(typeof(ArgumentNullException))]
        [Throws(typeof(UAException))]
        public static void ProtectOwnCertificatePack(
            [NotNull] this IEasyUAClientServerApplication application, [NotNull] string certificateSubId, [NotNull] string newPrivateKeyPassword)
        {
            Always.RequiresNotNull(application, nameof(application));
            Always.RequiresNotNull(certificateSubId, nameof(certificateSubId));
            Always.RequiresNotNull(newPrivateKeyPassword, nameof(newPrivateKeyPassword));
            Always.Requires(!string.IsNullOrEmpty(newPrivateKeyPassword), nameof(newPrivateKeyPassword));

            // A null type id applies to the whole pack.
            application.ProtectOrUnprotectOwnCertificateOrCertificatePack(certificateSubId, null, newPrivateKeyPassword);
        }

        /// <summary>
        /// <para>Retrieves the current trust lists for the application from the certificate manager, and refreshes own certificate stores accordingly.</para>
        /// </summary>
        /// <param name="application">The application.</param>
        /// <param name="gdsEndpointDescriptor">The endpoint descriptor for the GDS certificate manager.</param>
        /// <returns>The result of the trust list refresh, reflecting the trust lists received from the certificate manager.</returns>
        [Description("Retrieves the current trust lists for the application from the certificate manager, and refreshes own certificate stores accordingly.")]
        [Throws(typeof(ArgumentNullException))]
        [Throws(typeof(UAException))]
        public static UATrustListMasks RefreshTrustLists([NotNull] this IEasyUAClientServerApplication application,
            [NotNull] UAEndpointDescriptor gdsEndpointDescriptor)
        {
            // Passes true as the second argument of the two-argument overload.
            return Always.PassThroughNonNull(application, nameof(application)).RefreshTrustLists(Always.PassThroughNonNull(gdsEndpointDescriptor, nameof(gdsEndpointDescriptor)), true);
        }

        /// <summary>
        /// <para>Removes the own certificate pack the application is currently configured to use.</para>
        /// </summary>
        [Description("Removes the own certificate pack the application is currently configured to use.")]
        [Throws(typeof(ArgumentNullException))]
        [Throws(typeof(UAException))]
        public static void RemoveOwnCertificatePack([NotNull] this IEasyUAClientServerApplication application)
        {
            // True makes removal fail if there is no pack to remove.
            Always.PassThroughNonNull(application, nameof(application)).RemoveOwnCertificatePack(true);
        }

        /// <summary>
        /// <para>Removes the own certificate pack the application is currently configured to use.</para>
        /// </summary>
        [Description("Removes the own certificate pack the application is currently configured to use.")]
        [Throws(typeof(ArgumentNullException))]
        [Throws(typeof(UAException))]
        public static bool RemoveOwnCertificatePack([NotNull] this IEasyUAClientServerApplication application, bool mustExist)
        {
            // Removes the whole pack for the default sub-id; true is returned when the count
            // removed is non-zero.
            return Always.PassThroughNonNull(application, nameof(application)).RemoveOwnCertificatesOrCertificatePack("", null, mustExist, true) != 0;
        }

        /// <summary>
        /// <para>Sets the password used to access the private key for the default certificate.</para>
        /// </summary>
        [Description("Sets the password used to access the private key for given certificate.")]
        [Throws(typeof(ArgumentNullException))]
        [Throws(typeof(UAException))]
        public static void SetPrivateKeyPassword(
            [NotNull] this IEasyUAClientServerApplication application, [NotNull] string privateKeyPassword)
        {
            Always.RequiresNotNull(application, nameof(application));
            Always.RequiresNotNull(privateKeyPassword, nameof(privateKeyPassword));

            // Sets the password for the default sub-id.
            application.SetPrivateKeyPassword("", privateKeyPassword);
        }

        /// <summary>
        /// <para>Unprotects the private key of the given certificate, or certificate pack.</para>
        /// </summary>
        [Description("Unprotects the private key of the given certificate, or certificate pack.")]
        [Throws(typeof(ArgumentException))]
        [Throws(typeof(ArgumentNullException))]
        [Throws(typeof(UAException))]
        public static void UnprotectOwnCertificateOrCertificatePack(
            [NotNull] this IEasyUAClientServerApplication application, [CanBeNull] UANodeId certificateTypeId)
        {
            Always.RequiresNotNull(application, nameof(application));

            // Applies to the default sub-id.
            application.UnprotectOwnCertificateOrCertificatePack("", certificateTypeId);
        }

        /// <summary>
        /// <para>Unprotects the private key of the given certificate, or certificate pack.</para>
        /// </summary>
        [Throws(typeof(ArgumentNullException))]
        [Throws(typeof(UAException))]
        public static void UnprotectOwnCertificateOrCertificatePack(
            [NotNull] this IEasyUAClientServerApplication application, [NotNull] string certificateSubId, [CanBeNull] UANodeId certificateTypeId)
        {
            Always.RequiresNotNull(application, nameof(application));
            Always.RequiresNotNull(certificateSubId, nameof(certificateSubId));

            // The empty password is what tells the shared operation to remove protection.
            application.ProtectOrUnprotectOwnCertificateOrCertificatePack(certificateSubId, certificateTypeId, "");
        }

        /// <summary>
        /// <para>Unprotects the own certificate pack.</para>
        /// </summary>
        [Throws(typeof(ArgumentNullException))]
        [Throws(typeof(UAException))]
        public static void UnprotectOwnCertificatePack([NotNull] this IEasyUAClientServerApplication application)
        {
            Always.RequiresNotNull(application, nameof(application));

            // Applies to the default sub-id.
            application.UnprotectOwnCertificatePack("");
        }

        /// <summary>
        /// <para>Unprotects the own certificate pack.</para>
        /// </summary>
        [Throws(typeof(ArgumentNullException))]
        [Throws(typeof(UAException))]
        public static void UnprotectOwnCertificatePack([NotNull] this IEasyUAClientServerApplication application, [NotNull] string certificateSubId)
        {
            Always.RequiresNotNull(application, nameof(application));
            Always.RequiresNotNull(certificateSubId, nameof(certificateSubId));

            // A null type id applies to the whole pack.
            application.UnprotectOwnCertificateOrCertificatePack(certificateSubId, null);
        }

        /// <summary>
        /// <para>Validates the own certificate pack the application is currently configured to use.</para>
        /// </summary>
        [Description("Validates the own certificate pack the application is currently configured to use.")]
        [Throws(typeof(ArgumentNullException))]
        [Throws(typeof(UAException))]
        public static void ValidateOwnCertificatePack([NotNull] this IEasyUAClientServerApplication application)
        {
            // Validates the default sub-id.
            Always.PassThroughNonNull(application, nameof(application)).ValidateOwnCertificatePack("");
        }

        /// <summary>
        /// Validates every certificate in the pack for the given sub-id.
        /// </summary>
        [Throws(typeof(ArgumentNullException))]
        [Throws(typeof(UAException))]
        public static void ValidateOwnCertificatePack([NotNull] this IEasyUAClientServerApplication application, [NotNull] string certificateSubId)
        {
            Always.RequiresNotNull(application, nameof(application));
            Always.RequiresNotNull(certificateSubId, nameof(certificateSubId));

            // The arguments carry only the sub-id.
            application.ValidateOwnCertificateOrCertificatePack(new UAValidateCertificateArguments(certificateSubId));
        }
    }


}
