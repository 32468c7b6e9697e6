namespace BriviNex.BaseLib.Security.Cryptography.Utilities
{
    /// <summary>
    /// NamespaceDoc class for BriviNex.BaseLib.Security.Cryptography.Utilities.
    /// </summary>
    class NamespaceDoc
    {
    }
}
