/*
 * Shows and edits a UABrokerConnectionTransportParameters object through two URI inputs, one for
 * the resource URI and one for the authentication profile URI, inside a "Security" group box. The
 * Value setter keeps the object and copies its two strings into the inputs. The getter copies the
 * input text back into that same object only when the control is in read-write mode, so edits
 * reach the caller only when Value is read. Changing the read-write mode switches both inputs
 * between editable and read-only. The untyped GetControlValue and SetControlValue used by the base
 * control both go through Value.
 */
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using JetBrains.Annotations;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Forms;
using BriviNex.BaseLib.Forms.Common;
using BriviNex.BaseLib.Testing;
using BriviNex.EasyOpc.UA.PubSub.Configuration;

namespace BriviNex.EasyOpc.UA.Forms.Internal.PubSub
{
    /// <summary>
    /// A control to display/set a <see cref="UABrokerConnectionTransportParameters"/>.
    /// </summary>
    [Designable(false), ToolboxItem(false)]
    [ComVisible(false)]
    [Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, "
            + "Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    public class UABrokerConnectionTransportParametersControl : UserValueControl
    {
        /// <summary>
        /// Constructor.
        /// </summary>
        public UABrokerConnectionTransportParametersControl()
        {
            // Creates the inputs and their helper components; this must run before Value is set,
            // because the setter writes straight into the inputs.
            InitializeComponent();
        }

        /// <summary>
        /// Gets or sets a value indicating whether the control causes validation to be performed on any controls
        /// that require validation when it receives focus.
        /// </summary>
        /// <returns>
        /// true if the control causes validation to be performed; otherwise, false. The default is false.
        /// </returns>
        [DefaultValue(false),
         DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public new bool CausesValidation
        {
            // Only forwards to the base property; it is redeclared so that it can carry
            // DefaultValue(false), which matches the false that InitializeComponent assigns.
            get => base.CausesValidation;
            set => base.CausesValidation = value;
        }

        /// <summary>
        /// Gets or sets the value.
        /// </summary>
        [CanBeNull]
        public UABrokerConnectionTransportParameters Value
        {
            get
            {
                // Write-back happens only in read-write mode with an object present; otherwise the
                // object is returned exactly as it was set, and any text in the inputs is ignored.
                if (RequestReadWrite && (_value != null))
                {
                    // The ?? "" stores an empty string rather than null if the input reports no
                    // text.
                    _value.ResourceUriString = resourceUriStringInput.Text ?? "";
                    _value.AuthenticationProfileUriString = authenticationProfileUriStringInput.Text ?? "";
                }

                return _value;
            }
            set
            {
                // Keeps the caller's object rather than a copy, so later write-backs in the getter
                // change that same instance.
                _value = value;

                // A null value clears both inputs to empty strings.
                resourceUriStringInput.Text = _value?.ResourceUriString ?? "";
                authenticationProfileUriStringInput.Text = _value?.AuthenticationProfileUriString ?? "";
            }
        }

        public override bool IsNullable => false;
        public override bool IsPolymorphic => false;

        public override object GetControlValue()
        {
            return Value;
        }

        public override void SetControlValue(object value)
        {
            // The cast lets null through but throws InvalidCastException for any object of another
            // type.
            Value = (UABrokerConnectionTransportParameters)value;
        }

        /// <summary>
        /// Runs when RequestReadWrite changes; the inputs follow the new mode, so in read-only mode
        /// the user cannot type text that the getter would ignore anyway.
        /// </summary>
        protected override void OnRequestReadWriteChanged(bool oldValue)
        {
            base.OnRequestReadWriteChanged(oldValue);

            // GENERATOR-MOD-START [ReadOnlyControl]
            resourceUriStringInput.ReadOnly = !RequestReadWrite;
            authenticationProfileUriStringInput.ReadOnly = !RequestReadWrite;
            // GENERATOR-MOD-END
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // ReSharper disable once ConditionIsAlwaysTrueOrFalse
            if (disposing && (components != null))
            {
                // The container holds the context menu, member path extender, tooltip and item
                // provider created with it, so disposing it disposes them too.
                components.Dispose();
            }

            base.Dispose(disposing);
        }

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.resourceUriStringInput = new BriviNex.BaseLib.Forms.Common.UriStringInput();
            this.memberPathBasedContextMenuStrip1 = new BriviNex.BaseLib.Forms.Common.MemberPathBasedContextMenuStrip(this.components);
            this.memberPathExtender1 = new BriviNex.BaseLib.Forms.Common.MemberPathExtender(this.components);
            this.authenticationProfileUriStringInput = new BriviNex.BaseLib.Forms.Common.UriStringInput();
            this.label2 = new System.Windows.Forms.Label();
            this.label1 = new System.Windows.Forms.Label();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.memberAttributeBasedToolTip1 = new BriviNex.BaseLib.Forms.Common.MemberAttributeBasedToolTip(this.components);
            this.resetSetToolStripItemProvider1 = new BriviNex.BaseLib.Forms.Common.ResetSetToolStripItemProvider(this.components);
            this.groupBox1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.memberAttributeBasedToolTip1)).BeginInit();
            this.SuspendLayout();
            // 
            // resourceUriStringInput
            // 
            this.resourceUriStringInput.ContextMenuStrip = this.memberPathBasedContextMenuStrip1;
            this.resourceUriStringInput.DefaultActionDescription = "";
            this.resourceUriStringInput.DefaultActionText = "...";
            this.resourceUriStringInput.EnableDefaultAction = true;
            this.resourceUriStringInput.Location = new System.Drawing.Point(91, 24);
            this.memberPathExtender1.SetMemberPath(this.resourceUriStringInput, "ResourceUriString");
            this.resourceUriStringInput.Name = "resourceUriStringInput";
            this.resourceUriStringInput.ReadOnly = false;
            this.resourceUriStringInput.ShowDropButton = false;
            this.resourceUriStringInput.Size = new System.Drawing.Size(284, 20);
            this.resourceUriStringInput.TabIndex = 5;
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
            this.memberPathExtender1.TargetTypeName = "BriviNex.EasyOpc.UA.PubSub.Configuration.UABrokerConnectionTransportParameters, BriviNex.AlleRo";
            // 
            // authenticationProfileUriStringInput
            // 
            this.authenticationProfileUriStringInput.ContextMenuStrip = this.memberPathBasedContextMenuStrip1;
            this.authenticationProfileUriStringInput.DefaultActionDescription = "";
            this.authenticationProfileUriStringInput.DefaultActionText = "...";
            this.authenticationProfileUriStringInput.EnableDefaultAction = true;
            this.authenticationProfileUriStringInput.Location = new System.Drawing.Point(145, 48);
            this.memberPathExtender1.SetMemberPath(this.authenticationProfileUriStringInput, "AuthenticationProfileUriString");
            this.authenticationProfileUriStringInput.Name = "authenticationProfileUriStringInput";
            this.authenticationProfileUriStringInput.ReadOnly = false;
            this.authenticationProfileUriStringInput.ShowDropButton = false;
            this.authenticationProfileUriStringInput.Size = new System.Drawing.Size(230, 20);
            this.authenticationProfileUriStringInput.TabIndex = 7;
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(10, 27);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(78, 13);
            this.label2.TabIndex = 4;
            this.label2.Text = "&Resource URI:";
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(10, 50);
            this.label1.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(131, 13);
            this.label1.TabIndex = 6;
            this.label1.Text = "&Authentication profile URI:";
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.authenticationProfileUriStringInput);
            this.groupBox1.Controls.Add(this.resourceUriStringInput);
            this.groupBox1.Controls.Add(this.label1);
            this.groupBox1.Controls.Add(this.label2);
            this.groupBox1.Location = new System.Drawing.Point(2, 2);
            this.groupBox1.Margin = new System.Windows.Forms.Padding(2);
            this.groupBox1.MinimumSize = new System.Drawing.Size(396, 78);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Padding = new System.Windows.Forms.Padding(2);
            this.groupBox1.Size = new System.Drawing.Size(396, 78);
            this.groupBox1.TabIndex = 8;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "&Security";
            // 
            // memberAttributeBasedToolTip1
            // 
            this.memberAttributeBasedToolTip1.MemberPathExtender = this.memberPathExtender1;
            this.memberAttributeBasedToolTip1.ToolTipOption = BriviNex.BaseLib.Forms.Common.ToolTipOption.TreatAsMultilineExplanation;
            // 
            // resetSetToolStripItemProvider1
            // 
            this.resetSetToolStripItemProvider1.Order = 0;
            this.resetSetToolStripItemProvider1.Separate = false;
            this.resetSetToolStripItemProvider1.ToolStripItemContainer = this.memberPathBasedContextMenuStrip1;
            // 
            // UABrokerConnectionTransportParametersControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CausesValidation = false;
            this.Controls.Add(this.groupBox1);
            this.Margin = new System.Windows.Forms.Padding(2);
            this.MinimumSize = new System.Drawing.Size(398, 81);
            this.Name = "UABrokerConnectionTransportParametersControl";
            this.Size = new System.Drawing.Size(398, 81);
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.memberAttributeBasedToolTip1)).EndInit();
            this.ResumeLayout(false);

        }

        // GENERATOR-MOD-START [ValueField]
        [CanBeNull, DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private UABrokerConnectionTransportParameters _value;
        // GENERATOR-MOD-END

        // GENERATOR-MOD-START [Components]
        [CanBeNull]
        private IContainer components;
        // GENERATOR-MOD-END

        // GENERATOR-MOD-START [Object]
        [NotNull]
        private UriStringInput resourceUriStringInput;
        // GENERATOR-MOD-END

        // GENERATOR-MOD-START [Object]
        [NotNull]
        private Label label2;
        // GENERATOR-MOD-END

        // GENERATOR-MOD-START [Object]
        [NotNull]
        private Label label1;
        // GENERATOR-MOD-END

        // GENERATOR-MOD-START [Object]
        [NotNull]
        private UriStringInput authenticationProfileUriStringInput;
        // GENERATOR-MOD-END

        // GENERATOR-MOD-START [Object]
        [NotNull]
        private GroupBox groupBox1;
        // GENERATOR-MOD-END

        // GENERATOR-MOD-START [Object]
        [NotNull]
        private MemberAttributeBasedToolTip memberAttributeBasedToolTip1;
        // GENERATOR-MOD-END

        // GENERATOR-MOD-START [Object]
        [NotNull]
        private MemberPathExtender memberPathExtender1;
        // GENERATOR-MOD-END

        // GENERATOR-MOD-START [Object]
        [NotNull]
        private ResetSetToolStripItemProvider resetSetToolStripItemProvider1;
        // GENERATOR-MOD-END

        // GENERATOR-MOD-START [Object]
        [NotNull]
        private MemberPathBasedContextMenuStrip memberPathBasedContextMenuStrip1;
        // GENERATOR-MOD-END
    }
}
