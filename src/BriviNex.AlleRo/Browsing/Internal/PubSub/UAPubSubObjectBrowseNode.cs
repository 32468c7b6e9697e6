using JetBrains.Annotations;
using BriviNex.BaseLib.Abstract;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.EasyOpc.UA.PubSub;
using BriviNex.EasyOpc.UA.PubSub.Configuration;

using System;
using System.Linq;
using System.Runtime.InteropServices;


namespace BriviNex.EasyOpc.UA.Browsing.Internal.PubSub;

/// <summary>
/// A base class for browse nodes that wrap objects having a pubsubConfiguration.
/// </summary>
[CLSCompliant(true)]
[ComVisible(false)]
[Designable(false)]
public class UAPubSubObjectBrowseNode<TElement> :
    WrapperNonNull<TElement>
{
    #region Constructors

    /// <summary>
    /// Constructor.
    /// </summary>
    /// <param name="pubSubConfiguration">PubSub configuration.</param>
    /// <param name="element">Element.</param>
    public UAPubSubObjectBrowseNode(
        [NotNull] IUAReadOnlyPubSubConfiguration pubSubConfiguration,
        [NotNull] TElement element)
        : base(Always.PassThroughNonNull(element, nameof(element)))
    {
        // The check on the element runs in the base call first, so a null element is reported
        // before a null configuration.
        Always.RequiresNotNull(pubSubConfiguration, nameof(pubSubConfiguration));
        PubSubConfiguration = pubSubConfiguration;
    }

    /// <summary>
    /// A copy constructor.
    /// </summary>
    /// <param name="pubSubObjectBrowseNode">The object to copy data from.</param>
    public UAPubSubObjectBrowseNode([NotNull] UAPubSubObjectBrowseNode<TElement> pubSubObjectBrowseNode)
        : base(Always.PassThroughNonNull(pubSubObjectBrowseNode, nameof(pubSubObjectBrowseNode)))
    {
        // The configuration is shared, not copied. Equality compares it by reference, so a clone
        // stays equal to its source.
        PubSubConfiguration = pubSubObjectBrowseNode.PubSubConfiguration;
    }

    #endregion


    #region Operators

    /// <summary>
    /// Determines whether two specified <see cref="UAPubSubObjectBrowseNode{TElement}"/> objects have
    /// the same value.
    /// </summary>
    /// <param name="left">A value.</param>
    /// <param name="right">Another value</param>
    /// <returns>
    /// True if <paramref name="left"/> has the same value as <paramref name="right"/>; otherwise, false.
    /// </returns>
    public static bool operator ==(
        [CanBeNull] UAPubSubObjectBrowseNode<TElement> left,
        [CanBeNull] UAPubSubObjectBrowseNode<TElement> right)
    {
        return Equals(left, right);
    }

    /// <summary>
    /// Determines whether two specified <see cref="UAPubSubObjectBrowseNode{TElement}"/> objects have
    /// different values.
    /// </summary>
    /// <param name="left">A value.</param>
    /// <param name="right">Another value</param>
    /// <returns>
    /// True if <paramref name="left"/> has a different value than <paramref name="right"/>; otherwise, false.
    /// </returns>
    public static bool operator !=(
        [CanBeNull] UAPubSubObjectBrowseNode<TElement> left,
        [CanBeNull] UAPubSubObjectBrowseNode<TElement> right)
    {
        return !Equals(left, right);
    }

    #endregion


    #region Public properties

    /// <summary>
    /// Gets the pub-sub configuration.
    /// </summary>
    [NotNull]
    public IUAReadOnlyPubSubConfiguration PubSubConfiguration { get; }

    #endregion


    #region Overridden object methods

    /// <summary>
    /// Creates a copy.
    /// </summary>
    /// <returns>A copy.</returns>
    public override object Clone()
    {
        // This is private and non-virtual, so a derived class that does not override Clone would
        // get an instance of this base type.
        return DeepClone();
    }

    /// <summary>
    /// Determines whether this instance and another specified object have the same value.
    /// </summary>
    /// <param name="obj">The object to compare to this instance.</param>
    /// <returns>True if <paramref name="obj"/> is a PubSubObjectBrowseNode and has the same value as this instance; otherwise, false.</returns>
    public override bool Equals(object obj)
    {
        if (obj is null)
        {
            return false;
        }
        if (ReferenceEquals(this, obj))
        {
            return true;
        }
        // This uses exact type matching, so different node subclasses that wrap the same element
        // never compare equal.
        if (obj.GetType() != GetType())
        {
            return false;
        }
        return Equals((UAPubSubObjectBrowseNode<TElement>) obj);
    }

    /// <summary>
    /// Returns the hash code for this instance.
    /// </summary>
    /// <returns>
    /// A 32-bit signed integer hash code.
    /// </returns>
    public override int GetHashCode()
    {
        // The wrapped element's hash is multiplied by 397 and then XORed with the configuration's
        // hash. Because * binds tighter than ^, this equals (base * 397) ^ config.
        return base.GetHashCode() * 397 ^ PubSubConfiguration.GetHashCode();
    }

    #endregion


    #region Private methods

    /// <summary>
    /// Determines whether this instance and another specified <see cref="UAPubSubObjectBrowseNode{TElement}"/> object have the
    /// same value.
    /// </summary>
    /// <param name="other">The object to compare to this instance.</param>
    /// <returns>True if the value of <paramref name="other"/> is the same as this instance; otherwise, false.</returns>
    protected bool Equals([NotNull] UAPubSubObjectBrowseNode<TElement> other)
    {
        Always.RequiresNotNull(other, nameof(other));
        // The configuration is compared by reference. Configurations that are equal but are
        // separate instances make the nodes unequal.
        return base.Equals(other) &&
            ReferenceEquals(PubSubConfiguration, other.PubSubConfiguration);
    }

    /// <summary>
    /// The copy shares both the wrapped element and the configuration with the source.
    /// </summary>
    [NotNull]
    private UAPubSubObjectBrowseNode<TElement> DeepClone()
    {
        return new UAPubSubObjectBrowseNode<TElement>(this);
    }
    #endregion

}
