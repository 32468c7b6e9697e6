using System;
using System.Runtime.InteropServices;

using JetBrains.Annotations;

using BriviNex.BaseLib.Abstract;
using BriviNex.BaseLib.Diagnostics.Contracts;
using BriviNex.BaseLib.Text;


namespace BriviNex.BaseLib.Extensions
{
    /// <summary>
    /// Provides extension methods on the <see cref = "object" /> class or interface.
    /// </summary>
    [ComVisible(false)]
    public static class ObjectExtension
    {
        /// <summary>
        /// Returns a string containing a representation of the specified object in the specified format.
        /// </summary>
        /// <param name="obj">
        /// This object.
        /// </param>
        /// <param name="formatProvider">
        /// Format provider to use, or <c>null</c> to use <see cref = "RoundtripFormatProvider.Default" />.
        /// </param>
        /// <returns>
        /// The string containing the formatted representation of the object.
        /// </returns>
        [NotNull]
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "0")]
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Naming", "CA1720:IdentifiersShouldNotContainTypeNames", MessageId = "obj")]
        public static string FormatToString([NotNull] this object obj, [CanBeNull] IFormatProvider formatProvider)
        {
            Diagnostics.Contracts.ContractUtils.RequiresNotNull(obj, "obj");
            Diagnostics.Contracts.ContractUtils.EnsuresNotNullResult<string>();

            // The formatter's default array limits are used so that large arrays are truncated in
            // the output.
            return obj.FormatToString(formatProvider,
                DataModel.MarshalingFormatter.DefaultMaximumArrayTotalElements, DataModel.MarshalingFormatter.DefaultMaximumArraySegmentElements);
        }

        /// <summary>
        /// Returns a string containing a representation of the specified object in the specified format.
        /// </summary>
        /// <param name="obj">
        /// This object.
        /// </param>
        /// <param name="formatProvider">
        /// Format provider to use, or <c>null</c> to use <see cref = "RoundtripFormatProvider.Default" />.
        /// </param>
        /// <param name="maximumArrayTotalElements">
        /// Maximum total elements to output for an array value. Must be &gt;= 1.
        /// </param>
        /// <param name="maximumArraySegmentElements">
        /// Maximum elements to output for an array segment. Must be &gt;= 1.
        /// </param>
        /// <returns>
        /// The string containing the formatted representation of the object.
        /// </returns>
        [NotNull]
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "0")]
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Naming", "CA1720:IdentifiersShouldNotContainTypeNames", MessageId = "obj")]
        public static string FormatToString([NotNull] this object obj, [CanBeNull] IFormatProvider formatProvider,
            int maximumArrayTotalElements, int maximumArraySegmentElements)
        {
            Diagnostics.Contracts.ContractUtils.RequiresNotNull(obj, "obj");
            Diagnostics.Contracts.ContractUtils.EnsuresNotNullResult<string>();
            System.Diagnostics.Contracts.Contract.Requires<ArgumentOutOfRangeException>(maximumArrayTotalElements >= 1);
            System.Diagnostics.Contracts.Contract.Requires<ArgumentOutOfRangeException>(maximumArraySegmentElements >= 1);

            // Elements are formatted recursively with the same limits and the outer
            // formatProvider; the lambda's own provider argument is not used.
            Func<object, IFormatProvider, string> elementToString = (element, provider) =>
                (element != null
                    ? element.FormatToString(formatProvider, maximumArrayTotalElements, maximumArraySegmentElements)
                    : null) ?? string.Empty;

            // A null result from the formatter is also mapped to empty, which keeps the non-null
            // result contract.
            return DataModel.MarshalingFormatter.ToString(obj, formatProvider, maximumArrayTotalElements, maximumArraySegmentElements,
                elementToString) ?? string.Empty;
        }

        /// <summary>
        /// Returns the static type of an object.
        /// </summary>
        /// <param name="dummy">
        /// This object.
        /// </param>
        /// <returns>
        /// The type of the object passed in <paramref name='dummy'/> parameter.
        /// </returns>
        [NotNull]
        public static System.Type GetStaticType<T>(
            [NotNull] this T dummy)
        {
            Diagnostics.Contracts.ContractUtils.RequiresNotNull(dummy, "dummy");
            Diagnostics.Contracts.ContractUtils.EnsuresNotNullResult<System.Type>();

            // This returns the compile-time T, not the runtime type; a string passed as an object
            // gives typeof(object).
            return typeof(T);
        }

        /// <summary>
        /// Creates and returns a clone of the object.
        /// </summary>
        /// <param name="obj">
        /// This object.
        /// </param>
        /// <returns>
        /// Exact copy of this object.
        /// </returns>
        [NotNull]
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1021:AvoidOutParameters")]
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        public static T TypedClone<T>([NotNull] this T obj) where T : ICloneable
        {
            Diagnostics.Contracts.ContractUtils.RequiresNotNull(obj, "obj");
            Diagnostics.Contracts.ContractUtils.EnsuresNotNullResult<T>();

            // The cast throws InvalidCastException if Clone returns an object of a different type.
            return (T)obj.Clone();
        }
        
        /// <summary>
        /// Returns a wrapper object object for this object.
        /// </summary>
        /// <param name="wrapped">
        /// Object to wrap.
        /// </param>
        /// <returns>
        /// Wrapper object.
        /// </returns>
        [NotNull]
        public static Wrapper<T> Wrap<T>(
            [NotNull] this T wrapped)
        {
            Diagnostics.Contracts.ContractUtils.RequiresNotNull(wrapped, "wrapped");
            Diagnostics.Contracts.ContractUtils.EnsuresNotNullResult<Wrapper<T>>();

            return new Wrapper<T>(wrapped);
        }
    }
}
