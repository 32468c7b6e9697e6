using System.Resources;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

using JetBrains.Annotations;

using BriviNex.BaseLib;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Collections.Generic.Internal;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Extensions.Internal;
using BriviNex.BaseLib.Internal;

using BriviNex.EasyOpc.AlarmsAndEvents.AddressSpace;
using BriviNex.EasyOpc.AlarmsAndEvents.OperationModel;
using BriviNex.EasyOpc.OperationModel;
using BriviNex.BaseLib.Collections.Generic;

namespace BriviNex.EasyOpc.AlarmsAndEvents.Internal;

/// <summary>
/// Privately implements the <see cref="IEasyAEClient"/> interface by delegating and adding error transformation.
/// </summary>
[ComVisible(false)]
public abstract class ErrorTransformingEasyAEClient : DelegatingEasyAEClient, IExceptionTransformer
{
    /// <summary>
    /// A function called on error transformation to provide diagnostic information.
    /// </summary>
    /// <param name="arguments">
    /// The arguments of the events subscription the notification belongs to.
    /// </param>
    /// <param name="key">
    ///
    /// The key to get the information about. The key can be one of the published keys documented in <see cref="IExceptionTransformer.TransformException"/>.
    ///
    /// </param>
    /// <returns>
    ///
    /// The value for the given key, or <b>null</b> if the diagnostic information is not applicable for the given key.
    ///
    /// </returns>
    [CanBeNull]
    private static object GetElementData(
        [NotNull] AEEventsSubscriptionArguments arguments, [NotNull] object key)
    {
        // Handle standard keys
        return GetDataItem(arguments.ServerDescriptor, key);
    }

    /// <summary>
    /// A function called on error transformation to provide diagnostic information.
    /// </summary>
    /// <param name="key">
    ///
    /// The key to get the information about. See <see cref="IExceptionTransformer.TransformException"/> for a list of keys this method supports.
    ///
    /// </param>
    /// <returns>
    ///
    /// The value for the given key, or <b>null</b> if the diagnostic information is not applicable for the given key.
    ///
    /// </returns>

    [CanBeNull]
    private static object GetDataItem([NotNull] ServerDescriptor serverDescriptor, [NotNull] object key)
    {
        // Keys that are not strings fall through to the default branch, so non-string keys always
        // yield null.
        switch (key as string)
        {
            // The host comes from the server URL. A descriptor without a URL yields null here
            // rather than a local computer name.
            case "Host":
                Uri? url = serverDescriptor.Url;
                return url?.DnsSafeHost;
            case "MachineName":
                return serverDescriptor.MachineName;
            case "ServerDescriptor":
                return serverDescriptor;
            default:
                return null;
        }
    }

    /// <summary>
    /// A function called on error transformation to provide diagnostic information.
    /// </summary>
    /// <param name="key">
    ///
    /// The key to get the information about. See <see cref="IExceptionTransformer.TransformException"/> for a list of keys this method supports.
    ///
    /// </param>
    /// <returns>
    ///
    /// The value for the given key, or <b>null</b> if the diagnostic information is not applicable for the given key.
    ///
    /// </returns>

    [CanBeNull]
    private static object GetDataItem([NotNull] string value, [NotNull] object key)
    {
        // A browse location is a single computer name, so it answers both the "MachineName" and
        // "Host" keys.
        switch (key as string)
        {
            case "MachineName":
            case "Host":
                return value;
            default:
                return null;
        }
    }

    /// <summary>
    /// Transforms the exception in a way implementing <see cref="IExceptionTransformer.TransformException" /> requires.
    /// </summary>
    /// <param name="reverseExceptionPath">
    ///
    /// A reverse of the exception path to transform. Must contain at least one element.
    /// The first element must be the real exception to transform.
    ///
    /// </param>
    /// <param name="getDataItemFunction">
    /// A function to provide diagnostic data about the transformed exception.
    /// </param>
    /// <param name="operandCount">
    /// A number of operands in the method. Both null and collection operands each count as one.
    /// If a negative number, the number is indefinite or unknown.
    /// </param>
    /// <param name="methodOrEventName">
    /// The name of the method. Should not be specified explicitly. Ideally, the C# compiler will
    /// automatically put it in place thanks to <see cref="CallerMemberNameAttribute"/> when applicable.
    /// </param>
    /// <returns>
    /// A transformed exception, or null if the exception could not be transformed to any useful better exception
    /// and the original one should be used.
    /// </returns>

