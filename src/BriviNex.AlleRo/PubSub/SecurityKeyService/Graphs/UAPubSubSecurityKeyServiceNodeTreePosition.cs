using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.Diagnostics;
using System.Runtime.InteropServices;
using System.Runtime.Serialization;
using JetBrains.Annotations;
using BriviNex.BaseLib;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Extensions.Internal;
using BriviNex.BaseLib.Graphs;
using BriviNex.BaseLib.Net;
using BriviNex.BaseLib.Runtime;
using BriviNex.BaseLib.Runtime.Serialization.Extensions;
using BriviNex.BaseLib.Security.KeyManagement.Configuration;
using BriviNex.BaseLib.Testing;
using BriviNex.EasyOpc.UA.Discovery;
using BriviNex.EasyOpc.UA.PubSub.SecurityKeyService.Extensions;

namespace BriviNex.EasyOpc.UA.PubSub.SecurityKeyService.Graphs
{
/// <summary>
/// A position in a tree of PubSub security key service nodes.
/// </summary>
[Serializable]
[ComVisible(false)]
[Description("A position in a tree of PubSub security key service nodes.")]
[DisplayName("OPC UA PubSub Security Key Service Node Tree Position")]
public sealed class UAPubSubSecurityKeyServiceNodeTreePosition : BrowseTreePosition
{

    /// <summary>
    /// Constructor.
    /// </summary>
    public UAPubSubSecurityKeyServiceNodeTreePosition()
        : this(null, null)
    {
    }


    /// <summary>
    /// Constructor.
    /// </summary>
    /// <param name="pubSubSecurityKeyServiceNodeTreePosition">Initial value of the
    /// <see cref="BrowseTreePosition"/>.
    /// </param>
    public UAPubSubSecurityKeyServiceNodeTreePosition([NotNull] UAPubSubSecurityKeyServiceNodeTreePosition pubSubSecurityKeyServiceNodeTreePosition)
        : base(Always.PassThroughNonNull(pubSubSecurityKeyServiceNodeTreePosition))
    {
        SecurityGroupFolderName = pubSubSecurityKeyServiceNodeTreePosition.SecurityGroupFolderName;
        // The elements are cloned so the copy does not share mutable element objects with the
        // source; the folder name is a string and needs no clone.
        SecurityGroupElement = pubSubSecurityKeyServiceNodeTreePosition.SecurityGroupElement?.TypedClone();
        SecurityKeyServiceElement = pubSubSecurityKeyServiceNodeTreePosition.SecurityKeyServiceElement?.TypedClone();
    }


    /// <summary>
    /// Constructor.
    /// </summary>
    /// <param name="parentPosition">Parent position object.</param>
    /// <param name="browseException">Browse exception.</param>
    public UAPubSubSecurityKeyServiceNodeTreePosition([CanBeNull] UAPubSubSecurityKeyServiceNodeTreePosition? parentPosition, [CanBeNull] Exception? browseException)
        : base(parentPosition, browseException)
    {
    }


    /// <summary>
    /// Equality comparison.
    /// </summary>
    /// <param name="left">Left operand.</param>
    /// <param name="right">Right operand.</param>
    public static bool operator ==([CanBeNull] UAPubSubSecurityKeyServiceNodeTreePosition? left, [CanBeNull] UAPubSubSecurityKeyServiceNodeTreePosition? right)
    {
        // ReSharper disable once ExpressionIsAlwaysNull
        return Equals(left, right);
    }


    /// <summary>
    /// Equality comparison.
    /// </summary>
    /// <param name="left">Left operand.</param>
    /// <param name="right">Right operand.</param>
    public static bool operator !=([CanBeNull] UAPubSubSecurityKeyServiceNodeTreePosition? left, [CanBeNull] UAPubSubSecurityKeyServiceNodeTreePosition? right)
    {
        // ReSharper disable once ExpressionIsAlwaysNull
        return !Equals(left, right);
    }


