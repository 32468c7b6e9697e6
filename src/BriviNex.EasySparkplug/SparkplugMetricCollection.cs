using System;
using System.Collections.Generic;
using System.Globalization;
using JetBrains.Annotations;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Collections.Generic.Extensions;
using BriviNex.BaseLib.Collections.Generic.Internal.Extensions;
using BriviNex.BaseLib.Collections.ObjectModel.Extensions;
using BriviNex.BaseLib.Collections.ObjectModel.Internal;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Internal;

namespace BriviNex.EasySparkplug;

/// <summary>
/// A collection of Sparkplug metrics, with elements of <see cref="SparkplugMetric"/>.
/// </summary>
/// <remarks>
/// The collection is keyed, using the <see cref="SparkplugMetric.Name"/> property as the key.
/// <para>
/// If an item with the same key exists in the collection already, the existing item will be silently replaced.
/// </para>
/// </remarks>
/// <seealso cref="SparkplugMetricAddressSpaceRoot.Metrics">SparkplugMetricAddressSpaceRoot.Metrics Property</seealso>
[Serializable]
[CLSCompliant(true)]
[Designable]
[global::System.ComponentModel.DisplayName("Sparkplug Metric Collection")]
[ExceptionContractAnnotation(true)]
public class SparkplugMetricCollection : SelectorDefinedKeyedCollection<string, SparkplugMetric>
{
    #region Construction and Destruction

    /// <summary>
    /// Creates an empty collection.
    /// </summary>
    [ThrowsNothing]
    public SparkplugMetricCollection() :
        base(metric => metric.Name)
    {
    }

    /// <summary>
    /// Creates a collection containing the given items.
    /// </summary>
    /// <param name="items">
    /// The items.
    /// </param>
    /// <exception cref="ArgumentNullException">
    /// <paramref name="items"/> is a <see langword="null"/> reference.
    /// </exception>
    [Throws(typeof(ArgumentNullException))]
    public SparkplugMetricCollection([NotNull] IEnumerable<SparkplugMetric> items) :
        this()
    {
        // The null check must come before the cast and AddRange, so a null argument throws
        // ArgumentNullException instead of failing inside the range add. Items sharing a Name
        // replace earlier ones, so the count can end up lower than the number of items passed.
        Always.RequiresNotNull(items, nameof(items));

        ((ICollection<SparkplugMetric>)this).AddRange(items);
    }

    /// <summary>
    /// Creates an empty collection, using the given <see cref="dictionaryCreationThreshold"/> value.
    /// </summary>
    /// <param name="dictionaryCreationThreshold">
    /// The <see cref="SelectorDefinedKeyedCollection{K,T}.DictionaryCreationThreshold"/> property value to be used for the new collection.
    /// </param>
    /// <exception cref="ArgumentOutOfRangeException">
    /// <para><paramref name="dictionaryCreationThreshold"/> is a negative number missing the special <c>-1</c> value.</para>
    /// </exception>
    [Throws(typeof(ArgumentOutOfRangeException))]
    public SparkplugMetricCollection([ValueLimits(-1, int.MaxValue)] int dictionaryCreationThreshold) : base(
        metric => metric.Name,
        EqualityComparer<string>.Default,
        dictionaryCreationThreshold)
    {
    }

    /// <summary>
    /// Creates a copy of the given <see cref="SparkplugMetricCollection"/>.
    /// </summary>
    /// <param name="metricCollection">
    /// The <see cref="SparkplugMetricCollection"/> to be copied.
    /// </param>
    /// <exception cref="ArgumentNullException">
    /// <paramref name="metricCollection"/> is a <see langword="null"/> reference.
    /// </exception>
    [Throws(typeof(ArgumentNullException))]
    public SparkplugMetricCollection([NotNull][ItemNotNull] SparkplugMetricCollection metricCollection) :
        base(Always.PassThroughAllNonNull(metricCollection, nameof(metricCollection)))
    {
    }

    #endregion

    #region Operators

    // == operator
    /// <summary>
    /// Compares two collections for equality.
    /// </summary>
    /// <param name="left">
    /// Left-hand side collection.
    /// </param>
    /// <param name="right">
    /// Right-hand side collection.
    /// </param>
    /// <returns>
    /// <see langword="true"/> if the collections are equal, <see langword="false"/> otherwise.
    /// </returns>
    [ThrowsNothing]
    public static bool operator ==(
        [CanBeNullAttribute][ItemNotNull] SparkplugMetricCollection left,
        [CanBeNullAttribute][ItemNotNull] SparkplugMetricCollection right)
    {
        // Each side may be null, but a non-null side must not contain null elements. That keeps
        // the element comparison below from meeting a null metric.
        Always.RequiresNullOrAllNotNull(left, nameof(left));
        Always.RequiresNullOrAllNotNull(right, nameof(right));

        // object.Equals returns true when both are null and false when only one is. Otherwise it
        // calls the Equals override, so the operator compares contents rather than references.
        return object.Equals(left, right);
    }

