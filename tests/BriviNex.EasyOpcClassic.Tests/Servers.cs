using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using BriviNex.EasyOpc;
using Opc.StandIn;
using Xunit;

// The test classes run one after another: Mono (6.8) can crash (SIGSEGV in mono_assembly_load_reference) when
// several test threads load the product's referenced assemblies at once at the start of a run.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace BriviNex.EasyOpcClassic.Tests
{
	// The stand-in servers the tests talk to. Each test class uses its own server URL, so the servers (created on
	// first use with the default address space / areas) are not shared between tests that change them.
	internal static class Servers
	{
		// XML-DA: under Mono the product's .NET API DA client refuses "opcda" off Windows (COM is not available), so
		// the DA tests reach the stand-in DA server over its XML-DA factory.
		public static ServerDescriptor Da(string name) => new ServerDescriptor("http://localhost/StandIn/" + name);

		public static DaServer DaServer(string name) => StandInServers.Da("http://localhost/StandIn/" + name);

		// A&E has only the COM technology; the stand-in's OpcCom factory serves "opcae" URLs in process.
		public static ServerDescriptor Ae(string progId) => new ServerDescriptor("opcae://localhost/" + progId);

		public static AeServer AeServer(string progId) => StandInServers.Ae("opcae://localhost/" + progId);

		/// <summary>Waits until the condition holds, or the timeout (ms) passes; returns the last evaluation.</summary>
		public static bool WaitFor(Func<bool> condition, int millisecondsTimeout = 60000)
		{
			DateTime end = DateTime.UtcNow.AddMilliseconds(millisecondsTimeout);
			while (!condition())
			{
				if (DateTime.UtcNow > end)
					return condition();
				Thread.Sleep(20);
			}
			return true;
		}

		/// <summary>
		/// After an unsubscription, which reaches the server in the client's background task (changes written before
		/// that may still come): writes the item a new value (from the first one on) each round until a written value
		/// does not arrive; returns false if changes still arrive at the timeout.
		/// </summary>
		public static bool WaitForChangesToStop(DaAddressSpace space, DaNode item, int firstValue, Func<int, bool> arrived)
		{
			int value = firstValue;
			return WaitFor(() =>
			{
				space.Write(item, value);
				bool came = WaitFor(() => arrived(value), 500);
				value++;
				return !came;
			});
		}
	}

	// An observer that keeps what it is given (for the Rx front ends).
	internal sealed class Observer<T> : IObserver<T>
	{
		public readonly List<T> Values = new List<T>();
		public Exception Error;
		public bool Completed;
		public void OnNext(T value) { lock (Values) Values.Add(value); }
		public void OnError(Exception error) => Error = error;
		public void OnCompleted() => Completed = true;
		public bool Has(Func<T, bool> predicate, int timeout = 60000) => Servers.WaitFor(() => { lock (Values) return Values.Any(predicate); }, timeout);
	}
}
