using System;
using System.Diagnostics.Contracts;
using System.Globalization;

using BriviNex.BaseLib.Diagnostics.Contracts;

namespace BriviNex.BaseLib.Data
{
    /// <summary>
    /// Contract class for the <see cref="IDataConverter"/> interface.
    /// </summary>
    [ContractClassFor(typeof(IDataConverter))]
    internal abstract class IDataConverterContract : IDataConverter
    {
        #region IDataConverter Members
        /// <summary>
        /// Only culture is required; value, parameter and the result may all be null, since no
        /// Ensures is declared.
        /// </summary>
        public object Convert(
            object value,
            object parameter,
            CultureInfo culture)
        {
            ContractUtils.RequiresNotNull(culture, "culture");
            return default(object);
        }

        /// <summary>
        /// Converts a value. 
        /// </summary>
        /// <param name="value">The value that is produced by the binding target.</param>
        /// <param name="parameter">The converter parameter to use.</param>
        /// <param name="culture">The culture to use in the converter.</param>
        /// <returns>
        /// The the converted value.
        /// </returns>
        public object ConvertBack(
            object value,
            object parameter,
            CultureInfo culture)
        {
            // Same rule as Convert: a null culture breaks the contract, while a null value,
            // parameter or result is allowed.
            ContractUtils.RequiresNotNull(culture, "culture");
            return default(object);
        }
        #endregion
    }
}
