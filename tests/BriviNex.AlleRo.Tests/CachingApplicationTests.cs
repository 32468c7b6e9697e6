using System;
using BriviNex.BaseLib.Collections.Specialized;
using BriviNex.BaseLib.Security.Cryptography.PkiCertificates;
using BriviNex.EasyOpc.UA;
using BriviNex.EasyOpc.UA.Application;
using BriviNex.EasyOpc.UA.Application.Internal;
using BriviNex.EasyOpc.UA.OperationModel;
using Xunit;

namespace BriviNex.AlleRo.Tests
{
	// The caching client-server application (as the administration dialog uses it, over the application of the shared
	// client), over an application whose every call fails with a UAException, or that lists only the pattern it is given.
	public class CachingApplicationTests
	{
		[Fact]
		public void AFailedInnerCallEndsInAUAExceptionWithTheCauseOfTheInnerFailure()
		{
			var cause = new InvalidOperationException("The GDS cannot be reached.");
			using var innerApplication = new FailingEasyUAClientServerApplication(() => cause);
			using var application = innerApplication.Cache();

			var typesException = Assert.Throws<UAException>(() => application.ListCertificateTypeElements(
				new UAEndpointDescriptor("opc.tcp://localhost:4840/BriviNex/AlleRo/Tests/GDS"), PkiApplicationStoreKind.Instance));
			var validationException = Assert.Throws<UAException>(() =>
				application.ValidateOwnCertificateOrCertificatePack(new UAValidateCertificateArguments()));

			Assert.Same(cause, typesException.InnerException);
			Assert.Same(cause, validationException.InnerException);
		}

		[Fact]
		public void TheCachingApplicationListsTheSubIdsOfEachPatternItIsAskedFor()
		{
			using var innerApplication = new ListingApplication();
			using var application = innerApplication.Cache();

			Assert.Equal(new[] { "alpha" }, application.ListCertificateSubIds("alpha"));
			Assert.Equal(new[] { "beta" }, application.ListCertificateSubIds("beta"));
		}

		// Lists the pattern itself as the only sub-id; everything else fails.
		private sealed class ListingApplication : ForwardingEasyUAClientServerApplication, IEasyUAClientServerApplication
		{
			public ListingApplication()
				: base(new FailingEasyUAClientServerApplication(() => new InvalidOperationException()))
			{
			}

			StringSet IEasyUAClientServerApplication.ListCertificateSubIds(string certificateSubIdPattern) =>
				new StringSet(new[] { certificateSubIdPattern });
		}
	}
}
