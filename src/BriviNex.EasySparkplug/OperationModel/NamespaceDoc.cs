namespace BriviNex.EasySparkplug.OperationModel
{
    /// <summary>
    /// <b>NamespaceDoc</b> is not part of the public API. It only exists to provide additional
    /// remarks for the <see cref="N:BriviNex.EasySparkplug.OperationModel" /> namespace.
    /// </summary>
    /// <remarks>
    /// <para>
    /// The <see cref="N:BriviNex.EasySparkplug.OperationModel" /> namespace contains operation model for the Sparkplug.
    /// </para>
    /// </remarks>
    internal class NamespaceDoc
    {
    }
}
