using System.ComponentModel;
using System.Runtime.InteropServices;
using JetBrains.Annotations;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Security.OperationModel;

namespace BriviNex.BaseLib.Security.ComTypes;

/// <summary>
/// Describes the event interface for the certificate security handler.
/// </summary>
[ComVisible(true)]
[Description("Infrastructure. An implementation of certificate security handler.")]
[Guid("B4034E9F-559E-4FBA-AFBB-2EB67EE6ED9A")]
[InterfaceKind(ComInterfaceKind.Events)]
[InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
public interface DCertificateSecurityHandlerEvents
{
	/// <summary>
	/// Raised when local certificate(s) are requested.
	/// </summary>
	[Description("Raised when local certificate(s) are requested.")]
	[DispId(1001)]
	void GetLocalCertificates([NotNull] object sender0, [NotNull] GetCertificatesEventArgs eventArgs);

	/// <summary>
	/// Raised when remote certificate is to be validated.
	/// </summary>
	[Description("Raised when remote certificate is to be validated.")]
	[DispId(1002)]
	void ValidateRemoteCertificate([NotNull] object sender0, [NotNull] ValidateCertificateEventArgs eventArgs);
}
