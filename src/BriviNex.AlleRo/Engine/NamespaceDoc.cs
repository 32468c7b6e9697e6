namespace BriviNex.EasyOpc.UA.Engine
{
    /// <summary>
    ///     Functionality specific to the EasyOPC UA.
    ///     Users do not normally use this namespace directly,
    ///     unless they are exploring advanced specialized topics.
    /// </summary>
    /// <exclude/>
    // ReSharper disable once PartialTypeWithSinglePart
    partial class NamespaceDoc
    {
    }
}
