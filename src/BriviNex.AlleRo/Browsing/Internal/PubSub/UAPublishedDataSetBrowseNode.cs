using JetBrains.Annotations;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Facets;
using BriviNex.BaseLib.Media;
using BriviNex.BaseLib.OperationModel;
using BriviNex.BaseLib.OperationModel.Generic;
using BriviNex.EasyOpc.UA.PubSub;
using BriviNex.EasyOpc.UA.PubSub.Configuration;

using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Runtime.InteropServices;


namespace BriviNex.EasyOpc.UA.Browsing.Internal.PubSub;

/// <summary>
/// A node that represents an OPC UA PubSub PublishedDataSet element.
/// </summary>
// Type registration
[CLSCompliant(true)]
[ComVisible(false)]
[Designable(false)]
[DisplayName("OPC UA Published DataSet")]
[Facet(
    "BriviNex.EasyOpc.UA.Forms.Browsing.PubSub.Internal.UAPublishedDataSetBrowseNodeContent, BriviNex.EasyOpcForms, Version=5.84.374.1, Culture=neutral, PublicKeyToken=6faddca41dacb409",
    typeof(IContent), "{A1DB0591-3E22-43A2-A072-2B76C04BE0C0}")]
public class UAPublishedDataSetBrowseNode :
    UAPubSubObjectBrowseNode<UAPublishedDataSetElement>, IUADataSetMetaDataBrowseNode, IUAPublishedDataSetBrowseNode
{
    #region Constructors

    /// <summary>
    /// Constructor.
    /// </summary>
    /// <param name="pubSubConfiguration">PubSub configuration.</param>
    /// <param name="dataSetFolderPath">DataSet folder path.</param>
    /// <param name="publishedDataSetElement">PublishedDataSet element.</param>
    public UAPublishedDataSetBrowseNode(
        [NotNull] IUAReadOnlyPubSubConfiguration pubSubConfiguration,
        [CanBeNull] IEnumerable<string> dataSetFolderPath,
        [NotNull] UAPublishedDataSetElement publishedDataSetElement)
        :
        base(Always.PassThroughNonNull(pubSubConfiguration, nameof(pubSubConfiguration)),
            Always.PassThroughNonNull(publishedDataSetElement, nameof(publishedDataSetElement)))
    {
        // The path is copied into a new list, so later changes to the caller's sequence do not
        // affect the node. A null path stays null.
        DataSetFolderPath = dataSetFolderPath?.ToList();
    }

    /// <summary>
    /// A copy constructor.
    /// </summary>
    /// <param name="publishedDataSetBrowseNode">The object to copy data from.</param>
    public UAPublishedDataSetBrowseNode([NotNull] UAPublishedDataSetBrowseNode publishedDataSetBrowseNode)
        :
        base(Always.PassThroughNonNull(publishedDataSetBrowseNode, nameof(publishedDataSetBrowseNode)))
    {
        // The copy shares the same list instance as the source, so adding a folder to one node
        // changes the other as well.
        DataSetFolderPath = publishedDataSetBrowseNode.DataSetFolderPath;
        // The related browse nodes are copied by reference. Equality compares them with their own
        // Equals.
        DataSetWriterBrowseNode = publishedDataSetBrowseNode.DataSetWriterBrowseNode;
        PubSubConfigurationBrowseNode = publishedDataSetBrowseNode.PubSubConfigurationBrowseNode;
    }

    #endregion


    #region Operators

    /// <summary>
    /// Determines whether two specified <see cref="UAPublishedDataSetBrowseNode"/> objects have
    /// the same value.
    /// </summary>
    /// <param name="left">A value.</param>
    /// <param name="right">Another value</param>
    /// <returns>
    /// True if <paramref name="left"/> has the same value as <paramref name="right"/>; otherwise, false.
    /// </returns>
    public static bool operator ==(
        [CanBeNull] UAPublishedDataSetBrowseNode left,
        [CanBeNull] UAPublishedDataSetBrowseNode right)
    {
        return Equals(left, right);
    }

    /// <summary>
    /// Determines whether two specified <see cref="UAPublishedDataSetBrowseNode"/> objects have
    /// different values.
    /// </summary>
    /// <param name="left">A value.</param>
    /// <param name="right">Another value</param>
    /// <returns>
    /// True if <paramref name="left"/> has a different value than <paramref name="right"/>; otherwise, false.
    /// </returns>
    public static bool operator !=(
        [CanBeNull] UAPublishedDataSetBrowseNode left,
        [CanBeNull] UAPublishedDataSetBrowseNode right)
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
        // The copy constructor copies the folder path and both related browse nodes, so the clone
        // compares equal to its source.
        return DeepClone();
    }

    /// <summary>
    /// Determines whether this instance and another specified object have the same value.
    /// </summary>
    /// <param name="obj">The object to compare to this instance.</param>
    /// <returns>True if <paramref name="obj"/> is a PublishedDataSetBrowseNode and has the same value as this instance; otherwise, false.</returns>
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
        // This requires an exact runtime type match, so a subclass instance never equals a
        // UAPublishedDataSetBrowseNode.
        if (obj.GetType() != GetType())
        {
            return false;
        }
        return Equals((UAPublishedDataSetBrowseNode) obj);
    }

    /// <summary>
    /// Returns the hash code for this instance.
    /// </summary>
    /// <returns>
    /// A 32-bit signed integer hash code.
    /// </returns>
    public override int GetHashCode()
    {
        // The folder path and related nodes are left out of the hash. They are also left out of
        // Equals, so hashing stays consistent.
        return base.GetHashCode();
    }

    #endregion


    #region Public properties

    /// <summary>
    /// A data set writer browse node.
    /// </summary>
    public IUADataSetWriterBrowseNode DataSetWriterBrowseNode { get; set; }

    /// <summary>
    /// Gets the node itself.
    /// </summary>
    public IUAPublishedDataSetBrowseNode PublishedDataSetBrowseNode => this;

    /// <summary>
    /// A PubSub configuration browse node.
    /// </summary>
    public IUAPubSubConfigurationBrowseNode PubSubConfigurationBrowseNode { get; set; }


    /// <summary>
    /// Returns the DataSet meta-data.
    /// </summary>
    public ValueResult<UADataSetMetaData> GetDataSetMetaData()
    {
        // This always reports success. The result may still carry a null meta-data value if the
        // element has none.
        return ValueResult.Success(Wrapped.DataSetMetaData);
    }

    #endregion


    #region Public properties for derived classes

    /// <summary>
    /// DataSet folder path, if it is known.
    /// </summary>
    public List<string> DataSetFolderPath { get; }

    /// <summary>
    /// Gets the published dataset element.
    /// </summary>
    public UAPublishedDataSetElement PublishedDataSetElement => Wrapped;

    /// <summary>
    /// Gets the Published DataSet name.
    /// </summary>
    public string PublishedDataSetName => Wrapped.Name;

    /// <summary>
    /// Returns the published data set source element.
    /// </summary>
    public ValueResult<UAPublishedDataSetSourceElement> GetPublishedDataSetSourceElement()
    {
        // Any exception thrown by the lookup is captured in the returned result rather than
        // propagated. The folder path may be null.
        return ValueResult.PerformOperation(() => PubSubConfiguration.GetPublishedDataSetSourceElement(PublishedDataSetName, DataSetFolderPath));
    }

    #endregion


    #region Private methods

    /// <summary>
    /// Determines whether this instance and another specified <see cref="UAPublishedDataSetBrowseNode"/> object have the
    /// same value.
    /// </summary>
    /// <param name="other">The object to compare to this instance.</param>
    /// <returns>True if the value of <paramref name="other"/> is the same as this instance; otherwise, false.</returns>
    protected bool Equals([NotNull] UAPublishedDataSetBrowseNode other)
    {
        Always.RequiresNotNull(other, nameof(other));
        // DataSetFolderPath takes no part in equality, so nodes that differ only by folder path
        // compare equal.
        return base.Equals(other) &&
            Equals(DataSetWriterBrowseNode, other.DataSetWriterBrowseNode) &&
            Equals(PubSubConfigurationBrowseNode, other.PubSubConfigurationBrowseNode);
    }

    [NotNull]
    private UAPublishedDataSetBrowseNode DeepClone()
    {
        return new UAPublishedDataSetBrowseNode(this);
    }

    #endregion
}
