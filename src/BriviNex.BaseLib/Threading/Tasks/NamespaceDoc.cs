namespace BriviNex.BaseLib.Threading.Tasks;

/// <summary>
/// Contains task and parallel processing utility classes.
/// </summary>
internal class NamespaceDoc
{
}
