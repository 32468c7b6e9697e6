using JetBrains.Annotations;

namespace BriviNex.EasyOpc.UA.Forms.Internal.PubSub
{
    [global::System.Runtime.InteropServices.ComVisible(false)]
    [global::BriviNex.BaseLib.Annotations.Designable(false)]
    [global::BriviNex.BaseLib.Testing.Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [global::System.ComponentModel.ToolboxItem(false)]
    public class UAPubSubObjectDescriptorAdvancedControl : global::BriviNex.BaseLib.Forms.UserValueControl
    {
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        [CanBeNull]
        private global::BriviNex.EasyOpc.UA.PubSub.UAPubSubObjectDescriptor _value;

        public UAPubSubObjectDescriptorAdvancedControl()
        {
            InitializeComponent();
        }

        [CanBeNull]
        public global::BriviNex.EasyOpc.UA.PubSub.UAPubSubObjectDescriptor Value
        {
            get
            {
                if (_value != null)
                {
                    _value.CustomPropertyValueDictionary = this.customPropertyValuesView.Value;
                }

                return _value;
            }
            set
            {
                _value = value;
                this.customPropertyValuesView.Value = _value?.CustomPropertyValueDictionary;
                this.customPropertyValuesView.Enabled = !(_value is null);
            }
        }

        // BriviNex.BaseLib.Forms.IUserValueControl

        public override bool IsNullable => false;
        public override bool IsPolymorphic => false;
        public override bool IsReadWrite => true;

        public override int PageId => 900; // Custom

        public override object GetControlValue()
        {
            return Value;
        }

        public override void SetControlValue(object value)
        {
            Value = (global::BriviNex.EasyOpc.UA.PubSub.UAPubSubObjectDescriptor)value;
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
        private global::BriviNex.EasyOpc.UA.Forms.Internal.UAKeyValueDictionaryView customPropertyValuesView;
        [NotNull]
        private global::System.Windows.Forms.Label label1;
        [NotNull]
        private global::BriviNex.BaseLib.Forms.Common.MemberAttributeBasedToolTip memberAttributeBasedToolTip1;
        [NotNull]
        private global::BriviNex.BaseLib.Forms.Common.MemberPathExtender memberPathExtender1;
        [NotNull]
        private global::BriviNex.BaseLib.Forms.Common.ResetSetToolStripItemProvider resetSetToolStripItemProvider1;
        [NotNull]
        private global::BriviNex.BaseLib.Forms.Common.MemberPathBasedContextMenuStrip memberPathBasedContextMenuStrip1;

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.customPropertyValuesView = new global::BriviNex.EasyOpc.UA.Forms.Internal.UAKeyValueDictionaryView();
            this.label1 = new global::System.Windows.Forms.Label();
            this.memberPathBasedContextMenuStrip1 = new global::BriviNex.BaseLib.Forms.Common.MemberPathBasedContextMenuStrip(this.components);
            this.memberPathExtender1 = new global::BriviNex.BaseLib.Forms.Common.MemberPathExtender(this.components);
            this.memberAttributeBasedToolTip1 = new global::BriviNex.BaseLib.Forms.Common.MemberAttributeBasedToolTip(this.components);
            this.resetSetToolStripItemProvider1 = new global::BriviNex.BaseLib.Forms.Common.ResetSetToolStripItemProvider(this.components);
            ((global::System.ComponentModel.ISupportInitialize)(this.memberAttributeBasedToolTip1)).BeginInit();
            this.SuspendLayout();
            // 
            // customPropertyValuesView
            // 
            this.customPropertyValuesView.Anchor = ((global::System.Windows.Forms.AnchorStyles)((((global::System.Windows.Forms.AnchorStyles.Top | global::System.Windows.Forms.AnchorStyles.Bottom)
            | global::System.Windows.Forms.AnchorStyles.Left)
            | global::System.Windows.Forms.AnchorStyles.Right)));
            this.customPropertyValuesView.Location = new global::System.Drawing.Point(0, 23);
            this.customPropertyValuesView.Margin = new global::System.Windows.Forms.Padding(1);
            this.customPropertyValuesView.Name = "customPropertyValuesView";
            this.customPropertyValuesView.Size = new global::System.Drawing.Size(353, 179);
            this.customPropertyValuesView.TabIndex = 5;
            this.customPropertyValuesView.Value = null;
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new global::System.Drawing.Point(-2, 4);
            this.label1.Margin = new global::System.Windows.Forms.Padding(2, 0, 2, 0);
            this.memberPathExtender1.SetMemberPath(this.label1, "CustomPropertyValueDictionary");
            this.label1.Name = "label1";
            this.label1.Size = new global::System.Drawing.Size(120, 13);
            this.label1.TabIndex = 4;
            this.label1.Text = "&Custom property values:";
            // 
            // memberPathBasedContextMenuStrip1
            // 
            this.memberPathBasedContextMenuStrip1.Font = new global::System.Drawing.Font("Segoe UI", 9F);
            this.memberPathBasedContextMenuStrip1.MemberPathExtender = this.memberPathExtender1;
            this.memberPathBasedContextMenuStrip1.Name = "memberPathBasedContextMenuStrip1";
            this.memberPathBasedContextMenuStrip1.Size = new global::System.Drawing.Size(61, 4);
            this.memberPathBasedContextMenuStrip1.ValueControl = this;
            // 
            // memberPathExtender1
            // 
            this.memberPathExtender1.TargetTypeName = "BriviNex.EasyOpc.UA.PubSub.UAPubSubObjectDescriptor, BriviNex.AlleRo";
            // 
            // memberAttributeBasedToolTip1
            // 
            this.memberAttributeBasedToolTip1.MemberPathExtender = this.memberPathExtender1;
            this.memberAttributeBasedToolTip1.ToolTipOption = global::BriviNex.BaseLib.Forms.Common.ToolTipOption.Readonly;
            // 
            // resetSetToolStripItemProvider1
            // 
            this.resetSetToolStripItemProvider1.Order = 0;
            this.resetSetToolStripItemProvider1.Separate = false;
            this.resetSetToolStripItemProvider1.ToolStripItemContainer = this.memberPathBasedContextMenuStrip1;
            // 
            // UAPubSubObjectDescriptorAdvancedControl
            // 
            this.AutoScaleDimensions = new global::System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = global::System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.customPropertyValuesView);
            this.Controls.Add(this.label1);
            this.Margin = new global::System.Windows.Forms.Padding(2);
            this.Name = "UAPubSubObjectDescriptorAdvancedControl";
            this.Size = new global::System.Drawing.Size(353, 204);
            ((global::System.ComponentModel.ISupportInitialize)(this.memberAttributeBasedToolTip1)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion
    }
}
