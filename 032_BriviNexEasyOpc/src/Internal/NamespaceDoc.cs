namespace BriviNex.EasyOpc.Internal
{
	#region Namespace Documentation

	/// <summary>
	/// The internal namespace.
	/// </summary>
	/// <remarks>
	/// The namespace contains classes and interfaces internal to EasyOPC API, and is for the use
	/// of EasyOPC only.
	/// </remarks>
	internal class NamespaceDoc
	{
		/// <summary>
		/// The class only carries the namespace documentation and has no state or behavior.
		/// </summary>
		public NamespaceDoc()
		{
		}
	}
	#endregion
} // namespace
