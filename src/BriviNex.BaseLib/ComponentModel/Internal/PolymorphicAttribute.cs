/*
 * Marks a property, field or event with a flag for accepting derived-type instances, true by
 * default, and compares instances by value. Two instances are equal when base Attribute equality
 * holds and both flags match, and == and != are built on that comparison.
 */
using System;
using System.Runtime.InteropServices;
using JetBrains.Annotations;
using BriviNex.BaseLib.Testing;


namespace BriviNex.BaseLib.ComponentModel.Internal
{
    /// <summary>
    /// Indicates whether a property, a field or an event can be set to an instance of a derived type.
    /// </summary>
    [AttributeUsage(AttributeTargets.Property | AttributeTargets.Field | AttributeTargets.Event)]
    [Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.82.0.4, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [ComVisible(false)]
    public sealed class PolymorphicAttribute : Attribute
    {
        public const bool DefaultDesignable = true;

        /// <summary>
        /// Passes true, so the parameterless form is the one IsDefaultAttribute reports as the
        /// default.
        /// </summary>
        public PolymorphicAttribute()
            : this(true)
        {
        }

        public PolymorphicAttribute(bool polymorphic)
        {
            Polymorphic = polymorphic;
        }

        public bool Polymorphic { get; }

        public override bool Equals(
            [CanBeNull]
            object obj
        )
        {
            if (obj == null)
            {
                return false;
            }

            if (ReferenceEquals(this, obj))
            {
                return true;
            }

            // The pattern test rejects other types before the private Equals is called, because
            // that overload needs a non-null argument of this type.
            return obj is PolymorphicAttribute other && Equals(other);
        }

        public override int GetHashCode()
        {
            // ReSharper disable once NonReadonlyMemberInGetHashCode
            return base.GetHashCode() * 397 ^ Polymorphic.GetHashCode();
        }

        /// <summary>
        /// True counts as the default, so [Polymorphic(false)] is the only form reported as
        /// non-default.
        /// </summary>
        public override bool IsDefaultAttribute()
        {
            return Polymorphic;
        }

        public static bool operator ==(
            [CanBeNull]
            PolymorphicAttribute left,
            [CanBeNull]
            PolymorphicAttribute right
        )
        {
            // Two nulls give true and one null gives false; otherwise the Equals(object) override
            // decides, so != is its exact negation.
            return Equals(left, right);
        }

        public static bool operator !=(
            [CanBeNull]
            PolymorphicAttribute left,
            [CanBeNull]
            PolymorphicAttribute right
        )
        {
            return !Equals(left, right);
        }

        private bool Equals(
            [NotNull]
            PolymorphicAttribute other
        )
        {
            return base.Equals(other) && Polymorphic.Equals(other.Polymorphic);
        }
    }
}
