using System;
using System.Reflection;
using BriviNex.EasyOpc.UA;

namespace BriviNex.ServerOpcUA.Tests
{
	/// <summary>
	/// The server beneath its licensing step: the provider chain EasyUAServerCore builds for its host (tracing over the
	/// instance-licensing provider over the server itself), without the instance-licensing provider.
	/// </summary>
	internal static class EngineServer
	{
		public static void RemoveLicensingStep(EasyUAServerCore server)
		{
			Assembly assembly = typeof(EasyUAServerCore).Assembly;
			Type providerType = assembly.GetType("BriviNex.EasyOpc.UA.Implementation.IUAGenericServerProvider", true);
			Type tracingType = assembly.GetType("BriviNex.EasyOpc.UA.Implementation.TracingUAGenericServerProvider", true);
			object provider = Activator.CreateInstance(tracingType, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic,
				null, new object[] { server }, null);
			Type lazyType = typeof(Lazy<>).MakeGenericType(providerType);
			Delegate factory = Delegate.CreateDelegate(typeof(Func<>).MakeGenericType(providerType), provider,
				typeof(EngineServer).GetMethod(nameof(Identity), BindingFlags.Static | BindingFlags.NonPublic).MakeGenericMethod(providerType));
			object lazy = Activator.CreateInstance(lazyType, factory);
			typeof(EasyUAServerCore).GetField("_lazyGenericServerProvider", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(server, lazy);
		}

		private static T Identity<T>(object value) => (T)value;
	}
}
