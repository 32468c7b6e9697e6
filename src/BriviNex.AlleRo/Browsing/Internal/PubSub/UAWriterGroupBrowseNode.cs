/*
 * Wraps a PubSub writer group configuration element as a browse tree node, adding the owning
 * connection's name and optional links to the connection and configuration nodes above it. The
 * base class receives the configuration and element; the main constructor stores the name, while
 * both links start null until they are set through their setters. The copy constructor carries
 * over the name and both links, and Equals compares all three after the base comparison, while the
 * hash adds only the name to the base hash.
 */
namespace BriviNex.EasyOpc.UA.Browsing.Internal.PubSub;

/// <summary>
/// Represents a tree node that can provide the <see cref="UAWriterGroupDescriptor"/> object.
/// </summary>
[System.CLSCompliant(true)]
[System.Runtime.InteropServices.ComVisible(false)]
[BriviNex.BaseLib.Annotations.Designable(false)]
[System.ComponentModel.DisplayName("OPC UA Writer Group")]
[BriviNex.BaseLib.Facets.Facet(
    "BriviNex.EasyOpc.UA.Forms.Browsing.PubSub.Internal.UAWriterGroupBrowseNodeContent, " + BriviNex.Easy.Internal.AssemblyNames.EasyOpcForms,
    typeof(BriviNex.BaseLib.Media.IContent),
    "{A1DB0591-3E22-43A2-A072-2B76C04BE0C0}")]
