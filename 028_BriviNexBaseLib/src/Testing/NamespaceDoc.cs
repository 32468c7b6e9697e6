namespace BriviNex.BaseLib.Testing
{
	/// <summary>
	/// <para><b>BriviNex.BaseLib.Testing namespace.</b></para>
	/// </summary>
	/// <content>
	/// <para>The namespace is a part of <b>BriviNex BaseLib.</b>,
	/// a general-purpose .NET class library.</para>
	/// </content>
	// ReSharper disable once InheritdocConsiderUsage
	// ReSharper disable once CheckNamespace
	internal class NamespaceDoc
	{
	}
}
