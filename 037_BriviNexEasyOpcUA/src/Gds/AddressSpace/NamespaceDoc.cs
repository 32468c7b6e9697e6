namespace BriviNex.EasyOpc.UA.Gds.AddressSpace
{
    #region Namespace documentation for documentation generation tools

    /// <summary>
    /// This namespace is either obsolete, or for internal use only.
    /// It will not be part of public documentation. 
    /// </summary>
    /// <remarks>
    /// Obsolete: Use <see cref="UAGdsObjectIds"/> instead.
    /// </remarks>
    internal class NamespaceDoc
    {
    }

    #endregion Namespace documentation for documentation generation tools
}
