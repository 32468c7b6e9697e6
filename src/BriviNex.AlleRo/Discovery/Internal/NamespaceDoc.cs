namespace BriviNex.EasyOpc.UA.Discovery.Internal
{
	/// <summary>
	/// Internal classes of EasyOPC UA discovery library.
	/// </summary>
	/// <remarks>
	/// You should not need to reference this namespace explicitly.
	/// </remarks>
	class NamespaceDoc
	{
	}
}
