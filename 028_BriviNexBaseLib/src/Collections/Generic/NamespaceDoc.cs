namespace BriviNex.BaseLib.Collections.Generic
{
    /// <summary>
    /// The BriviNex.BaseLib.Collections.Generic namespace contains definitions of basic generic collections.
    /// </summary>
    // ReSharper disable once UnusedMember.Global
    internal class NamespaceDoc
    {
    }
}