    public abstract Exception? TransformException(FunctionalList<Exception> reverseExceptionPath,
        Func<object, object?> getDataItemFunction,
        int operandCount,
        [CallerMemberName] string methodOrEventName = "");

    /// <summary>
    /// Standard constructor.
    /// </summary>
    /// <param name="innerClient">
    /// The client to which to delegate.
    /// </param>

    protected ErrorTransformingEasyAEClient([NotNull] IEasyAEClient innerClient)
        : base(Always.PassThroughNonNull(innerClient, nameof(innerClient)))
    {
    }

    /// <summary>
    /// Invalidates a set of event conditions on a given server.
    /// </summary>
    /// <param name="serverDescriptor">
    ///
    /// An object specifying the server. If this object does not specify a URL, the
    /// <see cref="LocalComputer"/> is used.
    ///
    /// </param>
    /// <param name="sourceDescriptor">
    /// The descriptor of the <b>event source</b> for which the condition applies.
    /// </param>
    /// <param name="conditionName">
    /// The name of the condition.
    /// </param>

    /// <param name="activeTime">
    /// Active time of the condition instance, as given by a previous
    /// notification about the condition instance.
    /// </param>

    /// <param name="cookie">
    /// This parameter is obtained as a result of the <see cref="EasyAEClient_ConditionChangeNotification" />
    /// event. The cookie is only valid as long as the condition remains active.
    /// If this parameter is unspecified, the <see cref="EasyAEClient.Cookie_Property" /> property can be used.
    /// </param>
    /// <param name="acknowledgerId">
    /// Identifies the agent which acknowledges the notices.
    /// </param>
    /// <param name="comment">
    /// An acknowledge comment.
    /// </param>

    [Throws(typeof(ArgumentNullException))]
    [Throws(typeof(ArgumentOutOfRangeException))]
    [Throws(typeof(OpcException))]
    public override void AcknowledgeCondition(ServerDescriptor serverDescriptor,
        AENodeDescriptor sourceDescriptor,
        string conditionName,
        DateTime activeTime,
        [ValueLimits(0L, uint.MaxValue)] long cookie,
        string acknowledgerId,
        string comment)
    {
        // Guards
        Always.RequiresNotNull(serverDescriptor, nameof(serverDescriptor));
        Always.RequiresNotNull(sourceDescriptor, nameof(sourceDescriptor));
        Always.RequiresNotNull(conditionName, nameof(conditionName));
        // Acknowledgements must carry a UTC active time. A local or unspecified kind is rejected
        // before the inner client is called.
        Always.Requires(activeTime.Kind == DateTimeKind.Utc, $"The argument {nameof(activeTime)} must be in UTC.");
        AEUtilities.ValidateCookie(cookie, nameof(cookie));
        Always.RequiresNotNull(acknowledgerId, nameof(acknowledgerId));
        Always.RequiresNotNull(comment, nameof(comment));

        // Work - in a "try-catch" block
        try
        {
            // The call is delegated only after all guards pass, so argument errors are never
            // subject to error transformation.
            base.AcknowledgeCondition(serverDescriptor, sourceDescriptor, conditionName, activeTime, cookie,
                acknowledgerId, comment);
            return;
        }
        catch (OpcException ex)
        {
            // Only the inner exception is transformed; the outer OpcException stays the carrier.
            // This lookup answers only "ServerDescriptor"; "Host" and "MachineName" give null for
            // this operation. An operand count of -1 marks the count as unknown.
            Exception? transformedException = TransformException(
                FunctionalList.One(ex.InnerException!),
                (key) => key switch
                {
                    "ServerDescriptor" => serverDescriptor,
                    _ => null,
                },
                -1);
            // If the transformer hands back the same instance, nothing was improved. A bare
            // rethrow then keeps the original exception and its stack trace.
            if (transformedException is null || ReferenceEquals(transformedException, ex.InnerException!))
            {
                throw;
            }
            // The replacement keeps the original message and error id, so callers that match on
            // either see no difference, only a better inner exception.
            throw new OpcException(ex.Message, transformedException).SetErrorId(ex.GetErrorId());
        }
    }

