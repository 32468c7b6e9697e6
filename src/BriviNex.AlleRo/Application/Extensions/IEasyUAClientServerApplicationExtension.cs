/*
 * Extension methods for IEasyUAClientServerApplication that fill in defaults and forward to a
 * fuller overload, so each family of calls ends in a few core operations on the interface.
 * Pack-wide methods resolve a type id to a list with GetCertificateTypeIdList, handle each type in
 * turn, collect the UAException for each failed type, and throw them as one aggregate. The file
 * export methods check the path, open a FileStream with FileMode.Create, pass the stream to the
 * matching interface export, and dispose it in a finally block. Every obtain call goes through the
 * Begin/End pair: synchronous overloads call End directly, and Async overloads wrap the pair with
 * Task.Factory.FromAsync. Where a token is supplied, cancellation calls
 * CancelObtainNewCertificateOrCertificatePack on the pending async result.
 */
#pragma warning disable 1591

using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using System.Runtime.Serialization;
using System.ServiceModel;
using System.Threading;
using System.Threading.Tasks;
using JetBrains.Annotations;
using Opc.Ua;
using BriviNex.BaseLib;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Collections.Generic.Internal.Extensions;
using BriviNex.BaseLib.Collections.Specialized;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Extensions.Internal;
using BriviNex.BaseLib.IO.Utilities;
using BriviNex.BaseLib.OperationModel;
using BriviNex.BaseLib.OperationModel.Generic;
using BriviNex.BaseLib.Portable;
using BriviNex.BaseLib.Runtime.Serialization.Extensions;
using BriviNex.BaseLib.Security.Cryptography.PkiCertificates;
using BriviNex.BaseLib.Utilities.Internal;
using BriviNex.EasyOpc.UA.AddressSpace;
using BriviNex.EasyOpc.UA.Application.Implementation;
using BriviNex.EasyOpc.UA.Discovery;
using BriviNex.EasyOpc.UA.Gds;
using BriviNex.EasyOpc.UA.OperationModel;

namespace BriviNex.EasyOpc.UA.Application.Extensions
{
    /// <summary>
    /// Provides a set of <b>static</b> (<b>Shared</b> in Visual Basic) methods that operate
    /// on the <see cref="IEasyUAClientServerApplication"/> interface.
    /// </summary>
    [ComVisible(false)]
    [ExceptionContractAnnotation(true)]
    [ExceptionContractVerification(true)]
    public static class IEasyUAClientServerApplicationExtension
    {
        // == AssureOwnCertificateOrCertificatePack ==
        [Description("Assures presence and validity of the own certificate or certificate pack the application is currently configured to use.")]
        [Throws(typeof(ArgumentNullException))]
        [Throws(typeof(UAException))]
        public static bool AssureOwnCertificateOrCertificatePack(
            [NotNull] this IEasyUAClientServerApplication application,
            [NotNull] UAAssureCertificateArguments assureCertificateArguments)
        {
            // Both checks run before the type list is built and before events are locked, so a
            // null argument fails without touching any certificate store or event state.
            Always.RequiresNotNull(application);
            Always.RequiresNotNull(assureCertificateArguments);

            // The type id in the arguments decides the scope. Null means the whole pack, and a
            // null node id means only the default certificate type.
            var certificateTypeIdList = application.GetCertificateTypeIdList(assureCertificateArguments.CertificateTypeId);
            // The list is created only on the first failure. A null list after the loop therefore
            // means that no type failed.
            List<Exception>? exceptions = null;
            // The per-type results are combined with OR. The flag starts false, so an empty type
            // list returns false without creating anything.
            var certificateCreated = false;
            try
            {
                // Events stay locked while the whole list is processed. The finally block below
                // always unlocks them, even when a type fails with an exception other than
                // UAException.
                application.LockEvents();
                // For example, with a pack of two types where the first exists and the second is
                // missing, the first pass leaves certificateCreated false and the second sets it
                // true. The method returns true if nothing threw.
                foreach (var certificateTypeId in certificateTypeIdList)
                {
                    // This is reset on every pass and is written only inside the lambda when
                    // AssureOwnCertificate returns. A type that throws therefore leaves it false,
                    // and the flag cannot carry over from an earlier type.
                    var currentCertificateCreated = false;
                    // Each type is handled on its own copy of the arguments, with only the type id
                    // changed. A UAException for one type is recorded and does not stop the
                    // remaining types from being assured.
                    var operationResult = OperationResult.PerformOperation<UAException>(() =>
                        currentCertificateCreated = application.AssureOwnCertificate(
                            new UAAssureCertificateArguments(assureCertificateArguments)
                            {
                                CertificateTypeId = certificateTypeId
                            }));
                    // A failed type takes the first branch only. Its partial work is not rolled
                    // back, and the loop moves on to the next type.
                    if (!operationResult.Succeeded)
                    {
                        exceptions ??= new List<Exception>();
                        // This records the exception caught for this type by PerformOperation. The
                        // list keeps the order of the type list.
                        exceptions.Add(operationResult.Exception);
                    }
                    else if (currentCertificateCreated)
                        certificateCreated = true;
                }
            }
            finally
            {
                // The unlock runs before the aggregate exception below is built, so a caller that
                // catches it finds events already unlocked.
                application.UnlockEvents();
            }
            // If any type failed, all collected failures are thrown together as one aggregate.
            // This happens even when other types were created in the same call, so the true result
            // is not returned in that case.
            if (exceptions != null)
                throw UAException.Create(AggregateExceptionUtilities.Create(exceptions, "BriviNex.{C3090DF1}"));
            // The result is true when at least one certificate type had to be created, and false
            // when all were already present.
            return certificateCreated;
        }

        // == AssureOwnCertificatePack ==
        [Description("Assures presence of the own certificate pack the application is currently configured to use.")]
        [Throws(typeof(ArgumentNullException))]
        [Throws(typeof(UAException))]
        public static bool AssureOwnCertificatePack(
            [NotNull] this IEasyUAClientServerApplication application)
        {
            // The parameterless overload goes through the sub-id overload, which builds the assure
            // arguments.
            Always.RequiresNotNull(application);

            // The empty sub-id is passed unchanged down the chain.
            return application.AssureOwnCertificatePack("");
        }

        // == AssureOwnCertificatePack ==
        [Description("Assures presence of the own certificate pack the application is currently configured to use, specifying the sub-id of the certificate.")]
        [Throws(typeof(ArgumentNullException))]
        [Throws(typeof(UAException))]
        public static bool AssureOwnCertificatePack(
            [NotNull] this IEasyUAClientServerApplication application,
            [NotNull] string certificateSubId)
        {
            // Both values are checked here, because the sub-id is used only after it has been
            // placed in the arguments object.
            Always.RequiresNotNull(application);
            Always.RequiresNotNull(certificateSubId);

            // Failures come back as the aggregate UAException from
            // AssureOwnCertificateOrCertificatePack, not as a single exception for one type.
            return application.AssureOwnCertificateOrCertificatePack(new UAAssureCertificateArguments(certificateSubId));
        }

        // == AssureOwnTrustedPeersCertificatePack ==
        [Throws(typeof(ArgumentNullException))]
        [Throws(typeof(UAException))]
        public static void AssureOwnTrustedPeersCertificatePack(
            [NotNull] this IEasyUAClientServerApplication application,
            [NotNull] string certificateSubId)
        {
            // The sub-id is checked here because the trusted-peers routine receives it directly.
            Always.RequiresNotNull(application);
            Always.RequiresNotNull(certificateSubId);

            // A null type id covers every certificate type in the pack.
            application.AssureOwnTrustedPeersCertificateOrCertificatePack(certificateSubId, null);
        }

        // == AssureOwnTrustedPeersCertificatePack ==
        [Throws(typeof(ArgumentNullException))]
        [Throws(typeof(UAException))]
        public static void AssureOwnTrustedPeersCertificatePack(
            [NotNull] this IEasyUAClientServerApplication application)
        {
            // The parameterless overload forwards an empty sub-id to the overload above.
            Always.RequiresNotNull(application);

            application.AssureOwnTrustedPeersCertificatePack("");
        }

        // == BeginObtainNewCertificateOrCertificatePack ==
        [NotNull]
        [Throws(typeof(ArgumentNullException))]
        public static IAsyncResult BeginObtainNewCertificateOrCertificatePack(
            [NotNull] this IEasyUAClientServerApplication application,
            [NotNull] UAObtainCertificateArguments arguments)
        {
            // The chain continues through the progress overload and ends in the four-argument
            // Begin method on the interface.
            Always.RequiresNotNull(application);
            Always.RequiresNotNull(arguments);

            // A null progress reporter is passed, so no progress strings are reported for this
            // call.
            return application.BeginObtainNewCertificateOrCertificatePack(arguments, null);
        }

