using System;
using System.Collections;
using System.Diagnostics.Contracts;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.InteropServices;
using System.Runtime.Serialization;
using JetBrains.Annotations;
using BriviNex.BaseLib.Diagnostics.Contracts;
using BriviNex.BaseLib.Testing;

// ReSharper disable once CheckNamespace
namespace BriviNex.BaseLib.Collections.Portable
{
    // Platform-independent version of System.Collections.Hashtable
    /// <summary>
    /// Extends System.Collections.Hashtable with ICloneable support.
    /// </summary>
    /// <remarks>
    /// This type is necessary to achieve 100% testability of all classes that contain Hashtable properties
    /// in DataAccess and Configuration namespaces. This can be removed at version 3.0 (i.e. merged into *2 types).
    /// </remarks>
    [SuppressMessage("Microsoft.Naming", "CA1710:IdentifiersShouldHaveCorrectSuffix")]
    [SuppressMessage("Microsoft.Design", "CA1035:ICollectionImplementationsHaveStronglyTypedMembers")]
    [ComVisible(false)]
    [CLSCompliant(true)]
    [Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [Tester("BriviNex.UnitTestLib.Testers.ICloneableTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [Serializable]
    public class Hashtable2 : Hashtable
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="Hashtable2" /> class.
        /// </summary>
        public Hashtable2() { }

        /// <summary>
        /// Initializes a new instance of the <see cref="Hashtable2" /> class.
        /// </summary>
        /// <param name="capacity">The approximate number of elements that the new <see cref="T:System.Collections.Hashtable" /> object can initially contain.</param>
        public Hashtable2(int capacity) : base(capacity) { }

        /// <summary>
        /// Initializes a new instance of the <see cref="Hashtable2" /> class.
        /// </summary>
        /// <param name="d">The <see cref="System.Collections.IDictionary" /> object to copy to a new object.</param>
        [SuppressMessage("Microsoft.Naming", "CA1704:IdentifiersShouldBeSpelledCorrectly", MessageId = "d")]
        public Hashtable2([NotNull] IDictionary d) : base(d)
        {
            // Copies the entries of d, but not its comparer or load factor.
            ContractUtils.RequiresNotNull(d, nameof(d));
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="Hashtable2" /> class.
        /// </summary>
        /// <param name="info">A SerializationInfo object containing the information required to serialize the Hashtable object.</param>
        /// <param name="context">A StreamingContext object containing the source and destination of the serialized stream associated with the Hashtable object.</param>
        protected Hashtable2([NotNull] SerializationInfo info, StreamingContext context) : base(info, context)
        {
            // The serialization constructor is needed because the type is marked Serializable;
            // without it, deserialization fails.
            ContractUtils.RequiresNotNull(info, nameof(info));
        }

        /// <summary>
        /// Creates a shallow copy of the <see cref="Hashtable" />.
        /// </summary>
        /// <returns>
        /// A shallow copy of the <see cref="Hashtable" />.
        /// </returns>
        public override object Clone()
        {
            // The clone is a Hashtable2 and shallow. It is rebuilt through the IDictionary
            // constructor, so the table's comparer is not carried over.
            return new Hashtable2(this);
        }
    }
}
