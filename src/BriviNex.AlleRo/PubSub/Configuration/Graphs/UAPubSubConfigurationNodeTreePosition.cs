/*
 * Holds one position in a browse tree of PubSub configuration nodes. Which kind of node it stands
 * for follows from which of its element properties is non-null, and TreeNodeType and ToString read
 * those properties in the same fixed order. The copy constructor, Clone and the serialization pair
 * (the private SerializationInfo constructor and GetObjectData) all carry the same seven
 * properties, so a new property must be added to each of them. Equality and hashing cover the base
 * state plus those same seven properties.
 */
using BriviNex.BaseLib.ComponentModel.DataAnnotations;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Extensions.Internal;
using BriviNex.BaseLib.Graphs;
using BriviNex.BaseLib.Runtime.Serialization.Extensions;
using BriviNex.BaseLib.Testing;
using BriviNex.EasyOpc.UA.PubSub.Configuration.Extensions;
using JetBrains.Annotations;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.Diagnostics;
using System.Runtime.InteropServices;
using System.Runtime.Serialization;

namespace BriviNex.EasyOpc.UA.PubSub.Configuration.Graphs
{
    /// <summary>
    /// A position in a tree of PubSub configuration nodes.
    /// </summary>
    [Serializable]
    [ComVisible(false)]
    [Description("A position in a tree of PubSub configuration nodes.")]
    [DisplayName("OPC UA PubSub Configuration Node Tree Position")]
    public sealed class UAPubSubConfigurationNodeTreePosition : BrowseTreePosition
    {
        // Public

        public UAPubSubConfigurationNodeTreePosition()
            : this(null, null)
        {
        }

        /// <summary>
        /// Copy constructor used by DeepClone. The base receives the source position, and each
        /// element property then gets its own clone, so changing a copied element does not change
        /// the source.
        /// </summary>
        public UAPubSubConfigurationNodeTreePosition([NotNull] UAPubSubConfigurationNodeTreePosition
            pubSubConfigurationNodeTreePosition)
            : base(Always.PassThroughNonNull(pubSubConfigurationNodeTreePosition, nameof(pubSubConfigurationNodeTreePosition)))
        {
            // Clone
            DataSetFolderName = pubSubConfigurationNodeTreePosition.DataSetFolderName;
            // The null-conditional call keeps a null element null in the copy instead of throwing.
            // The folder name above is assigned directly because it is an immutable string.
            DataSetWriterElement = pubSubConfigurationNodeTreePosition.DataSetWriterElement?.TypedClone();
            PublishedDataSetElement = pubSubConfigurationNodeTreePosition.PublishedDataSetElement?.TypedClone();
            PublishedDataSetSourceElement = pubSubConfigurationNodeTreePosition.PublishedDataSetSourceElement?.TypedClone();
            PubSubConfigurationElement = pubSubConfigurationNodeTreePosition.PubSubConfigurationElement?.TypedClone();
            PubSubConnectionElement = pubSubConfigurationNodeTreePosition.PubSubConnectionElement?.TypedClone();
            WriterGroupElement = pubSubConfigurationNodeTreePosition.WriterGroupElement?.TypedClone();
        }

        /// <summary>
        /// A null parent makes a root position. The parameter type ensures that any parent stored
        /// in the base is of this class, which the ParentPosition cast depends on.
        /// </summary>
        public UAPubSubConfigurationNodeTreePosition([CanBeNull] UAPubSubConfigurationNodeTreePosition? parentPosition,
            [CanBeNull] Exception? browseException)
            : base(parentPosition, browseException)
        {
        }

        /// <summary>
        /// The static object.Equals returns true for two nulls and false for one null before it
        /// calls the overridden Equals, so neither operator throws on null operands.
        /// </summary>
        public static bool operator ==([CanBeNull] UAPubSubConfigurationNodeTreePosition? left,
            [CanBeNull] UAPubSubConfigurationNodeTreePosition? right) => Equals(left, right);

