using System.CodeDom.Compiler;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Diagnostics.Contracts;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using JetBrains.Annotations;
using BriviNex.BaseLib.Diagnostics.Contracts;
using BriviNex.BaseLib.Testing;

namespace BriviNex.BaseLib.Collections.Generic
{
    /// <summary>
    /// Compares objects for reference equality. Simply accesses RuntimeHelpers.GetHashCode.
    /// </summary>
    [ComVisible(false)]
    [Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=" +
        "5.50.405.1" + ", Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    public class ReferenceEqualityComparer<T> : IEqualityComparer<T>
    {
        [NotNull]
        [SuppressMessage("Microsoft.Security", "CA2104:DoNotDeclareReadOnlyMutableReferenceTypes")]
        [SuppressMessage("Microsoft.Design", "CA1000:DoNotDeclareStaticMembersOnGenericTypes")]
        [SuppressMessage("BriviNex.Contracts", "CX5103:FieldNotNullInvariant")]
        public static readonly ReferenceEqualityComparer<T> Instance = new ReferenceEqualityComparer<T>();

        /// <summary>
        /// The constructor is private, so Instance is the only way to get this comparer.
        /// </summary>
        private ReferenceEqualityComparer()
        {
        }

        [ContractInvariantMethod]
        [UsedImplicitly]
        private static void ClassInvariant()
        {
        }

        /// <summary>
        /// Determines whether the specified objects are equal.
        /// </summary>
        /// <returns>
        /// true if the specified objects are equal; otherwise, false.
        /// </returns>
        public bool Equals([CanBeNull] T x, [CanBeNull] T y)
        {
            // Two nulls are equal. When T is a value type, each argument is boxed separately, so
            // this returns false even for equal values.
            return ReferenceEquals(x, y);
        }

        /// <summary>
        /// Returns a hash code for the specified object.
        /// </summary>
        [SuppressMessage("BriviNex.Contracts", "CX5100:ArgumentNotNullRequires", MessageId = "0#")]
        public int GetHashCode([NotNull] T obj)
        {
            PublicNoContract.RequiresNotNull(obj, nameof(obj));
            // This uses the runtime's identity hash and ignores any overridden GetHashCode, which
            // keeps it consistent with ReferenceEquals. Objects with equal content do not get
            // equal hashes from this.
            return RuntimeHelpers.GetHashCode(obj);
        }
    }
}