    /// <summary>
    /// Retrieves the event addressing space that is hierarchically located below a specified node.
    /// </summary>
    /// <param name="serverDescriptor">
    ///
    /// An object specifying the server. If this object does not specify a URL, the
    /// <see cref="LocalComputer"/> is used.
    ///
    /// </param>
    /// <param name="parentNodeDescriptor">
    /// An object identifying the node. If the node descriptor is null or does not specify a qualified name,
    /// the root object area is assumed, as if name="" is specified.
    /// </param>

    /// <param name="browseParameters">
    /// An object specifying additional browse parameters.
    /// </param>
    /// <returns>
    /// An object with the event addressing space.
    /// </returns>

    public override AENodeElementCollection BrowseNodes(ServerDescriptor serverDescriptor,
        AENodeDescriptor parentNodeDescriptor, AEBrowseParameters browseParameters)
    {
        // Guards
        Always.RequiresNotNull(serverDescriptor, nameof(serverDescriptor));
        Always.RequiresNotNull(parentNodeDescriptor, nameof(parentNodeDescriptor));
        Always.RequiresNotNull(browseParameters, nameof(browseParameters));

        // Work - in a "try-catch" block
        try
        {
            // Any OpcException from the inner client goes through the same transform-or-rethrow
            // sequence as the other server operations.
            return base.BrowseNodes(serverDescriptor, parentNodeDescriptor, browseParameters);
        }
        catch (OpcException ex)
        {
            // Diagnostic lookups here expose the server descriptor only; all other keys give null.
            Exception? transformedException = TransformException(
                FunctionalList.One(ex.InnerException!),
                (key) => key switch
                {
                    "ServerDescriptor" => serverDescriptor,
                    _ => null,
                },
                -1);
            // Same instance means no useful transformation, so the original exception is rethrown
            // unchanged.
            if (transformedException is null || ReferenceEquals(transformedException, ex.InnerException!))
            {
                throw;
            }
            throw new OpcException(ex.Message, transformedException).SetErrorId(ex.GetErrorId());
        }
    }

    /// <summary>
    /// Retrieves the servers which match the browse parameters.
    /// </summary>
    /// <param name="location">
    ///
    /// Location to browse.
    ///
    /// This is either the name of a computer in the UNC format (e.g. "\\MYCOMPUTER" or "MYCOMPUTER"
    /// or IP address as string) or an empty string for local computer.
    ///
    /// </param>

    /// <param name="technologies">
    /// Specifies OPC technologies for which the servers should be browsed. The parameter is set
    /// to <see cref="BriviNex.EasyOpc.AlarmsAndEvents.ServerDescriptor.AllAlarmAndEventsTechnologies"/> by default.
    /// </param>
    /// <returns>
    /// An object with the server list.
    /// </returns>
    public override ServerElementCollection BrowseServers(
        [ValueDomain(typeof(BaseLib.ValueDomains.UncOrDnsComputerNameValueDomain))] string? location,
        OpcTechnologies technologies = ServerDescriptor.AllAlarmAndEventsTechnologies)
    