public class UAWriterGroupBrowseNode : UAPubSubObjectBrowseNode<BriviNex.EasyOpc.UA.PubSub.Configuration.UAWriterGroupElement>,
    IUAWriterGroupBrowseNode
{
    /// <summary>
    /// Initializes a new instance of the <see cref="UAWriterGroupBrowseNode"/> class.
    /// </summary>
    public UAWriterGroupBrowseNode(
        [System.Diagnostics.CodeAnalysis.DisallowNull] BriviNex.EasyOpc.UA.PubSub.Configuration.IUAReadOnlyPubSubConfiguration pubSubConfiguration,
        [System.Diagnostics.CodeAnalysis.DisallowNull] string pubSubConnectionName,
        [System.Diagnostics.CodeAnalysis.DisallowNull] BriviNex.EasyOpc.UA.PubSub.Configuration.UAWriterGroupElement writerGroupElement)
        : base(BriviNex.BaseLib.Diagnostics.Always.PassThroughNonNull(pubSubConfiguration),
            BriviNex.BaseLib.Diagnostics.Always.PassThroughNonNull(writerGroupElement))
    {
        // The connection name is not passed to the base constructor, so it is checked here before
        // being stored.
        BriviNex.BaseLib.Diagnostics.Always.RequiresNotNull(pubSubConnectionName);

        this.PubSubConnectionName = pubSubConnectionName;
    }

    /// <summary>
    /// Initializes a new instance of the <see cref="UAWriterGroupBrowseNode"/> class as a copy of another node.
    /// </summary>
    public UAWriterGroupBrowseNode(
        [System.Diagnostics.CodeAnalysis.DisallowNull] UAWriterGroupBrowseNode writerGroupBrowseNode)
        : base(BriviNex.BaseLib.Diagnostics.Always.PassThroughNonNull(writerGroupBrowseNode))
    {
        // Links are copied as references, so the copy and its source point at the same connection
        // and configuration nodes; leaving out any of these assignments would make the copy differ
        // under Equals.
        this.PubSubConnectionBrowseNode = writerGroupBrowseNode.PubSubConnectionBrowseNode;
        this.PubSubConnectionName = writerGroupBrowseNode.PubSubConnectionName;
        this.PubSubConfigurationBrowseNode = writerGroupBrowseNode.PubSubConfigurationBrowseNode;
    }
    
    public static bool operator ==(
        [System.Diagnostics.CodeAnalysis.AllowNull] [System.Diagnostics.CodeAnalysis.MaybeNull] UAWriterGroupBrowseNode left,
        [System.Diagnostics.CodeAnalysis.AllowNull] [System.Diagnostics.CodeAnalysis.MaybeNull] UAWriterGroupBrowseNode right)
    {
        // Static object.Equals returns true for two nulls and false for one null; otherwise it
        // calls the virtual Equals(object) below.
        return Equals(left, right);
    }

    public static bool operator !=(
        [System.Diagnostics.CodeAnalysis.AllowNull] [System.Diagnostics.CodeAnalysis.MaybeNull] UAWriterGroupBrowseNode left,
        [System.Diagnostics.CodeAnalysis.AllowNull] [System.Diagnostics.CodeAnalysis.MaybeNull] UAWriterGroupBrowseNode right)
    {
        return !Equals(left, right);
    }

    /// <summary>
    /// Gets the name of the pubsub connection that this writer group belongs to.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.DisallowNull]
    public string PubSubConnectionName { get; }

    /// <inheritdoc/>
    public override object Clone()
    {
        // The copy is built by the copy constructor through DeepClone, so the linked parent nodes
        // are shared rather than duplicated.
        return this.DeepClone();
    }

    /// <inheritdoc/>
    [System.Diagnostics.CodeAnalysis.SuppressMessage("Usage", "CA2225:Operator overloads have named alternates", Justification = "Already implemented, but DocFX apparently does not know.")]
    public override bool Equals(object? obj)
    {
        if (obj is null)
            return false;

        if (ReferenceEquals(this, obj))
            return true;

        // Requires an exact runtime type match, so an instance of a derived type never equals this
        // one even with the same fields, and the comparison stays symmetric.
        if (obj.GetType() != this.GetType())
            return false;

        return this.Equals((UAWriterGroupBrowseNode)obj);
    }

    /// <inheritdoc/>
    public override int GetHashCode()
    {
        unchecked
        {
            // unchecked lets the multiplication wrap on overflow instead of throwing; for example,
            // a base hash of 10 becomes 3970 before the XOR with the name's hash. The links are
            // left out, which still holds the hash contract because equal nodes have equal names.
            return (base.GetHashCode() * 397) ^ this.PubSubConnectionName.GetHashCode();
        }
    }

    /// <inheritdoc/>
    public IUAPubSubConnectionBrowseNode? PubSubConnectionBrowseNode { get; set; }

    /// <inheritdoc/>
    public IUAPubSubConfigurationBrowseNode? PubSubConfigurationBrowseNode { get; set; }

    /// <inheritdoc/>
    public BriviNex.EasyOpc.UA.PubSub.UAWriterGroupDescriptor WriterGroupDescriptor
    {
        // The descriptor comes from casting the wrapped writer group element, so it reflects the
        // element given at construction.
        get => (BriviNex.EasyOpc.UA.PubSub.UAWriterGroupDescriptor) this.Wrapped;
    }
    
    /// <inheritdoc/>
    public BriviNex.EasyOpc.UA.PubSub.Configuration.UAWriterGroupElement WriterGroupElement
    {
        // Returns the wrapped element itself, with no copy or cast.
        get => this.Wrapped;
    }

    
    /// <summary>
    /// Reached from Equals(object) after the type check. string.Equals compares ordinally and is
    /// case-sensitive, and object.Equals on the links treats two null links as equal.
    /// </summary>
    protected bool Equals(
        [System.Diagnostics.CodeAnalysis.DisallowNull] UAWriterGroupBrowseNode other)
    {
        BriviNex.BaseLib.Diagnostics.Always.RequiresNotNull(other);

        return base.Equals(other) && string.Equals(this.PubSubConnectionName, other.PubSubConnectionName) &&
            Equals(this.PubSubConfigurationBrowseNode, other.PubSubConfigurationBrowseNode) &&
            Equals(this.PubSubConnectionBrowseNode, other.PubSubConnectionBrowseNode);
    }

    /// <summary>
    /// Private helper behind Clone that builds the copy with the copy constructor.
    /// </summary>
    [JetBrains.Annotations.NotNull]
    private UAWriterGroupBrowseNode DeepClone()
    {
        return new UAWriterGroupBrowseNode(this);
    }
}
