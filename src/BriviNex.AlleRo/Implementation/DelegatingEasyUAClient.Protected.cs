/*
 * Holds the opt-in switches and overridable hooks that decide when and how the delegating client
 * rewrites arguments and restores notifications. Virtual flags all default to false and the
 * transform hooks default to returning their input, so a bare instance forwards everything
 * unchanged. Derived flags combine these switches, and the public operations check a flag first
 * and then the matching per-argument predicate before calling a transform. Each transform returns
 * a ValueResult, and the first failed step ends the chain. The two sealed handlers restore the
 * caller's arguments in incoming notifications before the event is raised and the callback runs.
 */
using System.Diagnostics;
using JetBrains.Annotations;
using BriviNex.BaseLib.OperationModel;
using BriviNex.BaseLib.OperationModel.Generic;
using BriviNex.EasyOpc.UA.Discovery;
using BriviNex.EasyOpc.UA.OperationModel;

namespace BriviNex.EasyOpc.UA.Implementation;

internal partial class DelegatingEasyUAClient
{
    #region Protected parts of public properties

    /// <summary>
    /// Both intercept switches default to false; setting either to true makes every monitored item
    /// be delegated, even when nothing is rewritten, so that its notifications can be restored.
    /// </summary>
    protected virtual bool DoesInterceptDataChangeNotification => false;
    protected virtual bool DoesInterceptEventNotification => false;

    #endregion

    #region Private methods related to unsubscription

    /// <summary>
    /// Notifications must be restored whenever their arguments were delegated or a back-transform
    /// is defined.
    /// </summary>
    protected bool DoesUndelegateDataChangeNotificationEventArgs =>
        (this.DoesInterceptDataChangeNotification) ||
        (this.DoesTransformMonitoredItemArguments) ||
        this.DoesTransformBackDataChangeNotificationEventArgsExceptArguments;

    protected bool DoesUndelegateEventNotificationEventArgs =>
        (this.DoesInterceptEventNotification) ||
        (this.DoesTransformMonitoredItemArguments) ||
        this.DoesTransformBackEventNotificationEventArgsExceptArguments;

    #endregion

    #region Private methods related to conversion

    /// <summary>
    /// Attribute, browse, read and write flags all reduce to DoesTransformNodeArguments, so
    /// overriding the endpoint or node descriptor switch turns all of them on.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    protected bool DoesTransformAttributeArguments => this.DoesTransformNodeArguments;

    /// <summary>
    /// When true, the TransformBack hooks are applied to notifications restored from the inner
    /// client and to the failure notifications raised for a change that fails again.
    /// </summary>
    protected virtual bool DoesTransformBackDataChangeNotificationEventArgsExceptArguments => false;

    protected virtual bool DoesTransformBackEventNotificationEventArgsExceptArguments => false;

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    protected bool DoesTransformBrowseArguments => this.DoesTransformNodeArguments;
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    protected bool DoesTransformCallArguments => this.DoesTransformNodeArguments || this.DoesTransformNodeDescriptor;

    /// <summary>
    /// Follows the endpoint switch by default; overriding it to false leaves discovery queries
    /// alone while endpoints are still rewritten elsewhere.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    protected virtual bool DoesTransformDiscoveryQuery => this.DoesTransformEndpointDescriptor;
    /// <summary>
    /// This switch feeds the node, call, discovery and monitored item flags; with it on and
    /// MonitoredItemArgumentsTransformationCanFail left true, subscriptions go through handle
    /// mapping.
    /// </summary>
    protected virtual bool DoesTransformEndpointDescriptor => false;

    protected bool DoesTransformNodeArguments => this.DoesTransformEndpointDescriptor || this.DoesTransformNodeDescriptor;

    /// <summary>
    /// Monitored item arguments count as transformed if any of their four parts may be rewritten.
    /// </summary>
    protected bool DoesTransformMonitoredItemArguments => this.DoesTransformEndpointDescriptor || this.DoesTransformNodeDescriptor ||
                                               this.DoesTransformMonitoringParameters ||
                                               this.DoesTransformSubscriptionParameters;

    /// <summary>
    /// Either parameter switch also makes ChangeMultipleMonitoredItemSubscriptions rewrite the
    /// parameters of existing handles.
    /// </summary>
    protected virtual bool DoesTransformMonitoringParameters => false;
    protected virtual bool DoesTransformNodeDescriptor => false;
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    protected bool DoesTransformReadArguments => this.DoesTransformAttributeArguments;