        // == BeginObtainNewCertificateOrCertificatePack ==
        [NotNull]
        [Throws(typeof(ArgumentNullException))]
        public static IAsyncResult BeginObtainNewCertificateOrCertificatePack(
            [NotNull] this IEasyUAClientServerApplication application,
            [NotNull] UAObtainCertificateArguments arguments,
            [CanBeNull] IProgress<string[]>? progress)
        {
            // Only the application and arguments are required. Progress may be null.
            Always.RequiresNotNull(application);
            Always.RequiresNotNull(arguments);

            // Callback and state are null, so completion can be seen only through the returned
            // IAsyncResult, usually by passing it to EndObtainNewCertificateOrCertificatePack.
            return application.BeginObtainNewCertificateOrCertificatePack(arguments, null, null, progress);
        }

        // == BeginObtainNewCertificatePack ==
        [NotNull]
        [Throws(typeof(ArgumentNullException))]
        public static IAsyncResult BeginObtainNewCertificatePack(
            [NotNull] this IEasyUAClientServerApplication application,
            [NotNull] UAEndpointDescriptor gdsEndpointDescriptor)
        {
            // The GDS endpoint is the only required input for this overload.
            Always.RequiresNotNull(application);
            Always.RequiresNotNull(gdsEndpointDescriptor);

            // Request parameters are built from the endpoint descriptor and handed to the
            // parameters overload, which adds null callback and state.
            return application.BeginObtainNewCertificatePack(new UACertificateRequestParameters(gdsEndpointDescriptor));
        }

        // == BeginObtainNewCertificatePack ==
        [NotNull]
        [Throws(typeof(ArgumentNullException))]
        public static IAsyncResult BeginObtainNewCertificatePack(
            [NotNull] this IEasyUAClientServerApplication application,
            [NotNull] UACertificateRequestParameters parameters)
        {
            // The parameters object is checked before it is passed down.
            Always.RequiresNotNull(application);
            Always.RequiresNotNull(parameters);

            // Null callback and state continue the chain to the four-argument overload.
            return application.BeginObtainNewCertificatePack(parameters, null, null);
        }

        // == BeginObtainNewCertificatePack ==
        [NotNull]
        [Throws(typeof(ArgumentNullException))]
        public static IAsyncResult BeginObtainNewCertificatePack(
            [NotNull] this IEasyUAClientServerApplication application,
            [NotNull] UACertificateRequestParameters parameters,
            [CanBeNull] AsyncCallback? asyncCallback,
            [CanBeNull] object? state)
        {
            // The callback and state are optional. Only the application and parameters are
            // checked.
            Always.RequiresNotNull(application);
            Always.RequiresNotNull(parameters);

            // A null progress reporter is added, and every BeginObtainNewCertificatePack overload
            // in this class ends at the five-argument form below.
            return application.BeginObtainNewCertificatePack(parameters, asyncCallback, state, null);
        }

        // == BeginObtainNewCertificatePack ==
        [NotNull]
        [Throws(typeof(ArgumentNullException))]
        public static IAsyncResult BeginObtainNewCertificatePack(
            [NotNull] this IEasyUAClientServerApplication application,
            [NotNull] UACertificateRequestParameters parameters,
            [CanBeNull] AsyncCallback? asyncCallback,
            [CanBeNull] object? state,
            [CanBeNull] IProgress<string[]>? progress)
        {
            // This is the last pack-specific step before the shared Begin method.
            Always.RequiresNotNull(application);
            Always.RequiresNotNull(parameters);

            // The parameters are wrapped in UAObtainCertificateArguments. Pack requests and
            // requests given as arguments therefore use the same Begin method and the same End
            // method.
            return application.BeginObtainNewCertificateOrCertificatePack(new UAObtainCertificateArguments(parameters), asyncCallback, state, progress);
        }

        // == BeginObtainNewCertificatePack ==
        [NotNull]
        [Throws(typeof(ArgumentNullException))]
        public static IAsyncResult BeginObtainNewCertificatePack(
            [NotNull] this IEasyUAClientServerApplication application,
            [NotNull] UACertificateRequestParameters parameters,
            [CanBeNull] IProgress<string[]>? progress)
        {
            // The progress reporter may be null and is passed on unchanged.
            Always.RequiresNotNull(application);
            Always.RequiresNotNull(parameters);

            // This joins the five-argument overload with null callback and state, so the only
            // difference from the parameters-only overload is the progress reporter.
            return application.BeginObtainNewCertificatePack(parameters, null, null, progress);
        }

        // == CreateOwnCertificatePack ==
        [Description("Creates the own application certificate pack. The certificate pack must not currently exist.")]
        [Throws(typeof(ArgumentNullException))]
        [Throws(typeof(UAException))]
        public static void CreateOwnCertificatePack(
            [NotNull] this IEasyUAClientServerApplication application)
        {
            // mustNotExist is true, so creation fails if the pack already exists.
            application.PassThroughNonNull(nameof(application)).CreateOwnCertificatePack(true);
        }

        // == CreateOwnCertificatePack ==
        [Description("Creates the own application certificate pack, specifying whether the certificate must not currently exist.")]
        [Throws(typeof(ArgumentNullException))]
        [Throws(typeof(UAException))]
        public static void CreateOwnCertificatePack(
            [NotNull] this IEasyUAClientServerApplication application,
            bool mustNotExist)
        {
            // The mustNotExist flag is passed unchanged, together with an empty sub-id, to the
            // three-argument overload.
            application.PassThroughNonNull(nameof(application)).CreateOwnCertificatePack("", mustNotExist);
        }

        // == CreateOwnCertificatePack ==
        [Description("Creates the own application certificate pack, specifying the certificate sub-id, and whether the certificate must not currently exist.")]
        [Throws(typeof(ArgumentNullException))]
        [Throws(typeof(UAException))]
        public static void CreateOwnCertificatePack(
            [NotNull] this IEasyUAClientServerApplication application,
            [NotNull] string certificateSubId,
            bool mustNotExist)
        {
            // The application is checked first, so a null application is reported even when the
            // sub-id is also null.
            var application2 = application.PassThroughNonNull(nameof(application));
            // Only the sub-id and mustNotExist are set explicitly. All other settings keep the
            // values the arguments constructor gives them.
            var arguments = new UACreateCertificateArguments();
            // The sub-id is checked for null here, because it is used only through the arguments
            // object.
            arguments.CertificateSubId = certificateSubId.PassThroughNonNull(nameof(certificateSubId));
            // When this is true the creation routine is told that an existing certificate counts
            // as a failure. When false, creation may go ahead over an existing one.
            arguments.MustNotExist = mustNotExist;
            // Creation goes through the interface method that serves both single certificates and
            // packs.
            application2.CreateOwnCertificateOrCertificatePack(arguments);
        }

        // == ExportApplicationConfigurationToFile ==
        [Throws(typeof(ArgumentNullException))]
        [Throws(typeof(UAException))]
        public static void ExportApplicationConfigurationToFile(
            [NotNull] this IEasyUAClientServerApplication application,
            [NotNull] string filePath)
        {
            // The null checks come before the path check. A null path raises
            // ArgumentNullException, and an invalid non-null path raises UAException.
            Always.RequiresNotNull(application);
            Always.RequiresNotNull(filePath);

            // The path is checked before any file is opened, so an invalid path never creates or
            // truncates a file.
            if (!PathUtilities.IsValidPath(filePath))
            {

                // The message quotes the rejected path. The error id is distinct from those of the
                // other export methods, so this case can be told apart.
                throw UAException.Create(new CustomException(
                    $"The path \"{filePath}\" to application configuration export file is not valid.")
                    .SetErrorId("BriviNex.{C1FCBAE4}"));
            }

            // The stream is opened with FileMode.Create, so an existing file is truncated. It is
            // disposed in the finally block even when the export throws, which can leave a partly
            // written file.
            FileStream? fileStream = null;
            // If TryOpen fails, fileStream is left null, and the null-conditional dispose in
            // finally then has nothing to close.
            try
            {
                // An open failure is returned rather than thrown, and is rethrown wrapped as a
                // UAException.
                var exception = FileUtilities.TryOpen(filePath, FileMode.Create, FileAccess.Write, out fileStream);
                // A non-null exception means the file could not be opened for writing. It is
                // wrapped so that callers see only UAException for file problems.
                if (exception != null)
                    throw UAException.Create(exception);
                // The stream is handed over open, and this method closes it afterwards in the
                // finally block.
                application.ExportApplicationConfiguration(fileStream);
            }
            finally
            {
                // Disposing flushes and releases the file handle whether the export finished or
                // threw.
                fileStream?.Dispose();
            }
        }

        // == ExportApplicationManifest ==
        [Throws(typeof(ArgumentNullException))]
        [Throws(typeof(UAException))]
        public static void ExportApplicationManifest(
            [NotNull] this IEasyUAClientServerApplication application,
            [NotNull] Stream stream)
        {
            // The stream must be non-null. It is written to here but not closed or disposed.
            Always.RequiresNotNull(application);
            Always.RequiresNotNull(stream);

            // The same effective manifest feeds GetApplicationElement, so the exported manifest
            // and the registration information come from one source.
            var applicationManifest = application.GetEffectiveApplicationManifest();
            // A serialization failure is returned rather than thrown, and is rethrown as a
            // UAException. The stream is left open for the caller, who owns it.
            var exception = new DataContractSerializer(typeof(UA.Administration.UAApplicationManifest)).TryWriteXmlDocument(stream, applicationManifest);
            // A non-null result means serialization failed. Part of the XML may already have been
            // written to the stream.
            if (exception != null)
                throw UAException.Create(exception);
        }

