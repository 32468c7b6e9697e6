using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Linq;
using System.Runtime.InteropServices;
using JetBrains.Annotations;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.ComponentModel.Internal;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Extensions.Internal;
using BriviNex.BaseLib.OperationModel;
using BriviNex.BaseLib.OperationModel.Generic;
using BriviNex.BaseLib.Testing;
using BriviNex.EasyOpc.AlarmsAndEvents.AddressSpace;
using BriviNex.EasyOpc.AlarmsAndEvents.Implementation;
using BriviNex.EasyOpc.AlarmsAndEvents.OperationModel;
using BriviNex.BaseLib.Collections.Generic.Internal.Extensions;
using BriviNex.BaseLib.Identification;
using BriviNex.BaseLib.Threading.Utilities;
using BriviNex.EasyOpc.OperationModel;

namespace BriviNex.EasyOpc.AlarmsAndEvents.Internal
{
////////////////////////////////////////////////////////////////////////////////////////////////////
/// <summary>   A delegating easy ae client. </summary>
////////////////////////////////////////////////////////////////////////////////////////////////////

[ComVisible(false)]
[InheritTesters(false)]
[DisplayName(@"Delegating Easy OPC-A&E Client")]
public class DelegatingEasyAEClient : ForwardingEasyAEClient
{

