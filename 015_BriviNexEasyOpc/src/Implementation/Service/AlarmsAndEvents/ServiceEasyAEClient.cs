namespace BriviNex.EasyOpc.Implementation.Service.AlarmsAndEvents
{
	/// <summary>
	/// Has no members; it exists only as a type in this namespace.
	/// </summary>
	internal sealed class ServiceEasyAEClient
	{
	} // class ServiceEasyAEClient

} // namespace BriviNex.EasyOpc.Implementation.Service.AlarmsAndEvents
