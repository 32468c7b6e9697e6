/*
 * Gives ResourceDescriptorControl a typed face for EndpointDescriptor values. The Value property
 * casts the base value, and GetControlValue and SetControlValue pass through it, so all three read
 * and write the same stored value. A null value passes through the casts unchanged, while a value
 * of any other type throws InvalidCastException.
 */
using System.ComponentModel;
using System.Runtime.InteropServices;

using JetBrains.Annotations;

using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Testing;


namespace BriviNex.BaseLib.Forms.Common
{
    /////////////////////////////////////////////////////////////////////////////////////////////////////////////////
    /// <summary>
    /// Implements a user control for editing an endpoint descriptor.
    /// </summary>
    /////////////////////////////////////////////////////////////////////////////////////////////////////////////////

    [ComVisible(false)]
    [Designable(false)]
    [Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib")]
    [ToolboxItem(false)]
    public class EndpointDescriptorControl: ResourceDescriptorControl
    {
        /// <summary>
        /// Created in InitializeComponent and disposed in Dispose when disposing is true.
        /// </summary>
        private System.ComponentModel.IContainer components;

        public EndpointDescriptorControl()
        {
            InitializeComponent();
        }

        //////////////////////////////////////////////////////////////////////////////////////////////////////////////
        /// <summary>
        /// Gets or sets the value of the control.
        /// </summary>
        /// <value>An <see cref="EndpointDescriptor"/>.</value>
        /// <seealso cref="GetControlValue()"/>
        /// <seealso cref="SetControlValue(object)"/>
        //////////////////////////////////////////////////////////////////////////////////////////////////////////////
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [CanBeNull]
        public new EndpointDescriptor Value
        {
            // A stored value that is not an EndpointDescriptor makes this getter throw
            // InvalidCastException.
            get => (EndpointDescriptor)base.Value;
            set => base.Value = value;
        }

        /////////////////////////////////////////////////////////////////////////////////////////////////////////////
        /// <summary>
        /// Gets the value of the control.
        /// </summary>
        /// <returns>An <see cref="EndpointDescriptor"/>.</returns>
        /////////////////////////////////////////////////////////////////////////////////////////////////////////////
        public override object GetControlValue()
        {
            return Value;
        }

        /////////////////////////////////////////////////////////////////////////////////////////////////////////////
        /// <summary>
        /// Sets the value of the control.
        /// </summary>
        /// <param name="value">An <see cref="EndpointDescriptor"/>.</param>
        /////////////////////////////////////////////////////////////////////////////////////////////////////////////
        public override void SetControlValue(object value)
        {
            // The cast rejects a value of any other type before it reaches the base control.
            Value = (EndpointDescriptor)value;
        }

        protected override void Dispose(bool disposing)
        {
            if(disposing && this.components != null)
            {
                this.components.Dispose();
            }

            base.Dispose(disposing);
        }

        /// <summary>
        /// Only creates the components container; no child controls are added here.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
        }
    }
}
