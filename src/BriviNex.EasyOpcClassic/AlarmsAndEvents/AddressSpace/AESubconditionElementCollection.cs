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
using BriviNex.BaseLib.Collections.ObjectModel.Internal;


namespace BriviNex.EasyOpc.AlarmsAndEvents.AddressSpace
{
/// <summary>
/// A collection of subcondition elements (<see cref="AESubconditionElement"/>), keyed by their names.
/// </summary>
[ComVisible(true)]
[ClassInterface(ClassInterfaceType.None)]
[ComDefaultInterface(typeof(_AESubconditionElementCollection))]
[Guid("EADBF866-8071-4C44-A102-2CBE1E59BEFC")]
[Designable]
[DisplayName("OPC-A&E Subcondition Element Collection")]
[Description("A collection of subcondition elements (AESubconditionElement), keyed by their names.")]
[Serializable]
[Instances("BriviNex.EasyOpcFactory.AlarmsAndEvents.AddressSpace.AESubconditionElementInstances, BriviNex.EasyOpcFactory, Version=5.64.0.5, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
[Tester("BriviNex.UnitTestLib.Testers.BinarySerializationTester, BriviNex.UnitTestLib, Version=5.64.0.5, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
[Tester("BriviNex.UnitTestLib.Testers.DataContractSerializationTester, BriviNex.UnitTestLib, Version=5.64.0.5, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
[Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.64.0.5, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
[Tester("BriviNex.UnitTestLib.Testers.DefaultValueDataMemberTester, BriviNex.UnitTestLib, Version=5.64.0.5, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
[Tester("BriviNex.UnitTestLib.Testers.XmlSerializationTester, BriviNex.UnitTestLib, Version=5.64.0.5, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
public sealed class AESubconditionElementCollection : KeyedCollection2<string, AESubconditionElement>,
    _AESubconditionElementCollection
{
    /// <summary>
    /// Constructor.
    /// </summary>
    public AESubconditionElementCollection()
    {
    }


    /// <summary>
    /// Constructor.
    /// </summary>
    public AESubconditionElementCollection(
        [NotNull] IEnumerable<AESubconditionElement> elements)
    {
        // A null sequence is rejected up front, before any element is added.
        Always.RequiresNotNull(elements, nameof(elements));

        // Each element is copied, so later changes to the caller's elements do not reach this
        // collection; a null element or a repeated name stops the loop partway, leaving earlier
        // copies added.
        elements.ForAll(element =>
        {
            Add(new AESubconditionElement(element));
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
        [ElementsNotNull] AESubconditionElementCollection? left,
        [ElementsNotNull] AESubconditionElementCollection? right)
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
        [ElementsNotNull] AESubconditionElementCollection? left,
        [ElementsNotNull] AESubconditionElementCollection? right)
    {
        Always.RequiresNullOrAllNotNull(left, nameof(left));
        Always.RequiresNullOrAllNotNull(right, nameof(right));
        // Defined as the negation of the equality operator so the two can never disagree.
        return !(left == right);
    }

    /// <summary>
    /// A collection of subcondition names that are keys to the subcondition elements in the dictionary.
    /// </summary>
    [DisplayName("Keys")]
    [Description("A collection of subcondition names that are keys to the subcondition elements in the dictionary.")]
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

        AESubconditionElementCollection other = (AESubconditionElementCollection)obj;
        // Equality is by content, so separately built collections with equal elements compare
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
        "OPC A&E subcondition elements: " + this.ToStringWithCount(CultureInfo.CurrentCulture, BriviNex.BaseLib.Internal.ArrayFormattingParameters.FirstElement);

    #region Private

    /// <summary>
    /// Hidden from the debugger because it duplicates the public indexer.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    AESubconditionElement _AESubconditionElementCollection.this[string key] =>
        this[key ?? ""];

    /// <summary>
    /// Exposes the base enumerator through the COM interface's non-generic signature.
    /// </summary>
    IEnumerator _AESubconditionElementCollection.GetEnumerator() => GetEnumerator();

    void _AESubconditionElementCollection.Add(object item)
    {
        // COM callers pass an untyped item; null is rejected before the cast, and an item of
        // another type fails at the cast.
        Always.RequiresNotNull(item, nameof(item));
        // The item is added as given, not copied, unlike the elements passed to the constructor.
        Add((AESubconditionElement)item);
    }

    /// <summary>
    /// A null key from COM is looked up as the empty string, so it never reaches the keyed lookup
    /// as null.
    /// </summary>
    bool _AESubconditionElementCollection.Contains(string key) => Contains(key ?? "");

    bool _AESubconditionElementCollection.Remove(string key) => Remove(key ?? "");

    /// <summary>
    /// Snapshots the elements into a new vector; later changes to the collection are not reflected
    /// in it.
    /// </summary>
    _ElasticVector _AESubconditionElementCollection.ToList() => new ElasticVector(this.ToArray<object>());

    /// <summary>
    /// The element's Name is its key, so renaming an element already in the collection leaves it
    /// under its old key.
    /// </summary>
    [NotNull]
    protected override string GetKeyForItem([NotNull] AESubconditionElement item) => item.Name;

    /// <summary>
    /// Explicit implementation lets COM clients query the runtime type.
    /// </summary>
    Type _AESubconditionElementCollection.GetType() => GetType();

    #endregion
}
}
