using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using BriviNex.EasyOpc.UA;
using BriviNex.EasyOpc.UA.Forms.LiveControls;
using BriviNex.EasyOpc.UA.OperationModel;
using Xunit;

namespace BriviNex.EasyOpcForms.Tests
{
	// The live data view, subscribed with the engine-level client to a data variable of the started EasyUAServer whose
	// value changes on each read.
	[Collection(UAServerCollection.Name)]
	public class UALiveDataViewTests
	{
		private readonly UAServerFixture _fixture;

		public UALiveDataViewTests(UAServerFixture fixture)
		{
			_fixture = fixture;
		}

		[Fact]
		public void ShowsTheChangingValueOfTheMonitoredItem()
		{
			var valuesShown = new List<string>();
			string itemShown = "(none)";
			UiThread.Run(() =>
			{
				var client = EngineClients.CreateUAClient();
				var form = new Form { Text = "Live data", Width = 640, Height = 240 };
				var view = new UALiveDataView { Dock = DockStyle.Fill };
				// Set up as the designer's code does (ISupportInitialize); EndInit puts the view online at run time.
				view.BeginInit();
				view.Client = client;
				form.Controls.Add(view);
				var counter = new UANodeDescriptor("nsu=" + EasyUAServerCore.DefaultObjectsNamespaceUriString + ";s=Data.Counter");
				view.MonitoredItemArgumentsCollection.Add(
					new UAMonitoredItemArguments(null, _fixture.Endpoint, counter, new UAMonitoringParameters(100)));
				view.EndInit();
				// The value column follows the description column; the view draws its items on demand (virtual mode).
				UiThread.WhenFormOpens(f => f == form, f =>
				{
					var listView = UiThread.Find<ListView>(f);
					if (listView == null || listView.VirtualListSize == 0)
						return false;
					var item = listView.Items[0];
					itemShown = string.Join(" | ", item.SubItems.Cast<ListViewItem.ListViewSubItem>().Select(subItem => subItem.Text));
					string value = item.SubItems[1].Text;
					if (!string.IsNullOrEmpty(value) && !valuesShown.Contains(value))
						valuesShown.Add(value);
					if (valuesShown.Count < 3)
						return false;
					f.Close();
					return true;
				}, 30000);
				form.ShowDialog();
				// The view goes offline (unsubscribes) when disposed, so before the client is.
				form.Dispose();
				((IDisposable)client).Dispose();
			});
			Assert.True(valuesShown.Count >= 3, "values shown: " + string.Join(", ", valuesShown) + "; the item last shown: " + itemShown);
			Assert.All(valuesShown, value => Assert.True(int.TryParse(value, out _), "not a number: " + value));
		}
	}
}
