/*
 * Internal helpers behind the public certificate extension methods. GetCertificateTypeIdList turns
 * an optional certificate type id into the list of type ids to act on. GetOwnCertificate and
 * CanFindOwnCertificate are the throwing and non-throwing forms of FindOwnCertificate.
 * AssureOwnCertificate is the single-type step that AssureOwnCertificateOrCertificatePack runs
 * once per type id while application events are locked.
 */
using JetBrains.Annotations;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Extensions.Internal;
using BriviNex.BaseLib.OperationModel;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Portable;
using BriviNex.BaseLib.Security.Cryptography.PkiCertificates;
using BriviNex.EasyOpc.UA.AddressSpace;
using BriviNex.EasyOpc.UA.OperationModel;
using System.Collections.Generic;

namespace BriviNex.EasyOpc.UA.Application.Extensions
{
    public static partial class IEasyUAClientServerApplicationExtension
    {
        /// <summary>
        /// <para>Determines whether the own certificate the application is currently configured to use, is available.</para>
        /// </summary>
        [ThrowsNothing]
        internal static bool CanFindOwnCertificate(
            [NotNull] this IEasyUAClientServerApplication application, [NotNull] string certificateSubId, [NotNull] UANodeId certificateTypeId)
        {
            // Not throwing
            var result = ValueResult.PerformOperation(() => application.FindOwnCertificate(certificateSubId, certificateTypeId));
            // A lookup that fails with an exception and one that finds no certificate both give
            // false.
            return result.Succeeded && result.Value != null;
        }

        /// <summary>
        /// A null id selects the whole pack (PackCertificateTypeIds). A non-null id whose IsNull is
        /// true, such as UANodeId.Null, gives the one-element list [DefaultCertificateTypeId]. Any
        /// other id gives a list holding just that id.
        /// </summary>
        [ItemNotNull, NotNull]
        [ThrowsNothing]
        internal static IReadOnlyList<UANodeId> GetCertificateTypeIdList([NotNull] this IEasyUAClientServerApplication application,
            [CanBeNull] UANodeId certificateTypeId)
        {
            return certificateTypeId != null ? new[] { certificateTypeId.IsNull ? application.DefaultCertificateTypeId : certificateTypeId } : application.PackCertificateTypeIds;
        }

        /// <summary>
        /// <para>Gets the own certificate the application is currently configured to use.</para>
        /// </summary>
        [NotNull]
        [Throws(typeof(UAException))]
        internal static IPkiCertificate GetOwnCertificate([NotNull] this IEasyUAClientServerApplication application,
            [NotNull] string certificateSubId, [NotNull] UANodeId certificateTypeId)
        {
            var pkiCertificate = application.FindOwnCertificate(certificateSubId, certificateTypeId);
            // GetOwnCertificatePack calls this when an incomplete pack is not allowed, so a
            // missing type surfaces here as an error instead of a null entry.
            if (pkiCertificate == null)
            {
                throw UAException.Create(new CustomException(
                    $"The OPC UA application has no own certificate available for certificate sub-id \"{certificateSubId}\" and certificate type Id {certificateTypeId}.").
                    SetErrorId("BriviNex.{6A95EB55}"));
            }

            return pkiCertificate;
        }

        /// <summary>
        /// <para>Assures presence and validity of the own certificate or certificate pack the application is currently configured to use.</para>
        /// </summary>
        /// <returns>
        /// True if the own certificate or certificate pack has been assured successfully, false if an error occurred.
        /// </returns>
        [ThrowsNothing]
        internal static bool SafeAssureOwnCertificateOrCertificatePack(
            [NotNull] this IEasyUAClientServerApplication application, [NotNull] UAAssureCertificateArguments assureCertificateArguments)
        {
            // Only UAException is turned into false; any other exception type still propagates to
            // the caller.
            try
            {
                // The returned flag, which says whether a new certificate was created, is
                // discarded. A true result therefore means success, not creation.
                AssureOwnCertificateOrCertificatePack(application, assureCertificateArguments);
            }
            catch (UAException)
            {
                return false;
            }

            return true;
        }

        #region Miscellaneous Implementation

        /// <summary>
        /// <para>Enables tracing of the methods on the given <see cref="IEasyUAClientServerApplication"/> object.</para>
        /// </summary>
        [NotNull]
        [ThrowsNothing]
        internal static IEasyUAClientServerApplication Trace([NotNull] this IEasyUAClientServerApplication clientApplication)
        {
            // The wrapper is built around the same instance, which is first checked for null.
            return new Implementation.TracingEasyUAClientServerApplication(Check.PassThroughNonNull(clientApplication, nameof(clientApplication)));
        }

        #endregion

        #region Implementation Methods

        /// <summary>
        /// Returns true only when a certificate was created. The caller passes a copy of its
        /// arguments with CertificateTypeId set to one type, so each call examines a single
        /// certificate type.
        /// </summary>
        [Throws(typeof(UAException))]
        private static bool AssureOwnCertificate(
            [NotNull] this IEasyUAClientServerApplication application, [NotNull] UAAssureCertificateArguments assureCertificateArguments)
        {
            // An existing certificate is never recreated. It only gets the optional trusted-peer
            // update and then validation.
            if (application.HasOwnCertificateOrCertificatePack(assureCertificateArguments.CertificateSubId, assureCertificateArguments.CertificateTypeId))
            {
                if (assureCertificateArguments.UpdateTrustedPeerCertificates)
                {
                    application.AssureOwnTrustedPeersCertificateOrCertificatePack(assureCertificateArguments.CertificateSubId, assureCertificateArguments.CertificateTypeId);
                }
                application.ValidateOwnCertificateOrCertificatePack(assureCertificateArguments);
                return false;
            }

            // CertificateTypeId is copied explicitly onto the creation arguments, so the
            // certificate is created for the same type that was just checked.
            application.CreateOwnCertificateOrCertificatePack(new UACreateCertificateArguments(assureCertificateArguments, true)
            {
                CertificateTypeId = assureCertificateArguments.CertificateTypeId,
            });
            return true;
        }

        #endregion
    }
}
