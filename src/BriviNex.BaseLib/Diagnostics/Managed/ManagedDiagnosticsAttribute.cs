using System;
using System.Reflection;
using System.Runtime.InteropServices;
using JetBrains.Annotations;
using BriviNex.BaseLib.Testing;

namespace BriviNex.BaseLib.Diagnostics.Managed;

/// <summary>
/// Attribute related to the managed diagnostics.
/// </summary>
/// <preliminary/>
[ComVisible(false)]
[Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
[AttributeUsage(AttributeTargets.Assembly)]
public sealed class ManagedDiagnosticsAttribute : Attribute
{
    /// <summary>
    /// Constructor.
    /// </summary>
    public ManagedDiagnosticsAttribute()
        : this(true)
    {
    }

    /// <summary>
    /// Constructor.
    /// </summary>
    /// <param name="managedDiagnostics">
    /// Specifies that the assembly wants the managed diagnostics objects to be created.
    /// </param>
    public ManagedDiagnosticsAttribute(bool managedDiagnostics)
    {
        ManagedDiagnostics = managedDiagnostics;
    }

    /// <summary>
    /// Equality operator.
    /// </summary>
    public static bool operator ==([CanBeNull] ManagedDiagnosticsAttribute left, [CanBeNull] ManagedDiagnosticsAttribute right)
    {
        return Equals(left, right);
    }

    /// <summary>
    /// Inequality operator.
    /// </summary>
    public static bool operator !=([CanBeNull] ManagedDiagnosticsAttribute left, [CanBeNull] ManagedDiagnosticsAttribute right)
    {
        return !Equals(left, right);
    }

    /// <summary>
    /// Specifies that the assembly wants the managed diagnostics objects to be created.
    /// </summary>
    public bool ManagedDiagnostics { get; }

    /// <summary>
    /// Determines whether two instances are equal.
    /// </summary>
    /// <param name="obj">
    /// Another instance to compare to.
    /// </param>
    /// <returns>
    /// <c>true</c> or <c>false</c>.
    /// </returns>
    [MustUseReturnValue]
    public override bool Equals([CanBeNull] object obj)
    {
        // Null is handled first so the later steps never deal with a null argument.
        if (obj is null)
        {
            return false;
        }
        if (ReferenceEquals(this, obj))
        {
            return true;
        }
        return obj is ManagedDiagnosticsAttribute other && Equals(other);
    }

    /// <summary>
    /// Computes a hash code. Two instances with the same value must return the same value.
    /// </summary>
    [MustUseReturnValue]
    public override int GetHashCode()
    {
        unchecked
        {
            // The value from the Attribute base is mixed in. For example, with a base hash of 10
            // and a flag hashing to 1: 10*397 = 3970, and 3970 ^ 1 = 3971. Unchecked lets the
            // multiplication wrap without throwing.
            int hash = base.GetHashCode();
            hash = hash * 397 ^ ManagedDiagnostics.GetHashCode();
            return hash;
        }
    }


    /// <summary>
    /// Determines whether the attribute instance matches the default value of the attribute.
    /// </summary>
    /// <returns>
    /// <c>true</c> if this attribute instance is the default. Otherwise, <c>false</c>.
    /// </returns>
    public override bool IsDefaultAttribute()
    {
        // True is the default, matching the parameterless constructor, so only an instance that
        // turns diagnostics off counts as non-default.
        return ManagedDiagnostics;
    }

    private bool Equals([NotNull] ManagedDiagnosticsAttribute other)
    {
        // Both the Attribute base comparison and the flag must match for two instances to be
        // equal.
        return base.Equals(other) && ManagedDiagnostics.Equals(other.ManagedDiagnostics);
    }
}
