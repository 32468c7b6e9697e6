namespace BriviNex.BaseLib.Internal {
	#region NamespaceDoc
	/// <summary>
	/// Contains classes that are meant for use by other parts of this product,
	/// rather than by its users.
	/// </summary>
	/// <remarks>
	/// <para>
	/// Classes of this <see cref="NamespaceDoc">namespace</see> allow inter-component communication
	/// within the product.
	/// </para>
	/// </remarks>
	internal class NamespaceDoc
	{
	}
	#endregion
}
