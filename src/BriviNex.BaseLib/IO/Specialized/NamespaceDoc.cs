namespace BriviNex.BaseLib.IO.Specialized
{
/// <summary>
/// Namespace <c>BriviNex.BaseLib.IO.Specialized</c> contains classes for entities supporting input/output (I/O).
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
