/*
 * Answers stack session queries for one NetSdkEasyUAClient by forwarding them to that client's
 * engine.
 */
using JetBrains.Annotations;
using BriviNex.BaseLib;
using BriviNex.EasyOpc.UA.Stack;

namespace BriviNex.EasyOpc.UA.Implementation.NetSdk.ClientServer
{
	/// <summary>
	/// Implementation of the <see cref="IUAClientStackAccess"/>
	/// specific to the <see cref="NetSdkEasyUAClient"/> class.
	/// </summary>
	internal class NetSdkEasyUAClientStackAccess : IUAClientStackAccess
	{
		/// <summary>
		/// Bound once at construction, so every query goes through the same client.
		/// </summary>
		[NotNull]
		private readonly NetSdkEasyUAClient _netSdkClient;

		public NetSdkEasyUAClientStackAccess([NotNull] NetSdkEasyUAClient netSdkClient)
		{
			_netSdkClient = netSdkClient;
		}

		#region IUAClientStackAccess Members

		public UAStackSessionInfo GetSessionInfo(UAEndpointDescriptor endpointDescriptor)
		{
			// Passes the client's current effective adaptable parameters with the endpoint, so
			// session info is obtained under the same settings the owning client uses.
			return _netSdkClient.ClientEngine.GetStackSessionInfo(endpointDescriptor, _netSdkClient.EffectiveAdaptableParameters);
		}
		#endregion
	}
}
