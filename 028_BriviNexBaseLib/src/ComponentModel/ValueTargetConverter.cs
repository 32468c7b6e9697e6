/*
 * Provides a type converter for ValueTarget that keeps ExpandableObjectConverter behaviour and
 * handles only conversion to string itself. For a string destination, ConvertTo first passes the
 * context, the value and a set held by this converter instance to
 * TypeConverterUtilities.AutoExpand, then formats the value through ConvertToString. Every other
 * value or destination goes to the base converter.
 */
namespace BriviNex.BaseLib.ComponentModel
{
    #region Using directives

    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Diagnostics.CodeAnalysis;
    using System.Diagnostics.Contracts;
    using System.Globalization;

    using JetBrains.Annotations;

    using BriviNex.BaseLib.Collections.Generic;
    using BriviNex.BaseLib.ComponentModel.Utilities;
    using BriviNex.BaseLib.Diagnostics.Contracts;
    using BriviNex.BaseLib.Reflection;

    #endregion

    #region TypeConverter for ValueTarget

    internal class ValueTargetConverter : ExpandableObjectConverter
    {
        #region Private methods

        [CanBeNull]
        private static object ConvertToString([NotNull] ValueTarget valueTarget)
        {
            ContractUtils.RequiresNotNull(valueTarget, nameof(valueTarget));

            object result = null;

            return result;
        }

        #endregion

        [SuppressMessage("Microsoft.Performance", "CA1800:DoNotCastUnnecessarily")]
        [SuppressMessage("BriviNex.Contracts", "CX5100:ArgumentNotNullRequires")]
        public override object ConvertTo([CanBeNull] ITypeDescriptorContext context, [CanBeNull] CultureInfo culture, [CanBeNull] object value, Type destinationType)
        {
            // The destination must be known before it is compared with typeof(string).
            PublicNoContract.RequiresNotNull(destinationType, nameof(destinationType));

            if (destinationType == typeof(string))
            {
                if (value is ValueTarget)
                {
                    // This runs before formatting and shares _autoExpandedObjects, so what earlier
                    // calls recorded carries over to later calls on the same converter.
                    TypeConverterUtilities.AutoExpand(context, value, _autoExpandedObjects);
                    var valueTarget = (ValueTarget)value;
                    return ConvertToString(valueTarget);
                }
            }
            return base.ConvertTo(context, culture, value, destinationType);
        }

        #region [Code Contracts]

        [ContractInvariantMethod]
        [UsedImplicitly]
        private void ObjectInvariant()
        {
            // This holds for the whole lifetime of the converter, because the field is readonly
            // and set by its initializer.
            Contract.Invariant(_autoExpandedObjects != null);
        }

        #endregion

        #region Private state

        /// <summary>
        /// The set compares by reference, so two ValueTarget instances that ValueTarget.Equals
        /// treats as equal are still separate entries.
        /// </summary>
        [NotNull]
        private readonly HashSet<object> _autoExpandedObjects = new HashSet<object>(ReferenceEqualityComparer<object>.Instance);

        #endregion
    }

    #endregion
}
