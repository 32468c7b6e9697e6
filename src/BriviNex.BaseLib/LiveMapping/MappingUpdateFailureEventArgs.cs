using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Runtime.InteropServices;
using JetBrains.Annotations;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Testing;


// ReSharper disable once CheckNamespace
namespace BriviNex.BaseLib.LiveMapping;

/// <summary>
/// Contains information about an update failure for <see cref="AbstractMapper.UpdateFailure">
/// AbstractMapper.UpdateFailure</see> event.
/// </summary>
[CLSCompliant(true)]
[ComVisible(false)]
[Description("Contains information about an update failure for AbstractMapper.UpdateFailure event.")]
[Designable]
[DisplayName("Mapping Update Failure Event Arguments")]
[Tester("BriviNex.UnitTestLib.Testers.ICloneableTester, BriviNex.UnitTestLib, " +
        "Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
[TypeConverter(typeof(ExpandableObjectConverter))]
public class MappingUpdateFailureEventArgs : FailureEventArgs
{
    /// <summary>
    /// Constructor that initializes all values.
    /// </summary>
    /// <param name="exception">
    /// Exception that caused the failure.
    /// </param>
    /// <param name="mappingSource">
    /// The mapping source for which the update has failed.
    /// </param>
    public MappingUpdateFailureEventArgs([NotNull] Exception exception, [NotNull] AbstractMappingSource mappingSource)
        : base(Always.PassThroughNonNull(exception, nameof(exception)))
    {
        // Contract
        Always.RequiresNotNull(mappingSource, nameof(mappingSource));

        // Initialize data members
        _mappingSource = mappingSource;
    }

    /// <summary>
    /// Copy constructor behind Clone. The mapping source reference is shared with the copy, not
    /// duplicated, so a clone equals its original.
    /// </summary>
    public MappingUpdateFailureEventArgs([NotNull] MappingUpdateFailureEventArgs mappingUpdateFailureEventArgs)
        : base(Always.PassThroughNonNull(mappingUpdateFailureEventArgs, nameof(mappingUpdateFailureEventArgs)))
    {
        // Copy aggregated object
        _mappingSource = mappingUpdateFailureEventArgs.MappingSource;
    }

    /// <summary>
    /// The mapping source for which the update has failed.
    /// </summary>
    [NotNull]
    [Description("The mapping source for which the update has failed.")]
    [DisplayName("Mapping Source")]
    public AbstractMappingSource MappingSource
    {
        get {return _mappingSource;}
    }

    /// <summary>
    /// The equality operator.
    /// </summary>
    public static bool operator ==
        ([CanBeNull] MappingUpdateFailureEventArgs left, [CanBeNull] MappingUpdateFailureEventArgs right)
    {
        // The static object.Equals returns true for two nulls and false for one null, then calls
        // the virtual Equals(object).
        return Equals(left, right);
    }

    /// <summary>
    /// The inequality operator.
    /// </summary>
    public static bool operator !=
        ([CanBeNull] MappingUpdateFailureEventArgs left, [CanBeNull] MappingUpdateFailureEventArgs right)
    {
        return !Equals(left, right);
    }

    /// <summary>
    /// Determines whether the specified <see cref="System.Object" /> is equal to the current <see cref="T:System.Object" />.
    /// </summary>
    public override bool Equals(object obj)
    {
        if (obj == null) return false;
        if (ReferenceEquals(this, obj)) return true;
        // The exact type check keeps Equals symmetric: a subclass instance never equals a base
        // instance.
        if (obj.GetType() != GetType()) return false;
        // This cast cannot fail after the type check above.
        return Equals((MappingUpdateFailureEventArgs)obj);
    }

    /// <summary>
    /// <para>Serves as a hash function for a particular type.</para>
    /// </summary>
    public override int GetHashCode()
    {
        unchecked
        {
            // Mixes the same two parts that Equals compares, so equal instances hash alike.
            // unchecked lets the multiplication wrap instead of throwing in checked builds.
            return (base.GetHashCode() * 397) ^ _mappingSource.GetHashCode();
        }
    }

    /// <summary>
    /// <para>Creates a new <see cref="T:System.Object" /> that is a copy of the current instance.</para>
    /// </summary>
    /// <returns>
    /// <para>A copy of this instance.</para>
    /// </returns>
    public override object Clone()
    {
        // Clone goes through the copy constructor, so the copy keeps the same exception and
        // mapping source.
        return DeepClone();
    }

    /// <summary>
    /// Equality comparison for non-null instances.
    /// </summary>
    protected bool Equals([NotNull] MappingUpdateFailureEventArgs other)
    {
        Always.RequiresNotNull(other, nameof(other));
        // Both the base state and the mapping source must match. Keep this in step with
        // GetHashCode.
        return base.Equals(other) && _mappingSource.Equals(other._mappingSource);
    }

    /// <summary>
    /// Clone non-null instances.
    /// </summary>
    [NotNull]
    private MappingUpdateFailureEventArgs DeepClone()
    {
        return new MappingUpdateFailureEventArgs(this);
    }

    [UsedImplicitly]
    private void ObjectInvariant()
    {
    }


    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [NotNull]
    private readonly AbstractMappingSource _mappingSource;
}
