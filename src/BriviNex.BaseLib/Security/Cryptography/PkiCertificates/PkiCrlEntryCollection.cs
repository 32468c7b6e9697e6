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
[Guid("C3B600B8-4E91-4DBD-9A59-C05496CBB84D")]
[ClassInterface(ClassInterfaceType.None)]
[ComDefaultInterface(typeof(ComTypes._PkiCrlEntryCollection))]
[Description("Represents a collection of PKI CRL objects.")]
[Designable(true)]
[DisplayName("PKI CRL Entry Collection")]
[Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
[TypeConverter(typeof(CollectionConverter))]
[Serializable]
public class PkiCrlEntryCollection : Collection<IPkiCrlEntry>, ComTypes._PkiCrlEntryCollection
{
    #region Constructors and destructor

    /// <summary>
    /// Initializes a new instance of the <see cref="PkiCrlEntryCollection"/> class.
    /// </summary>
    public PkiCrlEntryCollection()
    {
    }

    /// <summary>
    /// Initializes a new instance of the <see cref="PkiCrlEntryCollection"/> class.
    /// </summary>
    /// <param name="pkiCrlEntries">Sequence of objects to populate the collection with.</param>
    public PkiCrlEntryCollection([NotNull] IEnumerable<IPkiCrlEntry> pkiCrlEntries)
        : base(Always.PassThroughNonNull(pkiCrlEntries, nameof(pkiCrlEntries)).ToList())
    {
    }

    /// <summary>
    /// Initializes a new instance of the <see cref="PkiCrlEntryCollection"/> class.
    /// </summary>
    /// <param name="pkiCrlEntry">Object to populate the collection with.</param>
    public PkiCrlEntryCollection([NotNull] IPkiCrlEntry pkiCrlEntry)
        : this(Always.PassThroughNonNull(pkiCrlEntry, nameof(pkiCrlEntry)).One())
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
        // Shows only the count, e.g. "2" for two entries. The entries themselves are not listed.
        return $"{Count} PKI CRL(s)";
    }

    #endregion

    #region ComTypes._PkiCrlEntryCollection Interface

    /// <summary>
    /// Returns an enumerator that iterates through the collection.
    /// </summary>
    /// <returns>
    /// A <see cref="T:System.Collections.IEnumerator"/> that can be used to iterate through the collection.
    /// </returns>
    System.Collections.IEnumerator ComTypes._PkiCrlEntryCollection.GetEnumerator()
    {
        // Passes the generic enumerator out through its non-generic interface, so callers of the
        // untyped interface can iterate the entries.
        return GetEnumerator();
    }

    /// <summary>
    /// Adds an object to the end of the collection.
    /// </summary>
    /// <param name="item">The PKI CRL entry to be added to the end of the collection. </param>
    void ComTypes._PkiCrlEntryCollection.Add(object item)
    {
        // This check is required, since a cast of null to IPkiCrlEntry succeeds and would
        // otherwise store a null entry.
        Always.RequiresNotNull(item, nameof(item));
        // Any non-null object that is not an IPkiCrlEntry throws InvalidCastException here, and
        // nothing is added.
        Add((IPkiCrlEntry) item);
    }

    /// <summary>
    /// Determines whether the specified object is in the collection.
    /// </summary>
    /// <returns>
    /// true if item is found in the collection; otherwise, false.
    /// </returns>
    /// <param name="item">The PKI CRL entry to search for in the collection. </param>
    bool ComTypes._PkiCrlEntryCollection.Contains(object item)
    {
        Always.RequiresNotNull(item, nameof(item));
        // Matching uses the entries' Equals. Without an override, only the same reference counts
        // as contained.
        return Contains((IPkiCrlEntry) item);
    }

    /// <summary>
    /// Returns the index of the specified PKI CRL entry object found in the collection.
    /// </summary>
    /// <returns>
    /// The zero-based index value of item in the collection.
    /// </returns>
    /// <param name="item">The PKI CRL entry to be located in the collection. </param>
    int ComTypes._PkiCrlEntryCollection.IndexOf(object item)
    {
        Always.RequiresNotNull(item, nameof(item));
        // Gives -1 when the entry is absent, following Collection<T>.IndexOf.
        return IndexOf((IPkiCrlEntry) item);
    }

    /// <summary>
    /// Inserts a PKI CRL entry object into the collection.
    /// </summary>
    /// <param name="index">The index at which item is to be inserted. </param>
    /// <param name="item">The PKI CRL entry to be inserted. </param>
    void ComTypes._PkiCrlEntryCollection.Insert(int index, object item)
    {
        Always.RequiresNotNull(item, nameof(item));
        // Valid indexes run from 0 to Count inclusive, so inserting at Count appends. Anything
        // else throws ArgumentOutOfRangeException.
        Insert(index, (IPkiCrlEntry) item);
    }

    /// <summary>
    /// Removes a PKI CRL entry object from the collection.
    /// </summary>
    /// <param name="item">The PKI CRL entry to remove from the collection.</param>
    bool ComTypes._PkiCrlEntryCollection.Remove(object item)
    {
        Always.RequiresNotNull(item, nameof(item));
        // Only the first matching entry is removed. A missing entry yields false, not an
        // exception.
        return Remove((IPkiCrlEntry) item);
    }

    /// <summary>
    /// Gets the type.
    /// </summary>
    /// <returns>
    /// The <see cref="T:System.Type"/> instance.
    /// </returns>
    Type ComTypes._PkiCrlEntryCollection.GetType()
    {
        // Explicit interface members cannot be called by simple name, so this resolves to
        // object.GetType and does not recurse.
        return GetType();
    }
    #endregion
}
