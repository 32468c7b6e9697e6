using System;
using Opc.Ua;
using JetBrains.Annotations;

// ReSharper disable once CheckNamespace

namespace BriviNex.EasyOpc.UA.Sdk.Extensions
{
    /// <summary>
    /// Extensions for Variant class.
    /// </summary>
    internal static class VariantExtension
    {
        /// <summary>
        /// Returns the value of the object in this union.
        /// </summary>
        /// <returns>Value of the object in the union.</returns>
        [CanBeNull]
        public static object? Get(this Variant variant)
        {
            // Extension objects are unwrapped to their decoded body; other values pass through
            // unchanged.
            static object? ConvertObject(object? obj) =>
                obj is ExtensionObject extensionObject
                    ? extensionObject.Body
                    : obj;

            var value = variant.Value;
			// ReSharper disable once ConditionIsAlwaysTrueOrFalse
            if (value is null)
                return null;
            // Only object arrays are unwrapped element by element; typed arrays such as int[] are
            // returned as they are.
            if (value is object[] array)
                return Array.ConvertAll(array, ConvertObject);
            return ConvertObject(value);
        }

        /// <summary>
        /// Returns a value indicating whether this variant contains no data.
        /// </summary>
        public static bool IsNull(this Variant variant) =>
            variant.TypeInfo is not { BuiltInType: not BuiltInType.Null };
    }
}
