namespace BriviNex.EasyOpc.UA.DataTypeSchema.Extensions
{
    /// <summary>
    /// Irrelevant class whose sole purpose is to host namespace documentation.
    /// </summary>
    internal class NamespaceDoc
    {
    }
}
