namespace BriviNex.EasyOpc.UA.DataTypeSchema.Implementation
{
    /// <summary>
    ///     Implementation of the namespace; please ignore.
    /// </summary>
    /// <exclude/>
    // ReSharper disable once PartialTypeWithSinglePart
    partial class NamespaceDoc
    {
    }
}
