/*
 * Edits the requested update rate and percent deadband of a DAItemPointSubscribeParameters object,
 * using a time-span input and a percent input. The setter stores the object and pushes its two
 * fields into the inputs. The getter writes the current input values back into that same stored
 * object and returns it. Callers should set a value before reading one. GetControlValue and
 * SetControlValue route the base class's untyped access through the Value property.
 */
#region Using directives

using System.Windows.Forms;
using JetBrains.Annotations;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Forms;
using BriviNex.BaseLib.Forms.Common;
using BriviNex.EasyOpc.DataAccess.Connectivity;

#endregion

namespace BriviNex.EasyOpc.DataAccess.Forms.Implementation
{
    /// <summary>
    /// Control for <see cref="DAItemSubscriptionParameters"/> structure.
    /// </summary>
    [Designable]
    internal class DAItemPointSubscribeParametersControl : UserValueControl
    {
        // ------------------------------------------------------------------------
        // Construction
        // ------------------------------------------------------------------------

        public DAItemPointSubscribeParametersControl()
        {
            // Texts, positions and sizes come from this type's resource file, so a localized
            // resource set can change the layout.
            InitializeComponent();
        }

        /// <summary>
        /// The parameters being edited. Reading the value copies the inputs into the instance last set (as the editor
        /// page did); with no instance set, null is returned.
        /// </summary>
        [CanBeNull]
        public DAItemPointSubscribeParameters Value
        {
            get
            {
                if (_value != null)
                {
                    // Copying happens only here, so edits stay in the controls until the value is
                    // read; the stored object changes in place each time it is read.
                    _value.RequestedUpdateRate = requestedUpdateRateInput.Int32Value;
                    ((DAGroupParameters) _value).PercentDeadband = percentDeadbandInput.Value;
                }
                return _value;
            }
            set
            {
                // Setting null clears the stored object but leaves the inputs showing their
                // previous contents. A later read then returns null, and those edits are dropped.
                _value = value;
                if (_value != null)
                {
                    requestedUpdateRateInput.Int32Value = _value.RequestedUpdateRate;
                    percentDeadbandInput.Value = ((DAGroupParameters) _value).PercentDeadband;
                }
            }
        }

        [CanBeNull] private DAItemPointSubscribeParameters _value;

        /// <summary>
        /// Together these flags describe a value that cannot be null, is always this one type, and
        /// can be both read and written.
        /// </summary>
        public override bool IsNullable => false;

        public override bool IsPolymorphic => false;

        public override bool IsReadWrite => true;

        public override object GetControlValue() => Value;

        /// <summary>
        /// Any object of another type makes the cast throw InvalidCastException. Null passes the
        /// cast and clears the stored object.
        /// </summary>
        public override void SetControlValue(object value) => Value = (DAItemPointSubscribeParameters) value;

        #region Private Methods

        [UsedImplicitly]
        private void ObjectInvariant()
        {
        }

        #endregion

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // Disposing the container also releases the tooltip that was created with it.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary>
        /// Holds the tooltip, so the Dispose override above can release it.
        /// </summary>
        [CanBeNull] private System.ComponentModel.IContainer components;

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(DAItemPointSubscribeParametersControl));
            this.requestedUpdateRateGroupBox = new System.Windows.Forms.GroupBox();
            this.requestedUpdateRateInput = new BriviNex.BaseLib.Forms.Common.TimeSpanInput();
            this.percentDeadbandLabel = new System.Windows.Forms.Label();
            this.percentDeadbandInput = new BriviNex.BaseLib.Forms.Common.PercentInput();
            this.toolTip1 = new BriviNex.BaseLib.Forms.Common.ToolTip2(this.components);
            this.panel1 = new System.Windows.Forms.Panel();
            this.requestedUpdateRateGroupBox.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.requestedUpdateRateInput)).BeginInit();
            this.SuspendLayout();
            //
            // requestedUpdateRateGroupBox
            //
            this.requestedUpdateRateGroupBox.Controls.Add(this.requestedUpdateRateInput);
            resources.ApplyResources(this.requestedUpdateRateGroupBox, "requestedUpdateRateGroupBox");
            this.requestedUpdateRateGroupBox.Name = "requestedUpdateRateGroupBox";
            this.requestedUpdateRateGroupBox.TabStop = false;
            //
            // requestedUpdateRateInput
            //
            this.requestedUpdateRateInput.AllowDisabling = true;
            resources.ApplyResources(this.requestedUpdateRateInput, "requestedUpdateRateInput");
            this.requestedUpdateRateInput.DoubleValue = 1D;
            this.requestedUpdateRateInput.LastUnitDecimalPlaces = 0;
            this.requestedUpdateRateInput.Name = "requestedUpdateRateInput";
            this.requestedUpdateRateInput.TextBoxesToDisplay = BriviNex.BaseLib.Time.TimeUnits.Seconds;
            this.toolTip1.SetToolTip(this.requestedUpdateRateInput, resources.GetString("requestedUpdateRateInput.ToolTip"));
            //
            // percentDeadbandLabel
            //
            resources.ApplyResources(this.percentDeadbandLabel, "percentDeadbandLabel");
            this.percentDeadbandLabel.Name = "percentDeadbandLabel";
            //
            // percentDeadbandInput
            //
            this.percentDeadbandInput.BackColor = System.Drawing.SystemColors.ControlLightLight;
            resources.ApplyResources(this.percentDeadbandInput, "percentDeadbandInput");
            this.percentDeadbandInput.Name = "percentDeadbandInput";
            this.toolTip1.SetToolTip(this.percentDeadbandInput, resources.GetString("percentDeadbandInput.ToolTip"));
            this.percentDeadbandInput.Value = 0F;
            //
            // panel1
            //
            resources.ApplyResources(this.panel1, "panel1");
            this.panel1.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(154)))), ((int)(((byte)(213)))), ((int)(((byte)(0)))));
            this.panel1.Name = "panel1";
            //
            // DAItemPointSubscribeParametersControl
            //
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.panel1);
            this.Controls.Add(this.percentDeadbandLabel);
            this.Controls.Add(this.percentDeadbandInput);
            this.Controls.Add(this.requestedUpdateRateGroupBox);
            this.Name = "DAItemPointSubscribeParametersControl";
            this.requestedUpdateRateGroupBox.ResumeLayout(false);
            this.requestedUpdateRateGroupBox.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.requestedUpdateRateInput)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }


        [NotNull] private BriviNex.BaseLib.Forms.Common.ToolTip2 toolTip1;
        [NotNull] private System.Windows.Forms.GroupBox requestedUpdateRateGroupBox;
        /// <summary>
        /// Internal so that the owning form can read and write the value. It starts with only a
        /// seconds box, no decimal places, and DoubleValue of 1.
        /// </summary>
        [NotNull] internal BriviNex.BaseLib.Forms.Common.TimeSpanInput requestedUpdateRateInput;
        [NotNull] private System.Windows.Forms.Label percentDeadbandLabel;
        /// <summary>
        /// Internal like the rate input; its initial Value is 0.
        /// </summary>
        [NotNull] internal BriviNex.BaseLib.Forms.Common.PercentInput percentDeadbandInput;
        private System.Windows.Forms.Panel panel1;

        #endregion
    }
}
