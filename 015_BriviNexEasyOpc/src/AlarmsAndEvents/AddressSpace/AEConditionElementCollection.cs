using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Linq;
using System.Runtime.InteropServices;
using System.Xml.Serialization;
using JetBrains.Annotations;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Collections;
using BriviNex.BaseLib.Collections.ComTypes;
using BriviNex.BaseLib.Collections.Generic;
using BriviNex.BaseLib.Collections.Generic.Extensions;
using BriviNex.BaseLib.Collections.ObjectModel;
using BriviNex.BaseLib.Collections.ObjectModel.Extensions;
using BriviNex.BaseLib.ComponentModel;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Testing;
using BriviNex.EasyOpc.AlarmsAndEvents.AddressSpace.ComTypes;


namespace BriviNex.EasyOpc.AlarmsAndEvents.AddressSpace
{
/// <summary>
/// A collection of condition elements (<see cref="AEConditionElement"/>), keyed by their names.
/// </summary>
[ComVisible(true)]
[ClassInterface(ClassInterfaceType.None)]
[ComDefaultInterface(typeof(_AEConditionElementCollection))]
[Guid("9562BDBC-D3AB-48A1-870E-E89F2DCBEBF0")]
[Designable]
[DisplayName("OPC-A&E Condition Element Collection")]
[Description("A collection of condition elements (AEConditionElement), keyed by their names.")]
[Serializable]
[Instances("BriviNex.EasyOpcFactory.AlarmsAndEvents.AddressSpace.AEConditionElementCollectionInstances, BriviNex.EasyOpcFactory, Version=5.64.0.5, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
[Tester("BriviNex.UnitTestLib.Testers.BinarySerializationTester, BriviNex.UnitTestLib, Version=5.64.0.5, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
[Tester("BriviNex.UnitTestLib.Testers.DataContractSerializationTester, BriviNex.UnitTestLib, Version=5.64.0.5, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
[Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.64.0.5, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
[Tester("BriviNex.UnitTestLib.Testers.DefaultValueDataMemberTester, BriviNex.UnitTestLib, Version=5.64.0.5, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
[Tester("BriviNex.UnitTestLib.Testers.XamlSerializationTester, BriviNex.UnitTestLib, Version=5.64.0.5, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
[Tester("BriviNex.UnitTestLib.Testers.XmlSerializationTester, BriviNex.UnitTestLib, Version=5.64.0.5, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
public sealed class AEConditionElementCollection : KeyedCollection2<string, AEConditionElement>,
    _AEConditionElementCollection, ICloneable
{
    /// <summary>
    /// Constructor.
    /// </summary>
    public AEConditionElementCollection()
    {
    }


    /// <summary>
    /// Constructor.
    /// </summary>
    public AEConditionElementCollection(
        [NotNull] IEnumerable<AEConditionElement> elements)
    {
        // A null sequence is rejected up front, before any element is added.
        Always.RequiresNotNull(elements, nameof(elements));

        // Each element is copied, so later changes to the caller's elements do not reach this
        // collection; a null element or two elements with the same name stop the loop partway,
        // leaving earlier copies added.
        elements.ForAll(element =>
        {
            Add(new AEConditionElement(element));
        });
    }

    /// <summary>
    /// Determines whether two specified objects are equal.
    /// </summary>
    /// <param name="left">The first object to compare.</param>
    /// <param name="right">The second object to compare.</param>
    /// <returns><b>true</b> if <i>left</i> and <i>right</i> are equal;
    /// otherwise, <b>false</b>.</returns>
    public static bool operator ==(
        [ElementsNotNull] AEConditionElementCollection? left,
        [ElementsNotNull] AEConditionElementCollection? right)
    {
        // Either operand may be null, but a non-null collection must not hold null elements.
        Always.RequiresNullOrAllNotNull(left, nameof(left));
        Always.RequiresNullOrAllNotNull(right, nameof(right));
        // Same reference, including both null, is equal without comparing content.
        if (ReferenceEquals(left, right))
        {
            return true;
        }

        // Exactly one null side can never equal a non-null collection.
        if (ReferenceEquals(left, null) || ReferenceEquals(right, null))
        {
            return false;
        }

        // Delegates to Equals, so the operator and Equals always agree.
        return left.Equals(right);
    }

    /// <summary>
    /// Determines whether two specified objects have different values.
    /// </summary>
    /// <param name="left">The first object to compare.</param>
    /// <param name="right">The second object to compare.</param>
    /// <returns><b>true</b> if the value of <i>left</i> is different from
    /// the value of <i>right</i>; otherwise, <b>false</b>.</returns>
    public static bool operator !=(
        [ElementsNotNull] AEConditionElementCollection? left,
        [ElementsNotNull] AEConditionElementCollection? right)
    {
        Always.RequiresNullOrAllNotNull(left, nameof(left));
        Always.RequiresNullOrAllNotNull(right, nameof(right));
        // Defined as the negation of the equality operator so the two can never disagree.
        return !(left == right);
    }

    /// <summary>
    /// A collection of condition names that are keys to the condition elements in the dictionary.
    /// </summary>
    [DisplayName("Keys")]
    [Description("A collection of condition names that are keys to the condition elements in the dictionary.")]
    [DefaultValue(null)]
    [ElementsNotNull]
    [XmlIgnore]
    public ICollection<string>? Keys =>
        Dictionary?.Keys;

    /// <summary>
    /// Determines whether the specified object is equal to the current object.
    /// </summary>
    /// <param name="obj">The object to compare with the current object. </param>
    /// <returns>
    /// true if the specified object is equal to the current object; otherwise, false.
    /// </returns>
    public override bool Equals(object? obj)
    {
        if (obj == null)
        {
            return false;
        }

        // An exact type match is required; since the class is sealed this only rejects other
        // types.
        if (GetType() != obj.GetType())
        {
            return false;
        }

        AEConditionElementCollection other = (AEConditionElementCollection)obj;
        // Equality is by content, so two separately built collections with equal elements compare
        // equal.
        return this.ContentEquals(other);
    }

    /// <summary>
    /// Serves as a hash function for a particular type. 
    /// </summary>
    /// <returns>
    /// A hash code for the current <see cref="T:System.Object"/>.
    /// </returns>
    public override int GetHashCode() =>
        this.HashCodeOfElements(false);

    /// <summary>
    /// Returns a <see cref="System.String"/> that represents this instance.
    /// </summary>
    /// <returns>
    /// A <see cref="System.String"/> that represents this instance.
    /// </returns>
    public override string ToString() =>
        "OPC A&E condition elements: " + this.ToStringWithCount();

    #region ICloneable interface

    /// <summary>
    /// Creates a new object that is a copy of the current instance.
    /// </summary>
    /// <returns>
    /// A new object that is a copy of this instance.
    /// </returns>
    public object Clone() => DeepClone();

    #endregion

    #region private

    // Hidden from the debugger because it duplicates the public indexer.
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    AEConditionElement _AEConditionElementCollection.this[string key] =>
        this[key ?? ""];

    // Exposes the base enumerator through the COM interface's non-generic signature.
    IEnumerator _AEConditionElementCollection.GetEnumerator() => GetEnumerator();

    void _AEConditionElementCollection.Add(object item)
    {
        // COM callers pass an untyped item; null is rejected before the cast, and an item of
        // another type fails at the cast.
        Always.RequiresNotNull(item, nameof(item));
        // The item is added as given, not copied, unlike the elements passed to the constructor.
        Add((AEConditionElement)item);
    }

    // A null key from COM is looked up as the empty string, so it never reaches the keyed lookup
    // as null.
    bool _AEConditionElementCollection.Contains(string key) => Contains(key ?? "");

    bool _AEConditionElementCollection.Remove(string key) => Remove(key ?? "");

    // Snapshots the elements into a new vector; later changes to the collection are not reflected
    // in it.
    _ElasticVector _AEConditionElementCollection.ToList() => new ElasticVector(this.ToArray<object>());

    // The element's Name is its key, so renaming an element already in the collection leaves it
    // under its old key.
    [NotNull]
    protected override string GetKeyForItem([NotNull] AEConditionElement item) => item.Name;

    // The clone copies every element through the copying constructor, so clone and source share no
    // elements.
    [ElementsNotNull]
    [NotNull]
    private AEConditionElementCollection DeepClone() => new AEConditionElementCollection(this);

    // Explicit implementation lets COM clients query the runtime type.
    Type _AEConditionElementCollection.GetType() => GetType();

    #endregion
}
}
