namespace BriviNex.EasyOpc.DataAccess
{
    #region Helper

    /// <summary>
    /// Provides utility methods for <see cref="DAQualities"/> enum type.
    /// </summary>
    /// <remarks>
    ///   <para>
    ///     This class is marked <c>ComVisible(false)</c> since only an enum value is passed from and to COM.
    ///   </para>
    /// </remarks>
    [System.Runtime.InteropServices.ComVisible(false)]
    public static class DAQualitiesUtilities
    {
        /// <summary>
        ///   Converts an int value to a <see cref="DAQualities"/> value.
        /// </summary>
        /// <param name="value">
        ///   The int value.
        /// </param>
        /// <returns>
        ///   The <see cref="DAQualities"/> value.
        /// </returns>
        public static DAQualities FromInt32(int value)
        {
            // The cast performs no range check, so any int, including values above 65535 or
            // negative ones, becomes a DAQualities value unchanged.
            return (DAQualities) value;
        }
    }

    #endregion // Helper
}
