/*
 * Wraps each synchronous Alarms&Events operation so that, when the inner client throws an
 * OpcException, its inner exception is passed to the abstract TransformException with a key-lookup
 * function describing the call's context. If the transformer returns the very same instance, the
 * original OpcException is rethrown untouched; otherwise a new OpcException with the original
 * message wraps the replacement. Notifications coming back from the inner client get the same
 * treatment for their Exception property. The class also hands itself out as the
 * IExceptionTransformer service.
 */
using System.Runtime.CompilerServices;
using BriviNex.BaseLib.Internal;
using BriviNex.EasyOpc.AlarmsAndEvents.AddressSpace;
using BriviNex.EasyOpc.AlarmsAndEvents.OperationModel;
using BriviNex.EasyOpc.OperationModel;

namespace BriviNex.EasyOpc.AlarmsAndEvents.Implementation
{

/// <summary>
/// Implementation of the OPC Alarms&amp;Events client that transforms a certain class of exceptions thrown from
/// one wrapper to other wrapper.
/// </summary>
internal abstract class ErrorTransformingEasyAEClient : DelegatingEasyAEClient, IExceptionTransformer
{
    /// <summary>
    /// Implementations return the received instance when nothing changed, which callers below
    /// detect by reference. The lookup function answers string keys such as "ServerDescriptor", and
    /// operandCount is -1 throughout this class. Because the overrides here pass no name,
    /// CallerMemberName fills in the calling method's name, e.g. "BrowseNodes".
    /// </summary>
    public abstract Exception TransformException(Exception exception, Func<object, object> getDataItemFunction, int operandCount, [CallerMemberName] string methodOrEventName = "");

    /// <summary>
    /// Initializes a new instance of the <see cref="ErrorTransformingEasyAEClient"/>.
    /// </summary>
    /// <param name="innerClient">An instance of an OPC Alarms&amp;Events client that will be wrapped by this newly
    ///  created one.</param>
    protected ErrorTransformingEasyAEClient([NotNull] IEasyAEClient innerClient)
        : base(BaseLib.Diagnostics.Check.PassThroughNonNull(innerClient, nameof(innerClient)))
    {
    }

    /// <summary>
    /// Notification context is drawn solely from the subscription's server descriptor, so keys
    /// resolve as in the ServerDescriptor overload.
    /// </summary>
    [CanBeNull]
    private static object GetElementData([NotNull] AEEventsSubscriptionArguments arguments, [NotNull] object key)
    {
        return GetDataItem(arguments.ServerDescriptor, key);
    }

    [CanBeNull]
    private static object GetDataItem([NotNull] ServerDescriptor serverDescriptor, [NotNull] object key)
    {
        // A non-string key becomes null and falls to the default case, so unrecognized keys of any
        // type yield null.
        string keyAsString = key as string;
        switch (keyAsString)
        {
        case "Host":
            // "Host" depends on the descriptor having a URL; without one the lookup returns null
            // rather than failing.
            var uri = serverDescriptor.Url;
            if (uri == null)
                return null;
            return uri.DnsSafeHost;
        case "MachineName":
            return serverDescriptor.MachineName;
        case "ServerDescriptor":
            return serverDescriptor;
        default:
            return null;
        }
    }

    /// <summary>
    /// Used for BrowseServers, where only a location string exists; it stands in for both the host
    /// and the machine name.
    /// </summary>
    [CanBeNull]
    private static object GetDataItem([NotNull] string value, [NotNull] object key)
    {
        string keyAsString = key as string;
        // For example, location "plc01" answers "plc01" for "Host" or "MachineName", but null for
        // "ServerDescriptor".
        if (keyAsString != "MachineName" && keyAsString != "Host")
            return null;
        return value;
    }

    public override void AcknowledgeCondition(ServerDescriptor serverDescriptor, AENodeDescriptor sourceDescriptor, string conditionName,
        DateTime activeTime, long cookie, string acknowledgerId, string comment)
    {
        try
        {
            base.AcknowledgeCondition(serverDescriptor, sourceDescriptor, conditionName, activeTime, cookie, acknowledgerId, comment);
        }
        catch (OpcException exception)
        {
            // Only the inner exception is transformed; any exception other than OpcException
            // escapes the catch and propagates unchanged. The lookup exposes the server descriptor
            // alone, even though other arguments are in scope.
            var transformedException = TransformException(exception.InnerException,
                key => (key as string == "ServerDescriptor") ? serverDescriptor : null, -1);
            // Same reference means no transformation, so the bare throw preserves the original
            // OpcException and its stack trace.
            if (ReferenceEquals(transformedException, exception.InnerException))
                throw;
            // The outer message is kept, while the transformed exception replaces the inner one.
            throw new OpcException(exception.Message, transformedException);
        }
    }

