using System;
using System.Collections;
using System.ComponentModel;
using System.Diagnostics;
using System.Globalization;
using System.Linq;
using System.Runtime.InteropServices;
using JetBrains.Annotations;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Collections;
using BriviNex.BaseLib.Collections.ComTypes;
using BriviNex.BaseLib.Collections.Generic.Internal.Extensions;
using BriviNex.BaseLib.Collections.ObjectModel.Extensions;
using BriviNex.BaseLib.Collections.ObjectModel.Internal;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Internal;
using BriviNex.BaseLib.Testing;

namespace BriviNex.EasyOpc.UA.PubSub.Configuration;

/// <summary>
/// A collection of OPC-UA published datasets.
/// </summary>
/// <remarks>
/// <para>
/// <b>UAPublishedDataSetDataCollection</b> is a collection of <see cref="UAPublishedDataSetData"/> objects.
/// It is a type of keyed collection - the keys being <see cref="UAPublishedDataSetData.Name"/>.
/// </para>
/// </remarks>
/// <threadsafety static="true" instance="false" />
[Serializable]
[ClassInterface(ClassInterfaceType.None)]
[ComDefaultInterface(typeof(ComTypes._UAPublishedDataSetDataCollection))]
[ComVisible(true)]
[Designable]
[CLSCompliant(true)]
[Description("A collection of OPC-UA published datasets.")]
[DisplayName("OPC-UA Published Dataset Data Collection")]
[Guid("84FB0CD5-AC87-4C98-9E52-F314F1BA743B")]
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
public sealed class UAPublishedDataSetDataCollection
    : SelectorDefinedKeyedCollection<string, UAPublishedDataSetData>, ComTypes._UAPublishedDataSetDataCollection
{

    #region Constructors

    /// <summary>
    /// Default constructor.
    /// </summary>
    public UAPublishedDataSetDataCollection()
        : base(data => data.Name)
    {
    }

    /// <summary>
    /// Copy constructor.
    /// </summary>
    /// <param name="publishedDataSetDataCollection">Source collection to copy.</param>
    public UAPublishedDataSetDataCollection([ItemNotNull][NotNull] UAPublishedDataSetDataCollection publishedDataSetDataCollection)
        : base(Always.PassThroughAllNonNull(publishedDataSetDataCollection, nameof(publishedDataSetDataCollection)))
    {
    }

    #endregion

    #region Operators

    /// <summary>
    /// Equality operator.
    /// </summary>
    /// <param name="left">Left collection.</param>
    /// <param name="right">Right collection.</param>
    /// <returns>
    /// <b>true</b> if <b>left</b> is equal to <b>right</b>; <b>false</b> otherwise.
    /// </returns>
    public static bool operator ==([ItemNotNull][CanBeNull] UAPublishedDataSetDataCollection left,
        [ItemNotNull][CanBeNull] UAPublishedDataSetDataCollection right)
    {
        // As with Equals, a null operand is allowed but a non-null collection must not contain
        // null elements.
        left.RequiresNullOrAllNotNull();
        right.RequiresNullOrAllNotNull();

        // The static object.Equals handles nulls and same references, then calls the Equals
        // override on the left operand.
        return Equals(left, right);
    }

    /// <summary>
    /// Inequality operator.
    /// </summary>
    /// <param name="left">Left collection.</param>
    /// <param name="right">Right collection.</param>
    /// <returns>
    /// <b>true</b> if <b>left</b> is not equal to <b>right</b>; <b>false</b> otherwise.
    /// </returns>
    public static bool operator !=([ItemNotNull][CanBeNull] UAPublishedDataSetDataCollection left,
        [ItemNotNull][CanBeNull] UAPublishedDataSetDataCollection right)
    {
        left.RequiresNullOrAllNotNull();
        right.RequiresNullOrAllNotNull();

        return !Equals(left, right);
    }

    #endregion

    #region Object overrides

    /// <summary>
    /// Determines whether the specified object is equal to this object.
    /// </summary>
    /// <param name="obj">Object to compare with.</param>
    /// <returns>True if the specified object is equal to the current object; otherwise, false.</returns>
    public override bool Equals(object? obj)
    {
        if (obj == null)
        {
            return false;
        }
        if (ReferenceEquals(this, obj))
        {
            return true;
        }
        // Any object that is not of this type compares unequal; otherwise content comparison
        // decides.
        return obj is UAPublishedDataSetDataCollection other && Equals(other);
    }

    /// <summary>
    /// Returns a hash code for this object.
    /// </summary>
    /// <returns>A hash code for the current object.</returns>
    public override int GetHashCode()
    {
        // The false argument is passed so the hash fits content equality for a keyed collection;
        // it must stay consistent with ContentEquals.
        return this.HashCodeOfElements(false);
    }

    /// <summary>
    /// Converts the value of this instance to its equivalent string representation.
    /// </summary>
    /// <returns>String representation.</returns>
    public override string ToString()
    {
        return "Datasets: " + this.ToStringWithCount(CultureInfo.CurrentCulture, ArrayFormattingParameters.FirstElement);
    }

    #endregion

    #region ComTypes._UAPublishedDataSetDataCollection functionality

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    string ComTypes._UAPublishedDataSetDataCollection.DisplayString => ToString();

    // A null key from COM is mapped to the empty string, because keyed lookup does not accept null
    // keys.
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    UAPublishedDataSetData ComTypes._UAPublishedDataSetDataCollection.this[string key] => this[key ?? ""];

    IEnumerator ComTypes._UAPublishedDataSetDataCollection.GetEnumerator()
    {
        return GetEnumerator();
    }

    void ComTypes._UAPublishedDataSetDataCollection.Add(object item)
    {
        item.RequiresNotNull();
        Add((UAPublishedDataSetData)item);
    }

    bool ComTypes._UAPublishedDataSetDataCollection.Contains(object item)
    {
        item.RequiresNotNull();
        return Contains((UAPublishedDataSetData)item);
    }

    int ComTypes._UAPublishedDataSetDataCollection.IndexOf(object item)
    {
        item.RequiresNotNull();
        return IndexOf((UAPublishedDataSetData)item);
    }

    // Removal is by key, the dataset Name, not by element; null is again treated as the
    // empty-string key.
    bool ComTypes._UAPublishedDataSetDataCollection.Remove(string key)
    {
        return Remove(key ?? "");
    }

    // COM clients get a separate snapshot array wrapped in a vector, so changing it does not
    // change this collection.
    _ElasticVector ComTypes._UAPublishedDataSetDataCollection.ToList()
    {
        object[] itemsArray = this.ToArray();
        return new ElasticVector(itemsArray);
    }

    // The out parameter is set on both paths, so a COM caller always receives a defined value; it
    // is null when the key is absent.
    bool ComTypes._UAPublishedDataSetDataCollection.TryGetValue(string key, out object item)
    {
        if (!TryGetValue(key ?? "", out var data))
        {
            item = null;
            return false;
        }
        item = data;
        return true;
    }

    #endregion

    #region ICloneable functionality

    /// <summary>
    /// Clones this object.
    /// </summary>
    /// <returns>A clone of this object.</returns>
    public override object Clone()
    {
        // Clone goes through the copy constructor, so the resulting collection has its own key
        // index separate from this one.
        return DeepClone();
    }

    #endregion

    /// <summary>
    /// Returns a clone of this object with a run-time determined type.
    /// </summary>
    /// <returns>A clone of this object.</returns>
    [ItemNotNull][NotNull]
    private UAPublishedDataSetDataCollection DeepClone()
    {
        return new UAPublishedDataSetDataCollection(this);
    }

    // ContentEquals defines the equality used by both operators and the object override;
    // GetHashCode must agree with it.
    private bool Equals([ItemNotNull][NotNull] UAPublishedDataSetDataCollection other)
    {
        return this.ContentEquals(other);
    }
}
