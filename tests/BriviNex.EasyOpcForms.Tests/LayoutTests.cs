using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Xunit;

namespace BriviNex.EasyOpcForms.Tests
{
	// The forms and controls whose designer code takes their layout from their resources (ApplyResources): each opens
	// with every visible control inside its parent and clear of its visible siblings.
	public class LayoutTests
	{
		private static readonly string[] TypeNames =
		{
			"BriviNex.BaseLib.Forms.Common.ContentControlHost, BriviNex.BaseLibForms",
			"BriviNex.BaseLib.Forms.Common.DialogControl, BriviNex.BaseLibForms",
			"BriviNex.BaseLib.Forms.Common.ErrorListForm, BriviNex.BaseLibForms",
			"BriviNex.BaseLib.Forms.Common.EventsPropertyGridPanel, BriviNex.BaseLibForms",
			"BriviNex.BaseLib.Forms.Common.ExceptionForm, BriviNex.BaseLibForms",
			"BriviNex.BaseLib.Forms.Common.MemberInput, BriviNex.BaseLibForms",
			"BriviNex.BaseLib.Forms.Common.MemberPathInput, BriviNex.BaseLibForms",
			"BriviNex.BaseLib.Forms.Common.MessageControl, BriviNex.BaseLibForms",
			"BriviNex.BaseLib.Forms.Common.MessageListForm, BriviNex.BaseLibForms",
			"BriviNex.BaseLib.Forms.Common.SimpleNotifierForm, BriviNex.BaseLibForms",
			"BriviNex.BaseLib.Forms.Common.StringInputForm, BriviNex.BaseLibForms",
			"BriviNex.BaseLib.Forms.Common.TimeSpanInput, BriviNex.BaseLibForms",
			"BriviNex.BaseLib.Forms.Connectivity.Browsing.PointEditorForm, BriviNex.BaseLibForms",
			"BriviNex.BaseLib.Forms.IdentityModel.UserIdentityInfoControl, BriviNex.BaseLibForms",
			"BriviNex.BaseLib.Forms.IdentityModel.UserNameTokenInfoControl, BriviNex.BaseLibForms",
			"BriviNex.BaseLib.Forms.IdentityModel.X509CertificateTokenInfoControl, BriviNex.BaseLibForms",
			"BriviNex.BaseLib.Forms.Internal.AcceptCertificateControl, BriviNex.BaseLibForms",
			"BriviNex.BaseLib.Forms.Net.NetworkCredentialControl, BriviNex.BaseLibForms",
			"BriviNex.BaseLib.Forms.Runtime.ComClassRegistrationForm, BriviNex.BaseLibForms",
			"BriviNex.BaseLib.Forms.Security.NetworkSecurityControl, BriviNex.BaseLibForms",
			"BriviNex.BaseLib.Forms.Testing.DialogsForm, BriviNex.BaseLibForms",
			"BriviNex.EasyOpc.Forms.ServerDescriptorForm, BriviNex.EasyOpcForms",
			"BriviNex.EasyOpc.DataAccess.Forms.DAClassRegistrationForm, BriviNex.EasyOpcForms",
			"BriviNex.EasyOpc.DataAccess.Forms.Implementation.DAItemPointSubscribeParametersControl, BriviNex.EasyOpcForms",
			"BriviNex.EasyOpc.UA.Forms.Implementation.AcceptEndpointDomainControl, BriviNex.EasyOpcForms",
			"BriviNex.EasyOpc.UA.Forms.Implementation.UAAttributePointReadParametersControl, BriviNex.EasyOpcForms",
			"BriviNex.EasyOpc.UA.Forms.Implementation.UAAttributePointSubscribeParametersAdvancedControl, BriviNex.EasyOpcForms",
			"BriviNex.EasyOpc.UA.Forms.Implementation.UAAttributePointSubscribeParametersBasicControl, BriviNex.EasyOpcForms",
			"BriviNex.EasyOpc.UA.Forms.Implementation.UAAttributePointSubscribeParametersControl, BriviNex.EasyOpcForms",
			"BriviNex.EasyOpc.UA.Forms.Implementation.UAAttributePointWriteParametersControl, BriviNex.EasyOpcForms",
			"BriviNex.EasyOpc.UA.Forms.Implementation.UAMonitoringParametersAdvancedControl, BriviNex.EasyOpcForms",
			"BriviNex.EasyOpc.UA.Forms.Implementation.UAMonitoringParametersBasicControl, BriviNex.EasyOpcForms",
			"BriviNex.EasyOpc.UA.Forms.Implementation.UAReadParametersControl, BriviNex.EasyOpcForms",
		};

		// Panels and group boxes hold the designer's controls; other controls (grids, up-downs, …) lay out their own parts.
		private static bool HoldsLaidOutControls(Control control) =>
			control is Form || control is UserControl || control is GroupBox || control is TabPage || control is SplitterPanel ||
			control.GetType() == typeof(Panel) || control.GetType() == typeof(TableLayoutPanel) ||
			control.GetType() == typeof(FlowLayoutPanel);

		private static void CheckLayout(Control parent, string path, List<string> faults)
		{
			var children = parent.Controls.Cast<Control>().Where(c => c.Visible).ToList();
			var client = new Rectangle(Point.Empty, parent.ClientSize);
			foreach (var child in children)
			{
				string name = path + "/" + (string.IsNullOrEmpty(child.Name) ? child.GetType().Name : child.Name);
				if (child.Width <= 0 || child.Height <= 0)
					faults.Add($"{name} is empty: {child.Bounds}");
				else if (!client.Contains(child.Bounds))
					faults.Add($"{name} {child.Bounds} lies outside its parent's {client}");
				if (HoldsLaidOutControls(child))
					CheckLayout(child, name, faults);
			}
			for (int i = 0; i < children.Count; i++)
				for (int j = i + 1; j < children.Count; j++)
					if (children[i].Bounds.IntersectsWith(children[j].Bounds))
						faults.Add($"{path}: {children[i].Name} {children[i].Bounds} overlaps {children[j].Name} {children[j].Bounds}");
		}

		[Fact]
		public void EachFormAndControlOpensWithItsControlsLaidOut()
		{
			var faults = new List<string>();
			UiThread.Run(() =>
			{
				foreach (var typeName in TypeNames)
				{
					var control = (Control)Activator.CreateInstance(Type.GetType(typeName, true), true);
					var form = control as Form ?? new Form { ClientSize = control.Size };
					if (form != control)
						form.Controls.Add(control);
					try
					{
						form.Show();
						UiThread.Pump(100);
						CheckLayout(form, control.GetType().Name, faults);
					}
					finally
					{
						form.Close();
						form.Dispose();
					}
				}
			});
			Assert.True(faults.Count == 0, string.Join(Environment.NewLine, faults));
		}
	}
}
