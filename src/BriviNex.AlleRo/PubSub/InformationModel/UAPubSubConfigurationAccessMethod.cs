/*
 * Defines the three ways to get the PubSub configuration from an OPC UA server: reading and
 * browsing its objects, loading a dedicated file node, or preferring that file node and falling
 * back to browsing.
 */
using System;
using System.ComponentModel;
using System.Runtime.InteropServices;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.ComponentModel.Internal;

namespace BriviNex.EasyOpc.UA.PubSub.InformationModel
{
#pragma warning disable 1591 // Missing XML comment

/// <summary>
/// Exposed to COM under a fixed Guid, so the values 0, 1 and 2 are part of that interface.
/// </summary>
[ComVisible(true)]
[Description("Selects how will be the PubSub configuration (in the OPC UA server) accessed.")]
[Designable(true)]
[DisplayName2("OPC UA PubSub Configuration Access Method")]
[Guid("E2AF7DBC-B3C1-432F-9FD8-A695C3EF02F9")]
public enum UAPubSubConfigurationAccessMethod
{
	[Description("The PubSub configuration will be accessed only by reading and browsing the objects in the OPC UA server.")]
	[DisplayName2("Object Access Only")]
	ObjectAccessOnly = 0,

	[Description("The PubSub configuration will be only loaded from the dedicated file node in the OPC UA server. Operations will fail if the node is not provided by the server.")]
	[DisplayName2("Load From File Node Only")]
	LoadFromFileNodeOnly = 1,

	/// <summary>
	/// Unlike LoadFromFileNodeOnly, a server without the file node does not fail here; access falls
	/// back to objects.
	/// </summary>
	[Description("If a dedicated file node with the PubSub configuration is provided by the OPC UA server, it will be loaded from the file node. Otherwise, the configuration will be accessed by reading and browsing the objects in the server.")]
	[DisplayName2("Prefer Load From File Node")]
	PreferLoadFromFileNode = 2,
}

#pragma warning restore 1591 // Missing XML comment

}
