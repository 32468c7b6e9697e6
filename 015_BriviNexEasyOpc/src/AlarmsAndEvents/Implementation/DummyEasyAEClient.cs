using BriviNex.EasyOpc.AlarmsAndEvents.AddressSpace;
using BriviNex.EasyOpc.AlarmsAndEvents.Diagnostics;
using BriviNex.EasyOpc.AlarmsAndEvents.OperationModel;
using BriviNex.EasyOpc.Attributes;

namespace BriviNex.EasyOpc.AlarmsAndEvents.Implementation
{

/// <summary>
/// Implementation of the dummy OPC Alarms&amp;Events client, which does nothing interesting.
/// </summary>
internal partial class DummyEasyAEClient : IEasyAEClient
{

    // Private fields

    private int _pullNotificationQueueCapacity;


    /// <summary>
    /// Gets a service object of the specified type.
    /// </summary>
    /// <param name="serviceType">The type of service object to retrieve.</param>
    /// <returns>A service object of the specified type; or <b>null</b>, if the service is not supported.</returns>
    [CanBeNull]
    public object GetService([NotNull] Type serviceType)
    {
        // No service is ever provided, not even IEasyAEClient itself, so callers that look up the
        // client through the service provider get null here.
        return null;
    }

    #region IEasyAEClient Members

    /// <summary>
    /// The capacity is only stored and read back; nothing in this class uses it, so any value,
    /// including zero or negative, is accepted.
    /// </summary>
    public int PullNotificationQueueCapacity
    {
    get { return _pullNotificationQueueCapacity; }
    set { _pullNotificationQueueCapacity = value; }
    }

    public OpcTechnologies SupportedTechnologies
    {
    // Reports no technologies, which tells callers this client cannot reach any server.
    get { return OpcTechnologies.None; }
    }

    /// <summary>
    /// Raised when a failure in the eventing infrastructure occurs.
    /// </summary>
    [Description("Raised when a failure in the eventing infrastructure occurs.")]
    [field: NonSerialized]
    public event FailureEventHandler EventingFailure;

    [field: NonSerialized]
    public event EasyAENotificationEventHandler Notification;

    #endregion
}

}
