using System;
using System.Diagnostics.CodeAnalysis;
using System.Diagnostics.Contracts;
using System.Runtime.InteropServices;

using BriviNex.BaseLib.Diagnostics.Contracts;
using BriviNex.BaseLib.Extensions;
using JetBrains.Annotations;

namespace BriviNex.BaseLib.Connectivity.Point.Extensions
{
    /// <summary>
    /// Contains extension methods for <see cref="IPointActor"/>.
    /// </summary>
    [CLSCompliant(true)]
    [ComVisible(false)]
    public static class IPointActorExtension
    {
        /// <summary>
        /// Disables (freezes) notifications from the point actor for the duration of the supplied action,
        /// and then re-enables (thaws) them.
        /// </summary>
        /// <param name="pointActor">
        /// Point actor that is queried.
        /// </param>
        /// <param name="action">
        /// The action to perform.
        /// </param>
        /// <remarks>
        /// <para>
        /// The actions may generate notifications. However, they will not be sent to the actor event handlers; instead
        /// they will be queued, and will only be processed once the actor is thawed (unfrozen) later.
        /// </para>
        /// <para>
        /// This method would typically be used to load multiple points into the inner-level subscriber, whereby
        /// the actor would send notifications for each of them when the underlying subscriber receives new data.
        /// Instead, the notifications will be sent (within the same span of time) just once,
        /// after the actor gets thawed. Thus, it is a kind of "transaction"
        /// that makes it possible to minimize the impact of changes on the code which receives the notifications.
        /// </para>
        /// <para>
        /// This method is particularly useful for <see cref="IPointActor"/>
        /// implementations which use a "deep copy" approach for passing in notification arguments (such as
        /// the <see cref="DataPointActor"/> component). It would be slow otherwise.
        /// </para>
        /// </remarks>
        [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "1")]
        [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "0")]
        public static void FreezePerformAndThaw([NotNull] this IPointActor pointActor, [NotNull] Action action)
        {
            // Both the actor and the action must be non-null.
            ContractUtils.RequiresNotNull(pointActor, "pointActor");
            ContractUtils.RequiresNotNull(action, "action");
        }

        /// <summary>
        /// Disables (freezes) and optimizes notifications from the point actor for the duration of the supplied action,
        /// and then re-enables them with an extra notification.
        /// </summary>
        /// <param name="pointActor">
        /// Point actor that is queried.
        /// </param>
        /// <param name="count">
        /// Expected (estimated) number of notifications in the optimized period.
        /// </param>
        /// <param name="action">
        /// The action to perform.
        /// </param>
        [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "2")]
        public static void OptimizedFreezePerformAndThaw([NotNull] this IPointActor pointActor, int count, [NotNull] Action action)
        {
            ContractUtils.RequiresNotNull(pointActor, "pointActor");
            // The count is only an estimate. Zero is allowed and negative values raise
            // ArgumentOutOfRangeException.
            Contract.Requires<ArgumentOutOfRangeException>(count >= 0);
            ContractUtils.RequiresNotNull(action, "action");
        }
    }
}
