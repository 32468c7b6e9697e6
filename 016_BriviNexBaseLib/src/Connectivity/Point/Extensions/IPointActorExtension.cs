namespace BriviNex.BaseLib.Connectivity.Point.Extensions
{
	#region Using directives
	using System;
	using System.Runtime.InteropServices;

	using JetBrains.Annotations;

	using BriviNex.BaseLib.Diagnostics;
	#endregion

	/// -summary-
	/// Provides extension methods for the <see cref="BriviNex.BaseLib.Connectivity.Point.IPointActor" /> interface.
	/// -summary-
	[CLSCompliant(true), ComVisible(false)]
	public static class IPointActorExtension
	{
		/// -summary-
		/// Causes the point actor to be frozen for the duration of the specified <paramref name="action"/>.
		/// -summary-
		/// <param name="pointActor">The point actor.</param>
		/// <param name="action">The action.</param>
		public static void FreezePerformAndThaw([NotNull] this IPointActor pointActor, [NotNull] Action action)
		{
			Always.RequiresNotNull(pointActor, nameof(pointActor));
			Always.RequiresNotNull(action, nameof(action));

			// Freeze comes before the try, so if Freeze throws, Thaw is not called.
			pointActor.Freeze();
			try
			{
				action();
			}
			finally
			{
				// Thaw runs even when the action throws, keeping freezes and thaws paired.
				pointActor.Thaw();
			}
		}

		/// -summary-
		/// Causes the point actor to be frozen for the duration of the specified <paramref name="action"/>,
		/// but only when the specified <paramref name="count"/> (an expected number of requests inside the action) is greater than one.
		/// -summary-
		/// <param name="pointActor">The point actor.</param>
		/// <param name="count">The count.</param>
		/// <param name="action">The action.</param>
		/// -remarks-
		/// This method may cause optimization of processing by the underlying interface, depending on its ability to freeze/thaw its processing.
		/// -remarks-
		public static void OptimizedFreezePerformAndThaw([NotNull] this IPointActor pointActor, int count, [NotNull] Action action)
		{
			Always.RequiresNotNull(pointActor, nameof(pointActor));
			// A negative count is rejected; zero performs nothing at all.
			Always.Requires<ArgumentOutOfRangeException>(count >= 0);
			Always.RequiresNotNull(action, nameof(action));

			switch (count)
			{
				// Zero requests: the action is skipped entirely, without freezing.
				case 0:
				{
					return;
				}
				// A single request gains nothing from batching, so the freeze and thaw cost is
				// avoided.
				case 1:
				{
					action();
					return;
				}
				default:
				{
					pointActor.FreezePerformAndThaw(action);
					return;
				}
			}
		}
	}
}
