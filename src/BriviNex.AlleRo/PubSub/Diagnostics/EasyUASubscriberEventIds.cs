using System.Runtime.InteropServices;

namespace BriviNex.EasyOpc.UA.PubSub.Diagnostics
{
    /// <exclude/>
    [ComVisible(false)]
    public static class EasyUASubscriberEventIds
    {
        /// <summary>
        /// Callback processing error.
        /// </summary>
        public const int CallbackError = 101;

        /// <summary>
        /// Callback sending error.
        /// </summary>
        public const int SendCallbackError = 102;

        /// <summary>
        /// Internal error: Overflow in the callback enqueuer.
        /// </summary>
        public const int CallbackEnqueuerOverflow = 1101;

        /// <summary>
        /// Internal error: Overflow condition has been cleared in the callback enqueuer.
        /// </summary>
        public const int CallbackEnqueuerOverflowClearing = 1102;

        /// <summary>
        /// Internal error: Overflow in the enqueuer of data set messages.
        /// </summary>
        public const int EnqueuingDataSetMessageOverflow = 1103;

        /// <summary>
        /// Internal error: Overflow condition has been cleared in the enqueuer of data set messages.
        /// </summary>
        public const int EnqueuingDataSetMessageOverflowClearing = 1104;

        /// <summary>
        /// Internal error: Overflow in the enqueuer of resolver accesses.
        /// </summary>
        public const int EnqueuingResolverAccessOverflow = 1105;

        /// <summary>
        /// Internal error: Overflow condition has been cleared in the enqueuer of resolver accesses.
        /// </summary>
        public const int EnqueuingResolverAccessOverflowClearing = 1106;

        /// <summary>
        /// Internal error: Overflow in the enqueuer of resolved subscriptions.
        /// </summary>
        public const int EnqueuingSubscriptionResolvedOverflow = 1107;

        /// <summary>
        /// Internal error: Overflow condition has been cleared in the enqueuer of resolved subscriptions.
        /// </summary>
        public const int EnqueuingSubscriptionResolvedOverflowClearing = 1108;
    }
}
