using JetBrains.Annotations;

namespace BriviNex.EasyOpc.UA.Forms.Internal.PubSub
{
    [global::System.Runtime.InteropServices.ComVisible(false)]
    [global::BriviNex.BaseLib.Annotations.Designable(false)]
    [global::BriviNex.BaseLib.Testing.Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [global::System.ComponentModel.ToolboxItem(false)]
    public class UAPubSubResolverDescriptorControl : global::BriviNex.BaseLib.Forms.UserValueControl
    {
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        [CanBeNull]
        private global::BriviNex.EasyOpc.UA.PubSub.UAPubSubResolverDescriptor _value;

        public UAPubSubResolverDescriptorControl()
        {
            this.InitializeComponent();

            this.publisherFileDescriptorControl.AddDesignerType(typeof(BriviNex.BaseLib.Forms.Design.FileResourceDescriptorDesigner));
            this.publisherFileDescriptorControl.AddDesignerType(typeof(BriviNex.BaseLib.Forms.Design.IPResourceDescriptorDesigner));
            this.publisherFileDescriptorControl.AddDesignerType(typeof(BriviNex.BaseLib.Forms.Design.StreamResourceDescriptorDesigner));
            this.publisherFileDescriptorControl.AddDesignerType(typeof(BriviNex.BaseLib.Forms.Design.TcpResourceDescriptorDesigner));
            this.publisherFileDescriptorControl.SetDefaultDesignerType(typeof(BriviNex.BaseLib.Forms.Design.FileResourceDescriptorDesigner));
        }


        [CanBeNull]
        public global::BriviNex.EasyOpc.UA.PubSub.UAPubSubResolverDescriptor Value
        {
            get
            {
                if (_value != null)
                {
                    _value.ResolverKind = (global::BriviNex.EasyOpc.UA.PubSub.UAPubSubResolverKind?)this.resolverKindComboBox.Value ?? default;
                    _value.PublisherEndpointDescriptor = this.publisherEndpointDescriptorControl.Value ?? global::BriviNex.EasyOpc.UA.UAEndpointDescriptor.Null;
                    _value.PublisherFileResourceDescriptor = this.publisherFileDescriptorControl.Value ?? global::BriviNex.BaseLib.ResourceDescriptor.Null;
                }
                return _value;
            }
            set
            {
                _value = value;

                this.resolverKindComboBox.Value = _value?.ResolverKind;
                this.publisherEndpointDescriptorControl.Value = _value?.PublisherEndpointDescriptor;
                this.publisherFileDescriptorControl.Value = _value?.PublisherFileResourceDescriptor;

                var enabled = !(_value is null);
                this.resolverKindComboBox.Enabled = enabled;
                this.publisherEndpointDescriptorControl.Enabled = enabled;
                this.publisherFileDescriptorControl.Enabled = enabled;
            }
        }

        // BriviNex.BaseLib.Forms.IUserValueControl

        public override bool IsNullable => false;
        public override bool IsPolymorphic => false;
        public override bool IsReadWrite => true;

        public override object GetControlValue()
        {
            return this.Value;
        }

        public override void SetControlValue(object value)
        {
            this.Value = (global::BriviNex.EasyOpc.UA.PubSub.UAPubSubResolverDescriptor)value;
        }

        // BriviNex.BaseLib.Forms.UserValueControl

        protected override void OverrideServices(global::BriviNex.BaseLib.Internal.OverridingServiceProvider overridingServiceProvider)
        {
            global::BriviNex.BaseLib.Diagnostics.Always.RequiresNotNull(overridingServiceProvider, nameof(overridingServiceProvider));
            base.OverrideServices(overridingServiceProvider);

            var fileDialogParameters = new global::BriviNex.BaseLib.UX.FileDialogParameters
            {
                DefaultExt = ".uabinary",
                Filter = "UABinary files (*.uabinary)|*.uabinary|All files (*.*)|*.*"
            };

            overridingServiceProvider.AddServiceOverride(
                typeof(global::BriviNex.BaseLib.IObjectProvider<global::BriviNex.BaseLib.UX.FileDialogParameters>),
                new global::BriviNex.BaseLib.FunctionObjectProvider<global::BriviNex.BaseLib.UX.FileDialogParameters>(() => fileDialogParameters));
        }

        private void RefreshControls()
        {
            var resolverKind = (global::BriviNex.EasyOpc.UA.PubSub.UAPubSubResolverKind?)this.resolverKindComboBox.Value ?? default;

            this.discoveryPanel.Visible = (resolverKind == global::BriviNex.EasyOpc.UA.PubSub.UAPubSubResolverKind.PubSubDiscovery);
            this.publisherEndpointPanel.Visible = (resolverKind == global::BriviNex.EasyOpc.UA.PubSub.UAPubSubResolverKind.PublisherEndpoint);
            this.publisherFilePanel.Visible = (resolverKind == global::BriviNex.EasyOpc.UA.PubSub.UAPubSubResolverKind.PublisherFile);
        }

        private void resolverKindComboBox_ValueChanged([NotNull] object sender, [NotNull] global::System.EventArgs e)
        {
            this.RefreshControls();
        }

        // System.Windows.Forms.Control

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        [CanBeNull]
        private global::System.ComponentModel.IContainer components;
        [NotNull]
        private global::BriviNex.BaseLib.Forms.Common.EnumComboBox resolverKindComboBox;
        [NotNull]
        private global::System.Windows.Forms.Label label1;
        [NotNull]
        private global::BriviNex.EasyOpc.UA.Forms.Internal.UAEndpointDescriptorControl publisherEndpointDescriptorControl;
        [NotNull]
        private global::System.Windows.Forms.Panel publisherEndpointPanel;
        [NotNull]
        private global::System.Windows.Forms.Label publisherEndpointLabel;
        [NotNull]
        private global::System.Windows.Forms.Panel publisherFilePanel;
        [NotNull]
        private global::System.Windows.Forms.Label publisherFileLabel;
        [NotNull]
        private global::BriviNex.BaseLib.Forms.Common.ResourceDescriptorControl publisherFileDescriptorControl;
        [NotNull]
        private global::System.Windows.Forms.Panel discoveryPanel;
        [NotNull]
        private global::System.Windows.Forms.Label discoveryLabel;

        private void InitializeComponent()
        {
            this.resolverKindComboBox = new global::BriviNex.BaseLib.Forms.Common.EnumComboBox();
            this.label1 = new global::System.Windows.Forms.Label();
            this.publisherEndpointPanel = new global::System.Windows.Forms.Panel();
            this.publisherEndpointLabel = new global::System.Windows.Forms.Label();
            this.publisherFilePanel = new global::System.Windows.Forms.Panel();
            this.publisherFileLabel = new global::System.Windows.Forms.Label();
            this.publisherFileDescriptorControl = new global::BriviNex.BaseLib.Forms.Common.ResourceDescriptorControl();
            this.discoveryPanel = new global::System.Windows.Forms.Panel();
            this.discoveryLabel = new global::System.Windows.Forms.Label();
            this.publisherEndpointDescriptorControl = new global::BriviNex.EasyOpc.UA.Forms.Internal.UAEndpointDescriptorControl();
            this.publisherEndpointPanel.SuspendLayout();
            this.publisherFilePanel.SuspendLayout();
            this.discoveryPanel.SuspendLayout();
            this.SuspendLayout();
            // 
            // resolverKindComboBox
            // 
            this.resolverKindComboBox.EnumTypeName = "BriviNex.EasyOpc.UA.PubSub.UAPubSubResolverKind, BriviNex.AlleRo";
            this.resolverKindComboBox.Location = new global::System.Drawing.Point(105, 0);
            this.resolverKindComboBox.Margin = new global::System.Windows.Forms.Padding(2);
            this.resolverKindComboBox.MinimumSize = new global::System.Drawing.Size(40, 21);
            this.resolverKindComboBox.Name = "resolverKindComboBox";
            this.resolverKindComboBox.Size = new global::System.Drawing.Size(121, 21);
            this.resolverKindComboBox.TabIndex = 0;
            this.resolverKindComboBox.Value = null;
            this.resolverKindComboBox.ValueChanged += new global::System.EventHandler(this.resolverKindComboBox_ValueChanged);
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new global::System.Drawing.Point(25, 4);
            this.label1.Name = "label1";
            this.label1.Size = new global::System.Drawing.Size(75, 13);
            this.label1.TabIndex = 1;
            this.label1.Text = "Resolver &kind:";
            // 
            // publisherEndpointPanel
            // 
            this.publisherEndpointPanel.Anchor = ((global::System.Windows.Forms.AnchorStyles)(((global::System.Windows.Forms.AnchorStyles.Top | global::System.Windows.Forms.AnchorStyles.Left)
            | global::System.Windows.Forms.AnchorStyles.Right)));
            this.publisherEndpointPanel.Controls.Add(this.publisherEndpointLabel);
            this.publisherEndpointPanel.Controls.Add(this.publisherEndpointDescriptorControl);
            this.publisherEndpointPanel.Location = new global::System.Drawing.Point(0, 24);
            this.publisherEndpointPanel.Name = "publisherEndpointPanel";
            this.publisherEndpointPanel.Size = new global::System.Drawing.Size(421, 31);
            this.publisherEndpointPanel.TabIndex = 3;
            // 
            // publisherEndpointLabel
            // 
            this.publisherEndpointLabel.AutoSize = true;
            this.publisherEndpointLabel.Location = new global::System.Drawing.Point(3, 9);
            this.publisherEndpointLabel.Name = "publisherEndpointLabel";
            this.publisherEndpointLabel.Size = new global::System.Drawing.Size(97, 13);
            this.publisherEndpointLabel.TabIndex = 3;
            this.publisherEndpointLabel.Text = "Publisher &endpoint:";
            // 
            // publisherFilePanel
            // 
            this.publisherFilePanel.Anchor = ((global::System.Windows.Forms.AnchorStyles)(((global::System.Windows.Forms.AnchorStyles.Top | global::System.Windows.Forms.AnchorStyles.Left)
            | global::System.Windows.Forms.AnchorStyles.Right)));
            this.publisherFilePanel.Controls.Add(this.publisherFileLabel);
            this.publisherFilePanel.Controls.Add(this.publisherFileDescriptorControl);
            this.publisherFilePanel.Location = new global::System.Drawing.Point(0, 24);
            this.publisherFilePanel.Name = "publisherFilePanel";
            this.publisherFilePanel.Size = new global::System.Drawing.Size(421, 31);
            this.publisherFilePanel.TabIndex = 4;
            // 
            // publisherFileLabel
            // 
            this.publisherFileLabel.AutoSize = true;
            this.publisherFileLabel.Location = new global::System.Drawing.Point(32, 9);
            this.publisherFileLabel.Name = "publisherFileLabel";
            this.publisherFileLabel.Size = new global::System.Drawing.Size(69, 13);
            this.publisherFileLabel.TabIndex = 3;
            this.publisherFileLabel.Text = "Publisher &file:";
            // 
            // publisherFileDescriptorControl
            // 
            this.publisherFileDescriptorControl.Anchor = ((global::System.Windows.Forms.AnchorStyles)(((global::System.Windows.Forms.AnchorStyles.Top | global::System.Windows.Forms.AnchorStyles.Left)
            | global::System.Windows.Forms.AnchorStyles.Right)));
            this.publisherFileDescriptorControl.Location = new global::System.Drawing.Point(105, 6);
            this.publisherFileDescriptorControl.Margin = new global::System.Windows.Forms.Padding(2);
            this.publisherFileDescriptorControl.Name = "publisherFileDescriptorControl";
            this.publisherFileDescriptorControl.Size = new global::System.Drawing.Size(296, 20);
            this.publisherFileDescriptorControl.TabIndex = 2;
            this.publisherFileDescriptorControl.Value = null;
            // 
            // discoveryPanel
            // 
            this.discoveryPanel.Controls.Add(this.discoveryLabel);
            this.discoveryPanel.Location = new global::System.Drawing.Point(0, 24);
            this.discoveryPanel.Name = "discoveryPanel";
            this.discoveryPanel.Size = new global::System.Drawing.Size(421, 31);
            this.discoveryPanel.TabIndex = 5;
            // 
            // discoveryLabel
            // 
            this.discoveryLabel.AutoSize = true;
            this.discoveryLabel.BackColor = global::System.Drawing.SystemColors.Info;
            this.discoveryLabel.Location = new global::System.Drawing.Point(12, 9);
            this.discoveryLabel.Name = "discoveryLabel";
            this.discoveryLabel.Size = new global::System.Drawing.Size(203, 13);
            this.discoveryLabel.TabIndex = 3;
            this.discoveryLabel.Text = "PubSub discovery is not yet implemented.";
            // 
            // publisherEndpointDescriptorControl
            // 
            this.publisherEndpointDescriptorControl.Anchor = ((global::System.Windows.Forms.AnchorStyles)(((global::System.Windows.Forms.AnchorStyles.Top | global::System.Windows.Forms.AnchorStyles.Left)
            | global::System.Windows.Forms.AnchorStyles.Right)));
            this.publisherEndpointDescriptorControl.Location = new global::System.Drawing.Point(105, 6);
            this.publisherEndpointDescriptorControl.Margin = new global::System.Windows.Forms.Padding(2);
            this.publisherEndpointDescriptorControl.Name = "publisherEndpointDescriptorControl";
            this.publisherEndpointDescriptorControl.Size = new global::System.Drawing.Size(296, 20);
            this.publisherEndpointDescriptorControl.TabIndex = 2;
            this.publisherEndpointDescriptorControl.Value = null;
            // 
            // UAPubSubResolverDescriptorControl
            // 
            this.AutoScaleDimensions = new global::System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = global::System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.discoveryPanel);
            this.Controls.Add(this.publisherFilePanel);
            this.Controls.Add(this.publisherEndpointPanel);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.resolverKindComboBox);
            this.Margin = new global::System.Windows.Forms.Padding(2);
            this.MinimumSize = new global::System.Drawing.Size(280, 58);
            this.Name = "UAPubSubResolverDescriptorControl";
            this.Size = new global::System.Drawing.Size(421, 58);
            this.publisherEndpointPanel.ResumeLayout(false);
            this.publisherEndpointPanel.PerformLayout();
            this.publisherFilePanel.ResumeLayout(false);
            this.publisherFilePanel.PerformLayout();
            this.discoveryPanel.ResumeLayout(false);
            this.discoveryPanel.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion
    }
}