        public static bool operator !=([CanBeNull] UAPubSubConfigurationNodeTreePosition? left,
            [CanBeNull] UAPubSubConfigurationNodeTreePosition? right) => !Equals(left, right);

        // Private

        private UAPubSubConfigurationNodeTreePosition([NotNull] SerializationInfo info,
            StreamingContext context)
            : base(Check.PassThroughNonNull(info, nameof(info)), context)
        {
            // The key strings must match those written in GetObjectData. A renamed key would make
            // the value unreadable on deserialization.
            DataSetFolderName = info.GetString("DataSetFolderName");
            DataSetWriterElement = info.GetObject<UADataSetWriterElement>("DataSetWriterElement");
            PublishedDataSetElement = info.GetObject<UAPublishedDataSetElement>("PublishedDataSetElement");
            PublishedDataSetSourceElement =
                info.GetObject<UAPublishedDataSetSourceElement>("PublishedDataSetSourceElement");
            PubSubConfigurationElement = info.GetObject<UAPubSubConfigurationElement>("PubSubConfigurationElement");
            PubSubConnectionElement = info.GetObject<UAPubSubConnectionElement>("PubSubConnectionElement");
            WriterGroupElement = info.GetObject<UAWriterGroupElement>("WriterGroupElement");
        }

        /// <summary>
        /// A non-null folder name marks a dataset folder node, unless an element property ranked
        /// earlier in TreeNodeType is also set.
        /// </summary>
        [CanBeNull]
        [ColumnDisplay(RefinementRank = 110)]
        [DefaultValue(null)]
        [Description("Name of the dataset folder represented by this position.")]
        [Display(AutoGenerateField = false)]
        [DisplayName("DataSet Folder Name")]
        [PropertyBehavior(true)]
        public string? DataSetFolderName { get; set; }

        [CanBeNull]
        [ColumnDisplay(RefinementRank = 110)]
        [DefaultValue(null)]
        [Description("Represents a dataset writer element in the PubSub configuration.")]
        [Display(AutoGenerateField = false)]
        [DisplayName("DataSet Writer Element")]
        [PropertyBehavior(true)]
        public UADataSetWriterElement? DataSetWriterElement { get; set; }

        /// <summary>
        /// Hides the base property with a typed view. The cast is valid because the constructors
        /// here only hand parents of this class to the base.
        /// </summary>
        [CanBeNull]
        [ColumnDisplay(RefinementRank = 90)]
        [DefaultValue(null)]
        [Description("Gets the parent object in the tree.")]
        [Display(AutoGenerateField = false, Order = 1, ShortName = "Parent Position")]
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public new UAPubSubConfigurationNodeTreePosition? ParentPosition =>
            (UAPubSubConfigurationNodeTreePosition?) base.ParentPosition;

        [CanBeNull]
        [ColumnDisplay(RefinementRank = 110)]
        [DefaultValue(null)]
        [Description("Represents a published dataset element in the PubSub configuration.")]
        [Display(AutoGenerateField = false)]
        [DisplayName("Published DataSet Element")]
        [PropertyBehavior(true)]
        public UAPublishedDataSetElement? PublishedDataSetElement { get; set; }

        [CanBeNull]
        [ColumnDisplay(RefinementRank = 110)]
        [DefaultValue(null)]
        [Description("Represents a published dataset source element in the PubSub configuration.")]
        [Display(AutoGenerateField = false)]
        [DisplayName("Published DataSet Source Element")]
        [PropertyBehavior(true)]
        public UAPublishedDataSetSourceElement? PublishedDataSetSourceElement { get; set; }

        [CanBeNull]
        [ColumnDisplay(RefinementRank = 110)]
        [DefaultValue(null)]
        [Description("An element that represents the PubSub configuration.")]
        [Display(AutoGenerateField = false)]
        [DisplayName("PubSub Configuration Element")]
        [PropertyBehavior(true)]
        public UAPubSubConfigurationElement? PubSubConfigurationElement { get; set; }

