/*
 * Declares an empty class invariant hook that is marked as implicitly used.
 */
using JetBrains.Annotations;

namespace BriviNex.BaseLib.Forms.Connectivity.Data
{
	public partial class LivePointDataView
	{
		#region Untangle

		[UsedImplicitly]
		private static void ClassInvariant()
		{
		}

		#endregion
	}
}
