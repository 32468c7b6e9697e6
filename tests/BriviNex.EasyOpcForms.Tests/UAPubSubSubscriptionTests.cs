using System;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using BriviNex.BaseLib.Aliasing;
using BriviNex.BaseLib.ComponentModel.Design;
using BriviNex.EasyOpc.UA.Forms.Design;
using BriviNex.EasyOpc.UA.Forms.PubSub;
using BriviNex.EasyOpc.UA.Implementation.NetSdk.PubSub;
using BriviNex.EasyOpc.UA.PubSub;
using BriviNex.EasyOpc.UA.PubSub.Extensions;
using BriviNex.EasyOpc.UA.PubSub.OperationModel;
using BriviNex.PubSub.Tests;
using Xunit;

namespace BriviNex.EasyOpcForms.Tests
{
	// The "Test DataSet Subscription" verb of the subscribe-dataset arguments designer, on an OPC UA UDP connection to a
	// loopback port; the UADP messages are built by the test.
	public class UAPubSubSubscriptionTests
	{
		// The verb subscribes through the public EasyUASubscriber, whose licensing refuses (no licence exists), and
		// tells the refusal in an error box.
		[Fact]
		public void TestDataSetSubscriptionVerbTellsTheLicensingRefusal()
		{
			var arguments = new UASubscribeDataSetArguments(Loopback.Udp(Loopback.FreeUdpPort()));
			string shown = null;
			UiThread.Run(() =>
			{
				using var designer = new UASubscribeDataSetArgumentsDesigner();
				designer.Initialize(new ValueComponent(arguments));
				var verb = designer.Verbs.Cast<System.ComponentModel.Design.DesignerVerb>()
					.Single(v => v.CommandID == UASubscribeDataSetArgumentsDesigner.TestDataSetSubscriptionCommandID);
				using var owner = new Form { Text = "Owner" };
				UiThread.WhenFormOpens(f => f == owner, f =>
				{
					// The subscriber and the verb's await deliver through the synchronization context of this thread.
					SynchronizationContext.SetSynchronizationContext(new ControlSynchronizationContext(owner));
					verb.Invoke();
					return true;
				});
				// (Other tests, running beside this one, may show forms of their own: the verb's is told by its text.)
				string Shown(Form f) => string.Join("\n", new[] { f.Text }.Concat(UiThread.Descendants(f).OfType<Label>().Select(label => label.Text)));
				UiThread.WhenFormOpens(f => f != owner && Shown(f).Contains("OPC UA dataset subscription test failure"), f =>
				{
					shown = Shown(f);
					f.Close();
					owner.Close();
					return true;
				}, 30000);
				owner.ShowDialog();
			});
			Assert.NotNull(shown);
			Assert.Contains("OPC UA dataset subscription test failure", shown);
			Assert.Contains("licen", shown, StringComparison.OrdinalIgnoreCase);
		}

		// Beneath the licensing wrappers, the verb's subscription test (TestSubscriptionAsync) on the engine-level
		// subscriber receives a dataset, which UADataSetDataControl shows: its fields, and its header.
		[Fact]
		public void DataSetDataControlShowsTheFieldsAndTheHeaderOfTheReceivedDataSet()
		{
			int port = Loopback.FreeUdpPort();
			// The subscription test also ends on the first receive timeout: under load the first datagram can come later than
			// the 3 s inferred for a datagram connection.
			var arguments = new UASubscribeDataSetArguments(null, new UADataSetSubscriptionDescriptor(Loopback.Udp(port),
				new UASubscriberCommunicationParameters { MessageReceiveTimeout = 15000 }, UASubscribeDataSetFilter.Default));
			UADataSetData dataSetData;
			using (var subscriber = new NetSdkEasyUASubscriber(AliasingManagement.Instance.AliasRepository))
			{
				var task = subscriber.TestSubscriptionAsync(arguments, 15000);
				// A datagram can come before the channel listens: it is sent until the test ends.
				while (!task.Wait(300))
					Loopback.Send(port, Uadp.KeyFrame(42, "hello", publisherId: 7, writerGroupId: 3, dataSetWriterId: 5));
				dataSetData = task.Result;
			}
			Assert.NotNull(dataSetData);

			string[][] rows = null;
			string publisherId = null, writerGroupId = null, dataSetWriterId = null;
			UiThread.Run(() =>
			{
				using var form = new Form { Text = "Dataset data", Width = 700, Height = 320 };
				var control = new UADataSetDataControl { Dock = DockStyle.Fill, ShowServerTimestampColumn = false, ShowSourceTimestampColumn = false };
				form.Controls.Add(control);
				control.Value = dataSetData;
				UiThread.WhenFormOpens(f => f == form, f =>
				{
					rows = UiThread.Find<ListView>(control).Items.Cast<ListViewItem>()
						.Select(item => item.SubItems.Cast<ListViewItem.ListViewSubItem>().Select(subItem => subItem.Text).ToArray()).ToArray();
					publisherId = control.Controls.Find("publisherIdTextBox", true).Single().Text;
					writerGroupId = control.Controls.Find("writerGroupIdTextBox", true).Single().Text;
					dataSetWriterId = control.Controls.Find("dataSetWriterIdTextBox", true).Single().Text;
					f.Close();
					return true;
				});
				form.ShowDialog();
			});
			Assert.Equal(2, rows.Length);
			Assert.Equal(new[] { "#0", "42" }, rows[0].Take(2));
			Assert.Equal(new[] { "#1", "hello" }, rows[1].Take(2));
			Assert.Equal("[Byte]7", publisherId);
			Assert.Equal("3", writerGroupId);
			Assert.Equal("5", dataSetWriterId);
		}

		// Mono keeps one WindowsFormsSynchronizationContext for the process, bound to the first thread that ran a message
		// loop, and the tests run each on a new UI thread: this context marshals to a control of the current UI thread,
		// as the WinForms context does on .NET.
		private sealed class ControlSynchronizationContext : SynchronizationContext
		{
			private readonly Control _control;

			public ControlSynchronizationContext(Control control) => _control = control;

			public override void Post(SendOrPostCallback d, object state) => _control.BeginInvoke(d, state);

			public override void Send(SendOrPostCallback d, object state) => _control.Invoke(d, state);

			public override SynchronizationContext CreateCopy() => this;
		}
	}
}
