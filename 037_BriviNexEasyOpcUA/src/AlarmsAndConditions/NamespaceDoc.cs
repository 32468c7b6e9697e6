namespace BriviNex.EasyOpc.UA.AlarmsAndConditions
{
    /// <summary>
    /// The <see cref="EasyUAAlarmsAndConditionsClient"/> class and related classes.
    /// </summary>
    internal class NamespaceDoc
    {
    }
}
