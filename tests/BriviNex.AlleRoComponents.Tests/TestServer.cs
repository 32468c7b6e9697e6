using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Opc.Ua;
using Opc.Ua.Server;

namespace BriviNex.AlleRoComponents.Tests
{
	/// <summary>
	/// An OPC UA server on the Opc.Ua stand-in, listening in this process under its endpoint URL (no socket), with a
	/// folder of variables, a method and an event source for the client jobs to work on.
	/// </summary>
	internal sealed class TestServer : StandardServer
	{
		public const string NamespaceUri = "http://brivinex.com/AlleRoComponents/Tests/";

		private TestServer() { }

		public string EndpointUrl { get; private set; }

		public TestNodeManager NodeManager { get; private set; }

		/// <summary>The node id string (expanded, with the namespace URI) of a node in the test namespace.</summary>
		public static string NodeIdString(string identifier) => "nsu=" + NamespaceUri + ";s=" + identifier;

		/// <summary>Starts a server; a secure one offers only a signed and encrypted endpoint, with its own self-signed certificate.</summary>
		public static TestServer Start(int port, bool secure = false)
		{
			var configuration = new ApplicationConfiguration
			{
				ApplicationName = "BriviNex AlleRoComponents Test Server",
				ApplicationUri = "urn:localhost:BriviNex:AlleRoComponents:TestServer",
				ApplicationType = ApplicationType.Server,
				ServerConfiguration = new ServerConfiguration
				{
					BaseAddresses = new StringCollection { $"opc.tcp://localhost:{port}/BriviNex/Tests" },
				},
			};
			if (secure)
			{
				configuration.SecurityConfiguration.ApplicationCertificate = new CertificateIdentifier(CertificateFactory.CreateCertificate(
					configuration.ApplicationUri, configuration.ApplicationName, "CN=" + configuration.ApplicationName, new[] { "localhost" }).CreateForRSA());
				configuration.ServerConfiguration.SecurityPolicies = new ServerSecurityPolicyCollection
				{
					new ServerSecurityPolicy { SecurityMode = MessageSecurityMode.SignAndEncrypt, SecurityPolicyUri = SecurityPolicies.Basic256Sha256 },
				};
			}
			var server = new TestServer { EndpointUrl = $"opc.tcp://localhost:{port}/BriviNex/Tests" };
			server.AddNodeManager(new Factory(server));
			server.Start(configuration);
			return server;
		}

		private sealed class Factory : INodeManagerFactory
		{
			private readonly TestServer _server;

			public Factory(TestServer server) => _server = server;

			public StringCollection NamespacesUris => new StringCollection { NamespaceUri };

			public INodeManager Create(IServerInternal server, ApplicationConfiguration configuration)
				=> _server.NodeManager = new TestNodeManager(server, configuration);
		}
	}

	/// <summary>The address space of the test server.</summary>
	internal sealed class TestNodeManager : CustomNodeManager2
	{
		public TestNodeManager(IServerInternal server, ApplicationConfiguration configuration)
			: base(server, configuration, TestServer.NamespaceUri)
		{
		}

		public FolderState Folder { get; private set; }

		public BaseDataVariableState Value { get; private set; }

		public BaseDataVariableState Text { get; private set; }

		public override void CreateAddressSpace(IDictionary<NodeId, IList<IReference>> externalReferences)
		{
			lock (Lock)
			{
				Folder = new FolderState(null)
				{
					NodeId = new NodeId("Data", NamespaceIndex), BrowseName = new QualifiedName("Data", NamespaceIndex),
					DisplayName = new LocalizedText("Data"), EventNotifier = EventNotifiers.SubscribeToEvents,
				};
				Folder.AddReference(ReferenceTypeIds.Organizes, true, ObjectIds.ObjectsFolder);
				AddExternalReference(ObjectIds.ObjectsFolder, ReferenceTypeIds.Organizes, false, Folder.NodeId, externalReferences);

				Value = Variable("Value", DataTypeIds.Int32, 42);
				Text = Variable("Text", DataTypeIds.String, "Hello");

				MethodStates.Add(Folder, "Add", null, new[] { MethodStates.Argument("a", DataTypeIds.Int32), MethodStates.Argument("b", DataTypeIds.Int32) },
					new[] { MethodStates.Argument("sum", DataTypeIds.Int32) }, (inputs, outputs) =>
					{
						outputs[0] = (int)inputs[0] + (int)inputs[1];
						return ServiceResult.Good;
					}, new NodeId("Add", NamespaceIndex));

				AddPredefinedNode(SystemContext, Folder);
			}
		}

		/// <summary>Sets the value of a variable, as a device would change it.</summary>
		public void SetValue(BaseDataVariableState variable, object value)
		{
			lock (Lock)
			{
				variable.Value = value;
				variable.Timestamp = DateTime.UtcNow;
				variable.ClearChangeMasks(SystemContext, false);
			}
		}

		/// <summary>Reports an event whose source is the data folder; it reaches the event subscriptions of the Server object.</summary>
		public void ReportEvent(string message, ushort severity)
		{
			var e = new BaseEventState(null);
			e.Initialize(SystemContext, Folder, (EventSeverity)severity, new LocalizedText(message));
			Server.ReportEvent(SystemContext, e);
		}

		private BaseDataVariableState Variable(string name, NodeId dataType, object value)
		{
			var variable = new BaseDataVariableState(Folder)
			{
				NodeId = new NodeId(name, NamespaceIndex), BrowseName = new QualifiedName(name, NamespaceIndex),
				DisplayName = new LocalizedText(name), DataType = dataType, ValueRank = ValueRanks.Scalar,
				AccessLevel = AccessLevels.CurrentReadOrWrite, UserAccessLevel = AccessLevels.CurrentReadOrWrite,
				ReferenceTypeId = ReferenceTypeIds.Organizes, Value = value, StatusCode = StatusCodes.Good, Timestamp = DateTime.UtcNow,
			};
			Folder.AddChild(variable);
			return variable;
		}
	}
}
