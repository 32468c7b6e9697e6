using JetBrains.Annotations;

namespace BriviNex.BaseLib.Security.OperationModel;

/// <summary>
/// Represents the method that will handle an event that verifies a user's identity token.
/// </summary>
/// <param name="sender">The source of the event.</param>
/// <param name="e">A <see cref="VerifyUserEventArgs"/> that contains the event data.</param>
[System.Runtime.InteropServices.ComVisible(false)]
[System.CLSCompliant(true)]
public delegate void VerifyUserEventHandler(
	[NotNull] object sender,
	[NotNull] VerifyUserEventArgs e);
