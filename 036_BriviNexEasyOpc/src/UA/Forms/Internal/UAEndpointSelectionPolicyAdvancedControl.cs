using System;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Drawing;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using JetBrains.Annotations;

using BriviNex.BaseLib;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Forms.Common;
using BriviNex.BaseLib.Forms.Internal;
using BriviNex.BaseLib.Testing;
using BriviNex.EasyOpc.UA.Engine;

namespace BriviNex.EasyOpc.UA.Forms.Internal
{
	/// <summary>
	/// This control is a User Control displaying the <see cref='UAEndpointSelectionPolicy'/> object.
	/// </summary>
	/// <remarks>
	/// This control can be dropped on the designer surface, or placed onto a <c>Form</c>
	/// at run time. Use the <c>SetValue</c> method to specify which
	/// <see cref='UAEndpointSelectionPolicy'/> object will be loaded and displayed.
	/// </remarks>
	[ToolboxItem(false)]
	[Designable(false)]
	[ComVisible(false)]
	[Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.54.1311.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
	public class UAEndpointSelectionPolicyAdvancedControl : UserControl, IValueControl
	{
		#region Construction

		/// <summary>
		/// Initializes a new instance of this class.
		/// </summary>
		public UAEndpointSelectionPolicyAdvancedControl()
		{
			InitializeComponent();
		}

		#endregion

		#region Methods

		#region GetValue, SetValue

		/// <summary>
		/// Gets the value of <see cref="UAEndpointSelectionPolicy"/>.
		/// </summary>
		/// <param name="policy">
		/// <see cref='UAEndpointSelectionPolicy'/> to be gotten. Cannot be <b>null</b>.
		/// </param>
		public void GetValue([NotNull] UAEndpointSelectionPolicy policy)
		{
			Always.RequiresNotNull(policy, "policy");

			policy.AllowZeroSecurityLevel = this.allowZeroSecurityLevelCheckBox.Checked;
			policy.RejectObsoleteSecurityPolicies = this.rejectObsoleteSecurityPoliciesCheckBox.Checked;

			// The buttons are tested in the order negative, none, positive, and the first checked
			// one wins. If none is checked, MessageSecurityPreference keeps its previous value.
			if (this.negativeRadioButton.Checked)
			{
				policy.MessageSecurityPreference = Sign.Negative;
				return;
			}

			if (this.noneRadioButton.Checked)
			{
				policy.MessageSecurityPreference = Sign.Zero;
				return;
			}

			if (this.positiveRadioButton.Checked)
			{
				policy.MessageSecurityPreference = Sign.Positive;
				return;
			}
		}

		/// <summary>
		/// Sets the value of <see cref="UAEndpointSelectionPolicy"/>.
		/// </summary>
		/// <param name="policy">
		/// Package containing the value to be set.
		/// </param>
		public void SetValue([NotNull] UAEndpointSelectionPolicy policy)
		{
			Always.RequiresNotNull(policy, "policy");

			_policy = null;
			this.allowZeroSecurityLevelCheckBox.Checked = policy.AllowZeroSecurityLevel;
			this.rejectObsoleteSecurityPoliciesCheckBox.Checked = policy.RejectObsoleteSecurityPolicies;
			// A preference outside these three values leaves the radio buttons as they were.
			switch (policy.MessageSecurityPreference)
			{
				case Sign.Negative:
					this.negativeRadioButton.Checked = true;
					break;
				case Sign.Zero:
					this.noneRadioButton.Checked = true;
					break;
				case Sign.Positive:
					this.positiveRadioButton.Checked = true;
					break;
			}

			// The policy is stored only after the controls are loaded, so on every call the
			// CheckedChanged handlers raised above find it null and skip UpdateMessages. The
			// explicit calls below then refresh the messages and color once.
			_policy = policy;
			UpdateMessages();
			UpdateZeroSecurityLevelCheckBox();
		}

		#region IValueControl Members

		/// <summary>
		/// Gets or sets a value that specifies whether the content of the control is read-only.
		/// </summary>
		public bool IsReadOnly
		{
			get
			{
				return false;
			}
			set
			{
				if (value)
				{
					throw new NotImplementedException();
				}
			}
		}

		/// <summary>
		/// Gets the value of the content of this control.
		/// </summary>
		/// <param name="value">
		/// Variable that receives the value. Cannot be <b>null</b>.
		/// </param>
		/// <exception cref="InvalidOperationException">
		/// <paramref name="value"/> contains <b>null</b> or is not of a compatible type.
		/// </exception>
		public void GetValue(object value)
		{
			Always.RequiresNotNull(value, "value");

			// The value must already be a UAEndpointSelectionPolicy; the cast does no conversion.
			GetValue((UAEndpointSelectionPolicy) value);
		}

		/// <summary>
		/// Sets the value of the content of this control.
		/// </summary>
		/// <param name="value">
		/// Variable that supplies the value. Cannot be <b>null</b>.
		/// </param>
		/// <exception cref="InvalidOperationException">
		/// <paramref name="value"/> contains <b>null</b> or is not of a compatible type.
		/// </exception>
		public void SetValue(object value)
		{
			Always.RequiresNotNull(value, "value");

			SetValue((UAEndpointSelectionPolicy) value);
		}

		#endregion
		#endregion

		#region Private and Protected Methods

		#region Event Handlers

		/// <summary>
		/// Besides refreshing the messages, this checkbox also has its color updated.
		/// </summary>
		private void allowZeroSecurityLevelCheckBox_CheckedChanged([NotNull] object sender, [NotNull] EventArgs e)
		{
			UpdateMessages();
			UpdateZeroSecurityLevelCheckBox();
		}

		private void rejectObsoleteSecurityPoliciesCheckBox_CheckedChanged([NotNull] object sender, [NotNull] EventArgs e)
		{
			UpdateMessages();
		}

		/// <summary>
		/// Switching options raises CheckedChanged on both the old and the new button, so the
		/// messages may be refreshed more than once per click.
		/// </summary>
		private void negativeRadioButton_CheckedChanged([NotNull] object sender, [NotNull] EventArgs e)
		{
			UpdateMessages();
		}

		private void noneRadioButton_CheckedChanged([NotNull] object sender, [NotNull] EventArgs e)
		{
			UpdateMessages();
		}

		private void positiveRadioButton_CheckedChanged([NotNull] object sender, [NotNull] EventArgs e)
		{
			UpdateMessages();
		}

		#endregion

		/// <summary>
		/// Copies the current control state into the stored policy and then shows the messages for
		/// it. The caller's object therefore follows every edit, not just an explicit GetValue. It
		/// does nothing before the first SetValue.
		/// </summary>
		private void UpdateMessages()
		{
			if (_policy != null)
			{
				this.GetValue(_policy);
				UAEndpointSelectionPolicyControl.DisplayMessages(this.messagesPanel1, _policy);
			}
		}

		private void UpdateZeroSecurityLevelCheckBox()
		{
			// The label turns red while zero security level is allowed, so the choice stands out,
			// and it returns to the normal text color when cleared.
			allowZeroSecurityLevelCheckBox.ForeColor = Color.FromKnownColor((this.allowZeroSecurityLevelCheckBox.Checked) ? KnownColor.Red : KnownColor.ControlText);
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				// The container owns the tooltip component, so disposing it releases the tooltip
				// too.
				if (components != null)
					components.Dispose();
			}

			base.Dispose(disposing);
		}

		#region Component Designer generated code

		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new Container();
			ComponentResourceManager resources = new ComponentResourceManager(typeof(UAEndpointSelectionPolicyAdvancedControl));
			this.allowZeroSecurityLevelCheckBox = new CheckBox();
			this.rejectObsoleteSecurityPoliciesCheckBox = new CheckBox();
			this.negativeRadioButton = new RadioButton();
			this.noneRadioButton = new RadioButton();
			this.positiveRadioButton = new RadioButton();
			this.toolTip1 = new ToolTip(this.components);
			this.messagesPanel1 = new MessagesPanel();
			this.SuspendLayout();
			// 
			// allowZeroSecurityLevelCheckBox
			// 
			this.allowZeroSecurityLevelCheckBox.AutoSize = true;
			this.allowZeroSecurityLevelCheckBox.Location = new Point(3, 3);
			this.allowZeroSecurityLevelCheckBox.Name = "allowZeroSecurityLevelCheckBox";
			this.allowZeroSecurityLevelCheckBox.Size = new Size(138, 17);
			this.allowZeroSecurityLevelCheckBox.TabIndex = 0;
			this.allowZeroSecurityLevelCheckBox.Text = "Allow &zero security level";
			this.toolTip1.SetToolTip(this.allowZeroSecurityLevelCheckBox, "Specifies whether an endpoint with zero security level can be selected.");
			this.allowZeroSecurityLevelCheckBox.UseVisualStyleBackColor = true;
			this.allowZeroSecurityLevelCheckBox.CheckedChanged += new EventHandler(this.allowZeroSecurityLevelCheckBox_CheckedChanged);
			// 
			// rejectObsoleteSecurityPoliciesCheckBox
			// 
			this.rejectObsoleteSecurityPoliciesCheckBox.AutoSize = true;
			this.rejectObsoleteSecurityPoliciesCheckBox.Location = new Point(3, 26);
			this.rejectObsoleteSecurityPoliciesCheckBox.Name = "rejectObsoleteSecurityPoliciesCheckBox";
			this.rejectObsoleteSecurityPoliciesCheckBox.Size = new Size(177, 17);
			this.rejectObsoleteSecurityPoliciesCheckBox.TabIndex = 1;
			this.rejectObsoleteSecurityPoliciesCheckBox.Text = "Reject &obsolete security policies";
			this.toolTip1.SetToolTip(this.rejectObsoleteSecurityPoliciesCheckBox, "Specifies whether endpoints with obsolete security policies will be rejected.");
			this.rejectObsoleteSecurityPoliciesCheckBox.UseVisualStyleBackColor = true;
			this.rejectObsoleteSecurityPoliciesCheckBox.CheckedChanged += new EventHandler(this.rejectObsoleteSecurityPoliciesCheckBox_CheckedChanged);
			// 
			// negativeRadioButton
			// 
			this.negativeRadioButton.AutoSize = true;
			this.negativeRadioButton.Location = new Point(4, 63);
			this.negativeRadioButton.Name = "negativeRadioButton";
			this.negativeRadioButton.Size = new Size(223, 17);
			this.negativeRadioButton.TabIndex = 2;
			this.negativeRadioButton.TabStop = true;
			this.negativeRadioButton.Text = "Prefer endpoints with &no message security";
			this.toolTip1.SetToolTip(this.negativeRadioButton, "The endpoints without message security will be given a major preference.");
			this.negativeRadioButton.UseVisualStyleBackColor = true;
			this.negativeRadioButton.CheckedChanged += new EventHandler(this.negativeRadioButton_CheckedChanged);
			// 
			// noneRadioButton
			// 
			this.noneRadioButton.AutoSize = true;
			this.noneRadioButton.Location = new Point(4, 87);
			this.noneRadioButton.Name = "noneRadioButton";
			this.noneRadioButton.Size = new Size(234, 17);
			this.noneRadioButton.TabIndex = 3;
			this.noneRadioButton.TabStop = true;
			this.noneRadioButton.Text = "&Follow security levels indicated by the server";
			this.toolTip1.SetToolTip(this.noneRadioButton, "The security level provided by the server will be followed without change.");
			this.noneRadioButton.UseVisualStyleBackColor = true;
			this.noneRadioButton.CheckedChanged += new EventHandler(this.noneRadioButton_CheckedChanged);
			// 
			// positiveRadioButton
			// 
			this.positiveRadioButton.AutoSize = true;
			this.positiveRadioButton.Location = new Point(4, 111);
			this.positiveRadioButton.Name = "positiveRadioButton";
			this.positiveRadioButton.Size = new Size(208, 17);
			this.positiveRadioButton.TabIndex = 4;
			this.positiveRadioButton.TabStop = true;
			this.positiveRadioButton.Text = "Prefer endpoints with message &security";
			this.toolTip1.SetToolTip(this.positiveRadioButton, "The endpoints with message security will be given a major preference.");
			this.positiveRadioButton.UseVisualStyleBackColor = true;
			this.positiveRadioButton.CheckedChanged += new EventHandler(this.positiveRadioButton_CheckedChanged);
			// 
			// messagesPanel1
			// 
			this.messagesPanel1.Anchor = AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
			this.messagesPanel1.ErrorImage = (Image) resources.GetObject("messagesPanel1.ErrorImage");
			this.messagesPanel1.ErrorMessages = (ObservableCollection<string>) resources.GetObject("messagesPanel1.ErrorMessages");
			this.messagesPanel1.InfoMessages = (ObservableCollection<string>) resources.GetObject("messagesPanel1.InfoMessages");
			this.messagesPanel1.Location = new Point(3, 167);
			this.messagesPanel1.Name = "messagesPanel1";
			this.messagesPanel1.Size = new Size(241, 83);
			this.messagesPanel1.TabIndex = 37;
			this.messagesPanel1.WarningImage = (Image) resources.GetObject("messagesPanel1.WarningImage");
			this.messagesPanel1.WarningMessages = (ObservableCollection<string>) resources.GetObject("messagesPanel1.WarningMessages");
			// 
			// UAEndpointSelectionPolicyAdvancedControl
			// 
			this.AutoScaleDimensions = new SizeF(6F, 13F);
			this.AutoScaleMode = AutoScaleMode.Font;
			this.Controls.Add(this.messagesPanel1);
			this.Controls.Add(this.positiveRadioButton);
			this.Controls.Add(this.noneRadioButton);
			this.Controls.Add(this.negativeRadioButton);
			this.Controls.Add(this.rejectObsoleteSecurityPoliciesCheckBox);
			this.Controls.Add(this.allowZeroSecurityLevelCheckBox);
			this.Name = "UAEndpointSelectionPolicyAdvancedControl";
			this.Size = new Size(250, 250);
			this.ResumeLayout(false);
			this.PerformLayout();
		}

