using System;
using System.Collections;
using System.Diagnostics.Contracts;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.InteropServices;
using JetBrains.Annotations;
using BriviNex.BaseLib.Diagnostics.Contracts;
using BriviNex.BaseLib.Testing;

// ReSharper disable once CheckNamespace
namespace BriviNex.BaseLib.Collections.Portable
{
    // Platform-independent version of System.Collections.ArrayList
    /// <summary>
    /// Extends System.Collections.ArrayList with ICloneable support.
    /// </summary>
    /// <remarks>
    /// This type is necessary to achieve 100% testability of all classes that contain ArrayList properties
    /// in DataAccess and Configuration namespaces. This can be removed at version 3.0 (i.e. merged into *2 types).
    /// </remarks>
    [SuppressMessage("Microsoft.Design", "CA1039:ListsAreStronglyTyped")]
    [SuppressMessage("Microsoft.Naming", "CA1710:IdentifiersShouldHaveCorrectSuffix")]
    [SuppressMessage("Microsoft.Design", "CA1035:ICollectionImplementationsHaveStronglyTypedMembers")]
    [ComVisible(false)]
    [CLSCompliant(true)]
    [Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [Tester("BriviNex.UnitTestLib.Testers.ICloneableTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    public class ArrayList2 : ArrayList
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="ArrayList2" /> class.
        /// </summary>
        public ArrayList2() { }

        /// <summary>
        /// Initializes a new instance of the <see cref="ArrayList2" /> class.
        /// </summary>
        /// <param name="capacity">The number of elements that the new list can initially store.</param>
        public ArrayList2(int capacity) : base(capacity)
        {
            // Negative capacities are rejected, matching the range that ArrayList accepts.
            Contract.Requires<ArgumentOutOfRangeException>(capacity >= 0, "capacity");
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="ArrayList2" /> class.
        /// </summary>
        /// <param name="c">The collection whose elements are copied to the new list.</param>
        [SuppressMessage("Microsoft.Naming", "CA1704:IdentifiersShouldBeSpelledCorrectly", MessageId = "c")]
        public ArrayList2([NotNull] ICollection c) : base(c)
        {
            // Copies the elements of c; the elements themselves are shared, not copied.
            ContractUtils.RequiresNotNull(c, nameof(c));
        }

        /// <summary>
        /// Creates a shallow copy of the <see cref="ArrayList" />.
        /// </summary>
        /// <returns>
        /// A shallow copy of the <see cref="ArrayList" />.
        /// </returns>
        public override object Clone()
        {
            // Overridden so that the clone is an ArrayList2 rather than a plain ArrayList. This
            // means cloning keeps the Clone override. The copy is shallow.
            return new ArrayList2(this);
        }
    }
}
