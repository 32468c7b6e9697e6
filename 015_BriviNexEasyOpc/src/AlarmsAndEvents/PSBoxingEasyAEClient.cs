/*
 * Wraps an alarms-and-events client so that before each operation reaches the base implementation,
 * the argument naming the server goes through OpcPSBoxing.AssureBoxing; when browsing servers, the
 * technologies filter is boxed instead. Boxing happens only when the readonly technologies field
 * includes COM DA or COM AE, which SupportsCom checks on every call. Each override checks its
 * contract preconditions, boxes, delegates, and returns the base result unchanged. No state is
 * written between calls, so the operations can be called in any order.
 */
namespace BriviNex.EasyOpc.AlarmsAndEvents
{
#region Using directives

using System;
using System.Diagnostics.CodeAnalysis;
using System.Diagnostics.Contracts;

using BriviNex.EasyOpc.AlarmsAndEvents.AddressSpace;
using BriviNex.EasyOpc.AlarmsAndEvents.OperationModel;

#endregion

/// <summary>
/// Decorating "client" class that provides a <see cref="DelegatingEasyAEClient"/> with COM Boxing of PowerShell variables.
/// </summary>
[SuppressMessage("Microsoft.Maintainability", "CA1506:AvoidExcessiveClassCoupling",
    Justification = Justifications.Implementation)]
internal class PSBoxingEasyAEClient : DelegatingEasyAEClient
{
#region Private fields

    /// <summary>
    /// Read by SupportsCom on every call. Only the ComDa and ComAe flags in this value affect what
    /// the class does.
    /// </summary>
    private readonly OpcTechnologies _supportedTechnologies;

#endregion

#region Service methods

    public override AEConditionState GetConditionState(ServerDescriptor serverDescriptor,
        AENodeDescriptor sourceDescriptor,
        string conditionName,
        long[] attributes)
    {
        // Contract
        Contract.Requires<ArgumentNullException>(serverDescriptor != null, "serverDescriptor");
        Contract.Requires<ArgumentNullException>(sourceDescriptor != null, "sourceDescriptor");
        Contract.Requires<ArgumentNullException>(conditionName != null, "conditionName");
        Contract.Requires<ArgumentNullException>(attributes != null, "attributes");
        // This is only a postcondition. The non-null result comes from the base call, and this
        // override supplies no fallback value.
        Contract.Ensures(Contract.Result<AEConditionState>() != null);

        if (SupportsCom)
        {
            // Boxing runs before delegation, so the base call gets the descriptor after boxing
            // rather than the argument as passed in. Moving this below the base call would let the
            // base see the unboxed value.
            OpcPSBoxing.AssureBoxing(serverDescriptor);
        }
        var result = base.GetConditionState(serverDescriptor, sourceDescriptor, conditionName, attributes);
        return result;
    }

    public override void AcknowledgeCondition(ServerDescriptor serverDescriptor,
        AENodeDescriptor sourceDescriptor,
        string conditionName,
        DateTime activeTime,
        long cookie,
        string acknowledgerId,
        string comment)
    {
        // Contract
        Contract.Requires<ArgumentNullException>(serverDescriptor != null, "serverDescriptor");
        Contract.Requires<ArgumentNullException>(sourceDescriptor != null, "sourceDescriptor");
        Contract.Requires<ArgumentNullException>(conditionName != null, "conditionName");
        // An activeTime whose Kind is Local or Unspecified is rejected here with
        // ArgumentException, before any boxing or delegation happens.
        Contract.Requires<ArgumentException>(activeTime.Kind == DateTimeKind.Utc,
            "The arguments activeTime must be in UTC.");
        Contract.Requires<ArgumentNullException>(acknowledgerId != null, "acknowledgerId");
        Contract.Requires<ArgumentNullException>(comment != null, "comment");

        if (SupportsCom)
        {
            OpcPSBoxing.AssureBoxing(serverDescriptor);
        }
        base.AcknowledgeCondition(serverDescriptor, sourceDescriptor, conditionName,
            activeTime, cookie, acknowledgerId, comment);
    }

