using System.Diagnostics.CodeAnalysis;

namespace BriviNex.EasyOpc.UA.ComplexEventProcessing;

/// <summary>
/// Accommodates namespace documentation.
/// </summary>
[SuppressMessage("Maintainability", "CA1507:Use nameof to express symbol names", Justification = "<Pending>")]
internal class NamespaceDoc;
