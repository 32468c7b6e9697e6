using System;
using System.Collections.Generic;
using System.Linq;
using JetBrains.Annotations;
using BriviNex.BaseLib.Diagnostics.Contracts;

namespace BriviNex.BaseLib.Collections.Generic.Extensions
{
    /// <summary>
    /// Extends <see cref="IEnumerable{T}"/>.
    /// </summary>
    public static partial class IEnumerableExtension
    {
        /// <summary>
        /// Determines whether all elements of the first enumeration (<b>this</b>) are matched,
        /// in order, with those of the second enumeration, using a specified matching function.
        /// </summary>
        /// <typeparam name="TFirst">
        /// Specifies the type of element in the first enumeration (<b>this</b>);
        /// must be a reference type.
        /// </typeparam>
        /// <typeparam name="TSecond">
        /// Specifies the type of element in the second enumeration; must be a reference type.</typeparam>
        /// <param name="first">The first enumeration (<b>this</b>).</param>
        /// <param name="second">The second enumeration to compare with.</param>
        /// <param name="matcher">A function that matches an element from the first enumeration (<b>this</b>)
        /// with an element from the second enumeration, returning <b>true</b> or <b>false</b>. The function
        /// must not return non-<b>false</b> when one of the operands is <b>null</b>.</param>
        /// <returns>
        /// <b>true</b> if many elements in the first enumeration (<b>this</b>) are matched, in order,
        /// by the elements in the second enumeration; otherwise, <b>false</b>. If both enumerations
        /// are empty, returns <b>true</b>.
        /// </returns>
        public static bool SequenceMatch<TFirst, TSecond>([NotNull] this IEnumerable<TFirst> first,
            [NotNull] IEnumerable<TSecond> second, [NotNull] Func<TFirst, TSecond, bool> matcher)
            where TFirst : class
            where TSecond : class
        {
            // All three checks run here, before the overload with a limit does its own.
            ContractUtils.RequiresNotNull(first, nameof(first));
            ContractUtils.RequiresNotNull(second, nameof (second));
            ContractUtils.RequiresNotNull(matcher, nameof (matcher));

            // long.MaxValue removes any practical limit, so every zipped pair is compared. Zip
            // stops at the shorter sequence: {a} against {a, b} is true when a matches a. Two
            // empty sequences give true.
            return first.SequenceMatch(second, matcher, long.MaxValue);
        }
    }
}
