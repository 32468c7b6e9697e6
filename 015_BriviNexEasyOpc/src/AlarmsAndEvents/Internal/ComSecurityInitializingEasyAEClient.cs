/*
 * Wraps an inner A&E client so that each server-bound operation first makes sure COM security is
 * initialized, but only when the inner client reported COM among its supported technologies. Each
 * override validates its arguments, then calls AssureInitialization on a per-instance
 * OpcComSecurityInitialization built from the supplied ComManagement, and then passes the same
 * arguments to the base ForwardingEasyAEClient. The technology flags are read from the inner
 * client once, in the constructor, and every override tests that stored value through SupportsCom.
 * Members not overridden here are left to the base class and get no initialization step from this
 * wrapper.
 */
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Runtime.InteropServices;
using JetBrains.Annotations;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Runtime.InteropServices;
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

///<summary>
/// A client class (streaming AE version) that initializes COM security for all OPC servers accessed through COM.
///</summary>
[ComVisible(false)]
[DisplayName(@"COM Security Initializing OPC-A&E Client")]
public class ComSecurityInitializingEasyAEClient : ForwardingEasyAEClient
{
    // A component used to initialize COM security.
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [NotNull]
    private readonly OpcComSecurityInitialization _comSecurityInitialization;

    // Server Instance technologies supported by the inner client
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private readonly OpcTechnologies _supportedTechnologies;


    ///<summary>
    /// An initializing constructor.
    ///</summary>
    ///
    ///<exception cref="ArgumentNullException">
    /// The <paramref name="innerClient"/> argument is a null reference (<c>Nothing</c> in Visual Basic).
    /// </exception>
    ///
    ///<param name="innerClient">
    /// The client object to be accessed.
    ///</param>
    ///
    ///<param name="comManagement">
    /// The <see cref="ComManagement"/> object to use. This allows to define aggregating, scoping,
    /// and lifetime for COM objects automatically created by this class.
    ///</param>
    public ComSecurityInitializingEasyAEClient([NotNull] IEasyAEClient innerClient,
        [NotNull] ComManagement comManagement)
        : base(Always.PassThroughNonNull(innerClient, nameof(innerClient)))
    {
        // comManagement is checked only after the base constructor has run with innerClient, so
        // when both are null the innerClient failure is the one reported.
        Always.RequiresNotNull(comManagement, nameof(comManagement));

        // Created once per wrapper and shared by every override below, which hands it this client
        // together with either a server descriptor or a technologies value.
        _comSecurityInitialization = new OpcComSecurityInitialization(comManagement);

        // Captured once and never refreshed. SupportsCom uses HasFlag, so flags of Com combined
        // with any other bit still count as COM, while flags lacking the Com bit skip
        // initialization in every override.
        _supportedTechnologies = innerClient.SupportedTechnologies;
    }


    /// <seealso cref="IEasyAEClient.GetConditionState"/>
    public override AEConditionState GetConditionState(
        ServerDescriptor serverDescriptor, AENodeDescriptor sourceDescriptor, string conditionName,
        long[] attributes)
    {
        // Arguments are checked before any COM security work, so an invalid call fails with an
        // argument exception without initializing anything.
        Always.RequiresNotNull(serverDescriptor, nameof(serverDescriptor));
        Always.RequiresNotNull(sourceDescriptor, nameof(sourceDescriptor));
        Always.RequiresNotNull(conditionName, nameof(conditionName));
        Always.RequiresNotNull(attributes, nameof(attributes));

        // Initialize COM security
        if (SupportsCom)
            _comSecurityInitialization.AssureInitialization(this, serverDescriptor);

        // Forwarding happens only after AssureInitialization returns; if it throws, the inner
        // client is never called.
        return base.GetConditionState(serverDescriptor, sourceDescriptor, conditionName, attributes);
    }

