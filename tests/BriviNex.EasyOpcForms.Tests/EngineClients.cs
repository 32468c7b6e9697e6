using System;
using System.Reflection;
using BriviNex.EasyOpc.AlarmsAndEvents;
using BriviNex.EasyOpc.DataAccess;
using BriviNex.EasyOpc.UA;

namespace BriviNex.EasyOpcForms.Tests
{
	/// <summary>
	/// The engine-level clients, as the client cores create them beneath their licensing segments: the .NET API leaf
	/// clients of OPC Classic, and the SDK client of OPC UA.
	/// </summary>
	internal static class EngineClients
	{
		public static IEasyDAClient CreateDAClient() =>
			(IEasyDAClient)Create(typeof(EasyDAClientCore).Assembly, "BriviNex.EasyOpc.Implementation.NetApi.DataAccess.NetApiEasyDAClient");

		public static IEasyAEClient CreateAEClient() =>
			(IEasyAEClient)Create(typeof(EasyAEClientCore).Assembly, "BriviNex.EasyOpc.Implementation.NetApi.AlarmsAndEvents.NetApiEasyAEClient");

		public static IEasyUAClient CreateUAClient() =>
			(IEasyUAClient)Create(typeof(EasyUAClientCore).Assembly, "BriviNex.EasyOpc.UA.Implementation.NetSdk.Client.NetSdkEasyUAClient");

		private static object Create(Assembly assembly, string typeName) =>
			Activator.CreateInstance(assembly.GetType(typeName, true), nonPublic: true);
	}
}
