namespace BriviNex.BaseLib.Forms.CommandRouting.Runtime
{
    /// <summary>
    /// Runtime library for command routing.
    /// </summary>
    internal class NamespaceDoc
    {
    }
}
