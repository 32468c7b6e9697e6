#pragma warning disable 1591

namespace BriviNex.BaseLib.Console.Interaction
{

#region Namespace documentation

/// <summary>
/// The <b>Console.Interaction</b> namespace provides console-based implementations
/// of interfaces in the <b>Interaction</b> namespace.
/// </summary>
/// <remarks>
/// <para>
/// <b>Console.Interaction</b> builds on the core <b>Console</b> namespace,
/// which provides console-based implementations of basic I/O operations.
/// </para>
/// </remarks>
class NamespaceDoc
{
}

#endregion

}

#pragma warning restore 1591
