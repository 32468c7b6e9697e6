/*
 * Pairs an enum value with a display name for use as a browse node, the name defaulting to the
 * member name that Enum.GetName gives. Equality and hashing take both value and name, so the same
 * value under two different names gives two distinct nodes. ToString returns the name, and
 * ShouldSerializeValue lets designer serialization skip a value equal to default(TEnum).
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Diagnostics.Contracts;
using System.Runtime.InteropServices;
using JetBrains.Annotations;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Testing;
using CA = BriviNex.BaseLib.Diagnostics.Contracts.ContractAnnotations;

namespace BriviNex.BaseLib.Browsing
{
#pragma warning disable 1591 // Missing XML comment for publicly visible type or member

[ComVisible(false)]
[Designable]
[TypeConverter(typeof(ExpandableObjectConverter))]
[SuppressMessage("ReSharper", "AutoPropertyCanBeMadeGetOnly.Local")]
[SuppressMessage("ReSharper", "NonReadonlyMemberInGetHashCode")]
[Tester("BriviNex.UnitTestLib.Testers.DefaultValueDataMemberTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
public class EnumMemberBrowseNode<TEnum>
    where TEnum : struct
{
    [Description("The enumerator value.")]
    [SuppressMessage("BriviNex.VSI", "CX5203:PublicPropertiesDesignable")]
    public TEnum Value { get; private set; }

    [Description("The enumerator name.")]
    [DefaultValue("")]
    [NotNull]
    public string Name { get; private set; }

    /// <summary>
    /// Initializes a new instance of the <see cref="EnumMemberBrowseNode{TEnum}"/> class.
    /// </summary>
    /// <param name="value">The enumerator value.</param>
    /// <remarks>
    /// The Name property will be set to the name of the value according to <see cref="Enum.GetName"/>
    /// conversion. If a more customized name is desired, the other constructor can be used.
    /// </remarks>
    [CA.RequiresNotNull("value")]
    public EnumMemberBrowseNode(TEnum value) :
        this(value, Enum.GetName(typeof(TEnum), value))
    {
        // Enum.GetName returns null for a value that is no defined member, such as an unnamed
        // combination of flags, so the chained name check fails for such values; a non-enum struct
        // makes GetName throw ArgumentException. The two-argument constructor can name such
        // values.
        Contract.Requires<ArgumentNullException>((object) value != null);
    }

    /// <summary>
    /// Accepts any non-null name, including an empty one, and stores it without checking that it
    /// fits the value.
    /// </summary>
    [CA.RequiresNotNull("value")]
    [CA.RequiresNotNull("name")]
    public EnumMemberBrowseNode(TEnum value, [NotNull] string name)
    {
        Contract.Requires<ArgumentNullException>((object) value != null);
        Contract.Requires<ArgumentNullException>(name != null);

        Value = value;
        Name = name;
    }

    #region Equals, GetHashCode and related

    public static bool operator ==(
        [CanBeNull] EnumMemberBrowseNode<TEnum> left,
        [CanBeNull] EnumMemberBrowseNode<TEnum> right)
    {
        return Equals(left, right);
    }

    public static bool operator !=(
        [CanBeNull] EnumMemberBrowseNode<TEnum> left,
        [CanBeNull] EnumMemberBrowseNode<TEnum> right)
    {
        return !Equals(left, right);
    }

    public override bool Equals([CanBeNull] object obj)
    {
        if (obj == null)
            return false;
        if (ReferenceEquals(this, obj))
            return true;
        // Requires the exact same runtime type, so a derived node never equals a base node with
        // the same value and name.
        if (obj.GetType() != GetType())
            return false;
        return this.Equals((EnumMemberBrowseNode<TEnum>) obj);
    }

    public override int GetHashCode()
    {
        // XOR of both hashes; nodes equal by value and name give the same result.
        return Value.GetHashCode() ^ Name.GetHashCode();
    }

    #endregion Equals, GetHashCode and related

    public override string ToString()
    {
        return Name;
    }

    [CA.RequiresNotNull("other")]
    [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
    protected bool Equals([NotNull] EnumMemberBrowseNode<TEnum> other)
    {
        Contract.Requires<ArgumentNullException>(other != null);

        // EqualityComparer<TEnum>.Default compares the values without needing TEnum to be an enum
        // type; the names are compared ordinally and case-sensitively.
        return
            EqualityComparer<TEnum>.Default.Equals(Value, other.Value) &&
            (
                (Name == other.Name) || (
                    (Name != null) && Name.Equals(other.Name)
                )
            );
    }

    #region Invariant and Object Invariant

    [ContractInvariantMethod, UsedImplicitly]
    private void ObjectInvariant()
    {
        Contract.Invariant(Name != null);
    }

    #endregion

    /// <summary>
    /// Found by name through the ShouldSerialize pattern of System.ComponentModel; returns false
    /// when Value is default(TEnum), the zero value, so designers leave it out.
    /// </summary>
    private bool ShouldSerializeValue()
    {
        TEnum defaultValueTEnum = default(TEnum);
        return !Value.Equals(defaultValueTEnum);
    }

#pragma warning restore 1591
}
}
