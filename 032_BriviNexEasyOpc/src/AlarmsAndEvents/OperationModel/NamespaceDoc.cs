namespace BriviNex.EasyOpc.AlarmsAndEvents.OperationModel
{
    // ------------------- NamespaceDoc -------------------

    // This class holds the namespace-level documentation.

    using BriviNex.EasyOpc.AlarmsAndEvents.Reactive;

    /// <summary>
    /// Holds no members; the using directive above is not needed by this class.
    /// </summary>
    internal class NamespaceDoc
    {
    }
}
