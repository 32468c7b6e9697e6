/*
 * Fills a dataset header from a toolkit dataset notification by passing the notification's header
 * to the shared PubSub header utilities. CreateFrom applies this to a new header, and the dataset
 * data utilities call AssignFrom as their first step.
 */
using JetBrains.Annotations;

namespace BriviNex.EasyOpc.UA.Sdk.PubSub.Utilities
{
	/// <summary>
	/// Contains utilities for class UADataSetHeader.
	/// </summary>
	internal static class UADataSetHeaderUtilities
	{
		public static void AssignFrom(BriviNex.EasyOpc.UA.PubSub.UADataSetHeader uaDataSetHeader, BriviNex.EasyOpc.UA.Toolkit.PubSub.DataSetNotification sdkDataSetNotification)
		{
			UAPubSubHeaderUtilities.AssignFrom(uaDataSetHeader, sdkDataSetNotification.NotificationHeader);
		}

		[NotNull]
		public static BriviNex.EasyOpc.UA.PubSub.UADataSetHeader CreateFrom(BriviNex.EasyOpc.UA.Toolkit.PubSub.DataSetNotification sdkDataSetNotification)
		{
			var uaDataSetHeader = new BriviNex.EasyOpc.UA.PubSub.UADataSetHeader();
			AssignFrom(uaDataSetHeader, sdkDataSetNotification);
			return uaDataSetHeader;
		}
	}
}
