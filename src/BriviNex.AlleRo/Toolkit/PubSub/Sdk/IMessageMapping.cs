using System.Runtime.InteropServices;

using JetBrains.Annotations;

using BriviNex.BaseLib.OperationModel.Generic;
using BriviNex.EasyOpc.UA.Sdk.PubSub;

namespace BriviNex.EasyOpc.UA.Toolkit.PubSub.Sdk
{
    /// <summary>
    /// Intended for internal use only. Its declaration is public because there's a possibility of an
    /// application developer providing a custom implementation if needed.
    /// </summary>
    [CLSCompliant(false)]
    [ComVisible(false)]
    public interface IMessageMapping
    {
        /// <summary>
        /// Paired with the stopping call; resources acquired on start should be released when the
        /// same transport stops.
        /// </summary>
        void TransportStarted([NotNull] Transport transport);
        /// <summary>
        /// Called before the transport stops, so the mapping can still use it here.
        /// </summary>
        void TransportStopping([NotNull] Transport transport);
    }
}