        // == ExportApplicationManifestToFile ==
        [Throws(typeof(ArgumentNullException))]
        [Throws(typeof(UAException))]
        public static void ExportApplicationManifestToFile(
            [NotNull] this IEasyUAClientServerApplication application,
            [NotNull] string filePath)
        {
            // The null checks come before path validation, as in the configuration export.
            Always.RequiresNotNull(application);
            Always.RequiresNotNull(filePath);

            // An invalid path is rejected before any file is created or truncated.
            if (!PathUtilities.IsValidPath(filePath))
            {

                // The message quotes the path. The error id marks this as a manifest export
                // failure.
                throw UAException.Create(new CustomException(
                    $"The path \"{filePath}\" to application manifest export file is not valid.")
                    .SetErrorId("BriviNex.{AE08AB0A}"));
            }

            // This follows the same validate, open, export and dispose order as the configuration
            // export.
            FileStream? fileStream = null;
            try
            {
                // FileMode.Create replaces an existing manifest file of the same name.
                var exception = FileUtilities.TryOpen(filePath, FileMode.Create, FileAccess.Write, out fileStream);
                // An open failure is wrapped into UAException, as in the other file exports.
                if (exception != null)
                    throw UAException.Create(exception);
                // This calls the stream overload above, which writes the manifest as XML with
                // DataContractSerializer and leaves closing to this method.
                application.ExportApplicationManifest(fileStream);
            }
            finally
            {
                // The file is released whether the serialization succeeded or failed.
                fileStream?.Dispose();
            }
        }

        // == ExportOwnCertificateToFile ==
        [Throws(typeof(ArgumentNullException))]
        [Throws(typeof(UAException))]
        public static void ExportOwnCertificateToFile(
            [NotNull] this IEasyUAClientServerApplication application,
            [NotNull] string filePath,
            PkiFileFormat pkiFileFormat)
        {
            // Only the path and the file format go into the export arguments. The private-key
            // choice is whatever the two-argument constructor of UAExportCertificateArguments
            // gives.
            application
                .PassThroughNonNull(nameof(application))
                .ExportOwnCertificateOrCertificatePackToFile(
                    new UAExportCertificateArguments(
                        filePath.PassThroughNonNull(nameof(filePath)),
                        pkiFileFormat));
        }

        // == ExportOwnCertificateToFile ==
        [Throws(typeof(ArgumentNullException))]
        [Throws(typeof(UAException))]
        public static void ExportOwnCertificateToFile(
            [NotNull] this IEasyUAClientServerApplication application,
            [NotNull] string filePath,
            PkiFileFormat pkiFileFormat,
            bool withPrivateKey)
        {
            // This overload states explicitly whether the private key is written, through the
            // three-argument arguments constructor.
            application
                .PassThroughNonNull(nameof(application))
                .ExportOwnCertificateOrCertificatePackToFile(
                    new UAExportCertificateArguments(
                        filePath.PassThroughNonNull(nameof(filePath)),
                        pkiFileFormat,
                        withPrivateKey));
        }

        // == ExportOwnCertificateToFile ==
        [Throws(typeof(ArgumentNullException))]
        [Throws(typeof(UAException))]
        public static void ExportOwnCertificateToFile(
            [NotNull] this IEasyUAClientServerApplication application,
            [NotNull] string filePath,
            PkiFileFormat pkiFileFormat,
            [NotNull] string newPrivateKeyPassword)
        {
            // The password is checked for null but not for emptiness here. How an empty value is
            // treated is left to the export routine.
            application
                .PassThroughNonNull(nameof(application))
                .ExportOwnCertificateOrCertificatePackToFile(
                    new UAExportCertificateArguments(
                        filePath.PassThroughNonNull(nameof(filePath)),
                        pkiFileFormat,
                        newPrivateKeyPassword.PassThroughNonNull(nameof(newPrivateKeyPassword))));
        }

        // == ExportRegisteredApplicationToFile ==
        [Throws(typeof(ArgumentNullException))]
        [Throws(typeof(UAException))]
        public static void ExportRegisteredApplicationToFile(
            [NotNull] this IEasyUAClientServerApplication application,
            [NotNull] string filePath)
        {
            // The null checks come before path validation, as in the configuration export.
            Always.RequiresNotNull(application);
            Always.RequiresNotNull(filePath);

            // An invalid path fails before any file is opened.
            if (!PathUtilities.IsValidPath(filePath))
            {

                // The error id marks a registered-application export failure.
                throw UAException.Create(new CustomException(
                    $"The path \"{filePath}\" to registered application export file is not valid.")
                    .SetErrorId("BriviNex.{E0BFA96D}"));
            }

            // This follows the same validate, open, export and dispose order as the configuration
            // export.
            FileStream? fileStream = null;
            try
            {
                // FileMode.Create truncates an existing file at this path before the export writes
                // to it.
                var exception = FileUtilities.TryOpen(filePath, FileMode.Create, FileAccess.Write, out fileStream);
                // An open failure is rethrown wrapped as UAException.
                if (exception != null)
                    throw UAException.Create(exception);
                // The open stream goes to the interface method that writes the registered
                // application data.
                application.ExportRegisteredApplication(fileStream);
            }
            finally
            {
                // The stream is disposed whether the export succeeded or threw.
                fileStream?.Dispose();
            }
        }

        // == ExportSecuredApplicationToFile ==
        [Throws(typeof(ArgumentNullException))]
        [Throws(typeof(UAException))]
        public static void ExportSecuredApplicationToFile(
            [NotNull] this IEasyUAClientServerApplication application,
            [NotNull] string filePath)
        {
            // The null checks come before path validation, as in the configuration export.
            Always.RequiresNotNull(application);
            Always.RequiresNotNull(filePath);

            // An invalid path fails before any file is opened.
            if (!PathUtilities.IsValidPath(filePath))
            {

                // The error id marks a secured-application export failure.
                throw UAException.Create(new CustomException(
                    $"The path \"{filePath}\" to secured application export file is not valid.")
                    .SetErrorId("BriviNex.{41FE1078}"));
            }

            // This follows the same validate, open, export and dispose order as the configuration
            // export.
            FileStream? fileStream = null;
            try
            {
                // FileMode.Create truncates an existing file at this path before writing.
                var exception = FileUtilities.TryOpen(filePath, FileMode.Create, FileAccess.Write, out fileStream);
                // An open failure is rethrown wrapped as UAException.
                if (exception != null)
                    throw UAException.Create(exception);
                // The open stream goes to the interface method that writes the secured application
                // data.
                application.ExportSecuredApplication(fileStream);
            }
            finally
            {
                // The stream is disposed whether the export succeeded or threw.
                fileStream?.Dispose();
            }
        }

        // == IEasyUAClientServerApplication:FindOwnCertificate ==
        [CanBeNull]
        [Description("Finds the own certificate the application is currently configured to use.")]
        [Throws(typeof(ArgumentNullException))]
        [Throws(typeof(UAException))]
        public static IPkiCertificate? FindOwnCertificate(
            [NotNull] this IEasyUAClientServerApplication application)
        {
            // The empty sub-id and a null node id select the default certificate type.
            return application.PassThroughNonNull(nameof(application)).FindOwnCertificate("", UANodeId.Null);
        }

        // == GetApplicationElement ==
        [Description("Gets the OPC UA registration information for this application.")]
        [NotNull]
        [Throws(typeof(ArgumentNullException))]
        [Throws(typeof(UAException))]
        public static UAApplicationElement GetApplicationElement(
            [NotNull] this IEasyUAClientServerApplication application)
        {
            // Only the application is needed. The element is derived entirely from its effective
            // manifest.
            Always.RequiresNotNull(application);

            // A new element is built on every call, so later changes to the manifest show up in
            // the next call.
            return new UAApplicationElement(application.GetEffectiveApplicationManifest());
        }

