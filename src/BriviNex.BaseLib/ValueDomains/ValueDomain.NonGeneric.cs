using JetBrains.Annotations;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Diagnostics;

namespace BriviNex.BaseLib.ValueDomains
{
    /// <summary>
    /// Base class for representing a value domain.
    /// </summary>
    [System.CLSCompliant(true)]
    [System.Runtime.InteropServices.ComVisible(false)]
    [ExceptionContractAnnotation(true)]
    [ExceptionContractVerification(true)]
    public class ValueDomain
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="ValueDomain"/> class.
        /// </summary>
        /// <param name="dataType">
        /// Data type.
        /// </param>
        [Throws(typeof(System.ArgumentNullException))]
        protected ValueDomain([NotNull] System.Type dataType)
        {
            // Contract
            Always.RequiresNotNull(dataType, nameof(dataType));

            // Fixed for the life of the instance; the generic subclass passes typeof(TData), so
            // the object-based check accepts TData and its subtypes.
            DataType = dataType;
        }

        /// <summary>
        /// Gets the data type.
        /// </summary>
        /// <value>
        /// The data type.
        /// </value>
        [NotNull]
        [ThrowsNothing]
        public System.Type DataType { get; }

        /// <summary>
        /// Determines whether the given value is a permissible value within the value domain.
        /// </summary>
        /// <param name="value">
        /// The data value to check.
        /// </param>
        /// <returns>
        /// <b>true</b> if the <i>value</i> is a permissible value within the value domain.
        /// <b>false</b> otherwise.
        /// </returns>
        /// <exception cref="System.ArgumentNullException">
        /// <i>value</i> is <b>null</b>.
        /// </exception>
        /// <exception cref="System.InvalidOperationException">
        /// <i>value</i> is not of a kind that the value domain accepts. This is record/type independent.
        /// </exception>
        [Throws(typeof(System.ArgumentNullException))]
        [Throws(typeof(System.InvalidOperationException))]
        public virtual bool IsPermissibleValue([NotNull] object value)
        {
            // Contract
            Always.RequiresNotNull(value, nameof(value));
            // IsInstanceOfType is false for any value not assignable to DataType; for example,
            // with DataType string, passing the integer 5 fails here instead of returning false.
            Always.RequiresState(DataType.IsInstanceOfType(value));

            // The base domain permits every non-null value of the right type; subclasses narrow it
            // by overriding.
            return true;
        }
    }
}
