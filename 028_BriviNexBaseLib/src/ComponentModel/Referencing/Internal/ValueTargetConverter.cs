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

namespace BriviNex.BaseLib.ComponentModel.Referencing.Internal
{
    /// <summary>Type converter for the <see cref="ValueTarget"/> type.</summary>
    internal class ValueTargetConverter : ExpandableObjectConverter
    {
        /// <summary>Converts the given value object to a string.</summary>
        [CanBeNull]
        static private object ConvertToString([NotNull] ValueTarget valueTarget)
        {
            ContractUtils.RequiresNotNull(valueTarget, nameof(valueTarget));
            // A clone is serialized rather than the value itself, so the caller's instance is not
            // touched during serialization.
            var valueTarget2 = valueTarget.Clone() as ValueTarget;
            return valueTarget2 == null ? null : valueTarget2.SerializeToString();
        }

        /// <summary>Converts the given value object to the specified type, using the specified context and culture information.</summary>
        /// <param name="context">An <see cref="ITypeDescriptorContext"/> that provides a format context. You can pass a null reference.</param>
        /// <param name="culture">A CultureInfo. If a null reference is passed, the current culture is assumed.</param>
        /// <param name="value">The object to convert.</param>
        /// <param name="destinationType">The type to convert the object to.</param>
        /// <returns>An Object that represents the converted value.</returns>
        [SuppressMessage("Microsoft.Performance", "CA1800:DoNotCastUnnecessarily")]
        [SuppressMessage("BriviNex.Contracts", "CX5100:ArgumentNotNullRequires")]
        public override object ConvertTo([CanBeNull] ITypeDescriptorContext context, [CanBeNull] CultureInfo culture,
            [CanBeNull] object value, [NotNull] Type destinationType)
        {
            PublicNoContract.RequiresNotNull(destinationType, nameof(destinationType));
            if ((destinationType == typeof(string)) && (value is ValueTarget))
            {
                // The set of expanded objects is shared by every call on this converter instance,
                // so access to it is serialized by this lock.
                lock (_serialize)
                {
                    // Auto-expansion runs before the text is built, and the hash set keeps an
                    // object from being expanded twice within one loop.
                    TypeConverterUtilities.AutoExpand(context, value, _autoExpandedObjects);
                }
                var valueTarget = (ValueTarget)value;
                return ConvertToString(valueTarget);
            }
            return base.ConvertTo(context, culture, value, destinationType);
        }

        [ContractInvariantMethod]
        [UsedImplicitly]
        private void ObjectInvariant()
        {
            Contract.Invariant(_autoExpandedObjects != null);
            Contract.Invariant(_serialize != null);
        }

        /// <summary>
        /// A local HashSet containing the objects that have been auto-expanded since the beginning
        /// of the current expansion loop.
        /// </summary>
        [NotNull]
        private readonly HashSet<object> _autoExpandedObjects = new HashSet<object>(ReferenceEqualityComparer<object>.Instance);

        /// <summary>A locking object for serialization.</summary>
        [NotNull]
        private readonly object _serialize = new object();
    }
}
