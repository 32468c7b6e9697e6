using JetBrains.Annotations;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Diagnostics;

namespace BriviNex.BaseLib.ValueDomains
{
    /// <summary>
    /// Represents a non-discrete value domain, i.e. a set (countable or not) of permissible values of given data type.
    /// </summary>
    [System.CLSCompliant(true)]
    [System.Runtime.InteropServices.ComVisible(false)]
    [ExceptionContractAnnotation(true)]
    [ExceptionContractVerification(true)]
    public abstract class ValueDomain<TData> : ValueDomain
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="ValueDomain{TData}"/> class.
        /// </summary>
        [ThrowsNothing]
        protected ValueDomain()
            : base(typeof(TData))
        {
        }

        /// <summary>
        /// Determines whether the given value is a permissible value within the value domain.
        /// </summary>
        /// <param name="value">
        /// The data value to check.
        /// </param>
        /// <returns>
        /// <b>true</b> if the <i>value</i> is a permissible value within the value domain;
        /// <b>false</b> otherwise.
        /// </returns>
        /// <exception cref="System.ArgumentNullException">
        /// <i>value</i> is <b>null</b>
        /// </exception>
        /// <exception cref="System.InvalidOperationException">
        /// <i>value</i> is not of kind that the value domain accepts. This is record/type independent.
        /// </exception>
        [Throws(typeof(System.ArgumentNullException))]
        [Throws(typeof(System.InvalidOperationException))]
        public sealed override bool IsPermissibleValue(object value)
        {
            // Contract
            Always.RequiresNotNull(value, nameof(value));
            // Rejects values whose runtime type is not DataType or derived from it, with an
            // invalid-operation error rather than an argument error; this is what makes the cast
            // below safe.
            Always.RequiresState(DataType.IsInstanceOfType(value));

            // Dispatches to the typed overload, so derived classes override that one instead; this
            // override is sealed to keep the type check and the null check in front of it.
            return IsPermissibleValue((TData)value);
        }

        /// <summary>
        /// Determines whether the given value is permissible.
        /// </summary>
        /// <param name="value">
        /// The data value to check.
        /// </param>
        /// <returns>
        /// <b>true</b> if <i>value</i> is a permissible value within the value domain;
        /// <b>false</b> otherwise.
        /// </returns>
        /// <exception cref="System.ArgumentNullException">
        /// <i>value</i> is <b>null</b>
        /// </exception>
        [Throws(typeof(System.ArgumentNullException))]
        public virtual bool IsPermissibleValue([NotNull] TData value)
        {
            // Contract
            Always.RequiresNotNull(value, nameof(value));

            // Return
            return true;
        }
    }
}
