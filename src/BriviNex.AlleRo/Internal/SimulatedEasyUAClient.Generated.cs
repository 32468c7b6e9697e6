/*
 * Provides two ready-made SimulatedEasyUAClient factories. Empty is a default-constructed client,
 * and Sample is filled with five discovery elements and five variable node elements in one
 * namespace. Each property read builds a new client, so callers never share one instance or each
 * other's changes. Every Sample discovery URI uses the text {discoveryHost} as its host, and
 * DiscoverLocalApplications swaps in the query's DiscoveryHost for that text. The namespace URI
 * set here is what BrowseMultiple compares each browsed node's namespace against.
 */
namespace BriviNex.EasyOpc.UA.Internal;

public partial class SimulatedEasyUAClient
{
	[JetBrains.Annotations.NotNull]
	public static SimulatedEasyUAClient Empty
	{
		get
		{
			// The new client keeps its field initializers: empty discovery and node collections
			// and an empty namespace URI string.
			return new SimulatedEasyUAClient();
		}
	}

	[JetBrains.Annotations.NotNull]
	public static SimulatedEasyUAClient Sample
	{
		get
		{
			var discoveryElements = new BriviNex.EasyOpc.UA.Discovery.UADiscoveryElementCollection();
			// The loop runs for i = 1 to 5, and i also serves as the URI port. For i = 3 the
			// element gets scheme opc.tcp, port 3, application name "Simulated Application 3", and
			// product and application URIs ending in 3. The ?? "" only guards the string result.
			for (var i = 1; i <= 5; i++)
			{
				discoveryElements.Add(new BriviNex.EasyOpc.UA.Discovery.UADiscoveryElement(
					discoveryUriString: new System.UriBuilder("opc.tcp", "{discoveryHost}", i).ToString() ?? "",
					applicationName: string.Format(System.Globalization.CultureInfo.InvariantCulture, "Simulated Application {0}", i),
					productUriString: string.Format(System.Globalization.CultureInfo.InvariantCulture, "http://simulated.example/SimulatedProduct{0}", i),
					applicationUriString: string.Format(System.Globalization.CultureInfo.InvariantCulture, "http://simulated.example/SimulatedApplication{0}", i)
				));
			}

			// The five node elements differ only in numeric id (1 to 5), browse name and display
			// name. All are Variables with the same type definition, in the namespace assigned to
			// _namespaceUriString below.
			var nodeElements = new BriviNex.EasyOpc.UA.AddressSpace.UANodeElementCollection();
			nodeElements.Add(new BriviNex.EasyOpc.UA.AddressSpace.UANodeElement(
				nodeId: (BriviNex.EasyOpc.UA.AddressSpace.UANodeId)"nsu=http://simulated.example/SimulatedNamespace1;i=1",
				nodeClass: BriviNex.EasyOpc.UA.AddressSpace.UANodeClass.Variable,
				browseName: (BriviNex.EasyOpc.UA.AddressSpace.UAQualifiedName)"nsu=http://simulated.example/SimulatedNamespace1;s=SimulatedVariable1",
				displayName: "Simulated Variable 1",
				typeDefinition: (BriviNex.EasyOpc.UA.AddressSpace.UANodeId)"nsu=http://simulated.example/SimulatedNamespace1;s=SimulatedTypeDefinition1"
			));
			nodeElements.Add(new BriviNex.EasyOpc.UA.AddressSpace.UANodeElement(
				nodeId: (BriviNex.EasyOpc.UA.AddressSpace.UANodeId)"nsu=http://simulated.example/SimulatedNamespace1;i=2",
				nodeClass: BriviNex.EasyOpc.UA.AddressSpace.UANodeClass.Variable,
				browseName: (BriviNex.EasyOpc.UA.AddressSpace.UAQualifiedName)"nsu=http://simulated.example/SimulatedNamespace1;s=SimulatedVariable2",
				displayName: "Simulated Variable 2",
				typeDefinition: (BriviNex.EasyOpc.UA.AddressSpace.UANodeId)"nsu=http://simulated.example/SimulatedNamespace1;s=SimulatedTypeDefinition1"
			));
			nodeElements.Add(new BriviNex.EasyOpc.UA.AddressSpace.UANodeElement(
				nodeId: (BriviNex.EasyOpc.UA.AddressSpace.UANodeId)"nsu=http://simulated.example/SimulatedNamespace1;i=3",
				nodeClass: BriviNex.EasyOpc.UA.AddressSpace.UANodeClass.Variable,
				browseName: (BriviNex.EasyOpc.UA.AddressSpace.UAQualifiedName)"nsu=http://simulated.example/SimulatedNamespace1;s=SimulatedVariable3",
				displayName: "Simulated Variable 3",
				typeDefinition: (BriviNex.EasyOpc.UA.AddressSpace.UANodeId)"nsu=http://simulated.example/SimulatedNamespace1;s=SimulatedTypeDefinition1"
			));
			nodeElements.Add(new BriviNex.EasyOpc.UA.AddressSpace.UANodeElement(
				nodeId: (BriviNex.EasyOpc.UA.AddressSpace.UANodeId)"nsu=http://simulated.example/SimulatedNamespace1;i=4",
				nodeClass: BriviNex.EasyOpc.UA.AddressSpace.UANodeClass.Variable,
				browseName: (BriviNex.EasyOpc.UA.AddressSpace.UAQualifiedName)"nsu=http://simulated.example/SimulatedNamespace1;s=SimulatedVariable4",
				displayName: "Simulated Variable 4",
				typeDefinition: (BriviNex.EasyOpc.UA.AddressSpace.UANodeId)"nsu=http://simulated.example/SimulatedNamespace1;s=SimulatedTypeDefinition1"
			));
			nodeElements.Add(new BriviNex.EasyOpc.UA.AddressSpace.UANodeElement(
				nodeId: (BriviNex.EasyOpc.UA.AddressSpace.UANodeId)"nsu=http://simulated.example/SimulatedNamespace1;i=5",
				nodeClass: BriviNex.EasyOpc.UA.AddressSpace.UANodeClass.Variable,
				browseName: (BriviNex.EasyOpc.UA.AddressSpace.UAQualifiedName)"nsu=http://simulated.example/SimulatedNamespace1;s=SimulatedVariable5",
				displayName: "Simulated Variable 5",
				typeDefinition: (BriviNex.EasyOpc.UA.AddressSpace.UANodeId)"nsu=http://simulated.example/SimulatedNamespace1;s=SimulatedTypeDefinition1"
			));

			// An object initializer can set these private fields because this code is part of the
			// class itself. BrowseMultiple returns _nodeElements when a browsed node's namespace
			// URI differs from _namespaceUriString, and an empty collection when the two match.
			var instance = new SimulatedEasyUAClient
			{
				_discoveryElements = discoveryElements,
				_namespaceUriString = "http://simulated.example/SimulatedNamespace1",
				_nodeElements = nodeElements,
			};
			return instance;
		}
	}
}
