namespace BriviNex.BaseLib.OperationModel.ComTypes
{
    #region OperationModel.ComTypes Namespace

    /// <summary>
    /// The namespace providing COM version of the OperationModel API.
    /// </summary>
    internal class NamespaceDoc
    {
        // This is a non-public stub class, so that LightDoc can create documentation for the namespace.
    }
    #endregion
}
