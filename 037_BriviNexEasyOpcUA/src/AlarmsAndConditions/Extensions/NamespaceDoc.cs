namespace BriviNex.EasyOpc.UA.AlarmsAndConditions.Extensions
{
    /// <summary>
    /// <para>
    /// [For BriviNex task force only]
    /// The <see cref="!:BriviNex.EasyOpc.UA.AlarmsAndConditions.Extensions"/> namespace contains extension methods
    /// related to the UA Alarms and Conditions feature.
    /// </para>
    /// </summary>
    class NamespaceDoc
    {
    }
}
