// The members of the OPC UA application browse node that the connectivities set while browsing (server capabilities and
// availability).
using System.Collections.Generic;
using JetBrains.Annotations;

namespace BriviNex.EasyOpc.UA.Browsing;

public abstract partial class UAApplicationBrowseNode
{
	/// <summary>The capabilities the server announces (such as "GDS", "PUB"), when known.</summary>
	[CanBeNull, ItemNotNull]
	public HashSet<string> ServerCapabilitySet { get; set; }

	/// <summary>Whether the application is shown as unavailable (see <see cref="UnavailabilityReason"/>).</summary>
	public bool ShowAsUnavailable { get; set; }

	/// <summary>Why the application is shown as unavailable.</summary>
	[CanBeNull]
	public string UnavailabilityReason { get; set; }
}