    /// <summary>
    /// Deserialization constructor.
    /// </summary>
    /// <param name="info">The <see cref="SerializationInfo"/> to populate with data.</param>
    /// <param name="context">The destination for this serialization.</param>
    private UAPubSubSecurityKeyServiceNodeTreePosition([NotNull] SerializationInfo info, StreamingContext context)
        : base(Check.PassThroughNonNull(info), context)
    {
        // Keys must match the names written in GetObjectData; renaming a property without changing
        // both breaks reading previously serialized data.
        SecurityGroupFolderName = info.GetString(nameof(SecurityGroupFolderName));
        SecurityGroupElement = info.GetObject<SecurityGroupElement>(nameof(SecurityGroupElement));
        SecurityKeyServiceElement = info.GetObject<Info>(nameof(SecurityKeyServiceElement));
    }


    /// <summary>
    /// Name of the security group folder represented by this position.
    /// </summary>
    [DefaultValue((string?)null)]
    [Description("Name of the security group folder represented by this position.")]
    [Display(AutoGenerateField = false)]
    [DisplayName("Security Group Folder Name")]
    [PropertyBehavior(true)]
    [CanBeNull]
    public string? SecurityGroupFolderName { get; set; }


    /// <summary>
    /// Gets the parent object in the tree.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [Description("Gets the parent object in the tree.")]
    [Display(AutoGenerateField = false, Order = 1, ShortName = "Parent Position")]
    [CanBeNull]
    public new UAPubSubSecurityKeyServiceNodeTreePosition? ParentPosition
    {
        // The cast holds as long as parents come only through the constructors, which accept only
        // this type.
        get { return (UAPubSubSecurityKeyServiceNodeTreePosition?)base.ParentPosition; }
    }
    

    /// <summary>
    /// Represents a security group element in the Security Key Service (SKS).
    /// </summary>
    [DefaultValue((string?)null)]
    [Description("Represents a security group element in the Security Key Service (SKS).")]
    [Display(AutoGenerateField = false)]
    [DisplayName("Security Group Element")]
    [PropertyBehavior(true)]
    [CanBeNull]
    public SecurityGroupElement? SecurityGroupElement { get; set; }

    /// <summary>
    /// Represents a Security Key Service (SKS) element.
    /// </summary>
    [DefaultValue((string?)null)]
    [Description("Represents a Security Key Service (SKS) element.")]
    [Display(AutoGenerateField = false)]
    [DisplayName("Security Key Service Element")]
    [PropertyBehavior(true)]
    [CanBeNull]
    public Info? SecurityKeyServiceElement { get; set; }


    /// <summary>
    /// The type of node in PubSub security key service (SKS) tree.
    /// </summary>
    [DefaultValue(UAPubSubSecurityKeyServiceTreeNodeTypes.None)]
    [Description("The type of node in PubSub security key service (SKS) tree.")]
    [Display(AutoGenerateField = false)]
    [DisplayName("Tree Node Type")]
    public UAPubSubSecurityKeyServiceTreeNodeTypes TreeNodeType
    {
        get
        {
            // The order of checks sets precedence when several properties are set: a service
            // element wins over a folder name, which wins over a group element. ToString uses the
            // same order.
            if (SecurityKeyServiceElement != null) return UAPubSubSecurityKeyServiceTreeNodeTypes.SecurityKeyService;
            // An empty folder name still counts as a folder, because only null is tested.
            if (SecurityGroupFolderName != null) return UAPubSubSecurityKeyServiceTreeNodeTypes.SecurityGroupFolder;
            if (SecurityGroupElement != null) return UAPubSubSecurityKeyServiceTreeNodeTypes.SecurityGroup;
            return UAPubSubSecurityKeyServiceTreeNodeTypes.None;
        }
    }


