using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Runtime.InteropServices;
using JetBrains.Annotations;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Collections.Generic.Utilities;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Testing;

namespace BriviNex.BaseLib.Security.Cryptography.PkiCertificates;

/// <summary>
/// Represents a collection of PKI CRL objects.
/// </summary>
[CLSCompliant(true)]
[ComVisible(true)]
[Guid("F96D6284-B837-48AE-9BB6-ABEAC9B04049")]
[ClassInterface(ClassInterfaceType.None)]
[ComDefaultInterface(typeof(ComTypes._PkiCrlCollection))]
[Description("Represents a collection of PKI CRL objects.")]
[Designable(true)]
[DisplayName("PKI CRL Collection")]
[Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
[TypeConverter(typeof(CollectionConverter))]
[Serializable]
public class PkiCrlCollection : Collection<IPkiCrl>, ComTypes._PkiCrlCollection
{
    #region Constructors and destructor

    /// <summary>
    /// Initializes a new instance of the <see cref="PkiCrlCollection"/> class.
    /// </summary>
    public PkiCrlCollection()
    {
    }

    /// <summary>
    /// Initializes a new instance of the <see cref="PkiCrlCollection"/> class.
    /// </summary>
    /// <param name="pkiCrls">Sequence of objects to populate the collection with.</param>
    public PkiCrlCollection([NotNull] IEnumerable<IPkiCrl> pkiCrls)
        : base(Always.PassThroughNonNull(pkiCrls, nameof(pkiCrls)).ToList())
    {
    }

    /// <summary>
    /// Initializes a new instance of the <see cref="PkiCrlCollection"/> class.
    /// </summary>
    /// <param name="pkiCrl">Object to populate the collection with.</param>
    public PkiCrlCollection([NotNull] IPkiCrl pkiCrl)
        : this(Always.PassThroughNonNull(pkiCrl, nameof(pkiCrl)).One())
    {
    }

    #endregion

    #region Public overridable methods

    /// <summary>
    /// Returns a human-readable <see cref="System.String" /> that represents the current object.
    /// </summary>
    /// <returns>Human-readable display string that represents the current object.</returns>
    [MustUseReturnValue]
    public override string ToString()
    {
        // Shows only the count, e.g. "3 PKI CRL(s)". The items themselves are not listed.
        return $"{Count} PKI CRL(s)";
    }

    #endregion

    #region ComTypes._PkiCrlCollection Interface

    /// <summary>
    /// Returns an enumerator that iterates through the collection.
    /// </summary>
    /// <returns>
    /// A <see cref="T:System.Collections.IEnumerator"/> that can be used to iterate through the collection.
    /// </returns>
    System.Collections.IEnumerator ComTypes._PkiCrlCollection.GetEnumerator()
    {
        // Hands out the generic enumerator through its non-generic interface, so callers of the
        // untyped interface can iterate.
        return GetEnumerator();
    }

    /// <summary>
    /// Adds an object to the end of the collection.
    /// </summary>
    /// <param name="item">The PKI CRL to be added to the end of the collection. </param>
    [Throws(typeof(ArgumentNullException))]
    void ComTypes._PkiCrlCollection.Add(object item)
    {
        // Null must be stopped here. Casting null to IPkiCrl succeeds, so without this check a
        // null entry would be stored.
        Always.RequiresNotNull(item, nameof(item));
        // A non-null object that is not an IPkiCrl makes this cast throw InvalidCastException, and
        // the collection stays unchanged.
        Add((IPkiCrl) item);
    }

    /// <summary>
    /// Determines whether the specified object is in the collection.
    /// </summary>
    /// <returns>
    /// true if item is found in the collection; otherwise, false.
    /// </returns>
    /// <param name="item">The PKI CRL to search for in the collection. </param>
    bool ComTypes._PkiCrlCollection.Contains(object item)
    {
        Always.RequiresNotNull(item, nameof(item));
        // Matching uses the items' Equals. Without an override, only the same reference is found.
        return Contains((IPkiCrl) item);
    }

    /// <summary>
    /// Returns the index of the specified PKI CRL object found in the collection.
    /// </summary>
    /// <returns>
    /// The zero-based index value of item in the collection.
    /// </returns>
    /// <param name="item">The PKI CRL to be located in the collection. </param>
    int ComTypes._PkiCrlCollection.IndexOf(object item)
    {
        Always.RequiresNotNull(item, nameof(item));
        // Returns -1 when the item is absent, as Collection<T>.IndexOf does.
        return IndexOf((IPkiCrl) item);
    }

    /// <summary>
    /// Inserts a PKI CRL object into the collection.
    /// </summary>
    /// <param name="index">The index at which item is to be inserted. </param>
    /// <param name="item">The PKI CRL to be inserted. </param>
    void ComTypes._PkiCrlCollection.Insert(int index, object item)
    {
        Always.RequiresNotNull(item, nameof(item));
        // The index may run from 0 to Count inclusive. Outside that range, Collection<T> throws
        // ArgumentOutOfRangeException.
        Insert(index, (IPkiCrl) item);
    }

    /// <summary>
    /// Removes a PKI CRL object from the collection.
    /// </summary>
    /// <param name="item">The PKI CRL to remove from the collection.</param>
    bool ComTypes._PkiCrlCollection.Remove(object item)
    {
        Always.RequiresNotNull(item, nameof(item));
        // Removes only the first match. Returns false, rather than throwing, when nothing matches.
        return Remove((IPkiCrl) item);
    }

    /// <summary>
    /// Gets the type.
    /// </summary>
    /// <returns>
    /// The <see cref="T:System.Type"/> instance.
    /// </returns>
    Type ComTypes._PkiCrlCollection.GetType()
    {
        // Explicit interface members cannot be called by simple name, so this binds to
        // object.GetType and does not recurse.
        return GetType();
    }
    #endregion
}
