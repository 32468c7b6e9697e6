namespace BriviNex.BaseLib.Communication.ComTypes;

/// <summary>
/// Contains the <see cref="BriviNex.BaseLib.Communication.ComTypes"/> namespace.
/// </summary>
/// <remarks>
/// <preliminary/>
/// </remarks>
/// <threadsafety static="true" instance="true"/>
internal class NamespaceDoc
{
}