        // == GetApplicationId ==
        [Description("Gets an application ID assigned to the application by a specified GDS.")]
        [NotNull]
        [Throws(typeof(ArgumentNullException))]
        [Throws(typeof(UAException))]
        public static UANodeId GetApplicationId(
            [NotNull] this IEasyUAClientServerApplication application,
            [NotNull] UAEndpointDescriptor gdsEndpointDescriptor)
        {
            // Both inputs are checked before the manifest is read or the GDS is contacted.
            Always.RequiresNotNull(application);
            Always.RequiresNotNull(gdsEndpointDescriptor);

             // Get application URI
            var applicationElement = application.GetApplicationElement();

            // Look into a cache on the application
            if (application.ApplicationIdDictionary.TryGetValue(gdsEndpointDescriptor.UrlString, out var applicationId))
                return applicationId;

            // Search the server and find all applications having the given URI
            var registrations = application.FindGdsRegistrations(gdsEndpointDescriptor);

            // If empty dictionary, application is not registered in the GDS
            var count = registrations.Count;
            // No registration for the application URI means no id can be derived.
            if (count == 0)
            {
                // Reached when the GDS search found no entry for this application URI. The message
                // names both the URI and the GDS endpoint.
                throw UAException.Create(new CustomException(
                    $"Cannot determine OPC UA application ID, because the application URI \"{applicationElement.ApplicationUriString}\" is not registered in the global discovery server \"{gdsEndpointDescriptor}\".")
                    .SetErrorId("BriviNex.{8C8551E9}"));
            }

            // If two or more entries, throw an exception - don't know how this has happened or what actions should follow
            if (count >= 2)
            {
                // The message includes the number of registrations that were found, for example 2,
                // so that the duplicates can be traced in the GDS.
                throw UAException.Create(new CustomException(
                    $"Cannot determine OPC UA application ID, because the application URI \"{applicationElement.ApplicationUriString}\" is registered more than once in the global discovery server \"{gdsEndpointDescriptor}\". There are {count} registrations for this application URI.")
                    .SetErrorId("BriviNex.{851AD173}"));
            }

            // Exactly one registration; this can be used as expected
            applicationId = registrations.Keys.First();
            // The registrations are keyed by application id. With exactly one entry, the first key
            // is that id.
            return applicationId;
        }

        // == GetCertificateSubjectName ==
        [Description("Gets the subject distinguished name the application is configured to use for its certificates.")]
        [NotNull]
        [Throws(typeof(ArgumentNullException))]
        [Throws(typeof(UAException))]
        public static string GetCertificateSubjectName(
            [NotNull] this IEasyUAClientServerApplication application)
        {
            // The default subject name is the one for the empty sub-id, looked up through the
            // sub-id overload.
            Always.RequiresNotNull(application);

            // This forwards to the interface method that takes a sub-id.
            return application.GetCertificateSubjectName("");
        }

        // == GetCertificateSubjectNameDictionary ==
        [Description("Gets a dictionary of certificate subject names corresponding to all application certificate sub-ids.")]
        [NotNull]
        [ElementsNotNull]
        [Throws(typeof(ArgumentNullException))]
        [Throws(typeof(UAException))]
        public static IReadOnlyDictionary<string, string> GetCertificateSubjectNameDictionary(
            [NotNull] this IEasyUAClientServerApplication application)
        {
            // The application is checked here because it is used both for listing sub-ids and for
            // each subject name lookup.
            Always.RequiresNotNull(application);

            // Each sub-id maps to its subject name. Keys come from a string set, so the dictionary
            // never receives duplicate keys.
            return application.ListCertificateSubIds().ToDictionary(
                s => s,
                application.GetCertificateSubjectName);
        }

        // == GetOwnCertificatePack ==
        [Description("Gets the own certificate pack with default certificate sub-id.")]
        [NotNull]
        [ElementsNotNull]
        [Throws(typeof(ArgumentNullException))]
        [Throws(typeof(UAException))]
        public static UANodeIdPkiCertificateDictionary GetOwnCertificatePack(
            [NotNull] this IEasyUAClientServerApplication application)
        {
            // An empty sub-id is forwarded to the sub-id overload.
            return application.PassThroughNonNull(nameof(application)).GetOwnCertificatePack("");
        }

        // == GetOwnCertificatePack ==
        [Description("Gets the own certificate pack with given certificate sub-id.")]
        [NotNull]
        [ElementsNotNull]
        [Throws(typeof(ArgumentNullException))]
        [Throws(typeof(UAException))]
        public static UANodeIdPkiCertificateDictionary GetOwnCertificatePack(
            [NotNull] this IEasyUAClientServerApplication application,
            [NotNull] string certificateSubId)
        {
            // The sub-id is checked here, before it is passed on.
            Always.RequiresNotNull(application);
            Always.RequiresNotNull(certificateSubId);

            // With allowIncomplete false, any missing certificate type makes the whole call throw,
            // so a returned pack holds all of its types.
            return application.GetOwnCertificatePack(certificateSubId, false);
        }

        // == GetOwnCertificatePack ==
        [Description("Gets the own certificate pack with given certificate sub-id, and optionally allowing for incomplete pack.")]
        [NotNull]
        [ElementsCanBeNull]
        [Throws(typeof(ArgumentNullException))]
        [Throws(typeof(UAException))]
        public static UANodeIdPkiCertificateDictionary GetOwnCertificatePack(
            [NotNull] this IEasyUAClientServerApplication application,
            [NotNull] string certificateSubId,
            bool allowIncomplete)
        {
            // Both values are checked before any store lookup.
            Always.RequiresNotNull(application);
            Always.RequiresNotNull(certificateSubId);

            // The result is filled only from successful lookups. With allowIncomplete set, an
            // entry's value may be null for a missing type.
            var result = new UANodeIdPkiCertificateDictionary();
            // The list is created on the first failure only. A null list after the loop means
            // every type was read.
            List<Exception>? exceptions = null;
            // Every pack certificate type is attempted, and failures are collected so that all
            // missing or unreadable types are reported together.
            foreach (var certificateTypeId in application.PackCertificateTypeIds)
            {
                // This is reset for each type, so a value left from an earlier type cannot be
                // added under the current type id.
                IPkiCertificate? pkiCertificate = null;
                // With allowIncomplete, missing certificates become null entries in the result.
                // Without it, each missing certificate throws through GetOwnCertificate and is
                // collected.
                var operationResult = OperationResult.PerformOperation<UAException>(() =>
                    pkiCertificate = allowIncomplete ?
                        application.FindOwnCertificate(certificateSubId, certificateTypeId) :
                        application.GetOwnCertificate(certificateSubId, certificateTypeId));
                // For example, with types A and B where A is present and B is missing and
                // allowIncomplete is false, A is added, B's exception is recorded, and the call
                // throws rather than returning only A.
                if (!operationResult.Succeeded)
                {
                    exceptions ??= new List<Exception>();
                    // The null-forgiving operator relies on PerformOperation giving a non-null
                    // exception whenever Succeeded is false.
                    exceptions.Add(operationResult.Exception!);
                }
                else
                    result.AddNew(certificateTypeId, pkiCertificate);

            }
            // If even one type fails, the partly filled result is discarded and only the aggregate
            // exception is thrown.
            if (exceptions != null)
                throw UAException.Create(AggregateExceptionUtilities.Create(exceptions, "BriviNex.{AADFD562}"));
            // Reached only when no type failed. The dictionary has one entry for each pack
            // certificate type.
            return result;
        }

        // == GetPrivateKeyPasswordStrength ==
        [Description("Determines strength of the password that is configured for use with the default certificate.")]
        [Throws(typeof(ArgumentNullException))]
        [Throws(typeof(UAException))]
        public static float GetPrivateKeyPasswordStrength(
            [NotNull] this IEasyUAClientServerApplication application)
        {
            // This forwards to the sub-id overload with an empty sub-id.
            Always.RequiresNotNull(application);

            // The value is the strength for the empty sub-id. HasPrivateKeyPassword compares it
            // with zero.
            return application.GetPrivateKeyPasswordStrength("");
        }

        // == HasOwnCertificateOrCertificatePack ==
        [Description("Determines whether the application's own certificate or certificate pack is present.")]
        [Throws(typeof(ArgumentNullException))]
        [Throws(typeof(UAException))]
        public static bool HasOwnCertificateOrCertificatePack(
            [NotNull] this IEasyUAClientServerApplication application,
            [CanBeNull] UANodeId? certificateTypeId)
        {
            // The type id may be null, which selects the whole pack.
            Always.RequiresNotNull(application);

            // An empty sub-id is forwarded, and the type id is passed on unchanged.
            return application.HasOwnCertificateOrCertificatePack("", certificateTypeId);
        }

        // == HasOwnCertificateOrCertificatePack ==
        [Description("Determines whether the application's own certificate or certificate pack is present, specifying certificate sub-id.")]
        [Throws(typeof(ArgumentNullException))]
        [Throws(typeof(UAException))]
        public static bool HasOwnCertificateOrCertificatePack(
            [NotNull] this IEasyUAClientServerApplication application,
            [NotNull] string certificateSubId,
            [CanBeNull] UANodeId? certificateTypeId)
        {
            // A UAException from FindOwnCertificate is not caught here and leaves this method,
            // unlike in CanFindOwnCertificate. All stops at the first type that is missing.
            Always.RequiresNotNull(application);
            Always.RequiresNotNull(certificateSubId);

            // The result is true only when every selected type can be found. An empty pack type
            // list makes All return true.
            return application.GetCertificateTypeIdList(certificateTypeId).All(id =>
                application.FindOwnCertificate(certificateSubId, id) != null);
        }

