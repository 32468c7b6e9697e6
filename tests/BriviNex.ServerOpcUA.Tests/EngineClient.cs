using System;
using BriviNex.EasyOpc.UA;

namespace BriviNex.ServerOpcUA.Tests
{
	/// <summary>
	/// The engine-level client of BriviNex.AlleRo, as EasyUAClientCore creates it beneath its licensing segments.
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
