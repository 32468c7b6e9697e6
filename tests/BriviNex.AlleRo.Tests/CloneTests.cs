using BriviNex.EasyOpc.UA;
using BriviNex.EasyOpc.UA.DataTypeModel;
using BriviNex.EasyOpc.UA.Discovery;
using BriviNex.EasyOpc.UA.Filtering;
using BriviNex.EasyOpc.UA.Generic;
using Xunit;

namespace BriviNex.AlleRo.Tests
{
	// Clones of client settings and data objects: a clone is of the same type, holds the same values, and shares no
	// mutable part with its source.
	public class CloneTests
	{
		[Fact]
		public void ANamespaceRedirectionAddedToAClonedOpcBinaryDtsParametersLeavesTheSourceUnchanged()
		{
			var parameters = new UAOpcBinaryDtsParameters();
			var clone = (UAOpcBinaryDtsParameters)parameters.Clone();

			clone.NamespaceRedirectionDictionary["http://brivinex.com/AlleRo/Tests/Old"] = "http://brivinex.com/AlleRo/Tests/New";

			Assert.False(parameters.NamespaceRedirectionDictionary.ContainsKey("http://brivinex.com/AlleRo/Tests/Old"));
		}

		[Fact]
		public void TypedAttributeDataClonesToTheSameTypedValue()
		{
			var attributeData = new UAAttributeData<int>(42);

			var clone = Assert.IsType<UAAttributeData<int>>(attributeData.Clone());

			Assert.Equal(42, clone.TypedValue);
		}

		[Fact]
		public void ChangingAClonedClientSelectorLeavesTheOriginalAlone()
		{
			var selector = new EasyUAClientSelector();
			selector.InstanceParameters.DiscoveryHost = "plant.example";

			var clone = (EasyUAClientSelector)selector.Clone();
			clone.InstanceParameters.DiscoveryHost = "other.example";

			Assert.Equal("plant.example", selector.InstanceParameters.DiscoveryHost);
		}

		[Fact]
		public void ACopiedLiteralOperandKeepsItsValueType()
		{
			var operand = new UALiteralOperand(5, typeof(int));

			var copy = new UALiteralOperand(operand);

			Assert.Equal(typeof(int), copy.ValueType);
			Assert.Equal(operand, copy);
		}

		[Fact]
		public void AClonedDiscoveryElementKeepsItsPrimaryUserIdentityTokenPolicy()
		{
			var element = new UADiscoveryElement("opc.tcp://localhost:48010")
			{
				PrimaryUserIdentityTokenSecurityPolicyUriString = "http://opcfoundation.org/UA/SecurityPolicy#Basic256Sha256"
			};

			var clone = (UADiscoveryElement)element.Clone();

			Assert.Equal(element.PrimaryUserIdentityTokenSecurityPolicyUriString, clone.PrimaryUserIdentityTokenSecurityPolicyUriString);
			Assert.Equal(element, clone);
		}
	}
}
