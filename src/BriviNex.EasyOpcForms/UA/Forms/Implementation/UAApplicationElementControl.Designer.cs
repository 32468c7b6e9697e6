using System.Diagnostics;
using System.Windows.Forms;

using BriviNex.BaseLib.Forms.Common;

using JetBrains.Annotations;

namespace BriviNex.EasyOpc.UA.Forms.Implementation
{
    internal partial class UAApplicationElementControl
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        [CanBeNull]
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private System.ComponentModel.IContainer components;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [NotNull]
        private System.Windows.Forms.Label label1;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [NotNull]
        private System.Windows.Forms.Label applicationTypeLabel;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [NotNull]
        private System.Windows.Forms.Label label3;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [NotNull]
        private System.Windows.Forms.Label label4;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [NotNull]
        internal System.Windows.Forms.TextBox applicationUriStringTextBox;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [NotNull]
        internal System.Windows.Forms.ComboBox applicationTypeComboBox;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [NotNull]
        internal System.Windows.Forms.TextBox applicationNameTextBox;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [NotNull]
        internal System.Windows.Forms.TextBox productUriTextBox;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [NotNull]
        internal System.Windows.Forms.TextBox applicationTypeTextBox;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [NotNull]
        private BriviNex.BaseLib.Forms.Common.MemberAttributeBasedToolTip memberAttributeBasedToolTip1;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [NotNull]
        private BriviNex.BaseLib.Forms.Common.MemberPathExtender memberPathExtender1;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [NotNull]
        private System.Windows.Forms.Panel applicationURIPanel;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [NotNull]
        private System.Windows.Forms.Panel applicationTypePanel;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [NotNull]
        private System.Windows.Forms.Panel applicationTypeLeftPanel;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [NotNull]
        private System.Windows.Forms.Panel applicationTypeFillPanel;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [NotNull]
        private System.Windows.Forms.Panel applicationNamePanel;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [NotNull]
        private System.Windows.Forms.Panel applicationNameLeftPanel;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [NotNull]
        private System.Windows.Forms.Panel productURIPanel;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [NotNull]
        private System.Windows.Forms.Panel serverCapabilitiesPanel;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [NotNull]
        internal System.Windows.Forms.TextBox serverCapabilitiesTextBox;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [NotNull]
        private System.Windows.Forms.Panel panel2;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [NotNull]
        private System.Windows.Forms.Label label2;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [NotNull]
        private System.Windows.Forms.Panel discoveryUriStringsPanel;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [NotNull]
        internal System.Windows.Forms.TextBox discoveryUriStringsTextBox;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [NotNull]
        private System.Windows.Forms.Label label5;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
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
            components = new System.ComponentModel.Container();
            this.label1 = new System.Windows.Forms.Label();
            this.applicationUriStringTextBox = new System.Windows.Forms.TextBox();
            this.applicationTypeLabel = new System.Windows.Forms.Label();
            this.applicationTypeComboBox = new System.Windows.Forms.ComboBox();
            this.label3 = new System.Windows.Forms.Label();
            this.applicationNameTextBox = new System.Windows.Forms.TextBox();
            this.label4 = new System.Windows.Forms.Label();
            this.productUriTextBox = new System.Windows.Forms.TextBox();
            this.applicationTypeTextBox = new System.Windows.Forms.TextBox();
            this.memberAttributeBasedToolTip1 = new BriviNex.BaseLib.Forms.Common.MemberAttributeBasedToolTip(this.components);
            this.memberPathExtender1 = new BriviNex.BaseLib.Forms.Common.MemberPathExtender(this.components);
            this.serverCapabilitiesTextBox = new System.Windows.Forms.TextBox();
            this.discoveryUriStringsTextBox = new System.Windows.Forms.TextBox();
            this.applicationURIPanel = new System.Windows.Forms.Panel();
            this.applicationTypePanel = new System.Windows.Forms.Panel();
            this.applicationTypeFillPanel = new System.Windows.Forms.Panel();
            this.applicationTypeLeftPanel = new System.Windows.Forms.Panel();
            this.applicationNamePanel = new System.Windows.Forms.Panel();
            this.applicationNameLeftPanel = new System.Windows.Forms.Panel();
            this.productURIPanel = new System.Windows.Forms.Panel();
            this.serverCapabilitiesPanel = new System.Windows.Forms.Panel();
            this.panel2 = new System.Windows.Forms.Panel();
            this.label2 = new System.Windows.Forms.Label();
            this.discoveryUriStringsPanel = new System.Windows.Forms.Panel();
            this.label5 = new System.Windows.Forms.Label();
            ((System.ComponentModel.ISupportInitialize)(this.memberAttributeBasedToolTip1)).BeginInit();
            this.applicationURIPanel.SuspendLayout();
            this.applicationTypePanel.SuspendLayout();
            this.applicationTypeFillPanel.SuspendLayout();
            this.applicationTypeLeftPanel.SuspendLayout();
            this.applicationNamePanel.SuspendLayout();
            this.applicationNameLeftPanel.SuspendLayout();
            this.productURIPanel.SuspendLayout();
            this.serverCapabilitiesPanel.SuspendLayout();
            this.panel2.SuspendLayout();
            this.discoveryUriStringsPanel.SuspendLayout();
            this.SuspendLayout();
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(0, 2);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(84, 13);
            this.label1.TabIndex = 0;
            this.label1.Text = "Application &URI:";
            // 
            // applicationUriStringTextBox
            // 
            this.applicationUriStringTextBox.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            this.applicationUriStringTextBox.Font = new System.Drawing.Font("Courier New", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.applicationUriStringTextBox.ForeColor = System.Drawing.Color.Blue;
            this.applicationUriStringTextBox.Location = new System.Drawing.Point(3, 16);
            this.memberPathExtender1.SetMemberPath(this.applicationUriStringTextBox, "ApplicationUriString");
            this.applicationUriStringTextBox.Multiline = true;
            this.applicationUriStringTextBox.Name = "applicationUriStringTextBox";
            this.applicationUriStringTextBox.Size = new System.Drawing.Size(424, 40);
            this.applicationUriStringTextBox.TabIndex = 1;
            // 
            // applicationTypeLabel
            // 
            this.applicationTypeLabel.AutoSize = true;
            this.applicationTypeLabel.Location = new System.Drawing.Point(0, 3);
            this.applicationTypeLabel.Name = "applicationTypeLabel";
            this.applicationTypeLabel.Size = new System.Drawing.Size(85, 13);
            this.applicationTypeLabel.TabIndex = 2;
            this.applicationTypeLabel.Text = "Application &type:";
            // 
            // applicationTypeComboBox
            // 
            this.applicationTypeComboBox.BackColor = System.Drawing.SystemColors.Control;
            this.applicationTypeComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.applicationTypeComboBox.ForeColor = System.Drawing.Color.DarkBlue;
            this.applicationTypeComboBox.FormattingEnabled = true;
            this.applicationTypeComboBox.Items.AddRange(new object[] {
            "None",
            "Server",
            "Client",
            "Client Or Server",
            "Discovery Server",
            "Discovery Server Or Server",
            "Discovery Server Or Client",
            "All"});
            this.applicationTypeComboBox.Location = new System.Drawing.Point(0, 0);
            this.applicationTypeComboBox.Name = "applicationTypeComboBox";
            this.applicationTypeComboBox.Size = new System.Drawing.Size(161, 21);
            this.applicationTypeComboBox.TabIndex = 3;
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(0, 5);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(91, 13);
            this.label3.TabIndex = 4;
            this.label3.Text = "Application &name:";
            // 
            // applicationNameTextBox
            // 
            this.applicationNameTextBox.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            this.applicationNameTextBox.ForeColor = System.Drawing.Color.DarkBlue;
            this.applicationNameTextBox.Location = new System.Drawing.Point(97, 4);
            this.memberPathExtender1.SetMemberPath(this.applicationNameTextBox, "ApplicationName");
            this.applicationNameTextBox.Name = "applicationNameTextBox";
            this.applicationNameTextBox.Size = new System.Drawing.Size(330, 20);
            this.applicationNameTextBox.TabIndex = 5;
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(0, 5);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(69, 13);
            this.label4.TabIndex = 6;
            this.label4.Text = "&Product URI:";
            // 
            // productUriTextBox
            // 
            this.productUriTextBox.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            this.productUriTextBox.Font = new System.Drawing.Font("Courier New", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.productUriTextBox.ForeColor = System.Drawing.Color.Blue;
            this.productUriTextBox.Location = new System.Drawing.Point(3, 21);
            this.memberPathExtender1.SetMemberPath(this.productUriTextBox, "ProductUriString");
            this.productUriTextBox.Multiline = true;
            this.productUriTextBox.Name = "productUriTextBox";
            this.productUriTextBox.Size = new System.Drawing.Size(424, 40);
            this.productUriTextBox.TabIndex = 7;
            // 
            // applicationTypeTextBox
            // 
            this.applicationTypeTextBox.BackColor = System.Drawing.SystemColors.Window;
            this.applicationTypeTextBox.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.applicationTypeTextBox.ForeColor = System.Drawing.Color.DarkBlue;
            this.applicationTypeTextBox.Location = new System.Drawing.Point(0, 3);
            this.memberPathExtender1.SetMemberPath(this.applicationTypeTextBox, "ApplicationType");
            this.applicationTypeTextBox.Name = "applicationTypeTextBox";
            this.applicationTypeTextBox.ReadOnly = true;
            this.applicationTypeTextBox.Size = new System.Drawing.Size(161, 13);
            this.applicationTypeTextBox.TabIndex = 8;
            this.applicationTypeTextBox.Visible = false;
            // 
            // memberAttributeBasedToolTip1
            // 
            this.memberAttributeBasedToolTip1.MemberPathExtender = this.memberPathExtender1;
            this.memberAttributeBasedToolTip1.ToolTipOption = BriviNex.BaseLib.Forms.Common.ToolTipOption.EnhancedToolTip;
            // 
            // memberPathExtender1
            // 
            this.memberPathExtender1.TargetTypeName = "BriviNex.EasyOpc.UA.Discovery.UAApplicationElement, BriviNex.AlleRo";
            // 
            // serverCapabilitiesTextBox
            // 
            this.serverCapabilitiesTextBox.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.serverCapabilitiesTextBox.ForeColor = System.Drawing.Color.DarkBlue;
            this.serverCapabilitiesTextBox.Location = new System.Drawing.Point(97, 4);
            this.serverCapabilitiesTextBox.Name = "serverCapabilitiesTextBox";
            this.memberPathExtender1.SetMemberPath(this.serverCapabilitiesTextBox, "ServerCapabilities");
            this.serverCapabilitiesTextBox.Size = new System.Drawing.Size(330, 20);
            this.serverCapabilitiesTextBox.TabIndex = 5;
            // 
            // discoveryUriStringsTextBox
            // 
            this.discoveryUriStringsTextBox.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.discoveryUriStringsTextBox.Font = new System.Drawing.Font("Courier New", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.discoveryUriStringsTextBox.ForeColor = System.Drawing.Color.Blue;
            this.discoveryUriStringsTextBox.Location = new System.Drawing.Point(3, 21);
            this.memberPathExtender1.SetMemberPath(this.discoveryUriStringsTextBox, "DiscoveryUriStrings");
            this.discoveryUriStringsTextBox.Multiline = true;
            this.discoveryUriStringsTextBox.Name = "discoveryUriStringsTextBox";
            this.discoveryUriStringsTextBox.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            this.discoveryUriStringsTextBox.Size = new System.Drawing.Size(424, 50);
            this.discoveryUriStringsTextBox.TabIndex = 7;
            // 
            // applicationURIPanel
            // 
            this.applicationURIPanel.Controls.Add(this.applicationUriStringTextBox);
            this.applicationURIPanel.Controls.Add(this.label1);
            this.applicationURIPanel.Dock = System.Windows.Forms.DockStyle.Top;
            this.applicationURIPanel.Location = new System.Drawing.Point(4, 4);
            this.applicationURIPanel.Name = "applicationURIPanel";
            this.applicationURIPanel.Padding = new System.Windows.Forms.Padding(3, 2, 19, 2);
            this.applicationURIPanel.Size = new System.Drawing.Size(446, 68);
            this.applicationURIPanel.TabIndex = 9;
            // 
            // applicationTypePanel
            // 
            this.applicationTypePanel.AutoSize = true;
            this.applicationTypePanel.Controls.Add(this.applicationTypeFillPanel);
            this.applicationTypePanel.Controls.Add(this.applicationTypeLeftPanel);
            this.applicationTypePanel.Dock = System.Windows.Forms.DockStyle.Top;
            this.applicationTypePanel.Location = new System.Drawing.Point(4, 72);
            this.applicationTypePanel.Name = "applicationTypePanel";
            this.applicationTypePanel.Padding = new System.Windows.Forms.Padding(0, 2, 0, 2);
            this.applicationTypePanel.Size = new System.Drawing.Size(446, 28);
            this.applicationTypePanel.TabIndex = 10;
            // 
            // applicationTypeFillPanel
            // 
            this.applicationTypeFillPanel.AutoSize = true;
            this.applicationTypeFillPanel.Controls.Add(this.applicationTypeTextBox);
            this.applicationTypeFillPanel.Controls.Add(this.applicationTypeComboBox);
            this.applicationTypeFillPanel.Dock = System.Windows.Forms.DockStyle.Top;
            this.applicationTypeFillPanel.Location = new System.Drawing.Point(97, 2);
            this.applicationTypeFillPanel.Name = "applicationTypeFillPanel";
            this.applicationTypeFillPanel.Size = new System.Drawing.Size(349, 24);
            this.applicationTypeFillPanel.TabIndex = 10;
            // 
            // applicationTypeLeftPanel
            // 
            this.applicationTypeLeftPanel.Controls.Add(this.applicationTypeLabel);
            this.applicationTypeLeftPanel.Dock = System.Windows.Forms.DockStyle.Left;
            this.applicationTypeLeftPanel.Location = new System.Drawing.Point(0, 2);
            this.applicationTypeLeftPanel.Name = "applicationTypeLeftPanel";
            this.applicationTypeLeftPanel.Padding = new System.Windows.Forms.Padding(0, 3, 0, 0);
            this.applicationTypeLeftPanel.Size = new System.Drawing.Size(97, 24);
            this.applicationTypeLeftPanel.TabIndex = 9;
            // 
            // applicationNamePanel
            // 
            this.applicationNamePanel.AutoSize = true;
            this.applicationNamePanel.Controls.Add(this.applicationNameTextBox);
            this.applicationNamePanel.Controls.Add(this.applicationNameLeftPanel);
            this.applicationNamePanel.Dock = System.Windows.Forms.DockStyle.Top;
            this.applicationNamePanel.Location = new System.Drawing.Point(4, 100);
            this.applicationNamePanel.Name = "applicationNamePanel";
            this.applicationNamePanel.Padding = new System.Windows.Forms.Padding(0, 2, 19, 2);
            this.applicationNamePanel.Size = new System.Drawing.Size(446, 29);
            this.applicationNamePanel.TabIndex = 11;
            // 
            // applicationNameLeftPanel
            // 
            this.applicationNameLeftPanel.Controls.Add(this.label3);
            this.applicationNameLeftPanel.Dock = System.Windows.Forms.DockStyle.Left;
            this.applicationNameLeftPanel.Location = new System.Drawing.Point(0, 2);
            this.applicationNameLeftPanel.Name = "applicationNameLeftPanel";
            this.applicationNameLeftPanel.Size = new System.Drawing.Size(97, 25);
            this.applicationNameLeftPanel.TabIndex = 0;
            // 
            // productURIPanel
            // 
            this.productURIPanel.AutoSize = true;
            this.productURIPanel.Controls.Add(this.productUriTextBox);
            this.productURIPanel.Controls.Add(this.label4);
            this.productURIPanel.Dock = System.Windows.Forms.DockStyle.Top;
            this.productURIPanel.Location = new System.Drawing.Point(4, 129);
            this.productURIPanel.Name = "productURIPanel";
            this.productURIPanel.Padding = new System.Windows.Forms.Padding(3, 5, 19, 2);
            this.productURIPanel.Size = new System.Drawing.Size(446, 66);
            this.productURIPanel.TabIndex = 12;
            // 
            // serverCapabilitiesPanel
            // 
            this.serverCapabilitiesPanel.AutoSize = true;
            this.serverCapabilitiesPanel.Controls.Add(this.serverCapabilitiesTextBox);
            this.serverCapabilitiesPanel.Controls.Add(this.panel2);
            this.serverCapabilitiesPanel.Dock = System.Windows.Forms.DockStyle.Top;
            this.serverCapabilitiesPanel.Location = new System.Drawing.Point(4, 195);
            this.serverCapabilitiesPanel.Name = "serverCapabilitiesPanel";
            this.serverCapabilitiesPanel.Padding = new System.Windows.Forms.Padding(0, 2, 19, 2);
            this.serverCapabilitiesPanel.Size = new System.Drawing.Size(446, 29);
            this.serverCapabilitiesPanel.TabIndex = 13;
            // 
            // panel2
            // 
            this.panel2.Controls.Add(this.label2);
            this.panel2.Dock = System.Windows.Forms.DockStyle.Left;
            this.panel2.Location = new System.Drawing.Point(0, 2);
            this.panel2.Name = "panel2";
            this.panel2.Size = new System.Drawing.Size(97, 25);
            this.panel2.TabIndex = 0;
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(0, 5);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(94, 13);
            this.label2.TabIndex = 4;
            this.label2.Text = "Server &capabilties:";
            // 
            // discoveryUriStringsPanel
            // 
            this.discoveryUriStringsPanel.AutoSize = true;
            this.discoveryUriStringsPanel.Controls.Add(this.discoveryUriStringsTextBox);
            this.discoveryUriStringsPanel.Controls.Add(this.label5);
            this.discoveryUriStringsPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.discoveryUriStringsPanel.Location = new System.Drawing.Point(4, 224);
            this.discoveryUriStringsPanel.Name = "discoveryUriStringsPanel";
            this.discoveryUriStringsPanel.Padding = new System.Windows.Forms.Padding(3, 5, 19, 2);
            this.discoveryUriStringsPanel.Size = new System.Drawing.Size(446, 76);
            this.discoveryUriStringsPanel.TabIndex = 14;
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Location = new System.Drawing.Point(0, 5);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(84, 13);
            this.label5.TabIndex = 6;
            this.label5.Text = "&Discovery URIs:";
            // 
            // UAApplicationElementControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.discoveryUriStringsPanel);
            this.Controls.Add(this.serverCapabilitiesPanel);
            this.Controls.Add(this.productURIPanel);
            this.Controls.Add(this.applicationNamePanel);
            this.Controls.Add(this.applicationTypePanel);
            this.Controls.Add(this.applicationURIPanel);
            this.Name = "UAApplicationElementControl";
            this.Padding = new System.Windows.Forms.Padding(4, 4, 0, 0);
            this.Size = new System.Drawing.Size(450, 300);
            ((System.ComponentModel.ISupportInitialize)(this.memberAttributeBasedToolTip1)).EndInit();
            this.applicationURIPanel.ResumeLayout(false);
            this.applicationURIPanel.PerformLayout();
            this.applicationTypePanel.ResumeLayout(false);
            this.applicationTypePanel.PerformLayout();
            this.applicationTypeFillPanel.ResumeLayout(false);
            this.applicationTypeFillPanel.PerformLayout();
            this.applicationTypeLeftPanel.ResumeLayout(false);
            this.applicationTypeLeftPanel.PerformLayout();
            this.applicationNamePanel.ResumeLayout(false);
            this.applicationNamePanel.PerformLayout();
            this.applicationNameLeftPanel.ResumeLayout(false);
            this.applicationNameLeftPanel.PerformLayout();
            this.productURIPanel.ResumeLayout(false);
            this.productURIPanel.PerformLayout();
            this.serverCapabilitiesPanel.ResumeLayout(false);
            this.serverCapabilitiesPanel.PerformLayout();
            this.panel2.ResumeLayout(false);
            this.panel2.PerformLayout();
            this.discoveryUriStringsPanel.ResumeLayout(false);
            this.discoveryUriStringsPanel.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
