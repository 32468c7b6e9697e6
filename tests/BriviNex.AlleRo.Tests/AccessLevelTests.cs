using BriviNex.EasyOpc.UA;
using BriviNex.EasyOpc.UA.Extensions;
using Xunit;

namespace BriviNex.AlleRo.Tests
{
	// The access levels of a node as restricted by the permissions of the user.
	public class AccessLevelTests
	{
		[Fact]
		public void ThePermissionToModifyHistoryKeepsHistoryWrite()
		{
			var accessLevels = (UAPermissions.ReadHistory | UAPermissions.ModifyHistory)
				.RestrictAccessLevels(UAAccessLevels.HistoryRead | UAAccessLevels.HistoryWrite);

			Assert.Equal(UAAccessLevels.HistoryRead | UAAccessLevels.HistoryWrite, accessLevels);
		}
	}
}
