/*
 * Records one node of a browsed OPC-DA tree together with its place in that tree. The node data
 * comes from the DANodeElement base, ParentPosition links to the enclosing position, and
 * BrowseException holds the exception that the traverser recorded when browsing the node's
 * children. Positions form an upward-only chain, so Level and GetRoot walk ParentPosition links
 * until null, and IsTreeRoot is true exactly when there is no parent. Equality, hashing and
 * serialization all include the parent, so comparing two positions compares their whole ancestor
 * chains.
 */
using System;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.Runtime.InteropServices;

using JetBrains.Annotations;

using BriviNex.BaseLib;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.ComponentModel.DataAnnotations;
using BriviNex.BaseLib.Runtime.Serialization.Extensions;
using BriviNex.BaseLib.Testing;
using BriviNex.EasyOpc.DataAccess.AddressSpace;

namespace BriviNex.EasyOpc.DataAccess.Graphs
{
// The root instance of this type is typically returned as a result of an OPC-DA server browsing the namespace. 
[Serializable]
[ComVisible(false)]
[Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
[Designable(false)]
[InheritTesters(false)]
[Tester("BriviNex.UnitTestLib.Testers.ICloneableTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
public sealed class DANodeTreePosition : DANodeElement
{
    public DANodeTreePosition()
    {
    }

    /// <summary>
    /// A null parentPosition makes this a tree root; BrowseException stays null until set
    /// internally.
    /// </summary>
    public DANodeTreePosition([NotNull] DANodeElement nodeElement, [CanBeNull] DANodeTreePosition parentPosition)
        : base(BriviNex.BaseLib.Diagnostics.Always.PassThroughNonNull(nodeElement, nameof(nodeElement)))
    {
        ParentPosition = parentPosition;
    }

    /// <summary>
    /// Copies the base element and shares the same parent instance, so cloning a position never
    /// clones its ancestors.
    /// </summary>
    public DANodeTreePosition([NotNull] DANodeTreePosition nodeTreePosition)
        : base(BriviNex.BaseLib.Diagnostics.Always.PassThroughNonNull(nodeTreePosition, nameof(nodeTreePosition)))
    {
        this.ParentPosition = nodeTreePosition.ParentPosition;
        // BrowseException is copied as the same reference, so the copy reports the same browse
        // result.
        this.BrowseException = nodeTreePosition.BrowseException;
    }

    [CanBeNull]
    [Display(AutoGenerateField = false, Order = 203, ShortName = "Browse Exception")]
    public Exception BrowseException { get; internal set; }

    /// <summary>
    /// Derived from BrowseException alone, so it is true on a new position and whenever no
    /// exception was recorded.
    /// </summary>
    [ColumnDisplay(MaximumWidth = 9)]
    [Display(AutoGenerateField = true, Order = 202, ShortName = "Browse Succeeded")]
    public bool BrowseSucceeded => this.BrowseException == null;

    [Display(AutoGenerateField = false, Order = 201, ShortName = "Level")]
    // ReSharper disable once UnusedMember.Global
    public int Level
    {
        get
        {
            // Counts ancestors by walking up: a root gives 0, a child of a root 1, a grandchild 2.
            int result = 0;
            for (var current = this.ParentPosition; current != null; current = current.ParentPosition)
            {
                // ReSharper disable once RedundantAssignment
                result++;
            }
            return result;
        }
    }

    [Category("Classification")]
    [ColumnDisplay(MaximumWidth = 5, RefinementRank = 1)]
    [Display(AutoGenerateField = false, Order = 203, ShortName = "Is Tree Root")]
    public bool IsTreeRoot => this.ParentPosition == null;

    // ReSharper disable once UnusedAutoPropertyAccessor.Global
    [CanBeNull]
    [Display(AutoGenerateField = false, Order = 1, ShortName = "Parent Position")]
    // ReSharper disable once AutoPropertyCanBeMadeGetOnly.Global
    public DANodeTreePosition ParentPosition { get; private set; }

    private DANodeTreePosition([NotNull] System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
        : base(BriviNex.BaseLib.Diagnostics.Check.PassThroughNonNull(info, nameof(info)), context)
    {
        // These keys come from nameof and must match the literal keys written in GetObjectData;
        // renaming one side alone breaks deserialization. Reading ParentPosition restores the
        // whole ancestor chain.
        this.ParentPosition = info.GetObject<DANodeTreePosition>(nameof(this.ParentPosition));
        this.BrowseException = info.GetObject<Exception>(nameof(this.BrowseException));
    }

    /// <summary>
    /// The static object.Equals handles null on either side before calling the virtual Equals
    /// override.
    /// </summary>
    public static bool operator ==([CanBeNull] DANodeTreePosition left, [CanBeNull] DANodeTreePosition right)
    {
        return Equals(left, right);
    }

    public static bool operator !=([CanBeNull] DANodeTreePosition left, [CanBeNull] DANodeTreePosition right)
    {
        return !Equals(left, right);
    }

    public override bool Equals(object obj)
    {
        if (ReferenceEquals(null, obj))
            return false;
        if (ReferenceEquals(this, obj))
            return true;
        // Requires an exact type match, so a plain DANodeElement with the same data never equals a
        // position.
        if (obj.GetType() != this.GetType())
            return false;
        return Equals((DANodeTreePosition)obj);
    }

    public bool Equals([CanBeNull] DANodeTreePosition other)
    {
        if (ReferenceEquals(null, other))
            return false;
        // The parent comparison recurses up the chain, so two positions are equal only if their
        // elements, exceptions and every ancestor are equal.
        return base.Equals(other)
            && Equals(this.BrowseException, other.BrowseException) && Equals(this.ParentPosition, other.ParentPosition);
    }

    /// <summary>
    /// Combines the same three parts as Equals with the multiplier 397; with no exception and no
    /// parent the result is the base hash times 397 times 397. The parent hash recurses up the
    /// chain.
    /// </summary>
    public override int GetHashCode()
    {
        // ReSharper disable NonReadonlyMemberInGetHashCode
        return (((base.GetHashCode() * 397)
            ^ (this.BrowseException?.GetHashCode() ?? 0)) * 397)
            ^ (this.ParentPosition?.GetHashCode() ?? 0);
        // ReSharper restore NonReadonlyMemberInGetHashCode
    }

    [NotNull]
    public DANodeTreePosition GetRoot()
    {
        var result = this;
        // Stops at the first position without a parent, so a root returns itself.
        for (; result.ParentPosition != null; result = result.ParentPosition)
        {
            // Empty
        }
        return result;
    }

    public override object Clone()
    {
        return DeepClone();
    }

    public override void GetObjectData(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
    {
        BriviNex.BaseLib.Diagnostics.Always.RequiresNotNull(info, nameof(info));
        // Base data is written first, then the two fields under the keys the serialization
        // constructor reads back; ParentPosition is written as an object, so its ancestors are
        // serialized with it.
        base.GetObjectData(info, context);
        info.AddValue("ParentPosition", this.ParentPosition);
        info.AddValue("BrowseException", this.BrowseException);
    }

    [NotNull]
    private DANodeTreePosition DeepClone()
    {
        return new DANodeTreePosition(this);
    }
}
}
