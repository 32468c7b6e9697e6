using System.ComponentModel;
using System.Runtime.InteropServices;

using JetBrains.Annotations;

namespace BriviNex.BaseLib.Forms.Internal
{
    /// <summary>
    /// An interface encompassing a control which is usable for presenting and editing a single value.
    /// </summary>
    [ComVisible(false)]
    public interface IValueControl
    {
        #region Properties

        /// <summary>
        /// Determines whether the interactive user of the control can only read the values.
        /// </summary>
        /// <value>
        /// <b>True</b> if the value is read-only, <b>false</b> if it is editable.
        /// </value>
        [Description("Determines whether the interactive user of the control can only read the values.")]
        [DisplayName("Is Read-Only")]
        bool IsReadOnly { get; set; }

        #endregion

        #region Methods

        /// <summary>
        /// Reads the value from the output property.
        /// </summary>
        /// <param name="value">
        /// A placeholder for the value which was read.
        /// </param>
        void GetValue([NotNull] object value);

        /// <summary>
        /// Writes a value to the input property.
        /// </summary>
        /// <param name="value">
        /// The value which was to be written.
        /// </param>
        void SetValue([NotNull] object value);

        #endregion
    }
}
