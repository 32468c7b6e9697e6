using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.InteropServices;
using JetBrains.Annotations;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Collections.Generic.Internal.Extensions;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Facets;
using BriviNex.BaseLib.Media;
using BriviNex.EasyOpc.UA.PubSub.Configuration;

namespace BriviNex.EasyOpc.UA.Browsing.Internal.PubSub
{
    /// <summary>
    /// An UA DataSet folder.
    /// </summary>
    [CLSCompliant(true)]
    [ComVisible(false)]
    [Designable(false)]
    [System.ComponentModel.DisplayName("OPC UA DataSet Folder")]
    [Facet("BriviNex.EasyOpc.UA.Forms.Browsing.PubSub.Internal.UADataSetFolderBrowseNodeContent, BriviNex.EasyOpcForms, Version=5.84.374.1, Culture=neutral, PublicKeyToken=6faddca41dacb409",
        typeof(IContent), "{A1DB0591-3E22-43A2-A072-2B76C04BE0C0}")]

    public class UADataSetFolderBrowseNode : UAPubSubObjectBrowseNode<string>

    {
        /// <summary>
        /// Constructor for the root object.
        /// </summary>
        /// <param name="pubSubConfiguration">PubSub Configuration.</param>
        public UADataSetFolderBrowseNode(
            [NotNull] IUAReadOnlyPubSubConfiguration pubSubConfiguration)
            : this(Always.PassThroughNonNull(pubSubConfiguration), Array.Empty<string>(), string.Empty)
        {
        }

        ///<summary>
        ///Constructor for a folder node.
        ///</summary>
        ///<param name="pubSubConfiguration">PubSub Configuration.</param>
        ///<param name="parentFolderPath">Parent folder path.</param>
        ///<param name="dataSetFolderName">DataSet folder name.</param>
        public UADataSetFolderBrowseNode(
            [NotNull] IUAReadOnlyPubSubConfiguration pubSubConfiguration,
            [NotNull] IEnumerable<string> parentFolderPath,
            [NotNull] string dataSetFolderName)
            : base(Always.PassThroughNonNull(pubSubConfiguration), Always.PassThroughNonNull(dataSetFolderName))
        {
            // The check runs after the base constructor, so a null path is rejected only once the
            // configuration and name have been validated and stored.
            Always.RequiresNotNull(parentFolderPath);

            // Copying into a new list keeps later changes to the caller's sequence out of this
            // node; the list is also enumerated once here.
            this.ParentFolderPath = parentFolderPath.ToList();
        }

        ///<summary>
        ///Copy constructor.
        ///</summary>
        ///<param name="dataSetFolderBrowseNode">The folder browse node to clone.</param>
        public UADataSetFolderBrowseNode([NotNull] UADataSetFolderBrowseNode dataSetFolderBrowseNode)
            : base(Always.PassThroughNonNull(dataSetFolderBrowseNode))
        {
            // A fresh list so that the clone and the source never share the path; adding to one
            // must not change the other's equality or hash.
            this.ParentFolderPath = new List<string>(dataSetFolderBrowseNode.ParentFolderPath);
            // The configuration browse node is shared by reference, not cloned, so both nodes
            // point at the same parent object.
            this.PubSubConfigurationBrowseNode = dataSetFolderBrowseNode.PubSubConfigurationBrowseNode;
        }

        /// <summary>Compares two objects for equality</summary>
        /// <param name="left">Left operand of the comparison.</param>
        /// <param name="right">Right operand of the comparison.</param>
        /// <returns>Result of the comparison.</returns>
        public static bool operator ==(
            [CanBeNull] UADataSetFolderBrowseNode left,
            [CanBeNull] UADataSetFolderBrowseNode right)
        {
            return Equals(left, right);
        }

        /// <summary>Compares two objects for inequality</summary>
        /// <param name="left">Left operand of the comparison.</param>
        /// <param name="right">Right operand of the comparison.</param>
        /// <returns>Result of the comparison.</returns>
        public static bool operator !=(
            [CanBeNull] UADataSetFolderBrowseNode left,
            [CanBeNull] UADataSetFolderBrowseNode right)
        {
            return !Equals(left, right);
        }

        /// <summary>
        ///   Folder path.
        /// </summary>
        [NotNull]
        [ItemNotNull]
        public List<string> FolderPath
        {
            get
            {
                // The root yields an empty path rather than a path holding one empty name. A
                // folder "B" under parent path ["A"] yields ["A", "B"]; a new list is built on
                // every call, so editing it does not change this node.
                return this.IsRoot
                    ? new List<string>()
                    : this.ParentFolderPath.AppendOne(this.Wrapped).ToList();
            }
        }

        /// <summary>
        ///   Indicates whether this object is the root one.
        /// </summary>
        public bool IsRoot
        {
            // Both conditions are needed: a folder with an empty name under a non-empty parent
            // path is not the root, and neither is a named folder at the top level.
            get { return (this.ParentFolderPath.Count == 0) && string.IsNullOrEmpty(this.Wrapped); }
        }

        /// <summary>
        ///   Parent folder path.
        /// </summary>
        [NotNull]
        [ItemNotNull]
        public List<string> ParentFolderPath { get; }

        /// <summary>
        ///   PubSub configuration browse node.
        /// </summary>
        [CanBeNull]
        public IUAPubSubConfigurationBrowseNode PubSubConfigurationBrowseNode { get; set; }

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
            // Exact type match keeps equality symmetric if a subclass adds fields; a derived
            // instance is never equal to a base instance.
            if (obj.GetType() != this.GetType())
                return false;
            return this.Equals((UADataSetFolderBrowseNode) obj);
        }

        /// <summary>
        ///   Returns a hash code for this instance.
        /// </summary>
        /// <returns>
        ///   A hash code for this instance, suitable for use in hashing algorithms and data structures like a hash table.
        /// </returns>
        public override int GetHashCode()
        {
            // The hash leaves out the configuration browse node although equality compares it;
            // this is allowed because equal nodes still get equal hashes.
            return (base.GetHashCode() * 397) ^
                   this.ParentFolderPath.HashCodeOfElements();
        }

        /// <summary>Determines whether the specified object is equal to this instance.</summary>
        /// <param name="other">The other object to compare with this instance.</param>
        /// <returns>
        ///   <c>true</c> if the specified <see cref="object" /> is equal to this instance; otherwise, <c>false</c>.
        /// </returns>
        protected bool Equals([NotNull] UADataSetFolderBrowseNode other)
        {
            Always.RequiresNotNull(other);

            // Paths compare element by element in order, so ["A", "B"] and ["B", "A"] differ; two
            // empty paths are equal.
            return base.Equals(other) &&
                   this.ParentFolderPath.SequenceEqual(other.ParentFolderPath) &&
                   Equals(this.PubSubConfigurationBrowseNode, other.PubSubConfigurationBrowseNode);
        }

        /// <summary>
        ///   Clones this object, performing a deep-copy.
        /// </summary>
        /// <returns>
        ///   A new UADataSetFolderBrowseNode that represents the deep-clone of this object.
        /// </returns>
        [NotNull]
        private UADataSetFolderBrowseNode DeepClone()
        {
            return new UADataSetFolderBrowseNode(this);
        }
    }
}
