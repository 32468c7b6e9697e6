namespace BriviNex.EasyOpc.LiveMapping
{
	/// <summary>
	/// Contains components that support <b>live mapping</b>, a framework for automatic, rule-based synchronization
	/// of a .NET collection with the source live data.
	/// </summary>
	[System.Runtime.CompilerServices.CompilerGenerated]
	internal class NamespaceDoc { }
}
