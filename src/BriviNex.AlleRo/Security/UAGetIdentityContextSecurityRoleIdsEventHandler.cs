/*
 * Declares the event handler signature for getting identity-context security role IDs. Both sender
 * and event arguments are declared not-null.
 */
#pragma warning disable 1591 // Missing XML comment

namespace BriviNex.EasyOpc.UA.Security
{
	[System.Runtime.InteropServices.ComVisible(false)]
	public delegate void UAGetIdentityContextSecurityRoleIdsEventHandler([JetBrains.Annotations.NotNull] object sender, [JetBrains.Annotations.NotNull] BriviNex.EasyOpc.UA.Security.OperationModel.UAGetIdentityContextSecurityRoleIdsEventArgs e);
}