    public override ServerElementCollection BrowseServers(string location, OpcTechnologies technologies)
    {
        // Contract
        Contract.Requires<ArgumentNullException>(location != null, "location");
        Contract.Ensures(Contract.Result<ServerElementCollection>() != null);
        // The postcondition covers every element of the returned collection, not just the
        // collection itself.
        Contract.Ensures(Contract.ForAll(Contract.Result<ServerElementCollection>(),
            element => element != null));

        if (SupportsCom)
        {
            // The technologies value is boxed here rather than a server descriptor, because server
            // browsing takes no descriptor. The location string is passed on as given.
            OpcPSBoxing.AssureBoxing(technologies);
        }
        var result = base.BrowseServers(location, technologies);

        return result;
    }

    public override AENodeElementCollection BrowseNodes(ServerDescriptor serverDescriptor,
        AENodeDescriptor parentNodeDescriptor, AEBrowseParameters browseParameters)
    {
        // Contract
        Contract.Requires<ArgumentNullException>(serverDescriptor != null, "serverDescriptor");
        Contract.Requires<ArgumentNullException>(parentNodeDescriptor != null, "parentNodeDescriptor");
        Contract.Requires<ArgumentNullException>(browseParameters != null, "browseParameters");
        Contract.Ensures(Contract.Result<AENodeElementCollection>() != null);

        if (SupportsCom)
        {
            OpcPSBoxing.AssureBoxing(serverDescriptor);
        }
        // Only serverDescriptor is boxed. The parent node descriptor and the browse parameters
        // reach the base call untouched.
        var result = base.BrowseNodes(serverDescriptor, parentNodeDescriptor, browseParameters);
        return result;
    }


    public override AECategoryElementCollection QueryEventCategories(ServerDescriptor serverDescriptor,
        AEEventType eventTypes)
    {
        // Contract
        Contract.Requires<ArgumentNullException>(serverDescriptor != null, "serverDescriptor");
        Contract.Requires<ArgumentNullException>(eventTypes != null, "eventTypes");
        Contract.Ensures(Contract.Result<AECategoryElementCollection>() != null);

        if (SupportsCom)
        {
            OpcPSBoxing.AssureBoxing(serverDescriptor);
        }
        var result = base.QueryEventCategories(serverDescriptor, eventTypes);
        return result;
    }

    public override AEConditionElementCollection QuerySourceConditions(ServerDescriptor serverDescriptor,
        AENodeDescriptor sourceNodeDescriptor)
    {
        // Contract
        Contract.Requires<ArgumentNullException>(serverDescriptor != null, "serverDescriptor");
        Contract.Requires<ArgumentNullException>(sourceNodeDescriptor != null, "sourceNodeDescriptor");
        // Besides the descriptor itself, its QualifiedName must also be non-null.
        Contract.Requires((sourceNodeDescriptor == null) ||
            (sourceNodeDescriptor.QualifiedName != null));
        Contract.Ensures(Contract.Result<AEConditionElementCollection>() != null);

        if (SupportsCom)
        {
            OpcPSBoxing.AssureBoxing(serverDescriptor);
        }
        var result = base.QuerySourceConditions(serverDescriptor, sourceNodeDescriptor);
        return result;
    }


    public override int SubscribeEvents(ServerDescriptor serverDescriptor,
        AESubscriptionParameters subscriptionParameters, bool refreshWhenActive,
        EasyAENotificationEventHandler callback, object state)
    {
        // Contract
        Contract.Requires<ArgumentNullException>(serverDescriptor != null, "serverDescriptor");
        // Only the descriptor and the parameters are required here. Callback and state are handed
        // to the base call as given, including null.
        Contract.Requires<ArgumentNullException>(subscriptionParameters != null, "subscriptionParameters");

        if (SupportsCom)
        {
            OpcPSBoxing.AssureBoxing(serverDescriptor);
        }
        // The integer the base implementation returns is passed back unchanged, with no check or
        // mapping in this class.
        var result = base.SubscribeEvents(serverDescriptor, subscriptionParameters,
            refreshWhenActive, callback,
            state);
        return result;
    }

#endregion

#region Private properties

    private bool SupportsCom
    {
        // COM support is judged by the ComDa or ComAe flag, so a technologies value with neither
        // skips boxing in every operation below.
        get { return _supportedTechnologies.HasFlag(OpcTechnologies.ComDa) || _supportedTechnologies.HasFlag(OpcTechnologies.ComAe); }
    }

#endregion
}
}
