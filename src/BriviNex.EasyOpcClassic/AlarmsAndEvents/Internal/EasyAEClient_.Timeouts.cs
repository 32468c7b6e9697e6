using System.Diagnostics;
using System.Runtime.InteropServices;
using BriviNex.BaseLib.Testing;

namespace BriviNex.EasyOpc.AlarmsAndEvents.Internal;

/// <summary>
/// Timeout settings for <see cref="EasyAEClient"/> instances.
/// </summary>
[ComVisible(false)]
[Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
public sealed class EasyAEClientTimeouts
{
    #region Public Properties

    /// <summary>
    /// Timeout for executing the AcknowledgeCondition method.
    /// </summary>
    /// <remarks>
    /// Default value: 90 000 milliseconds.
    /// </remarks>
    public int AcknowledgeCondition => DefaultOperation;

    /// <summary>
    /// Timeout for executing the BrowseNodes method.
    /// </summary>
    /// <remarks>
    /// Default value: 90 000 milliseconds.
    /// </remarks>
    public int BrowseNodes => DefaultOperation;

    /// <summary>
    /// Timeout for executing the BrowseServers method.
    /// </summary>
    /// <remarks>
    /// Default value: 90 000 milliseconds.
    /// </remarks>
    public int BrowseServers => DefaultOperation;

    /// <summary>
    /// Timeout for executing the GetConditionState method.
    /// </summary>
    /// <remarks>
    /// Default value: 90 000 milliseconds.
    /// </remarks>
    public int GetConditionState => DefaultOperation;

    /// <summary>
    /// Timeout for executing the QueryEventCategories method.
    /// </summary>
    /// <remarks>
    /// Default value: 90 000 milliseconds.
    /// </remarks>
    public int QueryEventCategories => DefaultOperation;

    /// <summary>
    /// Timeout for executing the QuerySourceConditions method.
    /// </summary>
    /// <remarks>
    /// Default value: 90 000 milliseconds.
    /// </remarks>
    public int QuerySourceConditions => DefaultOperation;

    /// <summary>
    /// Flag influencing ability to abort a management operation (method call), or a refresh of an event subscription.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal bool AbortIncomplete => false;

    #endregion Public Properties

    #region Private Constants

    /// <summary>
    /// All six operation timeouts return this one value: 90 * 1000 = 90 000 milliseconds. None of
    /// them can be set per instance, so changing this constant changes every operation at once.
    /// </summary>
    private const int DefaultOperation = 90 * 1000; // 90 seconds

    #endregion Private Constants
}
