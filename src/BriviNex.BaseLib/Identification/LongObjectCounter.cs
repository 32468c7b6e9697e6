using System;
using System.Diagnostics;
using System.Runtime.InteropServices;
using JetBrains.Annotations;
using BriviNex.BaseLib.Annotations;

namespace BriviNex.BaseLib.Identification
{
    /// <summary>
    /// A long identifier counter of objects with a specified lineage.
    /// </summary>
    /// <typeparam name="TLineage">The type of the lineage.</typeparam>
    /// <remarks><para>
    /// The type has a method <see cref="Next">Next</see> for generating new identifiers and
    /// a property <see cref="Current">Current</see> for examining the current identifier value.
    /// </para></remarks>
    [CLSCompliant(true)]
    [ComVisible(false)]
    [Designable(false)]
    public class LongObjectCounter<TLineage> : Object2
        where TLineage : struct, IFormattable
    {
        /// <summary>
        /// Occurrence identifier.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private LongObjectId<TLineage> _longObjectId;

        /// <summary>
        /// An object used for serializing multithreaded access.
        /// </summary>
        [NotNull]
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private readonly object _serialize = new object();

        /// <summary>
        /// Creates a new long identifier counter with the specified <paramref name="lineage">lineage</paramref>.
        /// </summary>
        public LongObjectCounter(TLineage lineage)
        {
            // The counter starts from a fresh identifier of the given lineage; the first call to
            // Next returns its successor, not this value.
            _longObjectId = LongObjectId<TLineage>.CreateNew(lineage);
        }

        /// <summary>
        /// Gets the Current identifier.
        /// </summary>
        public LongObjectId<TLineage> Current
        {
            get
            {
                // Reading under the same lock as Next means a caller never observes the field
                // while another thread is replacing it.
                lock (_serialize)
                {
                    return _longObjectId;
                }
            }
        }

        /// <summary>
        /// Generates the Next identifier.
        /// </summary>
        public LongObjectId<TLineage> Next()
        {
            lock (_serialize)
            {
                // Computing the successor and storing it must happen inside one lock; otherwise
                // two threads could both derive from the same value and receive duplicate
                // identifiers.
                var result = _longObjectId.Successor();
                _longObjectId = result;
                // The value returned is the one just stored, so right after this call Current
                // equals the result unless another thread has advanced it.
                return result;
            }
        }

        /// <summary>
        /// Returns a string representation of the object's value for debugging purposes.
        /// </summary>
        /// <returns>
        /// A string that represents the object's value for debugging purposes.
        /// </returns>
        public override string ToString()
        {
            // Goes through the Current property, so the read takes the lock as well.
            return $"Current: {Current}";
        }
    }
}
