using System;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.InteropServices;
using System.Xml;
using JetBrains.Annotations;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Extensions;
using NotNullAttribute = JetBrains.Annotations.NotNullAttribute;


namespace BriviNex.BaseLib.Xml.Utilities
{
    /// <summary>
    /// Contains utilities related to the <see cref="System.Xml.XmlConvert"/> class.
    /// </summary>
    [ComVisible(false)]
    public static class XmlConvertUtilities
    {
        #region Public methods - other
        /// <summary>
        /// Tries to convert the specified string to a <see cref="System.DateTime"/>.
        /// </summary>
        /// <param name="s">A string.</param>
        /// <param name="dateTimeOption">The mode used during serialization.</param>
        /// <param name="dateTime">When this method returns, contains the date and time value of the converted string.</param>
        /// <returns>
        /// When the method fails, contains an exception object representing the failure,
        /// Otherwise, returns <c>null</c>.
        /// </returns>
        [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods")]
        [CanBeNull]
        public static Exception TryToDateTime(
            [NotNull] string s, XmlDateTimeSerializationMode dateTimeOption, out DateTime dateTime)
        {
            Always.RequiresNotNull(s, nameof(s));

            // The out value must be assigned on every path. Callers get default(DateTime) when the
            // conversion fails.
            dateTime = default(DateTime);
            try
            {
                // Only FormatException becomes a return value; any other exception type
                // propagates.
                dateTime = XmlConvert.ToDateTime(s, dateTimeOption);
            }
            catch (FormatException exception)
            {
                return exception;
            }

            // Null means success.
            return null;
        }
        #endregion
    }
}