		#endregion

		#endregion

		#endregion

		#region Fields

		/// <summary>
		/// Null until SetValue is first called. After that it is the caller's own object, which
		/// UpdateMessages writes into on every change.
		/// </summary>
		[CanBeNull]
		private UAEndpointSelectionPolicy _policy;

		[CanBeNull]
		private IContainer components;

		/// <summary>
		/// Control's internal component, required by designer. Should not be accessed on the level of this class.
		/// </summary>
		[NotNull]
		private CheckBox allowZeroSecurityLevelCheckBox;

		/// <summary>
		/// Control's internal component, required by designer. Should not be accessed on the level of this class.
		/// </summary>
		[NotNull]
		private CheckBox rejectObsoleteSecurityPoliciesCheckBox;

		/// <summary>
		/// Control's internal component, required by designer. Should not be accessed on the level of this class.
		/// </summary>
		[NotNull]
		private RadioButton negativeRadioButton;

		/// <summary>
		/// Control's internal component, required by designer. Should not be accessed on the level of this class.
		/// </summary>
		[NotNull]
		private RadioButton noneRadioButton;

		/// <summary>
		/// Control's internal component, required by designer. Should not be accessed on the level of this class.
		/// </summary>
		[NotNull]
		private RadioButton positiveRadioButton;

		/// <summary>
		/// Control's internal component, required by designer. Should not be accessed on the level of this class.
		/// </summary>
		private ToolTip toolTip1;

		/// <summary>
		/// Control's internal component, required by designer. Should not be accessed on the level of this class.
		/// </summary>
		[NotNull]
		private MessagesPanel messagesPanel1;

		#endregion
	}
}
