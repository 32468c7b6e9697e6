/*
 * Supplies a timeout for each AE client operation. Every operation returns the same
 * DefaultOperation constant, so changing that value changes all of them at once.
 */
using BriviNex.BaseLib.Threading.Internal;

namespace BriviNex.EasyOpc.AlarmsAndEvents.Implementation;

/// <summary>
/// Timeouts for the EasyAEClient.
/// </summary>
internal sealed class EasyAEClientTimeouts
{
    private const int DefaultOperation = 90000;

    //AcknowledgeCondition
    public int AcknowledgeCondition => DefaultOperation;

    //BrowseNodes
    public int BrowseNodes => DefaultOperation;

    //BrowseServers
    public int BrowseServers => DefaultOperation;

    //GetConditionState
    public int GetConditionState => DefaultOperation;

    //QueryEventCategories
    public int QueryEventCategories => DefaultOperation;

    //QuerySourceConditions
    public int QuerySourceConditions => DefaultOperation;

    /// <summary>
    /// Fixed at false for every instance, with no setter.
    /// </summary>
    internal bool AbortIncomplete => false;
}
