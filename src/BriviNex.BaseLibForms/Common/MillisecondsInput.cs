using System;
using System.ComponentModel;
using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace BriviNex.BaseLib.Forms.Common
{
    /// <summary>
    /// A numeric input for a time in milliseconds; -1 stands for an infinite time.
    /// </summary>
    [ComVisible(false)]
    [ToolboxItem(false)]
    public class MillisecondsInput : NumericUpDown
    {
        /// <summary>
        /// Initializes a new instance of the class.
        /// </summary>
        public MillisecondsInput()
        {
            Minimum = -1;
            Maximum = Int32.MaxValue;
        }

        /// <summary>
        /// Gets or sets the number of milliseconds.
        /// </summary>
        public new double Value
        {
            get => (double)base.Value;
            set => base.Value = (decimal)value;
        }
    }
}
