namespace BriviNex.EasyOpc.UA.AlarmsAndConditions.ComTypes
{
    /// <summary>
    /// <para>
    /// [For BriviNex task force only]
    /// The <see cref="!:BriviNex.EasyOpc.UA.AlarmsAndConditions.ComTypes"/> namespace contains types used in the COM environment.
    /// </para>
    /// </summary>
    class NamespaceDoc
    {
    }
}
