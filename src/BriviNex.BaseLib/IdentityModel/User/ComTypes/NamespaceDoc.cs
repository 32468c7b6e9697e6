namespace BriviNex.BaseLib.IdentityModel.User.ComTypes
{
    /// <exclude/>
    [System.Diagnostics.CodeAnalysis.SuppressMessage("Minor Code Smell", "S101", MessageId = "NamespaceDoc",
        Justification = "NamespaceDoc")]
    internal class NamespaceDoc
    {
    }
}