    {
        // Guards
        Always.RequiresNotNull(location, nameof(location));

        // Work - in a "try-catch" block
        try
        {
            return base.BrowseServers(location, technologies);
        }
        catch (OpcException ex)
        {
            // Browsing servers has no server descriptor, so the location string supplies both the
            // host and the machine name.
            Exception? transformedException = TransformException(
                FunctionalList.One(ex.InnerException!),
                (key) => GetDataItem(location, key),
                -1);
            // Rethrow untouched when the transformer returned the original inner exception.
            if (transformedException is null || ReferenceEquals(transformedException, ex.InnerException!))
            {
                throw;
            }
            throw new OpcException(ex.Message, transformedException).SetErrorId(ex.GetErrorId());
        }
    }

    /// <summary>
    /// Requests information about the selected information about a condition.
    /// </summary>
    /// <param name="serverDescriptor">
    ///
    /// An object specifying the server. If this object does not specify a URL, the
    /// <see cref="LocalComputer"/> is used.
    ///
    /// </param>
    /// <param name="sourceDescriptor">
    /// The descriptor of the <b>event source</b> for which the condition applies.
    /// </param>
    /// <param name="conditionName">
    /// The name of the condition.
    /// </param>

    /// <param name="attributes">
    /// Array of attributes to retrieve.
    /// </param>
    /// <returns>
    /// An <see cref="AEConditionState"/> object containing the state.
    /// </returns>
    public override AEConditionState? GetConditionState(ServerDescriptor serverDescriptor,
        AENodeDescriptor sourceDescriptor, string conditionName, long[] attributes)
    {
        // Guards
        Always.RequiresNotNull(serverDescriptor, nameof(serverDescriptor));
        Always.RequiresNotNull(sourceDescriptor, nameof(sourceDescriptor));
        Always.RequiresNotNull(conditionName, nameof(conditionName));
        Always.RequiresNotNull(attributes, nameof(attributes));

        // Work - in a "try-catch" block
        try
        {
            // The result, possibly null, passes through as the inner client returned it.
            return base.GetConditionState(serverDescriptor, sourceDescriptor, conditionName, attributes);
        }
        catch (OpcException ex)
        {
            // Only the "ServerDescriptor" key is answered for this operation.
            Exception? transformedException = TransformException(
                FunctionalList.One(ex.InnerException!),
                (key) => key switch
                {
                    "ServerDescriptor" => serverDescriptor,
                    _ => null,
                },
                -1);
            if (transformedException is null || ReferenceEquals(transformedException, ex.InnerException!))
            {
                throw;
            }
            throw new OpcException(ex.Message, transformedException).SetErrorId(ex.GetErrorId());
        }
    }

    /// <summary>
    /// Retrieves a collection of event categories.
    /// </summary>
    /// <param name="serverDescriptor">
    ///
    /// An object specifying the server. If this object does not specify a URL, the
    /// <see cref="LocalComputer"/> is used.
    ///
    /// </param>

    /// <param name="eventTypes">
    /// Event types.
    /// </param>
    /// <returns>
    /// An object with a collection of event category objects.
    /// </returns>
    public override AECategoryElementCollection QueryEventCategories(ServerDescriptor serverDescriptor,
        AEEventType eventTypes)
    {
        // Guards
        Always.RequiresNotNull(serverDescriptor, nameof(serverDescriptor));
        Always.RequiresNotNull(eventTypes, nameof(eventTypes));

        // Work - in a "try-catch" block
        try
        {
            // A failure here is rewrapped with the original message and error id kept.
            return base.QueryEventCategories(serverDescriptor, eventTypes);
        }
        catch (OpcException ex)
        {
            Exception? transformedException = TransformException(
                FunctionalList.One(ex.InnerException!),
                (key) => key switch
                {
                    "ServerDescriptor" => serverDescriptor,
                    _ => null,
                },
                -1);
            if (transformedException is null || ReferenceEquals(transformedException, ex.InnerException!))
            {
                throw;
            }
            throw new OpcException(ex.Message, transformedException).SetErrorId(ex.GetErrorId());
        }
    }

