namespace BriviNex.BaseLib.CommandLine;

/// <summary>
/// Contains the <see cref="BriviNex.BaseLib.CommandLine"/> namespace.
/// </summary>
/// <remarks>
/// <preliminary/>
/// </remarks>
/// <threadsafety static="true" instance="true"/>
internal class NamespaceDoc
{
}
