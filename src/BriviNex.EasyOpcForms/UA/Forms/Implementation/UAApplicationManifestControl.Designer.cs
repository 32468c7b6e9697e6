using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.Windows.Forms;

using JetBrains.Annotations;

using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Forms.Common;
using BriviNex.BaseLib.Testing;

namespace BriviNex.EasyOpc.UA.Forms.Implementation
{
    [Designable(false)]
    [SuppressMessage("Maintainability", "CA1501:Avoid excessive inheritance")]
    [DisplayName("OPC-UA Application Manifest Control")] // Display name
    [TypeConverter(typeof(ExpandableObjectConverter))]
    [ToolboxItem(false)]
    [Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    partial class UAApplicationManifestControl
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never), CanBeNull] private IContainer components = null;

        [DebuggerBrowsable(DebuggerBrowsableState.Never), NotNull] private UAApplicationElementControl applicationElementControl1;
        [DebuggerBrowsable(DebuggerBrowsableState.Never), NotNull] private Label label1;
        [DebuggerBrowsable(DebuggerBrowsableState.Never), NotNull] private TextBox organizationNameTextBox;
        [DebuggerBrowsable(DebuggerBrowsableState.Never), NotNull] private Label label2;
        [DebuggerBrowsable(DebuggerBrowsableState.Never), NotNull] private TextBox organizationalUnitTextBox;
        [DebuggerBrowsable(DebuggerBrowsableState.Never), NotNull] private Label label3;
        [DebuggerBrowsable(DebuggerBrowsableState.Never), NotNull] private TextBox localityTextBox;
        [DebuggerBrowsable(DebuggerBrowsableState.Never), NotNull] private Label label4;
        [DebuggerBrowsable(DebuggerBrowsableState.Never), NotNull] private TextBox stateOrProvinceTextBox;
        [DebuggerBrowsable(DebuggerBrowsableState.Never), NotNull] private Label label5;
        [DebuggerBrowsable(DebuggerBrowsableState.Never), NotNull] private TextBox countryTextBox;
        [DebuggerBrowsable(DebuggerBrowsableState.Never), NotNull] private SplitContainer splitContainer1;
        [DebuggerBrowsable(DebuggerBrowsableState.Never), NotNull] private Label label6;
        [DebuggerBrowsable(DebuggerBrowsableState.Never), NotNull] private TextBox instanceCertificateSubjectTextBox;
        [DebuggerBrowsable(DebuggerBrowsableState.Never), NotNull] private Label label7;
        [DebuggerBrowsable(DebuggerBrowsableState.Never), NotNull] private TextBox instanceOwnStorePathTextBox;
        [DebuggerBrowsable(DebuggerBrowsableState.Never), NotNull] private Label label8;
        [DebuggerBrowsable(DebuggerBrowsableState.Never), NotNull] private TextBox instanceTrustedStorePathTextBox;
        [DebuggerBrowsable(DebuggerBrowsableState.Never), NotNull] private Label label9;
        [DebuggerBrowsable(DebuggerBrowsableState.Never), NotNull] private TextBox instanceIssuerStorePathTextBox;
        [DebuggerBrowsable(DebuggerBrowsableState.Never), NotNull] private Label label10;
        [DebuggerBrowsable(DebuggerBrowsableState.Never), NotNull] private TextBox rejectedStorePathTextBox;
        [DebuggerBrowsable(DebuggerBrowsableState.Never), NotNull] private Label label11;
        [DebuggerBrowsable(DebuggerBrowsableState.Never), NotNull] private TextBox httpsTrustedStorePathTextBox;
        [DebuggerBrowsable(DebuggerBrowsableState.Never), NotNull] private Label label12;
        [DebuggerBrowsable(DebuggerBrowsableState.Never), NotNull] private TextBox httpsIssuerStorePathTextBox;
        [DebuggerBrowsable(DebuggerBrowsableState.Never), NotNull] private MemberPathExtender memberPathExtender1;
        [DebuggerBrowsable(DebuggerBrowsableState.Never), NotNull] private MemberAttributeBasedToolTip memberAttributeBasedToolTip1;
        [DebuggerBrowsable(DebuggerBrowsableState.Never), NotNull] private MessagesPanel messagesPanel1;
        [DebuggerBrowsable(DebuggerBrowsableState.Never), NotNull] private Panel organizationPanel;
        [DebuggerBrowsable(DebuggerBrowsableState.Never), NotNull] private Panel organizationLeftPanel;
        [DebuggerBrowsable(DebuggerBrowsableState.Never), NotNull] private Panel localityPanel;
        [DebuggerBrowsable(DebuggerBrowsableState.Never), NotNull] private Panel organizationalUnitPanel;
        [DebuggerBrowsable(DebuggerBrowsableState.Never), NotNull] private Panel organizationalUnitLeftPanel;
        [DebuggerBrowsable(DebuggerBrowsableState.Never), NotNull] private Panel localityLeftPanel;
        [DebuggerBrowsable(DebuggerBrowsableState.Never), NotNull] private Panel statePanel;
        [DebuggerBrowsable(DebuggerBrowsableState.Never), NotNull] private Panel stateLeftPanel;
        [DebuggerBrowsable(DebuggerBrowsableState.Never), NotNull] private Panel subjectPanel;
        [DebuggerBrowsable(DebuggerBrowsableState.Never), NotNull] private Panel countryPanel;
        [DebuggerBrowsable(DebuggerBrowsableState.Never), NotNull] private Panel countryLeftPanel;
        [DebuggerBrowsable(DebuggerBrowsableState.Never), NotNull] private Panel ownPanel;
        [DebuggerBrowsable(DebuggerBrowsableState.Never), NotNull] private Panel ownLeftPanel;
        [DebuggerBrowsable(DebuggerBrowsableState.Never), NotNull] private Panel trustedPanel;
        [DebuggerBrowsable(DebuggerBrowsableState.Never), NotNull] private Panel trustedLeftPanel;
        [DebuggerBrowsable(DebuggerBrowsableState.Never), NotNull] private Panel issuerPanel;
        [DebuggerBrowsable(DebuggerBrowsableState.Never), NotNull] private Panel issuerLeftPanel;
        [DebuggerBrowsable(DebuggerBrowsableState.Never), NotNull] private Panel rejectedPanel;
        [DebuggerBrowsable(DebuggerBrowsableState.Never), NotNull] private Panel rejectedLeftPanel;
        [DebuggerBrowsable(DebuggerBrowsableState.Never), NotNull] private Panel httpsTrustedPanel;
        [DebuggerBrowsable(DebuggerBrowsableState.Never), NotNull] private Panel httpTrustedLeftPanel;
        [DebuggerBrowsable(DebuggerBrowsableState.Never), NotNull] private Panel httpsIssuerPanel;
        [DebuggerBrowsable(DebuggerBrowsableState.Never), NotNull] private Panel httpsIssuerLeftPanel;
        [DebuggerBrowsable(DebuggerBrowsableState.Never), NotNull] private Panel panel1;
        [DebuggerBrowsable(DebuggerBrowsableState.Never), NotNull] private Panel securityPolicyUriStringsPanel;
        [DebuggerBrowsable(DebuggerBrowsableState.Never), NotNull] private Label label13;
        [DebuggerBrowsable(DebuggerBrowsableState.Never), NotNull] private TextBox securityPolicyUriStringsTextBox;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        // ReSharper disable RedundantDelegateCreation

        [SuppressMessage("Maintainability", "CA1506:Avoid excessive class coupling")]
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.label1 = new System.Windows.Forms.Label();
            this.organizationNameTextBox = new System.Windows.Forms.TextBox();
            this.label2 = new System.Windows.Forms.Label();
            this.organizationalUnitTextBox = new System.Windows.Forms.TextBox();
            this.label3 = new System.Windows.Forms.Label();
            this.localityTextBox = new System.Windows.Forms.TextBox();
            this.label4 = new System.Windows.Forms.Label();
            this.stateOrProvinceTextBox = new System.Windows.Forms.TextBox();
            this.label5 = new System.Windows.Forms.Label();
            this.countryTextBox = new System.Windows.Forms.TextBox();
            this.splitContainer1 = new System.Windows.Forms.SplitContainer();
            this.applicationElementControl1 = new BriviNex.EasyOpc.UA.Forms.Implementation.UAApplicationElementControl();
            this.securityPolicyUriStringsPanel = new System.Windows.Forms.Panel();
            this.securityPolicyUriStringsTextBox = new System.Windows.Forms.TextBox();
            this.label13 = new System.Windows.Forms.Label();
            this.subjectPanel = new System.Windows.Forms.Panel();
            this.instanceCertificateSubjectTextBox = new System.Windows.Forms.TextBox();
            this.label6 = new System.Windows.Forms.Label();
            this.countryPanel = new System.Windows.Forms.Panel();
            this.countryLeftPanel = new System.Windows.Forms.Panel();
            this.statePanel = new System.Windows.Forms.Panel();
            this.stateLeftPanel = new System.Windows.Forms.Panel();
            this.localityPanel = new System.Windows.Forms.Panel();
            this.localityLeftPanel = new System.Windows.Forms.Panel();
            this.organizationalUnitPanel = new System.Windows.Forms.Panel();
            this.organizationalUnitLeftPanel = new System.Windows.Forms.Panel();
            this.organizationPanel = new System.Windows.Forms.Panel();
            this.organizationLeftPanel = new System.Windows.Forms.Panel();
            this.label7 = new System.Windows.Forms.Label();
            this.instanceOwnStorePathTextBox = new System.Windows.Forms.TextBox();
            this.label8 = new System.Windows.Forms.Label();
            this.instanceTrustedStorePathTextBox = new System.Windows.Forms.TextBox();
            this.label9 = new System.Windows.Forms.Label();
            this.instanceIssuerStorePathTextBox = new System.Windows.Forms.TextBox();
            this.label10 = new System.Windows.Forms.Label();
            this.rejectedStorePathTextBox = new System.Windows.Forms.TextBox();
            this.label11 = new System.Windows.Forms.Label();
            this.httpsTrustedStorePathTextBox = new System.Windows.Forms.TextBox();
            this.label12 = new System.Windows.Forms.Label();
            this.httpsIssuerStorePathTextBox = new System.Windows.Forms.TextBox();
            this.memberPathExtender1 = new BriviNex.BaseLib.Forms.Common.MemberPathExtender(this.components);
            this.memberAttributeBasedToolTip1 = new BriviNex.BaseLib.Forms.Common.MemberAttributeBasedToolTip(this.components);
            this.messagesPanel1 = new BriviNex.BaseLib.Forms.Common.MessagesPanel();
            this.ownPanel = new System.Windows.Forms.Panel();
            this.ownLeftPanel = new System.Windows.Forms.Panel();
            this.trustedPanel = new System.Windows.Forms.Panel();
            this.trustedLeftPanel = new System.Windows.Forms.Panel();
            this.issuerPanel = new System.Windows.Forms.Panel();
            this.issuerLeftPanel = new System.Windows.Forms.Panel();
            this.rejectedPanel = new System.Windows.Forms.Panel();
            this.rejectedLeftPanel = new System.Windows.Forms.Panel();
            this.httpsTrustedPanel = new System.Windows.Forms.Panel();
            this.httpTrustedLeftPanel = new System.Windows.Forms.Panel();
            this.httpsIssuerPanel = new System.Windows.Forms.Panel();
            this.httpsIssuerLeftPanel = new System.Windows.Forms.Panel();
            this.panel1 = new System.Windows.Forms.Panel();
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer1)).BeginInit();
            this.splitContainer1.Panel1.SuspendLayout();
            this.splitContainer1.Panel2.SuspendLayout();
            this.splitContainer1.SuspendLayout();
            this.securityPolicyUriStringsPanel.SuspendLayout();
            this.subjectPanel.SuspendLayout();
            this.countryPanel.SuspendLayout();
            this.countryLeftPanel.SuspendLayout();
            this.statePanel.SuspendLayout();
            this.stateLeftPanel.SuspendLayout();
            this.localityPanel.SuspendLayout();
            this.localityLeftPanel.SuspendLayout();
            this.organizationalUnitPanel.SuspendLayout();
            this.organizationalUnitLeftPanel.SuspendLayout();
            this.organizationPanel.SuspendLayout();
            this.organizationLeftPanel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.memberAttributeBasedToolTip1)).BeginInit();
            this.ownPanel.SuspendLayout();
            this.ownLeftPanel.SuspendLayout();
            this.trustedPanel.SuspendLayout();
            this.trustedLeftPanel.SuspendLayout();
            this.issuerPanel.SuspendLayout();
            this.issuerLeftPanel.SuspendLayout();
            this.rejectedPanel.SuspendLayout();
            this.rejectedLeftPanel.SuspendLayout();
            this.httpsTrustedPanel.SuspendLayout();
            this.httpTrustedLeftPanel.SuspendLayout();
            this.httpsIssuerPanel.SuspendLayout();
            this.httpsIssuerLeftPanel.SuspendLayout();
            this.SuspendLayout();
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Dock = System.Windows.Forms.DockStyle.Right;
            this.label1.Location = new System.Drawing.Point(38, 0);
            this.label1.Name = "label1";
            this.label1.Padding = new System.Windows.Forms.Padding(0, 3, 3, 0);
            this.label1.Size = new System.Drawing.Size(72, 16);
            this.label1.TabIndex = 1;
            this.label1.Text = "&Organization:";
            // 
            // organizationNameTextBox
            // 
            this.organizationNameTextBox.Dock = System.Windows.Forms.DockStyle.Top;
            this.organizationNameTextBox.Location = new System.Drawing.Point(110, 3);
            this.memberPathExtender1.SetMemberPath(this.organizationNameTextBox, "OrganizationName");
            this.organizationNameTextBox.Name = "organizationNameTextBox";
            this.organizationNameTextBox.Size = new System.Drawing.Size(283, 20);
            this.organizationNameTextBox.TabIndex = 2;
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Dock = System.Windows.Forms.DockStyle.Right;
            this.label2.Location = new System.Drawing.Point(8, 3);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(99, 13);
            this.label2.TabIndex = 3;
            this.label2.Text = "Organizational &Unit:";
            // 
            // organizationalUnitTextBox
            // 
            this.organizationalUnitTextBox.Dock = System.Windows.Forms.DockStyle.Top;
            this.organizationalUnitTextBox.Location = new System.Drawing.Point(110, 3);
            this.memberPathExtender1.SetMemberPath(this.organizationalUnitTextBox, "OrganizationalUnitName");
            this.organizationalUnitTextBox.Name = "organizationalUnitTextBox";
            this.organizationalUnitTextBox.Size = new System.Drawing.Size(283, 20);
            this.organizationalUnitTextBox.TabIndex = 4;
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Dock = System.Windows.Forms.DockStyle.Right;
            this.label3.Location = new System.Drawing.Point(61, 3);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(46, 13);
            this.label3.TabIndex = 5;
            this.label3.Text = "&Locality:";
            // 
            // localityTextBox
            // 
            this.localityTextBox.Dock = System.Windows.Forms.DockStyle.Top;
            this.localityTextBox.Location = new System.Drawing.Point(110, 3);
            this.memberPathExtender1.SetMemberPath(this.localityTextBox, "LocalityName");
            this.localityTextBox.Name = "localityTextBox";
            this.localityTextBox.Size = new System.Drawing.Size(283, 20);
            this.localityTextBox.TabIndex = 6;
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Dock = System.Windows.Forms.DockStyle.Right;
            this.label4.Location = new System.Drawing.Point(15, 3);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(92, 13);
            this.label4.TabIndex = 7;
            this.label4.Text = "&State or Province:";
            // 
            // stateOrProvinceTextBox
            // 
            this.stateOrProvinceTextBox.Dock = System.Windows.Forms.DockStyle.Top;
            this.stateOrProvinceTextBox.Location = new System.Drawing.Point(110, 3);
            this.memberPathExtender1.SetMemberPath(this.stateOrProvinceTextBox, "StateOrProvinceName");
            this.stateOrProvinceTextBox.Name = "stateOrProvinceTextBox";
            this.stateOrProvinceTextBox.Size = new System.Drawing.Size(283, 20);
            this.stateOrProvinceTextBox.TabIndex = 8;
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Dock = System.Windows.Forms.DockStyle.Right;
            this.label5.Location = new System.Drawing.Point(61, 3);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(46, 13);
            this.label5.TabIndex = 9;
            this.label5.Text = "&Country:";
            // 
            // countryTextBox
            // 
            this.countryTextBox.Dock = System.Windows.Forms.DockStyle.Top;
            this.countryTextBox.Location = new System.Drawing.Point(110, 3);
            this.memberPathExtender1.SetMemberPath(this.countryTextBox, "CountryName");
            this.countryTextBox.Name = "countryTextBox";
            this.countryTextBox.Size = new System.Drawing.Size(283, 20);
            this.countryTextBox.TabIndex = 10;
            // 
            // splitContainer1
            // 
            this.splitContainer1.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.splitContainer1.Dock = System.Windows.Forms.DockStyle.Top;
            this.splitContainer1.Location = new System.Drawing.Point(0, 0);
            this.splitContainer1.Name = "splitContainer1";
            // 
            // splitContainer1.Panel1
            // 
            this.splitContainer1.Panel1.Controls.Add(this.applicationElementControl1);
            this.splitContainer1.Panel1MinSize = 269;
            // 
            // splitContainer1.Panel2
            // 
            this.splitContainer1.Panel2.Controls.Add(this.securityPolicyUriStringsPanel);
            this.splitContainer1.Panel2.Controls.Add(this.subjectPanel);
            this.splitContainer1.Panel2.Controls.Add(this.countryPanel);
            this.splitContainer1.Panel2.Controls.Add(this.statePanel);
            this.splitContainer1.Panel2.Controls.Add(this.localityPanel);
            this.splitContainer1.Panel2.Controls.Add(this.organizationalUnitPanel);
            this.splitContainer1.Panel2.Controls.Add(this.organizationPanel);
            this.splitContainer1.Panel2.Padding = new System.Windows.Forms.Padding(0, 3, 0, 0);
            this.splitContainer1.Panel2MinSize = 269;
            this.splitContainer1.Size = new System.Drawing.Size(800, 300);
            this.splitContainer1.SplitterDistance = 380;
            this.splitContainer1.TabIndex = 11;
            // 
            // applicationElementControl1
            // 
            this.applicationElementControl1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.applicationElementControl1.Location = new System.Drawing.Point(0, 0);
            this.applicationElementControl1.Name = "applicationElementControl1";
            this.applicationElementControl1.Padding = new System.Windows.Forms.Padding(4, 4, 0, 0);
            this.applicationElementControl1.Size = new System.Drawing.Size(376, 296);
            this.applicationElementControl1.TabIndex = 0;
            // 
            // securityPolicyUriStringsPanel
            // 
            this.securityPolicyUriStringsPanel.Controls.Add(this.securityPolicyUriStringsTextBox);
            this.securityPolicyUriStringsPanel.Controls.Add(this.label13);
            this.securityPolicyUriStringsPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.securityPolicyUriStringsPanel.Location = new System.Drawing.Point(0, 199);
            this.securityPolicyUriStringsPanel.Name = "securityPolicyUriStringsPanel";
            this.securityPolicyUriStringsPanel.Size = new System.Drawing.Size(412, 97);
            this.securityPolicyUriStringsPanel.TabIndex = 19;
            // 
            // securityPolicyUriStringsTextBox
            // 
            this.securityPolicyUriStringsTextBox.Location = new System.Drawing.Point(5, 24);
            this.memberPathExtender1.SetMemberPath(this.securityPolicyUriStringsTextBox, "SecurityPolicyUriStrings");
            this.securityPolicyUriStringsTextBox.Multiline = true;
            this.securityPolicyUriStringsTextBox.Name = "securityPolicyUriStringsTextBox";
            this.securityPolicyUriStringsTextBox.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            this.securityPolicyUriStringsTextBox.Size = new System.Drawing.Size(388, 67);
            this.securityPolicyUriStringsTextBox.TabIndex = 1;
            // 
            // label13
            // 
            this.label13.AutoSize = true;
            this.label13.Location = new System.Drawing.Point(5, 7);
            this.label13.Name = "label13";
            this.label13.Size = new System.Drawing.Size(105, 13);
            this.label13.TabIndex = 0;
            this.label13.Text = "Security &policy URIs:";
            // 
            // subjectPanel
            // 
            this.subjectPanel.AutoSize = true;
            this.subjectPanel.Controls.Add(this.instanceCertificateSubjectTextBox);
            this.subjectPanel.Controls.Add(this.label6);
            this.subjectPanel.Dock = System.Windows.Forms.DockStyle.Top;
            this.subjectPanel.Location = new System.Drawing.Point(0, 133);
            this.subjectPanel.Name = "subjectPanel";
            this.subjectPanel.Padding = new System.Windows.Forms.Padding(5, 5, 19, 3);
            this.subjectPanel.Size = new System.Drawing.Size(412, 66);
            this.subjectPanel.TabIndex = 18;
            // 
            // instanceCertificateSubjectTextBox
            // 
            this.instanceCertificateSubjectTextBox.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.instanceCertificateSubjectTextBox.Location = new System.Drawing.Point(5, 20);
            this.memberPathExtender1.SetMemberPath(this.instanceCertificateSubjectTextBox, "InstanceCertificateSubject");
            this.instanceCertificateSubjectTextBox.Multiline = true;
            this.instanceCertificateSubjectTextBox.Name = "instanceCertificateSubjectTextBox";
            this.instanceCertificateSubjectTextBox.Size = new System.Drawing.Size(388, 40);
            this.instanceCertificateSubjectTextBox.TabIndex = 12;
            // 
            // label6
            // 
            this.label6.AutoSize = true;
            this.label6.Dock = System.Windows.Forms.DockStyle.Top;
            this.label6.Location = new System.Drawing.Point(5, 5);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(137, 13);
            this.label6.TabIndex = 11;
            this.label6.Text = "&Instance certificate subject:";
            // 
            // countryPanel
            // 
            this.countryPanel.AutoSize = true;
            this.countryPanel.Controls.Add(this.countryTextBox);
            this.countryPanel.Controls.Add(this.countryLeftPanel);
            this.countryPanel.Dock = System.Windows.Forms.DockStyle.Top;
            this.countryPanel.Location = new System.Drawing.Point(0, 107);
            this.countryPanel.Name = "countryPanel";
            this.countryPanel.Padding = new System.Windows.Forms.Padding(0, 3, 19, 3);
            this.countryPanel.Size = new System.Drawing.Size(412, 26);
            this.countryPanel.TabIndex = 17;
            // 
            // countryLeftPanel
            // 
            this.countryLeftPanel.Controls.Add(this.label5);
            this.countryLeftPanel.Dock = System.Windows.Forms.DockStyle.Left;
            this.countryLeftPanel.Location = new System.Drawing.Point(0, 3);
            this.countryLeftPanel.Name = "countryLeftPanel";
            this.countryLeftPanel.Padding = new System.Windows.Forms.Padding(0, 3, 3, 0);
            this.countryLeftPanel.Size = new System.Drawing.Size(110, 20);
            this.countryLeftPanel.TabIndex = 0;
            // 
            // statePanel
            // 
            this.statePanel.AutoSize = true;
            this.statePanel.Controls.Add(this.stateOrProvinceTextBox);
            this.statePanel.Controls.Add(this.stateLeftPanel);
            this.statePanel.Dock = System.Windows.Forms.DockStyle.Top;
            this.statePanel.Location = new System.Drawing.Point(0, 81);
            this.statePanel.Name = "statePanel";
            this.statePanel.Padding = new System.Windows.Forms.Padding(0, 3, 19, 3);
            this.statePanel.Size = new System.Drawing.Size(412, 26);
            this.statePanel.TabIndex = 16;
            // 
            // stateLeftPanel
            // 
            this.stateLeftPanel.Controls.Add(this.label4);
            this.stateLeftPanel.Dock = System.Windows.Forms.DockStyle.Left;
            this.stateLeftPanel.Location = new System.Drawing.Point(0, 3);
            this.stateLeftPanel.Name = "stateLeftPanel";
            this.stateLeftPanel.Padding = new System.Windows.Forms.Padding(0, 3, 3, 0);
            this.stateLeftPanel.Size = new System.Drawing.Size(110, 20);
            this.stateLeftPanel.TabIndex = 0;
            // 
            // localityPanel
            // 
            this.localityPanel.AutoSize = true;
            this.localityPanel.Controls.Add(this.localityTextBox);
            this.localityPanel.Controls.Add(this.localityLeftPanel);
            this.localityPanel.Dock = System.Windows.Forms.DockStyle.Top;
            this.localityPanel.Location = new System.Drawing.Point(0, 55);
            this.localityPanel.Name = "localityPanel";
            this.localityPanel.Padding = new System.Windows.Forms.Padding(0, 3, 19, 3);
            this.localityPanel.Size = new System.Drawing.Size(412, 26);
            this.localityPanel.TabIndex = 15;
            // 
            // localityLeftPanel
            // 
            this.localityLeftPanel.Controls.Add(this.label3);
            this.localityLeftPanel.Dock = System.Windows.Forms.DockStyle.Left;
            this.localityLeftPanel.Location = new System.Drawing.Point(0, 3);
            this.localityLeftPanel.Name = "localityLeftPanel";
            this.localityLeftPanel.Padding = new System.Windows.Forms.Padding(0, 3, 3, 0);
            this.localityLeftPanel.Size = new System.Drawing.Size(110, 20);
            this.localityLeftPanel.TabIndex = 0;
            // 
            // organizationalUnitPanel
            // 
            this.organizationalUnitPanel.AutoSize = true;
            this.organizationalUnitPanel.Controls.Add(this.organizationalUnitTextBox);
            this.organizationalUnitPanel.Controls.Add(this.organizationalUnitLeftPanel);
            this.organizationalUnitPanel.Dock = System.Windows.Forms.DockStyle.Top;
            this.organizationalUnitPanel.Location = new System.Drawing.Point(0, 29);
            this.organizationalUnitPanel.Name = "organizationalUnitPanel";
            this.organizationalUnitPanel.Padding = new System.Windows.Forms.Padding(0, 3, 19, 3);
            this.organizationalUnitPanel.Size = new System.Drawing.Size(412, 26);
            this.organizationalUnitPanel.TabIndex = 14;
            // 
            // organizationalUnitLeftPanel
            // 
            this.organizationalUnitLeftPanel.Controls.Add(this.label2);
            this.organizationalUnitLeftPanel.Dock = System.Windows.Forms.DockStyle.Left;
            this.organizationalUnitLeftPanel.Location = new System.Drawing.Point(0, 3);
            this.organizationalUnitLeftPanel.Name = "organizationalUnitLeftPanel";
            this.organizationalUnitLeftPanel.Padding = new System.Windows.Forms.Padding(0, 3, 3, 0);
            this.organizationalUnitLeftPanel.Size = new System.Drawing.Size(110, 20);
            this.organizationalUnitLeftPanel.TabIndex = 0;
            // 
            // organizationPanel
            // 
            this.organizationPanel.AutoSize = true;
            this.organizationPanel.Controls.Add(this.organizationNameTextBox);
            this.organizationPanel.Controls.Add(this.organizationLeftPanel);
            this.organizationPanel.Dock = System.Windows.Forms.DockStyle.Top;
            this.organizationPanel.Location = new System.Drawing.Point(0, 3);
            this.organizationPanel.Name = "organizationPanel";
            this.organizationPanel.Padding = new System.Windows.Forms.Padding(0, 3, 19, 3);
            this.organizationPanel.Size = new System.Drawing.Size(412, 26);
            this.organizationPanel.TabIndex = 13;
            // 
            // organizationLeftPanel
            // 
            this.organizationLeftPanel.Controls.Add(this.label1);
            this.organizationLeftPanel.Dock = System.Windows.Forms.DockStyle.Left;
            this.organizationLeftPanel.Location = new System.Drawing.Point(0, 3);
            this.organizationLeftPanel.Name = "organizationLeftPanel";
            this.organizationLeftPanel.Size = new System.Drawing.Size(110, 20);
            this.organizationLeftPanel.TabIndex = 0;
            // 
            // label7
            // 
            this.label7.AutoSize = true;
            this.label7.Dock = System.Windows.Forms.DockStyle.Left;
            this.label7.Location = new System.Drawing.Point(0, 3);
            this.label7.Name = "label7";
            this.label7.Size = new System.Drawing.Size(124, 13);
            this.label7.TabIndex = 12;
            this.label7.Text = "Instance own store path:";
            // 
            // instanceOwnStorePathTextBox
            // 
            this.instanceOwnStorePathTextBox.Location = new System.Drawing.Point(147, 13);
            this.memberPathExtender1.SetMemberPath(this.instanceOwnStorePathTextBox, "InstanceOwnStorePath");
            this.instanceOwnStorePathTextBox.Name = "instanceOwnStorePathTextBox";
            this.instanceOwnStorePathTextBox.Size = new System.Drawing.Size(634, 20);
            this.instanceOwnStorePathTextBox.TabIndex = 13;
            // 
            // label8
            // 
            this.label8.AutoSize = true;
            this.label8.Dock = System.Windows.Forms.DockStyle.Left;
            this.label8.Location = new System.Drawing.Point(0, 3);
            this.label8.Name = "label8";
            this.label8.Size = new System.Drawing.Size(136, 13);
            this.label8.TabIndex = 14;
            this.label8.Text = "Instance trusted store path:";
            // 
            // instanceTrustedStorePathTextBox
            // 
            this.instanceTrustedStorePathTextBox.Dock = System.Windows.Forms.DockStyle.Top;
            this.instanceTrustedStorePathTextBox.Location = new System.Drawing.Point(147, 3);
            this.memberPathExtender1.SetMemberPath(this.instanceTrustedStorePathTextBox, "InstanceTrustedStorePath");
            this.instanceTrustedStorePathTextBox.Name = "instanceTrustedStorePathTextBox";
            this.instanceTrustedStorePathTextBox.Size = new System.Drawing.Size(634, 20);
            this.instanceTrustedStorePathTextBox.TabIndex = 15;
            // 
            // label9
            // 
            this.label9.AutoSize = true;
            this.label9.Dock = System.Windows.Forms.DockStyle.Left;
            this.label9.Location = new System.Drawing.Point(0, 3);
            this.label9.Name = "label9";
            this.label9.Size = new System.Drawing.Size(131, 13);
            this.label9.TabIndex = 16;
            this.label9.Text = "Instance issuer store path:";
            // 
            // instanceIssuerStorePathTextBox
            // 
            this.instanceIssuerStorePathTextBox.Dock = System.Windows.Forms.DockStyle.Top;
            this.instanceIssuerStorePathTextBox.Location = new System.Drawing.Point(147, 3);
            this.memberPathExtender1.SetMemberPath(this.instanceIssuerStorePathTextBox, "InstanceIssuerStorePath");
            this.instanceIssuerStorePathTextBox.Name = "instanceIssuerStorePathTextBox";
            this.instanceIssuerStorePathTextBox.Size = new System.Drawing.Size(634, 20);
            this.instanceIssuerStorePathTextBox.TabIndex = 17;
            // 
            // label10
            // 
            this.label10.AutoSize = true;
            this.label10.Dock = System.Windows.Forms.DockStyle.Left;
            this.label10.Location = new System.Drawing.Point(0, 3);
            this.label10.Name = "label10";
            this.label10.Size = new System.Drawing.Size(103, 13);
            this.label10.TabIndex = 18;
            this.label10.Text = "Rejected store path:";
            // 
            // rejectedStorePathTextBox
            // 
            this.rejectedStorePathTextBox.Dock = System.Windows.Forms.DockStyle.Top;
            this.rejectedStorePathTextBox.Location = new System.Drawing.Point(147, 3);
            this.memberPathExtender1.SetMemberPath(this.rejectedStorePathTextBox, "RejectedStorePath");
            this.rejectedStorePathTextBox.Name = "rejectedStorePathTextBox";
            this.rejectedStorePathTextBox.Size = new System.Drawing.Size(634, 20);
            this.rejectedStorePathTextBox.TabIndex = 19;
            // 
            // label11
            // 
            this.label11.AutoSize = true;
            this.label11.Dock = System.Windows.Forms.DockStyle.Left;
            this.label11.Location = new System.Drawing.Point(0, 3);
            this.label11.Name = "label11";
            this.label11.Size = new System.Drawing.Size(131, 13);
            this.label11.TabIndex = 20;
            this.label11.Text = "HTTPS trusted store path:";
            // 
            // httpsTrustedStorePathTextBox
            // 
            this.httpsTrustedStorePathTextBox.Location = new System.Drawing.Point(147, 13);
            this.memberPathExtender1.SetMemberPath(this.httpsTrustedStorePathTextBox, "HttpsTrustedStorePath");
            this.httpsTrustedStorePathTextBox.Name = "httpsTrustedStorePathTextBox";
            this.httpsTrustedStorePathTextBox.Size = new System.Drawing.Size(634, 20);
            this.httpsTrustedStorePathTextBox.TabIndex = 21;
            // 
            // label12
            // 
            this.label12.AutoSize = true;
            this.label12.Dock = System.Windows.Forms.DockStyle.Left;
            this.label12.Location = new System.Drawing.Point(0, 3);
            this.label12.Name = "label12";
            this.label12.Size = new System.Drawing.Size(126, 13);
            this.label12.TabIndex = 22;
            this.label12.Text = "HTTPS issuer store path:";
            // 
            // httpsIssuerStorePathTextBox
            // 
            this.httpsIssuerStorePathTextBox.Dock = System.Windows.Forms.DockStyle.Top;
            this.httpsIssuerStorePathTextBox.Location = new System.Drawing.Point(147, 3);
            this.memberPathExtender1.SetMemberPath(this.httpsIssuerStorePathTextBox, "HttpsIssuerStorePath");
            this.httpsIssuerStorePathTextBox.Name = "httpsIssuerStorePathTextBox";
            this.httpsIssuerStorePathTextBox.Size = new System.Drawing.Size(634, 20);
            this.httpsIssuerStorePathTextBox.TabIndex = 23;
            // 
            // memberPathExtender1
            // 
            this.memberPathExtender1.TargetTypeName = "BriviNex.EasyOpc.UA.Administration.UAApplicationManifest, BriviNex.AlleRo";
            // 
            // memberAttributeBasedToolTip1
            // 
            this.memberAttributeBasedToolTip1.MemberPathExtender = this.memberPathExtender1;
            this.memberAttributeBasedToolTip1.ToolTipOption = BriviNex.BaseLib.Forms.Common.ToolTipOption.EnhancedToolTipWithEnhancedToolTip;
            // 
            // messagesPanel1
            // 
            this.messagesPanel1.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.messagesPanel1.Location = new System.Drawing.Point(0, 484);
            this.messagesPanel1.Name = "messagesPanel1";
            this.messagesPanel1.Size = new System.Drawing.Size(800, 60);
            this.messagesPanel1.TabIndex = 24;
            // 
            // ownPanel
            // 
            this.ownPanel.Controls.Add(this.instanceOwnStorePathTextBox);
            this.ownPanel.Controls.Add(this.ownLeftPanel);
            this.ownPanel.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.ownPanel.Location = new System.Drawing.Point(0, 298);
            this.ownPanel.Name = "ownPanel";
            this.ownPanel.Padding = new System.Windows.Forms.Padding(3, 23, 19, 3);
            this.ownPanel.Size = new System.Drawing.Size(800, 36);
            this.ownPanel.TabIndex = 25;
            // 
            // ownLeftPanel
            // 
            this.ownLeftPanel.Controls.Add(this.label7);
            this.ownLeftPanel.Location = new System.Drawing.Point(3, 12);
            this.ownLeftPanel.Name = "ownLeftPanel";
            this.ownLeftPanel.Padding = new System.Windows.Forms.Padding(0, 3, 0, 0);
            this.ownLeftPanel.Size = new System.Drawing.Size(144, 20);
            this.ownLeftPanel.TabIndex = 0;
            // 
            // trustedPanel
            // 
            this.trustedPanel.AutoSize = true;
            this.trustedPanel.Controls.Add(this.instanceTrustedStorePathTextBox);
            this.trustedPanel.Controls.Add(this.trustedLeftPanel);
            this.trustedPanel.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.trustedPanel.Location = new System.Drawing.Point(0, 334);
            this.trustedPanel.Name = "trustedPanel";
            this.trustedPanel.Padding = new System.Windows.Forms.Padding(3, 3, 19, 3);
            this.trustedPanel.Size = new System.Drawing.Size(800, 26);
            this.trustedPanel.TabIndex = 26;
            // 
            // trustedLeftPanel
            // 
            this.trustedLeftPanel.Controls.Add(this.label8);
            this.trustedLeftPanel.Dock = System.Windows.Forms.DockStyle.Left;
            this.trustedLeftPanel.Location = new System.Drawing.Point(3, 3);
            this.trustedLeftPanel.Name = "trustedLeftPanel";
            this.trustedLeftPanel.Padding = new System.Windows.Forms.Padding(0, 3, 0, 0);
            this.trustedLeftPanel.Size = new System.Drawing.Size(144, 20);
            this.trustedLeftPanel.TabIndex = 0;
            // 
            // issuerPanel
            // 
            this.issuerPanel.AutoSize = true;
            this.issuerPanel.Controls.Add(this.instanceIssuerStorePathTextBox);
            this.issuerPanel.Controls.Add(this.issuerLeftPanel);
            this.issuerPanel.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.issuerPanel.Location = new System.Drawing.Point(0, 360);
            this.issuerPanel.Name = "issuerPanel";
            this.issuerPanel.Padding = new System.Windows.Forms.Padding(3, 3, 19, 3);
            this.issuerPanel.Size = new System.Drawing.Size(800, 26);
            this.issuerPanel.TabIndex = 27;
            // 
            // issuerLeftPanel
            // 
            this.issuerLeftPanel.Controls.Add(this.label9);
            this.issuerLeftPanel.Dock = System.Windows.Forms.DockStyle.Left;
            this.issuerLeftPanel.Location = new System.Drawing.Point(3, 3);
            this.issuerLeftPanel.Name = "issuerLeftPanel";
            this.issuerLeftPanel.Padding = new System.Windows.Forms.Padding(0, 3, 0, 0);
            this.issuerLeftPanel.Size = new System.Drawing.Size(144, 20);
            this.issuerLeftPanel.TabIndex = 0;
            // 
            // rejectedPanel
            // 
            this.rejectedPanel.AutoSize = true;
            this.rejectedPanel.Controls.Add(this.rejectedStorePathTextBox);
            this.rejectedPanel.Controls.Add(this.rejectedLeftPanel);
            this.rejectedPanel.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.rejectedPanel.Location = new System.Drawing.Point(0, 386);
            this.rejectedPanel.Name = "rejectedPanel";
            this.rejectedPanel.Padding = new System.Windows.Forms.Padding(3, 3, 19, 3);
            this.rejectedPanel.Size = new System.Drawing.Size(800, 26);
            this.rejectedPanel.TabIndex = 28;
            // 
            // rejectedLeftPanel
            // 
            this.rejectedLeftPanel.Controls.Add(this.label10);
            this.rejectedLeftPanel.Dock = System.Windows.Forms.DockStyle.Left;
            this.rejectedLeftPanel.Location = new System.Drawing.Point(3, 3);
            this.rejectedLeftPanel.Name = "rejectedLeftPanel";
            this.rejectedLeftPanel.Padding = new System.Windows.Forms.Padding(0, 3, 0, 0);
            this.rejectedLeftPanel.Size = new System.Drawing.Size(144, 20);
            this.rejectedLeftPanel.TabIndex = 0;
            // 
            // httpsTrustedPanel
            // 
            this.httpsTrustedPanel.Controls.Add(this.httpsTrustedStorePathTextBox);
            this.httpsTrustedPanel.Controls.Add(this.httpTrustedLeftPanel);
            this.httpsTrustedPanel.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.httpsTrustedPanel.Location = new System.Drawing.Point(0, 412);
            this.httpsTrustedPanel.Name = "httpsTrustedPanel";
            this.httpsTrustedPanel.Padding = new System.Windows.Forms.Padding(3, 23, 19, 3);
            this.httpsTrustedPanel.Size = new System.Drawing.Size(800, 36);
            this.httpsTrustedPanel.TabIndex = 29;
            // 
            // httpTrustedLeftPanel
            // 
            this.httpTrustedLeftPanel.Controls.Add(this.label11);
            this.httpTrustedLeftPanel.Location = new System.Drawing.Point(3, 13);
            this.httpTrustedLeftPanel.Name = "httpTrustedLeftPanel";
            this.httpTrustedLeftPanel.Padding = new System.Windows.Forms.Padding(0, 3, 0, 0);
            this.httpTrustedLeftPanel.Size = new System.Drawing.Size(144, 20);
            this.httpTrustedLeftPanel.TabIndex = 0;
            // 
            // httpsIssuerPanel
            // 
            this.httpsIssuerPanel.AutoSize = true;
            this.httpsIssuerPanel.Controls.Add(this.httpsIssuerStorePathTextBox);
            this.httpsIssuerPanel.Controls.Add(this.httpsIssuerLeftPanel);
            this.httpsIssuerPanel.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.httpsIssuerPanel.Location = new System.Drawing.Point(0, 448);
            this.httpsIssuerPanel.Name = "httpsIssuerPanel";
            this.httpsIssuerPanel.Padding = new System.Windows.Forms.Padding(3, 3, 19, 3);
            this.httpsIssuerPanel.Size = new System.Drawing.Size(800, 26);
            this.httpsIssuerPanel.TabIndex = 30;
            // 
            // httpsIssuerLeftPanel
            // 
            this.httpsIssuerLeftPanel.Controls.Add(this.label12);
            this.httpsIssuerLeftPanel.Dock = System.Windows.Forms.DockStyle.Left;
            this.httpsIssuerLeftPanel.Location = new System.Drawing.Point(3, 3);
            this.httpsIssuerLeftPanel.Name = "httpsIssuerLeftPanel";
            this.httpsIssuerLeftPanel.Padding = new System.Windows.Forms.Padding(0, 3, 0, 0);
            this.httpsIssuerLeftPanel.Size = new System.Drawing.Size(144, 20);
            this.httpsIssuerLeftPanel.TabIndex = 0;
            // 
            // panel1
            // 
            this.panel1.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.panel1.Location = new System.Drawing.Point(0, 474);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(800, 10);
            this.panel1.TabIndex = 31;
            // 
            // UAApplicationManifestControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.ownPanel);
            this.Controls.Add(this.trustedPanel);
            this.Controls.Add(this.issuerPanel);
            this.Controls.Add(this.rejectedPanel);
            this.Controls.Add(this.httpsTrustedPanel);
            this.Controls.Add(this.httpsIssuerPanel);
            this.Controls.Add(this.panel1);
            this.Controls.Add(this.messagesPanel1);
            this.Controls.Add(this.splitContainer1);
            this.MaximumSize = new System.Drawing.Size(800, 544);
            this.Name = "UAApplicationManifestControl";
            this.Size = new System.Drawing.Size(800, 544);
            this.splitContainer1.Panel1.ResumeLayout(false);
            this.splitContainer1.Panel2.ResumeLayout(false);
            this.splitContainer1.Panel2.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer1)).EndInit();
            this.splitContainer1.ResumeLayout(false);
            this.securityPolicyUriStringsPanel.ResumeLayout(false);
            this.securityPolicyUriStringsPanel.PerformLayout();
            this.subjectPanel.ResumeLayout(false);
            this.subjectPanel.PerformLayout();
            this.countryPanel.ResumeLayout(false);
            this.countryPanel.PerformLayout();
            this.countryLeftPanel.ResumeLayout(false);
            this.countryLeftPanel.PerformLayout();
            this.statePanel.ResumeLayout(false);
            this.statePanel.PerformLayout();
            this.stateLeftPanel.ResumeLayout(false);
            this.stateLeftPanel.PerformLayout();
            this.localityPanel.ResumeLayout(false);
            this.localityPanel.PerformLayout();
            this.localityLeftPanel.ResumeLayout(false);
            this.localityLeftPanel.PerformLayout();
            this.organizationalUnitPanel.ResumeLayout(false);
            this.organizationalUnitPanel.PerformLayout();
            this.organizationalUnitLeftPanel.ResumeLayout(false);
            this.organizationalUnitLeftPanel.PerformLayout();
            this.organizationPanel.ResumeLayout(false);
            this.organizationPanel.PerformLayout();
            this.organizationLeftPanel.ResumeLayout(false);
            this.organizationLeftPanel.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.memberAttributeBasedToolTip1)).EndInit();
            this.ownPanel.ResumeLayout(false);
            this.ownPanel.PerformLayout();
            this.ownLeftPanel.ResumeLayout(false);
            this.ownLeftPanel.PerformLayout();
            this.trustedPanel.ResumeLayout(false);
            this.trustedPanel.PerformLayout();
            this.trustedLeftPanel.ResumeLayout(false);
            this.trustedLeftPanel.PerformLayout();
            this.issuerPanel.ResumeLayout(false);
            this.issuerPanel.PerformLayout();
            this.issuerLeftPanel.ResumeLayout(false);
            this.issuerLeftPanel.PerformLayout();
            this.rejectedPanel.ResumeLayout(false);
            this.rejectedPanel.PerformLayout();
            this.rejectedLeftPanel.ResumeLayout(false);
            this.rejectedLeftPanel.PerformLayout();
            this.httpsTrustedPanel.ResumeLayout(false);
            this.httpsTrustedPanel.PerformLayout();
            this.httpTrustedLeftPanel.ResumeLayout(false);
            this.httpTrustedLeftPanel.PerformLayout();
            this.httpsIssuerPanel.ResumeLayout(false);
            this.httpsIssuerPanel.PerformLayout();
            this.httpsIssuerLeftPanel.ResumeLayout(false);
            this.httpsIssuerLeftPanel.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
