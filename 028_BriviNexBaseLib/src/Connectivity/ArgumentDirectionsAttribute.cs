/*
 * An attribute for methods, properties and fields that records one ArgumentDirections value, as
 * ResultArguments does on its result properties. Two instances are equal when their values match.
 * IsDefaultAttribute treats InputOutput as the default.
 */
using System;
using System.CodeDom.Compiler;
using System.Runtime.InteropServices;
using System.Diagnostics.Contracts;
using System.Diagnostics.CodeAnalysis;
using JetBrains.Annotations;
using BriviNex.BaseLib.Diagnostics.Contracts;

namespace BriviNex.BaseLib.Connectivity
{
/// <summary>
/// Provides the information about the direction of a parameter of a function.
/// </summary>
[AttributeUsage(AttributeTargets.Method | AttributeTargets.Property | AttributeTargets.Field)]
[ComVisible(false)]
[SuppressMessage("Microsoft.Design", "CA1019:DefineAccessorsForAttributeArguments")]
[SuppressMessage("BriviNex.Interoperability", "CX1417:ComVisibilityFromInterface")]
[SuppressMessage("ReSharper", "AutoPropertyCanBeMadeGetOnly.Local")]
[SuppressMessage("ReSharper", "NonReadonlyMemberInGetHashCode")]
public sealed class ArgumentDirectionsAttribute : Attribute
{
    /// <summary>
    /// Also the value that IsDefaultAttribute compares against.
    /// </summary>
    public const ArgumentDirections DefaultArgumentDirections = ArgumentDirections.InputOutput;


    public ArgumentDirectionsAttribute(ArgumentDirections argumentDirections)
    {
        ArgumentDirections = argumentDirections;
    }


    public ArgumentDirections ArgumentDirections { get; private set; }


    #region Object identity

    public static bool operator ==([CanBeNull] ArgumentDirectionsAttribute left,
        [CanBeNull] ArgumentDirectionsAttribute right)
    {
        // The static object.Equals returns true when both sides are null and false when only one
        // is. Otherwise it calls the Equals override.
        return Equals(left, right);
    }

    public static bool operator !=([CanBeNull] ArgumentDirectionsAttribute left,
        [CanBeNull] ArgumentDirectionsAttribute right)
    {
        return !Equals(left, right);
    }


    /// <summary>
    /// Determines whether the specified <see cref="Object" /> is equal to this instance.
    /// </summary>
    /// <param name="obj">The <see cref="Object" /> to compare with this instance.</param>
    /// <returns>
    /// <c>true</c> if the specified <see cref="Object" /> is equal to this instance; otherwise, <c>false</c>.
    /// </returns>
    public override bool Equals([CanBeNull] object obj)
    {
        if (obj == null)
            return false;
        if (ReferenceEquals(this, obj))
            return true;
        var other = obj as ArgumentDirectionsAttribute;
        // The class is sealed, so a successful cast means the same exact type. Only the direction
        // value is then compared.
        return other != null && Equals(other);
    }


    public override int GetHashCode()
    {
        unchecked
        {
            // Mixes the base Attribute hash with the direction's hash inside unchecked, so the
            // multiplication can wrap without an overflow exception.
            return (base.GetHashCode() * 397) ^ ArgumentDirections.GetHashCode() ^ 0;
        }
    }

    #endregion // Object identity


    [ContractInvariantMethod]
    [UsedImplicitly]
    private void ObjectInvariant()
    {
    }


    [SuppressMessage("Microsoft.Performance", "CA1820:TestForEmptyStringsUsingStringLength")]
    public override bool IsDefaultAttribute()
    {
        // An attribute holding InputOutput reports itself as default, which reflection-based
        // comparisons may use to treat it as absent.
        return ArgumentDirections == DefaultArgumentDirections;
    }


    private bool Equals([NotNull] ArgumentDirectionsAttribute other)
    {
        ContractUtils.RequiresNotNull(other, "other");
        return ArgumentDirections == other.ArgumentDirections;
    }
}
}
