namespace BriviNex.EasyOpc.UA.InformationModel.ComTypes
{
    /// <summary>
    /// A namespace for implementation of modelling client and COM-visible exceptions (
    /// <see cref="UAModelClientException" />, <see cref="UAModellingException" />). <em>(Shared help topic.)</em>
    /// </summary>
    class NamespaceDoc
    {
    }
}
