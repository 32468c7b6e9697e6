using System.Diagnostics.CodeAnalysis;

namespace BriviNex.DotProlog.Terms.Extensions {

/// <summary>
/// Extension methods for the Prolog term types (e.g. <see cref="Term"/>).
/// </summary>
[SuppressMessage("Microsoft.Naming", "CA1716:IdentifiersShouldNotMatchKeywords", MessageId = "Namespace", Justification = "By design.")]
[SuppressMessage("Microsoft.Performance", "CA1823:AvoidUnusedPrivateFields", Justification = "By design.")]
internal class NamespaceDoc {}
}
