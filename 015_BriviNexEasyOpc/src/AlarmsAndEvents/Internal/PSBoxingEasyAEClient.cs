/*
 * Wraps an inner A&E client and, before forwarding each server-bound operation, makes sure
 * proxy-stub boxing is set up for the target server. This happens only when the inner client's
 * supported technologies include COM. It has the same shape as the COM-security wrapper, but calls
 * the static OpcPSBoxing.AssureBoxing instead of a per-instance helper. The only state is the
 * technology flags captured in the constructor.
 */
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Runtime.InteropServices;
using JetBrains.Annotations;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.ValueDomains;
using BriviNex.EasyOpc.AlarmsAndEvents.AddressSpace;
using BriviNex.EasyOpc.AlarmsAndEvents.OperationModel;
using BriviNex.EasyOpc.Internal;
using BriviNex.EasyOpc.OperationModel;

namespace BriviNex.EasyOpc.AlarmsAndEvents.Internal
{

//
// Definitions
//

/// <summary>
/// A client component (streaming AE version) that initializes proxy-stub boxing for all OPC servers accessed through modern OPC-COM.
/// </summary>
[ComVisible(false)]
[DisplayName(@"Proxy-stub Boxing Easy OPC-A&E Client")]
public class PSBoxingEasyAEClient : ForwardingEasyAEClient
{
    /// <summary>
    /// An initializing constructor.
    /// </summary>
    /// <exception cref="ArgumentNullException">
    /// The <paramref name="innerClient"/> argument is a null reference (<c>Nothing</c> in Visual Basic).
    /// </exception>
    /// <param name="innerClient">
    /// The client object to be accessed.
    /// </param>
    public PSBoxingEasyAEClient([NotNull] IEasyAEClient innerClient)
        : base(Always.PassThroughNonNull(innerClient, nameof(innerClient)))
    {
        // Read once; if the inner client's flags change later, this wrapper does not see it. For
        // example, Com combined with any other flag makes SupportsCom true, while flags without
        // Com skip boxing everywhere.
        _supportedTechnologies = innerClient.SupportedTechnologies;
    }

    /// <seealso cref="IEasyAEClient.GetConditionState"/>
    public override AEConditionState GetConditionState(
        ServerDescriptor serverDescriptor, AENodeDescriptor sourceDescriptor, string conditionName,
        long[] attributes)
    {
        // Validation comes before boxing, so a call with bad arguments fails without any boxing
        // being attempted.
        Always.RequiresNotNull(serverDescriptor, nameof(serverDescriptor));
        Always.RequiresNotNull(sourceDescriptor, nameof(sourceDescriptor));
        Always.RequiresNotNull(conditionName, nameof(conditionName));
        Always.RequiresNotNull(attributes, nameof(attributes));

        // Boxing is keyed on the server descriptor and is skipped entirely when SupportsCom is
        // false.
        if (SupportsCom)
            OpcPSBoxing.AssureBoxing(serverDescriptor);

        // Reached only after AssureBoxing returns; if it throws, the inner client is never called.
        return base.GetConditionState(serverDescriptor, sourceDescriptor, conditionName, attributes);
    }

    /// <seealso cref="IEasyAEClient.AcknowledgeCondition"/>
    [Throws(typeof(ArgumentNullException))]
    [Throws(typeof(ArgumentOutOfRangeException))]
    [Throws(typeof(OpcException))]
    public override void AcknowledgeCondition(
        ServerDescriptor serverDescriptor, AENodeDescriptor sourceDescriptor, string conditionName,
        DateTime activeTime, [ValueLimits(UInt32.MinValue, UInt32.MaxValue)] long cookie, string acknowledgerId, string comment)
    {
        Always.RequiresNotNull(serverDescriptor, nameof(serverDescriptor));
        Always.RequiresNotNull(sourceDescriptor, nameof(sourceDescriptor));
        Always.RequiresNotNull(conditionName, nameof(conditionName));
        // A DateTime of Local or Unspecified kind is rejected before any boxing, even if its value
        // is correct.
        Always.Requires(activeTime.Kind == DateTimeKind.Utc, "The argument activeTime must be in UTC.");
        // The long cookie carries the UInt32 range annotation, 0 to 4294967295, and goes through
        // AEUtilities.ValidateCookie.
        AEUtilities.ValidateCookie(cookie, nameof(cookie));
        Always.RequiresNotNull(acknowledgerId, nameof(acknowledgerId));
        Always.RequiresNotNull(comment, nameof(comment));

        if (SupportsCom)
            OpcPSBoxing.AssureBoxing(serverDescriptor);

        base.AcknowledgeCondition(serverDescriptor, sourceDescriptor, conditionName, activeTime, cookie, acknowledgerId, comment);
    }