        // == HasOwnCertificatePack ==
        [Description("Determines whether the application's own certificate pack is present.")]
        [Throws(typeof(ArgumentNullException))]
        [Throws(typeof(UAException))]
        public static bool HasOwnCertificatePack(
            [NotNull] this IEasyUAClientServerApplication application)
        {
            // This forwards an empty sub-id to the sub-id overload.
            Always.RequiresNotNull(application);

            // The result covers every pack type for that sub-id.
            return application.HasOwnCertificatePack("");
        }

        // == HasOwnCertificatePack ==
        [Description("Determines whether the application's own certificate pack is present, specifying certificate sub-id.")]
        [Throws(typeof(ArgumentNullException))]
        [Throws(typeof(UAException))]
        public static bool HasOwnCertificatePack(
            [NotNull] this IEasyUAClientServerApplication application,
            [NotNull] string certificateSubId)
        {
            // Both values are checked before the pack is examined.
            Always.RequiresNotNull(application);
            Always.RequiresNotNull(certificateSubId);

            // A null type id makes GetCertificateTypeIdList return every pack certificate type, so
            // the result is true only when the full pack is present.
            return application.HasOwnCertificateOrCertificatePack(certificateSubId, null);
        }

        // == HasPrivateKeyPassword ==
        [Description("Determines whether a non-empty password is in use for the default certificate.")]
        [Throws(typeof(ArgumentNullException))]
        [Throws(typeof(UAException))]
        public static bool HasPrivateKeyPassword(
            [NotNull] this IEasyUAClientServerApplication application)
        {
            // This forwards an empty sub-id to the sub-id overload.
            return application.PassThroughNonNull(nameof(application)).HasPrivateKeyPassword("");
        }

        // == HasPrivateKeyPassword ==
        [Description("Determines whether a non-empty password is in use for the given certificate.")]
        [Throws(typeof(ArgumentNullException))]
        [Throws(typeof(UAException))]
        public static bool HasPrivateKeyPassword(
            [NotNull] this IEasyUAClientServerApplication application,
            [NotNull] string certificateSubId)
        {
            // Both values are checked before the strength is read.
            Always.RequiresNotNull(application);
            Always.RequiresNotNull(certificateSubId);

            // Any nonzero strength counts as having a password. A zero strength is treated as no
            // password.
            return application.GetPrivateKeyPasswordStrength(certificateSubId) != 0;
        }

        // == ImportOwnCertificateFromFile ==
        [Description("Imports the own default certificate and its private key from a given file.")]
        [Throws(typeof(ArgumentNullException))]
        [Throws(typeof(UAException))]
        public static void ImportOwnCertificateFromFile(
            [NotNull] this IEasyUAClientServerApplication application,
            [NotNull] string filePath)
        {
            // Both values are checked here. The path itself is not validated in this method.
            Always.RequiresNotNull(application);
            Always.RequiresNotNull(filePath);

            // The import arguments are built from the path alone. Any other settings are the
            // defaults of the UAImportCertificateArguments constructor.
            application.ImportOwnCertificateOrCertificatePackFromFile(new UAImportCertificateArguments(filePath));
        }

        // == IEasyUAClientServerApplication:ListCertificateSubIds ==
        [NotNull]
        [ElementsNotNull]
        [Throws(typeof(UAException))]
        [Throws(typeof(ArgumentNullException))]
        [Throws(typeof(ObjectDisposedException))]
        public static StringSet ListCertificateSubIds([NotNull] this IEasyUAClientServerApplication application)
        {
            // The "*" pattern selects all sub-ids.
            return application.PassThroughNonNull(nameof(application)).ListCertificateSubIds("*");
        }

        // == IEasyUAClientServerApplication:ListCertificateTypeElements ==
        [NotNull]
        [ItemNotNull]
        [Throws(typeof(ArgumentException))]
        [Throws(typeof(ArgumentNullException))]
        [Throws(typeof(UAException))]
        public static UACertificateTypeElementCollection ListCertificateTypeElements(
            [NotNull] this IEasyUAClientServerApplication application,
            [CanBeNull] UAEndpointDescriptor? gdsEndpointDescriptor)
        {
            // Only the main application store kind is listed. A null endpoint descriptor is passed
            // through as given.
            return application.PassThroughNonNull(nameof(application)).ListCertificateTypeElements(gdsEndpointDescriptor, PkiApplicationStoreKind.Main);
        }

        // == ObtainNewCertificateOrCertificatePack ==
        [NotNull]
        [ElementsCanBeNull]
        [Throws(typeof(ArgumentNullException))]
        [Throws(typeof(UAException))]
        [Throws(typeof(OperationCanceledException))]
        public static UANodeIdPkiCertificateDictionary ObtainNewCertificateOrCertificatePack(
            [NotNull] this IEasyUAClientServerApplication application,
            [NotNull] UAObtainCertificateArguments arguments)
        {
            // The arguments are required. Progress is not supplied in this overload.
            Always.RequiresNotNull(application);
            Always.RequiresNotNull(arguments);

            // This forwards with a null progress reporter to the overload that calls Begin and
            // then End.
            return application.ObtainNewCertificateOrCertificatePack(arguments, null);
        }

        // == ObtainNewCertificateOrCertificatePack ==
        [NotNull]
        [ElementsCanBeNull]
        [Throws(typeof(ArgumentNullException))]
        [Throws(typeof(UAException))]
        [Throws(typeof(OperationCanceledException))]
        public static UANodeIdPkiCertificateDictionary ObtainNewCertificateOrCertificatePack(
            [NotNull] this IEasyUAClientServerApplication application,
            [NotNull] UAObtainCertificateArguments arguments,
            [CanBeNull] IProgress<string[]>? progress)
        {
            // Both values are checked before the operation starts.
            Always.RequiresNotNull(application);
            Always.RequiresNotNull(arguments);

            // The Begin call has no callback or state, because this method waits for the result
            // itself.
            var result = application.BeginObtainNewCertificateOrCertificatePack(arguments, progress);
            // Blocks until the operation ends. Errors and cancellation are raised from End.
            return application.EndObtainNewCertificateOrCertificatePack(result);
        }

        // == ObtainNewCertificateOrCertificatePack ==
        [NotNull]
        [ElementsCanBeNull]
        [Throws(typeof(ArgumentNullException))]
        [Throws(typeof(UAException))]
        [Throws(typeof(OperationCanceledException))]
        public static UANodeIdPkiCertificateDictionary ObtainNewCertificateOrCertificatePack(
            [NotNull] this IEasyUAClientServerApplication application,
            [NotNull] UAObtainCertificateArguments arguments,
            [CanBeNull] IProgress<string[]>? progress,
            CancellationToken cancellationToken)
        {
            // Both values are checked before the operation starts and before cancellation is
            // registered.
            Always.RequiresNotNull(application);
            Always.RequiresNotNull(arguments);

            // Begin runs before the cancellation hook is registered, because the cancel call needs
            // this async result.
            var asyncResult = application.BeginObtainNewCertificateOrCertificatePack(arguments, progress);
            // Cancellation calls the cancel routine on the pending operation. The using block
            // keeps that hook only until End returns or throws.
            using (cancellationToken.Register(() => application.CancelObtainNewCertificateOrCertificatePack(asyncResult)))
            {
                // If the token was already cancelled, Register above has run the cancel call on
                // this thread, and End then reports the outcome.
                return application.EndObtainNewCertificateOrCertificatePack(asyncResult);
            }
        }

        // == ObtainNewCertificatePack ==
        [NotNull]
        [ElementsCanBeNull]
        [Throws(typeof(ArgumentNullException))]
        [Throws(typeof(UAException))]
        [Throws(typeof(OperationCanceledException))]
        public static UANodeIdPkiCertificateDictionary ObtainNewCertificatePack(
            [NotNull] this IEasyUAClientServerApplication application,
            [NotNull] UAEndpointDescriptor gdsEndpointDescriptor)
        {
            // Only the endpoint descriptor is needed. It is wrapped in request parameters below.
            Always.RequiresNotNull(application);
            Always.RequiresNotNull(gdsEndpointDescriptor);

            // This continues through the parameters overload, which calls Begin and then End.
            return application.ObtainNewCertificatePack(new UACertificateRequestParameters(gdsEndpointDescriptor));
        }

        // == ObtainNewCertificatePack ==
        [NotNull]
        [ElementsCanBeNull]
        [Throws(typeof(ArgumentNullException))]
        [Throws(typeof(UAException))]
        [Throws(typeof(OperationCanceledException))]
        public static UANodeIdPkiCertificateDictionary ObtainNewCertificatePack(
            [NotNull] this IEasyUAClientServerApplication application,
            [NotNull] UAEndpointDescriptor gdsEndpointDescriptor,
            [CanBeNull] IProgress<string>? progress)
        {
            // Both values are checked before the progress reporter is adapted.
            Always.RequiresNotNull(application);
            Always.RequiresNotNull(gdsEndpointDescriptor);

            // A string progress reporter is adapted to the string-array form. Null stays null, so
            // no progress is reported.
            var result = application.BeginObtainNewCertificatePack(new UACertificateRequestParameters(gdsEndpointDescriptor), progress != null ? progress.ToArrayOfStringProgress() : null);
            // This waits for completion. End raises any failure or cancellation of the operation.
            return application.EndObtainNewCertificateOrCertificatePack(result);
        }

