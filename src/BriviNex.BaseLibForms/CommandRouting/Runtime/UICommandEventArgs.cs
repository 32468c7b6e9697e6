using System;
using System.Diagnostics;
using System.Globalization;
using System.Runtime.InteropServices;
using JetBrains.Annotations;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Testing;

namespace BriviNex.BaseLib.Forms.CommandRouting.Runtime
{
    /// <summary>
    /// Contains command information.
    /// </summary>
    [ComVisible(false)]
    [Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    public class UICommandEventArgs : EventArgs
    {
        /// <summary>
        /// Represents a <see cref="UICommandEventArgs"/> with no special properties.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [NotNull]
        public static readonly UICommandEventArgs Empty = new UICommandEventArgs();

        /// <summary>
        /// Constructor.
        /// </summary>
        public UICommandEventArgs()
        {
        }

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="data">Additional data, if needed by any component the command may
        /// encounter during its route (for example, a command handler), or a specific target.</param>
        public UICommandEventArgs([CanBeNull] object data)
        {
            // Data is only set here, so an instance, including the shared Empty, never changes
            // after construction.
            Data = data;
        }

        /// <summary>
        /// Equality operator.
        /// </summary>
        public static bool operator ==([CanBeNull] UICommandEventArgs left, [CanBeNull] UICommandEventArgs right)
        {
            // This calls the static object.Equals, not this operator, so there is no recursion.
            // Two nulls are equal, one null is not, and otherwise the Equals override decides.
            return Equals(left, right);
        }

        /// <summary>
        /// Inequality operator.
        /// </summary>
        public static bool operator !=([CanBeNull] UICommandEventArgs left, [CanBeNull] UICommandEventArgs right)
        {
            return !Equals(left, right);
        }

        /// <summary>
        /// Additional data, if needed by any component the command may
        /// encounter during its route (for example, a command handler), or a specific target.
        /// </summary>
        [CanBeNull]
        public object Data { get; }

        /// <summary>
        /// Determines whether the specified <see cref="System.Object"/>, is equal to this instance.
        /// </summary>
        /// <param name="obj">The object compared to this instance.</param>
        /// <returns>true if the specified <see cref="System.Object"/> is equal to this instance;
        /// otherwise, false.</returns>
        [MustUseReturnValue]
        public override bool Equals(object obj)
        {
            if (ReferenceEquals(null, obj))
                return false;
            if (ReferenceEquals(this, obj))
                return true;
            // The runtime types must match exactly, so a derived instance never equals a base one
            // with the same Data, and equality stays symmetric.
            if (obj.GetType() != GetType())
                return false;
            return Equals((UICommandEventArgs)obj);
        }

        /// <summary>
        /// Returns a hash code for this instance.
        /// </summary>
        /// <returns>A hash code for the instance, suitable for use in hashing algorithms and data structures
        /// like a hash table.
        /// </returns>
        [MustUseReturnValue]
        public override int GetHashCode()
        {
            // Only Data is hashed, matching what Equals compares; null Data gives 0.
            return Data?.GetHashCode() ?? 0;
        }

        /// <summary>
        /// Gets the additional data the command may have, if needed by any component the command may encounter
        /// during its route (for example, a command handler).
        /// </summary>
        /// <typeparam name="T">Type of the additional data.</typeparam>
        [CanBeNull]
        public T GetTypedData<T>()
        {
            // Throws InvalidCastException when Data is of another type. Null Data yields null for
            // a reference or nullable T, but throws NullReferenceException for a non-nullable
            // value type.
            return (T)Data;
        }

        /// <summary>
        /// Returns a string representation of the object, suitable for debugging.
        /// </summary>
        /// <returns>String representation of the object.</returns>
        [MustUseReturnValue]
        public override string ToString()
        {
            // Null Data prints as "Data = " with nothing after it.
            return string.Format(CultureInfo.CurrentCulture, "Data = {0}", Data);
        }

        /// <summary>
        /// Determines whether the specified <see cref="UICommandEventArgs"/> object is equal to this instance.
        /// </summary>
        /// <param name="other">A <see cref="UICommandEventArgs"/> object to compare with this instance.</param>
        protected bool Equals([NotNull] UICommandEventArgs other)
        {
            Always.RequiresNotNull(other, nameof(other));
            // Compares through Data's own Equals, so two separately boxed values such as 5 and 5
            // count as equal, not only the same reference.
            return Equals(Data, other.Data);
        }

        [UsedImplicitly]
        private static void ClassInvariant()
        {
        }
    }
}
