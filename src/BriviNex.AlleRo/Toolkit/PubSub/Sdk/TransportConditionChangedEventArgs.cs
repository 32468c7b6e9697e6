using JetBrains.Annotations;
using BriviNex.BaseLib.Communication;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Runtime.Serialization.Extensions;
using BriviNex.BaseLib.Testing;
using System;
using System.Runtime.InteropServices;
using System.Runtime.Serialization;
using System.ComponentModel;

namespace BriviNex.EasyOpc.UA.Toolkit.PubSub.Sdk;

/// <summary>
/// Provides data for the event that is raised when the <seealso cref="Transport.ConditionChanged"/> event
/// occurs (<seealso cref="Transport.OnConditionChanged"/> method is called).
/// </summary>
/// <remarks>
/// The connection condition was detected to be changed for one of the contained receivers.
/// </remarks>
[Serializable]
[CLSCompliant(false)]
[ComVisible(false)]
[DisplayName("Transport Condition Changed Event Arguments")]
[Tester("BriviNex.UnitTestLib.Testers.BinarySerializationTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
[Tester("BriviNex.UnitTestLib.Testers.CopyCtorTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
[Tester("BriviNex.UnitTestLib.Testers.DataContractSerializationTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
[Tester("BriviNex.UnitTestLib.Testers.DefaultValueDataMemberTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
[Tester("BriviNex.UnitTestLib.Testers.EqualityOperatorsTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
[Tester("BriviNex.UnitTestLib.Testers.EquivalenceTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
[Tester("BriviNex.UnitTestLib.Testers.ICloneableTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
[Tester("BriviNex.UnitTestLib.Testers.ShouldSerializeTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
[Tester("BriviNex.UnitTestLib.Testers.XmlSerializationTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
[InheritTesters(false)]
public class TransportConditionChangedEventArgs : ConnectedConditionChangedEventArgs
{
    /// <summary>
    /// Constructor.
    /// </summary>
    public TransportConditionChangedEventArgs(
        [NotNull] ConnectedConditionChangedEventArgs connectedConditionChangedEventArgs,
        [NotNull] Transport transport)
        : base(Always.PassThroughNonNull(connectedConditionChangedEventArgs, nameof(connectedConditionChangedEventArgs)))
    {
        // Validate
        Always.RequiresNotNull(transport, nameof(transport));

        // Operation
        this.Transport = transport;
    }

    /// <summary>
    /// Copy constructor.
    /// </summary>
    public TransportConditionChangedEventArgs([NotNull] TransportConditionChangedEventArgs transportConditionChangedEventArgs)
        : base(Always.PassThroughNonNull(transportConditionChangedEventArgs, nameof(transportConditionChangedEventArgs)))
    {
        // Operation
        this.Transport = transportConditionChangedEventArgs.Transport;
    }

    /// <summary>
    /// Deserialization constructor. Present for compatibility reasons only. The .NET Framework BinaryFormatter
    /// serializer is deprecated, and <b>SHOULD NOT</b> be used for new code. It is recommended to use the DataContractSerializer instead.
    /// </summary>
    protected TransportConditionChangedEventArgs([NotNull] SerializationInfo info, StreamingContext context)
        : base(Always.PassThroughNonNull(info, nameof(info)), context)
    {
        // Operation
        this.Transport = info.GetObjectNotNull<Transport>(nameof(Transport));
    }

    /// <summary>
    /// Indicates whether two object instances are equal.
    /// </summary>
    /// <param name="left">The object instance that is to the left of the equality operator.</param>
    /// <param name="right">The object instance that is to the right of the equality operator.</param>
    /// <returns>true if the two objects are equal, false otherwise.</returns>
    public static bool operator ==([CanBeNull] TransportConditionChangedEventArgs left,
        [CanBeNull] TransportConditionChangedEventArgs right)
    {
        // The static Equals(object, object) handles null on either side and then calls the virtual
        // Equals, so two nulls compare equal and one null compares unequal.
        return Equals(left, right);
    }

    /// <summary>
    /// Indicates whether two object instances are unequal.
    /// </summary>
    /// <param name="left">The object instance that is to the left of the unequality operator.</param>
    /// <param name="right">The object instance that is to the right of the unequality operator.</param>
    /// <returns>true if the two objects are unequal, false otherwise.</returns>
    public static bool operator !=([CanBeNull] TransportConditionChangedEventArgs left,
        [CanBeNull] TransportConditionChangedEventArgs right)
    {
        // Kept as the exact negation of == so the two operators never disagree.
        return !Equals(left, right);
    }

    /// <summary>
    /// The transport associated with the notification.
    /// </summary>
    [Description("The transport associated with the notification.")]
    [DisplayName("Transport")]
    [NotNull]
    public Transport Transport { get; }

    /// <summary>
    /// Creates a cloned object. The cloned object is a deep copy of this instance.
    /// </summary>
    /// <returns>The cloned object.</returns>
    public override object Clone()
    {
        // Deep copy goes through the copy constructor, so the clone shares the same Transport
        // instance; equality is by Transport reference, so the clone compares equal to the source.
        return DeepClone();
    }

    /// <summary>
    /// Indicates whether an object is equal to this one.
    /// </summary>
    /// <returns>true if the objects are equal, false otherwise.</returns>
    public override bool Equals(object? obj)
    {
        // Null is never equal to an instance, which keeps the protected Equals precondition on a
        // non-null argument.
        if (ReferenceEquals(null, obj))
            return false;
        if (ReferenceEquals(this, obj))
            return true;
        // An exact runtime type match is required, so a derived instance never equals a base
        // instance even with identical data, keeping equality symmetric.
        if (obj.GetType() != GetType())
            return false;
        return Equals((TransportConditionChangedEventArgs) obj);
    }

    /// <summary>
    /// Serves as a hash function for a particular type.
    /// </summary>
    /// <returns>A hash code for the current <see cref="T:System.Object"/>.</returns>
    public override int GetHashCode()
    {
        // Unchecked lets the multiply wrap on overflow rather than throw in a checked build.
        unchecked
        {
            // Multiplying by 397 spreads the base hash before mixing in the transport. It must
            // stay consistent with Equals, which compares Transport by reference.
            return base.GetHashCode() * 397 ^ Transport.GetHashCode();
        }
    }

    /// <summary>
    /// Converts to string representation.
    /// </summary>
    /// <returns>String representation of this object.</returns>
    public override string ToString()
    {
        // Transport comes first so that notifications from several transports can be told apart in
        // logs.
        return $"{Transport}: {base.ToString()}";
    }

    /// <summary>
    /// Populates a <see cref="T:System.Runtime.Serialization.SerializationInfo"/> with the data needed to serialize the target object.
    /// </summary>
    /// <param name="info">The <see cref="T:System.Runtime.Serialization.SerializationInfo"/> to populate with data.</param>
    /// <param name="context">The destination (see <see cref="T:System.Runtime.Serialization.StreamingContext"/>) for this serialization.</param>
    /// <exception cref="T:System.Security.SecurityException">The caller does not have the required permission.</exception>
    public override void GetObjectData(SerializationInfo info, StreamingContext context)
    {
        // Checked before the base call so that a null argument fails here, before any base data is
        // written.
        Always.RequiresNotNull(info, nameof(info));

        // Do the base
        base.GetObjectData(info, context);

        // Add own data
        info.AddValue(nameof(Transport), Transport);
    }

    #region Own operations

    // Transport is compared by reference, not by value, so two arguments are equal only when they
    // name the same transport object.
    protected bool Equals([NotNull] TransportConditionChangedEventArgs other)
    {
        Always.RequiresNotNull(other, nameof(other));

        // Base state must match first, and only then the transport identity.
        return base.Equals(other)
            && ReferenceEquals(Transport, other.Transport);
    }

    [NotNull]
    private TransportConditionChangedEventArgs DeepClone()
    {
        return new TransportConditionChangedEventArgs(this);
    }

    #endregion // Own operations
}