    /// <summary>
    ///   Creates a copy of the instance of a system-provided type,
    ///   in the form of an <see cref="System.Object"/>.
    /// </summary>
    /// <returns>The cloned <see cref="System.Object"/>.</returns>
    public override object Clone()
    {
        // Clone goes through the copy constructor, so the clone holds its own copies of the
        // elements.
        return DeepClone();
    }


    /// <summary>
    /// Determines whether the specified <see cref="System.Object"/> is equal to this instance.
    /// </summary>
    /// <param name="obj">The <see cref="System.Object"/> to compare with this instance.</param>
    /// <returns><c>true</c> if the specified <see cref="System.Object"/> is equal to this instance; otherwise, <c>false</c></returns>
    public override bool Equals(object? obj)
    {
        // A reference check first avoids comparing fields when an object is compared with itself.
        if (ReferenceEquals(this, obj)) return true;
        return obj is UAPubSubSecurityKeyServiceNodeTreePosition other && Equals(other);
    }


    /// <summary>
    /// Hash function.
    /// </summary>
    /// <returns>Appropriate hash value.</returns>
    public override int GetHashCode()
    {
        unchecked
        {
            int hashCode = base.GetHashCode();
            // The multiplier 397 spreads the bits of each field; null fields add 0. Uses the same
            // fields as Equals, so equal positions get equal hashes.
            hashCode = (hashCode * 397) ^ (SecurityGroupFolderName != null ? SecurityGroupFolderName.GetHashCode() : 0);
            hashCode = (hashCode * 397) ^ (SecurityGroupElement != null ? SecurityGroupElement.GetHashCode() : 0);
            hashCode = (hashCode * 397) ^ (SecurityKeyServiceElement != null ? SecurityKeyServiceElement.GetHashCode() : 0);
            return hashCode;
        }
    }


    /// <summary>
    /// Returns a <see cref="System.String"/> that represents this instance.
    /// </summary>
    /// <returns>
    /// A <see cref="System.String"/> that represents this instance.
    /// </returns>
    public override string ToString()
    {
        if (SecurityKeyServiceElement != null) return $"{TreeNodeType}";
        if (SecurityGroupFolderName != null) return $"{TreeNodeType} \"{SecurityGroupFolderName}\"";
        if (SecurityGroupElement != null) return $"{TreeNodeType} {SecurityGroupElement}";
        
        // A position with none of the three properties set has an empty text.
        return "";
    }


    /// <inheritdoc />
    public override void GetObjectData(SerializationInfo info, StreamingContext context)
    {
        Always.RequiresNotNull(info);

        // The base data is written first, under the base class's keys, and the deserialization
        // constructor reads it back through the base constructor before reading these fields.
        base.GetObjectData(info, context);

        // Add its own data.
        info.AddValue(nameof(SecurityGroupFolderName), SecurityGroupFolderName);
        info.AddValue(nameof(SecurityGroupElement), SecurityGroupElement);
        info.AddValue(nameof(SecurityKeyServiceElement), SecurityKeyServiceElement);
    }


    /// <summary>
    /// Deep clone.
    /// </summary>
    /// <returns>DeepClone.</returns>
    [NotNull]
    private UAPubSubSecurityKeyServiceNodeTreePosition DeepClone()
    {
        return new UAPubSubSecurityKeyServiceNodeTreePosition(this);
    }


    /// <summary>
    ///   Indicates whether the current object is equal to another object of the same type.
    /// </summary>
    /// <param name="other">An object to compare with this object.</param>
    /// <returns>true if the current object is equal to the <paramref name="other"/> parameter; otherwise, false.</returns>
    private bool Equals([NotNull] UAPubSubSecurityKeyServiceNodeTreePosition other)
    {
        // Folder names are compared by ordinal string equality, and the elements through their own
        // Equals, with two nulls counting as equal.
        return base.Equals(other)
            && SecurityGroupFolderName == other.SecurityGroupFolderName
            && Equals(SecurityGroupElement, other.SecurityGroupElement)
            && Equals(SecurityKeyServiceElement, other.SecurityKeyServiceElement);
    }
}

}
