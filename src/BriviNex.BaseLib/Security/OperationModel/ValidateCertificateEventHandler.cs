using JetBrains.Annotations;

namespace BriviNex.BaseLib.Security.OperationModel;

/// <summary>
/// Represents the method that will handle an event that validates a certificate.
/// </summary>
/// <param name="sender">The source of the event.</param>
/// <param name="e">A <see cref="ValidateCertificateEventArgs"/> that contains the event data.</param>
[System.Runtime.InteropServices.ComVisible(false)]
[System.CLSCompliant(true)]
public delegate void ValidateCertificateEventHandler(
	[NotNull] object sender,
	[NotNull] ValidateCertificateEventArgs e);