    public override AENodeElementCollection BrowseNodes(ServerDescriptor serverDescriptor, AENodeDescriptor parentNodeDescriptor,
        AEBrowseParameters browseParameters)
    {
        try
        {
            return base.BrowseNodes(serverDescriptor, parentNodeDescriptor, browseParameters);
        }
        catch (OpcException exception)
        {
            var transformedException = TransformException(exception.InnerException,
                key => (key as string == "ServerDescriptor") ? serverDescriptor : null, -1);
            if (ReferenceEquals(transformedException, exception.InnerException))
                throw;
            throw new OpcException(exception.Message, transformedException);
        }
    }

    public override ServerElementCollection BrowseServers([ValueDomain(typeof(BaseLib.ValueDomains.LocationValueDomain))] string location, OpcTechnologies technologies)
    {
        try
        {
            return base.BrowseServers(location, technologies);
        }
        catch (OpcException exception)
        {
            // Context comes from the location string, so "Host" and "MachineName" resolve here
            // while "ServerDescriptor" yields null.
            var transformedException = TransformException(exception.InnerException, key => GetDataItem(location, key), -1);
            if (ReferenceEquals(transformedException, exception.InnerException))
                throw;
            throw new OpcException(exception.Message, transformedException);
        }
    }

    public override AEConditionState GetConditionState(ServerDescriptor serverDescriptor, AENodeDescriptor sourceDescriptor, string conditionName,
        long[] attributes)
    {
        try
        {
            return base.GetConditionState(serverDescriptor, sourceDescriptor, conditionName, attributes);
        }
        catch (OpcException exception)
        {
            var transformedException = TransformException(exception.InnerException,
                key => (key as string == "ServerDescriptor") ? serverDescriptor : null, -1);
            if (ReferenceEquals(transformedException, exception.InnerException))
                throw;
            throw new OpcException(exception.Message, transformedException);
        }
    }

    public override AECategoryElementCollection QueryEventCategories(ServerDescriptor serverDescriptor, AEEventType eventTypes)
    {
        try
        {
            return base.QueryEventCategories(serverDescriptor, eventTypes);
        }
        catch (OpcException exception)
        {
            var transformedException = TransformException(exception.InnerException,
                key => (key as string == "ServerDescriptor") ? serverDescriptor : null, -1);
            if (ReferenceEquals(transformedException, exception.InnerException))
                throw;
            throw new OpcException(exception.Message, transformedException);
        }
    }

    public override AEConditionElementCollection QuerySourceConditions(ServerDescriptor serverDescriptor, AENodeDescriptor sourceNodeDescriptor)
    {
        try
        {
            return base.QuerySourceConditions(serverDescriptor, sourceNodeDescriptor);
        }
        catch (OpcException exception)
        {
            var transformedException = TransformException(exception.InnerException,
                key => (key as string == "ServerDescriptor") ? serverDescriptor : null, -1);
            if (ReferenceEquals(transformedException, exception.InnerException))
                throw;
            throw new OpcException(exception.Message, transformedException);
        }
    }

    /// <summary>
    /// Opts in so the base class routes notifications through the override below.
    /// </summary>
    protected override bool DoesTransformBackNotificationEventArgsExceptArguments => true;

    /// <summary>
    /// Tells the base class that transforming subscription arguments here never throws.
    /// </summary>
    protected override bool EventsSubscriptionArgumentsTransformationCanFail => false;

    protected override object GetService(Type serviceType)
    {
        // Avoid stack overflow, do not call the inner client
        if (serviceType == typeof(IExceptionTransformer))
            return this;
        // All other service types are resolved by the delegating base.
        return base.GetService(serviceType);
    }

    #region Event Handling

    protected override EasyAENotificationEventArgs TransformBackNotificationEventArgsExceptArguments(EasyAENotificationEventArgs notificationEventArgs)
    {
        // The base transformation runs first, and its result is the instance examined and
        // returned.
        notificationEventArgs = base.TransformBackNotificationEventArgsExceptArguments(notificationEventArgs);

        var notificationException = notificationEventArgs.Exception;
        // Notifications without an exception pass through untouched; otherwise the exception is
        // replaced in place with a fixed "Notification" name instead of a caller name.
        if (notificationException != null)
        {
            notificationEventArgs.Exception = TransformException(notificationException, key => GetElementData(notificationEventArgs.Arguments, key),
                -1, "Notification");
        }
        return notificationEventArgs;
    }

    #endregion
}

}