        [CanBeNull]
        [ColumnDisplay(RefinementRank = 110)]
        [DefaultValue(null)]
        [Description("Represents a PubSub connection element in the PubSub configuration.")]
        [Display(AutoGenerateField = false)]
        [DisplayName("PubSub Connection Element")]
        [PropertyBehavior(true)]
        public UAPubSubConnectionElement? PubSubConnectionElement { get; set; }

        /// <summary>
        /// Computed and not stored, so it is not part of serialization, equality or hashing.
        /// </summary>
        [ColumnDisplay(RefinementRank = 50)]
        [DefaultValue(UAPubSubConfigurationTreeNodeTypes.None)]
        [Description("The type of node in PubSub configuration tree.")]
        [Display(AutoGenerateField = false)]
        [DisplayName("Tree Node Type")]
        public UAPubSubConfigurationTreeNodeTypes TreeNodeType
        {
            get
            {
                // The checks run in a fixed order and the first non-null property wins. For
                // example, a position with both WriterGroupElement and DataSetWriterElement set
                // reports WriterGroup, because that check comes first.
                if (PubSubConfigurationElement != null)
                {
                    return UAPubSubConfigurationTreeNodeTypes.PubSubConfiguration;
                }

                if (PubSubConnectionElement != null)
                {
                    return UAPubSubConfigurationTreeNodeTypes.PubSubConnection;
                }

                if (WriterGroupElement != null)
                {
                    return UAPubSubConfigurationTreeNodeTypes.WriterGroup;
                }

                if (DataSetWriterElement != null)
                {
                    return UAPubSubConfigurationTreeNodeTypes.DataSetWriter;
                }

                // The folder name is checked after the writer-side elements and before the
                // published dataset elements, and ToString keeps this same order.
                if (DataSetFolderName != null)
                {
                    return UAPubSubConfigurationTreeNodeTypes.DataSetFolder;
                }

                if (PublishedDataSetElement != null)
                {
                    return UAPubSubConfigurationTreeNodeTypes.PublishedDataSet;
                }

                if (PublishedDataSetSourceElement != null)
                {
                    return UAPubSubConfigurationTreeNodeTypes.PublishedDataSetSource;
                }

                // Failed
                return UAPubSubConfigurationTreeNodeTypes.None;
            }
        }

        [CanBeNull]
        [ColumnDisplay(RefinementRank = 110)]
        [DefaultValue(null)]
        [Description("Represents a writer group element in the PubSub configuration.")]
        [Display(AutoGenerateField = false)]
        [DisplayName("Writer Group Element")]
        [PropertyBehavior(true)]
        public UAWriterGroupElement? WriterGroupElement { get; set; }

        /// <summary>
        /// Returns a full copy built by the copy constructor, not a shallow member-wise copy.
        /// </summary>
        public override object Clone() => DeepClone();

        /// <summary>
        /// The reference check is a fast path for the same instance. A null or an object of another
        /// type fails the pattern match and gives false.
        /// </summary>
        public override bool Equals(object? obj) => ReferenceEquals(this, obj) ||
            obj is UAPubSubConfigurationNodeTreePosition other && Equals(other);

        public override int GetHashCode()
        {
            // Starts from the base hash so that positions with equal elements under different base
            // state tend to hash differently. Each null property adds 0 to the XOR. Equal
            // positions compare the same properties, so they get equal hashes.
            var hashCode = base.GetHashCode();
            hashCode = (hashCode * 397) ^ (DataSetFolderName != null ? DataSetFolderName.GetHashCode() : 0);
            hashCode = (hashCode*397) ^ (DataSetWriterElement != null ? DataSetWriterElement.GetHashCode() : 0);
            hashCode = (hashCode*397) ^ (PublishedDataSetElement != null ? PublishedDataSetElement.GetHashCode() : 0);
            hashCode = (hashCode*397) ^ (PublishedDataSetSourceElement != null ? PublishedDataSetSourceElement.GetHashCode() : 0);
            hashCode = (hashCode*397) ^ (PubSubConfigurationElement != null ? PubSubConfigurationElement.GetHashCode() : 0);
            hashCode = (hashCode*397) ^ (PubSubConnectionElement != null ? PubSubConnectionElement.GetHashCode() : 0);
            hashCode = (hashCode*397) ^ (WriterGroupElement != null ? WriterGroupElement.GetHashCode() : 0);
            return hashCode;
        }

