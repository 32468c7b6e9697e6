namespace BriviNex.EasyOpc.UA.InformationModel.Internal;

/// <summary>
/// Dummy implementation of <see cref="IUANotifyModelChange"/>.
/// </summary>
internal class UADummyNotifyModelChange : IUANotifyModelChange
{
    #region Implementation of IUANotifyModelChange

    /// <summary>
    /// Instructs the read-only model provider to notify the callers.
    /// </summary>
    /// <param name="endpointDescriptor">
    /// Endpoint descriptor whose model has changed, or the whole server.
    /// If <b>null</b>, then all endpoints from the particular provider (but not from other providers in the same application, such as
    /// the current OPC UA provider and a maybe existing OPC Classic provider) are assumed to have been changed.
    /// </param>
    /// <param name="modelChangeElementList">
    /// Detailed information on which nodes changed, to facilitate processing of the event on the client side.
    /// </param>
    /// <seealso cref="IUANotifyModelChange.NotifyModelChange(UAEndpointDescriptor, IReadOnlyList{UAModelChangeElement})"/>
    public void NotifyModelChange(UAEndpointDescriptor endpointDescriptor, IReadOnlyList<UAModelChangeElement> modelChangeElementList)
    {
    }

    #endregion
}
