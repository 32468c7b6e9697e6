namespace BriviNex.BaseLib.Forms.Navigation
{
	/// <summary>
	/// Classes for navigation within a hierarchical (<see cref="Navigables"/>) structure of nodes
	/// with Windows Forms visual support.
	/// </summary>
	/// <seealso href="0201-navigables-overview.md">Navigables Overview</seealso>
	internal class NamespaceDoc
	{
		// Intentionally left blank.
		// This class is here only to provide the namespace-level documentation, above.
	}
}
