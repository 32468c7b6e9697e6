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
		/// number). With <paramref name="only"/> given, yields just the current info of that certificate (with no
		/// trust status when no store holds it any longer). Reading the application's own certificate pack may throw
		/// <see cref="OperationModel.UAException"/>.
		/// </summary>
		[NotNull, ItemNotNull]
		private static IEnumerable<TrustedCertificateInfo> GetTrustedCertificateInfos(
			[NotNull] IEasyUAClientServerApplication application, [NotNull] IPkiCommunicationStoreGroup storeGroup,
			[CanBeNull] TrustedCertificateInfo only)
		{
			var defaultThumbprints = new HashSet<string>(application.GetOwnCertificatePack("", true).Values
				.Where(certificate => certificate != null).Select(certificate => certificate.SafeGetThumbprint()),
				StringComparer.OrdinalIgnoreCase);
			var revokedSerialNumbers = new HashSet<string>(new[] {storeGroup.TrustedStore, storeGroup.IssuerStore}
				.Where(store => store != null && store.SupportsCrls)
				.SelectMany(store => store.Crls.Cast<IPkiCrl>())
				.SelectMany(crl => crl.SafeGetRevokedCertificates()?.Cast<IPkiCrlEntry>() ?? Enumerable.Empty<IPkiCrlEntry>())
				.Select(entry => entry.SerialNumber), StringComparer.OrdinalIgnoreCase);

			// Thumbprint -> certificate and status, in the order first seen.
			var entries = new Dictionary<string, KeyValuePair<IPkiCertificate, CertificateTrustStatus>>(StringComparer.OrdinalIgnoreCase);
			var order = new List<string>();
			void AddStore([CanBeNull] IPkiStore store, CertificateTrustStatus status)
			{
				if (store == null)
					return;
				foreach (var certificate in store.Certificates.Cast<IPkiCertificate>())
				{
					var thumbprint = certificate.SafeGetThumbprint();
					if (only != null && !string.Equals(thumbprint, only.Thumbprint, StringComparison.OrdinalIgnoreCase))
						continue;
					if (entries.TryGetValue(thumbprint, out var entry))
						entries[thumbprint] = new KeyValuePair<IPkiCertificate, CertificateTrustStatus>(entry.Key, entry.Value | status);
					else
					{
						entries.Add(thumbprint, new KeyValuePair<IPkiCertificate, CertificateTrustStatus>(certificate, status));
						order.Add(thumbprint);
					}
				}
			}
			AddStore(storeGroup.OwnStore, CertificateTrustStatus.Own);
			AddStore(storeGroup.TrustedStore, CertificateTrustStatus.Trusted);
			AddStore(storeGroup.IssuerStore, CertificateTrustStatus.Issuer);
			AddStore(storeGroup.RejectedStore, CertificateTrustStatus.Rejected);

			if (only != null && order.Count == 0)
				return new[] {new TrustedCertificateInfo(only.Certificate, CertificateTrustStatus.None, false)};
			return order.Select(thumbprint =>
			{
				var entry = entries[thumbprint];
				var status = entry.Value;
				if (revokedSerialNumbers.Contains(entry.Key.SafeGetSerialNumber()))
					status |= CertificateTrustStatus.Revoked;
				return new TrustedCertificateInfo(entry.Key, status, defaultThumbprints.Contains(thumbprint));
			}).ToList();
		}
	}
}
