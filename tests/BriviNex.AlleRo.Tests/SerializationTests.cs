using System;
using System.ComponentModel;
using System.ComponentModel.Design.Serialization;
using System.IO;
using System.Runtime.Serialization.Formatters.Binary;
using System.Xml.Serialization;
using BriviNex.BaseLib.Data;
using BriviNex.EasyOpc.UA;
using BriviNex.EasyOpc.UA.AddressSpace;
using BriviNex.EasyOpc.UA.Connectivity;
using BriviNex.EasyOpc.UA.Discovery;
using BriviNex.EasyOpc.UA.Filtering;
using Xunit;

namespace BriviNex.AlleRo.Tests
{
	// Client objects keep what they hold through a binary (and, where they support it, XML) serialization round trip.
	public class SerializationTests
	{
		[Fact]
		public void AnAttributePointKeepsItsEndpointNodeAndAttribute()
		{
			var point = new UAAttributePoint(
				new UAEndpointDescriptor("opc.tcp://localhost:48010"),
				new UANodeDescriptor("ns=2;s=Boiler.Temperature"),
				UAAttributeId.DisplayName);

			var restored = RoundTrip(point);

			Assert.Equal(point.EndpointDescriptor, restored.EndpointDescriptor);
			Assert.Equal(point.NodeDescriptor, restored.NodeDescriptor);
			Assert.Equal(UAAttributeId.DisplayName, restored.AttributeId);
		}

		[Fact]
		public void AttributePointReadParametersKeepValueOnly()
		{
			var restored = RoundTrip(new UAAttributePointReadParameters { ValueOnly = true });

			Assert.True(restored.ValueOnly);
		}

		[Fact]
		public void ALiteralOperandKeepsItsValueAndValueType()
		{
			var restored = RoundTrip(new UALiteralOperand(5, typeof(int)));

			Assert.Equal(5, restored.Value);
			Assert.Equal(typeof(int), restored.ValueType);
		}

		[Fact]
		public void ADiscoveryElementKeepsItsPrimaryUserIdentityTokenPolicy()
		{
			var element = new UADiscoveryElement("opc.tcp://localhost:48010")
			{
				PrimaryUserIdentityTokenSecurityPolicyUriString = "http://opcfoundation.org/UA/SecurityPolicy#Basic256Sha256"
			};

			Assert.Equal(element, RoundTrip(element));
			Assert.Equal(element, XmlRoundTrip(element));
		}

		[Fact]
		public void ANodeIdWithOnlyANamespaceIndexKeepsItInTheDesignerConstructorCall()
		{
			var nodeId = new UANodeId(2, "Boiler.Temperature");

			var descriptor = (InstanceDescriptor)TypeDescriptor.GetConverter(nodeId).ConvertTo(nodeId, typeof(InstanceDescriptor));

			Assert.Equal(nodeId, descriptor.Invoke());
		}

		[Fact]
		public void SubscribeArgumentsAssignedAnExceptionReportAnErrorStatus()
		{
			var arguments = new UAAttributePointSubscribeArguments();

			arguments.Assign(new InvalidOperationException("The subscription failed."));

			Assert.Equal(StatusInfo.Error, arguments.StatusInfo);
		}

		private static T RoundTrip<T>(T value)
		{
#pragma warning disable SYSLIB0011
			var formatter = new BinaryFormatter();
			using (var stream = new MemoryStream())
			{
				formatter.Serialize(stream, value);
				stream.Position = 0;
				return (T)formatter.Deserialize(stream);
			}
#pragma warning restore SYSLIB0011
		}

		private static T XmlRoundTrip<T>(T value)
		{
			var serializer = new XmlSerializer(typeof(T));
			using (var writer = new StringWriter())
			{
				serializer.Serialize(writer, value);
				using (var reader = new StringReader(writer.ToString()))
					return (T)serializer.Deserialize(reader);
			}
		}
	}
}
