using JetBrains.Annotations;


namespace BriviNex.BaseLib.Text.Implementation;

/// <summary>
/// Internal implementation details of the BriviNex.BaseLib.Text namespace.
/// </summary>
internal class NamespaceDoc;
