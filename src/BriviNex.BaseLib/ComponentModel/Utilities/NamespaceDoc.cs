using System.Runtime.CompilerServices;

// Note: This file needs to stay for Sandcastle Help File Builder.


namespace BriviNex.BaseLib.ComponentModel.Utilities;

/// <summary>
/// An empty type kept only so the help builder has a place for namespace documentation.
/// </summary>
internal class NamespaceDoc
{
}
