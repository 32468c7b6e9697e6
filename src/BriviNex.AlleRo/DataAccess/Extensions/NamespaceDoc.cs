namespace BriviNex.EasyOpc.UA.DataAccess.Extensions
{
    /// <summary>Contains extension methods related to EasyOPC UA DA.</summary>
    internal class NamespaceDoc
    {
    }
}
