using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Runtime.InteropServices;

using JetBrains.Annotations;

using BriviNex.BaseLib.Testing;


namespace BriviNex.BaseLib.Forms
{
    /// <summary>
    /// Implements an order comparer for <see cref="PropertyDescriptor"/> instances, according to a
    /// <see cref="PropertyCustomOrderAttribute"/> attribute, if any, then according to property name.
    /// </summary>
    [ComVisible(false)]
    [Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.35.1173.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    public class PropertyDescriptorCustomOrderComparer : IComparer<PropertyDescriptor>
    {
        /// <summary>
        /// Descending order is the ascending result negated; both constructors only set this flag.
        /// </summary>
        private readonly bool _ascending;

        /// <summary>
        /// Initializes a <see cref="PropertyDescriptorCustomOrderComparer"/> instance that produces
        /// ascending sorting order.
        /// </summary>
        public PropertyDescriptorCustomOrderComparer()
            : this(true)
        {
        }

        /// <summary>
        /// Initializes a <see cref="PropertyDescriptorCustomOrderComparer"/> instance that
        /// produces either ascending or descending sorting order.
        /// </summary>
        /// <param name="ascending">Either true/nonzero for ascending or false/zero for descending order.
        /// Specify <see cref="Boolean.TrueString"/> when instantiating this class from XAML.
        /// </param>
        public PropertyDescriptorCustomOrderComparer(bool ascending)
        {
            _ascending = ascending;
        }

        /// <summary>
        /// Compares two objects and returns a value indicating whether one is less than, equal to, or greater than the other.
        /// </summary>
        /// <returns>
        /// Returns -1 when x is less than y; returns 0 when x equals y; returns 1 when x is greater than y.
        /// </returns>
        /// <param name="x">The first object to compare.
        /// </param>
        /// <param name="y">The second object to compare.
        /// </param>
        /// <exception cref="T:System.ArgumentException">x or y has an unexpected data type.
        /// </exception>
        public int Compare([CanBeNull] PropertyDescriptor x, [CanBeNull] PropertyDescriptor y)
        {
            // Process nulls
            if (x == null)
            {
                // These early returns bypass the sign reversal at the end, so null descriptors
                // sort first in both ascending and descending order.
                if (y == null)
                {
                    // Both classes are null, so behave as if x==y.
                    return 0;
                }
                return -1;
            }

            if (y == null)
            {
                return 1;
            }

            // Find properties
            PropertyCustomOrderAttribute xAttribute = x.Attributes.OfType<PropertyCustomOrderAttribute>().FirstOrDefault();
            // If several PropertyCustomOrderAttribute instances are attached, only the first one
            // counts.
            PropertyCustomOrderAttribute yAttribute = y.Attributes.OfType<PropertyCustomOrderAttribute>().FirstOrDefault();

            // Get attribute values
            int xOrder = int.MaxValue;
            // Without an attribute the order is int.MaxValue, so marked properties sort ahead of
            // unmarked ones in ascending order. The key is then the display name, with null
            // treated as empty.
            string xKey = x.DisplayName ?? "";
            if (xAttribute != null)
            {
                xOrder = xAttribute.Order;
                // A null attribute key keeps the display name. Two properties both marked with
                // order 2 are ordered between themselves by display name.
                if (xAttribute.Key != null)
                    xKey = xAttribute.Key;
            }

            int yOrder = int.MaxValue;
            string yKey = y.DisplayName ?? "";
            if (yAttribute != null)
            {
                yOrder = yAttribute.Order;
                if (yAttribute.Key != null)
                    yKey = yAttribute.Key;
            }

            // Calculate comparison result
            int result;
            // Orders are compared rather than subtracted, because e.g. int.MaxValue - (-1) would
            // overflow. Equal orders fall back to a case-insensitive compare in the current
            // culture, so ties can sort differently under another UI culture.
            if (xOrder < yOrder)
                result = -1;
            else if (xOrder > yOrder)
                result = +1;
            else
                result = String.Compare(xKey, yKey, StringComparison.CurrentCultureIgnoreCase);

            // Return either original comparison result or reversed, according to the sorting sense.
            return result * (_ascending ? 1 : -1);
        }
    }
}
