using JetBrains.Annotations;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Forms;
using BriviNex.EasyOpc.UA.Connectivity;
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace BriviNex.EasyOpc.UA.Forms.Implementation
{
    /// <summary>
    ///  A control for editing parameters of an OPC-UA attribute point value subscriptions.
    /// </summary>
    [Designable(false)]
    [DisplayName(@"OPC-UA Attribute Point Subscribe Parameters Advanced Control"), TypeConverter(typeof(ExpandableObjectConverter))]
    internal class UAAttributePointSubscribeParametersAdvancedControl : UserValueControl
    {
        /// <summary>
        /// Value to and from which are we synchronizing
        /// </summary>
        [CanBeNull]
        private UAAttributePointSubscribeParameters _value;

        /// <summary>
        /// Initializes a new instance of the <see cref="UAAttributePointSubscribeParametersAdvancedControl"/> class.
        /// </summary>
        public UAAttributePointSubscribeParametersAdvancedControl()
        {
            // Must run first: it creates the child controls, which the Value accessors use without
            // a null check.
            InitializeComponent();
        }

        /// <summary>
        /// Gets or sets the value of the user control.
        /// </summary>
        [CanBeNull]
        public UAAttributePointSubscribeParameters Value
        {
            // The getter updates the stored instance in place and returns it, not a copy. A null
            // value returns null and no child control is read.
            get
            {
                if (_value != null)
                {
                    UAMonitoringParameters monitoringParameters = monitoringParametersAdvancedControl.Value;
                    // A null from a child control keeps the member it already had. A non-null one
                    // replaces the member object outright.
                    if (monitoringParameters != null)
                    {
                        _value.MonitoringParameters = monitoringParameters;
                    }
                    UASubscriptionParameters subscriptionParameters = subscriptionParametersControl.Value;
                    if (subscriptionParameters != null)
                    {
                        _value.SubscriptionParameters = subscriptionParameters;
                    }
                }
                return _value;
            }
            set
            {
                _value = value;
                // A null value passes null to both child controls through the null-conditional
                // access.
                monitoringParametersAdvancedControl.Value = _value?.MonitoringParameters;
                subscriptionParametersControl.Value = _value?.SubscriptionParameters;
            }
        }

        /// <summary>
        /// Indicates whether this user control may be nullable.
        /// </summary>
        public override bool IsNullable
        {
            get { return false; }
        }

        /// <summary>
        /// Indicates whether this user control may hold objects of a polymorphic type.
        /// </summary>
        public override bool IsPolymorphic
        {
            get { return false; }
        }

        /// <summary>
        /// Indicates whether design-time editing is preferred. (Using property grid editor.)
        /// </summary>
        public override bool IsReadWrite
        {
            get { return true; }
        }

        /// <summary>
        /// Page on which the user control resides.
        /// </summary>
        public override int PageId
        {
            // This places the control on a different page from the basic variant, which edits the
            // same type but returns 100.
            get { return 900; }
        }

        /// <summary>
        /// Gets the value of the control.
        /// </summary>
        /// <returns>Value of the control.</returns>
        /// <remarks>
        /// If the value of this control is modified, the new value is expected to be returned by this method (not some
        /// kind of a copy of it).
        /// </remarks>
        public override object GetControlValue()
        {
            return Value;
        }

        /// <summary>
        /// Sets the value to the control.
        /// </summary>
        /// <param name="value">The value to be set to the control. Must be convertible to the type accepted by the control.</param>
        public override void SetControlValue(object value)
        {
            // The cast throws InvalidCastException for any other type.
            Value = (UAAttributePointSubscribeParameters) value;
        }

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
            //
            base.Dispose(disposing);
        }

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(UAAttributePointSubscribeParametersAdvancedControl));
            this.monitoringParametersGroupBox = new System.Windows.Forms.GroupBox();
            this.subscriptionParametersGroupBox = new System.Windows.Forms.GroupBox();
            this.subscriptionParametersControl = new BriviNex.EasyOpc.UA.Forms.Implementation.UASubscriptionParametersControl();
            this.monitoringParametersAdvancedControl = new BriviNex.EasyOpc.UA.Forms.Implementation.UAMonitoringParametersAdvancedControl();
            this.monitoringParametersGroupBox.SuspendLayout();
            this.subscriptionParametersGroupBox.SuspendLayout();
            this.SuspendLayout();
            // 
            // monitoringParametersGroupBox
            // 
            this.monitoringParametersGroupBox.Controls.Add(this.monitoringParametersAdvancedControl);
            resources.ApplyResources(this.monitoringParametersGroupBox, "monitoringParametersGroupBox");
            this.monitoringParametersGroupBox.Name = "monitoringParametersGroupBox";
            this.monitoringParametersGroupBox.TabStop = false;
            // 
            // subscriptionParametersGroupBox
            // 
            this.subscriptionParametersGroupBox.Controls.Add(this.subscriptionParametersControl);
            resources.ApplyResources(this.subscriptionParametersGroupBox, "subscriptionParametersGroupBox");
            this.subscriptionParametersGroupBox.Name = "subscriptionParametersGroupBox";
            this.subscriptionParametersGroupBox.TabStop = false;
            // 
            // subscriptionParametersControl
            // 
            resources.ApplyResources(this.subscriptionParametersControl, "subscriptionParametersControl");
            this.subscriptionParametersControl.Name = "subscriptionParametersControl";
            this.subscriptionParametersControl.Value = null;
            // 
            // monitoringParametersAdvancedControl
            // 
            resources.ApplyResources(this.monitoringParametersAdvancedControl, "monitoringParametersAdvancedControl");
            this.monitoringParametersAdvancedControl.Name = "monitoringParametersAdvancedControl";
            this.monitoringParametersAdvancedControl.Value = null;
            // 
            // UAAttributePointSubscribeParametersAdvancedControl
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.subscriptionParametersGroupBox);
            this.Controls.Add(this.monitoringParametersGroupBox);
            this.Name = "UAAttributePointSubscribeParametersAdvancedControl";
            this.monitoringParametersGroupBox.ResumeLayout(false);
            this.subscriptionParametersGroupBox.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        /// <summary>
        /// Group box with monitoring parameters.
        /// </summary>
        [NotNull]
        private System.Windows.Forms.GroupBox monitoringParametersGroupBox;

        /// <summary>
        /// Editable control for monitoring parameters (advanced style).
        /// </summary>
        [NotNull]
        private UAMonitoringParametersAdvancedControl monitoringParametersAdvancedControl;

        /// <summary>
        /// Group box with subscription parameters.
        /// </summary>
        [NotNull]
        private System.Windows.Forms.GroupBox subscriptionParametersGroupBox;

        /// <summary>
        /// Editable control for subscription parameters.
        /// </summary>
        [NotNull]
        private UASubscriptionParametersControl subscriptionParametersControl;

        /// <summary>
        /// Required designer variable.
        /// </summary>
        [CanBeNull]
        private System.ComponentModel.IContainer components;

    }
}
