using System;
using System.Collections.Generic;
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

		public TestFile File { get; private set; }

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
				AddExternalReference(externalReferences, ObjectIds.ObjectsFolder, ReferenceTypeIds.Organizes, Folder.NodeId);

				Value = Variable("Value", DataTypeIds.Int32, 42);
				Text = Variable("Text", DataTypeIds.String, "Hello");

				var add = new MethodState(Folder)
				{
					NodeId = new NodeId("Add", NamespaceIndex), BrowseName = new QualifiedName("Add", NamespaceIndex),
					DisplayName = new LocalizedText("Add"), ReferenceTypeId = ReferenceTypeIds.HasComponent,
				};
				add.OnCallMethod = (context, method, inputs, outputs) =>
				{
					outputs[0] = (int)inputs[0] + (int)inputs[1];
					return ServiceResult.Good;
				};
				add.InputArguments = Arguments(add, BrowseNames.InputArguments, new Argument { Name = "a", DataType = DataTypeIds.Int32, ValueRank = ValueRanks.Scalar },
					new Argument { Name = "b", DataType = DataTypeIds.Int32, ValueRank = ValueRanks.Scalar });
				add.OutputArguments = Arguments(add, BrowseNames.OutputArguments, new Argument { Name = "sum", DataType = DataTypeIds.Int32, ValueRank = ValueRanks.Scalar });
				Folder.AddChild(add);

				File = new TestFile(Folder, NamespaceIndex, "Notes");
				Folder.AddChild(File);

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

		private static PropertyState<Argument[]> Arguments(MethodState method, string browseName, params Argument[] arguments)
			=> new PropertyState<Argument[]>(method)
			{
				NodeId = new NodeId(method.BrowseName.Name + "." + browseName, method.NodeId.NamespaceIndex),
				BrowseName = new QualifiedName(browseName), DisplayName = new LocalizedText(browseName),
				DataType = new NodeId(296u) /* Argument */, ValueRank = ValueRanks.OneDimension, Value = arguments,
			};

		private static void AddExternalReference(IDictionary<NodeId, IList<IReference>> externalReferences, NodeId sourceId, NodeId referenceTypeId, NodeId targetId)
		{
			if (!externalReferences.TryGetValue(sourceId, out IList<IReference> references))
				externalReferences[sourceId] = references = new List<IReference>();
			references.Add(new NodeStateReference(referenceTypeId, false, targetId));
		}
	}

	/// <summary>
	/// An object of the standard FileType: its contents in memory, and the Open, Read, Write, GetPosition,
	/// SetPosition and Close methods, each naming the FileType method it is (its method declaration).
	/// </summary>
	internal sealed class TestFile : BaseObjectState
	{
		private readonly Dictionary<uint, int> _positions = new Dictionary<uint, int>();
		private uint _lastHandle;

		public TestFile(NodeState parent, ushort namespaceIndex, string name) : base(parent)
		{
			NodeId = new NodeId(name, namespaceIndex);
			BrowseName = new QualifiedName(name, namespaceIndex);
			DisplayName = new LocalizedText(name);
			TypeDefinitionId = new NodeId(11575u); // FileType
			ReferenceTypeId = ReferenceTypeIds.HasComponent;
			Size = Property<ulong>("Size", 0ul);
			Property("Writable", true);
			Property("UserWritable", true);
			OpenCount = Property<ushort>("OpenCount", 0);
			Method("Open", 11580u, Arguments(("Mode", DataTypeIds.Byte)), Arguments(("FileHandle", DataTypeIds.UInt32)), (inputs, outputs) =>
			{
				_positions[++_lastHandle] = 0;
				OpenCount.Value = (ushort)_positions.Count;
				outputs[0] = _lastHandle;
			});
			Method("Close", 11583u, Arguments(("FileHandle", DataTypeIds.UInt32)), Arguments(), (inputs, outputs) =>
			{
				_positions.Remove((uint)inputs[0]);
				OpenCount.Value = (ushort)_positions.Count;
			});
			Method("Read", 11585u, Arguments(("FileHandle", DataTypeIds.UInt32), ("Length", DataTypeIds.Int32)), Arguments(("Data", DataTypeIds.ByteString)), (inputs, outputs) =>
			{
				uint handle = (uint)inputs[0];
				int position = _positions[handle], length = Math.Min((int)inputs[1], Contents.Length - position);
				byte[] data = new byte[length];
				Array.Copy(Contents, position, data, 0, length);
				_positions[handle] = position + length;
				outputs[0] = data;
			});
			Method("Write", 11588u, Arguments(("FileHandle", DataTypeIds.UInt32), ("Data", DataTypeIds.ByteString)), Arguments(), (inputs, outputs) =>
			{
				uint handle = (uint)inputs[0];
				byte[] data = (byte[])inputs[1];
				int position = _positions[handle];
				byte[] contents = new byte[Math.Max(Contents.Length, position + data.Length)];
				Array.Copy(Contents, contents, Contents.Length);
				Array.Copy(data, 0, contents, position, data.Length);
				Contents = contents;
				_positions[handle] = position + data.Length;
			});
			Method("GetPosition", 11590u, Arguments(("FileHandle", DataTypeIds.UInt32)), Arguments(("Position", DataTypeIds.UInt64)), (inputs, outputs) => outputs[0] = (ulong)_positions[(uint)inputs[0]]);
			Method("SetPosition", 11593u, Arguments(("FileHandle", DataTypeIds.UInt32), ("Position", DataTypeIds.UInt64)), Arguments(), (inputs, outputs) => _positions[(uint)inputs[0]] = (int)(ulong)inputs[1]);
		}

		public byte[] Contents
		{
			get => _contents;
			set
			{
				_contents = value;
				Size.Value = (ulong)value.Length;
			}
		}

		private byte[] _contents = new byte[0];

		public PropertyState<ulong> Size { get; }

		public PropertyState<ushort> OpenCount { get; }

		private PropertyState<T> Property<T>(string name, T value)
		{
			var property = new PropertyState<T>(this)
			{
				NodeId = new NodeId(BrowseName.Name + "." + name, NodeId.NamespaceIndex), BrowseName = new QualifiedName(name),
				DisplayName = new LocalizedText(name), Value = value,
			};
			AddChild(property);
			return property;
		}

		private static Argument[] Arguments(params (string Name, NodeId DataType)[] arguments)
		{
			var result = new Argument[arguments.Length];
			for (int i = 0; i < arguments.Length; i++)
				result[i] = new Argument { Name = arguments[i].Name, DataType = arguments[i].DataType, ValueRank = ValueRanks.Scalar };
			return result;
		}

		private void Method(string name, uint declarationId, Argument[] inputArguments, Argument[] outputArguments, Action<IList<object>, IList<object>> body)
		{
			var method = new MethodState(this)
			{
				NodeId = new NodeId(BrowseName.Name + "." + name, NodeId.NamespaceIndex), BrowseName = new QualifiedName(name),
				DisplayName = new LocalizedText(name), MethodDeclarationId = new NodeId(declarationId), ReferenceTypeId = ReferenceTypeIds.HasComponent,
			};
			method.InputArguments = new PropertyState<Argument[]>(method) { NodeId = new NodeId(method.NodeId.Identifier + ".InputArguments", NodeId.NamespaceIndex),
				BrowseName = new QualifiedName(BrowseNames.InputArguments), DisplayName = new LocalizedText(BrowseNames.InputArguments), Value = inputArguments };
			method.OutputArguments = new PropertyState<Argument[]>(method) { NodeId = new NodeId(method.NodeId.Identifier + ".OutputArguments", NodeId.NamespaceIndex),
				BrowseName = new QualifiedName(BrowseNames.OutputArguments), DisplayName = new LocalizedText(BrowseNames.OutputArguments), Value = outputArguments };
			method.OnCallMethod = (context, m, inputs, outputs) =>
			{
				body(inputs, outputs);
				return ServiceResult.Good;
			};
			AddChild(method);
		}
	}
}
