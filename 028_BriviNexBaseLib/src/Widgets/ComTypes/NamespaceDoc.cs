namespace BriviNex.BaseLib.Widgets.ComTypes
{
	/// <summary>
	/// <para><b>BriviNex.BaseLib.Widgets.ComTypes namespace.</b></para>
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
