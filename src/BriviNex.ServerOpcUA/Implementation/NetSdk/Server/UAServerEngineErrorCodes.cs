namespace BriviNex.EasyOpc.UA.Implementation.NetSdk.Server
{
	/// <summary>
	/// Error codes reserved for the methods of this component.
	/// </summary>
	internal static class UAServerEngineErrorCodes
	{
		// Specialized node ID values
		public const int CannotResolveServerNodeId = 1801;
		/// <summary>
		/// These codes sit next to each other in the 1800 range; a new node ID resolution error
		/// should take the next free number in that range.
		/// </summary>
		public const int CannotResolveDataTypeId = 1802;
	}
}
