namespace BriviNex.BaseLib.Forms.IdentityModel
{
    /// <summary>
    /// Namespace documentation helper class.
    /// </summary>
    internal class NamespaceDoc
    {
    }
}
