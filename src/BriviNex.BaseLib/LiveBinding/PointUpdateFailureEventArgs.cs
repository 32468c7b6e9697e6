using System.ComponentModel;
using System.Runtime.InteropServices;
using JetBrains.Annotations;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Testing;

namespace BriviNex.BaseLib.LiveBinding;

////<summary>
//// Contains information about an update failure for <see cref="PointBinderCore.UpdateFailure"/> event.
////</summary>
[CLSCompliant(true)]
[ComVisible(false)]
[Description("Contains information about an update failure for PointBinderCore.UpdateFailure event.")]
[Designable]
[DisplayName("Point Update Failure Event Arguments")]
[Tester("BriviNex.UnitTestLib.Testers.ICloneableTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
[TypeConverter(typeof(ExpandableObjectConverter))]
public sealed class PointUpdateFailureEventArgs : FailureEventArgs
{
    ////<summary>
    //// Initializes a new instance of the <see cref="PointUpdateFailureEventArgs"/> class
    //// with the specified exception and point binding.
    ////</summary>
    ////<param name="exception">The exception that has caused the failure.</param>
    ////<param name="pointBinding">The point binding for which the update has failed.</param>
    ////<exception cref="AbLeArgumentNullException">
    //// exception is a null reference (<c>Nothing</c> in Visual Basic).
    ////</exception>
    ////<exception cref="AbLeArgumentNullException">
    //// pointBinding is a null reference (<c>Nothing</c> in Visual Basic).
    ////</exception>
    public PointUpdateFailureEventArgs([NotNull] Exception exception, [NotNull] PointBinding pointBinding)
        : base(Always.PassThroughNonNull(exception, nameof(exception)))
    {
        // Only the exception is checked in the base initializer, so a null pointBinding is
        // rejected after the base constructor has already run.
        Always.RequiresNotNull(pointBinding, nameof(pointBinding));

        this.PointBinding = pointBinding;
    }

    ////<summary>
    //// Initializes a new instance of the <see cref="PointUpdateFailureEventArgs" /> class.
    ////</summary>
    ////<remarks>
    //// This is a copy constructor. It makes a deep copy.
    ////</remarks>
    ////<param name="pointUpdateFailureEventArgs">The object to make a copy of.</param>
    ////<exception cref="AbLeArgumentNullException">
    //// pointUpdateFailureEventArgs is a null reference (<c>Nothing</c> in Visual Basic).
    ////</exception>
    public PointUpdateFailureEventArgs([NotNull] PointUpdateFailureEventArgs pointUpdateFailureEventArgs)
        : base(Always.PassThroughNonNull(pointUpdateFailureEventArgs, nameof(pointUpdateFailureEventArgs)))
    {
        // The point binding reference is shared with the source, so the copy and the original
        // point to the same binding.
        this.PointBinding = pointUpdateFailureEventArgs.PointBinding;
    }

    ////<summary>
    //// Determines whether two specified objects are equal.
    ////</summary>
    ////<param name="left">The first object. Can be a null reference (<c>Nothing</c> in Visual Basic).</param>
    ////<param name="right">The second object. Can be a null reference (<c>Nothing</c> in Visual Basic).</param>
    ////<returns>
    //// true if the objects are equal; otherwise, false.
    ////</returns>
    ////<remarks>
    //// The objects are considered equal if both objects are null references, or
    //// type-specific comparison of left and right operand returns that they are equal.
    ////</remarks>
#pragma warning disable CA1708 // Identifiers should differ by more than case
    public static bool operator ==([CanBeNull] PointUpdateFailureEventArgs left, [CanBeNull] PointUpdateFailureEventArgs right)
#pragma warning restore CA1708 // Identifiers should differ by more than case
    {
        return Equals(left, right);
    }

    ////<summary>
    //// Determines whether two specified objects are not equal.
    ////</summary>
    ////<param name="left">The first object. Can be a null reference (<c>Nothing</c> in Visual Basic).</param>
    ////<param name="right">The second object. Can be a null reference (<c>Nothing</c> in Visual Basic).</param>
    ////<returns>
    //// true if the objects are not equal; otherwise, false.
    ////</returns>
    ////<remarks>
    //// The objects are considered non-equal if one of them is a null reference
    //// while the other one is not, or if type-specific comparison of left and right
    //// operand returns that they are not equal.
    ////</remarks>
#pragma warning disable CA1708 // Identifiers should differ by more than case
    public static bool operator !=([CanBeNull] PointUpdateFailureEventArgs left, [CanBeNull] PointUpdateFailureEventArgs right)
#pragma warning restore CA1708 // Identifiers should differ by more than case
    {
        return !Equals(left, right);
    }

    ////<summary>
    //// Gets the point binding for which the update has failed.
    ////</summary>
    [Description("The point binding for which the update has failed.")]
    [DisplayName("Point Binding")]
    [NotNull]
    public PointBinding PointBinding { get; }

    ////<summary>
    //// Determines whether the specified object is equal to the current object.
    ////</summary>
    ////<param name="obj">The object to compare with the current object.</param>
    ////<returns>
    //// true if <i>obj</i> is equal to the current object; otherwise, false.
    ////</returns>
    public override bool Equals(object? obj)
    {
        // The same reference returns true without comparing any fields.
        if (ReferenceEquals(this, obj)) return true;
        // The pattern match is false for null and for other types. The class is sealed, so a type
        // test is enough to keep equality symmetric.
        return obj is PointUpdateFailureEventArgs typedOther && Equals(typedOther);
    }

    ////<summary>
    //// Serves as a hash function for this type.
    ////</summary>
    ////<returns>
    //// A hash code for the current object.
    ////</returns>
    public override int GetHashCode()
    {
        unchecked
        {
            // The formula is the same as in the other failure arguments: base hash times 397 XOR
            // the binding hash, with unchecked allowing wrap-around on overflow.
            return base.GetHashCode() * 397 ^ this.PointBinding.GetHashCode();
        }
    }

    ////<summary>
    //// Returns a new <see cref="PointUpdateFailureEventArgs"/> object which is a deep-copy clone of this instance.
    ////</summary>
    ////<returns>
    //// A <see cref="PointUpdateFailureEventArgs"/> object.
    ////</returns>
    public override object Clone()
    {
        // Clone returns a new instance made by the copy constructor, so it always has the same
        // type as this instance.
        return DeepClone();
    }

    // private section

    [NotNull]
    private PointUpdateFailureEventArgs DeepClone()
    {
        return new PointUpdateFailureEventArgs(this);
    }

    /// <summary>
    /// This is private with no null check, because it is reached only through Equals(object) after
    /// the type test has excluded null.
    /// </summary>
    private bool Equals([NotNull] PointUpdateFailureEventArgs other)
    {
        return base.Equals(other) && this.PointBinding.Equals(other.PointBinding);
    }
}
