/*
 * Keeps an ordered list of OPC UA attribute fields as a Collection<T> subclass, adding
 * order-sensitive equality, a union-based combine and an object-typed interface for COM callers.
 * The ==, != and + operators check the items of their arguments for null before comparing or
 * combining. Equals(object) demands an exact type match and then compares the collections element
 * by element. The explicit interface members reject null, cast their object arguments and forward
 * to the base collection or to ContainsOperand.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Globalization;
using System.Linq;
using System.Runtime.InteropServices;

using JetBrains.Annotations;

using BriviNex.BaseLib;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Collections.Generic;
using BriviNex.BaseLib.Collections.Generic.Internal;
using BriviNex.BaseLib.Collections.Generic.Internal.Extensions;
using BriviNex.BaseLib.ComponentModel;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Internal;
using BriviNex.BaseLib.Testing;
using BriviNex.EasyOpc.UA.ComTypes;
using BriviNex.EasyOpc.UA.Filtering;

namespace BriviNex.EasyOpc.UA
{
    [Serializable]
    [ClassInterface(ClassInterfaceType.None)]
    [ComDefaultInterface(typeof(_UAAttributeFieldCollection))]
    [ComVisible(true)]
    [Description("A collection of OPC UA attribute fields.")]
    [Designable]
    [DisplayName("OPC-UA Attribute Field Collection")]
    [Guid("CA8E768C-5EDF-451B-BDAB-BA01A61A96C4")]
    [Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [TypeConverter(typeof(ExpandableObjectConverter))]
    public sealed class UAAttributeFieldCollection : Collection<UAAttributeField>, _UAAttributeFieldCollection
    {
        public UAAttributeFieldCollection()
        {
        }

        /// <summary>
        /// ToList makes a private copy, so later changes to the source sequence do not show up in
        /// this collection.
        /// </summary>
        public UAAttributeFieldCollection([NotNull] IEnumerable<UAAttributeField> items)
            : base(Always.PassThroughNonNull(items, nameof(items)).ToList())
        {
        }

        /// <summary>
        /// Null elements in the array are allowed and are copied in along with the rest.
        /// </summary>
        public UAAttributeFieldCollection([ItemCanBeNull] [NotNull] UAAttributeField[] itemArray)
            : this(Always.PassThroughNonNull(itemArray, nameof(itemArray)).ToList())
        {
        }

        /// <summary>
        /// Each operand may be null, but when present it must hold no null items; the static
        /// object.Equals then returns true for the same reference, false when only one side is
        /// null, and otherwise calls the Equals override.
        /// </summary>
        public static bool operator ==([CanBeNull] [ItemNotNull] UAAttributeFieldCollection left, [CanBeNull] [ItemNotNull] UAAttributeFieldCollection right)
        {
            Always.RequiresNullOrAllNotNull(left, nameof(left));
            Always.RequiresNullOrAllNotNull(right, nameof(right));
            return Equals(left, right);
        }

        public static bool operator !=([CanBeNull] [ItemNotNull] UAAttributeFieldCollection left, [CanBeNull] [ItemNotNull] UAAttributeFieldCollection right)
        {
            Always.RequiresNullOrAllNotNull(left, nameof(left));
            Always.RequiresNullOrAllNotNull(right, nameof(right));
            return !Equals(left, right);
        }

        [ItemNotNull]
        [NotNull]
        public static UAAttributeFieldCollection operator +([ItemNotNull] [NotNull] UAAttributeFieldCollection first, [ItemNotNull] [NotNull] UAAttributeFieldCollection second)
        {
            Always.RequiresAllNotNull(first, nameof(first));
            Always.RequiresAllNotNull(second, nameof(second));
            return Add(first, second);
        }

        [ItemNotNull]
        [NotNull]
        public static UAAttributeFieldCollection Add([ItemNotNull] [NotNull] UAAttributeFieldCollection first, [ItemNotNull] [NotNull] UAAttributeFieldCollection second)
        {
            Always.RequiresAllNotNull(first, nameof(first));
            Always.RequiresAllNotNull(second, nameof(second));
            // Union keeps the first occurrence of each equal field, in order, and drops repeats
            // from both inputs: a first collection [A, B] and a second [B, C] give [A, B, C].
            return new UAAttributeFieldCollection(first.Union(second).ToList());
        }

        public bool ContainsOperand([NotNull] UASimpleAttributeOperand operand)
        {
            Always.RequiresNotNull(operand, nameof(operand));
            // Applies the == operator of the operand type to each field's Operand and stops at the
            // first match; an empty collection gives false.
            return this.Any(item => item.Operand == operand);
        }

        [MustUseReturnValue]
        public override bool Equals([CanBeNull] object obj)
        {
            if (obj == null)
                return false;
            if (ReferenceEquals(this, obj))
                return true;
            // Only an exact UAAttributeFieldCollection can be equal, never some other
            // Collection<UAAttributeField>.
            if (obj.GetType() != GetType())
                return false;
            return Equals((UAAttributeFieldCollection)obj);
        }

        [MustUseReturnValue]
        public override int GetHashCode()
        {
            return ((IEnumerable<UAAttributeField>)this).HashCodeOfElements();
        }

        [MustUseReturnValue]
        public override string ToString()
        {
            return "OPC UA attribute fields: " + ((IReadOnlyList<UAAttributeField>)this).ToStringWithCount(CultureInfo.CurrentCulture, ArrayFormattingParameters.FirstElement);
        }

        /// <summary>
        /// COM Add: null is rejected, and an object that is not a UAAttributeField throws
        /// InvalidCastException at the cast.
        /// </summary>
        void _UAAttributeFieldCollection.Add(object item)
        {
            Always.RequiresNotNull(item, nameof(item));
            base.Add((UAAttributeField)item);
        }

        bool _UAAttributeFieldCollection.Contains(object item)
        {
            Always.RequiresNotNull(item, nameof(item));
            return base.Contains((UAAttributeField)item);
        }

        IEnumerator _UAAttributeFieldCollection.GetEnumerator()
        {
            return GetEnumerator();
        }

        int _UAAttributeFieldCollection.IndexOf(object item)
        {
            Always.RequiresNotNull(item, nameof(item));
            return base.IndexOf((UAAttributeField)item);
        }

        /// <summary>
        /// The base Collection&lt;T&gt; throws ArgumentOutOfRangeException for an index below zero
        /// or above Count.
        /// </summary>
        void _UAAttributeFieldCollection.Insert(int index, object item)
        {
            Always.RequiresNotNull(item, nameof(item));
            base.Insert(index, (UAAttributeField)item);
        }

        /// <summary>
        /// Returns false when the field is not found, and the collection stays unchanged.
        /// </summary>
        bool _UAAttributeFieldCollection.Remove(object item)
        {
            Always.RequiresNotNull(item, nameof(item));
            return base.Remove((UAAttributeField)item);
        }

        bool _UAAttributeFieldCollection.ContainsOperand(object operand)
        {
            Always.RequiresNotNull(operand, nameof(operand));
            return ContainsOperand((UASimpleAttributeOperand)operand);
        }

        private bool Equals([ItemNotNull] [NotNull] UAAttributeFieldCollection other)
        {
            // SequenceEqual needs equal counts and pairwise equal items in the same order, so [A,
            // B] and [B, A] are not equal.
            return this.SequenceEqual(other);
        }

        Type _UAAttributeFieldCollection.GetType()
        {
            return GetType();
        }
    }
}
