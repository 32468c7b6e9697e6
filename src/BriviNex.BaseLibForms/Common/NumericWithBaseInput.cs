/*
 * A user control that pairs a numeric up/down box with a number-base toggle button. Maximum,
 * Minimum and Value are passed straight through to the inner up/down, and the button's Hexadecimal
 * flag is copied onto the up/down whenever it changes. The inner ValueChanged is raised again as
 * this control's own ValueChanged.
 */
using System;
using System.ComponentModel;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using JetBrains.Annotations;

using BriviNex.BaseLib.Forms.Extensions;
using BriviNex.BaseLib.Forms.Krypton.Toolkit;
using BriviNex.BaseLib.Testing;

namespace BriviNex.BaseLib.Forms.Common
{
    /// <summary>
    /// Numeric up/down with base input button
    /// </summary>
    [ComVisible(false)]
    [Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [Tester("BriviNex.UnitTestLib.Testers.DefaultValueDataMemberTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [ToolboxItem(false)]
    public class NumericWithBaseInput : UserControl
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="NumericWithBaseInput" /> class.
        /// </summary>
        public NumericWithBaseInput()
        {
            InitializeComponent();
            // This runs after InitializeComponent because the button and up/down fields are only
            // created there; calling KeepHeightOf earlier would pass null controls.
            numberBaseButton1.KeepHeightOf(
                numericUpDown1);
            this.KeepHeightOf(numericUpDown1);
        }

        /// <summary>
        /// Gets or sets the maximum value.
        /// </summary>
        /// <value>
        /// The maximum value.
        /// </value>
        [DefaultValue(typeof(decimal), "100")]
        public decimal Maximum
        {
            // The value is forwarded to the inner control with no check here, so the range rules
            // are those of the inner up/down.
            set => numericUpDown1.Maximum = value;
            get => numericUpDown1.Maximum;
        }

        /// <summary>
        /// Gets or sets the minimum value.
        /// </summary>
        /// <value>
        /// The minimum value.
        /// </value>
        [DefaultValue(typeof(decimal), "0")]
        public decimal Minimum
        {
            set => numericUpDown1.Minimum = value;
            get => numericUpDown1.Minimum;
        }

        /// <summary>
        /// Gets or sets the value.
        /// </summary>
        /// <value>
        /// The value.
        /// </value>
        public decimal Value
        {
            set => numericUpDown1.Value = value;
            get => numericUpDown1.Value;
        }

        /// <summary>
        /// Gets or sets a value indicating whether [show up down].
        /// </summary>
        /// <value>
        ///   <see langword="true"/> if [show up down]; otherwise, <see langword="false"/>.
        /// </value>
        [DefaultValue(true)]
        public bool ShowUpDown
        {
            // This uses the inner up/down's first child control and stores no flag of its own, so
            // the getter reports whatever visibility that child currently has.
            set => numericUpDown1.Controls[0].Visible = value;
            get => numericUpDown1.Controls[0].Visible;
        }

        /// <summary>
        /// Occurs when the value has changed
        /// </summary>
        [field: NonSerialized]
        public event EventHandler ValueChanged;

        private void numberBaseButton1_HexadecimalChanged([NotNull] object sender, [NotNull] EventArgs e)
        {
            // The button's flag is copied on each change, so both controls stay in the same state;
            // Value itself is not touched here.
            numericUpDown1.Hexadecimal = numberBaseButton1.Hexadecimal;
        }

        private void numericUpDown1_ValueChanged([NotNull] object sender, [NotNull] EventArgs e)
        {
            // Re-raised so that subscribers see this composite control as the sender rather than
            // the inner up/down.
            OnValueChanged();
        }

        private void OnValueChanged()
        {
            // The null-conditional call means nothing happens when no handler is attached.
            ValueChanged?.Invoke(this, EventArgs.Empty);
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // Nothing shown assigns components, so it can be null; the child controls are disposed
            // by the base class through the Controls collection.
            if (disposing && components != null)
            {
                components.Dispose();
            }

            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        ///  Required method for Designer support - do not modify
        ///  the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.distancePanel = new System.Windows.Forms.Panel();
            this.numericUpDown1 = new BriviNex.BaseLib.Forms.Krypton.Toolkit.KryptonNumericUpDown();
            this.numberBaseButton1 = new BriviNex.BaseLib.Forms.Common.NumberBaseButton();
            this.SuspendLayout();
            // 
            // distancePanel
            // 
            this.distancePanel.Dock = System.Windows.Forms.DockStyle.Left;
            this.distancePanel.Location = new System.Drawing.Point(36, 0);
            this.distancePanel.Name = "distancePanel";
            this.distancePanel.Size = new System.Drawing.Size(2, 22);
            this.distancePanel.TabIndex = 2;
            // 
            // numericUpDown1
            // 
            this.numericUpDown1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.numericUpDown1.Location = new System.Drawing.Point(38, 0);
            this.numericUpDown1.MinimumSize = new System.Drawing.Size(40, 0);
            this.numericUpDown1.Name = "numericUpDown1";
            this.numericUpDown1.Size = new System.Drawing.Size(211, 22);
            this.numericUpDown1.TabIndex = 2;
            this.numericUpDown1.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.numericUpDown1.ValueChanged += new System.EventHandler(this.numericUpDown1_ValueChanged);
            // 
            // numberBaseButton1
            // 
            this.numberBaseButton1.AutoSize = true;
            this.numberBaseButton1.Dock = System.Windows.Forms.DockStyle.Left;
            this.numberBaseButton1.Hexadecimal = false;
            this.numberBaseButton1.Location = new System.Drawing.Point(0, 0);
            this.numberBaseButton1.Margin = new System.Windows.Forms.Padding(0);
            this.numberBaseButton1.MaximumSize = new System.Drawing.Size(36, 0);
            this.numberBaseButton1.MinimumSize = new System.Drawing.Size(36, 0);
            this.numberBaseButton1.Name = "numberBaseButton1";
            this.numberBaseButton1.Size = new System.Drawing.Size(36, 22);
            this.numberBaseButton1.TabIndex = 1;
            this.numberBaseButton1.HexadecimalChanged += new System.EventHandler(this.numberBaseButton1_HexadecimalChanged);
            // 
            // NumericWithBaseInput
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.numericUpDown1);
            this.Controls.Add(this.distancePanel);
            this.Controls.Add(this.numberBaseButton1);
            this.MinimumSize = new System.Drawing.Size(53, 22);
            this.Name = "NumericWithBaseInput";
            this.Size = new System.Drawing.Size(249, 22);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

        private System.ComponentModel.IContainer components;
        [NotNull] private NumberBaseButton numberBaseButton1;
        [NotNull] private KryptonNumericUpDown numericUpDown1;
        /// <summary>
        /// A 2-pixel-wide spacer docked left, at x=36 just after the 36-pixel button, so the
        /// up/down that fills the rest starts at x=38.
        /// </summary>
        [NotNull] private System.Windows.Forms.Panel distancePanel;
    }
}
