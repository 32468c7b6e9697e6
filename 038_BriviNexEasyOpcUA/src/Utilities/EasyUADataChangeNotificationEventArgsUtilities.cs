using System.Diagnostics.Contracts;
using JetBrains.Annotations;
using BriviNex.BaseLib.Diagnostics.Contracts;
using BriviNex.EasyOpc.UA.OperationModel;


namespace BriviNex.EasyOpc.UA.Utilities
{
    static class EasyUADataChangeNotificationEventArgsUtilities
    {
        /// <summary>
        /// Returns a value indicating whether this event arguments instance is valid
        /// and can be trusted for its all properties.
        /// </summary>
        [JetBrains.Annotations.Pure]
        [System.Diagnostics.Contracts.Pure]
        public static bool IsValid<T>([NotNull] EasyUADataChangeNotificationEventArgs eventArgs)
        {
            ContractUtils.RequiresNotNull(eventArgs, "eventArgs");
            // Both conditions are required: the notification must carry data, and that data's
            // status must report success. An absent value is invalid whatever its status. The type
            // parameter T is not used.
            return eventArgs.NotificationData.IsPresent && eventArgs.NotificationData.Value.Succeeded();
        }


    }
}
