namespace BriviNex.BaseLib.Licensing
{
    /// <exclude/>
    /// <summary>
    /// Licensing-related functionality.
    /// </summary>
    // ReSharper disable once InconsistentNaming
    internal class NamespaceDoc
    {
    }
}
