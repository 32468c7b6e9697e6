namespace BriviNex.BaseLib.IdentityModel.Selectors
{
    /// <exclude/>
    [System.Diagnostics.CodeAnalysis.SuppressMessage("Minor Code Smell", "S101", MessageId = "NamespaceDoc",
        Justification = "NamespaceDoc")]
    internal class NamespaceDoc
    {
    }
}
