namespace BriviNex.EasyOpc.UA.Forms.Internal.PubSub
{
    public partial class UASubscriberCommunicationParametersControl
    {
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.GroupBox timingGroupBox;
        private BriviNex.BaseLib.Forms.Common.TabControl2 transportParametersTabControl;
        private System.Windows.Forms.TabPage brokerTabPage;
        private BriviNex.EasyOpc.UA.Forms.Internal.PubSub.UABrokerDataSetReaderTransportParametersControl brokerDataSetReaderParametersControl;
        private BriviNex.BaseLib.Forms.Common.TabControl2 messageParametersTabControl;
        private System.Windows.Forms.TabPage uadpTabPage;
        private BriviNex.EasyOpc.UA.Forms.Internal.PubSub.UAUadpDataSetReaderMessageParametersControl uadpDataSetReaderMessageParametersControl;
        private System.Windows.Forms.TabPage jsonTabPage;
        private System.Windows.Forms.TabPage datagramTabPage;
        private System.Windows.Forms.Label label7;
        private System.Windows.Forms.Label label4;
        private BriviNex.BaseLib.Forms.Common.MillisecondsInput messageReceiveTimeoutMillisecondsInput;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Label label3;
        private BriviNex.EasyOpc.UA.Forms.Internal.PubSub.UAJsonDataSetReaderMessageParametersControl jsonDataSetReaderMessageParametersControl;

