using BriviNex.BaseLib.Security.User;
using Xunit;
using Assert = Xunit.Assert;

namespace BriviNex.Tests.BaseLib
{
	public class UserManagerTests
	{
		[Fact]
		public void An_existing_user_still_logs_on_after_the_hash_size_is_changed()
		{
			var manager = new MemoryNameAndPasswordUserManager();
			string securityId = manager.Create("operator", "secret", true);
			Assert.NotNull(securityId);

			manager.HashSizeInBytes = 64;

			Assert.True(manager.VerifyPassword(securityId, "secret"));
			Assert.False(manager.VerifyPassword(securityId, "wrong"));
		}
	}
}
