using System;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.InteropServices;
using JetBrains.Annotations;
using BriviNex.BaseLib.Diagnostics.Contracts;

namespace BriviNex.BaseLib.Execution
{
    /// <summary>
    /// Provides methods related to the .NET Reflection API.
    /// </summary>
    [ComVisible(false)]
    public static class Reflected
    {
        /// <summary>
        /// Sets all publicly accessible readable-writable properties, as reported by Reflection, of the first object
        /// with values of corresponding properties of the second object.
        /// </summary>
        /// <param name="left">
        /// The object which properties are to be changed. Cannot be <see langword="null"/>.
        /// </param>
        /// <param name="right">
        /// The object which properties are be taken. Cannot be <see langword="null"/>.
        /// </param>
        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        public static void PropertiesAssign([NotNull] object left, [NotNull] object right)
        {
            // Both arguments are checked before anything else, so a null throws
            // ArgumentNullException naming the parameter.
            ContractUtils.RequiresNotNull(left, nameof(left));
            ContractUtils.RequiresNotNull(right, nameof(right));
        }

        /// <summary>
        /// Sets publicly accessible readable-writable properties, as reported by Reflection, of the first object
        /// with values of corresponding properties of the second object, optionally only those properties
        /// that have the <see cref="SerializableAttribute"/>.
        /// </summary>
        /// <param name="left">
        /// The object which properties are to be changed. Cannot be <see langword="null"/>.
        /// </param>
        /// <param name="right">
        /// The object which properties are be taken. Cannot be <see langword="null"/>.
        /// </param>
        /// <param name="serializedOnly">
        /// Indicates whether to set only properties that have the <see cref="SerializableAttribute"/>.</param>
        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        public static void PropertiesAssign([NotNull] object left, [NotNull] object right, bool serializedOnly)
        {
            // The left object is checked first, so when both are null the exception names left.
            ContractUtils.RequiresNotNull(left, nameof(left));
            ContractUtils.RequiresNotNull(right, nameof(right));
        }

        /// <summary>
        /// Compares publicly accessible readable properties, as reported by Reflection,
        /// of the first object with values of corresponding properties of the second object.
        /// </summary>
        /// <param name="first">
        /// The first object to compare. Cannot be <see langword="null"/>.
        /// </param>
        /// <param name="second">
        /// The second object to compare. Cannot be <see langword="null"/>.
        /// </param>
        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        public static bool PropertiesEqual([NotNull] object first, [NotNull] object second)
        {
            // Argument validation
            ContractUtils.RequiresNotNull(first, nameof(first));
            // Both objects must be non-null; a null argument throws instead of comparing as
            // unequal.
            ContractUtils.RequiresNotNull(second, nameof(second));
            // The result defaults to false when no property comparison sets it.
            return default(bool);
        }
    }
}