        // == ObtainNewCertificatePack ==
        [NotNull]
        [ElementsCanBeNull]
        [Throws(typeof(ArgumentNullException))]
        [Throws(typeof(UAException))]
        [Throws(typeof(OperationCanceledException))]
        public static UANodeIdPkiCertificateDictionary ObtainNewCertificatePack(
            [NotNull] this IEasyUAClientServerApplication application,
            [NotNull] UAEndpointDescriptor gdsEndpointDescriptor,
            [CanBeNull] IProgress<string[]>? progress)
        {
            // Both values are checked before the request starts.
            Always.RequiresNotNull(application);
            Always.RequiresNotNull(gdsEndpointDescriptor);

            // The array-form progress is passed as given, with no adaptation.
            var result = application.BeginObtainNewCertificatePack(new UACertificateRequestParameters(gdsEndpointDescriptor), progress);
            // This waits for completion and returns the certificate dictionary that End produces.
            return application.EndObtainNewCertificateOrCertificatePack(result);
        }

        // == ObtainNewCertificatePack ==
        [Description("Obtains a new application own certificate pack from the certificate manager, and stores it for subsequent usage.")]
        [NotNull]
        [ElementsCanBeNull]
        [Throws(typeof(ArgumentNullException))]
        [Throws(typeof(UAException))]
        [Throws(typeof(OperationCanceledException))]
        public static UANodeIdPkiCertificateDictionary ObtainNewCertificatePack(
            [NotNull] this IEasyUAClientServerApplication application,
            [NotNull] UACertificateRequestParameters parameters)
        {
            // Both values are checked before the request starts.
            Always.RequiresNotNull(application);
            Always.RequiresNotNull(parameters);

            // This Begin overload supplies null callback, state and progress.
            var result = application.BeginObtainNewCertificatePack(parameters);
            // End blocks until the request finishes and raises its failure or cancellation.
            return application.EndObtainNewCertificateOrCertificatePack(result);
        }

        // == ObtainNewCertificatePack ==
        [NotNull]
        [ElementsCanBeNull]
        [Throws(typeof(ArgumentNullException))]
        [Throws(typeof(UAException))]
        [Throws(typeof(OperationCanceledException))]
        public static UANodeIdPkiCertificateDictionary ObtainNewCertificatePack(
            [NotNull] this IEasyUAClientServerApplication application,
            [NotNull] UACertificateRequestParameters parameters,
            [CanBeNull] IProgress<string[]>? progress)
        {
            // Both values are checked before the request starts.
            Always.RequiresNotNull(application);
            Always.RequiresNotNull(parameters);

            // The progress reporter may be null, and it is passed through as given.
            var result = application.BeginObtainNewCertificatePack(parameters, progress);
            // This waits for the operation started on the previous line to complete.
            return application.EndObtainNewCertificateOrCertificatePack(result);
        }

        // == ObtainNewCertificateOrCertificatePackAsync ==
        [Throws(typeof(ArgumentNullException))]
        [NotNull]
        public static Task<UANodeIdPkiCertificateDictionary> ObtainNewCertificateOrCertificatePackAsync(
            [NotNull] this IEasyUAClientServerApplication application,
            [NotNull] UAObtainCertificateArguments arguments)
        {
            // Both values are checked before the task is built.
            Always.RequiresNotNull(application);
            Always.RequiresNotNull(arguments);

            // This forwards with a null progress reporter to the FromAsync overload below.
            return application.ObtainNewCertificateOrCertificatePackAsync(arguments, null);
        }

        // == ObtainNewCertificateOrCertificatePackAsync ==
        [Throws(typeof(ArgumentNullException))]
        [NotNull]
        public static Task<UANodeIdPkiCertificateDictionary> ObtainNewCertificateOrCertificatePackAsync(
            [NotNull] this IEasyUAClientServerApplication application,
            [NotNull] UAObtainCertificateArguments arguments,
            [CanBeNull] IProgress<string[]>? progress)
        {
            // The checks run synchronously, so a null argument throws from this call rather than
            // faulting the returned task.
            Always.RequiresNotNull(application);
            Always.RequiresNotNull(arguments);

            // FromAsync supplies the callback and state, so the task completes through the
            // standard Begin/End pattern. The task state is null.
            return Task<UANodeIdPkiCertificateDictionary>.Factory.FromAsync(
                (callback, state) => application.BeginObtainNewCertificateOrCertificatePack(arguments, callback, state, progress),
                application.EndObtainNewCertificateOrCertificatePack,
                null);
        }

        // == ObtainNewCertificateOrCertificatePackAsync ==
        [Throws(typeof(ArgumentNullException))]
        [NotNull]
        public static Task<UANodeIdPkiCertificateDictionary> ObtainNewCertificateOrCertificatePackAsync(
            [NotNull] this IEasyUAClientServerApplication application,
            [NotNull] UAObtainCertificateArguments arguments,
            [CanBeNull] IProgress<string[]>? progress,
            CancellationToken cancellationToken)
        {
            // Both values are checked synchronously, before FromAsync starts the operation.
            Always.RequiresNotNull(application);
            Always.RequiresNotNull(arguments);

            // The registration is captured by both lambdas. It is assigned in the begin lambda and
            // disposed in the end lambda, so End must run after Begin for it to hold the real
            // registration.
            CancellationTokenRegistration cancellationTokenRegistration = new CancellationTokenRegistration();
            // FromAsync calls the begin lambda at once and calls the end lambda when the operation
            // completes, which gives the order the shared registration depends on.
            return Task<UANodeIdPkiCertificateDictionary>.Factory.FromAsync(
                (callback, state) =>
                {
                    // FromAsync's callback and state are passed on, so the task completes when the
                    // underlying operation signals completion.
                    var result = application.BeginObtainNewCertificateOrCertificatePack(arguments, callback, state, progress);
                    // Cancellation is registered only after Begin has returned, because the cancel
                    // call needs that async result. A token that is already cancelled runs the
                    // cancel call synchronously at this point.
                    cancellationTokenRegistration = cancellationToken.Register(() => application.CancelObtainNewCertificateOrCertificatePack(result));
                    // The async result is returned to FromAsync after the cancellation hook is in
                    // place.
                    return result;
                },
                (result) =>
                {
                    // try/finally is used so that the registration is released on both the success
                    // path and the failure path.
                    try
                    {
                        // A failure or cancellation raised by End faults or cancels the returned
                        // task.
                        return application.EndObtainNewCertificateOrCertificatePack(result);
                    }
                    finally
                    {
                        // The registration is disposed whether End succeeds or throws, so a later
                        // cancellation no longer reaches this finished operation.
                        cancellationTokenRegistration.Dispose();
                    }
                },
                null);
        }

        // == ObtainNewCertificatePackAsync ==
        [Throws(typeof(ArgumentNullException))]
        [NotNull]
        public static Task<UANodeIdPkiCertificateDictionary> ObtainNewCertificatePackAsync(
            [NotNull] this IEasyUAClientServerApplication application,
            [NotNull] UAEndpointDescriptor gdsEndpointDescriptor)
        {
            // The endpoint is checked before being wrapped in request parameters.
            Always.RequiresNotNull(application);
            Always.RequiresNotNull(gdsEndpointDescriptor);

            // This continues through the parameters overload, which adds a null progress reporter.
            return application.ObtainNewCertificatePackAsync(new UACertificateRequestParameters(gdsEndpointDescriptor));
        }

        // == ObtainNewCertificatePackAsync ==
        [Throws(typeof(ArgumentNullException))]
        [NotNull]
        public static Task<UANodeIdPkiCertificateDictionary> ObtainNewCertificatePackAsync(
            [NotNull] this IEasyUAClientServerApplication application,
            [NotNull] UACertificateRequestParameters parameters)
        {
            // The parameters are checked before the task is built.
            Always.RequiresNotNull(application);
            Always.RequiresNotNull(parameters);

            // A null progress reporter is passed to the overload that wraps the parameters.
            return application.ObtainNewCertificatePackAsync(parameters, null);
        }

        // == ObtainNewCertificatePackAsync ==
        [Throws(typeof(ArgumentNullException))]
        [NotNull]
        public static Task<UANodeIdPkiCertificateDictionary> ObtainNewCertificatePackAsync(
            [NotNull] this IEasyUAClientServerApplication application,
            [NotNull] UAEndpointDescriptor gdsEndpointDescriptor,
            [CanBeNull] IProgress<string>? progress)
        {
            // Both values are checked before the reporter is adapted.
            Always.RequiresNotNull(application);
            Always.RequiresNotNull(gdsEndpointDescriptor);

            // The same adaptation is applied as in the synchronous overload, and a null progress
            // reporter is passed through unchanged.
            return application.ObtainNewCertificatePackAsync(gdsEndpointDescriptor, progress != null ? progress.ToArrayOfStringProgress() : null);
        }

