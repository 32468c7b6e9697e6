/*
 * Abstract base that lets the response parser return each decoded discovery response kind under
 * one type.
 */
using JetBrains.Annotations;

using Opc.Ua;

namespace BriviNex.EasyOpc.UA.Sdk.PubSub.MessageMappings.Uadp
{
	internal abstract class UadpDiscoveryResponseMessage
	{
		#region Constructors and destructors

		protected UadpDiscoveryResponseMessage()
		{
		}

		#endregion
	}
}
