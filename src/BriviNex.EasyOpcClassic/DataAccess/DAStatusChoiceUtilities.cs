namespace BriviNex.EasyOpc.DataAccess
{
    #region Helper

    /// <summary>
    /// Provides utility methods for <see cref="DAStatusChoice"/> enum type.
    /// </summary>
    /// <remarks>
    ///   <para>
    ///     This class is marked <c>ComVisible(false)</c> since only an enum value is passed from and to COM.
    ///   </para>
    /// </remarks>
    [System.Runtime.InteropServices.ComVisible(false)]
    public static class DAStatusChoiceUtilities
    {
        /// <summary>
        ///   Converts an int value to a <see cref="DAStatusChoice"/> enumeration value.
        /// </summary>
        /// <param name="value">
        ///   The int value.
        /// </param>
        /// <returns>
        ///   The <see cref="DAStatusChoice"/> enumeration value.
        /// </returns>
        public static DAStatusChoice FromInt32(int value)
        {
            // The cast performs no range check; callers pass either the six-bit status field (0 to
            // 63) or a value built from quality and substatus.
            return (DAStatusChoice) value;
        }
    }

    #endregion // Helper
}
