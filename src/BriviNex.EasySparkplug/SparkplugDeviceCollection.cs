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
/// A collection of Sparkplug devices, with elements of <see cref="SparkplugDevice"/>.
/// </summary>
/// <remarks>
/// The collection is keyed, using the <see cref="SparkplugDevice.DeviceId"/> property as the key.
/// <para>
/// If an item with the same key exists in the collection already, the existing item will be silently replaced.
/// </para>
/// </remarks>
/// <seealso cref="SparkplugDeviceAddressSpaceRoot.Devices">SparkplugDeviceAddressSpaceRoot.Devices Property</seealso>
[Serializable]
[CLSCompliant(true)]
[Designable]
[global::System.ComponentModel.DisplayName("Sparkplug Device Collection")]
[ExceptionContractAnnotation(true)]
public class SparkplugDeviceCollection : SelectorDefinedKeyedCollection<string, SparkplugDevice>
{
    #region Construction and Destruction

    /// <summary>
    /// Creates an empty collection.
    /// </summary>
    [ThrowsNothing]
    public SparkplugDeviceCollection() :
        base(device => device.DeviceId)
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
    public SparkplugDeviceCollection([NotNull] IEnumerable<SparkplugDevice> items) :
        this()
    {
        // The null check must come before the cast and AddRange, so a null argument throws
        // ArgumentNullException instead of failing inside the range add. Items sharing a DeviceId
        // replace earlier ones, so the count can end up lower than the number of items passed.
        Always.RequiresNotNull(items, nameof(items));

        ((ICollection<SparkplugDevice>)this).AddRange(items);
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
    public SparkplugDeviceCollection([ValueLimits(-1, int.MaxValue)] int dictionaryCreationThreshold) : base(
        device => device.DeviceId,
        EqualityComparer<string>.Default,
        dictionaryCreationThreshold)
    {
    }

    /// <summary>
    /// Creates a copy of the given <see cref="SparkplugDeviceCollection"/>.
    /// </summary>
    /// <param name="deviceCollection">
    /// The <see cref="SparkplugDeviceCollection"/> to be copied.
    /// </param>
    /// <exception cref="ArgumentNullException">
    /// <paramref name="deviceCollection"/> is a <see langword="null"/> reference.
    /// </exception>
    [Throws(typeof(ArgumentNullException))]
    public SparkplugDeviceCollection([NotNull][ItemNotNull] SparkplugDeviceCollection deviceCollection) :
        base(Always.PassThroughAllNonNull(deviceCollection, nameof(deviceCollection)))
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
        [CanBeNullAttribute][ItemNotNull] SparkplugDeviceCollection left,
        [CanBeNullAttribute][ItemNotNull] SparkplugDeviceCollection right)
    {
        // Each side may be null, but a non-null side must not contain null elements. That keeps
        // the element comparison below from meeting a null device.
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
        [CanBeNullAttribute][ItemNotNull] SparkplugDeviceCollection left,
        [CanBeNullAttribute][ItemNotNull] SparkplugDeviceCollection right)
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

        // Only another SparkplugDeviceCollection, or a subclass of it, can be equal. A different
        // collection type holding the same devices compares unequal.
        return (obj is SparkplugDeviceCollection collection) && Equals(collection);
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
        // The returned copy always has the runtime type SparkplugDeviceCollection, even when the
        // instance is a subclass.
        return DeepClone();
    }

    #endregion

    #region Utility Methods

    // DeepClone()
    /// <summary>
    /// Creates a new instance of <see cref="SparkplugDeviceCollection"/> that is a deep copy of this instance.
    /// </summary>
    /// <returns>
    /// Copy of the collection.
    /// </returns>
    [NotNull]
    [ItemNotNull]
    [ThrowsNothing]
    private SparkplugDeviceCollection DeepClone()
    {
        // The copy is made through the copy constructor, so it gets the DeviceId key selector from
        // the parameterless base setup. It rejects a source that contains null elements.
        return new SparkplugDeviceCollection(this);
    }

    // Equals()
    /// <summary>
    /// Determines if the current collection is equal to another <see cref="SparkplugDeviceCollection"/>.
    /// </summary>
    /// <param name="other">
    /// <see cref="SparkplugDeviceCollection"/> to compare the current collection to.
    /// </param>
    /// <returns>
    /// <see langword="true"/> if the collections are equal, <see langword="false"/> otherwise.
    /// </returns>
    [ThrowsNothing]
    private bool Equals([NotNull][ItemNotNull] SparkplugDeviceCollection other)
    {
        // Equality depends on the base ContentEquals. Equals and GetHashCode must stay based on
        // the same notion of content, or hashed lookups will break.
        return this.ContentEquals(other);
    }

    #endregion
}
