using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Runtime.InteropServices;

using JetBrains.Annotations;

using BriviNex.BaseLib.Collections.Generic.Extensions;
using BriviNex.BaseLib.Collections.Generic.Internal.Extensions;
using BriviNex.BaseLib.Collections.ObjectModel.Extensions;
using BriviNex.BaseLib.Collections.ObjectModel.Internal;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Internal;
using BriviNex.EasyOpc.UA.AddressSpace;
using BriviNex.EasyOpc.UA.Application.ComTypes;
using DesignableAttribute = BriviNex.BaseLib.Annotations.DesignableAttribute;

namespace BriviNex.EasyOpc.UA.Application;

/// <summary>
/// A collection of OPC-UA certificate type elements.
/// </summary>
[System.Serializable]
[System.ComponentModel.Description("A collection of OPC-UA certificate type elements.")]
[System.ComponentModel.DisplayName("OPC-UA Certificate Type Element Collection")]
[Designable]
[ClassInterface(ClassInterfaceType.None)]
[CLSCompliant(true)]
[ComDefaultInterface(typeof(_UACertificateTypeElementCollection))]
[ComVisible(true)]
[Guid("DA516A55-1CAC-4CD7-838C-80D3EA89FC45")]
[BriviNex.BaseLib.Testing.Tester("BriviNex.UnitTestLib.Testers.BinarySerializationTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
[BriviNex.BaseLib.Testing.Tester("BriviNex.UnitTestLib.Testers.CopyCtorTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
[BriviNex.BaseLib.Testing.Tester("BriviNex.UnitTestLib.Testers.DataContractSerializationTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
[BriviNex.BaseLib.Testing.Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
[BriviNex.BaseLib.Testing.Tester("BriviNex.UnitTestLib.Testers.EqualityOperatorsTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
[BriviNex.BaseLib.Testing.Tester("BriviNex.UnitTestLib.Testers.EquivalenceTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
[BriviNex.BaseLib.Testing.Tester("BriviNex.UnitTestLib.Testers.ICloneableTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
[BriviNex.BaseLib.Testing.Tester("BriviNex.UnitTestLib.Testers.InvalidValueDataMemberTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
[BriviNex.BaseLib.Testing.Tester("BriviNex.UnitTestLib.Testers.PropertyBehaviorTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
[BriviNex.BaseLib.Testing.Tester("BriviNex.UnitTestLib.Testers.ValidValueDataMemberTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
[BriviNex.BaseLib.Testing.Tester("BriviNex.UnitTestLib.Testers.XmlSerializationTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
public sealed class UACertificateTypeElementCollection :
    SelectorDefinedKeyedCollection<UANodeId, UACertificateTypeElement>, _UACertificateTypeElementCollection
{
    #region Constructors and destructor

    /// <summary>
    /// Constructor.
    /// </summary>
    public UACertificateTypeElementCollection()
        : base(element => element.CertificateTypeId)
    {
    }

    /// <summary>
    /// Constructor; initializes the instance with specified other items.
    /// </summary>
    /// <param name="items">The other items to be copied to the collection; <i>cannot</i> be <c>null</c>.</param>
    public UACertificateTypeElementCollection([NotNull] IEnumerable<UACertificateTypeElement> items)
        : this()
    {
        // The null check comes before any element is added, so a null sequence fails without
        // touching the collection; elements are added one by one, so a duplicate key fails partway
        // and leaves the earlier ones in place.
        Always.RequiresNotNull(items, nameof(items));
        this.AddRange(items);
    }

    /// <summary>
    /// Copy-constructor.
    /// </summary>
    /// <param name="certificateTypeElementCollection">The existing instance to copy from.</param>
    public UACertificateTypeElementCollection([ItemNotNull] [NotNull] UACertificateTypeElementCollection
        certificateTypeElementCollection)
        : base(Always.PassThroughAllNonNull(certificateTypeElementCollection, nameof(certificateTypeElementCollection)))
    {
    }

    #endregion

    #region Statics

    /// <summary>
    /// Gets an empty, possibly shared instance.
    /// </summary>
    /// <value>
    /// An empty, possibly shared instance.
    /// </value>
    [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
    [ItemNotNull]
    [NotNull]
    public static UACertificateTypeElementCollection Empty => new UACertificateTypeElementCollection();

    /// <summary>
    /// Determines whether two <see cref="UACertificateTypeElementCollection"/> collections are equal.
    /// </summary>
    /// <returns><c>True</c> if the collections are equal, <c>false</c> otherwise.</returns>
    /// <param name="left">The first collection.</param>
    /// <param name="right">The second collection.</param>
    public static bool operator ==([CanBeNull] [ItemNotNull] UACertificateTypeElementCollection left,
        [CanBeNull] [ItemNotNull] UACertificateTypeElementCollection right)
    {
        // Either operand may be null, but a non-null operand must not contain null elements; the
        // check runs before comparing so a bad collection is rejected even when the other side is
        // null.
        Always.RequiresNullOrAllNotNull(left, nameof(left));
        Always.RequiresNullOrAllNotNull(right, nameof(right));
        return Equals(left, right);
    }

    /// <summary>
    /// Determines whether two <see cref="UACertificateTypeElementCollection"/> collections are not equal.
    /// </summary>
    /// <returns><c>True</c> if the collections are not equal, <c>false</c> otherwise.</returns>
    /// <param name="left">The first collection.</param>
    /// <param name="right">The second collection.</param>
    public static bool operator !=([CanBeNull] [ItemNotNull] UACertificateTypeElementCollection left,
        [CanBeNull] [ItemNotNull] UACertificateTypeElementCollection right)
    {
        Always.RequiresNullOrAllNotNull(left, nameof(left));
        Always.RequiresNullOrAllNotNull(right, nameof(right));
        // Defined as the exact negation of the equality operator, so the two operators never
        // disagree for the same pair.
        return !Equals(left, right);
    }

    #endregion

    #region Object overrides

    /// <summary>
    /// Determines whether the specified <see cref="object">Object</see> is equal
    /// to this instance.
    /// </summary>
    /// <param name="obj">The object to compare with the current instance.</param>
    /// <returns>
    /// <c>True</c> if the specified <see cref="object">Object</see> is equal
    /// to this instance; otherwise, <c>false</c>.
    /// </returns>
    public override bool Equals(object obj)
    {
        // Null and same-reference shortcuts avoid the element-by-element comparison; any other
        // type, including a different collection class, compares unequal.
        if (obj is null) { return false; }
        if (ReferenceEquals(this, obj)) { return true; }
        return obj is UACertificateTypeElementCollection other && Equals(other);
    }

    /// <summary>
    /// Gets the ancestors of the specified certificate type element, not including the specified element.
    /// </summary>
    /// <param name="certificateTypeElement">The specified certificate type element.</param>
    /// <returns>
    /// The enumerator that enumerates the ancestors.
    /// </returns>
    [ItemNotNull]
    [NotNull]
    public IEnumerable<UACertificateTypeElement> GetAncestors([NotNull] UACertificateTypeElement
        certificateTypeElement)
    {
        // The argument is checked eagerly here, because the iterator body below would not run
        // until the first MoveNext, delaying the exception.
        Always.RequiresNotNull(certificateTypeElement, nameof(certificateTypeElement));
        return GetAncestorsIterator(certificateTypeElement);
    }

    private IEnumerable<UACertificateTypeElement> GetAncestorsIterator(UACertificateTypeElement
        certificateTypeElement)
    {
        // Follows base type identifiers upward until a type has no base or its base is not in this
        // collection; a cycle of base identifiers would make this loop forever.
        for (;;)
        {
            var baseCertificateTypeId = certificateTypeElement.BaseCertificateTypeId;
            if (baseCertificateTypeId is null) { yield break; }
            // Reuses the parameter as the cursor: on success it becomes the parent, which is
            // yielded and then examined in the next pass. With A based on B and B based on C,
            // asking for A yields B then C.
            if (!TryGetValue(baseCertificateTypeId, out certificateTypeElement)) { yield break; }
            yield return certificateTypeElement;
        }
    }

    /// <summary>
    /// Returns a hash code for this instance.
    /// </summary>
    /// <returns>
    /// A hash code for this instance, suitable for use in hashing algorithms and data structures like a hash table. 
    /// </returns>
    public override int GetHashCode()
    {
        // Hashes the elements only, in line with Equals comparing contents, so equal collections
        // get equal hash codes.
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
        return $"Certificate types: {this.ToStringWithCount(CultureInfo.CurrentCulture, ArrayFormattingParameters.FirstElement)}";
    }
    #endregion

    #region ICloneable overrides

    /// <summary>
    /// Creates a new object that is a copy of the current instance.
    /// </summary>
    /// <returns>
    /// A new object that is a copy of this instance.
    /// </returns>
    public override object Clone()
    {
        // Cloning goes through the copy constructor, so the clone is a new collection whose key
        // selector and elements come from this one.
        return DeepClone();
    }
    #endregion

    #region Overridable stuff

    /// <summary>
    /// Creates a clone instance.
    /// </summary>
    /// <returns>A clone instance.</returns>
    [NotNull]
    [ItemNotNull]
    private UACertificateTypeElementCollection DeepClone()
    {
        return new UACertificateTypeElementCollection(this);
    }
    #endregion

    #region Explicit _UACertificateTypeElementCollection implementation

    private bool Equals([NotNull] [ItemNotNull] UACertificateTypeElementCollection other)
    {
        // The cast picks the base collection's content comparison rather than recursing into this
        // private overload.
        return ((SelectorDefinedKeyedCollection<UANodeId, UACertificateTypeElement>)this).ContentEquals(other);
    }

    /// <summary>
    /// Returns a string that represents the current object.
    /// </summary>
    /// <returns>
    /// A string that represents the current object.
    /// </returns>
    [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
    string _UACertificateTypeElementCollection.DisplayString
    {
        get { return ToString(); }
    }

    System.Collections.IEnumerator _UACertificateTypeElementCollection.GetEnumerator()
    {
        return GetEnumerator();
    }

    [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
    UACertificateTypeElement _UACertificateTypeElementCollection.this[object key]
    {
        // The COM key arrives untyped; a null key is rejected and a key that is not a UANodeId
        // fails the cast.
        get { return this[(UANodeId)Always.PassThroughNonNull(key, nameof(key))]; }
    }

    void _UACertificateTypeElementCollection.Add(object item)
    {
        Always.RequiresNotNull(item, nameof(item));
        // The cast makes a non-element argument fail with a cast error rather than being silently
        // ignored.
        Add((UACertificateTypeElement)item);
    }

    bool _UACertificateTypeElementCollection.Contains(object item)
    {
        Always.RequiresNotNull(item, nameof(item));
        return Contains((UACertificateTypeElement)item);
    }

    int _UACertificateTypeElementCollection.IndexOf(object item)
    {
        Always.RequiresNotNull(item, nameof(item));
        return IndexOf((UACertificateTypeElement)item);
    }

    bool _UACertificateTypeElementCollection.Remove(object key)
    {
        // Removal from COM is by key, not by element, unlike Contains and IndexOf, which take an
        // element.
        return Remove((UANodeId)Always.PassThroughNonNull(key, nameof(key)));
    }

    BriviNex.BaseLib.Collections.ComTypes._ElasticVector _UACertificateTypeElementCollection.ToList()
    {
        // Snapshots the elements into an array so the returned vector does not change when this
        // collection changes.
        var array = this.ToArray();
        return new BriviNex.BaseLib.Collections.ElasticVector(array);
    }

    bool _UACertificateTypeElementCollection.TryGetValue(object key, out object item)
    {
        Always.RequiresNotNull(key, nameof(key));
        // The typed lookup is copied into the untyped out parameter that COM clients receive; on a
        // miss it holds the default value.
        var returnValue = TryGetValue((UANodeId)key, out var typedItem);
        item = typedItem;
        return returnValue;
    }

    System.Type _UACertificateTypeElementCollection.GetType()
    {
        return this.GetType();
    }
    #endregion
}
