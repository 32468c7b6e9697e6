/*
 * Keeps condition elements in insertion order, and each one can also be looked up by its Name. The
 * constructor that takes a sequence adds a copy of each element through AEConditionElement's copy
 * constructor. Equality compares elements one by one in order. The COM interface members cast
 * incoming objects and turn null keys into empty strings before passing them on to the base
 * collection.
 */
#region Using directives
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using System.Runtime.InteropServices;
using System.Xml.Serialization;
using JetBrains.Annotations;
using BriviNex.BaseLib.Collections.Generic;
using BriviNex.BaseLib.Collections.Generic.Extensions;
using BriviNex.BaseLib.Diagnostics.Contracts;
using BriviNex.BaseLib.Testing;
using BriviNex.BaseLib.Annotations;
#endregion

namespace BriviNex.EasyOpc.AlarmsAndEvents.AddressSpace
{
/// <summary>
/// A collection of condition elements (AEConditionElement), keyed by their names.
/// </summary>
[Description("A collection of condition elements (AEConditionElement), keyed by their names.")]
[Designable]
[Serializable]
[Tester("BriviNex.UnitTestLib.Testers.BinarySerializationTester, BriviNex.UnitTestLib, Version="+BriviNex.EasyOpcClassicInternal.Constants.VersionString+", Culture=neutral, PublicKeyToken="+BriviNex.EasyOpcClassicInternal.Constants.PublickeyTokenString)]
[Tester("BriviNex.UnitTestLib.Testers.DataContractSerializationTester, BriviNex.UnitTestLib, Version="+BriviNex.EasyOpcClassicInternal.Constants.VersionString+", Culture=neutral, PublicKeyToken="+BriviNex.EasyOpcClassicInternal.Constants.PublickeyTokenString)]
[Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version="+BriviNex.EasyOpcClassicInternal.Constants.VersionString+", Culture=neutral, PublicKeyToken="+BriviNex.EasyOpcClassicInternal.Constants.PublickeyTokenString)]
[Tester("BriviNex.UnitTestLib.Testers.XamlSerializationTester, BriviNex.UnitTestLib, Version="+BriviNex.EasyOpcClassicInternal.Constants.VersionString+", Culture=neutral, PublicKeyToken="+BriviNex.EasyOpcClassicInternal.Constants.PublickeyTokenString)]
[Tester("BriviNex.UnitTestLib.Testers.XmlSerializationTester, BriviNex.UnitTestLib, Version="+BriviNex.EasyOpcClassicInternal.Constants.VersionString+", Culture=neutral, PublicKeyToken="+BriviNex.EasyOpcClassicInternal.Constants.PublickeyTokenString)]
[ComVisible(true), ClassInterface(ClassInterfaceType.None), ComDefaultInterface(typeof(_AEConditionElementCollection))]
[Guid("9562BDBC-D3AB-48A1-870E-E89F2DCBEBF0")]
[Instances("BriviNex.EasyOpcClassicFactory.AlarmsAndEvents.AddressSpace.AEConditionElementCollectionInstances, BriviNex.EasyOpcClassicFactory, Version="+BriviNex.EasyOpcClassicInternal.Constants.VersionString+", Culture=neutral, PublicKeyToken="+BriviNex.EasyOpcClassicInternal.Constants.PublickeyTokenString)]
[SuppressMessage("Microsoft.Interoperability", "CA1405:ComVisibleTypeBaseTypesShouldBeComVisible")]
[SuppressMessage("BriviNex.VSI", "CX5211:DesignableTypeBaseDesignable")]
[SuppressMessage("BriviNex.VSI", "CX5202:DescriptionTextMeetsStandard", MessageId = "CheckSpelling_AEConditionElement")]
public sealed class AEConditionElementCollection : KeyedCollection<string, AEConditionElement>, _AEConditionElementCollection
{
    #region Constructors and factory methods

    // Creates an empty collection.
    public AEConditionElementCollection()
    {
    }

    // Adds a copy of each element, so later changes to the caller's objects do not reach this
    // collection. Two elements with the same name make the base Add throw ArgumentException.
    public AEConditionElementCollection([NotNull] IEnumerable<AEConditionElement> elements)
    {
        ContractUtils.RequiresNotNull(elements, "elements");
        elements.ForEach(AddClone);
    }


    #endregion

    #region Equality operators

    public static bool operator ==
        ([CanBeNull] AEConditionElementCollection conditionElementCollection1,
        [CanBeNull] AEConditionElementCollection conditionElementCollection2)
    {
        // Same pattern as AEConditionElement's operator: reference identity first, then a null
        // check, then value comparison.
        if (ReferenceEquals(conditionElementCollection1, conditionElementCollection2))
        {
            return true;
        }
        if (((object)conditionElementCollection1 == null) || ((object)conditionElementCollection2 == null))
        {
            return false;
        }
        return conditionElementCollection1.Equals(conditionElementCollection2);
    }

    public static bool operator !=
        ([CanBeNull] AEConditionElementCollection conditionElementCollection1,
        [CanBeNull] AEConditionElementCollection conditionElementCollection2)
    {
        return !(conditionElementCollection1 == conditionElementCollection2);
    }

    #endregion

    #region Public properties

    /// <summary>
    /// A collection of condition names that are keys to the condition elements in the dictionary.
    /// </summary>
    [CanBeNull]
    [Description("A collection of condition names that are keys to the condition elements in the dictionary.")]
    [SuppressMessage("BriviNex.VSI", "CX5203:PublicPropertiesDesignable")]
    [XmlIgnore]
    [DefaultValue(null)]
    public ICollection<string> Keys
    {
        // KeyedCollection creates its lookup dictionary lazily, when the first item is added. For
        // a collection that has never held an item, Keys therefore returns null rather than an
        // empty collection.
        get { return Dictionary == null ? null : Dictionary.Keys; }
    }

    #endregion

    #region Public methods

    public override bool Equals([CanBeNull] object obj)
    {
        // Check parameter for null
        if (obj == null)
            return false;
        // Check type of parameter
        if (this.GetType() != obj.GetType())
            return false;
        // We have already checked at this point that both instances have the same type
        AEConditionElementCollection other = (AEConditionElementCollection)obj;
        // SequenceEqual pairs the elements by position and compares each pair with
        // AEConditionElement.Equals. The same elements in a different order make the collections
        // unequal.
        return this.SequenceEqual(other);
    }

    public override int GetHashCode()
    {
        return base.GetHashCode();
    }

    #endregion

    #region _AEConditionElementCollection Members

    AEConditionElement _AEConditionElementCollection.this[string key]
    {
        get
        {
            ContractUtils.EnsuresNotNullResult<AEConditionElement>();
            // Looks up by name. A name that is not present makes the base indexer throw
            // KeyNotFoundException.
            return this[key];
        }
    }

    IEnumerator _AEConditionElementCollection.GetEnumerator()
    {
        ContractUtils.EnsuresNotNullResult<IEnumerator>();
        return this.GetEnumerator();
    }

    void _AEConditionElementCollection.Add(object item)
    {
        // Adds the given instance itself, not a copy as the sequence constructor does. An object
        // that is not an AEConditionElement throws InvalidCastException.
        base.Add((AEConditionElement)item);
    }

    bool _AEConditionElementCollection.Contains(string key)
    {
        // A null key from COM becomes the empty string, because the base collection rejects a null
        // key.
        return Contains(key ?? "");
    }

    bool _AEConditionElementCollection.Remove(string key)
    {
        // The same null-to-empty mapping as Contains, so removal never receives a null key.
        return Remove(key ?? "");
    }

    #endregion

    #region Protected members

    [NotNull]
    [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "0")]
    [SuppressMessage("BriviNex.Contracts", "CX5100:ArgumentNotNullRequires")]
    protected override string GetKeyForItem([NotNull] AEConditionElement item)
    {
        ContractUtils.EnsuresNotNullResult<string>();
        // The element's Name is its key. Renaming an element after it has been added leaves it
        // stored under the old name.
        return item.Name;
    }

    #endregion

    #region Private and internal members

    private void AddClone(AEConditionElement element)
    {
        // Copies the element through the copy constructor before adding it, so the collection owns
        // its own instance and subcondition array.
        Add(new AEConditionElement(element));
    }

    #endregion
}
}
