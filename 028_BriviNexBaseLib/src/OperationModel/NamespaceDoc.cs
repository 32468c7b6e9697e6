namespace BriviNex.BaseLib.OperationModel
{
    /// <exclude/>
    // ReSharper disable once UnusedMember.Global
    internal class NamespaceDoc
    {
    }
}
