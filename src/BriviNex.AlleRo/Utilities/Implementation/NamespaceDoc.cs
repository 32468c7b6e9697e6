using BriviNex.BaseLib.Annotations;

// ReSharper disable once CheckNamespace
namespace BriviNex.EasyOpc.UA.Utilities.Implementation;

/// <summary>
/// Empty class that only carries the namespace-level attribute.
/// </summary>
[InternalOnlyNamespace]
internal class NamespaceDoc;
