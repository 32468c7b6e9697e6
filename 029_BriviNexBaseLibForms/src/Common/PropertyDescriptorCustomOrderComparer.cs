using System;
using System.Collections.Generic;
using System.Linq;
using JetBrains.Annotations;
using BriviNex.BaseLib.Testing;

namespace BriviNex.BaseLib.Forms.Common
{
    /// <summary>
    /// Compares two <see cref="System.ComponentModel.PropertyDescriptor"/>'s. 
    /// based on custom order constructed from <see cref="PropertyCustomOrderAttribute"/>.
    /// </summary>
    [Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    internal class PropertyDescriptorCustomOrderComparer : IComparer<System.ComponentModel.PropertyDescriptor>
    {
        /// <summary>
        /// This flag is set once in the constructor; true (the parameterless default) gives
        /// ascending order.
        /// </summary>
        private readonly bool _ascending;

        /// <summary>
        /// Initializes a new instance of the <see cref="PropertyDescriptorCustomOrderComparer"/> class.
        /// </summary>
        public PropertyDescriptorCustomOrderComparer()
            : this(true)
        { }

        /// <summary>
        /// Initializes a new instance of the <see cref="PropertyDescriptorCustomOrderComparer"/> class.
        /// </summary>
        /// <param name="ascending">if set to <c>true</c> sorting will be ascending (as far as custom Order is same).</param>
        public PropertyDescriptorCustomOrderComparer(bool ascending)
        {
            _ascending = ascending;
        }

        /// <summary>
        /// Compares two <see cref="System.ComponentModel.PropertyDescriptor"/>'s and returns an either positive, zero, or negative
        /// values depending whether the first item precedes, is equal to, or follows the second item.
        /// </summary>
        /// <param name="x">The first <see cref="System.ComponentModel.PropertyDescriptor"/> to compare.</param>
        /// <param name="y">The second <see cref="System.ComponentModel.PropertyDescriptor"/> to compare.</param>
        /// <returns>A positive value if the first item follows the second item, a negative value
        /// if the first item precedes the second item, or zero if the items are equal.</returns>
        public int Compare([CanBeNull] System.ComponentModel.PropertyDescriptor x, [CanBeNull] System.ComponentModel.PropertyDescriptor y)
        {
            // Nulls sort before every descriptor and two nulls are equal, so a list holding nulls
            // still gets a consistent order; this is applied before the ascending flag, so
            // descending order moves nulls to the end.
            if (x == null)
            {
                if (y == null) return 0;
                else return -1;
            }
            else
            {
                if (y == null) return 1;
            }

            // Getting PropertyCustomOrderAttribute
            PropertyCustomOrderAttribute customOrderAttributeX = x.Attributes.OfType<PropertyCustomOrderAttribute>().FirstOrDefault();
            // Only the first PropertyCustomOrderAttribute found is used; any further ones on the
            // same descriptor are ignored.
            PropertyCustomOrderAttribute customOrderAttributeY = y.Attributes.OfType<PropertyCustomOrderAttribute>().FirstOrDefault();
            // Descriptors without the attribute get int.MaxValue, so they follow every attributed
            // one and are ordered among themselves by display name. An attribute whose Order is
            // int.MaxValue ties with them.
            int customIntX = int.MaxValue;
            // A null DisplayName is treated as empty, so the string comparison below never
            // receives a null from this source.
            string customStrX = x.DisplayName ?? "";
            if (customOrderAttributeX != null)
            {
                customIntX = customOrderAttributeX.Order;
                // A non-null Key replaces the display name as the tie-break text. This lets
                // properties that share an Order be arranged independently of their captions.
                if (customOrderAttributeX.Key != null) customStrX = customOrderAttributeX.Key;
            }
            int customIntY = int.MaxValue;
            string customStrY = y.DisplayName ?? "";
            if (customOrderAttributeY != null)
            {
                customIntY = customOrderAttributeY.Order;
                if (customOrderAttributeY.Key != null) customStrY = customOrderAttributeY.Key;
            }

            int customResult;
            // Order is compared with explicit branches rather than subtraction. Subtracting
            // int.MaxValue from a negative Order would overflow; for example, -2 minus
            // int.MaxValue wraps to a positive value.
            if (customIntX < customIntY)
                customResult = -1;
            else if (customIntX > customIntY)
                customResult = 1;
            else
                customResult = String.Compare(customStrX, customStrY, StringComparison.CurrentCultureIgnoreCase);
            // Descending mode flips the sign of every result, including the null rules above. The
            // result is always -1, 0 or 1 on the Order path, so negating never overflows.
            return customResult * (_ascending ? 1 : -1);
        }
    }
}
