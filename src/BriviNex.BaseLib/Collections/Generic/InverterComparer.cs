using System.CodeDom.Compiler;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Diagnostics.Contracts;
using System.Runtime.InteropServices;
using JetBrains.Annotations;
using BriviNex.BaseLib.Diagnostics.Contracts;

namespace BriviNex.BaseLib.Collections.Generic
{
    /// <summary>
    /// A comparer that inverts the outcome of a given (base) comparer.
    /// </summary>
    /// <remarks>
    /// <para>This class is not synchronized (thread-safe).</para>
    /// </remarks>
    [ComVisible(false)]
    [SuppressMessage("ReSharper", "AutoPropertyCanBeMadeGetOnly.Local")]
    public partial class InverterComparer<T> : IComparer<T>
    {
        /// <summary>
        /// Creates a new instance of the InverterComparer.
        /// </summary>
        public InverterComparer([NotNull] IComparer<T> baseComparer)
        {
            // Rejecting null here makes the invariant below hold from construction on. The setter
            // is private, so callers cannot replace the base comparer later.
            ContractUtils.RequiresNotNull(baseComparer, nameof(baseComparer));
            BaseComparer = baseComparer;
        }

        /// <summary>
        /// Base comparer. Used internally.
        /// </summary>
        [NotNull]
        public IComparer<T> BaseComparer { get; private set; }

        /// <summary>
        /// Compares two objects in the order opposite to that of the <see cref="BaseComparer"/>.
        /// </summary>
        public int Compare(T x, T y)
        {
            // The arguments are swapped rather than the result negated, which would overflow for
            // int.MinValue.
            return BaseComparer.Compare(y, x);
        }

        [ContractInvariantMethod]
        [UsedImplicitly]
        private void ObjectInvariant()
        {
            Contract.Invariant(BaseComparer != null);
        }
    }
}
