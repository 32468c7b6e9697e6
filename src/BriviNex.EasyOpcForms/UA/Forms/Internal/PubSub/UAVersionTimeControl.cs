using System;
using System.ComponentModel;
using System.Globalization;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using JetBrains.Annotations;
using BriviNex.BaseLib.Annotations;
using BriviNex.EasyOpc.UA.Utilities.Internal;

namespace BriviNex.EasyOpc.UA.Forms.Internal.PubSub
{
    /// <summary>
    /// An input for an OPC UA version time (an unsigned 32-bit number of seconds since 2000-01-01 UTC), showing the
    /// time it stands for beside it.
    /// </summary>
    [ComVisible(false)]
    [Designable(false)]
    [ToolboxItem(false)]
    public class UAVersionTimeControl : UserControl
    {
        public UAVersionTimeControl()
        {
            InitializeComponent();
            RefreshDateTime();
        }

        /// <summary>
        /// Gets or sets the version time.
        /// </summary>
        [DefaultValue(0L)]
        public long Value
        {
            get => (long)versionTimeNumericUpDown.Value;
            set => versionTimeNumericUpDown.Value = value;
        }

        private void RefreshDateTime()
        {
            long value = Value;
            dateTimeLabel.Text = value == 0 ? "(none)" : UAVersionTimeUtilities.ToDateTime(value).ToString(CultureInfo.CurrentCulture) + " UTC";
        }

        private void InitializeComponent()
        {
            versionTimeNumericUpDown = new NumericUpDown
            {
                Location = new System.Drawing.Point(0, 0), Maximum = UInt32.MaxValue, Name = "versionTimeNumericUpDown",
                Size = new System.Drawing.Size(100, 20), TabIndex = 0
            };
            versionTimeNumericUpDown.ValueChanged += (sender, e) => RefreshDateTime();
            dateTimeLabel = new Label { AutoSize = true, Location = new System.Drawing.Point(106, 3), Name = "dateTimeLabel", TabIndex = 1 };
            SuspendLayout();
            Controls.Add(versionTimeNumericUpDown);
            Controls.Add(dateTimeLabel);
            Name = "UAVersionTimeControl";
            Size = new System.Drawing.Size(328, 23);
            ResumeLayout(false);
            PerformLayout();
        }

        [NotNull]
        private NumericUpDown versionTimeNumericUpDown;

        [NotNull]
        private Label dateTimeLabel;
    }
}
