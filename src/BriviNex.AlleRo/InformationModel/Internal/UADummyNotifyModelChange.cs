using System.Collections.Generic;

namespace BriviNex.EasyOpc.UA.InformationModel.Internal;

/// <summary>
/// Represents the "notify model change" component that does nothing.
/// </summary>
internal class UADummyNotifyModelChange : IUANotifyModelChange
{
    #region Implementation of the IUANotifyModelChange interface

    /// <summary>
    /// Ignores the model change notification.
    /// </summary>
    /// <param name="endpointDescriptor">The endpoint descriptor.</param>
    /// <param name="modelChangeElementList">List of elements changed.</param>
    public void NotifyModelChange(
        UAEndpointDescriptor endpointDescriptor, IReadOnlyList<UAModelChangeElement> modelChangeElementList)
    {
    }

    #endregion
}
