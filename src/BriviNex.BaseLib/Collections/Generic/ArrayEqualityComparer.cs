/*
 * Compares arrays element by element through one shared Instance per element type: two arrays
 * match when both are null, or when both hold equal items in the same order, and the hash code is
 * built from the elements.
 */
using System.CodeDom.Compiler;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Diagnostics.Contracts;
using System.Linq;
using System.Runtime.InteropServices;
using JetBrains.Annotations;
using BriviNex.BaseLib.Diagnostics.Contracts;
using BriviNex.BaseLib.Testing;

namespace BriviNex.BaseLib.Collections.Generic
{
    /// <summary>
    /// Compares arrays for value equality. Arrays are equal when they have the same number of elements,
    /// and elements at corresponding indices are equal by the type default equality comparer.
    /// </summary>
    [ComVisible(false)]
    [Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=" +
        "5.50.405.1" + ", Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    public class ArrayEqualityComparer<T> : IEqualityComparer<T[]>
    {
        [NotNull]
        [SuppressMessage("Microsoft.Security", "CA2104:DoNotDeclareReadOnlyMutableReferenceTypes")]
        [SuppressMessage("Microsoft.Design", "CA1000:DoNotDeclareStaticMembersOnGenericTypes")]
        [SuppressMessage("BriviNex.Contracts", "CX5103:FieldNotNullInvariant")]
        public static readonly ArrayEqualityComparer<T> Instance = new ArrayEqualityComparer<T>();

        /// <summary>
        /// The private constructor makes Instance the only way to get a comparer from outside the
        /// class.
        /// </summary>
        private ArrayEqualityComparer()
        {
        }

        [ContractInvariantMethod]
        [UsedImplicitly]
        private static void ClassInvariant()
        {
        }

        #region IEqualityComparer<TKey> Interface Implementation

        public bool Equals([CanBeNull] T[] x, [CanBeNull] T[] y)
        {
            // When either side is null, the result is true only if both are null; this keeps null
            // away from SequenceEqual, which throws on it.
            if ((x == null) || (y == null))
                return (x == y);
            // SequenceEqual uses EqualityComparer<T>.Default, so {1, 2} equals {1, 2} but not {2,
            // 1} or {1, 2, 3}; two empty arrays are equal.
            return Enumerable.SequenceEqual(x, y);
        }

        [SuppressMessage("BriviNex.Contracts", "CX5100:ArgumentNotNullRequires", MessageId = "0#")]
        public int GetHashCode([NotNull] T[] obj)
        {
            PublicNoContract.RequiresNotNull(obj, nameof(obj));
            return IEnumerableExtension.HashCodeOfElements(obj);
        }

        #endregion
    }
}