        // == ObtainNewCertificatePackAsync ==
        [Throws(typeof(ArgumentNullException))]
        [NotNull]
        public static Task<UANodeIdPkiCertificateDictionary> ObtainNewCertificatePackAsync(
            [NotNull] this IEasyUAClientServerApplication application,
            [NotNull] UAEndpointDescriptor gdsEndpointDescriptor,
            [CanBeNull] IProgress<string[]>? progress)
        {
            // Both values are checked before request parameters are built.
            Always.RequiresNotNull(application);
            Always.RequiresNotNull(gdsEndpointDescriptor);

            // The endpoint is wrapped in request parameters, and the progress reporter goes with
            // it unchanged.
            return application.ObtainNewCertificatePackAsync(new UACertificateRequestParameters(gdsEndpointDescriptor), progress);
        }

        // == ObtainNewCertificatePackAsync ==
        [Throws(typeof(ArgumentNullException))]
        [NotNull]
        public static Task<UANodeIdPkiCertificateDictionary> ObtainNewCertificatePackAsync(
            [NotNull] this IEasyUAClientServerApplication application,
            [NotNull] UACertificateRequestParameters parameters,
            [CanBeNull] IProgress<string[]>? progress)
        {
            // Both values are checked before the arguments are built.
            Always.RequiresNotNull(application);
            Always.RequiresNotNull(parameters);

            // The parameters are wrapped in UAObtainCertificateArguments, so pack requests use the
            // same FromAsync path as other obtain requests.
            return application.ObtainNewCertificateOrCertificatePackAsync(new UAObtainCertificateArguments(parameters), progress);
        }

        // == ProtectOwnCertificateOrCertificatePack ==
        [Throws(typeof(ArgumentException))]
        [Throws(typeof(ArgumentNullException))]
        [Throws(typeof(UAException))]
        public static void ProtectOwnCertificateOrCertificatePack(
            [NotNull] this IEasyUAClientServerApplication application,
            [CanBeNull] UANodeId? certificateTypeId,
            [NotNull] string newPrivateKeyPassword)
        {
            // The null checks come before the emptiness check, so a null password raises
            // ArgumentNullException and an empty one raises the Requires failure.
            Always.RequiresNotNull(application);
            // The password is checked for null first, then for emptiness on the next line.
            Always.RequiresNotNull(newPrivateKeyPassword);
            // An empty password is rejected here. The shared protect-or-unprotect routine treats
            // an empty password as a request to unprotect.
            Always.Requires(!string.IsNullOrEmpty(newPrivateKeyPassword), nameof(newPrivateKeyPassword));

            // An empty sub-id is passed to the four-argument overload, which checks the password
            // again and calls the shared routine.
            application.ProtectOwnCertificateOrCertificatePack("", certificateTypeId, newPrivateKeyPassword);
        }

        // == ProtectOwnCertificateOrCertificatePack ==
        [Throws(typeof(ArgumentException))]
        [Throws(typeof(ArgumentNullException))]
        [Throws(typeof(UAException))]
        public static void ProtectOwnCertificateOrCertificatePack(
            [NotNull] this IEasyUAClientServerApplication application,
            [NotNull] string certificateSubId,
            [CanBeNull] UANodeId? certificateTypeId,
            [NotNull] string newPrivateKeyPassword)
        {
            // Every argument is checked before the shared routine is called.
            Always.RequiresNotNull(application);
            // The sub-id is checked here because it goes straight to the shared routine.
            Always.RequiresNotNull(certificateSubId);
            // The password is checked for null here and for emptiness on the next line.
            Always.RequiresNotNull(newPrivateKeyPassword);
            // The empty-password check is repeated because this overload can be called directly.
            // An empty value would unprotect instead of protect.
            Always.Requires(!string.IsNullOrEmpty(newPrivateKeyPassword), nameof(newPrivateKeyPassword));

            // The type id is passed as given. Null selects the whole pack, and a null node id
            // selects the default type.
            application.ProtectOrUnprotectOwnCertificateOrCertificatePack(certificateSubId, certificateTypeId, newPrivateKeyPassword);
        }

        // == ProtectOwnCertificatePack ==
        [Throws(typeof(ArgumentException))]
        [Throws(typeof(ArgumentNullException))]
        [Throws(typeof(UAException))]
        public static void ProtectOwnCertificatePack(
            [NotNull] this IEasyUAClientServerApplication application,
            [NotNull] string newPrivateKeyPassword)
        {
            // The application and password checks come before forwarding.
            Always.RequiresNotNull(application);
            // The password is checked for null before the emptiness check.
            Always.RequiresNotNull(newPrivateKeyPassword);
            // An empty password is rejected here, before the pack-level overload is reached.
            Always.Requires(!string.IsNullOrEmpty(newPrivateKeyPassword), nameof(newPrivateKeyPassword));

            // An empty sub-id is forwarded to the sub-id overload below.
            application.ProtectOwnCertificatePack("", newPrivateKeyPassword);
        }

        // == ProtectOwnCertificatePack ==
        [Throws(typeof(ArgumentException))]
        [Throws(typeof(ArgumentNullException))]
        [Throws(typeof(UAException))]
        public static void ProtectOwnCertificatePack(
            [NotNull] this IEasyUAClientServerApplication application,
            [NotNull] string certificateSubId,
            [NotNull] string newPrivateKeyPassword)
        {
            // Every argument is checked before the shared routine is called.
            Always.RequiresNotNull(application);
            // The sub-id is checked here because it goes straight to the shared routine.
            Always.RequiresNotNull(certificateSubId);
            // The password is checked for null before the emptiness check.
            Always.RequiresNotNull(newPrivateKeyPassword);
            // Rejecting an empty password keeps this protect call from becoming an unprotect call.
            Always.Requires(!string.IsNullOrEmpty(newPrivateKeyPassword), nameof(newPrivateKeyPassword));

            // A null type id applies the protection to every certificate type in the pack.
            application.ProtectOrUnprotectOwnCertificateOrCertificatePack(certificateSubId, null, newPrivateKeyPassword);
        }

        // == RefreshTrustLists ==
        [Description("Retrieves the current trust lists for the application from the certificate manager, and refreshes own certificate stores accordingly.")]
        [Throws(typeof(ArgumentNullException))]
        [Throws(typeof(UAException))]
        public static UATrustListMasks RefreshTrustLists(
            [NotNull] this IEasyUAClientServerApplication application,
            [NotNull] UAEndpointDescriptor gdsEndpointDescriptor)
        {
            // The true argument is passed to the main overload unchanged.
            return application.PassThroughNonNull(nameof(application)).RefreshTrustLists(gdsEndpointDescriptor.PassThroughNonNull(nameof(gdsEndpointDescriptor)), true);
        }

        // == RemoveOwnCertificatePack ==
        [Description("Removes the own certificate pack the application is currently configured to use.")]
        [Throws(typeof(ArgumentNullException))]
        [Throws(typeof(UAException))]
        public static void RemoveOwnCertificatePack(
            [NotNull] this IEasyUAClientServerApplication application)
        {
            // mustExist is true here, and the returned flag is discarded.
            application.PassThroughNonNull(nameof(application)).RemoveOwnCertificatePack(true);
        }

        // == RemoveOwnCertificatePack ==
        [Description("Removes the own certificate pack the application is currently configured to use.")]
        [Throws(typeof(ArgumentNullException))]
        [Throws(typeof(UAException))]
        public static bool RemoveOwnCertificatePack(
            [NotNull] this IEasyUAClientServerApplication application,
            bool mustExist)
        {
            // The removal routine returns a count. A nonzero count means at least one certificate
            // was removed.
            return application.PassThroughNonNull(nameof(application)).RemoveOwnCertificatesOrCertificatePack("", null, mustExist, true) != 0;
        }

        // == SetPrivateKeyPassword ==
        [Description("Sets the password used to access the private key for given certificate.")]
        [Throws(typeof(ArgumentNullException))]
        [Throws(typeof(UAException))]
        public static void SetPrivateKeyPassword(
            [NotNull] this IEasyUAClientServerApplication application,
            [NotNull] string privateKeyPassword)
        {
            // The password may be empty here. Only null is rejected.
            Always.RequiresNotNull(application);
            Always.RequiresNotNull(privateKeyPassword);

            // This forwards to the sub-id overload with an empty sub-id.
            application.SetPrivateKeyPassword("", privateKeyPassword);
        }

        // == UnprotectOwnCertificateOrCertificatePack ==
        [Description("Unprotects the private key of the given certificate, or certificate pack.")]
        [Throws(typeof(ArgumentException))]
        [Throws(typeof(ArgumentNullException))]
        [Throws(typeof(UAException))]
        public static void UnprotectOwnCertificateOrCertificatePack(
            [NotNull] this IEasyUAClientServerApplication application,
            [CanBeNull] UANodeId? certificateTypeId)
        {
            // The type id is not checked, because null is a valid choice meaning the whole pack.
            Always.RequiresNotNull(application);

            // This forwards an empty sub-id with the type id unchanged.
            application.UnprotectOwnCertificateOrCertificatePack("", certificateTypeId);
        }

