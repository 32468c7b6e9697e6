using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Opc.Ua;
using Opc.Ua.Gds;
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

		/// <summary>The namespace of the Global Discovery Server information model.</summary>
		public const string GdsNamespaceUri = "http://opcfoundation.org/UA/GDS/";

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

			public StringCollection NamespacesUris => new StringCollection { NamespaceUri, GdsNamespaceUri };

			public INodeManager Create(IServerInternal server, ApplicationConfiguration configuration)
				=> _server.NodeManager = new TestNodeManager(server, configuration);
		}
	}

	/// <summary>The address space of the test server.</summary>
	internal sealed class TestNodeManager : CustomNodeManager2
	{
		public TestNodeManager(IServerInternal server, ApplicationConfiguration configuration)
			: base(server, configuration, TestServer.NamespaceUri, TestServer.GdsNamespaceUri)
		{
		}

		public FolderState Folder { get; private set; }

		public BaseDataVariableState Value { get; private set; }

		public BaseDataVariableState Text { get; private set; }

		public TestFile File { get; private set; }

		public TestDirectory Directory { get; private set; }

		public override bool IsNodeIdInNamespace(NodeId nodeId) => nodeId != null && NamespaceIndexes.Contains(nodeId.NamespaceIndex);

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

				TestMethods.Add(Folder, new NodeId("Add", NamespaceIndex), null, "Add",
					TestMethods.Arguments(("a", DataTypeIds.Int32), ("b", DataTypeIds.Int32)), TestMethods.Arguments(("sum", DataTypeIds.Int32)),
					(inputs, outputs) => outputs[0] = (int)inputs[0] + (int)inputs[1]);

				File = new TestFile(Folder, NamespaceIndex, "Notes");
				Folder.AddChild(File);

				AddPredefinedNode(SystemContext, Folder);

				Directory = new TestDirectory(NamespaceIndexes[1]);
				Directory.AddReference(ReferenceTypeIds.Organizes, true, ObjectIds.ObjectsFolder);
				AddExternalReference(externalReferences, ObjectIds.ObjectsFolder, ReferenceTypeIds.Organizes, Directory.NodeId);
				AddPredefinedNode(SystemContext, Directory);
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
			TestMethods.Add(this, "Open", 11580u, TestMethods.Arguments(("Mode", DataTypeIds.Byte)), TestMethods.Arguments(("FileHandle", DataTypeIds.UInt32)), (inputs, outputs) =>
			{
				_positions[++_lastHandle] = 0;
				OpenCount.Value = (ushort)_positions.Count;
				outputs[0] = _lastHandle;
			});
			TestMethods.Add(this, "Close", 11583u, TestMethods.Arguments(("FileHandle", DataTypeIds.UInt32)), TestMethods.Arguments(), (inputs, outputs) =>
			{
				_positions.Remove((uint)inputs[0]);
				OpenCount.Value = (ushort)_positions.Count;
			});
			TestMethods.Add(this, "Read", 11585u, TestMethods.Arguments(("FileHandle", DataTypeIds.UInt32), ("Length", DataTypeIds.Int32)), TestMethods.Arguments(("Data", DataTypeIds.ByteString)), (inputs, outputs) =>
			{
				uint handle = (uint)inputs[0];
				int position = _positions[handle], length = Math.Min((int)inputs[1], Contents.Length - position);
				byte[] data = new byte[length];
				Array.Copy(Contents, position, data, 0, length);
				_positions[handle] = position + length;
				outputs[0] = data;
			});
			TestMethods.Add(this, "Write", 11588u, TestMethods.Arguments(("FileHandle", DataTypeIds.UInt32), ("Data", DataTypeIds.ByteString)), TestMethods.Arguments(), (inputs, outputs) =>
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
			TestMethods.Add(this, "GetPosition", 11590u, TestMethods.Arguments(("FileHandle", DataTypeIds.UInt32)), TestMethods.Arguments(("Position", DataTypeIds.UInt64)), (inputs, outputs) => outputs[0] = (ulong)_positions[(uint)inputs[0]]);
			TestMethods.Add(this, "SetPosition", 11593u, TestMethods.Arguments(("FileHandle", DataTypeIds.UInt32), ("Position", DataTypeIds.UInt64)), TestMethods.Arguments(), (inputs, outputs) => _positions[(uint)inputs[0]] = (int)(ulong)inputs[1]);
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
	}

	/// <summary>
	/// The Directory object of a Global Discovery Server (its NodeIds are those of the GDS information model): the
	/// applications registered with it, and the certificate status it reports for them.
	/// </summary>
	internal sealed class TestDirectory : FolderState
	{
		private readonly ushort _namespaceIndex;

		public TestDirectory(ushort namespaceIndex) : base(null)
		{
			_namespaceIndex = namespaceIndex;
			NodeId = new NodeId(141u, namespaceIndex);
			BrowseName = new QualifiedName("Directory", namespaceIndex);
			DisplayName = new LocalizedText("Directory");
			// FindApplications: the instance method, called by its declaration on DirectoryType.
			TestMethods.Add(this, new NodeId(143u, namespaceIndex), new NodeId(15u, namespaceIndex), "FindApplications",
				TestMethods.Arguments(("ApplicationUri", DataTypeIds.String)), TestMethods.Arguments(("Applications", new NodeId(1u, namespaceIndex))), (inputs, outputs) =>
				outputs[0] = Applications.Where(a => a.ApplicationUri == (string)inputs[0]).Select(a => new ExtensionObject(a)).ToArray());
			TestMethods.Add(this, new NodeId(225u, namespaceIndex), null, "GetCertificateStatus",
				TestMethods.Arguments(("ApplicationId", DataTypeIds.NodeId), ("CertificateGroupId", DataTypeIds.NodeId), ("CertificateTypeId", DataTypeIds.NodeId)),
				TestMethods.Arguments(("UpdateRequired", DataTypeIds.Boolean)), (inputs, outputs) => outputs[0] = CertificateUpdateRequired.Contains((NodeId)inputs[0]));
		}

		public List<ApplicationRecordDataType> Applications { get; } = new List<ApplicationRecordDataType>();

		public HashSet<NodeId> CertificateUpdateRequired { get; } = new HashSet<NodeId>();
	}

	/// <summary>Methods of the test server's objects.</summary>
	internal static class TestMethods
	{
		public static Argument[] Arguments(params (string Name, NodeId DataType)[] arguments)
			=> arguments.Select(a => new Argument { Name = a.Name, DataType = a.DataType, ValueRank = ValueRanks.Scalar }).ToArray();

		/// <summary>Adds a method to an object; the method's NodeId is made from the object's unless given.</summary>
		public static void Add(BaseObjectState parent, string name, uint declarationId, Argument[] inputArguments, Argument[] outputArguments,
			Action<IList<object>, IList<object>> body)
			=> Add(parent, new NodeId(parent.BrowseName.Name + "." + name, parent.NodeId.NamespaceIndex), new NodeId(declarationId), name,
				inputArguments, outputArguments, body);

		public static void Add(BaseObjectState parent, NodeId nodeId, NodeId declarationId, string name, Argument[] inputArguments,
			Argument[] outputArguments, Action<IList<object>, IList<object>> body)
		{
			var method = new MethodState(parent)
			{
				NodeId = nodeId, BrowseName = new QualifiedName(name, nodeId.NamespaceIndex), DisplayName = new LocalizedText(name),
				MethodDeclarationId = declarationId, ReferenceTypeId = ReferenceTypeIds.HasComponent,
			};
			method.InputArguments = Property(method, BrowseNames.InputArguments, inputArguments);
			method.OutputArguments = Property(method, BrowseNames.OutputArguments, outputArguments);
			method.OnCallMethod = (context, m, inputs, outputs) =>
			{
				body(inputs, outputs);
				return ServiceResult.Good;
			};
			parent.AddChild(method);
		}

		private static PropertyState<Argument[]> Property(MethodState method, string browseName, Argument[] arguments)
			=> new PropertyState<Argument[]>(method)
			{
				NodeId = new NodeId(method.NodeId.Identifier + "." + browseName, method.NodeId.NamespaceIndex), BrowseName = new QualifiedName(browseName),
				DisplayName = new LocalizedText(browseName), DataType = new NodeId(296u) /* Argument */, ValueRank = ValueRanks.OneDimension, Value = arguments,
			};
	}
}
