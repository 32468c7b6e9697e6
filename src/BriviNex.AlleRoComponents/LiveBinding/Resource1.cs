namespace BriviNex.EasyOpc.UA.LiveBinding
{
	/// <summary>
	/// The texts of the OPC UA live binding (UABinder, UABindingGroup, UADataBinding).
	/// </summary>
	internal static class Resource1
	{
		internal static string UABinder_Bind_InvalidBindingType => "The binding type \"{0}\" cannot be bound by the OPC-UA binder.";

		internal static string UABinder_CreateBinding_InvalidBindingType => "The OPC-UA binder cannot create a binding of type \"{0}\".";

		internal static string UABinder_Read_NotOnline => "The OPC-UA binder must be online to read.";

		internal static string UABinder_Subscribe_NotOnline => "The OPC-UA binder must be online to subscribe.";

		internal static string UABinder_Write_NotOnline => "The OPC-UA binder must be online to write.";

		internal static string UABindingGroup_ExecuteRead_OnlineBinder_Null => "The OPC-UA binding group has no online binder to read with.";

		internal static string UABindingGroup_ExecuteSubscribe_OnlineBinder_Null => "The OPC-UA binding group has no online binder to subscribe with.";

		internal static string UABindingGroup_ExecuteWrite_OnlineBinder_Null => "The OPC-UA binding group has no online binder to write with.";

		internal static string UABindingGroup_ReadEventHandler_OnlineBinder_Null => "The OPC-UA binding group has no online binder to handle the read event.";

		internal static string UABindingGroup_WriteEventHandler_OnlineBinder_Null => "The OPC-UA binding group has no online binder to handle the write event.";

		internal static string UADataBinding_ExecuteRead_CurrentMapper_Null => "The OPC-UA data binding has no current mapper to read with.";

		internal static string UADataBinding_ExecuteWrite_CurrentMapper_Null => "The OPC-UA data binding has no current mapper to write with.";

		internal static string UADataBinding_ReadEventHandler_CurrentMapper_Null => "The OPC-UA data binding has no current mapper to handle the read event.";

		internal static string UADataBinding_WriteEventHandler_CurrentMapper_Null => "The OPC-UA data binding has no current mapper to handle the write event.";
	}
}
