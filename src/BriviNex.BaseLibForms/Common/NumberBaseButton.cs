using System;
using System.ComponentModel;
using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace BriviNex.BaseLib.Forms.Common
{
    /// <summary>
    /// A button that switches the base in which a number is shown: decimal ("Dec") or hexadecimal ("Hex"). Each click
    /// toggles <see cref="Hexadecimal"/>.
    /// </summary>
    [ComVisible(false)]
    [ToolboxItem(false)]
    public class NumberBaseButton : Button
    {
        public NumberBaseButton()
        {
            UpdateText();
        }

        /// <summary>
        /// Gets or sets whether the number is shown in hexadecimal.
        /// </summary>
        [DefaultValue(false)]
        [Description("Whether the number is shown in hexadecimal.")]
        public bool Hexadecimal
        {
            get => _hexadecimal;
            set
            {
                if (value == _hexadecimal)
                    return;
                _hexadecimal = value;
                UpdateText();
                HexadecimalChanged?.Invoke(this, EventArgs.Empty);
            }
        }

        /// <summary>
        /// Occurs when <see cref="Hexadecimal"/> changes.
        /// </summary>
        public event EventHandler HexadecimalChanged;

        protected override void OnClick(EventArgs e)
        {
            Hexadecimal = !Hexadecimal;
            base.OnClick(e);
        }

        private void UpdateText()
        {
            Text = _hexadecimal ? "Hex" : "Dec";
        }

        private bool _hexadecimal;
    }
}
