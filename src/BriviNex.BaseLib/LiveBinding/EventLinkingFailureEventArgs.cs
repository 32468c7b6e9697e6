using System.ComponentModel;
using System.Runtime.InteropServices;
using JetBrains.Annotations;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.ComponentModel.Linking;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Testing;

namespace BriviNex.BaseLib.LiveBinding;

////<summary>
//// Contains information about an event linking failure, such as used e.g. in <see cref="BinderBase.EventLinkingFailure"/> or <see cref="BindingExtenderCore.EventLinkingFailure"/>.
////</summary>
[CLSCompliant(true)]
[ComVisible(false)]
[Description("Contains information about an event linking failure, such as used e.g. in BinderBase.EventLinkingFailure or BindingExtenderCore.EventLinkingFailure.")]
[Designable]
[DisplayName("Event Linking Failure Event Arguments")]
[Tester("BriviNex.UnitTestLib.Testers.ICloneableTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
[TypeConverter(typeof(ExpandableObjectConverter))]
public class EventLinkingFailureEventArgs : FailureEventArgs
{
    ////<summary>
    //// Initializes a new instance of the <see cref="EventLinkingFailureEventArgs"/> class.
    ////</summary>
    ////<param name="linkingException">The linking exception that caused the event linking failure.</param>
    ////<exception cref="AbLeArgumentNullException">
    //// linkingException is a null reference (<c>Nothing</c> in Visual Basic).
    ////</exception>
    public EventLinkingFailureEventArgs([NotNull] MemberLinkingException linkingException)
        : base(Always.PassThroughNonNull(linkingException, nameof(linkingException)))
    {
        // The base receives the same exception, so the base exception and LinkingException always
        // refer to one object.
        this.LinkingException = linkingException;
    }

    ////<summary>
    //// Initializes a new instance of the <see cref="EventLinkingFailureEventArgs" /> class.
    ////</summary>
    ////<remarks>
    //// This is a copy constructor. It makes a deep copy.
    ////</remarks>
    ////<param name="eventLinkingFailureEventArgs">The object to make a copy of.</param>
    ////<exception cref="AbLeArgumentNullException">
    //// eventLinkingFailureEventArgs is a null reference (<c>Nothing</c> in Visual Basic).
    ////</exception>
    public EventLinkingFailureEventArgs([NotNull] EventLinkingFailureEventArgs eventLinkingFailureEventArgs)
        : base(Always.PassThroughNonNull(eventLinkingFailureEventArgs, nameof(eventLinkingFailureEventArgs)))
    {
        // The exception reference is shared with the source, not cloned, so the copy holds the
        // same exception object as the original.
        this.LinkingException = eventLinkingFailureEventArgs.LinkingException;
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
    public static bool operator ==([CanBeNull] EventLinkingFailureEventArgs left, [CanBeNull] EventLinkingFailureEventArgs right)
#pragma warning restore CA1708 // Identifiers should differ by more than case
    {
        // This resolves to the static object.Equals, which returns true when both are null, false
        // when only one is null, and otherwise calls the virtual Equals(object).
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
    public static bool operator !=([CanBeNull] EventLinkingFailureEventArgs left, [CanBeNull] EventLinkingFailureEventArgs right)
#pragma warning restore CA1708 // Identifiers should differ by more than case
    {
        // This is the exact negation of the == operator, so the two operators cannot disagree.
        return !Equals(left, right);
    }

    ////<summary>
    //// Gets the <see cref="MemberLinkingException"/> object that has caused this error.
    ////</summary>
    [Description("The member linking exception that has caused this error.")]
    [DisplayName("Linking Exception")]
    [NotNull]
    public MemberLinkingException LinkingException { get; }

    ////<summary>
    //// Determines whether the specified object is equal to the current object.
    ////</summary>
    ////<param name="obj">The object to compare with the current object.</param>
    ////<returns>
    //// true if <i>obj</i> is equal to the current object; otherwise, false.
    ////</returns>
    public override bool Equals(object? obj)
    {
        // A null argument is rejected here, so the typed Equals below never receives null.
        if (obj == null)
        {
            return false;
        }
        if (ReferenceEquals(this, obj))
        {
            return true;
        }
        // An exact type match is required, so an instance of a derived class never equals a base
        // instance, and the comparison stays symmetric.
        if (obj.GetType() != this.GetType())
        {
            return false;
        }
        // The cast calls the protected typed overload, which compares the base state and then the
        // linking exception.
        return Equals((EventLinkingFailureEventArgs) obj);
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
            // Multiplying by the prime 397 before XOR keeps the base hash and the exception hash
            // from cancelling when they are equal. unchecked lets the product wrap on overflow
            // instead of throwing.
            return base.GetHashCode() * 397 ^ this.LinkingException.GetHashCode();
        }
    }

    ////<summary>
    //// Returns a new <see cref="EventLinkingFailureEventArgs" /> object which is a deep-copy clone of this instance.
    ////</summary>
    ////<returns>
    //// A <see cref="EventLinkingFailureEventArgs" /> object.
    ////</returns>
    public override object Clone()
    {
        // The copy constructor builds the clone, so Clone returns a new instance of this exact
        // class rather than using memberwise copying.
        return DeepClone();
    }

    ////<summary>
    //// Returns true if the instances are equal.
    ////</summary>
    ////<param name="other">Other instance.</param>
    ////<returns>
    //// True if the instances are equal.
    ////</returns>
    ////<exception cref="AbLeArgumentNullException">
    //// other is a null reference (<c>Nothing</c> in Visual Basic).
    ////</exception>
    protected bool Equals([NotNull] EventLinkingFailureEventArgs other)
    {
        // Throws on null, even though Equals(object) already filters null, because derived classes
        // can call this overload directly.
        Always.RequiresNotNull(other, nameof(other));

        // Equal instances give equal hash codes, since GetHashCode combines the same two parts.
        return
            base.Equals(other) &&
            this.LinkingException.Equals(other.LinkingException);
    }

    // Private methods

    [NotNull]
    private EventLinkingFailureEventArgs DeepClone()
    {
        return new EventLinkingFailureEventArgs(this);
    }
}
