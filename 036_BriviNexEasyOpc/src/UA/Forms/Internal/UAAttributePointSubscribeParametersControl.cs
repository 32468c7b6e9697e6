using System;
using System.Windows.Forms;
using JetBrains.Annotations;
using BriviNex.BaseLib.Annotations;

#pragma warning disable 1591

namespace BriviNex.EasyOpc.UA.Forms.Internal
{
	/// <summary>
	/// Sets the sampling interval and data-change filter options. The filter check box enables the
	/// filter inputs, and the deadband radio buttons decide which value input is shown.
	/// </summary>
	[Designable]
	internal class UAAttributePointSubscribeParametersControl : UserControl
	{
		public UAAttributePointSubscribeParametersControl()
		{
			InitializeComponent();
		}

		/// <summary>
		/// This is hooked to Click rather than CheckedChanged, so setting Checked from code does
		/// not run it, and the Enabled states stay as they were.
		/// </summary>
		private void dataChangeFilterCheckBox_Click([NotNull] object sender, [NotNull] EventArgs e)
		{
			var enabled = dataChangeFilterCheckBox.Checked;
			triggerLabel.Enabled = statusRadioButton.Enabled =
				statusValueRadioButton.Enabled = statusValueTimestampRadioButton.Enabled = enabled;
			deadbandTypeLabel.Enabled = noneRadioButton.Enabled =
				absoluteRadioButton.Enabled = percentRadioButton.Enabled = enabled;
			// Both value inputs follow the check box whatever the deadband type. Whether each one
			// is visible is decided by the radio handlers.
			absoluteDeadbandNumericUpDown.Enabled = enabled;
			percentDeadbandInput.Enabled = enabled;
		}

		private void absoluteRadioButton_CheckedChanged([NotNull] object sender, [NotNull] EventArgs e)
		{
			absoluteDeadbandValueLabel.Visible =
				absoluteDeadbandNumericUpDown.Visible = absoluteRadioButton.Checked;
		}

