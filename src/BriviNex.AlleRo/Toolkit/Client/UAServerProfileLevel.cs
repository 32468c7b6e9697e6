namespace BriviNex.EasyOpc.UA.Toolkit.Client;

/// <summary>
/// The level of the OPC UA server profile that a server declares, in the order of increasing capabilities.
/// </summary>
internal enum UAServerProfileLevel
{
	/// <summary>No (known) server profile.</summary>
	None = 0,

	/// <summary>The Nano Embedded Device Server profile.</summary>
	NanoEmbeddedDevice = 1,

	/// <summary>The Micro Embedded Device Server profile.</summary>
	MicroEmbeddedDevice = 2,

	/// <summary>The Embedded UA Server profile.</summary>
	EmbeddedUA = 3,

	/// <summary>The Standard UA Server profile.</summary>
	StandardUA = 4,
}
