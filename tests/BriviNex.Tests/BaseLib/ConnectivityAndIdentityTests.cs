using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Linq;
using BriviNex.BaseLib.Components;
using BriviNex.BaseLib.Diagnostics.Managed;
using BriviNex.BaseLib.Diagnostics.Utilities;
using BriviNex.BaseLib.Runtime.Serialization;
using Xunit;
using Assert = Xunit.Assert;

namespace BriviNex.Tests.BaseLib
{
	public class ConnectivityAndIdentityTests
	{
		[Fact]
		public void Linear_converter_made_in_a_container_converts_and_belongs_to_it()
		{
			using (var container = new Container())
			{
				var converter = new LinearConverter(container);

				Assert.Equal(50.0, converter.Convert(50, null, CultureInfo.InvariantCulture));
				Assert.Contains(converter, container.Components.Cast<IComponent>());
			}
		}

		[Fact]
		public void Linear_converter_keeps_its_points_and_limits_in_a_clone_and_a_binary_round_trip()
		{
			var converter = new LinearConverter(4, 20, 0, 100,
				OffLimitBehavior.Normal, OffLimitBehavior.Clamp, OffLimitBehavior.Normal, OffLimitBehavior.Normal);

			foreach (var copy in new[] { (LinearConverter)converter.Clone(), SerializationUtilities.CloneBinary(converter) })
			{
				Assert.Equal(50.0, copy.EvaluateF(12));
				Assert.Equal(100.0, copy.EvaluateF(30));
				Assert.True(copy.ValueEquals(converter));
			}
		}

		[Fact]
		public void Status_to_color_converter_made_in_a_container_has_default_colors_and_belongs_to_it()
		{
			using (var container = new Container())
			{
				var converter = new StatusToColorConverter(container);

				Assert.Equal(StatusToColorConverter.DefaultNormalColor, converter.Convert(true, null, CultureInfo.InvariantCulture));
				Assert.Equal(StatusToColorConverter.DefaultErrorColor, converter.Convert(false, null, CultureInfo.InvariantCulture));
				Assert.Contains(converter, container.Components.Cast<IComponent>());
			}
		}

		[Fact]
		public void Status_to_color_converter_keeps_its_colors_in_a_copy_and_a_binary_round_trip()
		{
			var converter = new StatusToColorConverter(Color.Black, Color.Green, Color.Orange, Color.Purple);

			foreach (var copy in new[] { new StatusToColorConverter(converter), SerializationUtilities.CloneBinary(converter) })
			{
				Assert.Equal(Color.Green, copy.Convert(true, null, CultureInfo.InvariantCulture));
				Assert.Equal(Color.Purple, copy.Convert(false, null, CultureInfo.InvariantCulture));
				Assert.True(copy.ValueEquals(converter));
			}
		}

		[Fact]
		public void Trace_error_without_arguments_writes_a_message_with_braces()
		{
			// Flush loads the tracer's configuration first, which may replace the listeners.
			ManagedTracer.Instance.Flush();
			var writer = new StringWriter();
			var listener = new TextWriterTraceListener(writer);
			ManagedTracer.Instance.Listeners.Add(listener);
			try
			{
				TraceUtilities.TraceError("Value {not an argument} was lost");
				listener.Flush();
			}
			finally
			{
				ManagedTracer.Instance.Listeners.Remove(listener);
				listener.Dispose();
			}

			Assert.Contains("Value {not an argument} was lost", writer.ToString());
		}
	}
}