	// Cache for own members
	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	[NotNull]
	private readonly Lazy<HandleMappingEasyAEClient> _lazyHandleMappingClient;
	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	[NotNull]
	private readonly Lazy<CookieManager> _lazyCookieManager = new Lazy<CookieManager>(() => CookieManager.Create(803000000, true));
	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	[NotNull]
	private readonly Lazy<Dictionary<int, ValueTuple<EasyAEEventsSubscriptionArguments, Exception>>> _lazyFailedEventsSubscriptionDictionary = new Lazy<Dictionary<int, ValueTuple<EasyAEEventsSubscriptionArguments, Exception>>>(() => new Dictionary<int, ValueTuple<EasyAEEventsSubscriptionArguments, Exception>>());




////////////////////////////////////////////////////////////////////////////////////////////////////
/// <summary>   Constructor. </summary>
/// <param name="innerClient">  The inner client. </param>
////////////////////////////////////////////////////////////////////////////////////////////////////

public DelegatingEasyAEClient([NotNull] IEasyAEClient innerClient) : base(Always.PassThroughNonNull(innerClient, nameof(innerClient)))
{
	// Need to create _lazyHandleMappingClient here, as it references base.
	_lazyHandleMappingClient = new Lazy<HandleMappingEasyAEClient>(() => new HandleMappingEasyAEClient(this.CookieManager, innerClient));
	// Note: Nothing else here.
}

////////////////////////////////////////////////////////////////////////////////////////////////////
/// <summary>   Gets a value indicating whether the inner client is to be notified about delegated events. </summary>
/// <value> true if intercepts, false if it does not. </value>
////////////////////////////////////////////////////////////////////////////////////////////////////

protected virtual bool DoesInterceptNotification
{
	get => false;
}

////////////////////////////////////////////////////////////////////////////////////////////////////
/// <summary>   Gets a value indicating whether this descendant performs event arguments transformation back, except its Arguments member. </summary>
/// <value> true if does transform back notification event arguments except arguments, false if not. </value>
////////////////////////////////////////////////////////////////////////////////////////////////////

protected virtual bool DoesTransformBackNotificationEventArgsExceptArguments
{
	get => false;
}

////////////////////////////////////////////////////////////////////////////////////////////////////
/// <summary>   Gets a value indicating whether this descendant performs descriptor transformation. </summary>
/// <value> True if does transform node descriptor, false if not. </value>
////////////////////////////////////////////////////////////////////////////////////////////////////

[DebuggerBrowsable(DebuggerBrowsableState.Never)]
protected virtual bool DoesTransformNodeDescriptor
{
	get => false;
}

////////////////////////////////////////////////////////////////////////////////////////////////////
/// <summary>   Gets a value indicating whether this descendant performs subscription parameters transformation. </summary>
/// <value> true if does transform subscription parameters, false if not. </value>
////////////////////////////////////////////////////////////////////////////////////////////////////

protected virtual bool DoesTransformSubscriptionParameters
{
	// By default this follows DoesTransformSubscriptionFilter, which follows
	// DoesTransformNodeDescriptor. Overriding node transformation alone turns on the whole chain.
	get => DoesTransformSubscriptionFilter;
}

////////////////////////////////////////////////////////////////////////////////////////////////////
/// <summary>   Gets a value indicating whether this descendant performs events subscription item arguments transformation. </summary>
/// <value> true if does transform item subscription arguments, false if not. </value>
////////////////////////////////////////////////////////////////////////////////////////////////////

protected bool DoesTransformEventsSubscriptionArguments
{
	get => DoesTransformServerDescriptor || DoesTransformSubscriptionParameters;
}

////////////////////////////////////////////////////////////////////////////////////////////////////
/// <summary>   Gets a value indicating whether this descendant performs descriptor transformation. </summary>
/// <value> True if does transform server descriptor, false if not. </value>
////////////////////////////////////////////////////////////////////////////////////////////////////

protected virtual bool DoesTransformServerDescriptor
{
	get => false;
}

////////////////////////////////////////////////////////////////////////////////////////////////////
/// <summary>   Gets a value indicating whether this descendant performs subscription filter transformation. </summary>
/// <value> true if does transform subscription filter, false if not. </value>
////////////////////////////////////////////////////////////////////////////////////////////////////

protected virtual bool DoesTransformSubscriptionFilter
{
	get => DoesTransformNodeDescriptor;
}

////////////////////////////////////////////////////////////////////////////////////////////////////
/// <summary>   Gets a value indicating whether the events subscription arguments transformation can fail. </summary>
/// <value> true if events subscription arguments transformation can fail, false if not. </value>
////////////////////////////////////////////////////////////////////////////////////////////////////

protected virtual bool EventsSubscriptionArgumentsTransformationCanFail
{
	// Defaults to true, so any subclass that transforms arguments uses handle mapping unless it
	// overrides this to false.
	get => true;
}

////////////////////////////////////////////////////////////////////////////////////////////////////
/// <summary>   Callback, called when the new handle mapping easy ae client notification occurs. </summary>
/// <param name="sender">               Source of the event. </param>
/// <param name="notificationEventArgs">    Notification event information. </param>
////////////////////////////////////////////////////////////////////////////////////////////////////

protected override void InnerClientOnNotification(object sender, EasyAENotificationEventArgs notificationEventArgs)
{
	Always.RequiresNotNull(sender, nameof(sender));
	Always.RequiresNotNull(notificationEventArgs, nameof(notificationEventArgs));
	// Make sure the notification event args contain original user arguments object
	var innerNotificationEventArgs = notificationEventArgs;
	if (this.DoesUndelegateNotificationEventArgs)
	{
		// Unwraps before base raises the event, so handlers and the callback below both see the
		// arguments stored in this instance's delegation record.
		notificationEventArgs = UndelegateNotificationEventArgs(notificationEventArgs);
	}
	base.InnerClientOnNotification(sender, notificationEventArgs);
	// Reads the callback after unwrapping. The inner copy had its callback cleared, so only the
	// restored arguments carry it; a notification that was not unwrapped had its callback
	// invoked by the inner client already.
	var callback = notificationEventArgs.Arguments.Callback;
	// Call callback
	if ((callback != null) && !ReferenceEquals(notificationEventArgs, innerNotificationEventArgs))
	{
		InvokeNotificationEventHandler(callback, notificationEventArgs);
	}
}

////////////////////////////////////////////////////////////////////////////////////////////////////
/// <summary>   Transforms the back notification event arguments except arguments. </summary>
/// <param name="notificationEventArgs">  The notification event arguments. </param>
/// <returns>   The transformed back the notification event arguments except arguments. </returns>
////////////////////////////////////////////////////////////////////////////////////////////////////

[NotNull]
protected virtual EasyAENotificationEventArgs TransformBackNotificationEventArgsExceptArguments([NotNull] EasyAENotificationEventArgs notificationEventArgs)
{
	Always.RequiresNotNull(notificationEventArgs, nameof(notificationEventArgs));
	Always.RequiresState(this.DoesTransformBackNotificationEventArgsExceptArguments);
	return notificationEventArgs;
}

////////////////////////////////////////////////////////////////////////////////////////////////////
/// <summary>   Transforms the events subscription arguments. </summary>
/// <param name="eventsSubscriptionArguments">  The events subscription arguments. </param>
/// <returns>   The transformed events subscription arguments. </returns>
////////////////////////////////////////////////////////////////////////////////////////////////////

[NotNull]
protected virtual ValueResult<EasyAEEventsSubscriptionArguments> TransformEventsSubscriptionArguments([NotNull] EasyAEEventsSubscriptionArguments eventsSubscriptionArguments)
{
	Always.RequiresNotNull(eventsSubscriptionArguments, nameof(eventsSubscriptionArguments));
	Always.RequiresState(this.DoesTransformEventsSubscriptionArguments);

	// Transform server descriptor
	ServerDescriptor serverDescriptor = eventsSubscriptionArguments.ServerDescriptor;
	if ((this.DoesTransformServerDescriptor)
		&& (WillTransformServerDescriptor(serverDescriptor)))
	{
		var serverDescriptorTransformationResult = TransformServerDescriptor(serverDescriptor);
		if (!serverDescriptorTransformationResult.Succeeded)
			return ValueResult.FromFailed<EasyAEEventsSubscriptionArguments>(serverDescriptorTransformationResult);
		serverDescriptor = serverDescriptorTransformationResult.Value;
	}

	// Transform subscriptionParameters
	var subscriptionParameters = eventsSubscriptionArguments.SubscriptionParameters;
	if ((this.DoesTransformSubscriptionParameters)
		&& (WillTransformSubscriptionParameters(eventsSubscriptionArguments.ServerDescriptor, subscriptionParameters)))
	{
		// Uses the server descriptor that may already be transformed, but the Will check above is
		// asked with the original one.
		var subscriptionParametersTransformationResult = TransformSubscriptionParameters(serverDescriptor, subscriptionParameters);
		if (!subscriptionParametersTransformationResult.Succeeded)
			return ValueResult.FromFailed<EasyAEEventsSubscriptionArguments>(subscriptionParametersTransformationResult);
		subscriptionParameters = subscriptionParametersTransformationResult.Value;
	}

	// Recreate the object, using the transformation results
	eventsSubscriptionArguments = eventsSubscriptionArguments.MemberwiseClone();
	eventsSubscriptionArguments.ServerDescriptor = serverDescriptor;
	eventsSubscriptionArguments.SubscriptionParameters = subscriptionParameters;
	return ValueResult.Success(eventsSubscriptionArguments);
}

////////////////////////////////////////////////////////////////////////////////////////////////////
/// <summary>   Transforms the node descriptor. </summary>
/// <param name="serverDescriptor"> Information describing the server. </param>
/// <param name="nodeDescriptor">   Information describing the node. </param>
/// <returns>   The node descriptor. transformation result. </returns>
////////////////////////////////////////////////////////////////////////////////////////////////////

[NotNull]
protected virtual ValueResult<AENodeDescriptor> TransformNodeDescriptor([NotNull] ServerDescriptor serverDescriptor, [NotNull] AENodeDescriptor nodeDescriptor)
{
	Always.RequiresNotNull(serverDescriptor, nameof(serverDescriptor));
	Always.RequiresNotNull(nodeDescriptor, nameof(nodeDescriptor));
	Always.RequiresState(this.DoesTransformNodeDescriptor);
	// The default implementation does nothing
	return ValueResult.Success(nodeDescriptor);
}

////////////////////////////////////////////////////////////////////////////////////////////////////
/// <summary>   Transforms the server descriptor. </summary>
/// <param name="serverDescriptor"> Information describing the server. </param>
/// <returns>   The server descriptor transformation result. </returns>
////////////////////////////////////////////////////////////////////////////////////////////////////

[NotNull]
protected virtual ValueResult<ServerDescriptor> TransformServerDescriptor([NotNull] ServerDescriptor serverDescriptor)
{
	Always.RequiresNotNull(serverDescriptor, nameof(serverDescriptor));
	Always.RequiresState(this.DoesTransformServerDescriptor);
	// The default implementation does nothing
	return ValueResult.Success(serverDescriptor);
}

////////////////////////////////////////////////////////////////////////////////////////////////////
/// <summary>   Transforms the subscription filter. </summary>
/// <param name="serverDescriptor">     Information describing the server. </param>
/// <param name="subscriptionFilter">   The subscription filter. </param>
/// <returns>   The server descriptor transformation result. </returns>
////////////////////////////////////////////////////////////////////////////////////////////////////

[NotNull]
protected virtual ValueResult<AESubscriptionFilter> TransformSubscriptionFilter([NotNull] ServerDescriptor serverDescriptor, [NotNull] AESubscriptionFilter subscriptionFilter)
{
	Always.RequiresNotNull(serverDescriptor, nameof(serverDescriptor));
	Always.RequiresNotNull(subscriptionFilter, nameof(subscriptionFilter));
	Always.RequiresState(this.DoesTransformSubscriptionFilter);
	if (!this.DoesTransformNodeDescriptor)
		return ValueResult.Success(subscriptionFilter);

	bool anyChange = false;
	// Each area and source is passed through TransformNodeDescriptor. The first failure stops the
	// whole filter. If no element changes by reference, the original filter is returned unchanged.
	var areas = new AENodeDescriptor[subscriptionFilter.Areas.Length];
	for (int index = 0; index < subscriptionFilter.Areas.Length; index++)
	{
		var transformationResult = TransformNodeDescriptor(serverDescriptor, subscriptionFilter.Areas[index]);
		if (!transformationResult.Succeeded)
			return ValueResult.FromFailed<AESubscriptionFilter>(transformationResult);
		areas[index] = transformationResult.Value;
		if (!ReferenceEquals(transformationResult.Value, subscriptionFilter.Areas[index]))
			anyChange = true;
	}
	var sources = new AENodeDescriptor[subscriptionFilter.Sources.Length];
	for (int index = 0; index < subscriptionFilter.Sources.Length; index++)
	{
		var transformationResult = TransformNodeDescriptor(serverDescriptor, subscriptionFilter.Sources[index]);
		if (!transformationResult.Succeeded)
			return ValueResult.FromFailed<AESubscriptionFilter>(transformationResult);
		sources[index] = transformationResult.Value;
		if (!ReferenceEquals(transformationResult.Value, subscriptionFilter.Sources[index]))
			anyChange = true;
	}
	if (!anyChange)
		return ValueResult.Success(subscriptionFilter);
	var newFilter = subscriptionFilter.MemberwiseClone();
	newFilter.Areas = areas;
	newFilter.Sources = sources;
	return ValueResult.Success(newFilter);
}

////////////////////////////////////////////////////////////////////////////////////////////////////
/// <summary>   Transforms the subscription parameters. </summary>
/// <param name="serverDescriptor">         Information describing the server. </param>
/// <param name="subscriptionParameters">   Options specifying the subscription. </param>
/// <returns>   The server descriptor transformation result. </returns>
////////////////////////////////////////////////////////////////////////////////////////////////////

[NotNull]
protected virtual ValueResult<AESubscriptionParameters> TransformSubscriptionParameters([NotNull] ServerDescriptor serverDescriptor, [NotNull] AESubscriptionParameters subscriptionParameters)
{
	Always.RequiresNotNull(serverDescriptor, nameof(serverDescriptor));
	Always.RequiresNotNull(subscriptionParameters, nameof(subscriptionParameters));
	Always.RequiresState(this.DoesTransformSubscriptionParameters);

	// Transform filter
	var filterTransformationResult = TransformSubscriptionFilter(serverDescriptor, subscriptionParameters.Filter);
	if (!filterTransformationResult.Succeeded)
		return ValueResult.FromFailed<AESubscriptionParameters>(filterTransformationResult);
	AESubscriptionFilter filter = filterTransformationResult.Value;

	// When the filter is returned by reference unchanged, the parameters are returned unchanged
	// too, so callers can detect "no change" by reference.
	if (ReferenceEquals(filter, subscriptionParameters.Filter))
		return ValueResult.Success(subscriptionParameters);
	var newSubscriptionParameters = subscriptionParameters.MemberwiseClone();
	newSubscriptionParameters.Filter = filter;
	return ValueResult.Success(newSubscriptionParameters);
}

////////////////////////////////////////////////////////////////////////////////////////////////////
/// <summary>   Queries if the transformation of subscription item arguments will be performed by this. </summary>
/// <param name="eventsSubscriptionArguments">  The events subscription item arguments. </param>
/// <returns>   true if it will transform item subscription arguments, false if not. </returns>
////////////////////////////////////////////////////////////////////////////////////////////////////

protected bool WillTransformEventsSubscriptionArguments([NotNull] EasyAEEventsSubscriptionArguments eventsSubscriptionArguments)
{
	Always.RequiresNotNull(eventsSubscriptionArguments, nameof(eventsSubscriptionArguments));
	return WillTransformServerDescriptor(eventsSubscriptionArguments.ServerDescriptor)
		|| WillTransformSubscriptionParameters(eventsSubscriptionArguments.ServerDescriptor, eventsSubscriptionArguments.SubscriptionParameters);
}

////////////////////////////////////////////////////////////////////////////////////////////////////
/// <summary>   Queries if the transformation of node descriptor will be performed by this. </summary>
/// <param name="serverDescriptor"> Information describing the server. </param>
/// <param name="nodeDescriptor">   Information describing the node. </param>
/// <returns>   true if it will transform node descriptor, false if not. </returns>
////////////////////////////////////////////////////////////////////////////////////////////////////

protected virtual bool WillTransformNodeDescriptor([NotNull] ServerDescriptor serverDescriptor, [NotNull] AENodeDescriptor nodeDescriptor)
{
	Always.RequiresNotNull(serverDescriptor, nameof(serverDescriptor));
	Always.RequiresNotNull(nodeDescriptor, nameof(nodeDescriptor));
	return false;
}

////////////////////////////////////////////////////////////////////////////////////////////////////
/// <summary>   Queries if the transformation of server descriptor will be performed by this. </summary>
/// <param name="serverDescriptor"> Information describing the server. </param>
/// <returns>   true if it will transform server descriptor, false if not. </returns>
////////////////////////////////////////////////////////////////////////////////////////////////////

protected virtual bool WillTransformServerDescriptor([NotNull] ServerDescriptor serverDescriptor)
{
	Always.RequiresNotNull(serverDescriptor, nameof(serverDescriptor));
	return false;
}

////////////////////////////////////////////////////////////////////////////////////////////////////
/// <summary>   Queries if the transformation of subscription filter will be performed by this. </summary>
/// <param name="serverDescriptor">     Information describing the server. </param>
/// <param name="subscriptionFilter">   The subscription filter. </param>
/// <returns>   true if it will transform subscription filter, false if not. </returns>
////////////////////////////////////////////////////////////////////////////////////////////////////

protected virtual bool WillTransformSubscriptionFilter([NotNull] ServerDescriptor serverDescriptor, [NotNull] AESubscriptionFilter subscriptionFilter)
{
	Always.RequiresNotNull(serverDescriptor, nameof(serverDescriptor));
	Always.RequiresNotNull(subscriptionFilter, nameof(subscriptionFilter));

	// True when at least one area or source is reported for transformation. An empty filter yields
	// false.
	return subscriptionFilter.Areas.Any(descriptor => WillTransformNodeDescriptor(serverDescriptor, descriptor))
		|| subscriptionFilter.Sources.Any(descriptor => WillTransformNodeDescriptor(serverDescriptor, descriptor));
}

////////////////////////////////////////////////////////////////////////////////////////////////////
/// <summary>   Queries if the transformation of subscription parameters will be performed by this. </summary>
/// <param name="serverDescriptor">         Information describing the server. </param>
/// <param name="subscriptionParameters">   Options specifying the subscription. </param>
/// <returns>   true if it will transform subscription parameters, false if not. </returns>
////////////////////////////////////////////////////////////////////////////////////////////////////

protected virtual bool WillTransformSubscriptionParameters([NotNull] ServerDescriptor serverDescriptor, [NotNull] AESubscriptionParameters subscriptionParameters)
{
	Always.RequiresNotNull(serverDescriptor, nameof(serverDescriptor));
	Always.RequiresNotNull(subscriptionParameters, nameof(subscriptionParameters));
	return WillTransformSubscriptionFilter(serverDescriptor, subscriptionParameters.Filter);
}

[DebuggerBrowsable(DebuggerBrowsableState.Never)]
[NotNull]
private HandleMappingEasyAEClient HandleMappingClient
{
	get => _lazyHandleMappingClient.Value;
}

[DebuggerBrowsable(DebuggerBrowsableState.Never)]
[NotNull]
private CookieManager CookieManager
{
	get => _lazyCookieManager.Value;
}

[DebuggerBrowsable(DebuggerBrowsableState.Never)]
[NotNull]
private Dictionary<int, ValueTuple<EasyAEEventsSubscriptionArguments, Exception>> FailedEventsSubscriptionDictionary
{
	get => _lazyFailedEventsSubscriptionDictionary.Value;
}

[DebuggerBrowsable(DebuggerBrowsableState.Never)]
private bool RequiresBackEnd
{
	get => false;
}

[DebuggerBrowsable(DebuggerBrowsableState.Never)]
private bool RequiresHandleMapping
{
	// Handle mapping is needed only when argument transformation can fail. In that case this
	// client assigns handles itself, so failed subscriptions can keep a handle.
	get => (this.RequiresBackEnd) || (this.EventsSubscriptionArgumentsDelegationCanFail);
}

[DebuggerBrowsable(DebuggerBrowsableState.Never)]
[NotNull]
private IEasyAEClient SubscriptionTargetClient
{
	// Subscription queries and unsubscribe-all go to whichever client owns the handles: the inner
	// client, or the handle-mapping client when mapping is on.
	get => (!this.RequiresHandleMapping) ? this.InnerClient : (IEasyAEClient)HandleMappingClient;
}

////////////////////////////////////////////////////////////////////////////////////////////////////
/// <summary>   Queries if we should delegate events subscription arguments. </summary>
////////////////////////////////////////////////////////////////////////////////////////////////////

[DebuggerBrowsable(DebuggerBrowsableState.Never)]
private bool DoesDelegateEventsSubscriptionArguments
{
	// Any one of the three hooks means subscriptions are wrapped with a delegation record, so
	// notifications can be mapped back.
	get => this.DoesInterceptNotification || this.DoesTransformEventsSubscriptionArguments || this.DoesTransformBackNotificationEventArgsExceptArguments;
}

////////////////////////////////////////////////////////////////////////////////////////////////////
/// <summary>   Queries if we should undelegate notification event arguments. </summary>
////////////////////////////////////////////////////////////////////////////////////////////////////

[DebuggerBrowsable(DebuggerBrowsableState.Never)]
private bool DoesUndelegateNotificationEventArgs
{
	get => this.DoesInterceptNotification || this.DoesTransformEventsSubscriptionArguments || this.DoesTransformBackNotificationEventArgsExceptArguments;
}

////////////////////////////////////////////////////////////////////////////////////////////////////
/// <summary>   Gets a value indicating whether an events subscription delegation can fail. </summary>
/// <value>   true if arguments delegation can fail, false if not. </value>
////////////////////////////////////////////////////////////////////////////////////////////////////

[DebuggerBrowsable(DebuggerBrowsableState.Never)]
private bool EventsSubscriptionArgumentsDelegationCanFail
{
	get => this.DoesTransformEventsSubscriptionArguments && this.EventsSubscriptionArgumentsTransformationCanFail;
}

[NotNull]
[BriviNex.BaseLib.Annotations.Throws(typeof(OpcException))]
private AENodeDescriptor TransformNodeDescriptorIfNeeded([NotNull] ServerDescriptor serverDescriptor, [NotNull] AENodeDescriptor nodeDescriptor)
{
	if ((this.DoesTransformNodeDescriptor) && (WillTransformNodeDescriptor(serverDescriptor, nodeDescriptor)))
	{
		var transformationResult = TransformNodeDescriptor(serverDescriptor, nodeDescriptor);
		if (!transformationResult.Succeeded)
			throw OpcException.Create(transformationResult.Exception);
		nodeDescriptor = transformationResult.Value;
	}
	return nodeDescriptor;
}

[NotNull]
[BriviNex.BaseLib.Annotations.Throws(typeof(OpcException))]
private ServerDescriptor TransformServerDescriptorIfNeeded([NotNull] ServerDescriptor serverDescriptor)
{
	if ((this.DoesTransformServerDescriptor) && (WillTransformServerDescriptor(serverDescriptor)))
	{
		var transformationResult = TransformServerDescriptor(serverDescriptor);
		if (!transformationResult.Succeeded)
			throw OpcException.Create(transformationResult.Exception);
		serverDescriptor = transformationResult.Value;
	}
	return serverDescriptor;
}

////////////////////////////////////////////////////////////////////////////////////////////////////
/// <summary>   Undelegates the events subscription arguments. </summary>
/// <param name="itemSubscriptionArguments">  The events subscription arguments. </param>
/// <returns>   The transformed events subscription arguments. </returns>
////////////////////////////////////////////////////////////////////////////////////////////////////

[NotNull]
private EasyAEEventsSubscriptionArguments UndelegateEventsSubscriptionArguments([NotNull] EasyAEEventsSubscriptionArguments itemSubscriptionArguments)
{
	// Returns the arguments saved in the delegation record, or the input unchanged when the record
	// is missing or belongs to another instance.
	var delegationRecord = itemSubscriptionArguments.State as ComponentDelegationRecord<EasyAEEventsSubscriptionArguments, DelegatingEasyAEClient>;
	// A little extra check - make sure the record is for us
	if ((delegationRecord == null) || (!ReferenceEquals(delegationRecord.DelegatingComponent, this)))
		return itemSubscriptionArguments;
	return delegationRecord.Arguments;
}

////////////////////////////////////////////////////////////////////////////////////////////////////
/// <summary>   Undelegates the notification event arguments. </summary>
/// <param name="notificationEventArgs">    The notification event arguments. </param>
/// <returns>   The transformed notification event arguments. </returns>
////////////////////////////////////////////////////////////////////////////////////////////////////

[NotNull]
private EasyAENotificationEventArgs UndelegateNotificationEventArgs([NotNull] EasyAENotificationEventArgs notificationEventArgs)
{
	// Only a record created by this instance is unwrapped. A record from another delegating client
	// in the same chain passes through unchanged.
	var delegationRecord = notificationEventArgs.Arguments.State as ComponentDelegationRecord<EasyAEEventsSubscriptionArguments, DelegatingEasyAEClient>;
	// A little extra check - make sure the record is for us
	if ((delegationRecord == null) || (!ReferenceEquals(delegationRecord.DelegatingComponent, this)))
		return notificationEventArgs;

	// Clones the event args so the args the inner client raised are not changed.
	notificationEventArgs = (EasyAENotificationEventArgs)(object)notificationEventArgs.MemberwiseClone();
	notificationEventArgs.Arguments = delegationRecord.Arguments;
	if (this.DoesTransformBackNotificationEventArgsExceptArguments)
	{
		notificationEventArgs = TransformBackNotificationEventArgsExceptArguments(notificationEventArgs);
	}
	return notificationEventArgs;
}

////////////////////////////////////////////////////////////////////////////////////////////////////
/// <summary>   Queries if the delegation of arguments will be performed by this. </summary>
/// <param name="eventsSubscriptionArguments">  The arguments. </param>
/// <returns>   true if it will delegate arguments, false if not. </returns>
////////////////////////////////////////////////////////////////////////////////////////////////////

private bool WillDelegateEventsSubscriptionArguments([NotNull] EasyAEEventsSubscriptionArguments eventsSubscriptionArguments)
{
	return (this.DoesInterceptNotification)
		|| (this.DoesTransformBackNotificationEventArgsExceptArguments)
		|| ((this.DoesTransformEventsSubscriptionArguments) && (WillTransformEventsSubscriptionArguments(eventsSubscriptionArguments)))
	;
}

////////////////////////////////////////////////////////////////////////////////////////////////////
/// <summary>   Queries if the delegation of subscription filter will be performed by this. </summary>
/// <param name="serverDescriptor">     Information describing the server. </param>
/// <param name="subscriptionFilter">   The subscription filter. </param>
/// <returns>   true if it will delegate subscription filter, false if not. </returns>
////////////////////////////////////////////////////////////////////////////////////////////////////

protected virtual bool WillDelegateSubscriptionFilter([NotNull] ServerDescriptor serverDescriptor, [NotNull] AESubscriptionFilter subscriptionFilter)
{
	Always.RequiresNotNull(serverDescriptor, nameof(serverDescriptor));
	Always.RequiresNotNull(subscriptionFilter, nameof(subscriptionFilter));

	return (this.DoesTransformSubscriptionFilter) && (WillTransformSubscriptionFilter(serverDescriptor, subscriptionFilter));
}

////////////////////////////////////////////////////////////////////////////////////////////////////
/// <summary>   Delegated acknowledge condition. </summary>
/// <param name="serverDescriptor">     Information describing the server. </param>
/// <param name="sourceDescriptor">     Information describing the source. </param>
/// <param name="conditionName">        Name of the condition. </param>
/// <param name="activeTime">           The active time. </param>
/// <param name="cookie">               The cookie. </param>
/// <param name="acknowledgerId">       The acknowledger ID. </param>
/// <param name="comment">              The comment. </param>
////////////////////////////////////////////////////////////////////////////////////////////////////

[BriviNex.BaseLib.Annotations.Throws(typeof(ArgumentNullException))]
[BriviNex.BaseLib.Annotations.Throws(typeof(ArgumentOutOfRangeException))]
[BriviNex.BaseLib.Annotations.Throws(typeof(OpcException))]
public override void AcknowledgeCondition(ServerDescriptor serverDescriptor, AENodeDescriptor sourceDescriptor, string conditionName, DateTime activeTime, [ValueLimits(0, uint.MaxValue)] long cookie, string acknowledgerId, string comment)
{
	Always.RequiresNotNull(serverDescriptor, nameof(serverDescriptor));
	Always.RequiresNotNull(sourceDescriptor, nameof(sourceDescriptor));
	Always.RequiresNotNull(conditionName, nameof(conditionName));
	// activeTime must be UTC. AEUtilities.ValidateCookie checks the cookie, declared to lie within
	// 0 to uint.MaxValue.
	Always.Requires(activeTime.Kind == DateTimeKind.Utc, "The argument activeTime must be in UTC.");
	AEUtilities.ValidateCookie(cookie, nameof(cookie));
	Always.RequiresNotNull(acknowledgerId, nameof(acknowledgerId));
	Always.RequiresNotNull(comment, nameof(comment));
	// The server descriptor is transformed first, because node transformation is asked against the
	// transformed server.
	serverDescriptor = TransformServerDescriptorIfNeeded(serverDescriptor);
	sourceDescriptor = TransformNodeDescriptorIfNeeded(serverDescriptor, sourceDescriptor);
	base.AcknowledgeCondition(serverDescriptor, sourceDescriptor, conditionName, activeTime, cookie, acknowledgerId, comment);
}

////////////////////////////////////////////////////////////////////////////////////////////////////
/// <summary>   Delegated browse nodes. </summary>
/// <param name="serverDescriptor">     Information describing the server. </param>
/// <param name="parentNodeDescriptor"> Information describing the parent node. </param>
/// <param name="browseParameters">     Options for controlling the browse. </param>
/// <returns>   An AENodeElementCollection. </returns>
////////////////////////////////////////////////////////////////////////////////////////////////////

public override AENodeElementCollection BrowseNodes(ServerDescriptor serverDescriptor, AENodeDescriptor parentNodeDescriptor, AEBrowseParameters browseParameters)
{
	Always.RequiresNotNull(serverDescriptor, nameof(serverDescriptor));
	Always.RequiresNotNull(parentNodeDescriptor, nameof(parentNodeDescriptor));
	Always.RequiresNotNull(browseParameters, nameof(browseParameters));
	serverDescriptor = TransformServerDescriptorIfNeeded(serverDescriptor);
	parentNodeDescriptor = TransformNodeDescriptorIfNeeded(serverDescriptor, parentNodeDescriptor);
	return base.BrowseNodes(serverDescriptor, parentNodeDescriptor, browseParameters);
}

////////////////////////////////////////////////////////////////////////////////////////////////////
/// <summary>   Delegated change event subscription. </summary>
/// <param name="handle">           The handle. </param>
/// <param name="notificationRate"> The notification rate. </param>
/// <param name="filter">           Specifies the filter. </param>
/// <param name="active">           true if active. </param>
////////////////////////////////////////////////////////////////////////////////////////////////////

public override void ChangeEventSubscription(int handle, int notificationRate, AESubscriptionFilter filter, bool active)
{
	// Note: Ignores cookie, event types
	AEUtilities.ValidateNotificationRate(notificationRate, nameof(notificationRate));
	Always.RequiresNotNull(filter, nameof(filter));

	if (!this.DoesDelegateEventsSubscriptionArguments)
	{
		base.ChangeEventSubscription(handle, notificationRate, filter, active);
		return;
	}
	if (!this.RequiresBackEnd)
	{
		if (!this.RequiresHandleMapping)
		{
			var filterForInnerClient = filter;
			if (DoesTransformSubscriptionFilter)
			{
				var oldExtendedSubscriptionArguments = this.InnerClient.GetEventsSubscriptionArguments(handle);
				// Transforms against the server descriptor of the current inner subscription.
				// .Value is taken without checking Succeeded, because this path runs only when the
				// transformation cannot fail.
				filterForInnerClient = TransformSubscriptionFilter(oldExtendedSubscriptionArguments.ServerDescriptor, filter).Value;
			}
			this.InnerClient.ChangeEventSubscription(handle, notificationRate, filterForInnerClient, active);
			return;
		}
		DelegatedChangeEventSubscription(handle, notificationRate, filter, active);
		return;
	}
	throw new NotImplementedException().SetErrorId("BriviNex.{46AE01F6}");
}

////////////////////////////////////////////////////////////////////////////////////////////////////
/// <summary>   Gets the condition state. </summary>
/// <param name="serverDescriptor"> Information describing the server. </param>
/// <param name="sourceDescriptor"> Information describing the source. </param>
/// <param name="conditionName">    Name of the condition. </param>
/// <param name="attributes">       The attributes. </param>
/// <returns>   The condition state. </returns>
////////////////////////////////////////////////////////////////////////////////////////////////////

public override AEConditionState GetConditionState(ServerDescriptor serverDescriptor, AENodeDescriptor sourceDescriptor, string conditionName, long[] attributes)
{
	Always.RequiresNotNull(serverDescriptor, nameof(serverDescriptor));
	Always.RequiresNotNull(sourceDescriptor, nameof(sourceDescriptor));
	Always.RequiresNotNull(conditionName, nameof(conditionName));
	Always.RequiresNotNull(attributes, nameof(attributes));

	serverDescriptor = TransformServerDescriptorIfNeeded(serverDescriptor);
	sourceDescriptor = TransformNodeDescriptorIfNeeded(serverDescriptor, sourceDescriptor);
	return base.GetConditionState(serverDescriptor, sourceDescriptor, conditionName, attributes);
}

////////////////////////////////////////////////////////////////////////////////////////////////////
/// <summary>   Gets a EasyAEEventsSubscriptionArguments. </summary>
/// <param name="handle">   The handle. </param>
/// <returns>   The EasyAEEventsSubscriptionArguments. </returns>
////////////////////////////////////////////////////////////////////////////////////////////////////

public override EasyAEEventsSubscriptionArguments GetEventsSubscriptionArguments(int handle)
{
	if (!this.RequiresBackEnd)
	{
		var itemSubscriptionArguments = this.SubscriptionTargetClient.GetEventsSubscriptionArguments(handle);
		if (DoesDelegateEventsSubscriptionArguments)
		{
			itemSubscriptionArguments = UndelegateEventsSubscriptionArguments(itemSubscriptionArguments);
		}
		return itemSubscriptionArguments;
	}
	throw new NotImplementedException().SetErrorId("BriviNex.{F95B8778}");
}

////////////////////////////////////////////////////////////////////////////////////////////////////
/// <summary>   Query if 'handle' is known events subscription handle. </summary>
/// <param name="handle">   The handle to unsubscribe. </param>
/// <returns>   true if known handle, false if not. </returns>
////////////////////////////////////////////////////////////////////////////////////////////////////

public override bool IsKnownEventsSubscriptionHandle(int handle)
{
	// With handle mapping, the caller's handles are known to the handle-mapping client or to the
	// failed dictionary, not to the inner client.
	if (!this.RequiresBackEnd)
	{
		return (this.RequiresHandleMapping)
			? HandleMappingClient.IsKnownEventsSubscriptionHandle(handle) || FailedEventsSubscriptionDictionary.ContainsKey(handle)
			: base.IsKnownEventsSubscriptionHandle(handle);
	}
	throw new NotImplementedException().SetErrorId("BriviNex.{B03E2C97}");
}

////////////////////////////////////////////////////////////////////////////////////////////////////
/// <summary>   Pull up to 'maximumCount' notification events. </summary>
/// <param name="maximumCount">         Number of maximums. </param>
/// <param name="millisecondsTimeout">  The milliseconds timeout. </param>
/// <returns>   An array of easy ae notification event arguments. </returns>
////////////////////////////////////////////////////////////////////////////////////////////////////

[BriviNex.BaseLib.Annotations.Throws(typeof(ArgumentOutOfRangeException))]
public override EasyAENotificationEventArgs[] PullMultipleNotifications([ValueLimits(1, int.MaxValue)] int maximumCount, [ValueLimits(-1, int.MaxValue)] int millisecondsTimeout)
{
	Always.Requires<ArgumentOutOfRangeException>(maximumCount >= 1, nameof(maximumCount));
	// The timeout may be -1 or any value from 0 up, as TimeoutUtilities.IsValidTimeout allows.
	Always.Requires<ArgumentOutOfRangeException>(TimeoutUtilities.IsValidTimeout(millisecondsTimeout), nameof(millisecondsTimeout));

	var notifications = base.PullMultipleNotifications(maximumCount, millisecondsTimeout);
	// A null result from base is passed on unchanged.
	if (notifications == null)
		return null;
	if (this.DoesUndelegateNotificationEventArgs)
		notifications = notifications.AsParallel().AsOrdered().Select(UndelegateNotificationEventArgs).ToArray();
	return notifications;
}

////////////////////////////////////////////////////////////////////////////////////////////////////
/// <summary>   Delegated query condition class information. </summary>
/// <param name="serverDescriptor">     Information describing the server. </param>
/// <param name="eventTypes">           Type of the condition event. </param>
/// <returns>   An AECategoryElementCollection. </returns>
////////////////////////////////////////////////////////////////////////////////////////////////////

public override AECategoryElementCollection QueryEventCategories(ServerDescriptor serverDescriptor, AEEventType eventTypes)
{
	Always.RequiresNotNull(serverDescriptor, nameof(serverDescriptor));
	Always.RequiresNotNull(eventTypes, nameof(eventTypes));
	serverDescriptor = TransformServerDescriptorIfNeeded(serverDescriptor);
	return base.QueryEventCategories(serverDescriptor, eventTypes);
}

////////////////////////////////////////////////////////////////////////////////////////////////////
/// <summary>   Delegated query source conditions. </summary>
/// <param name="serverDescriptor">     Information describing the server. </param>
/// <param name="sourceNodeDescriptor">     Information describing the source. </param>
/// <returns>   An AEConditionElementCollection. </returns>
////////////////////////////////////////////////////////////////////////////////////////////////////

public override AEConditionElementCollection QuerySourceConditions(ServerDescriptor serverDescriptor, AENodeDescriptor sourceNodeDescriptor)
{
	Always.RequiresNotNull(serverDescriptor, nameof(serverDescriptor));
	Always.RequiresNotNull(sourceNodeDescriptor, nameof(sourceNodeDescriptor));
	// The qualified name is checked before transformation, so the check applies to the caller's
	// descriptor.
	Always.Requires(sourceNodeDescriptor.QualifiedName != null, $"{nameof(sourceNodeDescriptor)}.{nameof(sourceNodeDescriptor.QualifiedName)}");
	serverDescriptor = TransformServerDescriptorIfNeeded(serverDescriptor);
	sourceNodeDescriptor = TransformNodeDescriptorIfNeeded(serverDescriptor, sourceNodeDescriptor);
	return base.QuerySourceConditions(serverDescriptor, sourceNodeDescriptor);
}

////////////////////////////////////////////////////////////////////////////////////////////////////
/// <summary>   Delegated refresh event subscription. </summary>
/// <param name="handle">   The handle. </param>
////////////////////////////////////////////////////////////////////////////////////////////////////

public override void RefreshEventSubscription(int handle)
{
	if (!this.RequiresBackEnd)
	{
		if (!this.RequiresHandleMapping)
		{
			base.RefreshEventSubscription(handle);
		}
		else
		{
			// A failed handle has no inner subscription to refresh, so it is skipped without
			// error.
			if (!FailedEventsSubscriptionDictionary.ContainsKey(handle))
			{
				HandleMappingClient.RefreshEventSubscription(handle);
			}
		}
		return;
	}
	throw new NotImplementedException().SetErrorId("BriviNex.{83870AC3}");
}

////////////////////////////////////////////////////////////////////////////////////////////////////
/// <summary>   Delegated subscribe events. </summary>
/// <param name="arguments">    The arguments. </param>
/// <returns>   The new subscription handle. </returns>
////////////////////////////////////////////////////////////////////////////////////////////////////

public override int SubscribeEvents(EasyAEEventsSubscriptionArguments arguments)
{
	Always.RequiresNotNull(arguments, nameof(arguments));
	if (!this.DoesDelegateEventsSubscriptionArguments)
	{
		return base.SubscribeEvents(arguments);
	}
	if (!this.RequiresBackEnd)
	{
		if (!this.RequiresHandleMapping)
		{
			// Without handle mapping the transformation is not expected to fail, so Value is used
			// without checking Succeeded.
			var delegationResult = DelegateEventsSubscriptionArguments(arguments);
			return this.InnerClient.SubscribeEvents(delegationResult.Value);
		}
		// The handle is chosen here, before subscribing, so a subscription that fails
		// transformation still gets a handle and can be tracked in the failed dictionary.
		int newHandle = ObtainNewHandle();
		DelegatedSubscribeEventsWithHandleMapping(newHandle, arguments);
		return newHandle;
	}
	throw new NotImplementedException().SetErrorId("BriviNex.{00ECEADE}");
}

////////////////////////////////////////////////////////////////////////////////////////////////////
/// <summary>   Delegated unsubscribe all events. </summary>
////////////////////////////////////////////////////////////////////////////////////////////////////

public override void UnsubscribeAllEvents()
{
	if (!this.RequiresBackEnd)
	{
		// Goes to the target client only. Entries in the failed dictionary are not removed here.
		this.SubscriptionTargetClient.UnsubscribeAllEvents();
		return;
	}
	throw new NotImplementedException().SetErrorId("BriviNex.{77C4E0DE}");
}

////////////////////////////////////////////////////////////////////////////////////////////////////
/// <summary>   Delegated unsubscribe events. </summary>
/// <param name="handle">   The handle. </param>
////////////////////////////////////////////////////////////////////////////////////////////////////

public override void UnsubscribeEvents(int handle)
{
	if (!this.RequiresBackEnd)
	{
		if (!this.RequiresHandleMapping)
		{
			this.InnerClient.UnsubscribeEvents(handle);
			return;
		}
		DelegatedUnsubscribeEventsWithHandleMapping(handle);
		return;
	}
	throw new NotImplementedException().SetErrorId("BriviNex.{A62CC46D}");
}

////////////////////////////////////////////////////////////////////////////////////////////////////
/// <summary>   Delegated change event subscription. </summary>
/// <param name="handle">           The handle. </param>
/// <param name="notificationRate"> The notification rate. </param>
/// <param name="filter">           Specifies the filter. </param>
/// <param name="active">           true if active. </param>
////////////////////////////////////////////////////////////////////////////////////////////////////

private void DelegatedChangeEventSubscription(int handle, int notificationRate, [NotNull] AESubscriptionFilter filter, bool active)
{
	// Note: Ignores cookie, notification event delegation, and event handler
	AEUtilities.ValidateNotificationRate(notificationRate, nameof(notificationRate));
	// Check if this handle has failed
	bool hasFailed = FailedEventsSubscriptionDictionary.TryGetValue(handle, out var failedEventsSubscription);
	EasyAEEventsSubscriptionArguments eventsSubscriptionArguments = hasFailed
		? failedEventsSubscription.Item1
		: HandleMappingClient.GetEventsSubscriptionArguments(handle);

	// Subscription filter transformation
	if (!WillDelegateSubscriptionFilter(eventsSubscriptionArguments.ServerDescriptor, filter))
	{
		// Common case - just forward the call
		// A handle whose subscription failed has no inner subscription. The change is applied to
		// the stored copy and reported again as a failure notification instead of being forwarded.
		if (hasFailed)
		{
			// There is an entry in the failed subscriptions dictionary (with handle as a key)
			// Modify the the saved arguments and update the dictionary
			var itemSubscriptionArguments = (EasyAEEventsSubscriptionArguments)failedEventsSubscription.Item1.MemberwiseClone();
			var subscriptionParameters = itemSubscriptionArguments.SubscriptionParameters.MemberwiseClone();
			subscriptionParameters.NotificationRate = notificationRate;
			subscriptionParameters.Filter = filter;
			subscriptionParameters.Active = active;
			itemSubscriptionArguments.SubscriptionParameters = subscriptionParameters;
			// Fire update event
			FailedEventsSubscriptionDictionary.Remove(handle);
			FailedSubscribeEvents(handle, itemSubscriptionArguments, failedEventsSubscription.Item2);
		}
		else
		{
			InnerChangeEventSubscription(HandleMappingClient, handle, notificationRate, filter, active);
		}
		return;
	}
	// Item subscription filter extended transformation
	var entry = GetChangeEntry(HandleMappingClient, handle, notificationRate, filter, active);

	// OriginalException is non-null when the handle is in the failed dictionary.
	bool isOriginalSuccessful = entry.OriginalException == null;
	bool isTransformationSuccessful = entry.TransformationException == null;
	// All the 4 possibilities of changes
	if ((!isOriginalSuccessful) && (!isTransformationSuccessful))
	{
		// Change deferred
		FailedChangeEventSubscription(handle, entry.NotificationRate, entry.Transformed, entry.Active, entry.TransformationException);
	}
	else if ((!isOriginalSuccessful) && (isTransformationSuccessful))
	{
		// Move from deferred to original
		FailedEventsSubscriptionDictionary.Remove(entry.Handle);
		var newItemSubscriptionArguments = new EasyAEEventsSubscriptionArguments(entry.Arguments);
		newItemSubscriptionArguments.SubscriptionParameters.Active = entry.Active;
		newItemSubscriptionArguments.SubscriptionParameters.Filter = entry.Transformed;
		newItemSubscriptionArguments.SubscriptionParameters.NotificationRate = entry.NotificationRate;
		HandleMappingClient.MappedSubscribeEvents(entry.Handle, newItemSubscriptionArguments);
	}
	else if ((isOriginalSuccessful) && (!isTransformationSuccessful))
	{
		// Move from original to deferred
		HandleMappingClient.UnsubscribeEvents(entry.Handle);
		var newItemSubscriptionArguments = new EasyAEEventsSubscriptionArguments(entry.Arguments);
		newItemSubscriptionArguments.SubscriptionParameters.Active = entry.Active;
		newItemSubscriptionArguments.SubscriptionParameters.Filter = entry.Transformed;
		newItemSubscriptionArguments.SubscriptionParameters.NotificationRate = entry.NotificationRate;
		FailedSubscribeEvents(entry.Handle, newItemSubscriptionArguments, entry.TransformationException);
	}
	else
	{
		// Change original
		InnerChangeEventSubscription(HandleMappingClient, entry.Handle, entry.NotificationRate, entry.Transformed, entry.Active);
	}
}

////////////////////////////////////////////////////////////////////////////////////////////////////
/// <summary>   Delegated subscribe events with handle mapping. </summary>
/// <param name="handle">                       The handle. </param>
/// <param name="eventsSubscriptionArguments">  The events subscription arguments). </param>
////////////////////////////////////////////////////////////////////////////////////////////////////

private void DelegatedSubscribeEventsWithHandleMapping(int handle, [NotNull] EasyAEEventsSubscriptionArguments eventsSubscriptionArguments)
{
	if (!WillDelegateEventsSubscriptionArguments(eventsSubscriptionArguments))
	{
		HandleMappingClient.MappedSubscribeEvents(handle, eventsSubscriptionArguments);
		return;
	}

	var delegationResult = DelegateEventsSubscriptionArguments(eventsSubscriptionArguments);
	if (delegationResult.Succeeded)
	{
		HandleMappingClient.MappedSubscribeEvents(handle, delegationResult.Value);
		return;
	}
	// Request transformation failed
	FailedSubscribeEvents(handle, eventsSubscriptionArguments, delegationResult.Exception);
}

////////////////////////////////////////////////////////////////////////////////////////////////////
/// <summary>   Delegated unsubscribe events with handle mapping. </summary>
/// <param name="handleToUnsubscribe">   The handle. </param>
////////////////////////////////////////////////////////////////////////////////////////////////////

private void DelegatedUnsubscribeEventsWithHandleMapping(int handleToUnsubscribe)
{
	// A failed handle has no inner subscription, so it is only removed from the dictionary.
	// Otherwise the call goes to the handle-mapping client.
	if (!FailedEventsSubscriptionDictionary.Remove(handleToUnsubscribe))
	{
		HandleMappingClient.UnsubscribeEvents(handleToUnsubscribe);
	}
}

////////////////////////////////////////////////////////////////////////////////////////////////////
/// <summary>   Delegates the transformation of subscription item arguments. </summary>
/// <param name="eventsSubscriptionArguments">  The arguments. </param>
/// <returns>   The delegated arguments. </returns>
////////////////////////////////////////////////////////////////////////////////////////////////////

[NotNull]
private ValueResult<EasyAEEventsSubscriptionArguments> DelegateEventsSubscriptionArguments([NotNull] EasyAEEventsSubscriptionArguments eventsSubscriptionArguments)
{
	// Transform original arguments, if needed
	var originalEventsSubscriptionArguments = eventsSubscriptionArguments;
	if (this.DoesTransformEventsSubscriptionArguments)
	{
		var transformationResult = TransformEventsSubscriptionArguments(eventsSubscriptionArguments);
		if (!transformationResult.Succeeded)
			return transformationResult;
		// From here on the transformed arguments are sent inward, while the delegation record
		// holds the original values.
		eventsSubscriptionArguments = transformationResult.Value;
	}

	// Save it in delegation record
	EasyAEEventsSubscriptionArguments newItemSubscriptionArguments = eventsSubscriptionArguments.MemberwiseClone();
	// The record keeps a separate copy of the original arguments together with this instance.
	// Undelegate looks for both to give the arguments back. The state object the caller supplied
	// is replaced, so it travels only inside that copy.
	newItemSubscriptionArguments.State = new ComponentDelegationRecord<EasyAEEventsSubscriptionArguments, DelegatingEasyAEClient>(new EasyAEEventsSubscriptionArguments(originalEventsSubscriptionArguments), this);
	// The callback is cleared on the copy sent inward, so the inner client does not invoke it.
	// InnerClientOnNotification calls it once, after restoring the arguments.
	newItemSubscriptionArguments.Callback = null;
	return ValueResult.Success(newItemSubscriptionArguments);
}

////////////////////////////////////////////////////////////////////////////////////////////////////
/// <summary>   Failed change event subscription. </summary>
/// <param name="handle">               The handle. </param>
/// <param name="notificationRate">     The notification rate. </param>
/// <param name="filter">               Specifies the filter. </param>
/// <param name="active">               true if active. </param>
/// <param name="exception">            The exception. </param>
////////////////////////////////////////////////////////////////////////////////////////////////////

private void FailedChangeEventSubscription(int handle, int notificationRate, [NotNull] AESubscriptionFilter filter, bool active, [NotNull] Exception exception)
{
	// Precondition: the handle must already be in the failed dictionary, or the indexer throws
	// KeyNotFoundException. Callers reach here only when GetChangeEntry reported an original
	// exception, and that only comes from this dictionary.
	var newItemSubscriptionArguments = FailedEventsSubscriptionDictionary[handle].Item1;
	newItemSubscriptionArguments.SubscriptionParameters.NotificationRate = notificationRate;
	newItemSubscriptionArguments.SubscriptionParameters.Filter = new AESubscriptionFilter(filter);
	newItemSubscriptionArguments.SubscriptionParameters.Active = active;
	// The same tuple object from the dictionary was changed in place above; writing it back
	// replaces only the stored exception with the latest transformation failure.
	FailedEventsSubscriptionDictionary[handle] = new ValueTuple<EasyAEEventsSubscriptionArguments, Exception>(newItemSubscriptionArguments, exception);
	// Setup notification event args
	var notificationEventArgs = new EasyAENotificationEventArgs(newItemSubscriptionArguments) { Exception = exception };
	if (this.DoesTransformBackNotificationEventArgsExceptArguments)
	{
		notificationEventArgs = TransformBackNotificationEventArgsExceptArguments(notificationEventArgs);
	}
	InvokeNotificationEventAndCallback(notificationEventArgs);
}

////////////////////////////////////////////////////////////////////////////////////////////////////
/// <summary>   Failed events subscription. </summary>
/// <param name="handle">                       The handle. </param>
/// <param name="eventsSubscriptionArguments">  The events subscription arguments. </param>
/// <param name="exception">                    The exception. </param>
////////////////////////////////////////////////////////////////////////////////////////////////////

private void FailedSubscribeEvents(int handle, [NotNull] EasyAEEventsSubscriptionArguments eventsSubscriptionArguments, [NotNull] Exception exception)
{
	// We need to store a copy, since code in consuming functions can modify the argument structures, e.g. StatePairArray
	var eventsSubscriptionArgumentsCopy = new EasyAEEventsSubscriptionArguments(eventsSubscriptionArguments);
	// AddNew stores the copy keyed by handle. Notification handlers get this same stored copy.
	FailedEventsSubscriptionDictionary.AddNew(handle, new ValueTuple<EasyAEEventsSubscriptionArguments, Exception>(eventsSubscriptionArgumentsCopy, exception));
	// Setup notification event args
	var notificationEventArgs = new EasyAENotificationEventArgs(eventsSubscriptionArgumentsCopy) { Exception = exception };
	if (this.DoesTransformBackNotificationEventArgsExceptArguments)
	{
		notificationEventArgs = TransformBackNotificationEventArgsExceptArguments(notificationEventArgs);
	}
	InvokeNotificationEventAndCallback(notificationEventArgs);
}

////////////////////////////////////////////////////////////////////////////////////////////////////
/// <summary>   Gets a change entry. </summary>
/// <param name="client">           The client for which the entry is to be made. </param>
/// <param name="handle">           The handle. </param>
/// <param name="notificationRate"> The notification rate. </param>
/// <param name="filter">           Specifies the filter. </param>
/// <param name="active">           true if active and fills in this structure. </param>
/// <returns>   The change entry. </returns>
////////////////////////////////////////////////////////////////////////////////////////////////////

private (int Handle, EasyAEEventsSubscriptionArguments Arguments, Exception OriginalException, Exception TransformationException, int NotificationRate, AESubscriptionFilter Transformed, bool Active) GetChangeEntry([NotNull] IEasyAEClient client, int handle, int notificationRate, [NotNull] AESubscriptionFilter filter, bool active)
{
	ValueTuple<EasyAEEventsSubscriptionArguments, Exception> eventsSubscription;
	// A failed handle supplies its stored arguments and exception; otherwise the change entry is
	// built from the live client, and OriginalException is null.
	if (this.FailedEventsSubscriptionDictionary.ContainsKey(handle))
	{
		eventsSubscription = GetFailedEventsSubscription(handle);
	}
	else
	{
		var oldEventsSubscriptionArguments = client.GetEventsSubscriptionArguments(handle);
		var newContextSubscriptionArguments = UndelegateEventsSubscriptionArguments(oldEventsSubscriptionArguments);
		eventsSubscription = new ValueTuple<EasyAEEventsSubscriptionArguments, Exception>(newContextSubscriptionArguments, null);
	}

	var arguments = eventsSubscription.Item1;
	var originalException = eventsSubscription.Item2;

	Exception transformationException = null;
	var transformedFilter = filter;
	// The filter is transformed against the server descriptor held in the stored, untransformed
	// arguments. TransformationException and Value both come from one result, and on failure the
	// Value used here may not be meaningful.
	if (DoesTransformSubscriptionFilter && WillTransformSubscriptionFilter(arguments.ServerDescriptor, transformedFilter))
	{
		var transformationResult = TransformSubscriptionFilter(arguments.ServerDescriptor, transformedFilter);
		transformationException = transformationResult.Exception;
		transformedFilter = transformationResult.Value;
	}

	return new ValueTuple<int, EasyAEEventsSubscriptionArguments, Exception, Exception, int, AESubscriptionFilter, bool>(
			handle,
			arguments,
			originalException,
			transformationException,
			notificationRate,
			transformedFilter,
			active
		);
}

////////////////////////////////////////////////////////////////////////////////////////////////////
/// <summary>   Gets the failed events subscription. </summary>
/// <param name="handle">   The handle. </param>
/// <returns>   The failed events subscription. </returns>
////////////////////////////////////////////////////////////////////////////////////////////////////

private ValueTuple<EasyAEEventsSubscriptionArguments, Exception> GetFailedEventsSubscription(int handle)
{
	return FailedEventsSubscriptionDictionary[handle];
}

////////////////////////////////////////////////////////////////////////////////////////////////////
/// <summary>   Inner change event subscription. </summary>
/// <param name="client">           The client. </param>
/// <param name="handle">           The handle. </param>
/// <param name="notificationRate"> The notification rate. </param>
/// <param name="filter">           Specifies the filter. </param>
/// <param name="active">           true if active. </param>
////////////////////////////////////////////////////////////////////////////////////////////////////

private void InnerChangeEventSubscription([NotNull] IEasyAEClient client, int handle, int notificationRate, [NotNull] AESubscriptionFilter filter, bool active)
{
	AEUtilities.ValidateNotificationRate(notificationRate, nameof(notificationRate));
	client.ChangeEventSubscription(handle, notificationRate, filter, active);
	if (this.DoesDelegateEventsSubscriptionArguments)
	{
		var newContextSubscriptionArguments = client.GetEventsSubscriptionArguments(handle);
		// Takes the stored record arguments (or the inner arguments when there is no record) and
		// sets the new rate, filter and active flag on them in place. This keeps
		// GetEventsSubscriptionArguments returning the current values.
		var oldItemSubscriptionArguments = UndelegateEventsSubscriptionArguments(newContextSubscriptionArguments);
		oldItemSubscriptionArguments.SubscriptionParameters.NotificationRate = notificationRate;
		// Copies the filter so later changes by the caller do not reach the stored arguments.
		oldItemSubscriptionArguments.SubscriptionParameters.Filter = new AESubscriptionFilter(filter);
		oldItemSubscriptionArguments.SubscriptionParameters.Active = active;
	}
}

////////////////////////////////////////////////////////////////////////////////////////////////////
/// <summary>   Obtains a new handle. </summary>
/// <returns>   The new handle. </returns>
////////////////////////////////////////////////////////////////////////////////////////////////////

private int ObtainNewHandle()
{
	// Handles come from the cookie manager that is shared with the handle-mapping client. Values
	// that base.IsKnownEventsSubscriptionHandle already knows are skipped, so a new handle never
	// matches a live one.
	return CookieManager.NextCookieValueThat((int h) => !IsKnownEventsSubscriptionHandle(h));
}

} // class DelegatingEasyAEClient

} // namespace BriviNex.EasyOpc.AlarmsAndEvents.Internal
