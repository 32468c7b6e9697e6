using System;
using System.Collections;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Security.Cryptography.X509Certificates;

using JetBrains.Annotations;

using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Collections.Generic.Utilities;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Security.Cryptography.Extensions;
using BriviNex.BaseLib.Security.Cryptography.PkiCertificates.ComTypes;
using BriviNex.BaseLib.Testing;

#pragma warning disable CS0618 // Type or member is obsolete
namespace BriviNex.BaseLib.Security.Cryptography.PkiCertificates
{
    /// <summary>
    /// Represents a collection of PKI Certificate objects.
    /// </summary>
    [System.Serializable, System.Runtime.InteropServices.ComVisible(true), CLSCompliant(true)]
    [Description("Represents a collection of PKI Certificate objects.")]
    [System.Runtime.InteropServices.Guid("BE701FDA-6528-4AFA-AF57-FE7229D6C553")]
    [System.Runtime.InteropServices.ClassInterface(System.Runtime.InteropServices.ClassInterfaceType.None)]
    [System.Runtime.InteropServices.ComDefaultInterface(typeof(ComTypes._PkiCertificateCollection))]
    [BriviNex.BaseLib.Testing.Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [DisplayName("PKI Certificate Collection")]
    [BriviNex.BaseLib.Annotations.Designable(true)]
    [TypeConverter(typeof(CollectionConverter))]
    public class PkiCertificateCollection : Collection<IPkiCertificate>, ComTypes._PkiCertificateCollection
    {
        /// <summary>
        /// Constructor that initializes a new instance of the <see cref="PkiCertificateCollection"/> class.
        /// </summary>
        public PkiCertificateCollection()
        {
        }

        /// <summary>
        /// Constructor that initializes a new instance of the <see cref="PkiCertificateCollection"/> class from the collection passed as parameter.
        /// </summary>
        /// <param name="pkiCertificates">Collection of <see cref="IPkiCertificate"/> interface instances.</param>
        public PkiCertificateCollection([NotNull] System.Collections.Generic.IEnumerable<IPkiCertificate> pkiCertificates)
            : base(Always.PassThroughNonNull(pkiCertificates, nameof(pkiCertificates)).ToList())
        {
        }

        /// <summary>
        /// Constructor that initializes a new instance of the <see cref="PkiCertificateCollection"/> class consisting of a certificate.
        /// </summary>
        public PkiCertificateCollection([NotNull] IPkiCertificate pkiCertificate)
            : this(EnumerableUtilities.One(Always.PassThroughNonNull(pkiCertificate, nameof(pkiCertificate))))
        {
        }

        /// <summary>
        /// Constructs an instance consisting of all certificates from an instance of certificates <see cref="X509Certificate2Collection"/>.
        /// </summary>
        public PkiCertificateCollection([ItemNotNull, NotNull] X509Certificate2Collection x509Certificate2Collection)
            : this(Always.PassThroughAllNonNull(x509Certificate2Collection, nameof(x509Certificate2Collection)).
                Cast<X509Certificate2>().
                Select(certificate2 => new PkiCertificate(certificate2)))
        {
        }

        #region Public static properties

        /// <summary>
        /// Gets a read-only empty instance of the <see cref="PkiCertificateCollection"/> class.
        /// </summary>
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        [ItemNotNull, NotNull]
        public static PkiCertificateCollection Empty
        {
            // Each access returns a new instance and not a shared one, so adding items to it
            // cannot affect other users of Empty.
            get => new PkiCertificateCollection();
        }

        #endregion

        #region

        /// <summary>
        /// Returns a text representation of this collection.
        /// </summary>
        [MustUseReturnValue]
        public override string ToString()
        {
            return $"{Count} PKI certificate(s)";
        }

        #endregion

        #region // Explicitly implemented interfaces

        // ------------------------------------------------------------
        // _PkiCertificateCollection interface
        // ------------------------------------------------------------

        IEnumerator ComTypes._PkiCertificateCollection.GetEnumerator()
        {
            // Returns the generic enumerator through the non-generic interface that COM
            // enumeration uses.
            return GetEnumerator();
        }

        /// <summary>
        /// COM passes the item as an object; anything that does not implement IPkiCertificate fails
        /// the cast with InvalidCastException.
        /// </summary>
        void ComTypes._PkiCertificateCollection.Add(object item)
        {
            Always.RequiresNotNull(item, nameof(item));
            Add((IPkiCertificate)item);
        }

        /// <summary>
        /// Null is rejected before the cast, so COM callers get an argument error rather than a
        /// silent false.
        /// </summary>
        bool ComTypes._PkiCertificateCollection.Contains(object item)
        {
            Always.RequiresNotNull(item, nameof(item));
            return Contains((IPkiCertificate)item);
        }

        int ComTypes._PkiCertificateCollection.IndexOf(object item)
        {
            Always.RequiresNotNull(item, nameof(item));
            return IndexOf((IPkiCertificate)item);
        }

        /// <summary>
        /// Index bounds are checked by Collection.Insert after the null check.
        /// </summary>
        void ComTypes._PkiCertificateCollection.Insert(int index, object item)
        {
            Always.RequiresNotNull(item, nameof(item));
            Insert(index, (IPkiCertificate)item);
        }

        /// <summary>
        /// Returns false when the item is not in the collection; a null item is rejected instead.
        /// </summary>
        bool ComTypes._PkiCertificateCollection.Remove(object item)
        {
            Always.RequiresNotNull(item, nameof(item));
            return Remove((IPkiCertificate)item);
        }

        System.Type ComTypes._PkiCertificateCollection.GetType()
        {
            return GetType();
        }

        #endregion
    }
}
