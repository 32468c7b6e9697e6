using System;
using System.Collections.Generic;
using BriviNex.BaseLib.Collections;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Diagnostics;
using System.Globalization;
using System.Linq;
using System.Runtime.InteropServices;
using JetBrains.Annotations;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Collections.ComTypes;
using BriviNex.BaseLib.Collections.Generic.Extensions;
using BriviNex.BaseLib.Collections.Generic.Internal.Extensions;
using BriviNex.BaseLib.Collections.ObjectModel.Extensions;
using BriviNex.BaseLib.Collections.ObjectModel.Internal;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Internal;
using BriviNex.BaseLib.Testing;
using BriviNex.EasyOpc.UA.AddressSpace;
using ApiReflectionDataType = BriviNex.EasyOpc.UA.Gds.ComTypes._UACertificateGroupElementCollection;

namespace BriviNex.EasyOpc.UA.Gds;

/// <summary>
/// A collection of OPC-UA certificate groups.
/// </summary>
[Serializable]
[ClassInterface(ClassInterfaceType.None)]
[CLSCompliant(true)]
[ComDefaultInterface(typeof(ApiReflectionDataType))]
[ComVisible(true)]
[Description("A collection of OPC-UA certificate groups.")]
[Designable]
[DisplayName("OPC-UA Certificate Group Element Collection")]
[Guid("F2B52270-D7E5-4AAC-A0F5-791809DABD6D")]
#region Tester attributes
[Tester("BriviNex.UnitTestLib.Testers.BinarySerializationTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
[Tester("BriviNex.UnitTestLib.Testers.CopyCtorTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
[Tester("BriviNex.UnitTestLib.Testers.DataContractSerializationTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
[Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
[Tester("BriviNex.UnitTestLib.Testers.EqualityOperatorsTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
[Tester("BriviNex.UnitTestLib.Testers.EquivalenceTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
[Tester("BriviNex.UnitTestLib.Testers.ICloneableTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
[Tester("BriviNex.UnitTestLib.Testers.InvalidValueDataMemberTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
[Tester("BriviNex.UnitTestLib.Testers.PropertyBehaviorTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
[Tester("BriviNex.UnitTestLib.Testers.ValidValueDataMemberTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
[Tester("BriviNex.UnitTestLib.Testers.XmlSerializationTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
#endregion
public sealed class UACertificateGroupElementCollection : SelectorDefinedKeyedCollection<UANodeId, UACertificateGroupElement>, ApiReflectionDataType
{
    #region Constructors

    /// <summary>
    /// Initializes a new instance of the <see cref="UACertificateGroupElementCollection"/> class.
    /// </summary>
    public UACertificateGroupElementCollection()
        : base(data => data.CertificateGroupId)
    {
    }

    /// <summary>
    /// Initializes a new instance of the <see cref="UACertificateGroupElementCollection"/> class, with the specified
    /// parameters.
    /// </summary>
    /// <param name="items">
    /// The items, each of them of type <see cref="UACertificateGroupElement"/>.
    /// </param>
    public UACertificateGroupElementCollection([NotNull] IEnumerable<UACertificateGroupElement> items)
        : this()
    {
        // Rejects a null sequence before any element is added, so a null argument never leaves a
        // half-built collection behind.
        Always.RequiresNotNull(items);

        // Each element is keyed by its certificate group ID through the selector given to the base
        // constructor, so two elements with the same certificate group ID collide here.
        this.AddRange(items);
    }

    /// <summary>
    /// Initializes a new instance of the <see cref="UACertificateGroupElementCollection"/> class,
    /// that is a copy of an existing one.
    /// </summary>
    /// <param name="certificateGroupElementCollection">The collection to copy.</param>
    public UACertificateGroupElementCollection([NotNull, ItemNotNull]
                                                     UACertificateGroupElementCollection certificateGroupElementCollection)
        : base(Always.PassThroughAllNonNull(certificateGroupElementCollection))
    {
    }

    #endregion

    #region Equality operators

    /// <summary>
    /// Equality operator.
    /// </summary>
    /// <param name="left">Left argument of the operator.</param>
    /// <param name="right">Right argument of the operator.</param>
    /// <returns>
    /// True if the operator condition holds. (Both are not null and equal.)
    /// </returns>
    public static bool operator ==
        (
        [CanBeNull, ItemNotNull] UACertificateGroupElementCollection? left,
        [CanBeNull, ItemNotNull] UACertificateGroupElementCollection? right
        )
    {
        // Either operand may be null, but a non-null collection must not contain null elements.
        Always.RequiresNullOrAllNotNull(left);
        Always.RequiresNullOrAllNotNull(right);

        // Static Object.Equals handles null: two nulls compare equal and one null against a
        // collection compares unequal, before the override below is reached.
        return Equals(left, right);
    }

    /// <summary>
    /// Inequality operator.
    /// </summary>
    /// <param name="left">Left argument of the operator.</param>
    /// <param name="right">Right argument of the operator.</param>
    /// <returns>
    /// True if the operator condition holds. (Not both are not null and equal.)
    /// </returns>
    public static bool operator !=
        (
        [CanBeNull, ItemNotNull] UACertificateGroupElementCollection? left,
        [CanBeNull, ItemNotNull] UACertificateGroupElementCollection? right
        )
    {
        Always.RequiresNullOrAllNotNull(left);
        Always.RequiresNullOrAllNotNull(right);

        return !Equals(left, right);
    }

    #endregion

    #region Object overrides

    /// <summary>
    /// Determines whether the specified object is equal to the current object.
    /// </summary>
    public override bool Equals(object? obj)
    {
        if (obj is null)
            return false;

        if (ReferenceEquals(this, obj))
            return true;

        // Only another UACertificateGroupElementCollection can be equal; any other collection type
        // with the same elements is not.
        return obj is UACertificateGroupElementCollection other && Equals(other);
    }

    /// <summary>
    /// Serves as a hash function for a particular type, suitable for use in hashing algorithms
    /// and data structures like a hash table.
    /// </summary>
    public override int GetHashCode()
    {
        // Hashes the elements rather than the instance, so two collections with equal content give
        // equal hash codes, in line with the content-based Equals.
        return this.HashCodeOfElements(false);
    }

    /// <summary>
    /// Returns a string that represents the current object.
    /// </summary>
    /// <returns>
    /// A string that represents the current object.
    /// </returns>
    public override string ToString()
    {
        // Produces "Groups: " followed by the count and the first element, formatted with the
        // current culture, so the output differs between locales.
        return "Groups: " + this.ToStringWithCount(CultureInfo.CurrentCulture, ArrayFormattingParameters.FirstElement);
    }

    #endregion

    #region _UACertificateGroupElementCollection Members

    // Hidden from the debugger because it only repeats ToString.
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    string ApiReflectionDataType.DisplayString => ToString();

    // Explicit implementation so COM clients can call GetType through the default interface; it
    // returns the runtime type.
    Type ApiReflectionDataType.GetType()
    {
        return GetType();
    }

    #endregion

    #region _CustomCollection Members

    System.Collections.IEnumerator ApiReflectionDataType.GetEnumerator()
    {
        return GetEnumerator();
    }

    // A COM key arrives as object and must be a non-null UANodeId, since the cast throws for any
    // other type.
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    UACertificateGroupElement ApiReflectionDataType.this[object key] => this[(UANodeId)Always.PassThroughNonNull(key)];

    // COM passes items untyped; a null item is rejected before the cast, and a wrong type throws
    // on the cast.
    void ApiReflectionDataType.Add(object item)
    {
        Always.RequiresNotNull(item);

        Add((UACertificateGroupElement)item);
    }

    bool ApiReflectionDataType.Contains(object item)
    {
        Always.RequiresNotNull(item);

        return Contains((UACertificateGroupElement)item);
    }

    int ApiReflectionDataType.IndexOf(object item)
    {
        Always.RequiresNotNull(item);

        return IndexOf((UACertificateGroupElement)item);
    }

    // Removal from COM is by key (the certificate group ID), not by element, unlike Add, Contains and
    // IndexOf.
    bool ApiReflectionDataType.Remove(object key)
    {
        return Remove((UANodeId)Always.PassThroughNonNull(key));
    }

    _ElasticVector ApiReflectionDataType.ToList()
    {
        // Copies the elements into a snapshot, so later changes to the collection do not show in
        // the returned vector.
        object[] items = this.ToArray();
        return new ElasticVector(items);
    }

    bool ApiReflectionDataType.TryGetValue(object key, out object item)
    {
        Always.RequiresNotNull(key);

        // A missing key is reported through the return value and does not throw, as COM callers
        // expect.
        if (!TryGetValue((UANodeId) key, out var result))
        {
            // The out parameter is null whenever the method returns false.
            item = null!;
            return false;
        }

        item = result;
        return true;
    }

    /// <summary>
    /// Creates a new object that is a copy of the current instance.
    /// </summary>
    /// <returns>
    /// A new object that is a copy of this instance.
    /// </returns>
    public override object Clone()
    {
        // Clone always returns a new collection built by the copy constructor, never this
        // instance.
        return DeepClone();
    }
    #endregion

    #region Private methods

    /// <summary>
    /// Returns a deep copy of the present object.
    /// </summary>
    [NotNull, ItemNotNull]
    private UACertificateGroupElementCollection DeepClone()
    {
        return new UACertificateGroupElementCollection(this);
    }

    /// <summary>
    /// Determines whether the specified collection is equal to the current one.
    /// </summary>
    private bool Equals([NotNull, ItemNotNull] UACertificateGroupElementCollection other)
    {
        // Compares the elements of both collections; the caller has already ruled out null and
        // reference identity.
        return this.ContentEquals(other);
    }
    #endregion
}
