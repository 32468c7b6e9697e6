/*
 * Kinds of item change; None is 0, the default value.
 */
namespace BriviNex.EasyOpc.UA.Toolkit
{
	internal enum UASubscriptionChange
	{
		None,
		DeleteItem,
		ModifyItem,
		CreateItem,
	}
}
