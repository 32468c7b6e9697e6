using System.Windows.Forms;
using JetBrains.Annotations;
using BriviNex.BaseLib.ComponentModel;
using BriviNex.BaseLib.Forms.Common;

namespace BriviNex.EasyOpc.UA.Forms.Internal.PubSub
{
    // ReSharper disable UseUTF8Literal

    partial class UAUadpDataSetReaderMessageParametersControl
    {
        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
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
            this.components = new System.ComponentModel.Container();
            this.layoutGroupBox = new System.Windows.Forms.GroupBox();
            this.label5 = new System.Windows.Forms.Label();
            this.label4 = new System.Windows.Forms.Label();
            this.label10 = new System.Windows.Forms.Label();
            this.datasetOffsetNumericWithBaseInput = new BriviNex.BaseLib.Forms.Common.NumericWithBaseInput();
            this.filteringGroupBox = new System.Windows.Forms.GroupBox();
            this.label6 = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.datasetClassIdGuidInput = new BriviNex.BaseLib.Forms.Common.GuidInput();
            this.label1 = new System.Windows.Forms.Label();
            this.networkMessageNumberNumericWithBaseInput = new BriviNex.BaseLib.Forms.Common.NumericWithBaseInput();
            this.groupVersionVersionTimeControl = new UAVersionTimeControl();
            this.memberPathBasedContextMenuStrip1 = new BriviNex.BaseLib.Forms.Common.MemberPathBasedContextMenuStrip(this.components);
            this.memberPathExtender1 = new BriviNex.BaseLib.Forms.Common.MemberPathExtender(this.components);
            this.memberAttributeBasedToolTip1 = new BriviNex.BaseLib.Forms.Common.MemberAttributeBasedToolTip(this.components);
            this.resetSetToolStripItemProvider1 = new BriviNex.BaseLib.Forms.Common.ResetSetToolStripItemProvider(this.components);
            this.layoutGroupBox.SuspendLayout();
            this.filteringGroupBox.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.memberAttributeBasedToolTip1)).BeginInit();
            this.SuspendLayout();
            // 
            // layoutGroupBox
            // 
            this.layoutGroupBox.Controls.Add(this.label5);
            this.layoutGroupBox.Controls.Add(this.label4);
            this.layoutGroupBox.Controls.Add(this.label10);
            this.layoutGroupBox.Controls.Add(this.datasetOffsetNumericWithBaseInput);
            this.layoutGroupBox.Location = new System.Drawing.Point(0, 0);
            this.layoutGroupBox.Name = "layoutGroupBox";
            this.layoutGroupBox.Size = new System.Drawing.Size(387, 66);
            this.layoutGroupBox.TabIndex = 1;
            this.layoutGroupBox.TabStop = false;
            this.layoutGroupBox.Text = "&Layout";
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Location = new System.Drawing.Point(210, 41);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(85, 13);
            this.label5.TabIndex = 5;
            this.label5.Text = "(0=not specified)";
            // 
            // label4
            // 
            this.label4.BackColor = System.Drawing.SystemColors.Info;
            this.label4.Location = new System.Drawing.Point(6, 18);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(375, 15);
            this.label4.TabIndex = 4;
            this.label4.Text = "Dataset offset is needed when dataset writer Id is absent from the message.";
            // 
            // label10
            // 
            this.label10.AutoSize = true;
            this.label10.Location = new System.Drawing.Point(6, 41);
            this.label10.Name = "label10";
            this.label10.Size = new System.Drawing.Size(76, 13);
            this.label10.TabIndex = 3;
            this.label10.Text = "Dataset &offset:";
            // 
            // datasetOffsetNumericWithBaseInput
            // 
            this.datasetOffsetNumericWithBaseInput.ContextMenuStrip = this.memberPathBasedContextMenuStrip1;
            this.datasetOffsetNumericWithBaseInput.Location = new System.Drawing.Point(96, 37);
            this.datasetOffsetNumericWithBaseInput.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
            this.datasetOffsetNumericWithBaseInput.Maximum = new decimal(new int[] {
            65535,
            0,
            0,
            0});
            this.memberPathExtender1.SetMemberPath(this.datasetOffsetNumericWithBaseInput, "DataSetOffset");
            this.datasetOffsetNumericWithBaseInput.MinimumSize = new System.Drawing.Size(96, 22);
            this.datasetOffsetNumericWithBaseInput.Name = "datasetOffsetNumericWithBaseInput";
            this.datasetOffsetNumericWithBaseInput.Size = new System.Drawing.Size(96, 22);
            this.datasetOffsetNumericWithBaseInput.TabIndex = 2;
            this.datasetOffsetNumericWithBaseInput.Value = new decimal(new int[] {
            0,
            0,
            0,
            0});
            // 
            // filteringGroupBox
            // 
            this.filteringGroupBox.Controls.Add(this.label6);
            this.filteringGroupBox.Controls.Add(this.label3);
            this.filteringGroupBox.Controls.Add(this.label2);
            this.filteringGroupBox.Controls.Add(this.datasetClassIdGuidInput);
            this.filteringGroupBox.Controls.Add(this.label1);
            this.filteringGroupBox.Controls.Add(this.networkMessageNumberNumericWithBaseInput);
            this.filteringGroupBox.Controls.Add(this.groupVersionVersionTimeControl);
            this.filteringGroupBox.Location = new System.Drawing.Point(0, 88);
            this.filteringGroupBox.Name = "filteringGroupBox";
            this.filteringGroupBox.Size = new System.Drawing.Size(387, 120);
            this.filteringGroupBox.TabIndex = 3;
            this.filteringGroupBox.TabStop = false;
            this.filteringGroupBox.Text = "&Filtering (optional)";
            // 
            // label6
            // 
            this.label6.AutoSize = true;
            this.label6.Location = new System.Drawing.Point(256, 69);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(73, 13);
            this.label6.TabIndex = 6;
            this.label6.Text = "(0=no filtering)";
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(6, 22);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(76, 13);
            this.label3.TabIndex = 5;
            this.label3.Text = "&Group version:";
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(6, 96);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(86, 13);
            this.label2.TabIndex = 4;
            this.label2.Text = "&Dataset class Id:";
            // 
            // datasetClassIdGuidInput
            // 
            this.datasetClassIdGuidInput.Location = new System.Drawing.Point(98, 93);
            this.datasetClassIdGuidInput.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
            this.memberPathExtender1.SetMemberPath(this.datasetClassIdGuidInput, "DataSetClassId");
            this.datasetClassIdGuidInput.MinimumSize = new System.Drawing.Size(249, 20);
            this.datasetClassIdGuidInput.Name = "datasetClassIdGuidInput";
            this.datasetClassIdGuidInput.Size = new System.Drawing.Size(249, 20);
            this.datasetClassIdGuidInput.TabIndex = 3;
            this.datasetClassIdGuidInput.Value = new System.Guid("00000000-0000-0000-0000-000000000000");
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(6, 69);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(133, 13);
            this.label1.TabIndex = 2;
            this.label1.Text = "&Network message number:";
            // 
            // networkMessageNumberNumericWithBaseInput
            // 
            this.networkMessageNumberNumericWithBaseInput.Location = new System.Drawing.Point(142, 65);
            this.networkMessageNumberNumericWithBaseInput.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
            this.networkMessageNumberNumericWithBaseInput.Maximum = new decimal(new int[] {
            65535,
            0,
            0,
            0});
            this.memberPathExtender1.SetMemberPath(this.networkMessageNumberNumericWithBaseInput, "NetworkMessageNumber");
            this.networkMessageNumberNumericWithBaseInput.MinimumSize = new System.Drawing.Size(96, 22);
            this.networkMessageNumberNumericWithBaseInput.Name = "networkMessageNumberNumericWithBaseInput";
            this.networkMessageNumberNumericWithBaseInput.Size = new System.Drawing.Size(96, 22);
            this.networkMessageNumberNumericWithBaseInput.TabIndex = 1;
            this.networkMessageNumberNumericWithBaseInput.Value = new decimal(new int[] {
            0,
            0,
            0,
            0});
            // 
            // groupVersionVersionTimeControl
            // 
            this.groupVersionVersionTimeControl.Location = new System.Drawing.Point(9, 37);
            this.groupVersionVersionTimeControl.Margin = new System.Windows.Forms.Padding(6, 8, 6, 8);
            this.memberPathExtender1.SetMemberPath(this.groupVersionVersionTimeControl, "GroupVersion");
            this.groupVersionVersionTimeControl.MinimumSize = new System.Drawing.Size(328, 23);
            this.groupVersionVersionTimeControl.Name = "groupVersionVersionTimeControl";
            this.groupVersionVersionTimeControl.Size = new System.Drawing.Size(328, 23);
            this.groupVersionVersionTimeControl.TabIndex = 0;
            // 
            // memberPathBasedContextMenuStrip1
            // 
            this.memberPathBasedContextMenuStrip1.Font = new System.Drawing.Font("Segoe UI", 9F);
            this.memberPathBasedContextMenuStrip1.MemberPathExtender = this.memberPathExtender1;
            this.memberPathBasedContextMenuStrip1.Name = "memberPathBasedContextMenuStrip1";
            this.memberPathBasedContextMenuStrip1.Size = new System.Drawing.Size(61, 4);
            this.memberPathBasedContextMenuStrip1.ValueControl = this;
            // 
            // memberPathExtender1
            // 
            this.memberPathExtender1.TargetTypeName = "BriviNex.EasyOpc.UA.PubSub.Configuration.UAUadpDataSetReaderMessageParameters, OpcLa" +
    "bs.AlleRo";
            // 
            // memberAttributeBasedToolTip1
            // 
            this.memberAttributeBasedToolTip1.MemberPathExtender = this.memberPathExtender1;
            this.memberAttributeBasedToolTip1.ToolTipOption = BriviNex.BaseLib.Forms.Common.ToolTipOption.MemberAttributeBased;
            // 
            // resetSetToolStripItemProvider1
            // 
            this.resetSetToolStripItemProvider1.ToolStripItemContainer = this.memberPathBasedContextMenuStrip1;
            // 
            // UAUadpDataSetReaderMessageParametersControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.filteringGroupBox);
            this.Controls.Add(this.layoutGroupBox);
            this.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
            this.Name = "UAUadpDataSetReaderMessageParametersControl";
            this.Size = new System.Drawing.Size(390, 210);
            this.MinimumSize = new System.Drawing.Size(390, 210);
            this.layoutGroupBox.ResumeLayout(false);
            this.layoutGroupBox.PerformLayout();
            this.filteringGroupBox.ResumeLayout(false);
            this.filteringGroupBox.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.memberAttributeBasedToolTip1)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

        [CanBeNull]
        private System.ComponentModel.IContainer components;
        [NotNull]
        private UAVersionTimeControl groupVersionVersionTimeControl;
        [NotNull]
        private GroupBox layoutGroupBox;
        [NotNull]
        private GroupBox filteringGroupBox;
        [NotNull]
        private NumericWithBaseInput networkMessageNumberNumericWithBaseInput;
        [NotNull]
        private Label label1;
        [NotNull]
        private Label label2;
        [NotNull]
        private GuidInput datasetClassIdGuidInput;
        [NotNull]
        private Label label3;
        [NotNull]
        private NumericWithBaseInput datasetOffsetNumericWithBaseInput;
        [NotNull]
        private Label label10;
        [NotNull]
        private Label label4;
        [NotNull]
        private Label label5;
        [NotNull]
        private Label label6;
        [NotNull]
        private MemberAttributeBasedToolTip memberAttributeBasedToolTip1;
        [NotNull]
        private MemberPathExtender memberPathExtender1;
        [NotNull]
        private ResetSetToolStripItemProvider resetSetToolStripItemProvider1;
        [NotNull]
        private MemberPathBasedContextMenuStrip memberPathBasedContextMenuStrip1;
    }
}
