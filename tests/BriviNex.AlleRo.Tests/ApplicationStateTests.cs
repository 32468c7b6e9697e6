using BriviNex.BaseLib.Security.Cryptography.PkiCertificates;
using BriviNex.EasyOpc.UA.Toolkit.ClientServer;
using Xunit;

namespace BriviNex.AlleRo.Tests
{
	// The client-server application state kept in memory, without a storage provider.
	public class ApplicationStateTests
	{
		[Fact]
		public void AnHttpsSubjectNameLeavesTheDefaultSubjectNameOfTheSameSubIdInPlace()
		{
			var state = new UAApplicationState(null, null, null);
			state.SetCertificateSubjectName(PkiApplicationStoreKind.Default, "", "CN=Boiler");
			state.SetCertificateSubjectName(PkiApplicationStoreKind.Https, "", "CN=boiler.example.com");
			state.RemoveCertificateSubjectName(PkiApplicationStoreKind.Https, "");

			Assert.True(state.TryGetCertificateSubjectName("", out var subjectName));
			Assert.Equal("CN=Boiler", subjectName);
		}
	}
}
