/*
 * Edits a UADataSetSubscriptionDescriptor in physical form, through nested controls for the
 * connection and the optional filter. The setter stores the descriptor, passes its connection and
 * filter to those controls and gives the whole object to a designer verbs button. The getter
 * copies the sub-controls' values back into the same stored object and returns it. When the button
 * raises ValueNeeded, the handler reads Value, so the button acts on the descriptor with the
 * latest edits.
 */
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Windows.Forms;

using JetBrains.Annotations;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Forms;
using BriviNex.BaseLib.Testing;
using BriviNex.EasyOpc.UA.Forms.Design;
using BriviNex.EasyOpc.UA.PubSub;

namespace BriviNex.EasyOpc.UA.Forms.Internal.PubSub
{
    /// <summary>
    /// User control for <see cref="UADataSetSubscriptionDescriptor"/>, using Physical style.
    /// </summary>
    [Designable(false)]
    [System.Runtime.InteropServices.ComVisible(false)]
    [ToolboxItem(false)]
    [Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    public class UADataSetSubscriptionDescriptorPhysicalControl : UserValueControl
    {
        /// <summary>
        /// Constructor
        /// </summary>
        // ReSharper disable once ArrangeTypeModifiers
        public UADataSetSubscriptionDescriptorPhysicalControl()
        {
            // InitializeComponent creates the button and sub-controls and sets DefaultCommandID to
            // null, so it must run before the lines below.
            InitializeComponent();

            // Assigned after InitializeComponent so that its null assignment does not overwrite
            // the test command ID.
            designerVerbsDropButton1.DefaultCommandID = UASubscribeDataSetArgumentsDesigner.TestDataSetSubscriptionCommandID;
            designerVerbsDropButton1.ValueNeeded += DesignerVerbsDropButton1OnValueNeeded;
        }

        /// <summary>
        /// The UADataSetSubscriptionDescriptor object selected in the control.
        /// The value can be null.
        /// </summary>
        [CanBeNull]
        public UADataSetSubscriptionDescriptor Value
        {
            // With no stored descriptor the sub-controls' edits are dropped and null is returned.
            get
            {
                // Return null if there is no original value
                if (_value == null)
                    return null;
                // Forward the individual sub-control's components within the object

                //*** PubSubConnectionDescriptorPhysicalControl ***//

                UAPubSubConnectionDescriptor connectionDescriptor = pubSubConnectionDescriptorPhysicalControl.Value;
                // A null connection from the sub-control keeps the descriptor's existing
                // connection rather than clearing it.
                if (connectionDescriptor != null)
                {
                    _value.ConnectionDescriptor = connectionDescriptor;
                }

                //*** SubscribeDataSetFilterPhysicalControl ***//

                UASubscribeDataSetFilter filter = subscribeDataSetFilterPhysicalControl.Value;
                // A null filter likewise leaves the stored filter in place.
                if (filter != null)
                {
                    _value.Filter = filter;
                }

                // This returns the instance the setter received, now updated from the
                // sub-controls.
                return _value;
            }
            set
            {
                // The reference is stored as given, so each later read of Value changes the
                // caller's own object.
                _value = value;
                // Forward the UADataSetSubscriptionDescriptor components to sub-controls

                //*** UASubscribeDataSetFilterPhysicalControl ***//

                subscribeDataSetFilterPhysicalControl.Value = _value?.Filter;

                // *** PubSubConnectionDescriptorPhysicalControl ***
                pubSubConnectionDescriptorPhysicalControl.Value = _value?.ConnectionDescriptor;
                // The button gets the descriptor as set; the ValueNeeded handler later replaces it
                // with the edited state.
                designerVerbsDropButton1.Value = _value;

                // A null descriptor disables both sub-controls, because the getter would have no
                // object to write their edits into.
                bool isValueEnabled = (_value != null);
                pubSubConnectionDescriptorPhysicalControl.Enabled = isValueEnabled;
                subscribeDataSetFilterPhysicalControl.Enabled = isValueEnabled;
            }
        }

        /// <inheritdoc />
        public override bool IsNullable => false;

        /// <inheritdoc />
        public override bool IsPolymorphic => false;

        /// <inheritdoc />
        public override bool IsReadWrite => true;

        /// <inheritdoc />
        public override int PageId => 200;

        /// <inheritdoc />
        public override object GetControlValue()
        {
            return Value;
        }

        /// <inheritdoc />
        public override void SetControlValue(object value)
        {
            // A null argument clears the control, and an object of any other type throws
            // InvalidCastException from the cast.
            Value = (UADataSetSubscriptionDescriptor) value;
        }

        /// <summary>
        /// Reading Value writes the sub-controls' state into the stored descriptor first, so the
        /// button gets an up-to-date object, or null when there is none.
        /// </summary>
        private void DesignerVerbsDropButton1OnValueNeeded([NotNull] object sender, [NotNull] EventArgs e)
        {
            // Update the Value property. This way, the Value property can be queried when
            // a designer wants to obtain the object upon button click event.
            designerVerbsDropButton1.Value = Value;
        }

        /// <summary>
        /// Holds the descriptor last passed to the setter; null means there is no value and the
        /// sub-controls stay disabled.
        /// </summary>
        [CanBeNull]
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private UADataSetSubscriptionDescriptor _value;

        /// <summary>
        /// Dispose
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // InitializeComponent never assigns components, so only base.Dispose runs here, which
            // also disposes the child controls.
            if (disposing && (components != null))
            {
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
            this.connectionGroupBox = new System.Windows.Forms.GroupBox();
            this.filterGroupBox = new System.Windows.Forms.GroupBox();
            this.label1 = new System.Windows.Forms.Label();
            this.designerVerbsDropButton1 = new BriviNex.BaseLib.Forms.Common.DesignerVerbsDropButton();
            this.subscribeDataSetFilterPhysicalControl = new BriviNex.EasyOpc.UA.Forms.Internal.PubSub.UASubscribeDataSetFilterPhysicalControl();
            this.pubSubConnectionDescriptorPhysicalControl = new BriviNex.EasyOpc.UA.Forms.Internal.PubSub.UAPubSubConnectionDescriptorPhysicalControl();
            this.connectionGroupBox.SuspendLayout();
            this.filterGroupBox.SuspendLayout();
            this.SuspendLayout();
            // 
            // connectionGroupBox
            // 
            this.connectionGroupBox.Controls.Add(this.pubSubConnectionDescriptorPhysicalControl);
            this.connectionGroupBox.Location = new System.Drawing.Point(0, 49);
            this.connectionGroupBox.Name = "connectionGroupBox";
            this.connectionGroupBox.Size = new System.Drawing.Size(426, 232);
            this.connectionGroupBox.TabIndex = 2;
            this.connectionGroupBox.TabStop = false;
            this.connectionGroupBox.Text = "Connection";
            // 
            // filterGroupBox
            // 
            this.filterGroupBox.Controls.Add(this.subscribeDataSetFilterPhysicalControl);
            this.filterGroupBox.Location = new System.Drawing.Point(0, 301);
            this.filterGroupBox.Name = "filterGroupBox";
            this.filterGroupBox.Size = new System.Drawing.Size(426, 98);
            this.filterGroupBox.TabIndex = 3;
            this.filterGroupBox.TabStop = false;
            this.filterGroupBox.Text = "&Filter (optional)";
            // 
            // label1
            // 
            this.label1.Location = new System.Drawing.Point(4, 4);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(417, 32);
            this.label1.TabIndex = 4;
            this.label1.Text = "Use the settings on the Physical and Communication pages when you want to specify" +
    " precisely and statically how the dataset subscription is made, on the protocol " +
    "level.";
            // 
            // designerVerbsDropButton1
            // 
            this.designerVerbsDropButton1.DefaultCommandID = null;
            this.designerVerbsDropButton1.Location = new System.Drawing.Point(240, 411);
            this.designerVerbsDropButton1.Name = "designerVerbsDropButton1";
            this.designerVerbsDropButton1.Size = new System.Drawing.Size(180, 24);
            this.designerVerbsDropButton1.TabIndex = 13;
            this.designerVerbsDropButton1.Value = null;
            // 
            // subscribeDataSetFilterPhysicalControl
            // 
            this.subscribeDataSetFilterPhysicalControl.CausesValidation = false;
            this.subscribeDataSetFilterPhysicalControl.Location = new System.Drawing.Point(3, 18);
            this.subscribeDataSetFilterPhysicalControl.Margin = new System.Windows.Forms.Padding(1, 1, 1, 1);
            this.subscribeDataSetFilterPhysicalControl.MinimumSize = new System.Drawing.Size(353, 75);
            this.subscribeDataSetFilterPhysicalControl.Name = "subscribeDataSetFilterPhysicalControl";
            this.subscribeDataSetFilterPhysicalControl.Size = new System.Drawing.Size(418, 75);
            this.subscribeDataSetFilterPhysicalControl.TabIndex = 1;
            this.subscribeDataSetFilterPhysicalControl.Value = null;
            // 
            // pubSubConnectionDescriptorPhysicalControl
            // 
            this.pubSubConnectionDescriptorPhysicalControl.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pubSubConnectionDescriptorPhysicalControl.Location = new System.Drawing.Point(3, 16);
            this.pubSubConnectionDescriptorPhysicalControl.Margin = new System.Windows.Forms.Padding(1, 1, 1, 1);
            this.pubSubConnectionDescriptorPhysicalControl.MinimumSize = new System.Drawing.Size(421, 200);
            this.pubSubConnectionDescriptorPhysicalControl.Name = "pubSubConnectionDescriptorPhysicalControl";
            this.pubSubConnectionDescriptorPhysicalControl.Size = new System.Drawing.Size(421, 213);
            this.pubSubConnectionDescriptorPhysicalControl.TabIndex = 0;
            this.pubSubConnectionDescriptorPhysicalControl.Value = null;
            // 
            // UADataSetSubscriptionDescriptorPhysicalControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.designerVerbsDropButton1);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.filterGroupBox);
            this.Controls.Add(this.connectionGroupBox);
            this.Margin = new System.Windows.Forms.Padding(2, 2, 2, 2);
            this.MinimumSize = new System.Drawing.Size(426, 441);
            this.Name = "UADataSetSubscriptionDescriptorPhysicalControl";
            this.Size = new System.Drawing.Size(426, 441);
            this.connectionGroupBox.ResumeLayout(false);
            this.filterGroupBox.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        [CanBeNull]
        private System.ComponentModel.IContainer components;
        [NotNull]
        private UAPubSubConnectionDescriptorPhysicalControl pubSubConnectionDescriptorPhysicalControl;
        [NotNull]
        private UASubscribeDataSetFilterPhysicalControl subscribeDataSetFilterPhysicalControl;
        [NotNull]
        private System.Windows.Forms.GroupBox connectionGroupBox;
        [NotNull]
        private System.Windows.Forms.GroupBox filterGroupBox;
        [NotNull]
        private System.Windows.Forms.Label label1;
        [NotNull]
        private BriviNex.BaseLib.Forms.Common.DesignerVerbsDropButton designerVerbsDropButton1;
    }
}
