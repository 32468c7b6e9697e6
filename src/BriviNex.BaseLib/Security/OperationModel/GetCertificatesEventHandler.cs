using JetBrains.Annotations;

namespace BriviNex.BaseLib.Security.OperationModel;

/// <summary>
/// Represents the method that will handle an event that supplies the certificates used for authentication.
/// </summary>
/// <param name="sender">The source of the event.</param>
/// <param name="e">A <see cref="GetCertificatesEventArgs"/> that contains the event data.</param>
[System.Runtime.InteropServices.ComVisible(false)]
[System.CLSCompliant(true)]
public delegate void GetCertificatesEventHandler(
	[NotNull] object sender,
	[NotNull] GetCertificatesEventArgs e);
