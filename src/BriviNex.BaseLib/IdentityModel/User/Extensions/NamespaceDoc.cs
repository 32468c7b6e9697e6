namespace BriviNex.BaseLib.IdentityModel.User.Extensions
{
    /// <exclude/>
    [System.Diagnostics.CodeAnalysis.SuppressMessage("Minor Code Smell", "S101", MessageId = "NamespaceDoc",
        Justification = "NamespaceDoc")]
    internal class NamespaceDoc
    {
    }
}
