/*
 * Edits a UASubscribeDataSetArguments object by splitting it between two child editors: a resolver
 * descriptor editor inside a group box, and a data set subscription descriptor editor below it.
 * Setting Value pushes each part into its child editor. Both children are enabled only when the
 * value is non-null. Reading Value copies the children's current parts back into the held object
 * before returning it. The base class reaches the value through GetControlValue and
 * SetControlValue, and OverrideServices gives resolver-descriptor consumers the resolver editor's
 * live value.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Runtime.InteropServices;
using System.Windows.Forms;

using JetBrains.Annotations;

using BriviNex.BaseLib;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Forms;
using BriviNex.BaseLib.Internal;
using BriviNex.BaseLib.Testing;
using BriviNex.EasyOpc.UA.PubSub;
using BriviNex.EasyOpc.UA.PubSub.OperationModel;

namespace BriviNex.EasyOpc.UA.Forms.Internal.PubSub
{
    [ToolboxItem(false)]
    [ComVisible(false)]
    [Designable(false)]
    [Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.62.1032.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    public class UASubscribeDataSetArgumentsLogicalControl : UserValueControl
    {
        /// <summary>
        /// Underlying value of the control. Changing it directly does not cause change notification.
        /// </summary>
        [CanBeNull]
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private UASubscribeDataSetArguments _value;

        /// <summary>
        /// Required designer variable.
        /// </summary>
        [CanBeNull]
        private System.ComponentModel.IContainer components = null;


        /// <summary>
        /// Edits the DataSetSubscriptionDescriptor part and sits below the resolver group box,
        /// starting at y = 96.
        /// </summary>
        [NotNull]
        private UADataSetSubscriptionDescriptorLogicalControl dataSetSubscriptionDescriptorLogicalControl;
        [NotNull]
        private System.Windows.Forms.GroupBox resolverGroupBox;
        /// <summary>
        /// Docked to fill resolverGroupBox, so it resizes with that box.
        /// </summary>
        [NotNull]
        private UAPubSubResolverDescriptorControl pubSubResolverDescriptorControl;

        public UASubscribeDataSetArgumentsLogicalControl()
        {
            InitializeComponent();
        }

        [CanBeNull]
        public UASubscribeDataSetArguments Value
        {
            // The getter changes the held instance in place, so callers get back the same object
            // that was passed to the setter, now updated. A child that returns null leaves the
            // earlier part in place instead of clearing it.
            get
            {
                // Note: Control values can be collected from them by using property grids or such. Collect their results first.
                if (_value != null)
                {
                    // If the value is null, the children are not read at all, and null is
                    // returned.
                    var pubSubResolverDescriptorControlValue = pubSubResolverDescriptorControl.Value;
                    if (pubSubResolverDescriptorControlValue != null)
                        _value.ResolverDescriptor = pubSubResolverDescriptorControlValue;
                    var dataSetSubscriptionDescriptorLogicalControlValue = dataSetSubscriptionDescriptorLogicalControl.Value;
                    if (dataSetSubscriptionDescriptorLogicalControlValue != null)
                        _value.DataSetSubscriptionDescriptor = dataSetSubscriptionDescriptorLogicalControlValue;
                }
                return _value;
            }
            set
            {
                // The reference is stored as given, so later edits through the getter change the
                // caller's object.
                this._value = value;
                pubSubResolverDescriptorControl.Value = _value?.ResolverDescriptor;
                dataSetSubscriptionDescriptorLogicalControl.Value = _value?.DataSetSubscriptionDescriptor;
                // A null value leaves both editors empty and disabled, so the user cannot build a
                // value from nothing here.
                var enable = _value != null;
                pubSubResolverDescriptorControl.Enabled = enable;
                dataSetSubscriptionDescriptorLogicalControl.Enabled = enable;
            }
        }

        public override bool IsNullable
        {
            get { return false; }
        }

        public override bool IsPolymorphic
        {
            get { return false; }
        }

        public override bool IsReadWrite
        {
            get { return true; }
        }

        public override int PageId
        {
            get { return 220; }
        }

        public override object GetControlValue()
        {
            return Value;
        }

        public override void SetControlValue(object value)
        {
            // The cast throws for an object of any other type. Null passes through and disables
            // the child editors.
            Value = (UASubscribeDataSetArguments) value;
        }

        protected override void OverrideServices(OverridingServiceProvider overridingServiceProvider)
        {
            Always.RequiresNotNull(overridingServiceProvider, nameof(overridingServiceProvider));

            base.OverrideServices(overridingServiceProvider);
            // The delegate reads the resolver editor's value on each request, so consumers see
            // current edits rather than a snapshot taken when the override was registered.
            overridingServiceProvider.AddServiceOverride(typeof(IObjectProvider<UAPubSubResolverDescriptor>),
                new FunctionObjectProvider<UAPubSubResolverDescriptor>(delegate() { return pubSubResolverDescriptorControl.Value; }));
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            // Only components added to the container are disposed here. The child controls are
            // disposed by the base Control.Dispose through the Controls collection.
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
            this.resolverGroupBox = new System.Windows.Forms.GroupBox();
            this.dataSetSubscriptionDescriptorLogicalControl = new BriviNex.EasyOpc.UA.Forms.Internal.PubSub.UADataSetSubscriptionDescriptorLogicalControl();
            this.pubSubResolverDescriptorControl = new BriviNex.EasyOpc.UA.Forms.Internal.PubSub.UAPubSubResolverDescriptorControl();
            this.resolverGroupBox.SuspendLayout();
            this.SuspendLayout();
            // 
            // resolverGroupBox
            // 
            this.resolverGroupBox.Controls.Add(this.pubSubResolverDescriptorControl);
            this.resolverGroupBox.Location = new System.Drawing.Point(0, 0);
            this.resolverGroupBox.Name = "resolverGroupBox";
            this.resolverGroupBox.Size = new System.Drawing.Size(426, 83);
            this.resolverGroupBox.TabIndex = 1;
            this.resolverGroupBox.TabStop = false;
            this.resolverGroupBox.Text = "&Resolver";
            // 
            // dataSetSubscriptionDescriptorLogicalControl
            // 
            this.dataSetSubscriptionDescriptorLogicalControl.Location = new System.Drawing.Point(0, 96);
            this.dataSetSubscriptionDescriptorLogicalControl.Margin = new System.Windows.Forms.Padding(2);
            this.dataSetSubscriptionDescriptorLogicalControl.MinimumSize = new System.Drawing.Size(426, 342);
            this.dataSetSubscriptionDescriptorLogicalControl.Name = "dataSetSubscriptionDescriptorLogicalControl";
            this.dataSetSubscriptionDescriptorLogicalControl.Size = new System.Drawing.Size(426, 342);
            this.dataSetSubscriptionDescriptorLogicalControl.TabIndex = 0;
            this.dataSetSubscriptionDescriptorLogicalControl.Value = null;
            // 
            // pubSubResolverDescriptorControl
            // 
            this.pubSubResolverDescriptorControl.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pubSubResolverDescriptorControl.Location = new System.Drawing.Point(3, 16);
            this.pubSubResolverDescriptorControl.Margin = new System.Windows.Forms.Padding(2);
            this.pubSubResolverDescriptorControl.MinimumSize = new System.Drawing.Size(421, 64);
            this.pubSubResolverDescriptorControl.Name = "pubSubResolverDescriptorControl";
            this.pubSubResolverDescriptorControl.Size = new System.Drawing.Size(421, 64);
            this.pubSubResolverDescriptorControl.TabIndex = 0;
            this.pubSubResolverDescriptorControl.Value = null;
            // 
            // UASubscribeDataSetArgumentsLogicalControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.dataSetSubscriptionDescriptorLogicalControl);
            this.Controls.Add(this.resolverGroupBox);
            this.Margin = new System.Windows.Forms.Padding(2);
            this.MinimumSize = new System.Drawing.Size(426, 441);
            this.Name = "UASubscribeDataSetArgumentsLogicalControl";
            this.Size = new System.Drawing.Size(426, 441);
            this.resolverGroupBox.ResumeLayout(false);
            this.ResumeLayout(false);
        }
        #endregion
    }
}
