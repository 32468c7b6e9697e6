using System.Collections.Generic;
using System.Linq;
using BriviNex.BaseLib;
using BriviNex.BaseLib.Runtime.Serialization;
using BriviNex.EasyOpc.UA;
using BriviNex.EasyOpc.UA.AddressSpace;
using BriviNex.EasyOpc.UA.Navigation.Parsing;
using BriviNex.EasyOpc.UA.Sdk.Utilities;
using BriviNex.EasyOpc.UA.Security.Subject;
using Opc.Ua;
using Xunit;

namespace BriviNex.AlleRo.Tests
{
	// Parsing, typing, permissions and serialization of the client core, on plain values.
	public class UAClientCoreTests
	{
		[Fact]
		public void ARelativeBrowsePathEndingInADigitOnlyNameParsesToThatName()
		{
			var parser = new UABrowsePathParser(UABrowsePathParsingFlags.None, "http://test.org/UA/Pumps/");

			var elements = parser.ParseRelative("/Pumps/12");

			Assert.Equal(new[] { "Pumps", "12" }, elements.Select(element => element.TargetName.Name));
		}

		[Fact]
		public void AnArrayOfByteStringsHasTheTypeOfAnArrayOfByteArrays()
		{
			// Value rank -2: a scalar or an array with any number of dimensions.
			var valueType = UAType.GetValueType(typeof(byte[]), -2, new[] { new byte[] { 1, 2 }, new byte[] { 3 } });

			Assert.Equal(typeof(byte[][]), valueType);
		}

		[Fact]
		public void IntersectingWithoutRemovingEmptyPermissionsLeavesARoleAbsentFromTheOtherWithNoPermissions()
		{
			var operatorRole = new UANodeId("http://test.org/UA/Roles/", 1);
			var observerRole = new UANodeId("http://test.org/UA/Roles/", 2);
			var assignment = new UAPermissionAssignment();
			assignment.Add(operatorRole, UAPermissions.Browse | UAPermissions.Read);
			assignment.Add(observerRole, UAPermissions.Browse | UAPermissions.Read);
			var other = new UAPermissionAssignment();
			other.Add(operatorRole, UAPermissions.Read);

			assignment.IntersectWith(other, false);

			Assert.Equal(UAPermissions.Read, assignment.FindPermissions(operatorRole));
			Assert.True(assignment.Contains(observerRole));
			Assert.Equal(UAPermissions.None, assignment.FindPermissions(observerRole));
		}

		[Fact]
		public void AServiceExceptionSurvivesBinarySerialization()
		{
			var exception = new UAServiceException("The server is not reachable.");

			var copy = SerializationUtilities.CloneBinary(exception);

			Assert.Equal(exception.Message, copy.Message);
			Assert.Equal(exception.Source, copy.Source);
		}

		[Fact]
		public void AReversibleJsonLocalizedTextIsAnObjectWithLocaleAndText()
		{
			var token = new Dictionary<string, object> { ["Locale"] = "en", ["Text"] = "Pump" };

			Assert.Equal(Sign.Positive, JsonDecoderUtilities.IsScalar(token, BuiltInType.LocalizedText, false, false,
				JsonEncodingType.Reversible, false, false, new BuiltInType[0], false));
		}
	}
}
