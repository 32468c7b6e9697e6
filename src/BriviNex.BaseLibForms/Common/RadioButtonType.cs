namespace BriviNex.BaseLib.Forms.Common
{
    using System.Runtime.InteropServices;  // For ComVisible

    /// <summary>
    /// Members take implicit values 0 to 3 in declaration order, so reordering them changes their
    /// numbers; COM clients never see this enum.
    /// </summary>
    [ComVisible(false)]
    public enum RadioButtonType
    {
        /// <summary>
        /// Appearance of a standard radio button.
        /// </summary>
        RadioButton,

        /// <summary>
        /// Appearance of a push button without caption.
        /// </summary>
        PushButton,

        /// <summary>
        /// Appearance of a push button with caption.
        /// </summary>
        PushButtonWithLabel,

        /// <summary>
        /// Appearance of a standard radio button with description.
        /// </summary>
        RadioButtonWithDescription,
    }
}
