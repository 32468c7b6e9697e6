// ReSharper disable once CheckNamespace
namespace BriviNex.EasyOpc.UA.Stack;

/// <summary>
/// Empty class that only anchors this namespace.
/// </summary>
internal class NamespaceDoc;
