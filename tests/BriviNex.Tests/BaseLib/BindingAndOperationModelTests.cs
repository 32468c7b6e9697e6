using System;
using BriviNex.BaseLib;
using BriviNex.BaseLib.ComponentModel.Referencing;
using BriviNex.BaseLib.Instrumentation;
using BriviNex.BaseLib.LiveBinding;
using BriviNex.BaseLib.Office.Excel;
using BriviNex.BaseLib.Runtime.Serialization;
using Xunit;
using Assert = Xunit.Assert;

namespace BriviNex.Tests.BaseLib
{
	public class BindingAndOperationModelTests
	{
		private sealed class RecordingBinder : PointBinderCore
		{
			public bool? OnlineChangedArgument;

			protected override void OnOnlineChanged(bool newValue)
			{
				base.OnOnlineChanged(newValue);
				OnlineChangedArgument = newValue;
			}
		}

		public class Display : System.ComponentModel.Component
		{
			public string Text { get; set; }
		}

		[Fact]
		public void A_binding_is_bound_only_on_the_binder_that_holds_it()
		{
			using (var display = new Display())
			using (var holder = new RecordingBinder())
			using (var other = new RecordingBinder())
			{
				var binding = new PointBinding { ValueTarget = new ValueTarget(display, "Text", null) };
				holder.Bind(binding);

				Assert.True(holder.IsBound(binding));
				Assert.False(other.IsBound(binding));
				holder.Unbind(binding);
			}
		}

		[Fact]
		public void The_online_changed_hook_receives_the_new_value()
		{
			using (var binder = new RecordingBinder())
			{
				binder.Online = true;
				Assert.True(binder.OnlineChangedArgument);

				binder.Online = false;
				Assert.False(binder.OnlineChangedArgument);
			}
		}

		[Fact]
		public void A_copied_log_entry_keeps_the_timestamp_and_equals_the_original()
		{
			var entry = new LogEntryEventArgs("Source", "Message", LogEntryType.Warning, 7)
			{
				Timestamp = new DateTime(2020, 1, 2, 3, 4, 5, DateTimeKind.Utc)
			};

			var copy = new LogEntryEventArgs(entry);

			Assert.Equal(entry.Timestamp, copy.Timestamp);
			Assert.Equal(entry, copy);
		}

		[Fact]
		public void Member_not_found_exception_keeps_the_member_name_over_a_binary_round_trip()
		{
			var copy = SerializationUtilities.CloneBinary(new MemberNotFoundException("Pressure"));

			Assert.Equal("Pressure", copy.MemberName);
		}

		[Fact]
		public void Excel_function_arguments_format_a_date_as_a_date_constant()
		{
			string text = ExcelUtilities.FormatFunctionArguments(new object[] { "a", new DateTime(2020, 1, 2) });

			Assert.Equal("\"a\",DATEVALUE(\"01/02/2020 00:00:00\")", text);
		}

		[Fact]
		public void Excel_clipboard_text_keeps_a_formula_with_a_string_literal()
		{
			string formula = ExcelUtilities.FormatFormula(ExcelUtilities.FormatFunction("RTD", new object[] { "BriviNex.Rtd", "Item" }));

			Assert.Equal(formula, ExcelUtilities.GetClipboardText(formula));
		}
	}
}
