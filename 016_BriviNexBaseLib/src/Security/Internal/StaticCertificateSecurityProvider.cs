using System.Runtime.InteropServices;
using JetBrains.Annotations;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.OperationModel;
using BriviNex.BaseLib.OperationModel.Generic;
using BriviNex.BaseLib.Security.Cryptography.PkiCertificates;

// ReSharper disable once CheckNamespace
namespace BriviNex.BaseLib.Security.Internal;

/// <summary>
/// A reusable portion of actual code implementing the <see cref="ICertificateSecurityProvider" /> interface,
/// using parameters.
/// </summary>
/// <remarks>
/// This object provides method implementations (and other stuff) common for all platforms. All platforms may use unmodified.
/// </remarks>
[ComVisible(false)]
public class StaticCertificateSecurityProvider : ICertificateSecurityProvider
{
	/// <summary>
	/// Constructor.
	/// </summary>
	public StaticCertificateSecurityProvider([NotNull] StaticCertificateSecurityParameters parameters)
	{
		Always.RequiresNotNull(parameters);

		Parameters = parameters;
	}

	/// <summary>
	/// Gets the parameters.
	/// </summary>
	[NotNull]
	public StaticCertificateSecurityParameters Parameters { get; }

	#region ICertificateSecurityProvider interface

	public ValueResult<PkiCertificateCollection>? GetLocalCertificates(GetCertificatesInput input)
	{
		Always.RequiresNotNull(input);

		var certificates = new PkiCertificateCollection();
		foreach (var query in Parameters.LocalCertificateQueries)
		{
			var certificateResult = CertificateQuery.GetCertificate(query);
			if (!certificateResult.Succeeded)
				return ValueResult.FromFailed<PkiCertificateCollection>(certificateResult);

			certificates.Add(certificateResult.Value);
		}

		return ValueResult.Success(certificates);
	}

	public IPkiCertificate? SelectLocalCertificate(object sender, object target,
		PkiCertificateCollection? localCertificates, IPkiCertificate? remoteCertificate,
		string[]? acceptableIssuers)
	{
		Always.RequiresNotNull(sender);
		Always.RequiresNotNull(target);
		Always.RequiresNullOrAllNotNull(localCertificates);
		Always.RequiresNullOrAllNotNull(acceptableIssuers);

		return localCertificates?.Count > 0 ? localCertificates[0] : null;
	}

	public bool ValidateRemoteCertificate(ValidateCertificateInput input)
	{
		Always.RequiresNotNull(input);

		return input.TransportPolicyErrors == TransportPolicyErrors.None ||
			Parameters.RemoteCertificateAcceptancePolicy.AcceptAnyCertificate;
	}

	#endregion
}
