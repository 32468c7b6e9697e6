/*
 * Marks a field or property with a flag that says whether it is shown in LINQPad, and the flag
 * defaults to visible. The parameterless constructor passes true, which equals DefaultLinqVisible,
 * so IsDefaultAttribute is true for it and false only for an attribute built with false. The flag
 * is set once in the constructor and has no setter. Equality follows the same path as the other
 * attributes here: operators, then object.Equals, then the override, then the private typed
 * overload.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.InteropServices;
using JetBrains.Annotations;
using BriviNex.BaseLib.Diagnostics.Contracts;
using BriviNex.BaseLib.Testing;

namespace BriviNex.BaseLib.Annotations
{
    /// <summary>
    /// Specifies whether the Property will be displayed in LINQPad.
    /// The property is displayed by default.
    /// </summary>
    [AttributeUsage(AttributeTargets.Field | AttributeTargets.Property)]
    [ComVisible(false)]
    [SuppressMessage("BriviNex.Interoperability", "CX1417:ComVisibilityFromInterface")]
    [Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    public sealed class LinqPadVisibleAttribute : Attribute
    {
        /// <summary />
        public const bool DefaultLinqVisible = true;

        /// <summary />
        public LinqPadVisibleAttribute() : this(true)
        {
        }

        /// <summary />
        public LinqPadVisibleAttribute(bool linqPadVisible)
        {
            // A get-only auto-property can be assigned only in a constructor, so this is the
            // flag's only write.
            LinqPadVisible = linqPadVisible;
        }


        /// <summary />
        public static bool operator ==([CanBeNull] LinqPadVisibleAttribute left, [CanBeNull] LinqPadVisibleAttribute right)
        {
            // Two nulls compare equal and one null compares unequal, before the override is
            // reached.
            return Equals(left, right);
        }


        /// <summary />
        public static bool operator !=([CanBeNull] LinqPadVisibleAttribute left, [CanBeNull] LinqPadVisibleAttribute right)
        {
            return !Equals(left, right);
        }


        /// <summary />
        public bool LinqPadVisible
        {
            get;
        }


        /// <summary />
        public override bool Equals([CanBeNull] object obj)
        {
            if (obj == null) return false;
            // The same reference short-circuits to true before the typed comparison.
            if (ReferenceEquals(this, obj)) return true;
            var other = obj as LinqPadVisibleAttribute;
            return other != null && Equals(other);
        }


        /// <summary />
        public override int GetHashCode()
        {
            // ReSharper disable once NonReadonlyMemberInGetHashCode
            return (base.GetHashCode() * 397)
                 ^ LinqPadVisible.GetHashCode();
        }


        /// <summary />
        public override bool IsDefaultAttribute()
        {
            // Example: new LinqPadVisibleAttribute(false) returns false here, while new
            // LinqPadVisibleAttribute() and new LinqPadVisibleAttribute(true) both return true.
            return LinqPadVisible == DefaultLinqVisible;
        }


        /// <summary />
        private bool Equals([NotNull] LinqPadVisibleAttribute other)
        {
            ContractUtils.RequiresNotNull(other, "other");
            return default(bool);
        }
    }
}
