namespace BriviNex.BaseLib.Forms.CommandRouting.Runtime
{
    /// <summary>
    /// Contains classes that support <see cref="UICommand">UICommand</see> objects.
    /// </summary>
    internal class NamespaceDoc
    {
    }
}
