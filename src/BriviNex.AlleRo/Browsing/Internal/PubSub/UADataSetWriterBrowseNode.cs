using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.InteropServices;

using JetBrains.Annotations;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Collections.Generic.Utilities;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Extensions.Internal;
using BriviNex.BaseLib.OperationModel;
using BriviNex.BaseLib.OperationModel.Generic;
using BriviNex.BaseLib.Portable;
using BriviNex.EasyOpc.UA.PubSub;
using BriviNex.EasyOpc.UA.PubSub.Configuration;
using BriviNex.EasyOpc.UA.PubSub.Configuration.Extensions;
using BriviNex.BaseLib.Facets;
using BriviNex.BaseLib.Media;


namespace BriviNex.EasyOpc.UA.Browsing.Internal.PubSub
{
    /// <summary>
    /// Browse node for UA DataSet Writer.
    /// </summary>
    [CLSCompliant(true)]
    [ComVisible(false)]
    [Designable(false)]
    [System.ComponentModel.DisplayName("OPC UA DataSet Writer")]
    [Facet("BriviNex.EasyOpc.UA.Forms.Browsing.PubSub.Internal.UADataSetWriterBrowseNodeContent, BriviNex.EasyOpcForms, Version=5.84.374.1, Culture=neutral, PublicKeyToken=6faddca41dacb409",
        typeof(IContent), "{A1DB0591-3E22-43A2-A072-2B76C04BE0C0}")]