    /// <seealso cref="IEasyAEClient.BrowseServers"/>
    public override ServerElementCollection BrowseServers(
        [ValueDomain(typeof(UncOrDnsComputerNameValueDomain))] string location, OpcTechnologies technologies)
    {
        Always.RequiresNotNull(location, nameof(location));

        // No server descriptor exists when browsing servers, so the requested technologies are
        // passed to the AssureBoxing overload instead.
        if (SupportsCom)
            OpcPSBoxing.AssureBoxing(technologies);

        return base.BrowseServers(location, technologies);
    }

    /// <seealso cref="IEasyAEClient.BrowseNodes"/>
    public override AENodeElementCollection BrowseNodes(ServerDescriptor serverDescriptor,
        AENodeDescriptor parentNodeDescriptor, AEBrowseParameters browseParameters)
    {
        Always.RequiresNotNull(serverDescriptor, nameof(serverDescriptor));
        Always.RequiresNotNull(parentNodeDescriptor, nameof(parentNodeDescriptor));
        Always.RequiresNotNull(browseParameters, nameof(browseParameters));

        if (SupportsCom)
            OpcPSBoxing.AssureBoxing(serverDescriptor);

        return base.BrowseNodes(serverDescriptor, parentNodeDescriptor, browseParameters);
    }

    /// <seealso cref="IEasyAEClient.QueryEventCategories"/>
    public override AECategoryElementCollection QueryEventCategories(ServerDescriptor serverDescriptor, AEEventType eventTypes)
    {
        Always.RequiresNotNull(serverDescriptor, nameof(serverDescriptor));
        // eventTypes is a value type, so this check is passed for any value and rejects none.
        Always.RequiresNotNull(eventTypes, nameof(eventTypes));

        if (SupportsCom)
            OpcPSBoxing.AssureBoxing(serverDescriptor);

        return base.QueryEventCategories(serverDescriptor, eventTypes);
    }

    /// <seealso cref="IEasyAEClient.QuerySourceConditions"/>
    public override AEConditionElementCollection QuerySourceConditions(ServerDescriptor serverDescriptor,
        AENodeDescriptor sourceNodeDescriptor)
    {
        Always.RequiresNotNull(serverDescriptor, nameof(serverDescriptor));
        Always.RequiresNotNull(sourceNodeDescriptor, nameof(sourceNodeDescriptor));
        // The source node must carry a QualifiedName; a descriptor without one is rejected before
        // boxing.
        Always.Requires(sourceNodeDescriptor.QualifiedName != null, "sourceNodeDescriptor.QualifiedName");

        if (SupportsCom)
            OpcPSBoxing.AssureBoxing(serverDescriptor);

        return base.QuerySourceConditions(serverDescriptor, sourceNodeDescriptor);
    }

    /// <seealso cref="IEasyAEClient.SubscribeEvents"/>
    public override int SubscribeEvents(EasyAEEventsSubscriptionArguments arguments)
    {
        Always.RequiresNotNull(arguments, nameof(arguments));

        // Only the server descriptor inside the subscription arguments drives boxing, and the
        // arguments object is forwarded unchanged.
        if (SupportsCom)
            OpcPSBoxing.AssureBoxing(arguments.ServerDescriptor);

        return base.SubscribeEvents(arguments);
    }

    //
    // Other members
    //

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private readonly OpcTechnologies _supportedTechnologies;

    /// <summary>
    /// HasFlag tests only the Com bit. Flags holding Com plus other technologies give true, and
    /// flags without Com give false.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private bool SupportsCom => _supportedTechnologies.HasFlag(OpcTechnologies.Com);
}

}
