using JetBrains.Annotations;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Forms;
using BriviNex.EasyOpc.UA.Connectivity;
using System;
using System.ComponentModel;
using System.Windows.Forms;

namespace BriviNex.EasyOpc.UA.Forms.Implementation
{
    /// <summary>
    ///  A control for editing parameters of an OPC-UA attribute point value subscriptions.
    /// </summary>
    [Designable(false)]
    [DisplayName(@"OPC-UA Attribute Point Subscribe Parameters Basic Control"), TypeConverter(typeof(ExpandableObjectConverter))]
    internal class UAAttributePointSubscribeParametersBasicControl : UserValueControl
    {
        /// <summary>
        /// Value to and from which are we synchronizing
        /// </summary>
        [CanBeNull]
        private UAAttributePointSubscribeParameters _value;

        /// <summary>
        /// Initializes a new instance of the <see cref="UAAttributePointSubscribeParametersBasicControl"/> class.
        /// </summary>
        public UAAttributePointSubscribeParametersBasicControl()
        {
            // Must run first: it creates the child control, which the Value accessors use without
            // a null check.
            InitializeComponent();
        }

        /// <summary>
        /// Gets or sets the value of the user control.
        /// </summary>
        [CanBeNull]
        public UAAttributePointSubscribeParameters Value
        {
            // Only MonitoringParameters is written back. SubscriptionParameters is never touched
            // here, so it keeps whatever the value came in with.
            get
            {
                if (_value != null)
                {
                    UAMonitoringParameters monitoringParameters = monitoringParametersBasicControl.Value;
                    // A null from the child control keeps the existing monitoring parameters.
                    if (monitoringParameters != null)
                    {
                        _value.MonitoringParameters = monitoringParameters;
                    }
                }
                return _value;
            }
            set
            {
                _value = value;
                // A null value passes null to the child control through the null-conditional
                // access.
                monitoringParametersBasicControl.Value = _value?.MonitoringParameters;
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
            // The advanced variant edits the same type but returns 900, so the two sit on
            // different pages.
            get { return 100; }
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(UAAttributePointSubscribeParametersBasicControl));
            this.panel1 = new System.Windows.Forms.Panel();
            this.monitoringParametersBasicControl = new BriviNex.EasyOpc.UA.Forms.Implementation.UAMonitoringParametersBasicControl();
            this.SuspendLayout();
            // 
            // panel1
            // 
            resources.ApplyResources(this.panel1, "panel1");
            this.panel1.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(27)))), ((int)(((byte)(190)))), ((int)(((byte)(190)))));
            this.panel1.Name = "panel1";
            // 
            // monitoringParametersBasicControl
            // 
            resources.ApplyResources(this.monitoringParametersBasicControl, "monitoringParametersBasicControl");
            this.monitoringParametersBasicControl.Name = "monitoringParametersBasicControl";
            this.monitoringParametersBasicControl.Value = null;
            // 
            // UAAttributePointSubscribeParametersBasicControl
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.monitoringParametersBasicControl);
            this.Controls.Add(this.panel1);
            this.Name = "UAAttributePointSubscribeParametersBasicControl";
            this.ResumeLayout(false);

        }

        /// <summary>
        /// A panel.
        /// </summary>
        [NotNull]
        private System.Windows.Forms.Panel panel1;

        /// <summary>
        /// Editable control for monitoring parameters (basic style).
        /// </summary>
        [NotNull]
        private UAMonitoringParametersBasicControl monitoringParametersBasicControl;

        /// <summary>
        /// Required designer variable.
        /// </summary>
        [CanBeNull]
        private System.ComponentModel.IContainer components;

    }
}
