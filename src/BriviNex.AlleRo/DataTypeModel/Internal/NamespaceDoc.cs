using System.Diagnostics.CodeAnalysis;

namespace BriviNex.EasyOpc.UA.DataTypeModel.Internal;

/// <summary>
/// Accommodates namespace documentation.
/// </summary>
[SuppressMessage("Maintainability", "CA1507:Use nameof to express symbol names", Justification = "<Pending>")]
internal class NamespaceDoc;
