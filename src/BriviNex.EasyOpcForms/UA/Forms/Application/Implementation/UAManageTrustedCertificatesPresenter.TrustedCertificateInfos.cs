using System;
using System.Collections.Generic;
using System.Linq;
using JetBrains.Annotations;
using BriviNex.BaseLib.Security.Cryptography.PkiCertificates;
using BriviNex.BaseLib.Security.Cryptography.PkiCertificates.Extensions;
using BriviNex.EasyOpc.UA.Application;
using BriviNex.EasyOpc.UA.Application.Extensions;

namespace BriviNex.EasyOpc.UA.Forms.Application.Implementation
{
	internal partial class UAManageTrustedCertificatesPresenter
	{
		/// <summary>
		/// Lists the certificates in the own, trusted, issuer and rejected stores of the group, each once, with the
		/// stores it is in as its trust status (and Revoked when a CRL in the trusted or issuer store lists its serial
		/// number). Reading the application's own certificate pack may throw
		/// <see cref="OperationModel.UAException"/>.
		/// </summary>
		[NotNull, ItemNotNull]
		private static IEnumerable<TrustedCertificateInfo> GetTrustedCertificateInfos(
			[NotNull] IEasyUAClientServerApplication application, [NotNull] IPkiCommunicationStoreGroup storeGroup)
		{
			var defaultThumbprints = new HashSet<string>(application.GetOwnCertificatePack("", true).Values
				.Where(certificate => certificate != null).Select(certificate => certificate.SafeGetThumbprint()),
				StringComparer.OrdinalIgnoreCase);
			var revokedSerialNumbers = new HashSet<string>(new[] {storeGroup.TrustedStore, storeGroup.IssuerStore}
				.Where(store => store != null && store.SupportsCrls)
				.SelectMany(store => store.Crls.Cast<IPkiCrl>())
				.SelectMany(crl => crl.SafeGetRevokedCertificates()?.Cast<IPkiCrlEntry>() ?? Enumerable.Empty<IPkiCrlEntry>())
				.Select(entry => entry.SerialNumber), StringComparer.OrdinalIgnoreCase);

			// Each certificate once (the first one seen, by thumbprint), in the order first seen, with the statuses of
			// all stores it is in.
			return new[]
				{
					(Store: storeGroup.OwnStore, Status: CertificateTrustStatus.Own),
					(Store: storeGroup.TrustedStore, Status: CertificateTrustStatus.Trusted),
					(Store: storeGroup.IssuerStore, Status: CertificateTrustStatus.Issuer),
					(Store: storeGroup.RejectedStore, Status: CertificateTrustStatus.Rejected),
				}
				.Where(entry => entry.Store != null)
				.SelectMany(entry => entry.Store.Certificates.Cast<IPkiCertificate>()
					.Select(certificate => (Certificate: certificate, entry.Status)))
				.GroupBy(entry => entry.Certificate.SafeGetThumbprint(), StringComparer.OrdinalIgnoreCase)
				.Select(group =>
				{
					var certificate = group.First().Certificate;
					var status = group.Aggregate(CertificateTrustStatus.None, (result, entry) => result | entry.Status);
					if (revokedSerialNumbers.Contains(certificate.SafeGetSerialNumber()))
						status |= CertificateTrustStatus.Revoked;
					return new TrustedCertificateInfo(certificate, status, defaultThumbprints.Contains(group.Key));
				}).ToList();
		}
	}
}
