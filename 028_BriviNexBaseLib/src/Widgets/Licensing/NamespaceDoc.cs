namespace BriviNex.BaseLib.Widgets.Licensing
{
	/// <summary>
	/// <para><b>BriviNex.BaseLib.Widgets.Licensing namespace.</b></para>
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
