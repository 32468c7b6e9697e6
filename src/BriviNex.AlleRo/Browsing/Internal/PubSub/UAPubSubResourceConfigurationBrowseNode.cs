// A PubSub configuration kept in a resource (a .uabinary file or URL), as a browse node from which the PubSub configuration
// is browsed.
using System;
using System.Runtime.InteropServices;
using JetBrains.Annotations;
using BriviNex.BaseLib;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Facets;
using BriviNex.BaseLib.Media;
using BriviNex.BaseLib.OperationModel.Generic;
using BriviNex.EasyOpc.UA.PubSub;
using BriviNex.EasyOpc.UA.PubSub.Configuration;
using BriviNex.EasyOpc.UA.PubSub.Configuration.Internal;

namespace BriviNex.EasyOpc.UA.Browsing.Internal.PubSub;

/// <summary>
/// A PubSub configuration in "UABinary" format, loaded from a resource.
/// </summary>
[ComVisible(false)]
[Facet(
	"BriviNex.EasyOpc.UA.Forms.Browsing.PubSub.Internal.UAPubSubResourceConfigurationBrowseNodeContent, BriviNex.EasyOpcForms, Version=5.84.374.1, Culture=neutral, PublicKeyToken=6faddca41dacb409",
	typeof(IContent), "{A1DB0591-3E22-43A2-A072-2B76C04BE0C0}")]
public class UAPubSubResourceConfigurationBrowseNode : IUAPubSubConfigurationBrowseNode
{
	public UAPubSubResourceConfigurationBrowseNode([NotNull] string urlString)
		: this(new ResourceDescriptor(Always.PassThroughNonNull(urlString, nameof(urlString))))
	{
	}

	public UAPubSubResourceConfigurationBrowseNode([NotNull] ResourceDescriptor resourceDescriptor)
	{
		ResourceDescriptor = Always.PassThroughNonNull(resourceDescriptor, nameof(resourceDescriptor));
	}

	/// <summary>The resource that holds the configuration.</summary>
	[NotNull]
	public ResourceDescriptor ResourceDescriptor { get; }

	/// <summary>The subscribers resolve the publisher from the same resource.</summary>
	public UAPubSubResolverDescriptor PubSubResolverDescriptor => new(ResourceDescriptor);

	/// <summary>Loads the configuration from the resource (a failure is in the result).</summary>
	public ValueResult<IUAReadOnlyPubSubConfiguration> GetPubSubConfiguration() =>
		UAPubSubMemoryConfiguration.UAEncodedReadOnlyLoader.FromResource(ResourceDescriptor);

	public override bool Equals([CanBeNull] object obj) =>
		obj is UAPubSubResourceConfigurationBrowseNode other && obj.GetType() == GetType() && Equals(ResourceDescriptor, other.ResourceDescriptor);

	public override int GetHashCode() => ResourceDescriptor.GetHashCode();

	public override string ToString() => ResourceDescriptor.ToString();
}
