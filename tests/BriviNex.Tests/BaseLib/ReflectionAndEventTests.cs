using System;
using System.Linq;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Extensions.Internal;
using BriviNex.BaseLib.Internal;
using Xunit;
using Assert = Xunit.Assert;

namespace BriviNex.Tests.BaseLib
{
	public class ReflectionAndEventTests
	{
		private static int _staticHandlerCalls;

		private static void StaticHandler(object sender, EventArgs e) => _staticHandlerCalls++;

		[Fact]
		public void Method_lookup_by_name_alone_finds_a_public_method()
		{
			Assert.Null(typeof(string).TryGetMethod(nameof(string.IsNullOrEmpty), out var methodInfo));
			Assert.NotNull(methodInfo);
		}

		[Fact]
		public void Weak_handler_mimic_calls_a_static_handler()
		{
			_staticHandlerCalls = 0;
			var mimic = new WeakEventHandlerMimic<EventArgs>(StaticHandler);

			mimic.Handler(this, EventArgs.Empty);

			Assert.Equal(1, _staticHandlerCalls);
		}
	
		[Fact]
		public void A_full_trace_list_keeps_the_newest_entries()
		{
			var listener = new ListTraceListener { MaximumTraceEntryCount = 3 };
			foreach (var message in new[] { "a", "b", "c", "d" })
				listener.WriteLine(message);
			Assert.Equal(new[] { "b", "c", "d" }, listener.GetTraceEntries().Select(entry => entry.Message));

			listener.MaximumTraceEntryCount = 2;
			Assert.Equal(new[] { "c", "d" }, listener.GetTraceEntries().Select(entry => entry.Message));
		}
	}
}
