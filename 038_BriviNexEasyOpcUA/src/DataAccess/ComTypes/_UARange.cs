using System;
using System.Diagnostics.CodeAnalysis;
using System.Diagnostics.Contracts;
using System.Runtime.InteropServices;
using JetBrains.Annotations;
using BriviNex.BaseLib.Annotations;

namespace BriviNex.EasyOpc.UA.DataAccess.ComTypes
{
    /// <summary>
    /// This structure defines the OPC-UA Range for a value.
    /// </summary>
    [CLSCompliant(false)]
    [ComVisible(true)]
    [Guid("7AF3786A-C1B7-44E3-9DA2-7EC79A303B2E")]
    [InterfaceKind(ComInterfaceKind.DispatchOnly)]
    [ContractClass(typeof(_UARangeContract))]
    [MembersFrom(typeof(BriviNex.BaseLib.ComTypes._Info))]
    [SuppressMessage("Microsoft.Naming", "CA1707:IdentifiersShouldNotContainUnderscores",
        Justification = "Underscore prefix for the '...Class' interfaces to prevent namespace conflicts.")]
    [SuppressMessage("Microsoft.Naming", "CA1715:IdentifiersShouldHaveCorrectPrefix", MessageId = "I",
        Justification = "Matches the Class name.")]
    public interface _UARange
    {
        /// <summary>
        /// Highest value in the range.
        /// </summary>
        double High { get; set; }

        /// <summary>
        /// The high bound of the range.
        /// </summary>
        double HighBound { get; }

        /// <summary>
        /// Determines whether the range is reversed.
        /// </summary>
        bool IsReversed { get; }

        /// <summary>
        /// Determines whether the range contains a single value only.
        /// </summary>
        bool IsSingleValue { get; }

        /// <summary>
        /// Determines whether the current range is normalized, i.e. its low limit is lower than or equal to its high limit.
        /// </summary>
        bool IsNormalized { get; }

        /// <summary>
        /// Lowest value in the range.
        /// </summary>
        double Low { get; set; }

        /// <summary>
        /// The low bound of the range.
        /// </summary>
        double LowBound { get; }

        /// <summary>
        /// The size of the range.
        /// </summary>
        double Size { get; }

        /// <summary>
        /// Determines whether a given value is in the current range.
        /// </summary>
        bool InRange(double value);

        /// <summary>
        /// Modifies the current range its intersection with the specified range.
        /// </summary>
        void IntersectWith([NotNull] object other);

        /// <summary>
        /// Normalizes the current range, i.e. ensures that the low limit is lower than or equal to the high limit.
        /// </summary>
        void Normalize();
    }
}
