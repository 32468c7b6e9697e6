using System;
using System.CodeDom.Compiler;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.InteropServices;
using JetBrains.Annotations;
using BriviNex.BaseLib.Composition;
using BriviNex.BaseLib.Diagnostics.Contracts;


namespace BriviNex.BaseLib.Extensions
{
    /// <summary>
    /// Extension methods to <see cref="Tuple{T1, T2}"/>.
    /// </summary>
    [ComVisible(false)]
    public static class TupleExtension
    {
        #region Extension Methods

        /// <summary>
        /// Retrieves tuple components into output parameters.
        /// </summary>
        /// <param name="tuple">The tuple.</param>
        /// <param name="item1">Tuple item 1.</param>
        /// <param name="item2">Tuple item 2.</param>
        [SuppressMessage("Microsoft.Design", "CA1021:AvoidOutParameters", MessageId = "1#")]
        [SuppressMessage("Microsoft.Design", "CA1021:AvoidOutParameters", MessageId = "2#")]
        [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "0")]
        public static void Expand<T1, T2>([NotNull] this Tuple<T1, T2> tuple, [CanBeNull] out T1 item1, [CanBeNull] out T2 item2)
        {
            // Throws on a null tuple before either out parameter is assigned.
            ContractUtils.RequiresNotNull(tuple, "tuple");
            item1 = tuple.Item1;
            item2 = tuple.Item2;
        }
        #endregion
    }
}