    // != operator
    /// <summary>
    /// Compares two collections for inequality.
    /// </summary>
    /// <param name="left">
    /// Left-hand side collection.
    /// </param>
    /// <param name="right">
    /// Right-hand side collection.
    /// </param>
    /// <returns>
    /// <see langword="true"/> if the collections are not equal, <see langword="false"/> otherwise.
    /// </returns>
    [ThrowsNothing]
    public static bool operator !=(
        [CanBeNullAttribute][ItemNotNull] SparkplugMetricCollection left,
        [CanBeNullAttribute][ItemNotNull] SparkplugMetricCollection right)
    {
        // The same preconditions as the == operator apply here, so the two operators accept
        // exactly the same inputs.
        Always.RequiresNullOrAllNotNull(left, nameof(left));
        Always.RequiresNullOrAllNotNull(right, nameof(right));

        // This is defined as the exact negation of ==, so for any pair of arguments exactly one of
        // the two operators is true.
        return !object.Equals(left, right);
    }

    #endregion

    #region Standard Overrides

    // Equals()
    /// <summary>
    /// Determines if the current collection is equal to another object.
    /// </summary>
    /// <param name="obj">
    /// Object to compare the collection to.
    /// </param>
    /// <returns>
    /// <see langword="true"/> if the given object is a collection and it is equal to the current one, <see langword="false"/> otherwise.
    /// </returns>
    public override bool Equals(object obj)
    {
        // A null argument is never equal. This check runs first, so the type test below only ever
        // sees a non-null object.
        if (obj is null)
            return false;
        // Identity is a shortcut that skips the element-by-element comparison when both references
        // are the same instance.
        if (ReferenceEquals(this, obj))
            return true;

        // Only another SparkplugMetricCollection, or a subclass of it, can be equal. A different
        // collection type holding the same metrics compares unequal.
        return (obj is SparkplugMetricCollection collection) && Equals(collection);
    }

    // GetHashCode()
    /// <summary>
    /// Serves as a hash function for the collection type.
    /// </summary>
    /// <returns>
    /// A hash code for the current collection.
    /// </returns>
    public override int GetHashCode()
    {
        // The hash is built from the elements so that it stays consistent with the content-based
        // Equals: two collections that compare equal must hash alike. Changing the collection
        // after it has been stored in a hashed container changes its hash.
        return this.HashCodeOfElements(false);
    }

    // ToString()
    /// <summary>
    /// Returns a string representation of this instance.
    /// </summary>
    /// <returns>
    /// A string representation.
    /// </returns>
    [MustUseReturnValue]
    [ThrowsNothing]
    public override string ToString()
    {
        // The result depends on the current culture, so the text can differ between threads or
        // machines. Use it for display only, not as a key.
        return this.ToStringWithCount(CultureInfo.CurrentCulture, ArrayFormattingParameters.FirstElement);
    }

    // Clone()
    /// <summary>
    /// Creates a new instance of this object that is a deep copy of this instance.
    /// </summary>
    /// <returns>
    /// Copy of the collection.
    /// </returns>
    public override object Clone()
    {
        // The returned copy always has the runtime type SparkplugMetricCollection, even when the
        // instance is a subclass.
        return DeepClone();
    }

    #endregion

    #region Utility Methods

    // DeepClone()
    /// <summary>
    /// Creates a new instance of <see cref="SparkplugMetricCollection"/> that is a deep copy of this instance.
    /// </summary>
    /// <returns>
    /// Copy of the collection.
    /// </returns>
    [NotNull]
    [ItemNotNull]
    [ThrowsNothing]
    private SparkplugMetricCollection DeepClone()
    {
        // The copy is made through the copy constructor, so it gets the Name key selector from the
        // parameterless base setup. It rejects a source that contains null elements.
        return new SparkplugMetricCollection(this);
    }

    // Equals()
    /// <summary>
    /// Determines if the current collection is equal to another <see cref="SparkplugMetricCollection"/>.
    /// </summary>
    /// <param name="other">
    /// <see cref="SparkplugMetricCollection"/> to compare the current collection to.
    /// </param>
    /// <returns>
    /// <see langword="true"/> if the collections are equal, <see langword="false"/> otherwise.
    /// </returns>
    [ThrowsNothing]
    private bool Equals([NotNull][ItemNotNull] SparkplugMetricCollection other)
    {
        // Equality depends on the base ContentEquals. Equals and GetHashCode must stay based on
        // the same notion of content, or hashed lookups will break.
        return this.ContentEquals(other);
    }

    #endregion
}