    protected virtual bool DoesTransformSubscriptionParameters => false;

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    protected bool DoesTransformWriteArguments => this.DoesTransformAttributeArguments;

    /// <summary>
    /// Defaults to true, so handle mapping and failure tracking are used unless a derived class
    /// declares its transforms infallible.
    /// </summary>
    protected virtual bool MonitoredItemArgumentsTransformationCanFail => true;

    #endregion

    #region Overridden parts of methods on event handlers

    /// <summary>
    /// Sealed so that restoring the arguments always happens before the event is raised and the
    /// caller's callback is called.
    /// </summary>
    protected sealed override void InnerClientOnDataChangeNotification(object sender, EasyUADataChangeNotificationEventArgs dataChangeNotificationEventArgs)
    {
        // When nothing was delegated, the inner client's notification is passed on as it stands.
        if (this.DoesUndelegateDataChangeNotificationEventArgs)
        {
            dataChangeNotificationEventArgs = this.UndelegateDataChangeNotificationEventArgs(dataChangeNotificationEventArgs);
        }

        // The base raises the event first, so event handlers see the restored arguments before the
        // callback is called.
        base.InnerClientOnDataChangeNotification(sender, dataChangeNotificationEventArgs);
        // The callback is read from the restored arguments; the copy given to the inner client had
        // its callback cleared.
        var dataChangeCallback = dataChangeNotificationEventArgs.Arguments.DataChangeCallback;
        // With no callback on the caller's arguments, only the event is raised.
        if (dataChangeCallback != null)
        {
            this.InvokeDataChangeNotificationEventHandler(dataChangeCallback, dataChangeNotificationEventArgs);
        }
    }

    protected sealed override void InnerClientOnEventNotification(object sender, EasyUAEventNotificationEventArgs eventNotificationEventArgs)
    {
        // Same order as for data changes: restore, raise the event, then call the caller's event
        // callback.
        if (this.DoesUndelegateEventNotificationEventArgs)
        {
            eventNotificationEventArgs = this.UndelegateEventNotificationEventArgs(eventNotificationEventArgs);
        }

        base.InnerClientOnEventNotification(sender, eventNotificationEventArgs);
        var eventCallback = eventNotificationEventArgs.Arguments.EventCallback;
        if (eventCallback != null)
        {
            this.InvokeEventNotificationEventHandler(eventCallback, eventNotificationEventArgs);
        }
    }

    #endregion

    #region Virtual methods that can be overridden

    /// <summary>
    /// Identity by default; an override may change anything except Arguments, which has already
    /// been restored when this is called.
    /// </summary>
    [NotNull]
    protected virtual EasyUADataChangeNotificationEventArgs TransformBackDataChangeNotificationEventArgsExceptArguments([NotNull] EasyUADataChangeNotificationEventArgs dataChangeNotificationEventArgs)
    {
        return dataChangeNotificationEventArgs;
    }

    [NotNull]
    protected virtual EasyUAEventNotificationEventArgs TransformBackEventNotificationEventArgsExceptArguments([NotNull] EasyUAEventNotificationEventArgs eventNotificationEventArgs)
    {
        return eventNotificationEventArgs;
    }

    /// <summary>
    /// Only global discovery queries carry an endpoint to rewrite; other queries are returned
    /// unchanged.
    /// </summary>
    [NotNull]
    protected virtual ValueResult<UADiscoveryQuery> TransformDiscoveryQuery(
        [NotNull] UADiscoveryQuery discoveryQuery)
    {
        if (this.DoesTransformEndpointDescriptor)
        {
            // Only global discovery queries have an endpoint to rewrite, so every other query type
            // passes through here untouched.
            if (discoveryQuery is UAGlobalApplicationDiscoveryQuery gadq)
            {
                var transformResult = this.TransformEndpointDescriptor(gadq.GdsEndpointDescriptor);
                if (!transformResult.Succeeded)
                {
                    return ValueResult.FromFailed<UADiscoveryQuery>(transformResult);
                }

                var endpointDescriptor = transformResult.Value;
                // The query is cloned so the caller's object keeps its endpoint; the second cast
                // is needed because discoveryQuery is typed as the base query class.
                discoveryQuery = (UAGlobalApplicationDiscoveryQuery)gadq.MemberwiseClone();
                var newDiscoveryQuery = (UAGlobalApplicationDiscoveryQuery)discoveryQuery;
                newDiscoveryQuery.GdsEndpointDescriptor = endpointDescriptor;
            }
        }

        return ValueResult.Success(discoveryQuery);
    }

