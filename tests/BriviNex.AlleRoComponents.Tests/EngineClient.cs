using System;
using BriviNex.EasyOpc.UA;
using BriviNex.EasyOpc.UA.Implementation.NetSdk.Client;
using BriviNex.EasyOpc.UA.InformationModel;
using BriviNex.EasyOpc.UA.Internal;

namespace BriviNex.AlleRoComponents.Tests
{
	/// <summary>
	/// The engine-level client of BriviNex.AlleRo (the OPC Foundation SDK based client, with its UAEasyClientEngine,
	/// sessions and subscriptions), as EasyUAClientCore creates it beneath its licensing segments; like
	/// EasyUAClientCore, it offers a read-only model provider built on itself, which the specialized clients use.
	/// </summary>
	internal sealed class EngineClient : ForwardingEasyUAClient
	{
		private readonly IUAReadOnlyModelProvider _readOnlyModelProvider;

		private EngineClient() : base(new NetSdkEasyUAClient()) => _readOnlyModelProvider = new UAClientReadOnlyModelProvider(this);

		public static IEasyUAClient Create() => new EngineClient();

		protected override object GetService(Type serviceType, bool isRequired)
			=> serviceType == typeof(IUAReadOnlyModelProvider) ? _readOnlyModelProvider : base.GetService(serviceType, isRequired);
	}
}
