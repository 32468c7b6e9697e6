namespace BriviNex.BaseLib.Forms.Browsing.Specialized.Internal
{
	/// <summary>
	/// The <see cref="NamespaceDoc"/> class exists only to provide namespace-level documentation.
	/// </summary>
	/// <remarks>
	/// <para>
	/// The class of the same name as the containing namespace is conventionally used for providing namespace-level documentation,
	/// including the namespace summary (shown in object browser) and an overview (shown when remarks section are expanded).
	/// </para>
	/// </remarks>
	/// <example>
	/// See the individual members of this namespace for examples of their use.
	/// </example>
	internal class NamespaceDoc
	{
	}
}
