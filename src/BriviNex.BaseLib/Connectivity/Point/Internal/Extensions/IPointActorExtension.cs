using System;
using System.Runtime.InteropServices;
using JetBrains.Annotations;
using BriviNex.BaseLib.Diagnostics;

namespace BriviNex.BaseLib.Connectivity.Point.Internal.Extensions
{
    /// <summary>
    /// Provides ad hoc extension methods for interface <see cref="IPointActor"/>.
    /// </summary>
    [CLSCompliant(true)]
    [ComVisible(false)]
    public static class IPointActorExtension
    {
        /// <summary>
        /// Performs an action using the specified point actor and "freezing and thawing" the actor
        /// around it.
        /// </summary>
        public static void FreezePerformAndThaw([NotNull] this IPointActor pointActor, [NotNull] Action action)
        {
            // Thaw sits in finally so a throwing action still leaves the actor thawed, keeping
            // freezes and thaws paired.
            Always.RequiresNotNull(pointActor);
            Always.RequiresNotNull(action);

            pointActor.Freeze();
            try
            {
                action();
            }
            finally
            {
                pointActor.Thaw();
            }
        }

        /// <summary>
        /// Performs an action using the specified point actor and "freezing and thawing" the actor
        /// around it, but only if the specified count is more than 1.
        /// If the count is 0, the action is skipped.
        /// If the count is 1, the action is performed without "freezing and thawing" the actor.
        /// </summary>
        public static void OptimizedFreezePerformAndThaw([NotNull] this IPointActor pointActor, int count,
            [NotNull] Action action)
        {
            Always.RequiresNotNull(pointActor);
            // Negative counts are rejected; zero does nothing at all.
            Always.Requires<ArgumentOutOfRangeException>(count >= 0, nameof(count));
            Always.RequiresNotNull(action);

            switch (count)
            {
                case 0:
                    return;
                case 1:
                    action();
                    return;
                default:
                    pointActor.FreezePerformAndThaw(action);
                    return;
            }
        }
    }
}
