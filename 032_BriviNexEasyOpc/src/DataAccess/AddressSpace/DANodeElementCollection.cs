using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using System.Runtime.InteropServices;
using System.Xml.Serialization;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Diagnostics.Contracts;
using BriviNex.BaseLib.Testing;
using BriviNex.EasyOpc.DataAccess.AddressSpace.ComTypes;

namespace BriviNex.EasyOpc.DataAccess.AddressSpace;

/// <summary>
/// A collection of node elements (<see cref="DANodeElement">DANodeElement</see>), keyed by their names.
/// </summary>
/// <threadsafety static="true" instance="false"/>
[Designable]
[Description("A collection of node elements (DANodeElement), keyed by their names.")]
[Guid("CB8E8501-EA6A-4B4A-A915-9F50F041E618")]
[ComVisible(true)]
[ClassInterface(ClassInterfaceType.None)]
[ComDefaultInterface(typeof(BriviNex.EasyOpc.DataAccess.AddressSpace.ComTypes._DANodeElementCollection))]
[Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
[Tester("BriviNex.UnitTestLib.Testers.BinarySerializationTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
[Tester("BriviNex.UnitTestLib.Testers.DataContractSerializationTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
[Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
[Tester("BriviNex.UnitTestLib.Testers.DefaultValueDataMemberTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
[Tester("BriviNex.UnitTestLib.Testers.XamlSerializationTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
[Tester("BriviNex.UnitTestLib.Testers.XmlSerializationTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
[InstancesAttribute("BriviNex.EasyOpcFactory.DataAccess.AddressSpace.DANodeElementCollectionInstances, BriviNex.EasyOpcFactory, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
[SuppressMessage("Microsoft.Interoperability", "CA1405:ComVisibleTypeBaseTypesShouldBeComVisible")]
[SuppressMessage("BriviNex.VSI", "CX5211:DesignableTypeBaseDesignable")]
[SuppressMessage("BriviNex.VSI", "CX5202:DescriptionTextMeetsStandard", MessageId = "CheckSpelling_DANodeElement")]
[Serializable]
public sealed class DANodeElementCollection : KeyedCollection<string, DANodeElement>, _DANodeElementCollection
{
    #region Construction

    /// <summary>
    /// Parameter-less constructor.
    /// </summary>
    public DANodeElementCollection()
    {
    }

    /// <summary>
    /// Constructor with initial elements.
    /// </summary>
    /// <param name="collection">Collection of elements.</param>
    public DANodeElementCollection([JetBrains.Annotations.NotNull] IEnumerable<DANodeElement> collection)
    {
        ContractUtils.RequiresNotNull(collection, nameof(collection));
    }

    #endregion

    #region Public Operator Overloading Methods

    /// <summary>
    /// Equality operator.
    /// </summary>
    /// <param name="nodeElementCollection1">Left operand.</param>
    /// <param name="nodeElementCollection2">Right operand.</param>
    /// <returns>True if left operand is equal to the right operand.</returns>
    [SuppressMessage("Microsoft.Usage", "CA2225:OperatorOverloadsHaveNamedAlternates")]
    public static bool operator ==([JetBrains.Annotations.CanBeNull] DANodeElementCollection? nodeElementCollection1,
        [JetBrains.Annotations.CanBeNull] DANodeElementCollection? nodeElementCollection2)
    {
        // Same reference, including both null, is equal. This is checked before the null test so
        // two nulls give true.
        if (ReferenceEquals(nodeElementCollection1, nodeElementCollection2))
            return true;

        // Only one side can be null here, so the two are unequal.
        if ((nodeElementCollection1 is null) || (nodeElementCollection2 is null))
            return false;

        return nodeElementCollection1.Equals(nodeElementCollection2);
    }

    /// <summary>
    /// Inequality operator.
    /// </summary>
    /// <param name="nodeElementCollection1">Left operand.</param>
    /// <param name="nodeElementCollection2">Right operand.</param>
    /// <returns>True if left operand is not equal to the right operand.</returns>
    [SuppressMessage("Microsoft.Usage", "CA2225:OperatorOverloadsHaveNamedAlternates")]
    public static bool operator !=([JetBrains.Annotations.CanBeNull] DANodeElementCollection? nodeElementCollection1,
        [JetBrains.Annotations.CanBeNull] DANodeElementCollection? nodeElementCollection2)
    {
        // Defined through == so both operators always agree.
        return !(nodeElementCollection1 == nodeElementCollection2);
    }

    #endregion

    #region Public Properties

    /// <summary>
    /// Gets the keys of the lookup dictionary, if there is one.
    /// </summary>
    [Description("A collection of condition names that are keys to the condition elements in the dictionary.")]
    [JetBrains.Annotations.CanBeNull]
    [DefaultValue(null)]
    [SuppressMessage("BriviNex.VSI", "CX5203:PublicPropertiesDesignable")]
    [XmlIgnore]
    public ICollection<string>? Keys
    {
        get
        {
            // KeyedCollection creates its lookup dictionary lazily, so Dictionary is null for an
            // empty collection or one below the creation threshold. The property then returns null
            // rather than an empty set.
            if (Dictionary != null)
                return Dictionary.Keys;

            return null;
        }
    }

    #endregion

    #region Public Methods

    /// <summary>
    /// Determines whether the specified <see cref="T:System.Object"/> is equal to the current <see cref="T:System.Object"/>.
    /// </summary>
    /// <returns>
    /// true if the specified object  is equal to the current object; otherwise, false.
    /// </returns>
    /// <param name="obj">The object to compare with the current object. </param>
    public override bool Equals([JetBrains.Annotations.CanBeNull] object? obj)
    {
        // Only an exact DANodeElementCollection matches.
        if ((obj == null) || (GetType() != obj.GetType()))
            return false;
        var other = (DANodeElementCollection)obj;

        // Compares elements in order using their own Equals, so the same elements in a different
        // order are unequal.
        return this.SequenceEqual(other);
    }

    /// <summary>
    /// Serves as a hash function for a particular type. 
    /// </summary>
    /// <returns>
    /// A hash code for the current <see cref="T:System.Object"/>.
    /// </returns>
    public override int GetHashCode()
    {
        // Equals compares contents but this hash comes from the base type, so two collections with
        // equal contents are not guaranteed the same hash.
        return base.GetHashCode();
    }

    #endregion

    #region Private Properties

    // Indexer that COM clients see through the default interface, separate from the typed indexer.
    DANodeElement _DANodeElementCollection.this[string key]
    {
        get
        {
            ContractUtils.EnsuresNotNullResult<DANodeElement>();
            return default!;
        }
    }

    #endregion

    #region Private Methods

    /// <summary>
    /// Gets the key of the element.
    /// </summary>
    [JetBrains.Annotations.NotNull]
    [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "0")]
    [SuppressMessage("BriviNex.Contracts", "CX5100:ArgumentNotNullRequires")]
    protected override string GetKeyForItem([JetBrains.Annotations.NotNull] DANodeElement item)
    {
        ContractUtils.EnsuresNotNullResult<string>();
        return default!;
    }

    #endregion

    #region Explicit interface implementation for ComTypes._DANodeElementCollection

    IEnumerator _DANodeElementCollection.GetEnumerator()
    {
        ContractUtils.EnsuresNotNullResult<IEnumerator>();
        return default!;
    }

    // A COM caller passing an object that is not a DANodeElement gets an InvalidCastException.
    void _DANodeElementCollection.Add(object item)
    {
        Add((DANodeElement)item);
    }

    bool _DANodeElementCollection.Contains(string key)
    {
        // A null key from COM is replaced by the empty string, so the base Contains does not get a
        // null key.
        return Contains(key ?? "");
    }

    bool _DANodeElementCollection.Remove(string key)
    {
        // The same null-to-empty rule as Contains applies before removal.
        return Remove(key ?? "");
    }

    #endregion
}
