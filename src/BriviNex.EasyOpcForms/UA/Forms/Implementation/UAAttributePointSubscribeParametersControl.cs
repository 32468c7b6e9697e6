/*
 * Lets a user edit OPC UA attribute subscription parameters: a sampling interval and an optional
 * data change filter made of a trigger and a deadband type with its value. The handlers below are
 * hooked up in InitializeComponent. They enable the filter controls only while the filter checkbox
 * is ticked, and show only the value input that matches the chosen deadband type.
 */
using System;

using JetBrains.Annotations;

namespace BriviNex.EasyOpc.UA.Forms.Implementation
{
    // ReSharper disable RedundantOverridenMember
    [global::BriviNex.BaseLib.Annotations.Designable]
    // ReSharper restore RedundantOverridenMember
    [global::System.ComponentModel.DisplayName("OPC-UA Attribute Point Subscribe Parameters Control")]
    [global::System.ComponentModel.TypeConverter(typeof(global::System.ComponentModel.ExpandableObjectConverter))]
    internal partial class UAAttributePointSubscribeParametersControl : global::System.Windows.Forms.UserControl
    {
        public UAAttributePointSubscribeParametersControl() : base()
        {
            // This must run first, because it creates every child control and attaches the
            // handlers below.
            this.InitializeComponent();
        }

        private void dataChangeFilterCheckBox_Click([NotNull] object sender, [NotNull] EventArgs e)
        {
            // Click is raised after the checkbox has already toggled Checked, so this reads the
            // new state.
            bool enabled = this.dataChangeFilterCheckBox.Checked;
            this.triggerLabel.Enabled = this.statusRadioButton.Enabled = this.statusValueRadioButton.Enabled
                = this.statusValueTimestampRadioButton.Enabled = enabled;
            this.deadbandTypeLabel.Enabled = this.noneRadioButton.Enabled = this.absoluteRadioButton.Enabled
                = this.percentRadioButton.Enabled = enabled;
            this.absoluteDeadbandNumericUpDown.Enabled = enabled;
            this.percentDeadbandInput.Enabled = enabled;
        }

        private void absoluteRadioButton_CheckedChanged([NotNull] object sender, [NotNull] EventArgs e)
        {
            // CheckedChanged also fires when the button is unchecked, so the value inputs hide
            // again when another deadband type is picked.
            this.absoluteDeadbandValueLabel.Visible = this.absoluteRadioButton.Checked;
            this.absoluteDeadbandNumericUpDown.Visible = this.absoluteRadioButton.Checked;
        }

        private void percentRadioButton_CheckedChanged([NotNull] object sender, [NotNull] EventArgs e)
        {
            this.percentDeadbandInput.Visible = this.percentRadioButton.Checked;
        }
    }
}
