using JetBrains.Annotations;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Facets;
using BriviNex.BaseLib.Media;
using BriviNex.EasyOpc.UA.PubSub;
using BriviNex.EasyOpc.UA.PubSub.Configuration;

using System;
using System.ComponentModel;
using System.Linq;
using System.Runtime.InteropServices;


namespace BriviNex.EasyOpc.UA.Browsing.Internal.PubSub;

/// <summary>
/// A node that represents an OPC UA PubSub connection.
/// </summary>
// Type registration
[CLSCompliant(true)]
[ComVisible(false)]
[Designable(false)]
[DisplayName("OPC UA PubSub Connection")]
[Facet(
    "BriviNex.EasyOpc.UA.Forms.Browsing.PubSub.Internal.UAPubSubConnectionBrowseNodeContent, BriviNex.EasyOpcForms, Version=5.84.374.1, Culture=neutral, PublicKeyToken=6faddca41dacb409",
    typeof(IContent), "{A1DB0591-3E22-43A2-A072-2B76C04BE0C0}")]
public class UAPubSubConnectionBrowseNode :
    UAPubSubObjectBrowseNode<UAPubSubConnectionElement>, IUAPubSubConnectionBrowseNode
{
    #region Constructors

    /// <summary>
    /// Constructor.
    /// </summary>
    /// <param name="pubSubConfiguration">PubSub configuration.</param>
    /// <param name="pubSubConfigurationElement">PubSub configuration element.</param>
    /// <param name="pubSubConnectionElement">PubSub connection element.</param>
    public UAPubSubConnectionBrowseNode(
        [NotNull] IUAReadOnlyPubSubConfiguration pubSubConfiguration,
        [NotNull] UAPubSubConfigurationElement pubSubConfigurationElement,
        [NotNull] UAPubSubConnectionElement pubSubConnectionElement)
        :
        base(Always.PassThroughNonNull(pubSubConfiguration, nameof(pubSubConfiguration)),
            Always.PassThroughNonNull(pubSubConnectionElement, nameof(pubSubConnectionElement)))
    {
        // The check comes after the base call, so a null configuration or connection element fails
        // before this argument is tested.
        Always.RequiresNotNull(pubSubConfigurationElement, nameof(pubSubConfigurationElement));
        PubSubConfigurationElement = pubSubConfigurationElement;
    }

    /// <summary>
    /// A copy constructor.
    /// </summary>
    /// <param name="pubSubConnectionBrowseNode">The object to copy data from.</param>
    public UAPubSubConnectionBrowseNode([NotNull] UAPubSubConnectionBrowseNode pubSubConnectionBrowseNode)
        :
        base(Always.PassThroughNonNull(pubSubConnectionBrowseNode, nameof(pubSubConnectionBrowseNode)))
    {
        // The related configuration browse node is shared by reference, not cloned.
        PubSubConfigurationBrowseNode = pubSubConnectionBrowseNode.PubSubConfigurationBrowseNode;
        // The configuration element is shared by reference, not cloned.
        PubSubConfigurationElement = pubSubConnectionBrowseNode.PubSubConfigurationElement;
    }

    #endregion


    #region Operators

    /// <summary>
    /// Determines whether two specified <see cref="UAPubSubConnectionBrowseNode"/> objects have
    /// the same value.
    /// </summary>
    /// <param name="left">A value.</param>
    /// <param name="right">Another value</param>
    /// <returns>
    /// True if <paramref name="left"/> has the same value as <paramref name="right"/>; otherwise, false.
    /// </returns>
    public static bool operator ==(
        [CanBeNull] UAPubSubConnectionBrowseNode left,
        [CanBeNull] UAPubSubConnectionBrowseNode right)
    {
        return Equals(left, right);
    }

    /// <summary>
    /// Determines whether two specified <see cref="UAPubSubConnectionBrowseNode"/> objects have
    /// different values.
    /// </summary>
    /// <param name="left">A value.</param>
    /// <param name="right">Another value</param>
    /// <returns>
    /// True if <paramref name="left"/> has a different value than <paramref name="right"/>; otherwise, false.
    /// </returns>
    public static bool operator !=(
        [CanBeNull] UAPubSubConnectionBrowseNode left,
        [CanBeNull] UAPubSubConnectionBrowseNode right)
    {
        return !Equals(left, right);
    }

    #endregion


    #region Overridden object methods

    /// <summary>
    /// Creates a copy.
    /// </summary>
    /// <returns>A copy.</returns>
    public override object Clone()
    {
        // The copy constructor carries over both the configuration browse node and the
        // configuration element.
        return DeepClone();
    }

    /// <summary>
    /// Determines whether this instance and another specified object have the same value.
    /// </summary>
    /// <param name="obj">The object to compare to this instance.</param>
    /// <returns>True if <paramref name="obj"/> is a PubSubConnectionBrowseNode and has the same value as this instance; otherwise, false.</returns>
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
        // This uses exact type matching, the same as the other browse nodes.
        if (obj.GetType() != GetType())
        {
            return false;
        }
        return Equals((UAPubSubConnectionBrowseNode) obj);
    }

    /// <summary>
    /// Returns the hash code for this instance.
    /// </summary>
    /// <returns>
    /// A 32-bit signed integer hash code.
    /// </returns>
    public override int GetHashCode()
    {
        // The hash comes from the base only, so it covers the wrapped element and the
        // configuration.
        return base.GetHashCode();
    }

    #endregion


    #region Public properties

    /// <summary>
    /// A PubSub configuration browse node.
    /// </summary>
    public IUAPubSubConfigurationBrowseNode PubSubConfigurationBrowseNode { get; set; }

    #endregion


    #region Public properties for derived classes

    /// <summary>
    /// A PubSub configuration element.
    /// </summary>
    public UAPubSubConfigurationElement PubSubConfigurationElement { get; }


    /// <summary>
    /// Gets the PubSubConnectionDescriptor.
    /// </summary>
    public UAPubSubConnectionDescriptor PubSubConnectionDescriptor => (UAPubSubConnectionDescriptor) Wrapped;

    /// <summary>
    /// A PubSub connection element.
    /// </summary>
    public UAPubSubConnectionElement PubSubConnectionElement => Wrapped;

    #endregion


    #region Private methods

    /// <summary>
    /// Determines whether this instance and another specified <see cref="UAPubSubConnectionBrowseNode"/> object have the
    /// same value.
    /// </summary>
    /// <param name="other">The object to compare to this instance.</param>
    /// <returns>True if the value of <paramref name="other"/> is the same as this instance; otherwise, false.</returns>
    protected bool Equals([NotNull] UAPubSubConnectionBrowseNode other)
    {
        Always.RequiresNotNull(other, nameof(other));
        // PubSubConfigurationElement is not compared. Two nodes that differ only in that element
        // compare equal.
        return base.Equals(other) &&
            Equals(PubSubConfigurationBrowseNode, other.PubSubConfigurationBrowseNode);
    }

    [NotNull]
    private UAPubSubConnectionBrowseNode DeepClone()
    {
        return new UAPubSubConnectionBrowseNode(this);
    }

    #endregion
}
