using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using JetBrains.Annotations;
using BriviNex.BaseLib.ComponentModel;
using BriviNex.BaseLib.Diagnostics.Contracts;

namespace BriviNex.BaseLib.Collections.Generic.Extensions
{
    /// <summary>
    /// Extends <see cref="IEnumerable{T}"/>.
    /// </summary>
    public static partial class IEnumerableExtension
    {
        /// <summary>
        /// Performs the specified action on each element of the collection.
        /// Allows to specify which exception type(s) shall be caught.
        /// </summary>
        /// <typeparam name="TSource">Specifies the type of the elements in the collection.</typeparam>
        /// <typeparam name="TException">Specifies the exception type to catch.</typeparam>
        /// <param name="source">An <see cref="IEnumerable{TSource}"/> to act upon.</param>
        /// <param name="action">An <see cref="Action{TSource}"/> delegate to perform on each element
        /// of the collection.</param>
        /// <returns>
        /// Returns a <see cref="Exception"/> thrown and caught,
        /// or <b>null</b> if no exception has been thrown.
        /// </returns>
        [CanBeNull]
        [SuppressMessage("Microsoft.Design", "CA1004:GenericMethodsShouldProvideTypeParameter")]
        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        public static Exception ForEach<TSource, TException>([NotNull] this IEnumerable<TSource> source,
            [NotNull] Action<TSource> action)
            where TException : Exception
        {
            // Both checks run before the first element is read.
            ContractUtils.RequiresNotNull(source, nameof(source));
            ContractUtils.RequiresNotNull(action, nameof(action));

            foreach (TSource element in source)
            {
                try
                {
                    // Only the action is guarded. An exception thrown by the source's own
                    // enumeration is not caught, and neither is any exception type other than
                    // TException.
                    action(element);
                }
                catch (TException exception)
                {
                    // Processing stops at the first caught exception, so later elements are never
                    // acted on. GetBaseException returns the innermost exception, which need not
                    // be a TException.
                    return exception.GetBaseException();
                }
            }

            // null means every element was processed without a TException.
            return null;
        }
    }
}
