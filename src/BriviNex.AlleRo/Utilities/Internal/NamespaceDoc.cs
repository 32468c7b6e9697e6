namespace BriviNex.EasyOpc.UA.Utilities.Internal
{
/// <summary>
/// Namespace BriviNex.EasyOpc.UA.Utilities.Internal
/// </summary>
/// <remarks>
/// This namespace contains various SDK utility methods (and Application utility methods), which
/// are subject to change without notice.
/// </remarks>
[System.Diagnostics.CodeAnalysis.SuppressMessage(
    "ReSharper", "ClassNeverInstantiated.Local", Justification = "MsgDoc")]
internal class NamespaceDoc
{
    // Only information-carrying type, not meant to be instantiated.
}
}