        private void InitializeComponent()
        {
            this.timingGroupBox = new System.Windows.Forms.GroupBox();
            this.label7 = new System.Windows.Forms.Label();
            this.label4 = new System.Windows.Forms.Label();
            this.messageReceiveTimeoutMillisecondsInput = new BriviNex.BaseLib.Forms.Common.MillisecondsInput();
            this.transportParametersTabControl = new BriviNex.BaseLib.Forms.Common.TabControl2();
            this.brokerTabPage = new System.Windows.Forms.TabPage();
            this.brokerDataSetReaderParametersControl = new BriviNex.EasyOpc.UA.Forms.Internal.PubSub.UABrokerDataSetReaderTransportParametersControl();
            this.datagramTabPage = new System.Windows.Forms.TabPage();
            this.label3 = new System.Windows.Forms.Label();
            this.messageParametersTabControl = new BriviNex.BaseLib.Forms.Common.TabControl2();
            this.uadpTabPage = new System.Windows.Forms.TabPage();
            this.uadpDataSetReaderMessageParametersControl = new BriviNex.EasyOpc.UA.Forms.Internal.PubSub.UAUadpDataSetReaderMessageParametersControl();
            this.jsonTabPage = new System.Windows.Forms.TabPage();
            this.jsonDataSetReaderMessageParametersControl = new BriviNex.EasyOpc.UA.Forms.Internal.PubSub.UAJsonDataSetReaderMessageParametersControl();
            this.label1 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.timingGroupBox.SuspendLayout();
            this.transportParametersTabControl.SuspendLayout();
            this.brokerTabPage.SuspendLayout();
            this.datagramTabPage.SuspendLayout();
            this.messageParametersTabControl.SuspendLayout();
            this.uadpTabPage.SuspendLayout();
            this.jsonTabPage.SuspendLayout();
            this.SuspendLayout();
            //
            // timingGroupBox
            //
            this.timingGroupBox.Controls.Add(this.label7);
            this.timingGroupBox.Controls.Add(this.label4);
            this.timingGroupBox.Controls.Add(this.messageReceiveTimeoutMillisecondsInput);
            this.timingGroupBox.Location = new System.Drawing.Point(0, 0);
            this.timingGroupBox.Margin = new System.Windows.Forms.Padding(2);
            this.timingGroupBox.Name = "timingGroupBox";
            this.timingGroupBox.Padding = new System.Windows.Forms.Padding(2);
            this.timingGroupBox.Size = new System.Drawing.Size(418, 48);
            this.timingGroupBox.TabIndex = 0;
            this.timingGroupBox.TabStop = false;
            this.timingGroupBox.Text = "Timing";
            //
            // label7
            //
            this.label7.AutoSize = true;
            this.label7.Location = new System.Drawing.Point(256, 21);
            this.label7.Name = "label7";
            this.label7.Size = new System.Drawing.Size(85, 13);
            this.label7.TabIndex = 9;
            this.label7.Text = "milliseconds (ms)";
            //
            // label4
            //
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(6, 21);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(128, 13);
            this.label4.TabIndex = 8;
            this.label4.Text = "Message &receive timeout:";
            //
            // messageReceiveTimeoutMillisecondsInput
            //
            this.messageReceiveTimeoutMillisecondsInput.Location = new System.Drawing.Point(140, 18);
            this.messageReceiveTimeoutMillisecondsInput.MinimumSize = new System.Drawing.Size(80, 20);
            this.messageReceiveTimeoutMillisecondsInput.Name = "messageReceiveTimeoutMillisecondsInput";
            this.messageReceiveTimeoutMillisecondsInput.Size = new System.Drawing.Size(120, 20);
            this.messageReceiveTimeoutMillisecondsInput.TabIndex = 7;
            //
            // transportParametersTabControl
            //
            this.transportParametersTabControl.Alignment = System.Windows.Forms.TabAlignment.Left;
            this.transportParametersTabControl.Controls.Add(this.brokerTabPage);
            this.transportParametersTabControl.Controls.Add(this.datagramTabPage);
            this.transportParametersTabControl.Location = new System.Drawing.Point(0, 75);
            this.transportParametersTabControl.Margin = new System.Windows.Forms.Padding(2);
            this.transportParametersTabControl.Multiline = true;
            this.transportParametersTabControl.Name = "transportParametersTabControl";
            this.transportParametersTabControl.SelectedIndex = 0;
            this.transportParametersTabControl.Size = new System.Drawing.Size(420, 111);
            this.transportParametersTabControl.TabIndex = 1;
            this.transportParametersTabControl.TransparentTabItemArea = true;
            this.transportParametersTabControl.UseOriginalRenderer = true;
            //
            // brokerTabPage
            //
            this.brokerTabPage.BackColor = System.Drawing.SystemColors.ControlLight;
            this.brokerTabPage.Controls.Add(this.brokerDataSetReaderParametersControl);
            this.brokerTabPage.Location = new System.Drawing.Point(21, 1);
            this.brokerTabPage.Margin = new System.Windows.Forms.Padding(2);
            this.brokerTabPage.Name = "brokerTabPage";
            this.brokerTabPage.Padding = new System.Windows.Forms.Padding(2);
            this.brokerTabPage.Size = new System.Drawing.Size(398, 109);
            this.brokerTabPage.TabIndex = 0;
            this.brokerTabPage.Text = "Broker";
            //
            // brokerDataSetReaderParametersControl
            //
            this.brokerDataSetReaderParametersControl.CausesValidation = false;
            this.brokerDataSetReaderParametersControl.Location = new System.Drawing.Point(6, 6);
            this.brokerDataSetReaderParametersControl.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
            this.brokerDataSetReaderParametersControl.MinimumSize = new System.Drawing.Size(390, 81);
            this.brokerDataSetReaderParametersControl.Name = "brokerDataSetReaderParametersControl";
            this.brokerDataSetReaderParametersControl.Size = new System.Drawing.Size(390, 97);
            this.brokerDataSetReaderParametersControl.TabIndex = 0;
            this.brokerDataSetReaderParametersControl.Value = null;
            //
            // datagramTabPage
            //
            this.datagramTabPage.Controls.Add(this.label3);
            this.datagramTabPage.Location = new System.Drawing.Point(21, 1);
            this.datagramTabPage.Name = "datagramTabPage";
            this.datagramTabPage.Size = new System.Drawing.Size(398, 109);
            this.datagramTabPage.TabIndex = 1;
            this.datagramTabPage.Text = "Datagram";
            this.datagramTabPage.UseVisualStyleBackColor = true;
            //
            // label3
            //
            this.label3.BackColor = System.Drawing.SystemColors.ControlLight;
            this.label3.Dock = System.Windows.Forms.DockStyle.Fill;
            this.label3.Location = new System.Drawing.Point(0, 0);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(398, 109);
            this.label3.TabIndex = 0;
            this.label3.Text = "There are no transport parameters for datagram-based communication.";
            this.label3.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            //
            // messageParametersTabControl
            //
            this.messageParametersTabControl.Alignment = System.Windows.Forms.TabAlignment.Left;
            this.messageParametersTabControl.Controls.Add(this.uadpTabPage);
            this.messageParametersTabControl.Controls.Add(this.jsonTabPage);
            this.messageParametersTabControl.Location = new System.Drawing.Point(0, 216);
            this.messageParametersTabControl.Margin = new System.Windows.Forms.Padding(2);
            this.messageParametersTabControl.Multiline = true;
            this.messageParametersTabControl.Name = "messageParametersTabControl";
            this.messageParametersTabControl.SelectedIndex = 0;
            this.messageParametersTabControl.Size = new System.Drawing.Size(420, 248);
            this.messageParametersTabControl.TabIndex = 2;
            this.messageParametersTabControl.TransparentTabItemArea = true;
            this.messageParametersTabControl.UseOriginalRenderer = true;
            //
            // uadpTabPage
            //
            this.uadpTabPage.BackColor = System.Drawing.SystemColors.ControlLight;
            this.uadpTabPage.Controls.Add(this.uadpDataSetReaderMessageParametersControl);
            this.uadpTabPage.Location = new System.Drawing.Point(21, 1);
            this.uadpTabPage.Margin = new System.Windows.Forms.Padding(2);
            this.uadpTabPage.Name = "uadpTabPage";
            this.uadpTabPage.Padding = new System.Windows.Forms.Padding(2);
            this.uadpTabPage.Size = new System.Drawing.Size(398, 246);
            this.uadpTabPage.TabIndex = 1;
            this.uadpTabPage.Text = "UADP";
            //
            // uadpDataSetReaderMessageParametersControl
            //
            this.uadpDataSetReaderMessageParametersControl.Location = new System.Drawing.Point(6, 6);
            this.uadpDataSetReaderMessageParametersControl.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
            this.uadpDataSetReaderMessageParametersControl.MinimumSize = new System.Drawing.Size(390, 158);
            this.uadpDataSetReaderMessageParametersControl.Name = "uadpDataSetReaderMessageParametersControl";
            this.uadpDataSetReaderMessageParametersControl.Size = new System.Drawing.Size(390, 212);
            this.uadpDataSetReaderMessageParametersControl.TabIndex = 0;
            this.uadpDataSetReaderMessageParametersControl.Value = null;
            //
            // jsonTabPage
            //
            this.jsonTabPage.BackColor = System.Drawing.SystemColors.ControlLight;
            this.jsonTabPage.Controls.Add(this.jsonDataSetReaderMessageParametersControl);
            this.jsonTabPage.Location = new System.Drawing.Point(21, 1);
            this.jsonTabPage.Margin = new System.Windows.Forms.Padding(2);
            this.jsonTabPage.Name = "jsonTabPage";
            this.jsonTabPage.Padding = new System.Windows.Forms.Padding(2);
            this.jsonTabPage.Size = new System.Drawing.Size(398, 246);
            this.jsonTabPage.TabIndex = 1;
            this.jsonTabPage.Text = "JSON";
            //
            // jsonDataSetReaderMessageParametersControl
            //
            this.jsonDataSetReaderMessageParametersControl.Location = new System.Drawing.Point(6, 6);
            this.jsonDataSetReaderMessageParametersControl.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
            this.jsonDataSetReaderMessageParametersControl.MinimumSize = new System.Drawing.Size(390, 233);
            this.jsonDataSetReaderMessageParametersControl.Name = "jsonDataSetReaderMessageParametersControl";
            this.jsonDataSetReaderMessageParametersControl.Size = new System.Drawing.Size(390, 233);
            this.jsonDataSetReaderMessageParametersControl.TabIndex = 0;
            this.jsonDataSetReaderMessageParametersControl.Value = null;
            //
            // label1
            //
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(0, 57);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(110, 13);
            this.label1.TabIndex = 3;
            this.label1.Text = "&Transport parameters:";
            //
            // label2
            //
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(0, 198);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(108, 13);
            this.label2.TabIndex = 4;
            this.label2.Text = "&Message parameters:";
            //
            // UASubscriberCommunicationParametersControl
            //
            this.AutoScaleDimensions = new System.Drawing.SizeF(6.0F, 13.0F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.label2);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.messageParametersTabControl);
            this.Controls.Add(this.transportParametersTabControl);
            this.Controls.Add(this.timingGroupBox);
            this.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
            this.MinimumSize = new System.Drawing.Size(420, 469);
            this.Name = "UASubscriberCommunicationParametersControl";
            this.Size = new System.Drawing.Size(420, 469);
            this.timingGroupBox.ResumeLayout(false);
            this.timingGroupBox.PerformLayout();
            this.transportParametersTabControl.ResumeLayout(false);
            this.brokerTabPage.ResumeLayout(false);
            this.datagramTabPage.ResumeLayout(false);
            this.messageParametersTabControl.ResumeLayout(false);
            this.uadpTabPage.ResumeLayout(false);
            this.jsonTabPage.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