        /// <summary>
        /// Uses the same order as TreeNodeType, so the label always matches the element that is
        /// printed. A position with no property set returns an empty string.
        /// </summary>
        public override string ToString()
        {
            if (PubSubConfigurationElement != null)
            {
                return $"{TreeNodeType} {PubSubConfigurationElement}";
            }

            if (PubSubConnectionElement != null)
            {
                return $"{TreeNodeType} {PubSubConnectionElement}";
            }

            if (WriterGroupElement != null)
            {
                return $"{TreeNodeType} {WriterGroupElement}";
            }

            if (DataSetWriterElement != null)
            {
                return $"{TreeNodeType} {DataSetWriterElement}";
            }

            if (DataSetFolderName != null)
            {
                // The folder name is quoted because it is a bare string and not an element with
                // its own ToString.
                return $"{TreeNodeType} \"{DataSetFolderName}\"";
            }

            if (PublishedDataSetElement != null)
            {
                return $"{TreeNodeType} {PublishedDataSetElement}";
            }

            if (PublishedDataSetSourceElement != null)
            {
                return $"{TreeNodeType} {PublishedDataSetSourceElement}";
            }

            // Failed
            return "";
        }

        /// <summary>
        /// Writes the keys that the private serialization constructor reads back. Both must change
        /// together.
        /// </summary>
        public override void GetObjectData([NotNull] SerializationInfo info, StreamingContext context)
        {
            Always.RequiresNotNull(info, nameof(info));

            // The base data is written first so that the base serialization constructor can
            // restore its own state before this class reads its keys.
            base.GetObjectData(info, context);
            info.AddValue("DataSetFolderName", DataSetFolderName);
            info.AddValue("DataSetWriterElement", DataSetWriterElement);
            info.AddValue("PublishedDataSetElement", PublishedDataSetElement);
            info.AddValue("PublishedDataSetSourceElement", PublishedDataSetSourceElement);
            info.AddValue("PubSubConfigurationElement", PubSubConfigurationElement);
            info.AddValue("PubSubConnectionElement", PubSubConnectionElement);
            info.AddValue("WriterGroupElement", WriterGroupElement);
        }

        /// <summary>
        /// Builds the copy through the copy constructor, which also clones every element property.
        /// </summary>
        [NotNull]
        private UAPubSubConfigurationNodeTreePosition DeepClone() => new UAPubSubConfigurationNodeTreePosition(this);

        /// <summary>
        /// Reached only through Equals(object) after the type check. The two-argument Equals calls
        /// resolve to the static object.Equals, so null properties on either side compare without
        /// throwing.
        /// </summary>
        private bool Equals([NotNull] UAPubSubConfigurationNodeTreePosition other) =>
            base.Equals(other) &&
            DataSetFolderName == other.DataSetFolderName &&
            Equals(DataSetWriterElement, other.DataSetWriterElement) &&
            Equals(PublishedDataSetElement, other.PublishedDataSetElement) &&
            Equals(PublishedDataSetSourceElement, other.PublishedDataSetSourceElement) &&
            Equals(PubSubConfigurationElement, other.PubSubConfigurationElement) &&
            Equals(PubSubConnectionElement, other.PubSubConnectionElement) &&
            Equals(WriterGroupElement, other.WriterGroupElement);
    }
}
