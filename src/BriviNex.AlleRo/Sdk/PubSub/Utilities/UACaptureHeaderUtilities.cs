/*
 * Builds the library's capture header from a toolkit capture notification: the common PubSub
 * header fields come from the notification header, then the capture type is copied.
 */
using JetBrains.Annotations;

namespace BriviNex.EasyOpc.UA.Sdk.PubSub.Utilities
{
	/// <summary>
	/// Contains utilities for class UACaptureHeader.
	/// </summary>
	internal static class UACaptureHeaderUtilities
	{
		public static void AssignFrom(BriviNex.EasyOpc.UA.PubSub.UACaptureHeader uaCaptureHeader, BriviNex.EasyOpc.UA.Toolkit.PubSub.CaptureNotification captureNotification)
		{
			// Shared header fields are filled before CaptureType, which is the only
			// capture-specific field set here.
			UAPubSubHeaderUtilities.AssignFrom(uaCaptureHeader, captureNotification.NotificationHeader);
			uaCaptureHeader.CaptureType = captureNotification.CaptureType;
		}

		[NotNull]
		public static BriviNex.EasyOpc.UA.PubSub.UACaptureHeader CreateFrom(BriviNex.EasyOpc.UA.Toolkit.PubSub.CaptureNotification captureNotification)
		{
			var uaCaptureHeader = new BriviNex.EasyOpc.UA.PubSub.UACaptureHeader();
			AssignFrom(uaCaptureHeader, captureNotification);
			return uaCaptureHeader;
		}
	}
}
