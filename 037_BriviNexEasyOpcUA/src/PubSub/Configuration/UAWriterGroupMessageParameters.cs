using JetBrains.Annotations;
using Opc.Ua;
using BriviNex.BaseLib;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.ComTypes;
using BriviNex.BaseLib.ComponentModel.Internal;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.EasyOpc.UA.PubSub.Configuration.ComTypes;
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Runtime.InteropServices;
using System.Runtime.Serialization;

namespace BriviNex.EasyOpc.UA.PubSub.Configuration;

/// <summary>
/// A semi-abstract base type for message mapping-specific writer group parameters.
/// </summary>
/// <seealso cref="_UAWriterGroupMessageParameters"/>
[Serializable]
[ClassInterface(ClassInterfaceType.None)]
[CLSCompliant(true)]
[PublicAPI]
[ComVisible(false)]
[Guid("E9A54E20-527D-4890-81CD-62366BE45605")]
[ComDefaultInterface(typeof(_UAWriterGroupMessageParameters))]
[Designable]
[Description("A semi-abstract base type for message mapping specific writer group parameters.")]
[DisplayName("OPC UA Writer Group Message Parameters")]
[TypeConverter(typeof(ThisTypeConverter))]
public class UAWriterGroupMessageParameters : Parameters, _UAWriterGroupMessageParameters
{
    #region Construction

    /// <summary>
    /// Internal constructor. Used internally.
    /// </summary>
    internal UAWriterGroupMessageParameters()
    {
    }

    /// <summary>
    /// Copy constructor. Use <see cref="Parameters.Clone"/> to clone instances.
    /// </summary>
    /// <param name="parameters">Parameters to be cloned.</param>
    /// <remarks>
    /// By default, the instance creation through the "new" operator should be avoided. Instead, these objects
    /// can be created by calling the <see cref="Default"/> static property.
    /// </remarks>
    internal UAWriterGroupMessageParameters([NotNull] UAWriterGroupMessageParameters parameters)
        : base(Check.PassThroughNonNull(parameters, "parameters"))
    {
    }

    /// <summary>
    /// Constructs the instance from <see cref="WriterGroupMessageDataType"/> object.
    /// </summary>
    /// <remarks>
    /// By default, the instance creation through the "new" operator should be avoided. Instead, these objects
    /// can be created by calling the <see cref="Default"/> static property.
    /// </remarks>
    internal UAWriterGroupMessageParameters([NotNull] WriterGroupMessageDataType writerGroupMessageData)
    {
    }

    #endregion

    #region Static properties

    /// <summary>
    /// Gets a new instance with default values.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [NotNull]
    public static UAWriterGroupMessageParameters Default
    {
        // A new instance is built on every read, so changing the returned object never alters what
        // later callers of Default receive.
        get { return new UAWriterGroupMessageParameters(); }
    }

    #endregion

    #region Operators

    /// <summary>
    /// Determines whether two specified instances are equal.
    /// </summary>
    /// <param name="left">The first instance to compare, or null.</param>
    /// <param name="right">The second instance to compare, or null.</param>
    /// <returns><c>true</c> if the values of left and right are equal; otherwise, <c>false</c>.</returns>
    [UsedImplicitly]
    public static bool operator ==(
        [CanBeNull] UAWriterGroupMessageParameters left,
        [CanBeNull] UAWriterGroupMessageParameters right)
    {
        // Two-argument Equals here is the static object.Equals: two nulls compare equal, one null
        // compares unequal, and otherwise the virtual Equals(object) decides.
        return Equals(left, right);
    }

    /// <summary>
    /// Determines whether two specified instances are not equal.
    /// </summary>
    /// <param name="left">The first instance to compare, or null.</param>
    /// <param name="right">The second instance to compare, or null.</param>
    /// <returns><c>true</c> if the values of left and right are unequal; otherwise, <c>false</c>.</returns>
    [UsedImplicitly]
    public static bool operator !=(
        [CanBeNull] UAWriterGroupMessageParameters left,
        [CanBeNull] UAWriterGroupMessageParameters right)
    {
        // Negates the same check as ==, so the two operators always agree, including when either
        // side is null.
        return !Equals(left, right);
    }

