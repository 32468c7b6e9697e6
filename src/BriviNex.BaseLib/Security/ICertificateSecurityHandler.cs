using System.Runtime.InteropServices;
using BriviNex.BaseLib.Security.OperationModel;

namespace BriviNex.BaseLib.Security;

/// <summary>
/// A certificate security handler: the application subscribes to its events to supply local certificates
/// and to validate remote certificates.
/// </summary>
[ComVisible(false)]
public interface ICertificateSecurityHandler
{
	/// <summary>
	/// Event raised when local certificate(s) are requested.
	/// </summary>
	event GetCertificatesEventHandler GetLocalCertificates;

	/// <summary>
	/// Event raised when remote certificate is to be validated.
	/// </summary>
	event ValidateCertificateEventHandler ValidateRemoteCertificate;
}
