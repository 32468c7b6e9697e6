/*
 * Supplies an IEqualityComparer<T> that decides equality through ObjectUtilities.ValueEquals and
 * hashes with the object's own GetHashCode, shared as one Instance for each T.
 */
using System;
using System.CodeDom.Compiler;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.InteropServices;
using JetBrains.Annotations;
using BriviNex.BaseLib.Diagnostics.Contracts;
using BriviNex.BaseLib.Testing;
using BriviNex.BaseLib.Utilities;

namespace BriviNex.BaseLib.Collections.Generic
{
    /// <summary>
    /// Compares objects for value equality, using ObjectUtilities.ValueEquals().
    /// </summary>
    /// <seealso cref="BriviNex.BaseLib.Utilities.ObjectUtilities.ValueEquals(object, object)"/>
    [ComVisible(false)]
    [Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=" +
        "5.50.405.1" + ", Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    public class ValueEqualityComparer<T> : IEqualityComparer<T>
    {
        /// <summary>
        /// One comparer per closed type T; it holds no state, so the same object can serve every
        /// dictionary or set keyed by T.
        /// </summary>
        [NotNull]
        [SuppressMessage("Microsoft.Security", "CA2104:DoNotDeclareReadOnlyMutableReferenceTypes")]
        [SuppressMessage("Microsoft.Design", "CA1000:DoNotDeclareStaticMembersOnGenericTypes")]
        [SuppressMessage("BriviNex.Contracts", "CX5103:FieldNotNullInvariant")]
        public static readonly ValueEqualityComparer<T> Instance = new ValueEqualityComparer<T>();

        public bool Equals([CanBeNull] T x, [CanBeNull] T y)
        {
            return ObjectUtilities.ValueEquals(x, y);
        }

        [SuppressMessage("BriviNex.Contracts", "CX5100:ArgumentNotNullRequires", MessageId = "0#")]
        public int GetHashCode([NotNull] T obj)
        {
            PublicNoContract.RequiresNotNull(obj, nameof(obj));
            // The check above guards this call against a null obj; the result is whatever T's
            // GetHashCode override returns.
            return obj.GetHashCode();
        }
    }
}