    #endregion

    #region Object methods

    /// <summary>
    /// Determines whether the specified instance and the current instance are of the same type and have the same value.
    /// </summary>
    /// <param name="obj">The object to compare with the current instance.</param>
    /// <returns><c>true</c> if the current instance and <paramref name="obj"/> are equal; otherwise, <c>false</c>.</returns>
    /// <remarks>
    /// <para>
    /// By implementing this method, the instances can be compared using e.g. <c>==</c> and <c>!=</c> operators.
    /// </para>
    /// </remarks>
    public override bool Equals(object obj)
    {
        // Must come before the GetType comparison, which would throw on a null argument.
        if (obj == null)
            return false;
        // Shortcut for the same reference; the base value comparison is skipped.
        if (ReferenceEquals(this, obj))
            return true;
        // Exact runtime type match rather than "is", so a derived instance never equals a base
        // instance even when the base values match, and equality stays symmetric.
        if (obj.GetType() != this.GetType())
            return false;
        // The cast cannot fail after the type check, and the argument is already known to be
        // non-null.
        return Equals((UAWriterGroupMessageParameters) obj);
    }

    /// <summary>
    /// Serves as a hash function for a particular type.
    /// </summary>
    /// <returns>
    /// A hash code for the current instance.
    /// </returns>
    public override int GetHashCode()
    {
        // No members are added at this level, so hashing stays with the base, matching Equals,
        // which also defers to the base comparison.
        return base.GetHashCode();
    }

    /// <summary>
    /// Creates a copy of this object.
    /// </summary>
    /// <returns>Clone of the object. The returned instance is of the same derived type as this instance.</returns>
    public override object Clone()
    {
        // The copy goes through the copy constructor, which hands all copying to the base class
        // copy constructor.
        return DeepClone();
    }

    #endregion

    #region _UAWriterGroupMessageParameters Members

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    string _UAWriterGroupMessageParameters.DisplayString
    {
        get { return ToString(); }
    }

    /// <summary>
    /// IgnoreDataMember keeps this forwarding alias from being serialized as a separate member.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [IgnoreDataMember]
    string _UAWriterGroupMessageParameters.StandardName
    {
        // The cast reaches the base class's explicit _Parameters implementation; this interface
        // member only forwards to it and keeps no value of its own.
        get { return ((_Parameters)this).StandardName; }
        set { ((_Parameters)this).StandardName = value; }
    }

    Type _UAWriterGroupMessageParameters.GetType()
    {
        // Returns the runtime type, which is the derived type when called on a derived instance.
        return base.GetType();
    }

    #endregion

    #region Equality

    /// <summary>
    /// Determines whether the specified instance is equal to this instance.
    /// </summary>
    /// <param name="other">Instance to compare this instance to.</param>
    /// <returns>True if the parameters are equal, false otherwise.</returns>
    protected bool Equals([NotNull] UAWriterGroupMessageParameters other)
    {
        // A null argument is rejected here; Equals(object) already screens out null before calling
        // this.
        Always.RequiresNotNull(other, "other");
        return base.Equals(other);
    }

    #endregion

    #region Implementation

    /// <summary>
    /// Returns a copy of this instance.
    /// </summary>
    [NotNull]
    private UAWriterGroupMessageParameters DeepClone()
    {
        return new UAWriterGroupMessageParameters(this);
    }

    #endregion

    #region Nested types

    /// <summary>
    /// The wrapped ExpandableObjectConverter lets designers and property grids expand the
    /// parameters; the type argument ties the conversion to this exact class.
    /// </summary>
    private class ThisTypeConverter : ConvertToDefaultConstructorInstanceDescriptorTypeConverter
    {
        public ThisTypeConverter()
            : base(new ExpandableObjectConverter(), typeof(UAWriterGroupMessageParameters))
        {
        }
    }

    #endregion
}
