namespace BriviNex.BaseLib.Timing;

/// <summary>
/// Classes related to measuring time.
/// </summary>
/// ------------------------------------------------------------------------------------------------
internal class NamespaceDoc
{
}
