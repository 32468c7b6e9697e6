using System.Threading;
using BriviNex.BaseLib.ComponentModel.Internal;

namespace BriviNex.BaseLib.Widgets
{
    public partial class NotifyingWidget : IComponentCallback
    {
        /// <summary>
        /// Performs the action before returning, on the <see cref="SynchronizationContext"/> of the widget if it has one;
        /// an exception thrown by the action is passed to <see cref="CallbackError"/> (or <see cref="SendCallbackError"/>).
        /// </summary>
        /// <remarks>
        /// The action is never queued, so that a handler that answers through its event arguments (such as a handled
        /// read or write) has done so when this method returns.
        /// </remarks>
        bool IComponentCallback.CallbackAction(string name, Action action)
        {
            Always.RequiresNotNull(name, nameof(name));
            Always.RequiresNotNull(action, nameof(action));

            SynchronizationContext synchronizationContext = SynchronizationContext;
            if (synchronizationContext != null && synchronizationContext != SynchronizationContext.Current)
                SafeSendCallback(name, synchronizationContext, _ => action(), null);
            else
                SafeCallback(name, action);
            return true;
        }
    }
}
