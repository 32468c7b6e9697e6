namespace BriviNex.BaseLib.Utilities
{
	/// <summary>
	/// Contains classes that have utility-like nature, providing variety of functions commonly needed
	/// in the course of programming for general or more specific purposes.
	/// </summary>
	/// <remarks>
	/// <para>The functions are non-randomly scattered around several <c>*Utilities</c> classes in this and other namespaces.
	/// Application developers should not need to directly use classes from this namespace.</para>
	/// </remarks>
	class NamespaceDoc
	{
	}
}