    /// <summary>
    /// Returning the same reference tells TransformMonitoredItemArguments that nothing changed,
    /// which lets it skip cloning.
    /// </summary>
    [NotNull]
    protected virtual ValueResult<UAEndpointDescriptor> TransformEndpointDescriptor(
        [NotNull] UAEndpointDescriptor endpointDescriptor)
    {
        return ValueResult.Success(endpointDescriptor);
    }

    [NotNull]
    protected virtual ValueResult<EasyUAMonitoredItemArguments> TransformMonitoredItemArguments(
        [NotNull] EasyUAMonitoredItemArguments monitoredItemArguments)
    {
        // Steps run in the order endpoint, node, monitoring parameters, subscription parameters;
        // the first failure returns at once and the later steps are not run.
        UAEndpointDescriptor endpointDescriptor;
        UANodeDescriptor nodeDescriptor;
        UAMonitoringParameters monitoringParameters;
        UASubscriptionParameters subscriptionParameters;

        if (this.DoesTransformEndpointDescriptor)
        {
            var transformResult = this.TransformEndpointDescriptor(monitoredItemArguments.EndpointDescriptor);
            if (!transformResult.Succeeded)
            {
                return ValueResult.FromFailed<EasyUAMonitoredItemArguments>(transformResult);
            }

            endpointDescriptor = transformResult.Value;
        }
        else
        {
            endpointDescriptor = monitoredItemArguments.EndpointDescriptor;
        }

        if (this.DoesTransformNodeDescriptor)
        {
            // The node descriptor is resolved against the endpoint as already rewritten above, not
            // the caller's endpoint.
            var transformResult = this.TransformNodeDescriptor(endpointDescriptor, monitoredItemArguments.NodeDescriptor);
            if (!transformResult.Succeeded)
            {
                return ValueResult.FromFailed<EasyUAMonitoredItemArguments>(transformResult);
            }

            nodeDescriptor = transformResult.Value;
        }
        else
        {
            nodeDescriptor = monitoredItemArguments.NodeDescriptor;
        }

        if (this.DoesTransformMonitoringParameters)
        {
            var transformResult = this.TransformMonitoringParameters(monitoredItemArguments.MonitoringParameters);
            if (!transformResult.Succeeded)
            {
                return ValueResult.FromFailed<EasyUAMonitoredItemArguments>(transformResult);
            }

            monitoringParameters = transformResult.Value;
        }
        else
        {
            monitoringParameters = monitoredItemArguments.MonitoringParameters;
        }

        if (this.DoesTransformSubscriptionParameters)
        {
            var transformResult = this.TransformSubscriptionParameters(monitoredItemArguments.SubscriptionParameters);
            if (!transformResult.Succeeded)
            {
                return ValueResult.FromFailed<EasyUAMonitoredItemArguments>(transformResult);
            }

            subscriptionParameters = transformResult.Value;
        }
        else
        {
            subscriptionParameters = monitoredItemArguments.SubscriptionParameters;
        }

        // Do not clone if not needed for anything
        if (ReferenceEquals(endpointDescriptor, monitoredItemArguments.EndpointDescriptor) &&
            ReferenceEquals(nodeDescriptor, monitoredItemArguments.NodeDescriptor) &&
            ReferenceEquals(monitoringParameters, monitoredItemArguments.MonitoringParameters) &&
            ReferenceEquals(subscriptionParameters, monitoredItemArguments.SubscriptionParameters))
        {
            return ValueResult.Success(monitoredItemArguments);
        }
        
        // The clone shares every unchanged part with the caller's arguments; for example, if only
        // the monitoring parameters changed, the endpoint, node and subscription parameter
        // references are the same objects.
        monitoredItemArguments = (EasyUAMonitoredItemArguments)monitoredItemArguments.MemberwiseClone();
        monitoredItemArguments.EndpointDescriptor = endpointDescriptor;
        monitoredItemArguments.MonitoringParameters = monitoringParameters;
        monitoredItemArguments.NodeDescriptor = nodeDescriptor;
        monitoredItemArguments.SubscriptionParameters = subscriptionParameters;

        return ValueResult.Success(monitoredItemArguments);
    }

    [NotNull]
    protected virtual ValueResult<UAMonitoringParameters> TransformMonitoringParameters([NotNull] UAMonitoringParameters monitoringParameters)
    {
        return ValueResult.Success(monitoringParameters);
    }