		/// <summary>
		/// None has no handler of its own. Choosing it unchecks Absolute or Percent, and their
		/// CheckedChanged handler hides that input.
		/// </summary>
		private void percentRadioButton_CheckedChanged([NotNull] object sender, [NotNull] EventArgs e)
		{
			percentDeadbandInput.Visible = percentRadioButton.Checked;
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(UAAttributePointSubscribeParametersControl));
			this.samplingIntervalInput = new BriviNex.BaseLib.Forms.Common.TimeSpanInput();
			this.toolTip1 = new BriviNex.BaseLib.Forms.Common.ToolTip2(this.components);
			this.percentDeadbandInput = new BriviNex.BaseLib.Forms.Common.PercentInput();
			this.noneRadioButton = new System.Windows.Forms.RadioButton();
			this.absoluteRadioButton = new System.Windows.Forms.RadioButton();
			this.percentRadioButton = new System.Windows.Forms.RadioButton();
			this.statusRadioButton = new System.Windows.Forms.RadioButton();
			this.statusValueRadioButton = new System.Windows.Forms.RadioButton();
			this.statusValueTimestampRadioButton = new System.Windows.Forms.RadioButton();
			this.absoluteDeadbandNumericUpDown = new System.Windows.Forms.NumericUpDown();
			this.deadbandTypeLabel = new System.Windows.Forms.Label();
			this.triggerLabel = new System.Windows.Forms.Label();
			this.dataChangeFilterCheckBox = new System.Windows.Forms.CheckBox();
			this.samplingIntervalGroupBox = new System.Windows.Forms.GroupBox();
			this.dataChangeFilterGroupBox = new System.Windows.Forms.GroupBox();
			this.absoluteDeadbandValueLabel = new System.Windows.Forms.Label();
			this.deadbandTypePanel = new System.Windows.Forms.Panel();
			this.triggerPanel = new System.Windows.Forms.Panel();
			this.panel1 = new System.Windows.Forms.Panel();
			((System.ComponentModel.ISupportInitialize)(this.samplingIntervalInput)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.absoluteDeadbandNumericUpDown)).BeginInit();
			this.samplingIntervalGroupBox.SuspendLayout();
			this.dataChangeFilterGroupBox.SuspendLayout();
			this.deadbandTypePanel.SuspendLayout();
			this.triggerPanel.SuspendLayout();
			this.SuspendLayout();
			// 
			// samplingIntervalInput
			// 
			this.samplingIntervalInput.AllowDisabling = true;
			resources.ApplyResources(this.samplingIntervalInput, "samplingIntervalInput");
			this.samplingIntervalInput.DoubleValue = 1D;
			this.samplingIntervalInput.LastUnitDecimalPlaces = 0;
			this.samplingIntervalInput.Name = "samplingIntervalInput";
			this.samplingIntervalInput.TextBoxesToDisplay = BriviNex.BaseLib.Forms.Common.TimeUnits.Milliseconds;
			this.toolTip1.SetToolTip(this.samplingIntervalInput, resources.GetString("samplingIntervalInput.ToolTip"));
			// 
			// percentDeadbandInput
			// 
			this.percentDeadbandInput.BackColor = System.Drawing.SystemColors.ControlLightLight;
			resources.ApplyResources(this.percentDeadbandInput, "percentDeadbandInput");
			this.percentDeadbandInput.Name = "percentDeadbandInput";
			this.toolTip1.SetToolTip(this.percentDeadbandInput, resources.GetString("percentDeadbandInput.ToolTip"));
			// 
			// noneRadioButton
			// 
			resources.ApplyResources(this.noneRadioButton, "noneRadioButton");
			this.noneRadioButton.Checked = true;
			this.noneRadioButton.Name = "noneRadioButton";
			this.noneRadioButton.TabStop = true;
			this.toolTip1.SetToolTip(this.noneRadioButton, resources.GetString("noneRadioButton.ToolTip"));
			this.noneRadioButton.UseVisualStyleBackColor = true;
			// 
			// absoluteRadioButton
			// 
			resources.ApplyResources(this.absoluteRadioButton, "absoluteRadioButton");
			this.absoluteRadioButton.Name = "absoluteRadioButton";
			this.toolTip1.SetToolTip(this.absoluteRadioButton, resources.GetString("absoluteRadioButton.ToolTip"));
			this.absoluteRadioButton.UseVisualStyleBackColor = true;
			this.absoluteRadioButton.CheckedChanged += new System.EventHandler(this.absoluteRadioButton_CheckedChanged);
			// 
			// percentRadioButton
			// 
			resources.ApplyResources(this.percentRadioButton, "percentRadioButton");
			this.percentRadioButton.Name = "percentRadioButton";
			this.toolTip1.SetToolTip(this.percentRadioButton, resources.GetString("percentRadioButton.ToolTip"));
			this.percentRadioButton.UseVisualStyleBackColor = true;
			this.percentRadioButton.CheckedChanged += new System.EventHandler(this.percentRadioButton_CheckedChanged);
			// 
			// statusRadioButton
			// 
			resources.ApplyResources(this.statusRadioButton, "statusRadioButton");
			this.statusRadioButton.Name = "statusRadioButton";
			this.toolTip1.SetToolTip(this.statusRadioButton, resources.GetString("statusRadioButton.ToolTip"));
			this.statusRadioButton.UseVisualStyleBackColor = true;
			// 
			// statusValueRadioButton
			// 
			resources.ApplyResources(this.statusValueRadioButton, "statusValueRadioButton");
			this.statusValueRadioButton.Checked = true;
			this.statusValueRadioButton.Name = "statusValueRadioButton";
			this.statusValueRadioButton.TabStop = true;
			this.toolTip1.SetToolTip(this.statusValueRadioButton, resources.GetString("statusValueRadioButton.ToolTip"));
			this.statusValueRadioButton.UseVisualStyleBackColor = true;
			// 
			// statusValueTimestampRadioButton
			// 
			resources.ApplyResources(this.statusValueTimestampRadioButton, "statusValueTimestampRadioButton");
			this.statusValueTimestampRadioButton.Name = "statusValueTimestampRadioButton";
			this.toolTip1.SetToolTip(this.statusValueTimestampRadioButton, resources.GetString("statusValueTimestampRadioButton.ToolTip"));
			this.statusValueTimestampRadioButton.UseVisualStyleBackColor = true;
			// 
			// absoluteDeadbandNumericUpDown
			// 
			this.absoluteDeadbandNumericUpDown.DecimalPlaces = 6;
			resources.ApplyResources(this.absoluteDeadbandNumericUpDown, "absoluteDeadbandNumericUpDown");
			this.absoluteDeadbandNumericUpDown.Maximum = new decimal(new int[] {
            268435456,
            1042612833,
            542101086,
            0});
			this.absoluteDeadbandNumericUpDown.Name = "absoluteDeadbandNumericUpDown";
			this.toolTip1.SetToolTip(this.absoluteDeadbandNumericUpDown, resources.GetString("absoluteDeadbandNumericUpDown.ToolTip"));
			// 
			// deadbandTypeLabel
			// 
			resources.ApplyResources(this.deadbandTypeLabel, "deadbandTypeLabel");
			this.deadbandTypeLabel.Name = "deadbandTypeLabel";
			this.toolTip1.SetToolTip(this.deadbandTypeLabel, resources.GetString("deadbandTypeLabel.ToolTip"));
			// 
			// triggerLabel
			// 
			resources.ApplyResources(this.triggerLabel, "triggerLabel");
			this.triggerLabel.Name = "triggerLabel";
			this.toolTip1.SetToolTip(this.triggerLabel, resources.GetString("triggerLabel.ToolTip"));
			// 
			// dataChangeFilterCheckBox
			// 
			resources.ApplyResources(this.dataChangeFilterCheckBox, "dataChangeFilterCheckBox");
			this.dataChangeFilterCheckBox.Name = "dataChangeFilterCheckBox";
			this.toolTip1.SetToolTip(this.dataChangeFilterCheckBox, resources.GetString("dataChangeFilterCheckBox.ToolTip"));
			this.dataChangeFilterCheckBox.UseVisualStyleBackColor = true;
			this.dataChangeFilterCheckBox.Click += new System.EventHandler(this.dataChangeFilterCheckBox_Click);
			// 
			// samplingIntervalGroupBox
			// 
			this.samplingIntervalGroupBox.Controls.Add(this.samplingIntervalInput);
			resources.ApplyResources(this.samplingIntervalGroupBox, "samplingIntervalGroupBox");
			this.samplingIntervalGroupBox.Name = "samplingIntervalGroupBox";
			this.samplingIntervalGroupBox.TabStop = false;
			// 
			// dataChangeFilterGroupBox
			// 
			this.dataChangeFilterGroupBox.Controls.Add(this.absoluteDeadbandValueLabel);
			this.dataChangeFilterGroupBox.Controls.Add(this.deadbandTypePanel);
			this.dataChangeFilterGroupBox.Controls.Add(this.triggerPanel);
			this.dataChangeFilterGroupBox.Controls.Add(this.absoluteDeadbandNumericUpDown);
			this.dataChangeFilterGroupBox.Controls.Add(this.percentDeadbandInput);
			this.dataChangeFilterGroupBox.Controls.Add(this.deadbandTypeLabel);
			this.dataChangeFilterGroupBox.Controls.Add(this.triggerLabel);
			resources.ApplyResources(this.dataChangeFilterGroupBox, "dataChangeFilterGroupBox");
			this.dataChangeFilterGroupBox.Name = "dataChangeFilterGroupBox";
			this.dataChangeFilterGroupBox.TabStop = false;
			// 
			// absoluteDeadbandValueLabel
			// 
			resources.ApplyResources(this.absoluteDeadbandValueLabel, "absoluteDeadbandValueLabel");
			this.absoluteDeadbandValueLabel.Name = "absoluteDeadbandValueLabel";
			// 
			// deadbandTypePanel
			// 
			this.deadbandTypePanel.Controls.Add(this.noneRadioButton);
			this.deadbandTypePanel.Controls.Add(this.absoluteRadioButton);
			this.deadbandTypePanel.Controls.Add(this.percentRadioButton);
			resources.ApplyResources(this.deadbandTypePanel, "deadbandTypePanel");
			this.deadbandTypePanel.Name = "deadbandTypePanel";
			// 
			// triggerPanel
			// 
			this.triggerPanel.Controls.Add(this.statusRadioButton);
			this.triggerPanel.Controls.Add(this.statusValueRadioButton);
			this.triggerPanel.Controls.Add(this.statusValueTimestampRadioButton);
			resources.ApplyResources(this.triggerPanel, "triggerPanel");
			this.triggerPanel.Name = "triggerPanel";
			// 
			// panel1
			// 
			this.panel1.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(27)))), ((int)(((byte)(190)))), ((int)(((byte)(190)))));
			resources.ApplyResources(this.panel1, "panel1");
			this.panel1.Name = "panel1";
			// 
			// UAAttributePointSubscribeParametersControl
			// 
			resources.ApplyResources(this, "$this");
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this.panel1);
			this.Controls.Add(this.samplingIntervalGroupBox);
			this.Controls.Add(this.dataChangeFilterGroupBox);
			this.Controls.Add(this.dataChangeFilterCheckBox);
			this.Name = "UAAttributePointSubscribeParametersControl";
			((System.ComponentModel.ISupportInitialize)(this.samplingIntervalInput)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.absoluteDeadbandNumericUpDown)).EndInit();
			this.samplingIntervalGroupBox.ResumeLayout(false);
			this.samplingIntervalGroupBox.PerformLayout();
			this.dataChangeFilterGroupBox.ResumeLayout(false);
			this.dataChangeFilterGroupBox.PerformLayout();
			this.deadbandTypePanel.ResumeLayout(false);
			this.deadbandTypePanel.PerformLayout();
			this.triggerPanel.ResumeLayout(false);
			this.triggerPanel.PerformLayout();
			this.ResumeLayout(false);
		}

		[CanBeNull]
		private System.ComponentModel.IContainer components;
		[NotNull]
		internal BriviNex.BaseLib.Forms.Common.TimeSpanInput samplingIntervalInput;
		[NotNull]
		private BriviNex.BaseLib.Forms.Common.ToolTip2 toolTip1;
		[NotNull]
		private System.Windows.Forms.GroupBox samplingIntervalGroupBox;
		[NotNull]
		private System.Windows.Forms.GroupBox dataChangeFilterGroupBox;
		[NotNull]
		internal System.Windows.Forms.CheckBox dataChangeFilterCheckBox;
		[NotNull]
		internal System.Windows.Forms.RadioButton statusRadioButton;
		[NotNull]
		private System.Windows.Forms.Label triggerLabel;
		[NotNull]
		internal System.Windows.Forms.RadioButton statusValueTimestampRadioButton;
		[NotNull]
		internal System.Windows.Forms.RadioButton statusValueRadioButton;
		[NotNull]
		private System.Windows.Forms.Label deadbandTypeLabel;
		[NotNull]
		internal System.Windows.Forms.RadioButton percentRadioButton;
		[NotNull]
		internal System.Windows.Forms.RadioButton absoluteRadioButton;
		[NotNull]
		internal System.Windows.Forms.RadioButton noneRadioButton;
		[NotNull]
		internal System.Windows.Forms.NumericUpDown absoluteDeadbandNumericUpDown;
		[NotNull]
		internal BriviNex.BaseLib.Forms.Common.PercentInput percentDeadbandInput;
		[NotNull]
		private System.Windows.Forms.Panel triggerPanel;
		[NotNull]
		private System.Windows.Forms.Panel deadbandTypePanel;
		[NotNull]
		private System.Windows.Forms.Panel panel1;
		[NotNull]
		private System.Windows.Forms.Label absoluteDeadbandValueLabel;
	}
}