    /// <summary>
    /// Retrieves a collection of event conditions applicable to a source. The source must be on the server.
    /// </summary>
    /// <param name="serverDescriptor">
    ///
    /// An object specifying the server. If this object does not specify a URL, the
    /// <see cref="LocalComputer"/> is used.
    ///
    /// </param>
    /// <param name="sourceNodeDescriptor">
    /// The descriptor of the source node. The node's QualifiedName property must be set; all other ways of
    /// identifying the node can be used in this method as the node has already been through resolution phase.
    /// </param>

    /// <returns>
    /// An object with a collection of condition objects.
    /// </returns>
    public override AEConditionElementCollection QuerySourceConditions(ServerDescriptor serverDescriptor,
        AENodeDescriptor sourceNodeDescriptor)
    {
        // Guards
        Always.RequiresNotNull(serverDescriptor, nameof(serverDescriptor));
        Always.RequiresNotNull(sourceNodeDescriptor, nameof(sourceNodeDescriptor));
        // Source conditions can only be queried for a node that already has a qualified name.
        // Other ways of identifying the node are not accepted at this point.
        Always.Requires((sourceNodeDescriptor.QualifiedName is not null),
            $"{nameof(sourceNodeDescriptor)}.{nameof(sourceNodeDescriptor.QualifiedName)}");

        // Work - in a "try-catch" block
        try
        {
            // Delegated only once the qualified name is known to be present.
            return base.QuerySourceConditions(serverDescriptor, sourceNodeDescriptor);
        }
        catch (OpcException ex)
        {
            Exception? transformedException = TransformException(
                FunctionalList.One(ex.InnerException!),
                (key) => key switch
                {
                    "ServerDescriptor" => serverDescriptor,
                    _ => null,
                },
                -1);
            if (transformedException is null || ReferenceEquals(transformedException, ex.InnerException!))
            {
                throw;
            }
            throw new OpcException(ex.Message, transformedException).SetErrorId(ex.GetErrorId());
        }
    }

    /// <inheritdoc/>
    protected override bool DoesTransformBackNotificationEventArgsExceptArguments
    {
        // Notification arguments are post-processed by this class, so the base must route them
        // through the override below.
        get { return true; }
    }

    /// <inheritdoc/>
    protected override bool EventsSubscriptionArgumentsTransformationCanFail
    {
        // Mapping subscription arguments back cannot fail in this class, so callers need no
        // failure path for it.
        get { return false; }
    }

    /// <summary>
    /// Returns an object that represents a service provided by the client.
    /// </summary>
    /// <param name="serviceType">
    /// A service to retrieve.
    /// </param>
    /// <returns>
    /// A service implementation; or null, if the service is not available.
    /// </returns>

    protected override object? GetService(Type serviceType)
    {
        // Guards
        Always.RequiresNotNull(serviceType, nameof(serviceType));

        // Callers that ask for the exception transformer get this object itself. Every other
        // service type is left to the delegated client.
        if (serviceType == typeof(IExceptionTransformer))
            return this;
        return base.GetService(serviceType);
    }

    /// <summary>
    /// Notifications carry exceptions that never pass through a catch block here, so they are
    /// transformed on the way back to subscribers.
    /// </summary>
    protected override EasyAENotificationEventArgs TransformBackNotificationEventArgsExceptArguments(
        EasyAENotificationEventArgs notificationEventArgs)
    {
        // Guards
        Always.RequiresNotNull(notificationEventArgs, nameof(notificationEventArgs));

        // Obtain the base
        notificationEventArgs = base.TransformBackNotificationEventArgsExceptArguments(notificationEventArgs);

        // See if the notification has an exception in it; and try to transform it if so
        Exception? exception = notificationEventArgs.Exception;
        if (exception != null)
        {
            // The transformed exception replaces the original in place. "Notification" is passed
            // explicitly because the caller member name would not identify the event.
            notificationEventArgs.Exception = TransformException(
                FunctionalList.One(exception),
                (key) => GetElementData(notificationEventArgs.Arguments, key),
                -1,
                "Notification") ?? exception;
        }

        // Done
        return notificationEventArgs;
    }
}