    /// <seealso cref="IEasyAEClient.AcknowledgeCondition"/>
    [Throws(typeof(ArgumentNullException))]
    [Throws(typeof(ArgumentOutOfRangeException))]
    [Throws(typeof(OpcException))]
    public override void AcknowledgeCondition(
        ServerDescriptor serverDescriptor, AENodeDescriptor sourceDescriptor, string conditionName,
        DateTime activeTime, [ValueLimits(UInt32.MinValue, UInt32.MaxValue)] long cookie, string acknowledgerId,
        string comment)
    {
        Always.RequiresNotNull(serverDescriptor, nameof(serverDescriptor));
        Always.RequiresNotNull(sourceDescriptor, nameof(sourceDescriptor));
        Always.RequiresNotNull(conditionName, nameof(conditionName));
        // A DateTime whose Kind is Local or Unspecified is rejected here, even if its value
        // happens to match UTC.
        Always.Requires(activeTime.Kind == DateTimeKind.Utc, "The argument activeTime must be in UTC.");
        // The cookie is a long but is annotated with the UInt32 range, 0 to 4294967295. It goes
        // through AEUtilities.ValidateCookie before any initialization.
        AEUtilities.ValidateCookie(cookie, nameof(cookie));
        Always.RequiresNotNull(acknowledgerId, nameof(acknowledgerId));
        Always.RequiresNotNull(comment, nameof(comment));

        // Initialize COM security
        if (SupportsCom)
            _comSecurityInitialization.AssureInitialization(this, serverDescriptor);

        // Every argument is forwarded unchanged, including the validated activeTime and cookie.
        base.AcknowledgeCondition(serverDescriptor, sourceDescriptor, conditionName, activeTime, cookie,
            acknowledgerId, comment);
    }

    /// <seealso cref="IEasyAEClient.BrowseServers"/>
    public override ServerElementCollection BrowseServers(
        [ValueDomain(typeof(UncOrDnsComputerNameValueDomain))] string location, OpcTechnologies technologies)
    {
        // Browsing servers has no server descriptor, so the overload of AssureInitialization that
        // takes the requested technologies is used instead.
        Always.RequiresNotNull(location, nameof(location));

        // Initialize COM security
        if (SupportsCom)
            _comSecurityInitialization.AssureInitialization(this, technologies);

        return base.BrowseServers(location, technologies);
    }

    /// <seealso cref="IEasyAEClient.BrowseNodes"/>
    public override AENodeElementCollection BrowseNodes(ServerDescriptor serverDescriptor,
        AENodeDescriptor parentNodeDescriptor, AEBrowseParameters browseParameters)
    {
        Always.RequiresNotNull(serverDescriptor, nameof(serverDescriptor));
        Always.RequiresNotNull(parentNodeDescriptor, nameof(parentNodeDescriptor));
        Always.RequiresNotNull(browseParameters, nameof(browseParameters));

        // Initialize COM security
        if (SupportsCom)
            _comSecurityInitialization.AssureInitialization(this, serverDescriptor);

        return base.BrowseNodes(serverDescriptor, parentNodeDescriptor, browseParameters);
    }

    /// <seealso cref="IEasyAEClient.QueryEventCategories"/>
    public override AECategoryElementCollection QueryEventCategories(ServerDescriptor serverDescriptor,
        AEEventType eventTypes)
    {
        Always.RequiresNotNull(serverDescriptor, nameof(serverDescriptor));
        // eventTypes is a value type, so this check is passed for any value and rejects none.
        Always.RequiresNotNull(eventTypes, nameof(eventTypes));

        // Initialize COM security
        if (SupportsCom)
            _comSecurityInitialization.AssureInitialization(this, serverDescriptor);

        return base.QueryEventCategories(serverDescriptor, eventTypes);
    }

    /// <seealso cref="IEasyAEClient.QuerySourceConditions"/>
    public override AEConditionElementCollection QuerySourceConditions(ServerDescriptor serverDescriptor,
        AENodeDescriptor sourceNodeDescriptor)
    {
        Always.RequiresNotNull(serverDescriptor, nameof(serverDescriptor));
        Always.RequiresNotNull(sourceNodeDescriptor, nameof(sourceNodeDescriptor));
        // A non-null QualifiedName on the source node is also required here, a rule that
        // BrowseNodes does not impose on its parent node.
        Always.Requires(sourceNodeDescriptor.QualifiedName != null, "sourceNodeDescriptor.QualifiedName");

        // Initialize COM security
        if (SupportsCom)
            _comSecurityInitialization.AssureInitialization(this, serverDescriptor);

        return base.QuerySourceConditions(serverDescriptor, sourceNodeDescriptor);
    }

    /// <seealso cref="IEasyAEClient.SubscribeEvents"/>
    public override int SubscribeEvents(EasyAEEventsSubscriptionArguments arguments)
    {
        // Only arguments.ServerDescriptor is used for initialization; the whole arguments object
        // is forwarded unchanged.
        Always.RequiresNotNull(arguments, nameof(arguments));

        // Initialize COM security
        if (SupportsCom)
            _comSecurityInitialization.AssureInitialization(this, arguments.ServerDescriptor);

        return base.SubscribeEvents(arguments);
    }


    //
    // Other members
    //

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private bool SupportsCom => _supportedTechnologies.HasFlag(OpcTechnologies.Com);
}

}
