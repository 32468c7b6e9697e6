using System.ComponentModel;
using System.Runtime.InteropServices;
using BriviNex.BaseLib.ComponentModel.Internal;

namespace BriviNex.BaseLib.Security;

/// <summary>
/// Specifies the sources of a security certificate.
/// </summary>
[Description("Specifies the sources of a security certificate.")]
[Designable]
[DisplayName2("Certificate Source Types")]
[Guid("871981D0-E352-4202-BA92-836A785709AB")]
[Flags]
[CLSCompliant(true)]
[ComVisible(true)]
public enum CertificateSourceTypes
{
	/// <summary>
	/// No certificate source.
	/// </summary>
	[Description("No certificate source.")]
	[DisplayName2("None")]
	None = 0,

	/// <summary>
	/// The certificate will be read from a file.
	/// </summary>
	[Description("The certificate will be read from a file.")]
	[DisplayName2("File")]
	File = 0x0001,

	/// <summary>
	/// The certificate will be obtained from a PKI certificate store.
	/// </summary>
	[Description("The certificate will be obtained from a PKI certificate store.")]
	[DisplayName2("PKI Store")]
	PkiStore = 0x0002,
}
