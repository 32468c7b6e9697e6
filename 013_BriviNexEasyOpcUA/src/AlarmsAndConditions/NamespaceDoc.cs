namespace BriviNex.EasyOpc.UA.AlarmsAndConditions;

/// <summary>
/// <para>Provides type definitions for the OPC UA Alarms &amp; Conditions.</para>
/// </summary>
internal class NamespaceDoc
{
}
