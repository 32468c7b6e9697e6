using System;
using BriviNex.EasyOpc.UA;

namespace BriviNex.AlleRoComponents.Tests
{
	/// <summary>
	/// The engine-level client of BriviNex.AlleRo (the OPC Foundation SDK based client, with its UAEasyClientEngine,
	/// sessions and subscriptions), as EasyUAClientCore creates it beneath its licensing segments.
	/// </summary>
	internal static class EngineClient
	{
		public static IEasyUAClient Create()
		{
			Type type = typeof(EasyUAClientCore).Assembly.GetType("BriviNex.EasyOpc.UA.Implementation.NetSdk.Client.NetSdkEasyUAClient", true);
			return (IEasyUAClient)Activator.CreateInstance(type);
		}
	}
}
