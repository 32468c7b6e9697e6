using System;
using System.Diagnostics.CodeAnalysis;
using JetBrains.Annotations;

namespace BriviNex.BaseLib.Forms.Common
{
    /// <summary>
    /// Associates a custom order with a property.
    /// </summary>
    [AttributeUsage(AttributeTargets.Property)]
    [SuppressMessage("BriviNex.Interoperability", "CX1417:ComVisibilityFromInterface")]
    [SuppressMessage("BriviNex.Design", "CX1006:SingleCtorCallingBase")]
    [SuppressMessage("BriviNex.Design", "CX1000:EqualityInDerivedType")]
    [SuppressMessage("ReSharper", "AutoPropertyCanBeMadeGetOnly.Local")]
    internal sealed class PropertyCustomOrderAttribute : Attribute
    {
        /// <summary>
        /// Initializes a new instance of the attribute class.
        /// </summary>
        /// <param name="order">Order.</param>
        public PropertyCustomOrderAttribute(int order)
        {
            // No key, so the given order is used directly.
            Order = order;
            Key = null;
        }

        /// <summary>
        /// Initializes a new instance of the attribute class.
        /// </summary>
        /// <param name="key">Key. The order is obtained from PropertyGridToStringOptions.</param>
        public PropertyCustomOrderAttribute([CanBeNull, LocalizationRequired(false)] string? key)
        {
            // Int32.MaxValue sorts the property after every explicit order until the key supplies
            // a real one.
            Order = Int32.MaxValue;
            Key = key;
        }

        /// <summary>
        /// Initializes a new instance of the attribute class.
        /// </summary>
        /// <param name="order">Order.</param>
        /// <param name="key">Key.</param>
        public PropertyCustomOrderAttribute(int order, [CanBeNull, LocalizationRequired(false)] string? key)
        {
            // Both an explicit order and a key are kept; which wins is left to the consumer.
            Order = order;
            Key = key;
        }

        #region Properties

        /// <summary>
        /// Order.
        /// </summary>
        public int Order { get; private set; }

        /// <summary>
        /// Key.
        /// </summary>
        [CanBeNull, LocalizationRequired(false)]
        public string? Key { get; private set; }

        #endregion
    }
}
