namespace BriviNex.EasyOpc.UA.Forms.Implementation
{
    internal partial class UAAttributePointSubscribeParametersControl
        : global::System.Windows.Forms.UserControl
    {
        #region Windows Form Designer generated code

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }

            base.Dispose(disposing);
        }

        // ReSharper disable AccessToModifiedClosure
        // ReSharper disable PossibleNullReferenceException
        // ReSharper disable RedundantExplicitArrayCreation
        // ReSharper disable RedundantExplicitArraySize

        // ReSharper disable FormatStringProblem

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new global::System.ComponentModel.Container();
            global::System.ComponentModel.ComponentResourceManager resources = new global::System.ComponentModel.ComponentResourceManager(typeof(global::BriviNex.EasyOpc.UA.Forms.Implementation.UAAttributePointSubscribeParametersControl));
            this.samplingIntervalInput = new global::BriviNex.BaseLib.Forms.Common.TimeSpanInput();
            this.toolTip1 = new global::BriviNex.BaseLib.Forms.Common.ToolTip2(this.components);
            this.percentDeadbandInput = new global::BriviNex.BaseLib.Forms.Common.PercentInput();
            this.noneRadioButton = new global::System.Windows.Forms.RadioButton();
            this.absoluteRadioButton = new global::System.Windows.Forms.RadioButton();
            this.percentRadioButton = new global::System.Windows.Forms.RadioButton();
            this.statusRadioButton = new global::System.Windows.Forms.RadioButton();
            this.statusValueRadioButton = new global::System.Windows.Forms.RadioButton();
            this.statusValueTimestampRadioButton = new global::System.Windows.Forms.RadioButton();
            this.absoluteDeadbandNumericUpDown = new global::System.Windows.Forms.NumericUpDown();
            this.deadbandTypeLabel = new global::System.Windows.Forms.Label();
            this.triggerLabel = new global::System.Windows.Forms.Label();
            this.dataChangeFilterCheckBox = new global::System.Windows.Forms.CheckBox();
            this.samplingIntervalGroupBox = new global::System.Windows.Forms.GroupBox();
            this.dataChangeFilterGroupBox = new global::System.Windows.Forms.GroupBox();
            this.absoluteDeadbandValueLabel = new System.Windows.Forms.Label();
            this.deadbandTypePanel = new System.Windows.Forms.Panel();
            this.triggerPanel = new System.Windows.Forms.Panel();
            this.panel1 = new System.Windows.Forms.Panel();
            ((global::System.ComponentModel.ISupportInitialize)(this.samplingIntervalInput)).BeginInit();
            ((global::System.ComponentModel.ISupportInitialize)(this.absoluteDeadbandNumericUpDown)).BeginInit();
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
            this.samplingIntervalInput.TextBoxesToDisplay = global::BriviNex.BaseLib.Time.TimeUnits.SecondsAndLess;
            this.toolTip1.SetToolTip(this.samplingIntervalInput, resources.GetString("samplingIntervalInput.ToolTip"));
            // 
            // percentDeadbandInput
            // 
            this.percentDeadbandInput.BackColor = global::System.Drawing.SystemColors.ControlLightLight;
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
            this.absoluteRadioButton.CheckedChanged += new global::System.EventHandler(this.absoluteRadioButton_CheckedChanged);
            // 
            // percentRadioButton
            // 
            resources.ApplyResources(this.percentRadioButton, "percentRadioButton");
            this.percentRadioButton.Name = "percentRadioButton";
            this.toolTip1.SetToolTip(this.percentRadioButton, resources.GetString("percentRadioButton.ToolTip"));
            this.percentRadioButton.UseVisualStyleBackColor = true;
            this.percentRadioButton.CheckedChanged += new global::System.EventHandler(this.percentRadioButton_CheckedChanged);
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
            this.dataChangeFilterCheckBox.Click += new global::System.EventHandler(this.dataChangeFilterCheckBox_Click);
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
            this.panel1.BackColor = global::System.Drawing.Color.FromArgb(((int)(((byte)(27)))), ((int)(((byte)(190)))), ((int)(((byte)(190)))));
            resources.ApplyResources(this.panel1, "panel1");
            this.panel1.Name = "panel1";
            // 
            // $this
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = global::System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.panel1);
            this.Controls.Add(this.samplingIntervalGroupBox);
            this.Controls.Add(this.dataChangeFilterGroupBox);
            this.Controls.Add(this.dataChangeFilterCheckBox);
            this.Name = "UAAttributePointSubscribeParametersControl";
            ((global::System.ComponentModel.ISupportInitialize)(this.samplingIntervalInput)).EndInit();
            ((global::System.ComponentModel.ISupportInitialize)(this.absoluteDeadbandNumericUpDown)).EndInit();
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

        // ReSharper restore FormatStringProblem

        // ReSharper restore RedundantExplicitArraySize
        // ReSharper restore RedundantExplicitArrayCreation
        // ReSharper restore PossibleNullReferenceException
        // ReSharper restore AccessToModifiedClosure

        #endregion

        [global::JetBrains.Annotations.CanBeNull]
        private System.ComponentModel.IContainer components = null;
        [global::JetBrains.Annotations.NotNull]
        internal global::BriviNex.BaseLib.Forms.Common.TimeSpanInput samplingIntervalInput;
        [global::JetBrains.Annotations.NotNull]
        private global::BriviNex.BaseLib.Forms.Common.ToolTip2 toolTip1;
        [global::JetBrains.Annotations.NotNull]
        private global::System.Windows.Forms.GroupBox samplingIntervalGroupBox;
        [global::JetBrains.Annotations.NotNull]
        private global::System.Windows.Forms.GroupBox dataChangeFilterGroupBox;
        [global::JetBrains.Annotations.NotNull]
        internal global::System.Windows.Forms.CheckBox dataChangeFilterCheckBox;
        [global::JetBrains.Annotations.NotNull]
        internal global::System.Windows.Forms.RadioButton statusRadioButton;
        [global::JetBrains.Annotations.NotNull]
        private global::System.Windows.Forms.Label triggerLabel;
        [global::JetBrains.Annotations.NotNull]
        internal global::System.Windows.Forms.RadioButton statusValueTimestampRadioButton;
        [global::JetBrains.Annotations.NotNull]
        internal global::System.Windows.Forms.RadioButton statusValueRadioButton;
        [global::JetBrains.Annotations.NotNull]
        private global::System.Windows.Forms.Label deadbandTypeLabel;
        [global::JetBrains.Annotations.NotNull]
        internal global::System.Windows.Forms.RadioButton percentRadioButton;
        [global::JetBrains.Annotations.NotNull]
        internal global::System.Windows.Forms.RadioButton absoluteRadioButton;
        [global::JetBrains.Annotations.NotNull]
        internal global::System.Windows.Forms.RadioButton noneRadioButton;
        [global::JetBrains.Annotations.NotNull]
        internal global::System.Windows.Forms.NumericUpDown absoluteDeadbandNumericUpDown;
        [global::JetBrains.Annotations.NotNull]
        internal global::BriviNex.BaseLib.Forms.Common.PercentInput percentDeadbandInput;
        [global::JetBrains.Annotations.NotNull]
        private global::System.Windows.Forms.Panel triggerPanel;
        [global::JetBrains.Annotations.NotNull]
        private global::System.Windows.Forms.Panel deadbandTypePanel;
        [global::JetBrains.Annotations.NotNull]
        private global::System.Windows.Forms.Panel panel1;
        [global::JetBrains.Annotations.NotNull]
        private global::System.Windows.Forms.Label absoluteDeadbandValueLabel;
    }
}
