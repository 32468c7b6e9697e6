/*
 * Mutable holder for one integer signature size, exposed as a public field.
 */
namespace BriviNex.EasyOpc.UA.Sdk.PubSub
{
	internal class SecurityParameters
	{
		public int SignatureSize;
	}
}
