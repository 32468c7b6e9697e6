using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Runtime.InteropServices;
using JetBrains.Annotations;
using BriviNex.BaseLib.Collections.Generic.Internal.Extensions;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Security.ComTypes;
using BriviNex.BaseLib.Testing;
using BriviNex.BaseLib.Annotations;

namespace BriviNex.BaseLib.Security
{
    #region Class CertificateQueryCollection

    /// <summary>
    /// A collection of certificate queries.
    /// </summary>
    /// <remarks>
    /// <para>
    /// This class inherits from the .NET Collection class.
    /// </para>
    /// </remarks>
    [Serializable]
    [ClassInterface(ClassInterfaceType.None)]
    [ComDefaultInterface(typeof(_CertificateQueryCollection))]
    [ComVisible(true)]
    [Designable]
    [Guid("EFB059B8-13BB-4FCA-887D-7E50D3D27E1D")]
    [Description("A collection of certificate queries.")]
    [DisplayName("Certificate Query Collection")]
    [Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.83.1181.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [TypeConverter(typeof(CollectionConverter))]
    public sealed class CertificateQueryCollection :
        Collection<CertificateQuery>,
        _CertificateQueryCollection
    {
        #region Public constructors

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <remarks>
        /// <para>
        /// Initializes a new instance of this class, empty.
        /// </para>
        /// </remarks>
        public CertificateQueryCollection()
        {
        }

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="items">
        /// The initial collection items.
        /// </param>
        /// <remarks>
        /// <para>
        /// Initializes a new instance of this class, with initial collection items.
        /// </para>
        /// </remarks>
        public CertificateQueryCollection(
            [NotNull] IEnumerable<CertificateQuery> items
            )
            : base(items.PassThroughNonNull(nameof(items)).ToList())
        {
        }

        #endregion

        #region Public instance methods

        /// <summary>
        /// Determines whether the specified object is equal to the current object.
        /// </summary>
        /// <param name="obj">
        /// The object to compare with the current object.
        /// </param>
        /// <returns>
        /// <b>true</b> if the specified object is equal to the current object; otherwise, <b>false</b>.
        /// </returns>
        [MustUseReturnValue]
        public override bool Equals([CanBeNull] object obj)
        {
            // Null never equal
            if (obj is null)
            {
                // Checked before GetType below, so calling that on a null argument is never
                // reached.
                return false;
            }
            // Different types not equal
            if (GetType() != obj.GetType())
            {
                // An exact runtime type match is required before the cast below, so the cast
                // cannot fail.
                return false;
            }
            // Compare my kind of object
            var other = (CertificateQueryCollection) obj;

            // Assume references are sequences
            return this.AnnotatedSequenceEqual((IReadOnlyList<CertificateQuery>) other);
        }

        /// <summary>
        /// Serves as a hash function for this type.
        /// </summary>
        /// <returns>
        /// A hash code for the current <b>Object</b>.
        /// </returns>
        [MustUseReturnValue]
        public override int GetHashCode()
        {
            // Use hashcodes of the sequence elements
            return ((IEnumerable<CertificateQuery>) this).HashCodeOfElements();
        }

        #endregion

        #region Explicitly implemented interface methods

        /// <summary>
        /// COM clients pass items as object, so each explicit member checks for null and then casts
        /// to CertificateQuery before calling the typed Collection member.
        /// </summary>
        void _CertificateQueryCollection.Add(object item)
        {
            // Null is rejected here, before it reaches the typed Add, so a COM client cannot put a
            // null query into the collection.
            item.RequiresNotNull(nameof(item));
            // A non-null item of another type fails this cast, so nothing is added.
            Add((CertificateQuery) item);
        }

        bool _CertificateQueryCollection.Contains(object item)
        {
            // Null is rejected even for a lookup, so every COM entry point treats null the same
            // way.
            item.RequiresNotNull(nameof(item));
            return Contains((CertificateQuery) item);
        }

        /// <summary>
        /// COM sees the non-generic enumerator; it walks the same items, in the same order, as the
        /// typed enumerator.
        /// </summary>
        System.Collections.IEnumerator _CertificateQueryCollection.GetEnumerator()
        {
            return GetEnumerator();
        }

        int _CertificateQueryCollection.IndexOf(object item)
        {
            item.RequiresNotNull(nameof(item));
            return IndexOf((CertificateQuery) item);
        }

        /// <summary>
        /// The index is passed through unchecked; the base Insert accepts 0 to Count, so inserting
        /// at Count appends.
        /// </summary>
        void _CertificateQueryCollection.Insert(int index, object item)
        {
            // Checked before the cast, so null never reaches the typed Insert.
            item.RequiresNotNull(nameof(item));
            Insert(index, (CertificateQuery) item);
        }

        bool _CertificateQueryCollection.Remove(object item)
        {
            // A null argument is rejected rather than reported as not found.
            item.RequiresNotNull(nameof(item));
            return Remove((CertificateQuery) item);
        }

        /// <summary>
        /// Lets COM clients get the runtime type, which Equals also compares.
        /// </summary>
        System.Type _CertificateQueryCollection.GetType()
        {
            return GetType();
        }

        #endregion
    }

    #endregion
}