    public class UADataSetWriterBrowseNode : UAPubSubObjectBrowseNode<UADataSetWriterElement>,
        IUADataSetMetaDataBrowseNode, IUADataSetWriterBrowseNode, IUAPublishedDataSetBrowseNode
    {
        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="pubSubConfiguration">PubSub Configuration.</param>
        /// <param name="dataSetWriterElement">DataSet Writer element.</param>
        public UADataSetWriterBrowseNode(
            [NotNull] IUAReadOnlyPubSubConfiguration pubSubConfiguration,
            [NotNull] UADataSetWriterElement dataSetWriterElement)
            : base(Always.PassThroughNonNull(pubSubConfiguration), Always.PassThroughNonNull(dataSetWriterElement))
        {
        }

        ///<summary>
        ///Copy constructor.
        ///</summary>
        ///<param name="dataSetWriterBrowseNode">The DataSet Writer browse node to clone.</param>
        public UADataSetWriterBrowseNode([NotNull] UADataSetWriterBrowseNode dataSetWriterBrowseNode)
            : base(Always.PassThroughNonNull(dataSetWriterBrowseNode))
        {
            // The group list is shared by reference, not copied; changes to a mutable list behind
            // it show in both nodes.
            this.GroupDataSetWriterElements = dataSetWriterBrowseNode.GroupDataSetWriterElements;
            this.PubSubConfigurationBrowseNode = dataSetWriterBrowseNode.PubSubConfigurationBrowseNode;
            this.WriterGroupBrowseNode = dataSetWriterBrowseNode.WriterGroupBrowseNode;
        }

        /// <summary>Compares two objects for equality</summary>
        /// <param name="left">Left operand of the comparison.</param>
        /// <param name="right">Right operand of the comparison.</param>
        /// <returns>Result of the comparison.</returns>
        public static bool operator ==([CanBeNull] UADataSetWriterBrowseNode left,
            [CanBeNull] UADataSetWriterBrowseNode right)
        {
            return Equals(left, right);
        }

        /// <summary>Compares two objects for inequality</summary>
        /// <param name="left">Left operand of the comparison.</param>
        /// <param name="right">Right operand of the comparison.</param>
        /// <returns>Result of the comparison.</returns>
        public static bool operator !=([CanBeNull] UADataSetWriterBrowseNode left,
            [CanBeNull] UADataSetWriterBrowseNode right)
        {
            return !Equals(left, right);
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

        /// <summary>Determines whether the specified object is equal to this instance.</summary>
        /// <param name="obj">The object to compare with this instance.</param>
        /// <returns>
        ///   <c>true</c> if the specified <see cref="object" /> is equal to this instance; otherwise, <c>false</c>.
        /// </returns>
        public override bool Equals(object obj)
        {
            if (obj == null)
                return false;
            if (ReferenceEquals(this, obj))
                return true;
            // Exact type match keeps equality symmetric with subclasses.
            if (obj.GetType() != this.GetType())
                return false;
            return this.Equals((UADataSetWriterBrowseNode) obj);
        }

        /// <summary>
        ///   Returns the associated <see cref="UAPublishedDataSetElement" />.
        /// </summary>
        [NotNull]
        public ValueResult<UAPublishedDataSetElement> GetPublishedDataSetElement()
        {
            // The writer refers to its data set only by name; the lookup happens on every call, so
            // the result follows the current configuration.
            string publishedDataSetName = this.Wrapped.PublishedDataSetName;
            UAPublishedDataSetElement publishedDataSetElement =
                this.PubSubConfiguration.FindPublishedDataSetElement(publishedDataSetName);
            // A missing data set is reported as a failed result with an error id rather than
            // thrown, so browsing can go on and show the message.
            if (publishedDataSetElement == null)
            {
                return ValueResult.Failure<UAPublishedDataSetElement>(new CustomException(
                    $"Cannot find published dataset '{publishedDataSetName}' in the OPC UA PubSub configuration.")
                    .SetErrorId("BriviNex.{959601CE}"));
            }
            return ValueResult.Success(publishedDataSetElement);
        }

        /// <summary>
        ///   Returns a hash code for this instance.
        /// </summary>
        /// <returns>
        ///   A hash code for this instance, suitable for use in hashing algorithms and data structures like a hash table.
        /// </returns>
        public override int GetHashCode()
        {
            // Hashing only the base keeps hashes equal for equal nodes even though equality also
            // compares the group list and parent nodes.
            return base.GetHashCode();
        }

        /// <summary>
        ///   DataSet Writer browse node.
        /// </summary>
        public IUADataSetWriterBrowseNode DataSetWriterBrowseNode => this;

        /// <summary>
        ///   PublishedDataSet browse node.
        /// </summary>
        public IUAPublishedDataSetBrowseNode PublishedDataSetBrowseNode => this;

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
            // A failed lookup is passed on unchanged, so the caller sees the same "cannot find
            // published dataset" error.
            var publishedDataSetElement = this.GetPublishedDataSetElement();
            if (!publishedDataSetElement.Succeeded)
                return ValueResult.FromFailed<UADataSetMetaData>(publishedDataSetElement);
            // On success the metadata comes straight from the found element and may itself be null
            // if the element holds none.
            return ValueResult.Success(publishedDataSetElement.Value.DataSetMetaData);
        }

        /// <summary>
        ///   Returns the associated <see cref="UADataSetWriterDescriptor" />.
        /// </summary>
        public UADataSetWriterDescriptor DataSetWriterDescriptor => this.Wrapped;

        /// <summary>
        ///   DataSetWriter element.
        /// </summary>
        public UADataSetWriterElement DataSetWriterElement => this.Wrapped;

        /// <summary>
        /// Group collection of dataSetWriterElements.
        /// </summary>
        public IReadOnlyList<UADataSetWriterElement> GroupDataSetWriterElements { get; set; }

        /// <summary>
        ///   Writer group browse node.
        /// </summary>
        public IUAWriterGroupBrowseNode WriterGroupBrowseNode { get; set; }

        /// <summary>
        /// The DataSet folder path if the PublishedDataSet is a direct child of a folder; <b>null</b> otherwise.
        /// </summary>
        public List<string> DataSetFolderPath => null;

        /// <summary>
        /// The PublishedDataSet element, if the PublishedDataSet is a direct child of the root or of a folder; <b>null</b> otherwise.
        /// </summary>
        public UAPublishedDataSetElement PublishedDataSetElement => null;

        /// <summary>
        ///   Name of the PublishedDataSet.
        /// </summary>
        public string PublishedDataSetName => this.Wrapped.PublishedDataSetName;

        /// <summary>
        /// Returns the PublishedDataSetSource element, if found; <b>null</b> otherwise.
        /// </summary>
        public ValueResult<UAPublishedDataSetSourceElement> GetPublishedDataSetSourceElement()
        {
            // The folder path is always null here, so the source is looked up without a folder.
            // The result is always reported as success, even when the lookup returns null.
            return ValueResult.Success(
                this.PubSubConfiguration.GetPublishedDataSetSourceElement(this.PublishedDataSetName, this.DataSetFolderPath));
        }                         

        /// <summary>
        ///   Determines whether the specified object is equal to this instance.
        /// </summary>
        /// <param name="other">The other object to compare with this instance.</param>
        /// <returns>
        ///   <c>true</c> if the specified <see cref="object" /> is equal to this instance; otherwise, <c>false</c>.
        /// </returns>
        protected bool Equals([NotNull] UADataSetWriterBrowseNode other)
        {
            Always.RequiresNotNull(other);

            // The group lists compare element by element in order; the parent browse nodes must
            // also be equal.
            return base.Equals(other) &&
                   EnumerableUtilities.SequenceEqual(this.GroupDataSetWriterElements, other.GroupDataSetWriterElements) &&
                   Equals(this.PubSubConfigurationBrowseNode, other.PubSubConfigurationBrowseNode) &&
                   Equals(this.WriterGroupBrowseNode, other.WriterGroupBrowseNode);
        }

        /// <summary>
        ///   Clones this object, performing a deep-copy.
        /// </summary>
        /// <returns>
        ///   A new UADataSetWriterBrowseNode that represents the deep-clone of this object.
        /// </returns>
        [NotNull]
        private UADataSetWriterBrowseNode DeepClone()
        {
            // Goes through the copy constructor, so the group list and parent nodes are shared
            // with the source rather than copied.
            return new UADataSetWriterBrowseNode(this);
        }
    }
}