        // == UnprotectOwnCertificateOrCertificatePack ==
        [Throws(typeof(ArgumentNullException))]
        [Throws(typeof(UAException))]
        public static void UnprotectOwnCertificateOrCertificatePack(
            [NotNull] this IEasyUAClientServerApplication application,
            [NotNull] string certificateSubId,
            [CanBeNull] UANodeId? certificateTypeId)
        {
            // The sub-id is checked here because it goes straight to the shared routine.
            Always.RequiresNotNull(application);
            // The type id is not checked, because null selects the whole pack.
            Always.RequiresNotNull(certificateSubId);

            // Passing an empty password through the shared routine is what unprotects the key.
            application.ProtectOrUnprotectOwnCertificateOrCertificatePack(certificateSubId, certificateTypeId, "");
        }

        // == UnprotectOwnCertificatePack ==
        [Throws(typeof(ArgumentNullException))]
        [Throws(typeof(UAException))]
        public static void UnprotectOwnCertificatePack(
            [NotNull] this IEasyUAClientServerApplication application)
        {
            // This forwards an empty sub-id to the sub-id overload.
            Always.RequiresNotNull(application);

            // The sub-id overload passes a null type id, so every pack type is unprotected.
            application.UnprotectOwnCertificatePack("");
        }

        // == UnprotectOwnCertificatePack ==
        [Throws(typeof(ArgumentNullException))]
        [Throws(typeof(UAException))]
        public static void UnprotectOwnCertificatePack(
            [NotNull] this IEasyUAClientServerApplication application,
            [NotNull] string certificateSubId)
        {
            // The sub-id is checked here before it is passed to the overload that takes a type id.
            Always.RequiresNotNull(application);
            Always.RequiresNotNull(certificateSubId);

            // A null type id makes the shared routine cover every certificate type in the pack.
            application.UnprotectOwnCertificateOrCertificatePack(certificateSubId, null);
        }

        // == ValidateOwnCertificatePack ==
        [Description("Validates the own certificate pack the application is currently configured to use.")]
        [Throws(typeof(ArgumentNullException))]
        [Throws(typeof(UAException))]
        public static void ValidateOwnCertificatePack(
            [NotNull] this IEasyUAClientServerApplication application)
        {
            // This forwards an empty sub-id to the sub-id overload.
            application.PassThroughNonNull(nameof(application)).ValidateOwnCertificatePack("");
        }

        // == ValidateOwnCertificatePack ==
        [Throws(typeof(ArgumentNullException))]
        [Throws(typeof(UAException))]
        public static void ValidateOwnCertificatePack(
            [NotNull] this IEasyUAClientServerApplication application,
            [NotNull] string certificateSubId)
        {
            // Both values are checked before the validation arguments are built.
            Always.RequiresNotNull(application);
            Always.RequiresNotNull(certificateSubId);

            // The validation arguments are built from the sub-id alone. Any other settings are the
            // constructor's defaults.
            application.ValidateOwnCertificateOrCertificatePack(new UAValidateCertificateArguments(certificateSubId));
        }

        // == ICanFindOwnCertificate ==
        [ThrowsNothing]
        internal static bool CanFindOwnCertificate(
            [NotNull] this IEasyUAClientServerApplication application,
            [NotNull] string certificateSubId,
            [NotNull] UANodeId certificateTypeId)
        {

#pragma warning disable CA1031 // Do not catch general exception types
            // Any exception from the lookup is absorbed, and a missing certificate gives the same
            // false result.
            var result = ValueResult.PerformOperation(() => application.FindOwnCertificate(certificateSubId, certificateTypeId));
#pragma warning restore CA1031 // Do not catch general exception types

            // The result is true only when the lookup both succeeded and returned a certificate.
            return result.Succeeded && result.Value != null;
        }

        // == GetCertificateTypeIdList ==
        [NotNull]
        [ItemNotNull]
        [ThrowsNothing]
        internal static IReadOnlyList<UANodeId> GetCertificateTypeIdList(
            [NotNull] this IEasyUAClientServerApplication application,
            [CanBeNull] UANodeId? certificateTypeId)
        {
            // A null type id selects every certificate type of the pack. A non-null id that is a
            // null node id is replaced by the application's default certificate type. Any other id
            // is used as a one-element list. For example, null with a pack of two types gives two
            // entries, while UANodeId.Null gives just the default type.
            return certificateTypeId == null ? application.PackCertificateTypeIds : (IReadOnlyList<UANodeId>)new[] {
                certificateTypeId.IsNull ? application.DefaultCertificateTypeId : certificateTypeId };
        }

        // == GetOwnCertificate ==
        [NotNull]
        [Throws(typeof(UAException))]
        internal static IPkiCertificate GetOwnCertificate(
            [NotNull] this IEasyUAClientServerApplication application,
            [NotNull] string certificateSubId,
            [NotNull] UANodeId certificateTypeId)
        {
            // This is the same lookup as FindOwnCertificate, but a null result is turned into a
            // UAException. Callers can therefore rely on a non-null return.
            var certificate = application.FindOwnCertificate(certificateSubId, certificateTypeId);
            // A missing certificate gives a null lookup result, and this turns it into an
            // exception so that callers can rely on a non-null return.
            if (certificate == null)
            {
                // The message names both the sub-id and the type id, so pack failures collected by
                // GetOwnCertificatePack show which type was missing.
                throw UAException.Create(new CustomException(
                    $"The OPC UA application has no own certificate available for certificate sub-id \"{certificateSubId}\" and certificate type Id {certificateTypeId}.")
                    .SetErrorId("BriviNex.{6A95EB55}"));
            }
            // Reached only with a non-null certificate.
            return certificate;
        }

        // == SafeAssureOwnCertificateOrCertificatePack ==
        [ThrowsNothing]
        internal static bool SafeAssureOwnCertificateOrCertificatePack(
            [NotNull] this IEasyUAClientServerApplication application,
            [NotNull] UAAssureCertificateArguments assureCertificateArguments)
        {
#pragma warning disable CA1031 // Do not catch general exception types
            // Only UAException is turned into false. Other exceptions, such as
            // ArgumentNullException for null inputs, still propagate.
            try
            {
                // The aggregate UAException for failed pack types is caught below, so partial
                // success still gives false.
                application.AssureOwnCertificateOrCertificatePack(assureCertificateArguments);
                // True means that no type failed. It does not say whether any certificate was
                // created.
                return true;
            }
            catch (UAException)
            {
                // The caught exception is discarded, so the caller cannot tell which type failed.
                return false;
            }
#pragma warning restore CA1031 // Do not catch general exception types
        }

        // == Trace ==
        [NotNull]
        [ThrowsNothing]
        internal static IEasyUAClientServerApplication Trace(
            [NotNull] this IEasyUAClientServerApplication clientApplication)
        {
            // Wraps the application in a tracing decorator. The argument must not be null.
            return new TracingEasyUAClientServerApplication(Check.PassThroughNonNull(clientApplication, nameof(clientApplication)));
        }

        #region Auxiliary methods

        /// <summary>
        /// This assures a single certificate or pack, as selected by the type id in the arguments.
        /// It returns true only when it had to create one.
        /// </summary>
        [Throws(typeof(UAException))]
        private static bool AssureOwnCertificate(
            [NotNull] this IEasyUAClientServerApplication application,
            [NotNull] UAAssureCertificateArguments assureCertificateArguments)
        {
            // When the certificate exists, trusted peers are updated if requested, and then the
            // certificate is validated rather than recreated. A validation failure therefore
            // surfaces as an exception, not as a new certificate.
            if (application.HasOwnCertificateOrCertificatePack(assureCertificateArguments.CertificateSubId, assureCertificateArguments.CertificateTypeId))
            {
                // Since the loop passes a non-null entry from the type-id list, the check above
                // examines one type. Trusted peers are updated before validation, so a later
                // validation failure does not undo that update.
                if (assureCertificateArguments.UpdateTrustedPeerCertificates)
                    application.AssureOwnTrustedPeersCertificateOrCertificatePack(assureCertificateArguments.CertificateSubId, assureCertificateArguments.CertificateTypeId);

                // The same arguments object, with this pass's type id, drives validation, so only
                // the type just checked is validated.
                application.ValidateOwnCertificateOrCertificatePack(assureCertificateArguments);
                // False reports an existing certificate that passed validation. A certificate that
                // fails validation throws rather than returning here.
                return false; // Not creating new
            }

            // The create arguments are built from the assure arguments with true as the second
            // argument. The type id is copied explicitly so that the created certificate matches
            // the type that was checked.
            application.CreateOwnCertificateOrCertificatePack(
                new UACreateCertificateArguments(assureCertificateArguments, true)
                {
                    CertificateTypeId = assureCertificateArguments.CertificateTypeId
                });

            // True tells the loop in AssureOwnCertificateOrCertificatePack that this type was
            // newly created, which sets its overall result.
            return true;
        }

        #endregion
    }
}
