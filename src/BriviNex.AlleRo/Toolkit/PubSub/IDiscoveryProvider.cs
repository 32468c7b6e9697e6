using System.Runtime.InteropServices;

using JetBrains.Annotations;

using Opc.Ua;

using BriviNex.BaseLib.ComponentModel;
using BriviNex.BaseLib.OperationModel;
using BriviNex.BaseLib.OperationModel.Generic;
using BriviNex.EasyOpc.UA.Sdk.PubSub;
using BriviNex.EasyOpc.UA.Toolkit.PubSub.Sdk;

namespace BriviNex.EasyOpc.UA.Toolkit.PubSub
{
    /// <summary>
    /// Intended for internal use only. Its declaration is public because there's a possibility of an
    /// application developer providing a custom implementation if needed.
    /// </summary>
    [CLSCompliant(false)]
    [ComVisible(false)]
    public interface IDiscoveryProvider
    {
        /// <summary>
        /// Must return a list, possibly empty, never null; each entry describes a publisher on the
        /// connection that is not operational.
        /// </summary>
        [NotNull, ItemNotNull]
        IReadOnlyList<PublisherStateChangedEventArgs> GetConnectionPublisherStateNotOperationalEventArgsList([NotNull] PubSubConnectionDataType pubSubConnectionData);

        /// <summary>
        /// Raised on publisher state transitions; complements the snapshot above, which covers
        /// state that existed before subscribing.
        /// </summary>
        event EventHandler<PublisherStateChangedEventArgs> PublisherStateChanged;
    }
}
