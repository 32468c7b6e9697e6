#nullable enable

using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using BriviNex.BaseLib.Forms.Common;
using BriviNex.EasyOpc.UA.PubSub.Configuration;

namespace BriviNex.EasyOpc.UA.Forms.Internal.PubSub
{
    public partial class UASubscriberCommunicationParametersExpertControl
    {
        private IContainer? components;
        private GroupBox generalGroupBox;
        private Label label1;
        private Label label12;
        private FlagsEnumListView _dataSetFieldContentFlagsEnumListView;
        private NumericWithBaseInput maximumNetworkMessageSizeNumericWithBaseInput;
        private Label label2;

        private void InitializeComponent()
        {
            this.components = new Container();
            this.generalGroupBox = new GroupBox();
            this.maximumNetworkMessageSizeNumericWithBaseInput = new NumericWithBaseInput();
            this.label2 = new Label();
            this.label1 = new Label();
            this.label12 = new Label();
            this._dataSetFieldContentFlagsEnumListView = new FlagsEnumListView();
            this.generalGroupBox.SuspendLayout();
            this.SuspendLayout();
            //
            // generalGroupBox
            //
            this.generalGroupBox.Controls.Add(this.maximumNetworkMessageSizeNumericWithBaseInput);
            this.generalGroupBox.Controls.Add(this.label2);
            this.generalGroupBox.Controls.Add(this.label12);
            this.generalGroupBox.Controls.Add(this._dataSetFieldContentFlagsEnumListView);
            this.generalGroupBox.Location = new System.Drawing.Point(0, 18);
            this.generalGroupBox.Margin = new System.Windows.Forms.Padding(2);
            this.generalGroupBox.Name = "generalGroupBox";
            this.generalGroupBox.Padding = new System.Windows.Forms.Padding(2);
            this.generalGroupBox.Size = new System.Drawing.Size(418, 182);
            this.generalGroupBox.TabIndex = 0;
            this.generalGroupBox.TabStop = false;
            this.generalGroupBox.Text = "&General";
            //
            // label1
            //
            this.label1.BackColor = System.Drawing.SystemColors.Info;
            this.label1.Location = new System.Drawing.Point(0, 0);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(420, 15);
            this.label1.TabIndex = 4;
            this.label1.Text = "Parameters below are normally ignored by the component.";
            //
            // label12
            //
            this.label12.AutoSize = true;
            this.label12.Location = new System.Drawing.Point(5, 51);
            this.label12.Name = "label12";
            this.label12.Size = new System.Drawing.Size(108, 13);
            this.label12.TabIndex = 7;
            this.label12.Text = "&Dataset field content:";
            //
            // _dataSetFieldContentFlagsEnumListView
            //
            this._dataSetFieldContentFlagsEnumListView.EnumTypeName = "BriviNex.EasyOpc.UA.PubSub.Configuration.UADataSetFieldContentMask, BriviNex.AlleRo";
            this._dataSetFieldContentFlagsEnumListView.Location = new System.Drawing.Point(8, 67);
            this._dataSetFieldContentFlagsEnumListView.Name = "_dataSetFieldContentFlagsEnumListView";
            this._dataSetFieldContentFlagsEnumListView.Size = new System.Drawing.Size(165, 109);
            this._dataSetFieldContentFlagsEnumListView.TabIndex = 6;
            this._dataSetFieldContentFlagsEnumListView.Value = UADataSetFieldContentMask.None;
            //
            // maximumNetworkMessageSizeNumericWithBaseInput
            //
            this.maximumNetworkMessageSizeNumericWithBaseInput.Location = new System.Drawing.Point(172, 18);
            this.maximumNetworkMessageSizeNumericWithBaseInput.Maximum = new decimal(new int[]
                {-1, 0, 0, 0});
            this.maximumNetworkMessageSizeNumericWithBaseInput.MinimumSize = new System.Drawing.Size(53, 23);
            this.maximumNetworkMessageSizeNumericWithBaseInput.Name = "maximumNetworkMessageSizeNumericWithBaseInput";
            this.maximumNetworkMessageSizeNumericWithBaseInput.Size = new System.Drawing.Size(132, 23);
            this.maximumNetworkMessageSizeNumericWithBaseInput.TabIndex = 9;
            this.maximumNetworkMessageSizeNumericWithBaseInput.Value = new decimal(new int[]
                {0, 0, 0, 0});
            //
            // label2
            //
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(6, 23);
            this.label2.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(161, 13);
            this.label2.TabIndex = 8;
            this.label2.Text = "Maximum network message &size:";
            //
            // UASubscriberCommunicationParametersExpertControl
            //
            this.AutoScaleDimensions = new System.Drawing.SizeF(6.0F, 13.0F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.label1);
            this.Controls.Add(this.generalGroupBox);
            this.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
            this.MinimumSize = new System.Drawing.Size(420, 53);
            this.Name = "UASubscriberCommunicationParametersExpertControl";
            this.Size = new System.Drawing.Size(420, 203);
            this.generalGroupBox.ResumeLayout(false);
            this.generalGroupBox.PerformLayout();
            this.ResumeLayout(false);
        }
    }
}
