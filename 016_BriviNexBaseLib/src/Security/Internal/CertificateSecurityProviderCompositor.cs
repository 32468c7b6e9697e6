/*
 * Implements the certificate security interface by fanning each call out over the providers in
 * Interfaces, which come from InterfaceCompositorBase. The two lookups map every provider's answer
 * through Select and hand that sequence to FirstNotNullOrDefault, so the plugged order decides
 * whose answer is used. Remote validation accepts a certificate as soon as any one provider
 * accepts it.
 */
using System.Runtime.InteropServices;
using JetBrains.Annotations;
using BriviNex.BaseLib.Collections.Generic.Internal.Extensions;
using BriviNex.BaseLib.Composition;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.OperationModel.Generic;
using BriviNex.BaseLib.Security.Cryptography.PkiCertificates;
using BriviNex.BaseLib.Testing;

namespace BriviNex.BaseLib.Security.Internal;

/// <summary>
/// A non-virtual platform-specific compositor of the <see cref="ICertificateSecurityProvider"/> interface.
/// </summary>
/// <remarks>
/// Dispatches all members to all plugged instances and returns merged values.
/// </remarks>
[ComVisible(false)]
[Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.83.1181.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
public class CertificateSecurityProviderCompositor : InterfaceCompositorBase<ICertificateSecurityProvider>,

	// This interface
	ICertificateSecurityProvider
{
	#region ICertificateSecurityProvider interface

	public ValueResult<PkiCertificateCollection>? GetLocalCertificates(GetCertificatesInput input)
	{
		Always.RequiresNotNull(input);

		// Select is lazy, so how many providers are actually queried depends on how
		// FirstNotNullOrDefault walks the sequence.
		return
			Interfaces
				.Select(provider => provider.GetLocalCertificates(input))
				.FirstNotNullOrDefault();
	}

	public IPkiCertificate? SelectLocalCertificate(object sender, object target, PkiCertificateCollection? localCertificates, IPkiCertificate? remoteCertificate, string[]? acceptableIssuers)
	{
		Always.RequiresNotNull(sender);
		Always.RequiresNotNull(target);
		Always.RequiresNullOrAllNotNull(localCertificates);
		Always.RequiresNullOrAllNotNull(acceptableIssuers);

		return
			Interfaces
				.Select(provider => provider.SelectLocalCertificate(sender, target, localCertificates, remoteCertificate, acceptableIssuers))
				.FirstNotNullOrDefault();
	}

	public bool ValidateRemoteCertificate(ValidateCertificateInput input)
	{
		Always.RequiresNotNull(input);

		// Any stops at the first provider that returns true, so later providers are not consulted
		// for that call; with no plugged providers the result is false, which rejects the
		// certificate.
		return
			Interfaces.Any(provider => provider.ValidateRemoteCertificate(input));
	}

	#endregion
}
