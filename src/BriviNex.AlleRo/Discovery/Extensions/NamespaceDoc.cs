namespace BriviNex.EasyOpc.UA.Discovery.Extensions
{
	#region NamespaceDoc class declaration
	//------------------------------------------------------------------

	/// <summary>
	/// Extension classes for OPC UA discovery.
	/// </summary>
	/// <remarks>
    /// You may need to reference this namespace explicitly in order to make use of the extension methods
	/// declared in the classes belonging here.
    /// </remarks>
	internal class NamespaceDoc
	{
	}

	//------------------------------------------------------------------
	#endregion
}
