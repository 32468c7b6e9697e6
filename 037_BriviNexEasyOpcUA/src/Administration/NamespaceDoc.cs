namespace BriviNex.EasyOpc.UA.Administration
{
    /// <summary>
    /// <para>
    /// [For BriviNex task force only]
    /// The <see cref="!:BriviNex.EasyOpc.UA.Administration"/> namespace contains types used for administrative
    /// (configuration) purposes.
    /// </para>
    /// </summary>
    class NamespaceDoc
    {
    }
}
