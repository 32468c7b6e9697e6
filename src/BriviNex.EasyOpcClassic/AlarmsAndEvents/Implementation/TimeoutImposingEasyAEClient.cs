/*
 * Wraps another Alarms&Events client and bounds how long each of six one-shot operations may run:
 * acknowledging a condition, browsing nodes and servers, reading condition state, and querying
 * event categories and source conditions. Each override passes its base call to ImposeTimeout
 * along with that operation's limit from the Timeouts object. If the run does not finish in time,
 * the caller gets an OpcException wrapping a TimeoutException. Members not overridden here, such
 * as the subscription methods, keep the base behaviour and get no limit from this class.
 */
using System;
using System.Diagnostics;
using JetBrains.Annotations;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Extensions.Internal;
using BriviNex.BaseLib.Testing;
using BriviNex.BaseLib.ValueDomains;
using BriviNex.EasyOpc.AlarmsAndEvents.AddressSpace;
using BriviNex.EasyOpc.OperationModel;
using BriviNex.EasyOpc.AlarmsAndEvents.Internal;

namespace BriviNex.EasyOpc.AlarmsAndEvents.Implementation;

internal class TimeoutImposingEasyAEClient : ForwardingEasyAEClient
{
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [NotNull]
    private EasyAEClientTimeouts _timeouts = new EasyAEClientTimeouts();

    public TimeoutImposingEasyAEClient([NotNull] IEasyAEClient innerClient)
        : base(Check.PassThroughNonNull(innerClient, nameof(innerClient)))
    {
    }

    [NotNull]
    private static Exception CreateTimeoutException(int millisecondsTimeout)
    {
        // The message carries the limit used; for example, a limit of 5000 ends with "The timeout
        // value was 5000 milliseconds.", and the error id is attached to the exception.
        return new TimeoutException(string.Format("The time alloted for the OPC A&E operation has expired. The timeout value was {0} milliseconds.",
                millisecondsTimeout))
            .SetErrorId("{3BFA66CA}");
    }

    [InvalidValue(null, typeof(ArgumentNullException))]
    [NotNull]
    public EasyAEClientTimeouts Timeouts
    {
        get { return _timeouts; }
        set { _timeouts = value; }
    }

    public override void AcknowledgeCondition(ServerDescriptor serverDescriptor, AENodeDescriptor sourceDescriptor, string conditionName,
        DateTime activeTime, long cookie, string acknowledgerId, string comment)
    {
        // Acknowledgement returns nothing, so it goes through the Action form of ImposeTimeout.
        ImposeTimeout(
            () => base.AcknowledgeCondition(serverDescriptor, sourceDescriptor, conditionName, activeTime, cookie, acknowledgerId, comment),
            _timeouts.AcknowledgeCondition);
    }

    public override AENodeElementCollection BrowseNodes(ServerDescriptor serverDescriptor, AENodeDescriptor parentNodeDescriptor, AEBrowseParameters browseParameters)
    {
        return ImposeTimeoutNotNull(
            () => base.BrowseNodes(serverDescriptor, parentNodeDescriptor, browseParameters),
            _timeouts.BrowseNodes);
    }

    public override ServerElementCollection BrowseServers([ValueDomain(typeof(LocationValueDomain))] string location, OpcTechnologies technologies)
    {
        return ImposeTimeoutNotNull(
            () => base.BrowseServers(location, technologies),
            _timeouts.BrowseServers);
    }

    public override AEConditionState GetConditionState(ServerDescriptor serverDescriptor, AENodeDescriptor sourceDescriptor, string conditionName,
        long[] attributes)
    {
        return ImposeTimeoutNotNull(
            () => base.GetConditionState(serverDescriptor, sourceDescriptor, conditionName, attributes),
            _timeouts.GetConditionState);
    }

    public override AECategoryElementCollection QueryEventCategories(ServerDescriptor serverDescriptor, AEEventType eventTypes)
    {
        return ImposeTimeoutNotNull(
            () => base.QueryEventCategories(serverDescriptor, eventTypes),
            _timeouts.QueryEventCategories);
    }

    public override AEConditionElementCollection QuerySourceConditions(ServerDescriptor serverDescriptor, AENodeDescriptor sourceNodeDescriptor)
    {
        return ImposeTimeoutNotNull(
            () => base.QuerySourceConditions(serverDescriptor, sourceNodeDescriptor),
            _timeouts.QuerySourceConditions);
    }

    private void ImposeTimeout([NotNull] Action operationAction, int millisecondsTimeout)
    {
        // Perform runs the action under the limit and the AbortIncomplete setting; a false result
        // is treated as expiry and becomes an OpcException wrapping the TimeoutException.
        bool succeeded = operationAction.Perform(millisecondsTimeout, _timeouts.AbortIncomplete);
        if (!succeeded)
            throw OpcException.Create(CreateTimeoutException(millisecondsTimeout));
    }

    [CanBeNull]
    private TResult ImposeTimeout<TResult>([NotNull] Func<TResult> operationFunction, int millisecondsTimeout)
    {
        TResult result = default;
        // The function is wrapped in an Action that stores its value in the captured local above,
        // so the same Perform extension used for actions serves here too.
        bool succeeded = ((Action)(() => { result = operationFunction(); })).Perform(millisecondsTimeout, _timeouts.AbortIncomplete);
        if (!succeeded)
            throw OpcException.Create(CreateTimeoutException(millisecondsTimeout));
        // Reached only when Perform reported success; on expiry the exception is thrown first, so
        // the default initial value is never returned for a timed-out run.
        return result;
    }
        
    [NotNull]
    private TResult ImposeTimeoutNotNull<TResult>([NotNull] Func<TResult> operationFunction, int millisecondsTimeout)
    {
        // Makes the same call as ImposeTimeout; only the NotNull annotation differs, marking the
        // results of these operations as non-null.
        return ImposeTimeout(operationFunction, millisecondsTimeout);
    }

    [UsedImplicitly]
    private void ObjectInvariant()
    {
    }
}
