using System;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.InteropServices;

using JetBrains.Annotations;


namespace BriviNex.BaseLib.Forms
{
    /// <summary>
    /// Custom order attribute for properties, used by <see cref="PropertyDescriptorCustomOrderComparer"/>.
    /// </summary>
    [AttributeUsage(AttributeTargets.Property)]
    [SuppressMessage("BriviNex.Interoperability", "CX1417:ComVisibilityFromInterface")]
    [ComVisible(false)]
    [SuppressMessage("BriviNex.Design", "CX1000:EqualityInDerivedType")]
    [SuppressMessage("BriviNex.Design", "CX1006:SingleCtorCallingBase")]
    public sealed class PropertyCustomOrderAttribute : Attribute
    {
        /// <summary>
        /// Initializes the attribute with a specified ordering value.
        /// </summary>
        /// <param name="order">The ordering value.</param>
        public PropertyCustomOrderAttribute(int order)
        {
            // A null key makes the comparer fall back to the property's display name.
            this.Order = order;
            this.Key = null;
        }

        /// <summary>
        /// Initializes the attribute with a specified key.
        /// </summary>
        /// <param name="key">The collation key.</param>
        public PropertyCustomOrderAttribute([LocalizationRequired(false), CanBeNull] string key)
        {
            // Order int.MaxValue is the same as no attribute. This property therefore sorts among
            // unmarked ones, using the key in place of its display name.
            this.Order = int.MaxValue;
            this.Key = key;
        }

        /// <summary>
        /// Initializes the attribute with a specified ordering value and a key.
        /// </summary>
        /// <param name="order">The ordering value.</param>
        /// <param name="key">The collation key.</param>
        public PropertyCustomOrderAttribute(int order, [LocalizationRequired(false), CanBeNull] string key)
        {
            // When both are given, the order decides first and the key only breaks ties between
            // equal orders.
            this.Order = order;
            this.Key = key;
        }

        /// <summary>
        /// Gets the ordering value.
        /// </summary>
        public int Order { get; private set; }

        /// <summary>
        /// Gets the collation key, if any was specified.
        /// </summary>
        [CanBeNull, LocalizationRequired(false)]
        public string Key { get; private set; }
    }
}
