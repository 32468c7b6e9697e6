using BriviNex.EasyOpc.UA.AddressSpace;
using BriviNex.EasyOpc.UA.AddressSpace.Extensions;
using Xunit;

namespace BriviNex.AlleRo.Tests
{
	// Browse paths formatted as text: a name outside the default namespace keeps its namespace URI in the text.
	public class BrowsePathFormatTests
	{
		private static readonly UAQualifiedNameCollection ServerNames =
			new UAQualifiedNameCollection(new[] { new UAQualifiedName("http://opcfoundation.org/UA/", "Server") });

		[Fact]
		public void ANameInTheStandardNamespaceKeepsItsNamespaceUnderAnotherDefaultNamespace()
		{
			Assert.Contains("http://opcfoundation.org/UA/", ServerNames.Format("http://brivinex.com/AlleRo/Tests/"));
		}

		[Fact]
		public void ANameWithANamespaceKeepsItsNamespaceWithoutADefaultNamespace()
		{
			Assert.Contains("http://opcfoundation.org/UA/", ServerNames.Format((string)null));
		}
	}
}
