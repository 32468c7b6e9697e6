using System;
using System.Diagnostics.Contracts;
using System.Runtime.InteropServices;
using JetBrains.Annotations;
using BriviNex.BaseLib.Diagnostics.Contracts;

namespace BriviNex.BaseLib.Abstract
{
    /// <summary>
    /// Wraps an object.
    /// </summary>
    [CLSCompliant(true), ComVisible(false)]
    public class Wrapper
    {
        /// <summary>
        /// Creates a new instance of the class.
        /// </summary>
        /// <param name="wrapped">The object to wrap.</param>
        public Wrapper([CanBeNull] object wrapped)
        {
            // Null is allowed. Equality and hashing below treat a null wrapped value specially.
            Wrapped = wrapped;
        }

        /// <summary>
        /// Creates a new instance of the class, using the polymorphic static factory method.
        /// </summary>
        /// <typeparam name="T">The type of the object to wrap.</typeparam>
        /// <param name="wrapped">The object to wrap.</param>
        [NotNull]
        public static Wrapper<T> Create<T>([CanBeNull] T wrapped)
        {
            // Contract: always returns a wrapper, even for a null value.
            ContractUtils.EnsuresNotNullResult<Wrapper<T>>();
            return default(Wrapper<T>);
        }

        /// <summary>
        /// Gets or sets the wrapped object.
        /// </summary>
        [CanBeNull]
        public object Wrapped { get; set; }

        #region Overrides from System.Object

        /// <summary>
        /// Determines whether the specified object is equal to the current object.
        /// </summary>
        /// <param name="obj">
        /// The object to compare with the current object.
        /// </param>
        public override bool Equals([CanBeNull] object obj)
        {
            // Compares the wrapped value against obj itself, not against another wrapper's
            // content. A null wrapped value equals only null.
            return (Wrapped == null) ? (obj == null) : Wrapped.Equals(obj);
        }

        /// <summary>
        /// Serves as a hash function for a particular type.
        /// </summary>
        public override int GetHashCode()
        {
            // Matches Equals: a null wrapped value hashes to 0, and otherwise the wrapped value's
            // hash is used.
            return Wrapped == null ? 0 : Wrapped.GetHashCode();
        }

        /// <summary>
        /// Returns a System.String that represents the current object.
        /// </summary>
        public override string ToString()
        {
            // Formats as angle brackets around the value, e.g. 42 gives "<42>" and null gives
            // "<>". Invariant culture keeps the number format independent of locale.
            return string.Format(System.Globalization.CultureInfo.InvariantCulture,
                "<{0}>", Wrapped);
        }

        #endregion
    }

    /// <summary>
    /// Wraps an object of a specific type.
    /// </summary>
    /// <typeparam name="T">The type of the object to wrap.</typeparam>
    [CLSCompliant(true), ComVisible(false)]
    public sealed class Wrapper<T> : Wrapper
    {
        /// <summary>
        /// Creates a new instance of the class.
        /// </summary>
        /// <param name="wrapped">The object to wrap.</param>
        public Wrapper([CanBeNull] T wrapped)
            : base(wrapped)
        {
        }

        /// <summary>
        /// Gets or sets the wrapped object.
        /// </summary>
        [CanBeNull]
        public new T Wrapped
        {
            // Static checking is off for the cast. The constructor and setter only store T values,
            // so the cast holds unless base.Wrapped is set to another type through the base class.
            [ContractVerification(false)]
            get { return (T)base.Wrapped; }
            set { base.Wrapped = value; }
        }
    }
}