    /// <summary>
    /// Receives the rewritten endpoint from the node and monitored item paths, but the caller's
    /// original endpoint when resolving a call's method node.
    /// </summary>
    [NotNull]
    protected virtual ValueResult<UANodeDescriptor> TransformNodeDescriptor([NotNull] UAEndpointDescriptor endpointDescriptor, [NotNull] UANodeDescriptor nodeDescriptor)
    {
        return ValueResult.Success(nodeDescriptor);
    }

    [NotNull]
    protected virtual ValueResult<UASubscriptionParameters> TransformSubscriptionParameters([NotNull] UASubscriptionParameters subscriptionParameters)
    {
        return ValueResult.Success(subscriptionParameters);
    }

    /// <summary>
    /// Read, write and monitored item predicates all go through this, so an override changes the
    /// decision for all three.
    /// </summary>
    protected virtual bool WillTransformAttributeArguments(
        [NotNull] UAAttributeArguments attributeArguments)
    {
        return this.WillTransformNodeArguments(attributeArguments);
    }

    protected bool WillTransformBrowseArguments(
        [NotNull] UABrowseArguments browseArguments)
    {
        return this.WillTransformNodeArguments(browseArguments);
    }

    protected bool WillTransformCallArguments(
        [NotNull] UACallArguments callArguments)
    {
        // A call is transformed if its object node, its endpoint or its method node would change.
        return this.WillTransformNodeArguments(callArguments) || this.WillTransformNodeDescriptor(callArguments.MethodNodeDescriptor);
    }

    /// <summary>
    /// Returns false for anything other than a global discovery query, so Discover leaves such
    /// queries unchanged even with the endpoint switch on.
    /// </summary>
    protected virtual bool WillTransformDiscoveryQuery(
        [NotNull] UADiscoveryQuery discoveryQuery)
    {
        if (discoveryQuery is UAGlobalApplicationDiscoveryQuery gadq)
        {
            return this.WillTransformEndpointDescriptor(gadq.GdsEndpointDescriptor);
        }
        return false;
    }

    /// <summary>
    /// The per-item predicates default to false, so turning on only a Does switch still leaves
    /// browse, call, read, write and discovery requests unchanged until the matching predicate is
    /// overridden too.
    /// </summary>
    protected virtual bool WillTransformEndpointDescriptor(
        [NotNull] UAEndpointDescriptor endpointDescriptor)
    {
        return false;
    }

    protected bool WillTransformMonitoredItemArguments(
        [NotNull] EasyUAMonitoredItemArguments monitoredItemArguments)
    {
        // Unlike DoesTransformMonitoredItemArguments, this consults the per-item predicates, so a
        // derived class can skip items that would not change.
        return this.WillTransformAttributeArguments(monitoredItemArguments) || this.WillTransformMonitoringParameters(monitoredItemArguments.MonitoringParameters) || this.WillTransformSubscriptionParameters(monitoredItemArguments.SubscriptionParameters);
    }

    /// <summary>
    /// Node arguments are rewritten when either the endpoint or the node descriptor predicate says
    /// so.
    /// </summary>
    protected virtual bool WillTransformNodeArguments(
        [NotNull] UANodeArguments nodeArguments)
    {
        return this.WillTransformEndpointDescriptor(nodeArguments.EndpointDescriptor) || this.WillTransformNodeDescriptor(nodeArguments.NodeDescriptor);
    }

    protected virtual bool WillTransformNodeDescriptor([NotNull] UANodeDescriptor nodeDescriptor)
    {
        return false;
    }

    /// <summary>
    /// Used both when subscribing and in the handle-mapping change path to decide whether a change
    /// argument needs rewriting at all.
    /// </summary>
    protected virtual bool WillTransformMonitoringParameters([NotNull] UAMonitoringParameters monitoringParameters)
    {
        return false;
    }

    protected bool WillTransformReadArguments(
        [NotNull] UAReadArguments readArguments)
    {
        return this.WillTransformAttributeArguments(readArguments);
    }

    protected virtual bool WillTransformSubscriptionParameters([NotNull] UASubscriptionParameters subscriptionParameters)
    {
        return false;
    }

    protected bool WillTransformWriteArguments(
        [NotNull] UAWriteArguments writeArguments)
    {
        return this.WillTransformAttributeArguments(writeArguments);
    }
    #endregion
}
