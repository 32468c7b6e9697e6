namespace BriviNex.EasyOpc.DataAccess.LiveBinding.Internal
{
    /// <summary>
    /// Internal objects.
    /// </summary>
    internal class NamespaceDoc { }
}
