using System.Linq;
using System.Windows.Forms;
using BriviNex.BaseLib.ComponentModel.Internal;
using BriviNex.BaseLib.Forms.Common;
using BriviNex.BaseLib.Forms.Design;
using BriviNex.EasyOpc.DataAccess.Connectivity;
using BriviNex.EasyOpc.DataAccess.Forms.Implementation;
using BriviNex.EasyOpc.UA;
using BriviNex.EasyOpc.UA.Connectivity;
using BriviNex.EasyOpc.UA.Engine;
using BriviNex.EasyOpc.UA.Forms.Implementation;
using Xunit;

namespace BriviNex.EasyOpcForms.Tests
{
	// The object editor of BriviNex.BaseLibForms on values whose types name their editor controls in [ValueControl]
	// attributes: it finds the controls, shows them in a dialog, and returns the value as the user changed it.
	public class PointParameterEditorTests
	{
		internal class Holder<T>
		{
			public T Value { get; set; }
		}

		// Edits the holder's value in the object editor; the action changes the dialog's controls, then OK is clicked.
		internal static object Edit<T>(T value, System.Action<Form> action)
		{
			object result = null;
			UiThread.Run(() =>
			{
				bool done = false;
				UiThread.WhenFormOpens(form => UiThread.Find<ObjectEditorControl>(form) != null, form =>
				{
					// As with a user's clicks, the focus goes into the shown page before the edit and onto the OK
					// button before it is pressed: leaving the page hands its control's value to the editor.
					UiThread.Find<Control>(UiThread.Find<TabPage>(form), c => c.CanSelect).Focus();
					action(form);
					((Control)form.AcceptButton).Focus();
					form.AcceptButton.PerformClick();
					done = true;
					return true;
				});
				var context = TypeDescriptorContext.Create(new Holder<T> { Value = value }, nameof(Holder<T>.Value));
				result = new ObjectEditor().EditValue(context, context, value);
				Assert.True(done, "The object editor showed no value controls.");
			});
			return result;
		}

		[Fact]
		public void AttributePointSubscribeParametersEditorSetsSamplingIntervalAndPercentDeadband()
		{
			var parameters = new UAAttributePointSubscribeParameters(
				new UAMonitoringParameters(1000, new UADataChangeFilter(UADeadbandType.Percent, 150)));
			float shownDeadband = -1;
			var result = (UAAttributePointSubscribeParameters)Edit(parameters, form =>
			{
				var control = UiThread.Find<UAMonitoringParametersBasicControl>(form);
				// The control brings a percentage over 100 down to 100.
				shownDeadband = control.percentDeadbandInput.Value;
				control.samplingIntervalInput.Int32Value = 250;
				control.percentDeadbandInput.Value = 12.5f;
			});
			Assert.Equal(100f, shownDeadband);
			Assert.Equal(250, result.MonitoringParameters.SamplingInterval);
			Assert.Equal(UADeadbandType.Percent, result.MonitoringParameters.DataChangeFilter.DeadbandType);
			Assert.Equal(12.5, result.MonitoringParameters.DataChangeFilter.DeadbandValue);
		}

		[Fact]
		public void EndpointSelectionPolicyEditorSetsTheMessageSecurityModeOfTheCommunicationProfile()
		{
			var result = (UAEndpointSelectionPolicy)Edit(new UAEndpointSelectionPolicy(), form =>
			{
				var comboBox = UiThread.Find<ComboBox>(form, c => c.Name == "messageSecurityModeComboBox");
				comboBox.SelectedItem = comboBox.Items.Cast<object>().Single(item => item.ToString() == "Sign");
			});
			Assert.Equal(UAMessageSecurityModes.SecuritySign, result.CommunicationProfile.MessageSecurityModes);
		}

		[Fact]
		public void DAItemPointSubscribeParametersEditorSetsUpdateRateAndPercentDeadband()
		{
			var result = (DAItemPointSubscribeParameters)Edit(new DAItemPointSubscribeParameters(), form =>
			{
				var control = UiThread.Find<DAItemPointSubscribeParametersControl>(form);
				control.requestedUpdateRateInput.Int32Value = 500;
				control.percentDeadbandInput.Value = 5f;
			});
			Assert.Equal(500, result.RequestedUpdateRate);
			Assert.Equal(5f, ((BriviNex.EasyOpc.DataAccess.DAGroupParameters)result).PercentDeadband);
		}
	}
}
