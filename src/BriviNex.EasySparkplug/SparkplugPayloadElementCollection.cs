using System;
using System.Collections.Generic;
using System.ComponentModel;
using JetBrains.Annotations;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Collections.Generic.Internal.Extensions;
using BriviNex.BaseLib.Collections.ObjectModel;
using BriviNex.BaseLib.Diagnostics;

namespace BriviNex.EasySparkplug;

/// <summary>
/// A collection of Sparkplug payload elements.
/// </summary>
/// <threadsafety static="true" instance="false"/>
/// <seealso cref="ISparkplugPayloadElementReadOnlyCollection"/>
[Description("A collection of Sparkplug payload elements.")]
[global::System.ComponentModel.DisplayName("Sparkplug Payload Element Collection")]
[ExceptionContractAnnotation(true)]
public class SparkplugPayloadElementCollection :
    Collection2<KeyValuePair<string, SparkplugMetricElement>>, ISparkplugPayloadElementReadOnlyCollection
{
    #region Construction and Destruction

    /// <summary>
    /// Initializes a new empty instance.
    /// </summary>
    [ThrowsNothing]
    public SparkplugPayloadElementCollection()
    {
    }

    /// <summary>
    /// Initializes a new instance containing all elements of a given collection.
    /// </summary>
    /// <remarks>
    /// The <see cref="SparkplugMetricElement"/> instances added are clones
    /// of instances in the given collection, i.e. we make a deep copy.
    /// </remarks>
    ///<param name="collection">The collection to copy elements from.</param>
    /// <exception cref="ArgumentNullException">
    /// <paramref name="collection"/> is a <see langword="null"/> reference.
    /// </exception>
    [Throws(typeof(ArgumentNullException))]
    public SparkplugPayloadElementCollection([NotNull] ISparkplugPayloadElementReadOnlyCollection collection)
    {
        Always.RequiresNotNull(collection, nameof(collection));

        // Elements are added in the source's order. This collection is not keyed, so duplicate
        // keys are all kept.
        collection.ForAll(AddElementClone);
    }

    #endregion

    #region Standard Overrides

    // Clone()
    /// <summary>
    /// Creates a new instance of this object that is a deep copy of this object.
    /// </summary>
    /// <returns>
    /// The cloned instance.
    /// </returns>
    public override object Clone()
    {
        return DeepClone();
    }

    #endregion

    #region Utility Methods

    // DeepClone()
    /// <summary>
    /// Creates a new instance of <see cref="SparkplugPayloadElementCollection"/> that is a deep copy of this instance.
    /// </summary>
    /// <returns>
    /// The cloned instance.
    /// </returns>
    [NotNull]
    [ThrowsNothing]
    private SparkplugPayloadElementCollection DeepClone()
    {
        // Passing this instance to the copy constructor reads every element and adds a clone of
        // each to a new, separate collection.
        return new SparkplugPayloadElementCollection(this);
    }

    /// <summary>
    /// Each key string is reused as is, while each value is copied through the
    /// SparkplugMetricElement copy constructor. Changes to a copied value therefore do not reach
    /// the source.
    /// </summary>
    private void AddElementClone(KeyValuePair<string, SparkplugMetricElement> pair)
    {
        Add(new KeyValuePair<string, SparkplugMetricElement>(pair.Key, new SparkplugMetricElement(pair.Value)));
    }

    #endregion
}
