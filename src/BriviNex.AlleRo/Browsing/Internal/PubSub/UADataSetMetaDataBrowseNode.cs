using System;
using System.ComponentModel;
using System.Runtime.InteropServices;

using JetBrains.Annotations;
using BriviNex.BaseLib.Abstract;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Facets;
using BriviNex.BaseLib.Media;
using BriviNex.BaseLib.OperationModel;
using BriviNex.BaseLib.OperationModel.Generic;
using BriviNex.EasyOpc.UA.PubSub.Configuration;

namespace BriviNex.EasyOpc.UA.Browsing.Internal.PubSub
{
    /// <summary>
    /// Browse node for UA DataSet metadata.
    /// </summary>
    [CLSCompliant(true)]
    [ComVisible(false)]
    [Designable(false)]
    [DisplayName("OPC UA DataSet Metadata")]
    [Facet("BriviNex.EasyOpc.UA.Forms.Browsing.PubSub.Internal.UADataSetMetaDataBrowseNodeContent, BriviNex.EasyOpcForms, Version=5.84.374.1, Culture=neutral, PublicKeyToken=6faddca41dacb409",
        typeof(IContent), "{A1DB0591-3E22-43A2-A072-2B76C04BE0C0}")]

    public class UADataSetMetaDataBrowseNode : WrapperNonNull<UADataSetMetaData>, IUADataSetMetaDataBrowseNode
    {
        /// <summary>
        ///   Constructor.
        /// </summary>
        /// <param name="dataSetMetaData">DataSet metadata.</param>
        public UADataSetMetaDataBrowseNode([NotNull] UADataSetMetaData dataSetMetaData)
            : base(Always.PassThroughNonNull(dataSetMetaData))
        {
        }

        /// <summary>
        /// Copy constructor.
        /// </summary>
        /// <param name="dataSetMetaDataBrowseNode">The metadata browse node to clone.</param>
        public UADataSetMetaDataBrowseNode([NotNull] UADataSetMetaDataBrowseNode dataSetMetaDataBrowseNode)
            : base(Always.PassThroughNonNull(dataSetMetaDataBrowseNode))
        {
            // The three related browse nodes are copied by reference; the clone shares them with
            // the source rather than holding copies.
            this.DataSetWriterBrowseNode = dataSetMetaDataBrowseNode.DataSetWriterBrowseNode;
            this.PublishedDataSetBrowseNode = dataSetMetaDataBrowseNode.PublishedDataSetBrowseNode;
            this.PubSubConfigurationBrowseNode = dataSetMetaDataBrowseNode.PubSubConfigurationBrowseNode;
        }

        /// <summary>
        ///   Compares two objects for equality.
        /// </summary>
        /// <param name="left">
        ///   Left operand of the comparison.
        /// </param>
        /// <param name="right">
        ///   Right operand of the comparison.
        /// </param>
        /// <returns>
        ///   Result of the comparison.
        /// </returns>
        public static bool operator ==([CanBeNull] UADataSetMetaDataBrowseNode left, [CanBeNull] UADataSetMetaDataBrowseNode right)
        {
            return Equals(left, right);
        }

        /// <summary>
        ///   Compares two objects for inequality.
        /// </summary>
        /// <param name="left">
        ///   Left operand of the comparison.
        /// </param>
        /// <param name="right">
        ///   Right operand of the comparison.
        /// </param>
        /// <returns>
        ///   Result of the comparison.
        /// </returns>
        public static bool operator !=(
            [CanBeNull] UADataSetMetaDataBrowseNode left,
            [CanBeNull] UADataSetMetaDataBrowseNode right)
        {
            return !Equals(left, right);
        }

        /// <summary>
        ///   DataSetWriter browse node.
        /// </summary>
        public IUADataSetWriterBrowseNode DataSetWriterBrowseNode { get; set; }

        /// <summary>
        ///   PublishedDataSet browse node.
        /// </summary>
        public IUAPublishedDataSetBrowseNode PublishedDataSetBrowseNode { get; set; }

        /// <summary>
        ///   PubSub configuration browse node.
        /// </summary>
        public IUAPubSubConfigurationBrowseNode PubSubConfigurationBrowseNode { get; set; }

        ///<summary>
        ///Returns the DataSet meta-data.
        ///</summary>
        ///<returns>DataSet meta-data.</returns>
        public ValueResult<UADataSetMetaData> GetDataSetMetaData()
        {
            // Always succeeds, since the wrapped metadata is non-null by construction; the result
            // type matches the writer node, which can fail.
            return ValueResult.Success(this.Wrapped);
        }

        /// <summary>
        ///   Creates a new object that is a copy of the current instance.
        /// </summary>
        /// <returns>
        ///   A new object that is a copy of this instance.
        /// </returns>
        public override object Clone()
        {
            return this.DeepClone();
        }

        /// <summary>
        ///   Determines whether the specified object is equal to this instance.
        /// </summary>
        /// <param name="obj">
        ///   The object to compare with this instance.
        /// </param>
        /// <returns>
        ///   <see langword="true" /> if the specified <see cref="object" /> is equal to this instance; otherwise,
        ///   <see langword="false" />.
        /// </returns>
        public override bool Equals(object obj)
        {
            if (obj == null)
                return false;
            if (ReferenceEquals(this, obj))
                return true;
            // Exact type match keeps equality symmetric when subclasses are involved.
            if (obj.GetType() != this.GetType())
                return false;
            return this.Equals((UADataSetMetaDataBrowseNode)obj);
        }

        /// <summary>
        ///   Returns a hash code for this instance.
        /// </summary>
        /// <returns>
        ///   A hash code for this instance, suitable for use in hashing algorithms and data structures like a hash table.
        /// </returns>
        public override int GetHashCode()
        {
            // Hashing only the wrapped metadata stays consistent with equality, which also
            // compares the related nodes: equal nodes still hash alike.
            return base.GetHashCode();
        }

        /// <summary>
        ///   Determines whether the specified object is equal to this instance.
        /// </summary>
        /// <param name="other">
        ///   The other object to compare with this instance.
        /// </param>
        /// <returns>
        ///   <see langword="true" /> if the specified <see cref="object" /> is equal to this instance; otherwise,
        ///   <see langword="false" />.
        /// </returns>
        protected bool Equals([NotNull] UADataSetMetaDataBrowseNode other)
        {
            Always.RequiresNotNull(other);

            // Nodes with the same metadata but different parent nodes are unequal, so the same
            // metadata shown under two writers gives two distinct nodes.
            return base.Equals(other) &&
                   Equals(this.DataSetWriterBrowseNode, other.DataSetWriterBrowseNode) &&
                   Equals(this.PubSubConfigurationBrowseNode, other.PubSubConfigurationBrowseNode) &&
                   Equals(this.PublishedDataSetBrowseNode, other.PublishedDataSetBrowseNode);
        }

        /// <summary>
        ///   Clones this object, performing a deep-copy.
        /// </summary>
        /// <returns>
        ///   A new UADataSetMetaDataBrowseNode that represents the deep-clone of this object.
        /// </returns>
        [NotNull]
        private UADataSetMetaDataBrowseNode DeepClone()
        {
            return new UADataSetMetaDataBrowseNode(this);
        }
    }
}
