/*
 * Sorts Sparkplug notification types into message kinds (data, birth, death, command) and status
 * kinds (status, disconnect); the two sets share no value, so no type answers true to both.
 */
namespace BriviNex.EasySparkplug.OperationModel
{
    public static class SparkplugNotificationTypeExtension
    {
        public static bool IsMessage(this SparkplugNotificationType notificationType)
        {
            // Any value outside these four, including undefined enum values, yields false.
            return notificationType == SparkplugNotificationType.Data
                || notificationType == SparkplugNotificationType.Birth
                || notificationType == SparkplugNotificationType.Death
                || notificationType == SparkplugNotificationType.Command;
        }

        public static bool IsStatus(this SparkplugNotificationType notificationType)
        {
            // Types in neither group return false here and from IsMessage.
            return notificationType == SparkplugNotificationType.Status
                || notificationType == SparkplugNotificationType.Disconnect;
        }
    }
}
