/*
 * Orders property descriptors for the custom order tab. A descriptor carrying a
 * PropertyCustomOrderAttribute sorts by its Order and then by its Key, or by its display name when
 * Key is null. A descriptor without the attribute is treated as Order Int32.MaxValue keyed by
 * display name, so it follows attributed ones.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;

using JetBrains.Annotations;

using BriviNex.BaseLib.Testing;

namespace BriviNex.BaseLib.Forms.Common
{
    /// <summary>
    /// Descriptor comparer, providing expansive custom sorting
    /// based on <see cref="PropertyCustomOrderAttribute"/>.
    /// </summary>
    [Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    internal class PropertyDescriptorCustomOrderComparer : IComparer<PropertyDescriptor>
    {
        /// <summary>
        /// This constructor creates an ascending comparer.
        /// </summary>
        public PropertyDescriptorCustomOrderComparer()
            : this(true)
        {
        }

        /// <summary>
        /// Passing false negates every result, which reverses the whole order, including where
        /// nulls land.
        /// </summary>
        public PropertyDescriptorCustomOrderComparer(bool ascending)
        {
            this._ascending = ascending;
        }

        public int Compare([CanBeNull] PropertyDescriptor x, [CanBeNull] PropertyDescriptor y)
        {
            // In ascending order a null descriptor sorts before any non-null one, and two nulls
            // are equal.
            if (x == null)
            {
                if (y == null)
                    return 0;
                return -1;
            }
            if (y == null)
                return 1;

            PropertyCustomOrderAttribute xAttribute = x.Attributes.OfType<PropertyCustomOrderAttribute>().FirstOrDefault();
            PropertyCustomOrderAttribute yAttribute = y.Attributes.OfType<PropertyCustomOrderAttribute>().FirstOrDefault();

            // Int32.MaxValue puts unattributed descriptors after attributed ones. An attribute
            // that also uses Int32.MaxValue ties with them and falls through to the key
            // comparison.
            int xOrder = Int32.MaxValue;
            string xKey = x.DisplayName ?? "";
            if (xAttribute != null)
            {
                xOrder = xAttribute.Order;
                if (xAttribute.Key != null)
                    xKey = xAttribute.Key;
            }
            int yOrder = Int32.MaxValue;
            string yKey = y.DisplayName ?? "";
            if (yAttribute != null)
            {
                yOrder = yAttribute.Order;
                if (yAttribute.Key != null)
                    yKey = yAttribute.Key;
            }

            int result;
            // Example: Order 1 against Order 5 gives -1. Two descriptors with Order 3 and keys "b"
            // and "A" compare case-insensitively and give a positive result, so "A" comes first.
            if (xOrder < yOrder)
                result = -1;
            else if (xOrder > yOrder)
                result = 1;
            else
                result = String.Compare(xKey, yKey, StringComparison.CurrentCultureIgnoreCase);
            // Multiplying by -1 keeps a tie at 0.
            return result * (_ascending ? 1 : -1);
        }

        #region Private fields

        private readonly bool _ascending;

        #endregion

    }
}
