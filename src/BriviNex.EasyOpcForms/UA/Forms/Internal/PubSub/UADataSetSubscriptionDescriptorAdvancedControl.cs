/*
 * Edits a UADataSetSubscriptionDescriptor through two nested sub-controls, one for the PubSub
 * connection and one for the dataset filter. Setting Value stores the descriptor and passes its
 * connection and filter to the sub-controls. Reading Value copies them back into that same stored
 * object and returns it, so each read writes the current edits into the instance the caller passed
 * in. GetControlValue and SetControlValue route the base class's untyped access through that
 * property.
 */
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Windows.Forms;

using JetBrains.Annotations;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Forms;
using BriviNex.BaseLib.Forms.Common;
using BriviNex.BaseLib.Testing;
using BriviNex.EasyOpc.UA.PubSub;

namespace BriviNex.EasyOpc.UA.Forms.Internal.PubSub
{
    /// <summary>
    /// User control for <see cref="UADataSetSubscriptionDescriptor"/>, using Advanced style.
    /// </summary>
    [Designable(false)]
    [System.Runtime.InteropServices.ComVisible(false)]
    [ToolboxItem(false)]
    [Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    public class UADataSetSubscriptionDescriptorAdvancedControl : UserValueControl
    {
        /// <summary>
        /// Constructor.
        /// </summary>
        // ReSharper disable once ArrangeTypeModifiers
        public UADataSetSubscriptionDescriptorAdvancedControl()
        {
            // InitializeComponent creates the sub-controls that Value reads and writes, so it must
            // run before Value is used.
            InitializeComponent();
        }

        /// <summary>
        /// The UADataSetSubscriptionDescriptor object selected in the control.
        /// The value can be null.
        /// </summary>
        [CanBeNull]
        public UADataSetSubscriptionDescriptor Value
        {
            // With no stored descriptor there is nothing to write into, so any sub-control edits
            // are dropped and null is returned.
            get
            {
                // Return null if there is no original value
                if (_value == null)
                    return null;
                // Properties
                UAPubSubObjectDescriptor connectionDescriptor = pubSubConnectionDescriptorAdvancedControl.Value;
                // The connection descriptor edited in the sub-control replaces the one held in
                // _value. A null from the sub-control leaves the existing descriptor
                // untouched.
                if (connectionDescriptor != null)
                {
                    // The sub-control exposes the base UAPubSubObjectDescriptor type, and this
                    // cast throws InvalidCastException if it yields any other descriptor type.
                    _value.ConnectionDescriptor = (UAPubSubConnectionDescriptor)connectionDescriptor;
                }

                //*** FilterSubscriberGroupDescriptorAdvancedControl ***//

                UASubscribeDataSetFilter filter = subscriberDataSetFilterAdvancedControl.Value;
                // As with the connection, a null filter from the sub-control keeps the filter the
                // descriptor already holds.
                if (filter != null)
                {
                    _value.Filter = filter;
                }

                // This is the same instance that was given to the setter, now carrying the
                // sub-controls' edits.
                return _value;
            }
            set
            {
                // The reference is stored as given, so later reads of the getter change the
                // caller's own object.
                _value = value;
                // Forward the UADataSetSubscriptionDescriptor components to sub-controls.
                pubSubConnectionDescriptorAdvancedControl.Value = _value?.ConnectionDescriptor;

                //*** FilterSubscriberGroupDescriptorAdvancedControl ***//

                subscriberDataSetFilterAdvancedControl.Value = _value?.Filter;

                // A null descriptor clears both sub-controls and disables them, because the getter
                // would have no object to write their edits into.
                bool isValueEnabled = (_value != null);
                pubSubConnectionDescriptorAdvancedControl.Enabled = isValueEnabled;
                subscriberDataSetFilterAdvancedControl.Enabled = isValueEnabled;
            }
        }

        /// <inheritdoc />
        public override bool IsNullable => false;

        /// <inheritdoc />
        public override bool IsPolymorphic => false;

        /// <inheritdoc />
        public override bool IsReadWrite => true;

        /// <inheritdoc />
        public override int PageId => 900;

        /// <inheritdoc />
        public override object GetControlValue()
        {
            return Value;
        }

        /// <inheritdoc />
        public override void SetControlValue(object value)
        {
            // A null argument clears and disables the control, and an object of any other type
            // throws InvalidCastException from the cast.
            Value = (UADataSetSubscriptionDescriptor) value;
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
            // InitializeComponent never assigns components, so it stays null here and only
            // base.Dispose runs, which also disposes the child controls.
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
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.groupBox3 = new System.Windows.Forms.GroupBox();
            this.subscriberDataSetFilterAdvancedControl = new BriviNex.EasyOpc.UA.Forms.Internal.PubSub.UASubscribeDataSetFilterAdvancedControl();
            this.pubSubConnectionDescriptorAdvancedControl = new BriviNex.EasyOpc.UA.Forms.Internal.PubSub.UAPubSubObjectDescriptorAdvancedControl();
            this.groupBox1.SuspendLayout();
            this.groupBox3.SuspendLayout();
            this.SuspendLayout();
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.pubSubConnectionDescriptorAdvancedControl);
            this.groupBox1.Location = new System.Drawing.Point(0, 0);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(426, 192);
            this.groupBox1.TabIndex = 0;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "PubSub &connection";
            // 
            // groupBox3
            // 
            this.groupBox3.Controls.Add(this.subscriberDataSetFilterAdvancedControl);
            this.groupBox3.Location = new System.Drawing.Point(0, 210);
            this.groupBox3.Name = "groupBox3";
            this.groupBox3.Size = new System.Drawing.Size(426, 225);
            this.groupBox3.TabIndex = 1;
            this.groupBox3.TabStop = false;
            this.groupBox3.Text = "&Filter";
            // 
            // subscriberDataSetFilterAdvancedControl
            // 
            this.subscriberDataSetFilterAdvancedControl.Dock = System.Windows.Forms.DockStyle.Fill;
            this.subscriberDataSetFilterAdvancedControl.Location = new System.Drawing.Point(3, 16);
            this.subscriberDataSetFilterAdvancedControl.Margin = new System.Windows.Forms.Padding(2, 2, 2, 2);
            this.subscriberDataSetFilterAdvancedControl.Name = "subscriberDataSetFilterAdvancedControl";
            this.subscriberDataSetFilterAdvancedControl.Size = new System.Drawing.Size(420, 206);
            this.subscriberDataSetFilterAdvancedControl.TabIndex = 0;
            this.subscriberDataSetFilterAdvancedControl.Value = null;
            // 
            // pubSubConnectionDescriptorAdvancedControl
            // 
            this.pubSubConnectionDescriptorAdvancedControl.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pubSubConnectionDescriptorAdvancedControl.Location = new System.Drawing.Point(3, 16);
            this.pubSubConnectionDescriptorAdvancedControl.Margin = new System.Windows.Forms.Padding(2, 2, 2, 2);
            this.pubSubConnectionDescriptorAdvancedControl.Name = "pubSubConnectionDescriptorAdvancedControl";
            this.pubSubConnectionDescriptorAdvancedControl.Size = new System.Drawing.Size(420, 173);
            this.pubSubConnectionDescriptorAdvancedControl.TabIndex = 0;
            this.pubSubConnectionDescriptorAdvancedControl.Value = null;
            // 
            // UADataSetSubscriptionDescriptorAdvancedControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.groupBox3);
            this.Controls.Add(this.groupBox1);
            this.Margin = new System.Windows.Forms.Padding(2, 2, 2, 2);
            this.MinimumSize = new System.Drawing.Size(426, 300);
            this.Name = "UADataSetSubscriptionDescriptorAdvancedControl";
            this.Size = new System.Drawing.Size(426, 438);
            this.groupBox1.ResumeLayout(false);
            this.groupBox3.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        [CanBeNull]
        private System.ComponentModel.IContainer components;
        [NotNull]
        private System.Windows.Forms.GroupBox groupBox1;
        [NotNull]
        private UAPubSubObjectDescriptorAdvancedControl pubSubConnectionDescriptorAdvancedControl;
        [NotNull]
        private System.Windows.Forms.GroupBox groupBox3;
        [NotNull]
        private UASubscribeDataSetFilterAdvancedControl subscriberDataSetFilterAdvancedControl;
    }
}
