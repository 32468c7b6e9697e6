using System;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.Runtime.InteropServices;
using System.Runtime.Serialization;

using JetBrains.Annotations;

using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.ComponentModel.DataAnnotations;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Runtime.Serialization;
using BriviNex.BaseLib.Runtime.Serialization.Extensions;
using BriviNex.BaseLib.Testing;
using BriviNex.EasyOpc.AlarmsAndEvents.AddressSpace;

namespace BriviNex.EasyOpc.AlarmsAndEvents.Graphs
{

/// <summary>
/// The class representing a position in an AE node tree.
/// </summary>
/// <seealso cref="EasyAEClient.BrowseNodes(ServerDescriptor, AENodeDescriptor, AEBrowseParameters)"/>
/// <seealso cref="AENodeTree"/>
[Serializable]
[ComVisible(false)]
[Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.64.0.5, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
[Tester("BriviNex.UnitTestLib.Testers.ICloneableTester, BriviNex.UnitTestLib, Version=5.64.0.5, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
[InheritTesters(false)]
[Designable(false)]
public sealed class AENodeTreePosition : AENodeElement
{
    /// <summary>
    /// Default constructor.
    /// </summary>
    public AENodeTreePosition() : base()
    {
    }


    /// <summary>
    /// Constructor.
    /// </summary>
    /// <param name="nodeElement">Node element to initialize the tree position from.</param>
    /// <param name="parentPosition">Optional.</param>
    public AENodeTreePosition([NotNull] AENodeElement nodeElement, [CanBeNull] AENodeTreePosition parentPosition) :
        base(Always.PassThroughNonNull(nodeElement, nameof(nodeElement)))
    {
        // A null parent makes this position a tree root at level 0.
        ParentPosition = parentPosition;
    }


    /// <summary>
    /// Copy constructor.
    /// </summary>
    /// <param name="nodeTreePosition">Source object.</param>
    public AENodeTreePosition([NotNull] AENodeTreePosition nodeTreePosition) : base(Always.PassThroughNonNull(nodeTreePosition, nameof(nodeTreePosition)))
    {
        // The copy shares the parent chain by reference and does not clone it, so Clone is deep
        // only at this level.
        ParentPosition = nodeTreePosition.ParentPosition;
        BrowseException = nodeTreePosition.BrowseException;
    }


    private AENodeTreePosition([NotNull] SerializationInfo info, StreamingContext context) :
        base(Check.PassThroughNonNull(info, nameof(info)), context)
    {
        // The parent is read back under the same name that GetObjectData stores it, which restores
        // the whole ancestor chain recursively.
        ParentPosition = info.GetObject<AENodeTreePosition>(nameof(ParentPosition));
        BrowseException = info.GetObject<Exception>(nameof(BrowseException));
    }


    /// <summary>
    /// Equality operator.
    /// </summary>
    public static bool operator ==([CanBeNull] AENodeTreePosition left, [CanBeNull] AENodeTreePosition right) =>
        Equals(left, right);


    /// <summary>
    /// Inequality operator.
    /// </summary>
    public static bool operator !=([CanBeNull] AENodeTreePosition left, [CanBeNull] AENodeTreePosition right) =>
        !Equals(left, right);


    /// <summary>
    /// Gets the exception that resulted by trying to browse the node. 
    /// </summary>
    [CanBeNull]
    [Display(AutoGenerateField = false, Order = 203, ShortName = "Browse Exception")]
    public Exception BrowseException { get; internal set; }


    /// <summary>
    /// Gets a value indicating whether the node has been successfully browsed.
    /// </summary>
    [ColumnDisplay(MaximumWidth = 9)]
    [Display(AutoGenerateField = true, Order = 202, ShortName = "Browse Succeeded")]
    public bool BrowseSucceeded => BrowseException == null;


    /// <summary>
    /// Level of the node within the tree, 0 for root node.
    /// </summary>
    [Display(AutoGenerateField = false, Order = 201, ShortName = nameof(Level))]
    public int Level
    {
        get
        {
            var result = 0;

            // Counts the ancestors by walking up the parents. For example, a node whose parent's
            // parent is the root has level 2. The walk is linear in depth and does not terminate
            // if the parents form a cycle.
            for (var parentNodeTreePosition = ParentPosition;
                 parentNodeTreePosition != null;
                 parentNodeTreePosition = parentNodeTreePosition.ParentPosition)
            {
                result++;
            }

            return result;
        }
    }


    /// <summary>
    /// Indicates whether the tree element is the root of an AE node tree.
    /// </summary>
    [Category("Classification")]
    [ColumnDisplay(MaximumWidth = 5, RefinementRank = 1)]
    [Display(AutoGenerateField = false, Order = 203, ShortName = "Is Tree Root")]
    public bool IsTreeRoot => ParentPosition == null;


    /// <summary>
    /// Gets the parent position in the AE node tree.
    /// </summary>
    [CanBeNull]
    [Display(AutoGenerateField = false, Order = 1, ShortName = "Parent Position")]
    public AENodeTreePosition ParentPosition { get; private set; }


    /// <summary>
    /// Tests for equality with another object.
    /// </summary>
    public override bool Equals(object obj)
    {
        if (obj == null)
            return false;
        if (ReferenceEquals(this, obj))
            return true;
        // An exact type match is required, so an AENodeElement that is not a tree position never
        // compares equal to one.
        if (obj.GetType() != GetType())
            return false;
        return Equals((AENodeTreePosition) obj);
    }


    /// <summary>
    /// Tests for equality with another object.
    /// </summary>
    public bool Equals([CanBeNull] AENodeTreePosition other)
    {
        if (other is null)
            return false;
        // Comparing parents recurses up the whole ancestor chain. Two positions with identical
        // elements are unequal if they sit under different parents or hold different browse
        // exceptions.
        return base.Equals(other) && Equals(BrowseException, other.BrowseException) &&
               Equals(ParentPosition, other.ParentPosition);
    }


    /// <summary>
    /// The hash function.
    /// </summary>
    public override int GetHashCode()
    {
        var result = base.GetHashCode();
        result = (result * 397) ^ (BrowseException?.GetHashCode() ?? 0);
        // The hash includes the parent's hash recursively, so computing it costs time proportional
        // to depth. 397 is the multiplier used to mix each field.
        result = (result * 397) ^ (ParentPosition?.GetHashCode() ?? 0);
        return result;
    }

    
    /// <summary>
    /// Gets the root tree position for this position.
    /// </summary>
    [NotNull]
    public AENodeTreePosition GetRoot()
    {
        var treePosition = this;
        while (treePosition.ParentPosition != null)
            treePosition = treePosition.ParentPosition;
        return treePosition;
    }
    

    #region ICloneable Members

    /// <summary></summary>
    public override object Clone() => DeepClone();

    #endregion

    #region ISerializable Members

    public override void GetObjectData(SerializationInfo info, StreamingContext context)
    {
        Always.RequiresNotNull((object)info, nameof(info));
        base.GetObjectData(info, context);
        // Storing the parent serializes the full ancestor chain, not only this node.
        info.AddValue(nameof(ParentPosition), ParentPosition);
        info.AddValue(nameof(BrowseException), BrowseException);
    }

    #endregion


    [NotNull]
    private AENodeTreePosition DeepClone() => new AENodeTreePosition(this);
}

} // namespace BriviNex.EasyOpc.AlarmsAndEvents.Graphs
