/*
 * Marks a property, field or event with a nullable flag that defaults to true, and compares
 * instances by value. Two instances are equal when base Attribute equality holds and their flags
 * match, and the == and != operators go through the same comparison.
 */
using System;
using System.Runtime.InteropServices;
using JetBrains.Annotations;
using BriviNex.BaseLib.Testing;


namespace BriviNex.BaseLib.ComponentModel.Internal
{
    /// <summary>
    /// Indicates whether a property, a field or an event can be set to <c>null</c>.
    /// </summary>
    [AttributeUsage(AttributeTargets.Property | AttributeTargets.Field | AttributeTargets.Event)]
    [Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.82.0.4, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [ComVisible(false)]
    public sealed class NullableAttribute : Attribute
    {
        public const bool DefaultDesignable = true;

        /// <summary>
        /// Chains to the bool constructor with true, so a bare [Nullable] means nullable and is
        /// what IsDefaultAttribute reports as the default.
        /// </summary>
        public NullableAttribute()
            : this(true)
        {
        }

        public NullableAttribute(bool nullable)
        {
            Nullable = nullable;
        }

        public bool Nullable { get; }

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

            return obj is NullableAttribute other && Equals(other);
        }

        /// <summary>
        /// The base hash is multiplied by 397 before the XOR, since * binds tighter than ^; with
        /// base hash h, true gives (h*397)^1 and false gives (h*397)^0.
        /// </summary>
        public override int GetHashCode()
        {
            // ReSharper disable once NonReadonlyMemberInGetHashCode
            return base.GetHashCode() * 397 ^ Nullable.GetHashCode();
        }

        public override bool IsDefaultAttribute()
        {
            return Nullable;
        }

        public static bool operator ==(
            [CanBeNull]
            NullableAttribute left,
            [CanBeNull]
            NullableAttribute right
        )
        {
            // Static object.Equals returns true for two nulls and false for one null, and
            // otherwise calls the Equals(object) override.
            return Equals(left, right);
        }

        public static bool operator !=(
            [CanBeNull]
            NullableAttribute left,
            [CanBeNull]
            NullableAttribute right
        )
        {
            return !Equals(left, right);
        }

        private bool Equals(
            [NotNull]
            NullableAttribute other
        )
        {
            return base.Equals(other) && Nullable.Equals(other.Nullable);
        }
    }
}
