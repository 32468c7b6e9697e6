/*
 * Turns a toolkit dataset notification into the library's dataset data object. AssignFrom fills
 * the header fields through the dataset header utilities, then copies the timestamp, picoseconds
 * and status code from the notification header.
 */
using JetBrains.Annotations;
using BriviNex.EasyOpc.UA.Toolkit.PubSub;
using BriviNex.EasyOpc.UA.Toolkit;

namespace BriviNex.EasyOpc.UA.Sdk.PubSub.Utilities
{
	/// <summary>
	/// Contains utilities for class UADataSetData.
	/// </summary>
	internal static class UADataSetDataUtilities
	{
		public static void AssignFrom(BriviNex.EasyOpc.UA.PubSub.UADataSetData uaDataSetData, DataSetNotification sdkDataSetNotification)
		{
			UADataSetHeaderUtilities.AssignFrom(uaDataSetData, sdkDataSetNotification);
			uaDataSetData.Timestamp = sdkDataSetNotification.NotificationHeader.Timestamp;
			// The picoseconds value goes through NormalizePicoseconds, and only its out result is
			// stored.
			UAConverter.NormalizePicoseconds(sdkDataSetNotification.NotificationHeader.Picoseconds, out int picoseconds);
			uaDataSetData.Picoseconds = picoseconds;
			uaDataSetData.StatusCode = UAStatusCode.FromInt64(sdkDataSetNotification.NotificationHeader.StatusCode.Code);
			// The field dictionary is replaced with a new empty one; no field values are taken
			// from the notification here.
			uaDataSetData.FieldDataDictionary = new BriviNex.EasyOpc.UA.PubSub.UAStringDataSetFieldDataDictionary();
		}

		[NotNull]
		public static BriviNex.EasyOpc.UA.PubSub.UADataSetData CreateFrom(DataSetNotification sdkDataSetNotification)
		{
			var uaDataSetData = new BriviNex.EasyOpc.UA.PubSub.UADataSetData();
			AssignFrom(uaDataSetData, sdkDataSetNotification);
			return uaDataSetData;
		}
	}
}
