namespace BriviNex.EasyOpc.AlarmsAndEvents.Reactive
{
    // ------------------- NamespaceDoc -------------------

    // This class holds the namespace-level documentation.

    internal class NamespaceDoc
    {
    }
}
