namespace BriviNex.BaseLib.IO.Specialized.Extensions
{
/// <summary>
/// Namespace <c>BriviNex.BaseLib.IO.Specialized.Extensions</c> contains extension methods for specialized input/output (I/O) types.
/// </summary>
/// <remarks>
/// <note type="implementnotes">
/// Do not delete this file even if it contains no code, which is the case at times.
/// </note>
/// </remarks>
internal class NamespaceDoc
{
}
}
