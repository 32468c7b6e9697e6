using System;
using System.ComponentModel;
using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace BriviNex.BaseLib.Forms.Common
{
    /// <summary>
    /// A text box for entering a <see cref="Guid"/>.
    /// </summary>
    [ComVisible(false)]
    [ToolboxItem(false)]
    public class GuidInput : TextBox
    {
        /// <summary>
        /// Gets or sets the GUID; text that is not a GUID reads as <see cref="Guid.Empty"/>.
        /// </summary>
        public Guid Value
        {
            get => Guid.TryParse(Text, out var guid) ? guid : Guid.Empty;
            set => Text = value.ToString();
        }
    }
}
