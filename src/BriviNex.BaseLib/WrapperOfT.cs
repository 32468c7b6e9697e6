using JetBrains.Annotations;

namespace BriviNex.BaseLib
{
    /// <summary>
    /// The class <see cref="Wrapper&lt;T&gt;"/> implements a minimal hash-comparable reference wrapper.
    /// </summary>
    [System.CLSCompliant(true)]
    [System.Runtime.InteropServices.ComVisible(false)]
    public class Wrapper<T>
    {
        /// <summary>
        /// Constructor.
        /// </summary>
        public Wrapper([CanBeNull]T wrapped)
        {
            Wrapped = wrapped;
        }

        /// <summary>
        /// The setter is public. Changing the wrapped value while the wrapper is a dictionary key
        /// or set member changes its hash.
        /// </summary>
        [CanBeNull]
        public T Wrapped { get; set; }

        /// <summary>
        /// Determines whether the specified object is equal to the current object.
        /// </summary>
        /// <param name="obj">The object to compare with the current object.</param>
        /// <returns><c>true</c> if the specified object is equal to the current object; otherwise, <c>false</c>.</returns>
        public override bool Equals([CanBeNull]object obj)
        {
            // A wrapper argument is compared by its wrapped value. A null wrapped value equals only
            // a null argument. Otherwise the wrapped value's own Equals is called with that value.
            var other = obj as Wrapper<T>;
            if (other != null)
            {
                obj = other.Wrapped;
            }

            if (Wrapped == null)
            {
                return (obj == null);
            }

            return Wrapped.Equals(obj);
        }

        /// <summary>
        /// Serves as a hash function for a particular type.
        /// </summary>
        public override int GetHashCode()
        {
            // ReSharper disable once ConvertIfStatementToReturnStatement
            if (Wrapped != null)
            {
                return Wrapped.GetHashCode();
            }

            // A null wrapped value hashes to 0, matching the null case in Equals.
            return 0;
        }

        /// <summary>
        /// Returns a string that represents the current object.
        /// </summary>
        /// <returns>A string that represents the current object.</returns>
        public override string ToString()
        {
            // A null wrapped value formats as "<>".
            var result = string.Format(System.Globalization.CultureInfo.InvariantCulture, "<{0}>", Wrapped);
            System.Diagnostics.Contracts.Contract.Ensures(result != null);
            return result;
        }
    }
}
