/*
 * Declares a lookup of stack session information for an endpoint descriptor. The endpoint must be
 * non-null, and the result may be null.
 */
#pragma warning disable 1591 // Missing XML comment

namespace BriviNex.EasyOpc.UA.Stack
{
	[System.Runtime.InteropServices.ComVisible(false)]
	public interface IUAClientStackAccess
	{
		[JetBrains.Annotations.CanBeNull]
		BriviNex.EasyOpc.UA.Stack.UAStackSessionInfo GetSessionInfo([JetBrains.Annotations.NotNull] BriviNex.EasyOpc.UA.UAEndpointDescriptor endpointDescriptor);
	}
}
