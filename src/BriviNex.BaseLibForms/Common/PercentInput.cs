// The OPC UA monitoring and attribute point subscription editors and the OPC DA item point subscription editor (in
// BriviNex.EasyOpcForms) set and read a percent deadband through Value.
using System;
using System.ComponentModel;
using System.Runtime.InteropServices;
using System.Windows.Forms;

using BriviNex.BaseLib.Annotations;

namespace BriviNex.BaseLib.Forms.Common
{
    /// <summary>
    /// Represents a control for entering a percentage, from 0 to 100.
    /// </summary>
    [ComVisible(false)]
    [Designable, DisplayName("Percent Input"), ToolboxItem(false)]
    public class PercentInput : UserControl
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="PercentInput"/> class.
        /// </summary>
        public PercentInput()
        {
            _numericUpDown = new NumericUpDown { DecimalPlaces = 3, Minimum = 0, Maximum = 100, Dock = DockStyle.Fill };
            var label = new Label { Text = "%", AutoSize = true, Dock = DockStyle.Right };
            Controls.Add(_numericUpDown);
            Controls.Add(label);
            Height = _numericUpDown.PreferredHeight;
        }

        /// <summary>
        /// The percentage. The control takes values from 0 to 100; setting another value throws an
        /// <see cref="ArgumentOutOfRangeException"/>, and a larger or smaller value typed in is brought into that range.
        /// </summary>
        [DefaultValue(0f)]
        public float Value
        {
            get => (float)_numericUpDown.Value;
            set => _numericUpDown.Value = (decimal)value;
        }

        private readonly NumericUpDown _numericUpDown;
    }
}
