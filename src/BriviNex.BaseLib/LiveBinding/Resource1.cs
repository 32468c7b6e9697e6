using JetBrains.Annotations;

namespace BriviNex.BaseLib.LiveBinding;

/// <summary>
/// Texts used by the live binding classes.
/// </summary>
internal static class Resource1
{
	/// <summary>
	/// Message for a binding group that makes or breaks its links without an online binder.
	/// </summary>
	[NotNull]
	public static string AbstractBindingGroup_MakeLinks_OnlineBinder_Null =>
		"The binding group has no online binder, so its links cannot be made or broken.";

	/// <summary>
	/// Message for a new linking target whose value target has no target object.
	/// </summary>
	[NotNull]
	public static string AbstractBinding_NewLinkingTarget_ValueTarget_TargetObject_Null =>
		"The value target of the binding must have a target object.";

	/// <summary>
	/// Format of the message for converting an object that is not a binding bag; argument 0 is its type.
	/// </summary>
	[NotNull]
	public static string BindingBagConverter_ConvertTo_NotABindingBag =>
		"The value of type '{0}' is not a binding bag.";

	/// <summary>
	/// Message for creating a linking target of a binding whose value target has no target object.
	/// </summary>
	[NotNull]
	public static string BindingBase_CreateLinkingTarget_NullTargetObject =>
		"The binding cannot create a linking target because its value target has no target object.";

	/// <summary>
	/// Message for registering an online binding provider with the binding extender.
	/// </summary>
	[NotNull]
	public static string BindingExtender_RegisterBindingProvider_Binding_provider_must_not_be_online_when_registering_with_the_binding_extender_ =>
		"Binding provider must not be online when registering with the binding extender.";

	/// <summary>
	/// Message for unregistering an online binding provider from the binding extender.
	/// </summary>
	[NotNull]
	public static string BindingExtender_UnregisterBindingProvider_Binding_provider_must_not_be_online_when_unregistering_with_the_binding_extender_ =>
		"Binding provider must not be online when unregistering with the binding extender.";

	/// <summary>
	/// Format of the message for binding a binding the point binder does not support; argument 0 is the binding type.
	/// </summary>
	[NotNull]
	public static string PointBinder_Bind_InvalidBindingType =>
		"The point binder cannot bind a binding of type '{0}'.";

	/// <summary>
	/// Message for changing the connectivity of a point binder that has active subscriptions.
	/// </summary>
	[NotNull]
	public static string PointBinder_Connectivity_The_point_binder_connectivity_cannot_be_changed_while_there_are_active_subscriptions_on_the_binder_ =>
		"The point binder connectivity cannot be changed while there are active subscriptions on the binder.";

	/// <summary>
	/// Format of the message for creating a binding type the point binder does not support; argument 0 is the type.
	/// </summary>
	[NotNull]
	public static string PointBinder_CreateBinding_InvalidBindingType =>
		"The point binder cannot create a binding of type '{0}'.";

	/// <summary>
	/// Message for reading with a point binder that is not online.
	/// </summary>
	[NotNull]
	public static string PointBinder_Read_NotOnline =>
		"The point binder must be online to read.";

	/// <summary>
	/// Message for subscribing with a point binder that is not online.
	/// </summary>
	[NotNull]
	public static string PointBinder_Subscribe_NotOnline =>
		"The point binder must be online to subscribe.";

	/// <summary>
	/// Message for writing with a point binder that is not online.
	/// </summary>
	[NotNull]
	public static string PointBinder_Write_NotOnline =>
		"The point binder must be online to write.";

	/// <summary>
	/// Message for executing a read on a point binding group without an online binder.
	/// </summary>
	[NotNull]
	public static string PointBindingGroup_ExecuteRead_OnlineBinder_Null =>
		"The point binding group has no online binder to read with.";

	/// <summary>
	/// Message for executing a subscribe on a point binding group without an online binder.
	/// </summary>
	[NotNull]
	public static string PointBindingGroup_ExecuteSubscribe_OnlineBinder_Null =>
		"The point binding group has no online binder to subscribe with.";

	/// <summary>
	/// Message for executing a write on a point binding group without an online binder.
	/// </summary>
	[NotNull]
	public static string PointBindingGroup_ExecuteWrite_OnlineBinder_Null =>
		"The point binding group has no online binder to write with.";

	/// <summary>
	/// Message for a read event on a point binding group without an online binder.
	/// </summary>
	[NotNull]
	public static string PointBindingGroup_ReadEventHandler_OnlineBinder_Null =>
		"The point binding group has no online binder to handle the read event.";

	/// <summary>
	/// Message for a write event on a point binding group without an online binder.
	/// </summary>
	[NotNull]
	public static string PointBindingGroup_WriteEventHandler_OnlineBinder_Null =>
		"The point binding group has no online binder to handle the write event.";
}
