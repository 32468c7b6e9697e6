/*
 * Holds the Code Contracts conditions for _UARange implementations. Only Clone and IntersectWith
 * carry conditions; the other members are abstract and state none.
 */
namespace BriviNex.EasyOpc.UA.DataAccess.ComTypes
{
    using Opc.Ua;
    using System.Diagnostics.Contracts;
    using JetBrains.Annotations;
    using BriviNex.BaseLib.Diagnostics.Contracts;

    /// <summary>
    /// Code contracts for the <see cref="_UARange"/> interface.
    /// </summary>
    [ContractClassFor(typeof(_UARange))]
    internal abstract class _UARangeContract : _UARange
    {
        public abstract string DisplayString { get; }

        public object Clone()
        {
            // Clone must never return null.
            ContractUtils.EnsuresNotNullResult<object>();
            return default;
        }

        public abstract double High { get; set; }

        public abstract double HighBound { get; }

        public abstract bool IsReversed { get; }

        public abstract bool IsSingleValue { get; }

        public abstract bool IsNormalized { get; }

        public abstract double Low { get; set; }

        public abstract double LowBound { get; }

        public abstract double Size { get; }

        public abstract bool InRange(double value);

        /// <summary>
        /// Intersecting requires a non-null other range and guarantees IsNormalized afterwards, so
        /// callers need not call Normalize after an intersection.
        /// </summary>
        public void IntersectWith(object other)
        {
            ContractUtils.RequiresNotNull(other, "other");
            Contract.Ensures(IsNormalized);
        }

        public abstract void Normalize();

    }
}
