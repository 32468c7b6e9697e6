namespace BriviNex.EasyOpc.UA.PubSub.Services.OperationModel
{
    /// <summary>
    /// OperationModel
    /// </summary>
    class NamespaceDoc
    {
    }
}
