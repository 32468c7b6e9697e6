using System.Windows.Forms;
using BriviNex.BaseLib;
using BriviNex.EasyOpc.UA.Engine;
using BriviNex.EasyOpc.UA.Forms.Browsing;
using BriviNex.EasyOpc.UA.Forms.Implementation;
using BriviNex.EasyOpc.UA.Forms.PubSub;
using Xunit;

namespace BriviNex.EasyOpcForms.Tests
{
	// Controls and parameters of the UA forms that keep their state apart: a control loading a new value leaves the
	// one it held before as it was, a copy does not share its parts with the original, and a new control shows one
	// label of each local/UTC pair.
	public class UAFormsStateTests
	{
		[Fact]
		public void SettingANewEndpointSelectionPolicyLeavesThePreviousOneUnchanged()
		{
			UiThread.Run(() =>
			{
				var first = new UAEndpointSelectionPolicy
				{
					AllowZeroSecurityLevel = true,
					RejectObsoleteSecurityPolicies = true,
					MessageSecurityPreference = Sign.Positive,
				};
				using var control = new UAEndpointSelectionPolicyAdvancedControl();
				control.SetEndpointSelectionPolicy(first);
				control.SetEndpointSelectionPolicy(new UAEndpointSelectionPolicy
				{
					AllowZeroSecurityLevel = false,
					RejectObsoleteSecurityPolicies = false,
					MessageSecurityPreference = Sign.Negative,
				});
				Assert.True(first.AllowZeroSecurityLevel);
				Assert.True(first.RejectObsoleteSecurityPolicies);
				Assert.Equal(Sign.Positive, first.MessageSecurityPreference);
			});
		}

		[Fact]
		public void ACopiedBrowseModeHasItsOwnNodeBrowseFilter()
		{
			var original = new UABrowseMode();
			var copy = (UABrowseMode) original.Clone();
			copy.NodeBrowseFilter.IncludeProperties = !original.NodeBrowseFilter.IncludeProperties;
			Assert.NotEqual(copy.NodeBrowseFilter.IncludeProperties, original.NodeBrowseFilter.IncludeProperties);
		}

		[Fact]
		public void ANewDataSetDataControlShowsOnlyTheLocalTimeLabels()
		{
			UiThread.Run(() =>
			{
				using var form = new Form();
				var control = new UADataSetDataControl();
				form.Controls.Add(control);
				form.Show();
				foreach (var (local, utc) in new[]
				{
					("configurationVersionMajorLocalLabel", "configurationVersionMajorUtcLabel"),
					("configurationVersionMinorLocalLabel", "configurationVersionMinorUtcLabel"),
					("timestampLocalLabel", "timestampUtcLabel"),
				})
				{
					Assert.True(control.Controls.Find(local, true)[0].Visible, local);
					Assert.False(control.Controls.Find(utc, true)[0].Visible, utc);
				}
				form.Close();
			});
		}
	}
}
