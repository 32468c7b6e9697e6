using System.Runtime.Serialization;
using BriviNex.BaseLib.Runtime.Serialization;
using BriviNex.BaseLib.Runtime.Serialization.Extensions;
using BriviNex.EasyOpc.UA.AddressSpace;
using BriviNex.BaseLib.ComponentModel.DataAnnotations;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Testing;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.Runtime.InteropServices;
using BriviNex.BaseLib.Annotations;
using Testing = BriviNex.BaseLib.Testing;

namespace BriviNex.EasyOpc.UA.Graphs;

/// <summary>
/// OPC-UA tree node.
/// </summary>
/// <seealso cref="UANodeTree" />
/// <seealso cref="UANodeTreePositionUtilities" />
[Designable(false)]
[InheritTesters(false)]
[Testing.Tester("BriviNex.UnitTestLib.Testers.ICloneableTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
[Testing.Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
[ComVisible(false)]
[Serializable]
public sealed class UANodeTreePosition : UANodeElement
{
    //
    // Constructors
    //

    /// <summary>
    /// Constructor.
    /// </summary>
    public UANodeTreePosition()
    {
    }

    /// <summary>
    /// Constructor with parameters.
    /// </summary>
    /// <param name="nodeElement">
    /// Node element of the tree position.
    /// </param>
    /// <param name="parentPosition">
    /// Parent position of the tree position.
    /// </param>
    public UANodeTreePosition([NotNull] IUANodeElement nodeElement, [CanBeNull] UANodeTreePosition parentPosition)
        : base(nodeElement.PassThroughNonNull(nameof(nodeElement)))
    {
        // A null parent makes this position a tree root at level 0.
        ParentPosition = parentPosition;
    }

    /// <summary>
    /// Copy constructor.
    /// </summary>
    public UANodeTreePosition([NotNull] UANodeTreePosition nodeTreePosition)
        : base(nodeTreePosition.PassThroughNonNull(nameof(nodeTreePosition)))
    {
        // Only the parent reference is copied, so the copy shares its ancestor chain with the
        // source; BrowseException is copied as well.
        ParentPosition = nodeTreePosition.ParentPosition;
        BrowseException = nodeTreePosition.BrowseException;
    }

#pragma warning disable IDE0051 // Unused private type member
#pragma warning disable RCS1213 // Remove unused member declaration
    /// <summary>
    /// Constructor for deserialization. <em>(Shared help topic.)</em>
    /// </summary>
    private UANodeTreePosition([NotNull] SerializationInfo info, StreamingContext context)
        : base(info.PassThroughNonNull(nameof(info)), context)
    {
        // The parent chain is restored from the same key GetObjectData writes it under; renaming
        // the property changes that key for stored data.
        ParentPosition = info.GetObject<UANodeTreePosition>(nameof(ParentPosition));
    }
#pragma warning restore RCS1213
#pragma warning restore IDE0051

    //
    // Public operators
    //

    /// <summary>
    /// Determines whether two specified UANodeTreePosition objects represent the same position.
    /// </summary>
    /// <param name="left">
    /// First object to compare.
    /// </param>
    /// <param name="right">
    /// Second object to compare.
    /// </param>
    /// <remarks>
    /// Operators such as this one are implemented to guarantee that for any non-ambiguous types comparison,
    /// <code>AreEqual(actualTester, expectedTester)</code> yields the same results as
    /// <code>actualTester == expectedTester</code>.
    /// </remarks>
    public static bool operator ==([CanBeNull] UANodeTreePosition left, [CanBeNull] UANodeTreePosition right)
    {
        // Delegates to object.Equals, so two nulls are equal and a null compared with an instance
        // is not, without dereferencing either.
        return object.Equals(left, right);
    }

    /// <summary>
    /// Determines whether two specified UANodeTreePosition objects represent a different position.
    /// </summary>
    /// <param name="left">
    /// First object to compare.
    /// </param>
    /// <param name="right">
    /// Second object to compare.
    /// </param>
    public static bool operator !=([CanBeNull] UANodeTreePosition left, [CanBeNull] UANodeTreePosition right)
    {
        return !object.Equals(left, right);
    }

    //
    // Public properties
    //

    /// <summary>
    /// The browse exception if available; Null otherwise.
    /// </summary>
    [Display(ShortName = "Browse Exception", AutoGenerateField = false, Order = 203)]
    [CanBeNull]
    public Exception BrowseException { get; internal set; }

    /// <summary>
    /// Indicator if the discovery succeeded or not.
    /// </summary>
    [Display(ShortName = "Browse Succeeded", AutoGenerateField = true, Order = 202)]
    [ColumnDisplay(MaximumWidth = 9)]
    public bool BrowseSucceeded => (BrowseException == null);

    /// <summary>
    /// Tree level; the root is at level 0.
    /// </summary>
    [Display(ShortName = "Level", AutoGenerateField = false, Order = 201)]
    public int Level
    {
        // Counts ancestors by walking the parent chain each time, so the cost grows with depth;
        // for example a grandchild of the root reports 2.
        get
        {
            var level = 0;
            for (var parentPosition = ParentPosition; parentPosition != null; parentPosition = parentPosition.ParentPosition)
                level++;
            return level;
        }
    }

    /// <summary>
    /// Indicator whether the node is a tree root or not.
    /// </summary>
    [Display(ShortName = "Is Tree Root", AutoGenerateField = false, Order = 203)]
    [ColumnDisplay(MaximumWidth = 5, RefinementRank = 1)]
    [Category("Classification")]
    public bool IsTreeRoot => (ParentPosition == null);

    /// <summary>
    /// Parent position of the node.
    /// </summary>
    [Display(ShortName = "Parent Position", AutoGenerateField = false, Order = 1)]
    [CanBeNull]
    public UANodeTreePosition ParentPosition { get; private set; }

    //
    // Public methods
    //

    /// <summary>
    /// Determines whether the specified object is equal to the current object.
    /// </summary>
    /// <param name="obj">
    /// This nullable parameter specifies the object to compare with the current object.
    /// </param>
    /// <remarks>
    /// This method is suitable for testing for general equality.
    /// <para />
    /// General equality means that two objects share the same values, but not necessarily the same physical storage
    /// like handles, connections, COM interface pointers, etc. For a test whether two references refer to
    /// the same physical object, use <see cref="AssertExtension.AreSameValues">AssertExtension.AreSameValues</see>.
    /// </remarks>
    public override bool Equals(object? obj)
    {
        // Presence of the nullable attribute disables C#'s "null-transfer from argument to result" in the call graph,
        // need to add a check
        if (obj == null)
            return false;

        // Do the usual
        if (ReferenceEquals(this, obj))
            return true;
        // An exact type match is required before the typed comparison is used.
        if (obj.GetType() != this.GetType())
            return false;
        return Equals((UANodeTreePosition)obj);
    }

    /// <summary>
    /// Determines whether the specified <see cref="UANodeTreePosition" /> object represents the same position
    /// as this object.
    /// </summary>
    /// <param name="other">
    /// The <see cref="UANodeTreePosition" /> object to compare with this instance.
    /// </param>
    /// <returns>
    /// True if the <see cref="UANodeTreePosition" /> object represents the same position
    /// as this object.
    /// </returns>
    /// <remarks>
    /// General equality means that two objects share the same values, but not necessarily the same physical storage
    /// like handles, connections, COM interface pointers, etc. For a test whether two references refer to
    /// the same physical object, use <see cref="AssertExtension.AreSameValues">AssertExtension.AreSameValues</see>.
    /// </remarks>
    public bool Equals([CanBeNull] UANodeTreePosition other)
    {
        if (ReferenceEquals(other, null))
            return false;
        // Equality also compares the browse exception and, recursively, the whole parent chain, so
        // equal nodes under different parents are unequal.
        return
            base.Equals(other) &&
            object.Equals(BrowseException, other.BrowseException) &&
            object.Equals(ParentPosition, other.ParentPosition);
    }

    /// <summary>
    /// Returns the hash code for this instance.
    /// </summary>
    public override int GetHashCode()
    {
        unchecked
        {
            // The hash mixes in the same fields Equals compares, so equal positions hash alike;
            // unchecked lets the multiply by 397 wrap instead of throwing.
            var result = base.GetHashCode();
            result = (result * 397) ^ (BrowseException?.GetHashCode() ?? 0);
            result = (result * 397) ^ (ParentPosition?.GetHashCode() ?? 0);
            return result;
        }
    }

    /// <summary>
    /// Returns the tree root node corresponding to this tree node.
    /// </summary>
    [NotNull]
    public UANodeTreePosition GetRoot()
    {
        // Walks up until a position with no parent is found; the root returns itself.
        var result = this;
        while (result.ParentPosition != null)
            result = result.ParentPosition;

        return result;
    }

    /// <summary>
    /// Creates a copy of this UANodeTreePosition object. <em>(Shared help topic.)</em> (overrides
    /// BaseLib.ICloneable.Clone).
    /// </summary>
    public override object Clone()
    {
        // The copy constructor is used, so the clone shares its parent chain with this position.
        return this.DeepClone();
    }

    /// <summary>
    /// Serializes the object state.
    /// </summary>
    /// <param name="info">
    /// Serialization information object.
    /// </param>
    /// <param name="context">
    /// Serialization context.
    /// </param>
    public override void GetObjectData(SerializationInfo info, StreamingContext context)
    {
        info.RequiresNotNull(nameof(info));

        base.GetObjectData(info, context);
        // The parent is written under the name the deserialization constructor reads, so the
        // ancestor chain is serialized along with the position.
        info.AddValue(nameof(ParentPosition), ParentPosition);
    }

    //
    // Private methods
    //

    /// <summary>
    /// Creates a deep copy of this instance.
    /// </summary>
    [NotNull]
    private UANodeTreePosition DeepClone()
    {
        return new UANodeTreePosition(this);
    }
}
