namespace BriviNex.EasyOpc.DataAccess
{
    #region Helper

    /// <summary>
    /// Provides utility methods for <see cref="DAQualityChoice"/> enum type.
    /// </summary>
    /// <remarks>
    ///   <para>
    ///     This class is marked <c>ComVisible(false)</c> since only an enum value is passed from and to COM.
    ///   </para>
    /// </remarks>
    [System.Runtime.InteropServices.ComVisible(false)]
    public static class DAQualityChoiceUtilities
    {
        /// <summary>
        ///   Converts an int value to a <see cref="DAQualityChoice"/> enumeration value.
        /// </summary>
        /// <param name="value">
        ///   The int value.
        /// </param>
        /// <returns>
        ///   The <see cref="DAQualityChoice"/> enumeration value.
        /// </returns>
        public static DAQualityChoice FromInt32(int value)
        {
            // The cast performs no range check; callers here pass only the two-bit quality field,
            // so values stay within 0 to 3.
            return (DAQualityChoice) value;
        }
    }

    #endregion // Helper
}
