namespace BriviNex.EasyOpc.UA.AlarmsAndConditions
{
    /// <summary>
    /// (AlarmsAndConditions namespace)
    /// </summary>
    // ReSharper disable once ClassNeverInstantiated.Global
    internal class NamespaceDoc
    {
    }
}
