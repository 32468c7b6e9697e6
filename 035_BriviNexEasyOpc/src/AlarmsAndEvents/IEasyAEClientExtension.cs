#define CODE_ANALYSIS

using System;
using System.Runtime.InteropServices;
using JetBrains.Annotations;
using BriviNex.BaseLib.Collections.Generic;
// ReSharper disable RedundantUsingDirective
using BriviNex.BaseLib.ComInterop;
using BriviNex.BaseLib.Diagnostics.Contracts;
using BriviNex.BaseLib.Windows;
using System.Diagnostics.CodeAnalysis;
using D2 = BriviNex.EasyOpc.AlarmsAndEvents.AddressSpace;

namespace BriviNex.EasyOpc.AlarmsAndEvents
{
/// <summary>
/// Contains extensions for <see cref="IEasyAEClient"/> interface.
/// </summary>
[ComVisible(false)]
public static class IEasyAEClientExtension
{
    #region Server Browsing

    /// <summary>
    /// Returns a collection of OPC AE servers available at the specified location (machine).
    /// </summary>
    /// <param name="client">Client object. (this)</param>
    /// <param name="location">
    /// Location to browse servers from, i.e. machine name.
    /// If you specify <c>null</c>, servers from the local machine will be returned.
    /// The same result will be returned if you specify an empty string or a period
    /// (specification acceptable to Microsoft DCOM).
    /// </param>
    /// <returns>Collection</returns>
    /// <remarks>
    /// <para>
    /// If you get access denied, make sure that DCOM security is configured to allow the current
    /// user (can be determined from the exception thrown) to access the COM DCOM server
    /// "OpcEnum". This operation requires a "Remote" access rather then "Local" access.
    /// </para>
    /// </remarks>
    /// <exception cref="OpcException">Error.</exception>
    [NotNull]
    [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "0")]
    public static ServerElementCollection BrowseServers([NotNull] this IEasyAEClient client, [NotNull] string location)
    {
        // The client is checked like any other argument, even though this is an extension method.
        // Calling it on a null reference reaches this line rather than failing at dispatch.
        ContractUtils.RequiresNotNull(client, nameof(client));
        // The location must be non-null here, although the summary lists null as meaning the local
        // machine. Callers wanting the local machine can pass an empty string or a period, which
        // the summary treats as equivalent.
        ContractUtils.RequiresNotNull(location, nameof(location));
        // This declares a postcondition for the contract tools that the returned collection is
        // never null. Callers and the [NotNull] attribute rely on that. An empty result must be an
        // empty collection, not null.
        ContractUtils.EnsuresNotNullResult<ServerElementCollection>();

        return default(ServerElementCollection);
    }

    #endregion
    #region GetConditionState

    /// <summary>
    /// Returns state of the specified condition.
    /// The state is described by a various attributes of an event notification.
    /// </summary>
    /// <param name="client">Client object. (this)</param>
    /// <param name="serverDescriptor">
    /// Descriptor, including the server class, from which the condition state is to be obtained.
    /// </param>
    /// <param name="sourceDescriptor">
    /// Descriptor of the area or source to which the condition is assigned.
    /// </param>
    /// <param name="conditionName">Name of the condition to get the state of.</param>
    /// <returns>Condition state.</returns>
    /// <include file='IncludeAndExcludeTags.xml' path='Comments/SeeMSDNTopic[@Id="GetConditionState_method_Remarks"]/*' />
    [NotNull]
    [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "0")]
    public static AEConditionState GetConditionState(
        [NotNull] this IEasyAEClient client, [NotNull] ServerDescriptor serverDescriptor,
        [NotNull] AENodeDescriptor sourceDescriptor, [NotNull] string conditionName)
    {
        // The descriptor overload does not take an attribute list, unlike the string overload with
        // a long array.
        ContractUtils.RequiresNotNull(client, nameof(client));
        ContractUtils.RequiresNotNull(serverDescriptor, nameof(serverDescriptor));
        ContractUtils.RequiresNotNull(sourceDescriptor, nameof(sourceDescriptor));
        ContractUtils.RequiresNotNull(conditionName, nameof(conditionName));
        ContractUtils.EnsuresNotNullResult<AEConditionState>();

        return default(AEConditionState);
    }

    /// <summary>
    /// Returns state of the specified condition.
    /// The state is described by a various attributes of an event notification.
    /// </summary>
    /// <param name="client">Client object. (this)</param>
    /// <param name="machineName">
    /// Machine name to get the condition state from.
    /// If you specify <c>null</c>, the server will be accessed at the local machine.
    /// The same result will be obtained if you specify an empty string or a period
    /// (specification acceptable to Microsoft DCOM).
    /// </param>
    /// <param name="serverClass">
    /// Class (ProgID for DA) of the server to get the condition state from.
    /// Cannot be <c>null</c>.
    /// </param>
    /// <param name="qualifiedSourceName">Name of the area or source to which the condition is assigned.</param>
    /// <param name="conditionName">Name of the condition to get the state of.</param>
    /// <param name="attributes">Attributes to be returned.</param>
    /// <returns>Condition state.</returns>
    /// <include file='IncludeAndExcludeTags.xml' path='Comments/SeeMSDNTopic[@Id="GetConditionState_method_Remarks"]/*' />
    [NotNull]
    [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "0")]
    public static AEConditionState GetConditionState(
        [NotNull] this IEasyAEClient client,
        [NotNull] string machineName, [NotNull] string serverClass,
        [NotNull] string qualifiedSourceName, [NotNull] string conditionName, [NotNull] long[] attributes)
    {
        // The machine name is required to be non-null by this check, whatever the parameter text
        // says about null. An empty string or a period is the accepted way to mean the local
        // machine.
        ContractUtils.RequiresNotNull(client, nameof(client));
        ContractUtils.RequiresNotNull(machineName, nameof(machineName));
        ContractUtils.RequiresNotNull(serverClass, nameof(serverClass));
        ContractUtils.RequiresNotNull(qualifiedSourceName, nameof(qualifiedSourceName));
        ContractUtils.RequiresNotNull(conditionName, nameof(conditionName));
        // The attribute array must not be null. An empty array passes this check, and no rule on
        // its length or element values is enforced here.
        ContractUtils.RequiresNotNull(attributes, nameof(attributes));
        ContractUtils.EnsuresNotNullResult<AEConditionState>();

        return default(AEConditionState);
    }

    /// <summary>
    /// Returns state of the specified condition.
    /// The state is described by a various attributes of an event notification.
    /// </summary>
    /// <param name="client">Client object. (this)</param>
    /// <param name="machineName">
    /// Machine name to get the condition state from.
    /// If you specify <c>null</c>, the server will be accessed at the local machine.
    /// The same result will be obtained if you specify an empty string or a period
    /// (specification acceptable to Microsoft DCOM).
    /// </param>
    /// <param name="serverClass">
    /// Class (ProgID for DA) of the server to get the condition state from.
    /// Cannot be <c>null</c>.
    /// </param>
    /// <param name="qualifiedSourceName">Name of the area or source to which the condition is assigned.</param>
    /// <param name="conditionName">Name of the condition to get the state of.</param>
    /// <returns>Condition state.</returns>
    /// <include file='IncludeAndExcludeTags.xml' path='Comments/SeeMSDNTopic[@Id="GetConditionState_method_Remarks"]/*' />
    [NotNull]
    public static AEConditionState GetConditionState(
        [NotNull] this IEasyAEClient client,
        [NotNull] string machineName, [NotNull] string serverClass,
        [NotNull] string qualifiedSourceName, [NotNull] string conditionName)
    {
        // This overload has no attribute list; its checks are the five reference arguments only.
        ContractUtils.RequiresNotNull(client, nameof(client));
        ContractUtils.RequiresNotNull(machineName, nameof(machineName));
        ContractUtils.RequiresNotNull(serverClass, nameof(serverClass));
        ContractUtils.RequiresNotNull(qualifiedSourceName, nameof(qualifiedSourceName));
        ContractUtils.RequiresNotNull(conditionName, nameof(conditionName));
        ContractUtils.EnsuresNotNullResult<AEConditionState>();

        return default(AEConditionState);
    }

    #endregion
    #region AcknowledgeCondition

    /// <summary>
    /// Acknowledges an event condition.
    /// </summary>
    /// <param name="client">Client object. (this)</param>
    /// <param name="serverDescriptor">Descriptor, including the server class, of the server that the condition belongs to.</param>
    /// <param name="sourceDescriptor">
    /// Descriptor of the area or source to which the condition is assigned.
    /// </param>
    /// <param name="conditionName">Name of the condition to be acknowledged.</param>
    /// <param name="activeTime">
    /// The active time of the condition. This is the value returned in the ACTIVETIME attribute
    /// of the condition, in an event notification.
    /// </param>
    /// <param name="cookie">Identifies the condition transition (active). This was passed in the event notification.</param>
    /// <param name="acknowledgerId">
    /// Name of the user (operator) who is allowed to acknowledge the condition.
    /// This might be an empty string.
    /// </param>
    [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "0")]
    public static void AcknowledgeCondition(
        [NotNull] this IEasyAEClient client, [NotNull] ServerDescriptor serverDescriptor,
        [NotNull] AENodeDescriptor sourceDescriptor, [NotNull] string conditionName,
        DateTime activeTime, long cookie, [NotNull] string acknowledgerId)
    {
        // Arguments are checked in parameter order, so when several are invalid, the failure names
        // the first of them. The cookie is a plain long, so no check applies to it.
        ContractUtils.RequiresNotNull(client, nameof(client));
        ContractUtils.RequiresNotNull(serverDescriptor, nameof(serverDescriptor));
        ContractUtils.RequiresNotNull(sourceDescriptor, nameof(sourceDescriptor));
        ContractUtils.RequiresNotNull(conditionName, nameof(conditionName));
        // The active time is checked by AEUtilities, not just for null, because DateTime is a
        // value type and cannot be null. The value must match the ACTIVETIME attribute from the
        // notification, so a time the validator rejects stops the call before any condition is
        // identified.
        AEUtilities.ValidateTime(activeTime, nameof(activeTime));
        ContractUtils.RequiresNotNull(acknowledgerId, nameof(acknowledgerId));
    }

    /// <summary>
    /// Acknowledges an event condition.
    /// </summary>
    /// <param name="client">Client object. (this)</param>
    /// <param name="machineName">
    /// Machine name of the server whose condition is to be acknowledged.
    /// If you specify <c>null</c>, the server will be accessed at the local machine.
    /// The same result will be obtained if you specify an empty string or a period
    /// (specification acceptable to Microsoft DCOM).
    /// </param>
    /// <param name="serverClass">
    /// Class (ProgID for DA) of the server whose condition is to be acknowledged.
    /// Cannot be <c>null</c>.
    /// </param>
    /// <param name="qualifiedSourceName">Name of the area or source to which the condition is assigned.</param>
    /// <param name="conditionName">Name of the condition to be acknowledged.</param>
    /// <param name="activeTime">
    /// The active time of the condition. This is the value returned in the ACTIVETIME attribute
    /// of the condition, in an event notification.
    /// </param>
    /// <param name="cookie">Identifies the condition transition (active). This was passed in the event notification.</param>
    /// <param name="acknowledgerId">
    /// Name of the user (operator) who is allowed to acknowledge the condition.
    /// This might be an empty string.
    /// </param>
    /// <param name="comment">Additional comment to be recorded in the event log. This might be an empty string.</param>
    [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "0")]
    public static void AcknowledgeCondition(
        [NotNull] this IEasyAEClient client,
        [NotNull] string machineName, [NotNull] string serverClass,
        [NotNull] string qualifiedSourceName, [NotNull] string conditionName,
        DateTime activeTime, long cookie, [NotNull] string acknowledgerId, [NotNull] string comment)
    {
        // Unlike the descriptor overload, this string-based overload does not pass activeTime
        // through AEUtilities.ValidateTime. Only the reference arguments are checked here.
        ContractUtils.RequiresNotNull(client, nameof(client));
        ContractUtils.RequiresNotNull(machineName, nameof(machineName));
        ContractUtils.RequiresNotNull(serverClass, nameof(serverClass));
        ContractUtils.RequiresNotNull(qualifiedSourceName, nameof(qualifiedSourceName));
        ContractUtils.RequiresNotNull(conditionName, nameof(conditionName));
        // An empty acknowledger ID is allowed by the contract. Only null is refused.
        ContractUtils.RequiresNotNull(acknowledgerId, nameof(acknowledgerId));
        // The comment may be empty but not null. Callers with nothing to record should pass an
        // empty string.
        ContractUtils.RequiresNotNull(comment, nameof(comment));
    }

    /// <summary>
    /// Acknowledges an event condition.
    /// </summary>
    /// <param name="client">Client object. (this)</param>
    /// <param name="machineName">
    /// Machine name of the server whose condition is to be acknowledged.
    /// If you specify <c>null</c>, the server will be accessed at the local machine.
    /// The same result will be obtained if you specify an empty string or a period
    /// (specification acceptable to Microsoft DCOM).
    /// </param>
    /// <param name="serverClass">
    /// Class (ProgID for DA) of the server whose condition is to be acknowledged.
    /// Cannot be <c>null</c>.
    /// </param>
    /// <param name="qualifiedSourceName">Name of the area or source to which the condition is assigned.</param>
    /// <param name="conditionName">Name of the condition to be acknowledged.</param>
    /// <param name="activeTime">
    /// The active time of the condition. This is the value returned in the ACTIVETIME attribute
    /// of the condition, in an event notification.
    /// </param>
    /// <param name="cookie">Identifies the condition transition (active). This was passed in the event notification.</param>
    /// <param name="acknowledgerId">
    /// Name of the user (operator) who is allowed to acknowledge the condition.
    /// This might be an empty string.
    /// </param>
    public static void AcknowledgeCondition(
        [NotNull] this IEasyAEClient client,
        [NotNull] string machineName, [NotNull] string serverClass,
        [NotNull] string qualifiedSourceName, [NotNull] string conditionName,
        DateTime activeTime, long cookie, [NotNull] string acknowledgerId)
    {
        // This is the same rule set as the overload that takes a comment, minus the comment check.
        // ActiveTime is not range-checked here either.
        ContractUtils.RequiresNotNull(client, nameof(client));
        ContractUtils.RequiresNotNull(machineName, nameof(machineName));
        ContractUtils.RequiresNotNull(serverClass, nameof(serverClass));
        ContractUtils.RequiresNotNull(qualifiedSourceName, nameof(qualifiedSourceName));
        ContractUtils.RequiresNotNull(conditionName, nameof(conditionName));
        ContractUtils.RequiresNotNull(acknowledgerId, nameof(acknowledgerId));
    }

    #endregion
    #region BrowseAreas

    /// <summary>
    /// <para>
    /// Browses the area space of the OPC AE server for areas under the specified area, specifically,
    /// for any child areas located under the specified parent area.
    /// </para>
    /// </summary>
    /// <param name="client">Client object. (this)</param>
    /// <param name="serverDescriptor">Descriptor, including the server class, of the server that is to be browsed.</param>
    /// <param name="parentNodeDescriptor">
    /// Descriptor specifying the parent area under which the browsing is to take place.
    /// </param>
    /// <param name="vendorFilter">
    /// Filter string. The exact format of the string is vendor specific.
    /// Only nodes with names matching the filter will be returned.
    /// To disable the filter, use an empty string.
    /// </param>
    /// <returns>
    /// Collection of nodes that matched the browse criteria.
    /// <para>
    /// If there are no nodes that match the criteria,
    /// collection containing no objects is returned.
    /// </para>
    /// </returns>
    /// <include file='IncludeAndExcludeTags.xml' path='Comments/SeeMSDNTopic[@Id="AEServersBrowser_BrowseElementName_method_Remarks"]/*' />
    [NotNull]
    public static D2.AENodeElementCollection BrowseAreas(
        [NotNull] this IEasyAEClient client, [NotNull] ServerDescriptor serverDescriptor,
        [NotNull] AENodeDescriptor parentNodeDescriptor, [NotNull] string vendorFilter)
    {
        // The vendor filter is checked for null only. An empty string is the documented way to
        // turn filtering off, so it must stay accepted.
        ContractUtils.RequiresNotNull(client, nameof(client));
        ContractUtils.RequiresNotNull(serverDescriptor, nameof(serverDescriptor));
        ContractUtils.RequiresNotNull(parentNodeDescriptor, nameof(parentNodeDescriptor));
        ContractUtils.RequiresNotNull(vendorFilter, nameof(vendorFilter));
        ContractUtils.EnsuresNotNullResult<D2.AENodeElementCollection>();

        return default(D2.AENodeElementCollection);
    }

    /// <summary>
    /// <para>
    /// Browses the area space of the OPC AE server for areas under the specified area, specifically,
    /// for any child areas located under the specified parent area.
    /// </para>
    /// </summary>
    /// <param name="client">Client object. (this)</param>
    /// <param name="serverDescriptor">Descriptor, including the server class, of the server that is to be browsed.</param>
    /// <param name="parentNodeDescriptor">
    /// Descriptor specifying the parent area under which the browsing is to take place.
    /// </param>
    /// <returns>
    /// Collection of nodes that matched the browse criteria.
    /// <para>
    /// If there are no nodes that match the criteria,
    /// collection containing no objects is returned.
    /// </para>
    /// </returns>
    [NotNull]
    public static D2.AENodeElementCollection BrowseAreas(
        [NotNull] this IEasyAEClient client, [NotNull] ServerDescriptor serverDescriptor,
        [NotNull] AENodeDescriptor parentNodeDescriptor)
    {
        // Without a vendor filter, only the server and parent descriptors are required.
        ContractUtils.RequiresNotNull(client, nameof(client));
        ContractUtils.RequiresNotNull(serverDescriptor, nameof(serverDescriptor));
        ContractUtils.RequiresNotNull(parentNodeDescriptor, nameof(parentNodeDescriptor));
        ContractUtils.EnsuresNotNullResult<D2.AENodeElementCollection>();

        return default(D2.AENodeElementCollection);
    }

    /// <summary>
    /// <para>
    /// Browses the area space of the OPC AE server for areas under the specified area, specifically,
    /// for any child areas located under the specified parent area.
    /// </para>
    /// </summary>
    /// <param name="client">Client object. (this)</param>
    /// <param name="serverDescriptor">Descriptor, including the server class, of the server that is to be browsed.</param>
    /// <returns>
    /// Collection of nodes that matched the browse criteria.
    /// <para>
    /// If there are no nodes that match the criteria,
    /// collection containing no objects is returned.
    /// </para>
    /// </returns>
    [NotNull]
    public static D2.AENodeElementCollection BrowseAreas(
        [NotNull] this IEasyAEClient client, [NotNull] ServerDescriptor serverDescriptor)
    {
        // With no parent descriptor, only the client and server are checked.
        ContractUtils.RequiresNotNull(client, nameof(client));
        ContractUtils.RequiresNotNull(serverDescriptor, nameof(serverDescriptor));
        ContractUtils.EnsuresNotNullResult<D2.AENodeElementCollection>();

        return default(D2.AENodeElementCollection);
    }

    /// <summary>
    /// <para>
    /// Browses the area space of the OPC AE server for areas under the specified area, specifically,
    /// for any child areas located under the specified parent area.
    /// </para>
    /// </summary>
    /// <param name="client">Client object. (this)</param>
    /// <param name="machineName">
    /// Machine name of the server that is to be browsed.
    /// If you specify <c>null</c>, the server will be accessed at the local machine.
    /// The same result will be obtained if you specify an empty string or a period
    /// (specification acceptable to Microsoft DCOM).
    /// </param>
    /// <param name="serverClass">
    /// Class (ProgID for DA) of the server that is to be browsed.
    /// Cannot be <c>null</c>.
    /// </param>
    /// <param name="parentQualifiedName">
    /// Qualified name of the parent area under which the browsing is to take place.
    /// </param>
    /// <param name="vendorFilter">
    /// Filter string. The exact format of the string is vendor specific.
    /// Only nodes with names matching the filter will be returned.
    /// To disable the filter, use an empty string.
    /// </param>
    /// <returns>
    /// Collection of nodes that matched the browse criteria.
    /// <para>
    /// If there are no nodes that match the criteria,
    /// collection containing no objects is returned.
    /// </para>
    /// </returns>
    [NotNull]
    public static D2.AENodeElementCollection BrowseAreas(
        [NotNull] this IEasyAEClient client,
        [NotNull] string machineName, [NotNull] string serverClass,
        [NotNull] string parentQualifiedName, [NotNull] string vendorFilter)
    {
        // The parent qualified name must be non-null. No check is made on whether it is empty.
        ContractUtils.RequiresNotNull(client, nameof(client));
        ContractUtils.RequiresNotNull(machineName, nameof(machineName));
        ContractUtils.RequiresNotNull(serverClass, nameof(serverClass));
        ContractUtils.RequiresNotNull(parentQualifiedName, nameof(parentQualifiedName));
        ContractUtils.RequiresNotNull(vendorFilter, nameof(vendorFilter));
        ContractUtils.EnsuresNotNullResult<D2.AENodeElementCollection>();

        return default(D2.AENodeElementCollection);
    }

    /// <summary>
    /// <para>
    /// Browses the area space of the OPC AE server for areas under the specified area, specifically,
    /// for any child areas located under the specified parent area.
    /// </para>
    /// </summary>
    /// <param name="client">Client object. (this)</param>
    /// <param name="machineName">
    /// Machine name of the server that is to be browsed.
    /// If you specify <c>null</c>, the server will be accessed at the local machine.
    /// The same result will be obtained if you specify an empty string or a period
    /// (specification acceptable to Microsoft DCOM).
    /// </param>
    /// <param name="serverClass">
    /// Class (ProgID for DA) of the server that is to be browsed.
    /// Cannot be <c>null</c>.
    /// </param>
    /// <param name="parentQualifiedName">
    /// Qualified name of the parent area under which the browsing is to take place.
    /// </param>
    /// <returns>
    /// Collection of nodes that matched the browse criteria.
    /// <para>
    /// If there are no nodes that match the criteria,
    /// collection containing no objects is returned.
    /// </para>
    /// </returns>
    [NotNull]
    public static D2.AENodeElementCollection BrowseAreas(
        [NotNull] this IEasyAEClient client,
        [NotNull] string machineName, [NotNull] string serverClass,
        [NotNull] string parentQualifiedName)
    {
        // This is the same as the overload above without the vendor filter argument.
        ContractUtils.RequiresNotNull(client, nameof(client));
        ContractUtils.RequiresNotNull(machineName, nameof(machineName));
        ContractUtils.RequiresNotNull(serverClass, nameof(serverClass));
        ContractUtils.RequiresNotNull(parentQualifiedName, nameof(parentQualifiedName));
        ContractUtils.EnsuresNotNullResult<D2.AENodeElementCollection>();

        return default(D2.AENodeElementCollection);
    }

    /// <summary>
    /// <para>
    /// Browses the area space of the OPC AE server for areas under the specified area, specifically,
    /// for any child areas located under the specified parent area.
    /// </para>
    /// </summary>
    /// <param name="client">Client object. (this)</param>
    /// <param name="machineName">
    /// Machine name of the server that is to be browsed.
    /// If you specify <c>null</c>, the server will be accessed at the local machine.
    /// The same result will be obtained if you specify an empty string or a period
    /// (specification acceptable to Microsoft DCOM).
    /// </param>
    /// <param name="serverClass">
    /// Class (ProgID for DA) of the server that is to be browsed.
    /// Cannot be <c>null</c>.
    /// </param>
    /// <returns>
    /// Collection of nodes that matched the browse criteria.
    /// <para>
    /// If there are no nodes that match the criteria,
    /// collection containing no objects is returned.
    /// </para>
    /// </returns>
    [NotNull]
    public static D2.AENodeElementCollection BrowseAreas(
        [NotNull] this IEasyAEClient client, [NotNull] string machineName, [NotNull] string serverClass)
    {
        // Only the client and the server identity are required. Nothing names a parent area.
        ContractUtils.RequiresNotNull(client, nameof(client));
        ContractUtils.RequiresNotNull(machineName, nameof(machineName));
        ContractUtils.RequiresNotNull(serverClass, nameof(serverClass));
        ContractUtils.EnsuresNotNullResult<D2.AENodeElementCollection>();

        return default(D2.AENodeElementCollection);
    }

    #endregion
    #region BrowseNodes

    /// <summary>
    /// <para>
    /// Browses the area space of the OPC AE server for nodes (areas and/or sources) under the specified
    /// area, specifically, for any child nodes located under the specified parent area,
    /// corresponding to the specified browse filter flags.
    /// </para>
    /// </summary>
    /// <param name="client">Client object. (this)</param>
    /// <param name="serverDescriptor">Descriptor, including the server class, of the server that is to be browsed.</param>
    /// <param name="parentNodeDescriptor">
    /// Descriptor specifying the parent area under which the browsing is to take place.
    /// </param>
    /// <param name="vendorFilter">
    /// Filter string. The exact format of the string is vendor specific.
    /// Only nodes with names matching the filter will be returned.
    /// To disable the filter, use an empty string.
    /// </param>
    /// <param name="browseFilter">
    /// Flags corresponding to the desired filtering of child nodes. Affects only which nodes (areas and/or sources)
    /// will be listed to the caller.
    /// </param>
    /// <returns>
    /// Collection of nodes that matched the browse criteria.
    /// <para>
    /// If there are no nodes that match the criteria,
    /// collection containing no objects is returned.
    /// </para>
    /// </returns>
    [NotNull]
    [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "0")]
    public static D2.AENodeElementCollection BrowseNodes(
        [NotNull] this IEasyAEClient client, [NotNull] ServerDescriptor serverDescriptor,
        [NotNull] AENodeDescriptor parentNodeDescriptor, [NotNull] string vendorFilter,
        AEBrowseFilter browseFilter)
    {
        // The browse filter is an AEBrowseFilter value passed by value, so it gets no null check.
        // Only the reference arguments are validated.
        ContractUtils.RequiresNotNull(client, nameof(client));
        ContractUtils.RequiresNotNull(serverDescriptor, nameof(serverDescriptor));
        ContractUtils.RequiresNotNull(parentNodeDescriptor, nameof(parentNodeDescriptor));
        ContractUtils.RequiresNotNull(vendorFilter, nameof(vendorFilter));
        ContractUtils.EnsuresNotNullResult<D2.AENodeElementCollection>();

        return default(D2.AENodeElementCollection);
    }

    /// <summary>
    /// <para>
    /// Browses the area space of the OPC AE server for nodes (areas and/or sources) under the specified
    /// area, specifically, for any child nodes located under the specified parent area,
    /// corresponding to the specified browse parameters.
    /// </para>
    /// </summary>
    /// <param name="client">Client object. (this)</param>
    /// <param name="machineName">
    /// Machine name of the server that is to be browsed.
    /// If you specify <c>null</c>, the server will be accessed at the local machine.
    /// The same result will be obtained if you specify an empty string or a period
    /// (specification acceptable to Microsoft DCOM).
    /// </param>
    /// <param name="serverClass">
    /// Class (ProgID for DA) of the server that is to be browsed.
    /// Cannot be <c>null</c>.
    /// </param>
    /// <param name="parentQualifiedName">
    /// Qualified name of the parent area under which the browsing is to take place.
    /// </param>
    /// <param name="browseParameters">
    /// Browse parameters.
    /// </param>
    /// <returns>
    /// Collection of nodes that matched the browse criteria.
    /// If there are no nodes that match the criteria,
    /// collection containing no objects is returned.
    /// </returns>
    [NotNull]
    [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "0")]
    [SuppressMessage("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
    public static D2.AENodeElementCollection BrowseNodes(
        [NotNull] this IEasyAEClient client,
        [NotNull] string machineName, [NotNull] string serverClass,
        [NotNull] string parentQualifiedName, [NotNull] AEBrowseParameters browseParameters)
    {
        // Here the browse parameters object must be non-null. Its contents are not inspected by
        // these checks.
        ContractUtils.RequiresNotNull(client, nameof(client));
        ContractUtils.RequiresNotNull(machineName, nameof(machineName));
        ContractUtils.RequiresNotNull(serverClass, nameof(serverClass));
        ContractUtils.RequiresNotNull(parentQualifiedName, nameof(parentQualifiedName));
        ContractUtils.RequiresNotNull(browseParameters, nameof(browseParameters));
        ContractUtils.EnsuresNotNullResult<D2.AENodeElementCollection>();

        return default(D2.AENodeElementCollection);
    }

    #endregion
    #region BrowseSources

    /// <summary>
    /// <para>
    /// Browses the area space of the OPC AE server for sources contained in the specified area, specifically,
    /// for any sources located directly in the specified area (no recursion to child areas).
    /// </para>
    /// </summary>
    /// <param name="client">Client object. (this)</param>
    /// <param name="serverDescriptor">Descriptor, including the server class, of the server that is to be browsed.</param>
    /// <param name="parentNodeDescriptor">
    /// Descriptor specifying the parent area under which the browsing is to take place.
    /// </param>
    /// <param name="vendorFilter">
    /// Filter string. The exact format of the string is vendor specific.
    /// Only nodes with names matching the filter will be returned.
    /// To disable the filter, use an empty string.
    /// </param>
    /// <returns>
    /// Collection of nodes that matched the browse criteria.
    /// <para>
    /// If there are no nodes that match the criteria,
    /// collection containing no objects is returned.
    /// </para>
    /// </returns>
    [NotNull]
    public static D2.AENodeElementCollection BrowseSources(
        [NotNull] this IEasyAEClient client, [NotNull] ServerDescriptor serverDescriptor,
        [NotNull] AENodeDescriptor parentNodeDescriptor, [NotNull] string vendorFilter)
    {
        // The same null rules apply as for BrowseAreas. Only the kind of node returned differs per
        // the summary.
        ContractUtils.RequiresNotNull(client, nameof(client));
        ContractUtils.RequiresNotNull(serverDescriptor, nameof(serverDescriptor));
        ContractUtils.RequiresNotNull(parentNodeDescriptor, nameof(parentNodeDescriptor));
        ContractUtils.RequiresNotNull(vendorFilter, nameof(vendorFilter));
        ContractUtils.EnsuresNotNullResult<D2.AENodeElementCollection>();

        return default(D2.AENodeElementCollection);
    }

    /// <summary>
    /// <para>
    /// Browses the area space of the OPC AE server for sources contained in the specified area, specifically,
    /// for any sources located directly in the specified area (no recursion to child areas).
    /// </para>
    /// </summary>
    /// <param name="client">Client object. (this)</param>
    /// <param name="serverDescriptor">Descriptor, including the server class, of the server that is to be browsed.</param>
    /// <param name="parentNodeDescriptor">
    /// Descriptor specifying the parent area under which the browsing is to take place.
    /// </param>
    /// <returns>
    /// Collection of nodes that matched the browse criteria.
    /// <para>
    /// If there are no nodes that match the criteria,
    /// collection containing no objects is returned.
    /// </para>
    /// </returns>
    [NotNull]
    public static D2.AENodeElementCollection BrowseSources(
        [NotNull] this IEasyAEClient client, [NotNull] ServerDescriptor serverDescriptor,
        [NotNull] AENodeDescriptor parentNodeDescriptor)
    {
        // Server and parent descriptors are both required. There is no filter argument.
        ContractUtils.RequiresNotNull(client, nameof(client));
        ContractUtils.RequiresNotNull(serverDescriptor, nameof(serverDescriptor));
        ContractUtils.RequiresNotNull(parentNodeDescriptor, nameof(parentNodeDescriptor));
        ContractUtils.EnsuresNotNullResult<D2.AENodeElementCollection>();

        return default(D2.AENodeElementCollection);
    }

    /// <summary>
    /// <para>
    /// Browses the area space of the OPC AE server for sources contained in the specified area, specifically,
    /// for any sources located directly in the specified area (no recursion to child areas).
    /// </para>
    /// </summary>
    /// <param name="client">Client object. (this)</param>
    /// <param name="serverDescriptor">Descriptor, including the server class, of the server that is to be browsed.</param>
    /// <returns>
    /// Collection of nodes that matched the browse criteria.
    /// <para>
    /// If there are no nodes that match the criteria,
    /// collection containing no objects is returned.
    /// </para>
    /// </returns>
    [NotNull]
    public static D2.AENodeElementCollection BrowseSources(
        [NotNull] this IEasyAEClient client, [NotNull] ServerDescriptor serverDescriptor)
    {
        // Only the server descriptor is required besides the client.
        ContractUtils.RequiresNotNull(client, nameof(client));
        ContractUtils.RequiresNotNull(serverDescriptor, nameof(serverDescriptor));
        ContractUtils.EnsuresNotNullResult<D2.AENodeElementCollection>();

        return default(D2.AENodeElementCollection);
    }

    /// <summary>
    /// <para>
    /// Browses the area space of the OPC AE server for sources contained in the specified area, specifically,
    /// for any sources located directly in the specified area (no recursion to child areas).
    /// </para>
    /// </summary>
    /// <param name="client">Client object. (this)</param>
    /// <param name="machineName">
    /// Machine name of the server that is to be browsed.
    /// If you specify <c>null</c>, the server will be accessed at the local machine.
    /// The same result will be obtained if you specify an empty string or a period
    /// (specification acceptable to Microsoft DCOM).
    /// </param>
    /// <param name="serverClass">
    /// Class (ProgID for DA) of the server that is to be browsed.
    /// Cannot be <c>null</c>.
    /// </param>
    /// <param name="parentQualifiedName">
    /// Qualified name of the parent area under which the browsing is to take place.
    /// </param>
    /// <param name="vendorFilter">
    /// Filter string. The exact format of the string is vendor specific.
    /// Only nodes with names matching the filter will be returned.
    /// To disable the filter, use an empty string.
    /// </param>
    /// <returns>
    /// Collection of nodes that matched the browse criteria.
    /// <para>
    /// If there are no nodes that match the criteria,
    /// collection containing no objects is returned.
    /// </para>
    /// </returns>
    [NotNull]
    public static D2.AENodeElementCollection BrowseSources(
        [NotNull] this IEasyAEClient client,
        [NotNull] string machineName, [NotNull] string serverClass,
        [NotNull] string parentQualifiedName, [NotNull] string vendorFilter)
    {
        // All four strings must be non-null. Empty values are not rejected here.
        ContractUtils.RequiresNotNull(client, nameof(client));
        ContractUtils.RequiresNotNull(machineName, nameof(machineName));
        ContractUtils.RequiresNotNull(serverClass, nameof(serverClass));
        ContractUtils.RequiresNotNull(parentQualifiedName, nameof(parentQualifiedName));
        ContractUtils.RequiresNotNull(vendorFilter, nameof(vendorFilter));
        ContractUtils.EnsuresNotNullResult<D2.AENodeElementCollection>();

        return default(D2.AENodeElementCollection);
    }

    /// <summary>
    /// <para>
    /// Browses the area space of the OPC AE server for sources contained in the specified area, specifically,
    /// for any sources located directly in the specified area (no recursion to child areas).
    /// </para>
    /// </summary>
    /// <param name="client">Client object. (this)</param>
    /// <param name="machineName">
    /// Machine name of the server that is to be browsed.
    /// If you specify <c>null</c>, the server will be accessed at the local machine.
    /// The same result will be obtained if you specify an empty string or a period
    /// (specification acceptable to Microsoft DCOM).
    /// </param>
    /// <param name="serverClass">
    /// Class (ProgID for DA) of the server that is to be browsed.
    /// Cannot be <c>null</c>.
    /// </param>
    /// <param name="parentQualifiedName">
    /// Qualified name of the parent area under which the browsing is to take place.
    /// </param>
    /// <returns>
    /// Collection of nodes that matched the browse criteria.
    /// <para>
    /// If there are no nodes that match the criteria,
    /// collection containing no objects is returned.
    /// </para>
    /// </returns>
    [NotNull]
    public static D2.AENodeElementCollection BrowseSources(
        [NotNull] this IEasyAEClient client, [NotNull] string machineName, [NotNull] string serverClass,
        [NotNull] string parentQualifiedName)
    {
        // This overload takes no vendor filter. The three strings plus the client are the whole
        // precondition.
        ContractUtils.RequiresNotNull(client, nameof(client));
        ContractUtils.RequiresNotNull(machineName, nameof(machineName));
        ContractUtils.RequiresNotNull(serverClass, nameof(serverClass));
        ContractUtils.RequiresNotNull(parentQualifiedName, nameof(parentQualifiedName));
        ContractUtils.EnsuresNotNullResult<D2.AENodeElementCollection>();

        return default(D2.AENodeElementCollection);
    }

    /// <summary>
    /// <para>
    /// Browses the area space of the OPC AE server for sources contained in the specified area, specifically,
    /// for any sources located directly in the specified area (no recursion to child areas).
    /// </para>
    /// </summary>
    /// <param name="client">Client object. (this)</param>
    /// <param name="machineName">
    /// Machine name of the server that is to be browsed.
    /// If you specify <c>null</c>, the server will be accessed at the local machine.
    /// The same result will be obtained if you specify an empty string or a period
    /// (specification acceptable to Microsoft DCOM).
    /// </param>
    /// <param name="serverClass">
    /// Class (ProgID for DA) of the server that is to be browsed.
    /// Cannot be <c>null</c>.
    /// </param>
    /// <returns>
    /// Collection of nodes that matched the browse criteria.
    /// <para>
    /// If there are no nodes that match the criteria,
    /// collection containing no objects is returned.
    /// </para>
    /// </returns>
    [NotNull]
    public static D2.AENodeElementCollection BrowseSources(
        [NotNull] this IEasyAEClient client, [NotNull] string machineName, [NotNull] string serverClass)
    {
        // This is the minimal string form. The client, machine name and class must all be
        // non-null.
        ContractUtils.RequiresNotNull(client, nameof(client));
        ContractUtils.RequiresNotNull(machineName, nameof(machineName));
        ContractUtils.RequiresNotNull(serverClass, nameof(serverClass));
        ContractUtils.EnsuresNotNullResult<D2.AENodeElementCollection>();

        return default(D2.AENodeElementCollection);
    }

    #endregion
    #region QueryEventCategories and QueryCategoryConditions

    /// <summary>
    /// Returns categories of events supported by the specified server.
    /// </summary>
    /// <param name="client">Client object. (this)</param>
    /// <param name="serverDescriptor">Descriptor, including the server class, of the server.</param>
    /// <returns>
    /// Collection of supported event categories.
    /// </returns>
    [NotNull]
    [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "0")]
    public static D2.AECategoryElementCollection QueryEventCategories(
        [NotNull] this IEasyAEClient client, [NotNull] ServerDescriptor serverDescriptor)
    {
        // The result is declared non-null by the postcondition below, so a server without
        // categories should yield an empty collection.
        ContractUtils.RequiresNotNull(client, nameof(client));
        ContractUtils.RequiresNotNull(serverDescriptor, nameof(serverDescriptor));
        ContractUtils.EnsuresNotNullResult<D2.AECategoryElementCollection>();

        return default(D2.AECategoryElementCollection);
    }

    /// <summary>
    /// Returns categories of events supported by the specified server matching the specified event types.
    /// </summary>
    /// <param name="client">Client object. (this)</param>
    /// <param name="machineName">
    /// Machine name of the server.
    /// If you specify <c>null</c>, the server will be accessed at the local machine.
    /// The same result will be obtained if you specify an empty string or a period
    /// (specification acceptable to Microsoft DCOM).
    /// </param>
    /// <param name="serverClass">
    /// Class (ProgID for DA) of the server whose event categories are to be returned.
    /// Cannot be <c>null</c>.
    /// </param>
    /// <param name="eventTypes">
    /// Bitmask that specifies what event types are of interest.
    /// </param>
    /// <returns>
    /// Collection of supported event categories.
    /// </returns>
    [NotNull]
    [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "0")]
    public static D2.AECategoryElementCollection QueryEventCategories(
        [NotNull] this IEasyAEClient client,
        [NotNull] string machineName, [NotNull] string serverClass, [NotNull] AEEventType eventTypes)
    {
        // The event types bitmask is passed to RequiresNotNull as well. The rule is that it must
        // be present; no check is made on which bits are set.
        ContractUtils.RequiresNotNull(client, nameof(client));
        ContractUtils.RequiresNotNull(machineName, nameof(machineName));
        ContractUtils.RequiresNotNull(serverClass, nameof(serverClass));
        ContractUtils.RequiresNotNull(eventTypes, nameof(eventTypes));
        ContractUtils.EnsuresNotNullResult<D2.AECategoryElementCollection>();

        return default(D2.AECategoryElementCollection);
    }

    /// <summary>
    /// Returns categories of events supported by the specified server.
    /// </summary>
    /// <param name="client">Client object. (this)</param>
    /// <param name="machineName">
    /// Machine name of the server.
    /// If you specify <c>null</c>, the server will be accessed at the local machine.
    /// The same result will be obtained if you specify an empty string or a period
    /// (specification acceptable to Microsoft DCOM).
    /// </param>
    /// <param name="serverClass">
    /// Class (ProgID for DA) of the server whose event categories are to be returned.
    /// Cannot be <c>null</c>.
    /// </param>
    /// <returns>
    /// Collection of supported event categories.
    /// </returns>
    [NotNull]
    [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "0")]
    public static D2.AECategoryElementCollection QueryEventCategories(
        [NotNull] this IEasyAEClient client, [NotNull] string machineName, [NotNull] string serverClass)
    {
        // This is the same as the overload above, without an event type mask.
        ContractUtils.RequiresNotNull(client, nameof(client));
        ContractUtils.RequiresNotNull(machineName, nameof(machineName));
        ContractUtils.RequiresNotNull(serverClass, nameof(serverClass));
        ContractUtils.EnsuresNotNullResult<D2.AECategoryElementCollection>();

        return default(D2.AECategoryElementCollection);
    }

    /// <summary>
    /// Returns list of conditions supported by the specified server, corresponding
    /// to the specified category.
    /// </summary>
    /// <param name="client">Client object. (this)</param>
    /// <param name="serverDescriptor">Descriptor, including the server class, of the server.</param>
    /// <param name="categoryId">
    /// Unique identification of the category.
    /// </param>
    /// <returns>
    /// Collection of conditions belonging to the specified category.
    /// </returns>
    [NotNull]
    public static D2.AEConditionElementCollection QueryCategoryConditions(
        [NotNull] this IEasyAEClient client, [NotNull] ServerDescriptor serverDescriptor, long categoryId)
    {
        // The category ID is a long and is not range-checked. Any value reaches the query.
        ContractUtils.RequiresNotNull(client, nameof(client));
        ContractUtils.RequiresNotNull(serverDescriptor, nameof(serverDescriptor));
        ContractUtils.EnsuresNotNullResult<D2.AEConditionElementCollection>();

        return default(D2.AEConditionElementCollection);
    }

    /// <summary>
    /// Returns list of conditions supported by the specified server, corresponding
    /// to the specified category.
    /// </summary>
    /// <param name="client">Client object. (this)</param>
    /// <param name="machineName">
    /// Machine name of the server.
    /// If you specify <c>null</c>, the server will be accessed at the local machine.
    /// The same result will be obtained if you specify an empty string or a period
    /// (specification acceptable to Microsoft DCOM).
    /// </param>
    /// <param name="serverClass">
    /// Class (ProgID for DA) of the server whose condition names are to be returned.
    /// Cannot be <c>null</c>.
    /// </param>
    /// <param name="categoryId">
    /// Unique identification of the category.
    /// </param>
    /// <returns>
    /// Collection of conditions belonging to the specified category.
    /// </returns>
    [NotNull]
    public static D2.AEConditionElementCollection QueryCategoryConditions(
        [NotNull] this IEasyAEClient client,
        [NotNull] string machineName, [NotNull] string serverClass, long categoryId)
    {
        // No check applies to categoryId here either. Only the strings and the client are
        // validated.
        ContractUtils.RequiresNotNull(client, nameof(client));
        ContractUtils.RequiresNotNull(machineName, nameof(machineName));
        ContractUtils.RequiresNotNull(serverClass, nameof(serverClass));
        ContractUtils.EnsuresNotNullResult<D2.AEConditionElementCollection>();

        return default(D2.AEConditionElementCollection);
    }

    /// <summary>
    /// Returns list of conditions associated with the specified source.
    /// </summary>
    /// <param name="client">Client object. (this)</param>
    /// <param name="machineName">
    /// Machine name of the server.
    /// If you specify <c>null</c>, the server will be accessed at the local machine.
    /// The same result will be obtained if you specify an empty string or a period
    /// (specification acceptable to Microsoft DCOM).
    /// </param>
    /// <param name="serverClass">
    /// Class (ProgID for DA) of the server whose condition names are to be returned.
    /// Cannot be <c>null</c>.
    /// </param>
    /// <param name="sourceNodeDescriptor">
    /// Descriptor of the area or source that supports the condition.
    /// </param>
    /// <returns>
    /// Collection of conditions associated with the specified source.
    /// </returns>
    [NotNull]
    [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
    public static D2.AEConditionElementCollection QuerySourceConditions(
        [NotNull] this IEasyAEClient client,
        [NotNull] string machineName, [NotNull] string serverClass, [NotNull] AENodeDescriptor sourceNodeDescriptor)
    {
        // This overload takes the source as a descriptor, not as a qualified name string as the
        // sibling query methods do, so it must check both the descriptor and its qualified name.
        ContractUtils.RequiresNotNull(client, nameof(client));
        ContractUtils.RequiresNotNull(machineName, nameof(machineName));
        ContractUtils.RequiresNotNull(serverClass, nameof(serverClass));
        ContractUtils.RequiresNotNull(sourceNodeDescriptor, nameof(sourceNodeDescriptor));
        // The descriptor itself is checked first, so this precondition can read QualifiedName
        // without dereferencing null. It adds a rule the other overloads do not state: a source
        // descriptor with a null qualified name is rejected here, not passed on.
        System.Diagnostics.Contracts.Contract.Requires(sourceNodeDescriptor.QualifiedName != null);
        ContractUtils.EnsuresNotNullResult<D2.AEConditionElementCollection>();

        return default(D2.AEConditionElementCollection);
    }

    #endregion
    #region QueryCategoryAttributes

    /// <summary>
    /// Returns list of event attributes associated with the specified event category.
    /// </summary>
    /// <param name="client">Client object. (this)</param>
    /// <param name="serverDescriptor">Descriptor, including the server class, of the server.</param>
    /// <param name="categoryId">
    /// Unique identification of the category.
    /// </param>
    /// <returns>
    /// Collection of attributes associated with the specified event category.
    /// </returns>
    [NotNull]
    public static D2.AEAttributeElementCollection QueryCategoryAttributes(
        [NotNull] this IEasyAEClient client, [NotNull] ServerDescriptor serverDescriptor, long categoryId)
    {
        // The category ID is not validated, so an unknown ID is left for the server to report.
        ContractUtils.RequiresNotNull(client, nameof(client));
        ContractUtils.RequiresNotNull(serverDescriptor, nameof(serverDescriptor));
        ContractUtils.EnsuresNotNullResult<D2.AEAttributeElementCollection>();

        return default(D2.AEAttributeElementCollection);
    }

    /// <summary>
    /// Returns list of event attributes associated with the specified event category.
    /// </summary>
    /// <param name="client">Client object. (this)</param>
    /// <param name="machineName">
    /// Machine name of the server.
    /// If you specify <c>null</c>, the server will be accessed at the local machine.
    /// The same result will be obtained if you specify an empty string or a period
    /// (specification acceptable to Microsoft DCOM).
    /// </param>
    /// <param name="serverClass">
    /// Class (ProgID for DA) of the server whose event categories are to be returned.
    /// Cannot be <c>null</c>.
    /// </param>
    /// <param name="categoryId">
    /// Unique identification of the category.
    /// </param>
    /// <returns>
    /// Collection of attributes associated with the specified event category.
    /// </returns>
    [NotNull]
    public static D2.AEAttributeElementCollection QueryCategoryAttributes(
        [NotNull] this IEasyAEClient client,
        [NotNull] string machineName, [NotNull] string serverClass, long categoryId)
    {
        // This mirrors the descriptor overload: the two strings must be non-null, and the category
        // ID is unchecked.
        ContractUtils.RequiresNotNull(client, nameof(client));
        ContractUtils.RequiresNotNull(machineName, nameof(machineName));
        ContractUtils.RequiresNotNull(serverClass, nameof(serverClass));
        ContractUtils.EnsuresNotNullResult<D2.AEAttributeElementCollection>();

        return default(D2.AEAttributeElementCollection);
    }

    #endregion
    #region SubscribeEvents

    /// <summary>
    /// <para>
    /// Subscribes to events generated by an OPC AE server.
    /// Each occurrence of an event corresponding to the specified subscription parameters
    /// generates a <see cref="EasyAEClient.Notification"/>
    /// or <see cref="EasyAENotificationEvent"/>.
    /// </para>
    /// </summary>
    /// <param name="client">Client object. (this)</param>
    /// <param name="arguments">Object containing a group of arguments as a single parameter.</param>
    [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "0")]
    [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
    public static Int32 SubscribeEvents([NotNull] this IEasyAEClient client,
        [NotNull] OperationModel.EasyAEEventsSubscriptionArguments arguments)
    {
        // All subscription settings travel inside the arguments object. Only its presence is
        // checked here, not its members.
        ContractUtils.RequiresNotNull(client, nameof(client));
        ContractUtils.RequiresNotNull(arguments, nameof(arguments));

        return default(Int32);
    }

    /// <summary>
    /// <para>
    /// Subscribes to events generated by an OPC AE server.
    /// Each occurrence of an event corresponding to the specified subscription parameters
    /// generates a <see cref="EasyAEClient.Notification"/>
    /// or <see cref="EasyAENotificationEvent"/>.
    /// </para>
    /// </summary>
    /// <param name="client">Client object. (this)</param>
    /// <param name="serverDescriptor">Descriptor, including the server class, to be subscribed to.</param>
    /// <param name="subscriptionParameters">Subscription parameters.</param>
    /// <param name="refreshWhenActive">
    /// <para>
    /// <c>true</c> if the subscription needs to be set to active,
    /// and needs to be refreshed after the initial creation.
    /// </para>
    /// <para>
    /// <c>false</c> otherwise.
    /// </para>
    /// </param>
    /// <param name="state">
    /// User-defined state object that is made available in the returned handle object.
    /// Can be <c>null</c>.
    /// This is a convenience feature. EasyOPC does not use this object in any way.
    /// </param>
    /// <returns>
    /// Handle to this subscription. It may be needed for other operations through API.
    /// </returns>
    [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "0")]
    public static Int32 SubscribeEvents([NotNull] this IEasyAEClient client,
        [NotNull] ServerDescriptor serverDescriptor, [NotNull] AESubscriptionParameters subscriptionParameters,
        bool refreshWhenActive, [CanBeNull] object state)
    {
        // The state may be null, as the [CanBeNull] attribute says, so it is deliberately left
        // unchecked. The refreshWhenActive flag is a bool and needs no check.
        ContractUtils.RequiresNotNull(client, nameof(client));
        ContractUtils.RequiresNotNull(serverDescriptor, nameof(serverDescriptor));
        ContractUtils.RequiresNotNull(subscriptionParameters, nameof(subscriptionParameters));

        return default(Int32);
    }

    /// <summary>
    /// This private overload takes the same arguments as the public one, without refreshWhenActive.
    /// The callback and state are allowed to be null.
    /// </summary>
    private static Int32 SubscribeEvents([NotNull] this IEasyAEClient client,
        [NotNull] string machineName, [NotNull] string serverClass,
        Int32 notificationRate,
        [CanBeNull] EasyAENotificationEventHandler callback,
        [CanBeNull] object state,
        [NotNull] AESubscriptionFilter filter, [NotNull] AEAttributeSetDictionary returnedAttributesByCategory,
        bool active)
    {
        ContractUtils.RequiresNotNull(client, nameof(client));
        ContractUtils.RequiresNotNull(machineName, nameof(machineName));
        ContractUtils.RequiresNotNull(serverClass, nameof(serverClass));
        // The notification rate is validated by AEUtilities, not just compared here. The parameter
        // text gives 0 for as-available, 1 for an immediate first callback, and 2 or more for
        // seconds between notifications, so whatever range the validator enforces applies to every
        // overload that takes a rate.
        AEUtilities.ValidateNotificationRate(notificationRate, nameof(notificationRate));
        ContractUtils.RequiresNotNull(filter, nameof(filter));
        ContractUtils.RequiresNotNull(returnedAttributesByCategory, nameof(returnedAttributesByCategory));

        return default(Int32);
    }

    /// <summary>
    /// This private form drops the active flag. The remaining null rules are unchanged.
    /// </summary>
    private static Int32 SubscribeEvents([NotNull] this IEasyAEClient client,
        [NotNull] string machineName, [NotNull] string serverClass,
        Int32 notificationRate,
        [CanBeNull] EasyAENotificationEventHandler callback,
        [CanBeNull] object state,
        [NotNull] AESubscriptionFilter filter, [NotNull] AEAttributeSetDictionary returnedAttributesByCategory)
    {
        ContractUtils.RequiresNotNull(client, nameof(client));
        ContractUtils.RequiresNotNull(machineName, nameof(machineName));
        ContractUtils.RequiresNotNull(serverClass, nameof(serverClass));
        AEUtilities.ValidateNotificationRate(notificationRate, nameof(notificationRate));
        ContractUtils.RequiresNotNull(filter, nameof(filter));
        ContractUtils.RequiresNotNull(returnedAttributesByCategory, nameof(returnedAttributesByCategory));

        return default(Int32);
    }

    /// <summary>
    /// This private form drops the returned-attributes dictionary, so only the filter remains to be
    /// checked beyond the server identity.
    /// </summary>
    private static Int32 SubscribeEvents([NotNull] this IEasyAEClient client,
        [NotNull] string machineName, [NotNull] string serverClass,
        Int32 notificationRate,
        [CanBeNull] EasyAENotificationEventHandler callback,
        [CanBeNull] object state,
        [NotNull] AESubscriptionFilter filter)
    {
        ContractUtils.RequiresNotNull(client, nameof(client));
        ContractUtils.RequiresNotNull(machineName, nameof(machineName));
        ContractUtils.RequiresNotNull(serverClass, nameof(serverClass));
        AEUtilities.ValidateNotificationRate(notificationRate, nameof(notificationRate));
        ContractUtils.RequiresNotNull(filter, nameof(filter));

        return default(Int32);
    }

    /// <summary>
    /// <para>
    /// Subscribes to events generated by an OPC AE server.
    /// Each occurrence of an event corresponding to the specified subscription parameters
    /// generates a <see cref="EasyAEClient.Notification"/>
    /// or <see cref="EasyAENotificationEvent"/>.
    /// </para>
    /// </summary>
    /// <param name="client">Client object. (this)</param>
    /// <param name="machineName">
    /// Machine name of the server.
    /// If you specify <c>null</c>, the server will be accessed at the local machine.
    /// The same result will be obtained if you specify an empty string or a period
    /// (specification acceptable to Microsoft DCOM).
    /// </param>
    /// <param name="serverClass">
    /// Class (ProgID for DA) of the server to be subscribed to.
    /// Cannot be <c>null</c>.
    /// </param>
    /// <param name="notificationRate">
    /// Maximum time, expressed as the number of seconds, between successive notifications that the caller is willing
    /// to take. A value of 0 indicates that the caller just wants notifications as they become available in the server.
    /// Specifying 1 specifies that the initial callback shall occur immediately, regardless of the error rate.
    /// Specifying 2+ specifies that you want notifications to occur no more often than every value of seconds.
    /// </param>
    /// <param name="callback">
    /// Callback delegate to be called when data changes.
    /// </param>
    /// <param name="state">
    /// User-defined state object that is made available in event notification.
    /// Can be <c>null</c>.
    /// This is a convenience feature. EasyOPC does not use this object in any way.
    /// </param>
    /// <param name="filter">
    /// An object defining which events or conditions are of interest.
    /// </param>
    /// <param name="returnedAttributesByCategory">Requested event attributes matching event categories.</param>
    /// <param name="active">
    /// <c>true</c> if the subscription shall be set to active; <c>false</c> otherwise.
    /// </param>
    /// <remarks>
    /// <para>
    /// The subscriptions remain active until calling <see cref="IEasyAEClient.UnsubscribeEvents"/>,
    /// or until the <see cref="EasyAEClient"/> object is destroyed.
    /// </para>
    /// <para>
    /// <note type="note">
    /// Creation of each subscription or group creates one instance of <see cref="EasyAEClient"/> class.
    /// These instances are internally associated. Deleting a subscription
    /// will release this class, too, unless there are other subscriptions left,
    /// or another group was combined with this subscription in a request.
    /// For this reason, you must delete all subscriptions that you had created,
    /// or your process will never terminate.
    /// </note>
    /// </para>
    /// <para>
    /// This method is automatically synchronized, via the <see cref="IComponent.Site"/> property,
    /// with the current component's <see cref="ComponentCommon.SynchronizingObject"/>. The
    /// notifications are then reported to this SynchronizingObject.
    /// </para>
    /// </remarks>
    /// <returns>
    /// Handle to this subscription.
    /// </returns>
    /// <include file='IncludeAndExcludeTags.xml' path='Comments/SeeMSDNTopic[@Id="AESubscriptionsCoreFunctionality_Method_Remarks"]/*' />
    /// <seealso cref="ChangeEventSubscription(IEasyAEClient, Int32, Int32)"/>
    /// <seealso cref="ChangeEventSubscription(IEasyAEClient, Int32, Int32, AESubscriptionFilter)"/>
    /// <seealso cref="IEasyAEClient.UnsubscribeEvents"/>
    [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "0")]
    public static Int32 SubscribeEvents([NotNull] this IEasyAEClient client,
        [NotNull] string machineName, [NotNull] string serverClass,
        Int32 notificationRate,
        [CanBeNull] EasyAENotificationEventHandler callback,
        [CanBeNull] object state,
        [NotNull] AESubscriptionFilter filter, [NotNull] AEAttributeSetDictionary returnedAttributesByCategory,
        bool active, bool refreshWhenActive)
    {
        // The callback and state are exempt from checks because both are [CanBeNull]. Every other
        // reference argument must be non-null, and the rate must pass validation before the rest
        // are looked at.
        ContractUtils.RequiresNotNull(client, nameof(client));
        ContractUtils.RequiresNotNull(machineName, nameof(machineName));
        ContractUtils.RequiresNotNull(serverClass, nameof(serverClass));
        AEUtilities.ValidateNotificationRate(notificationRate, nameof(notificationRate));
        // The filter must be present. Which events it selects is not examined here.
        ContractUtils.RequiresNotNull(filter, nameof(filter));
        // The attributes dictionary must be present but may be empty. No per-category check is
        // made.
        ContractUtils.RequiresNotNull(returnedAttributesByCategory, nameof(returnedAttributesByCategory));

        return default(Int32);
    }

    /// <summary>
    /// <para>
    /// Subscribes to events generated by an OPC AE server.
    /// Each occurrence of an event corresponding to the specified subscription parameters
    /// generates a <see cref="EasyAEClient.Notification"/>
    /// or <see cref="EasyAENotificationEvent"/>.
    /// </para>
    /// </summary>
    /// <param name="client">Client object. (this)</param>
    /// <param name="machineName">
    /// Machine name of the server.
    /// If you specify <c>null</c>, the server will be accessed at the local machine.
    /// The same result will be obtained if you specify an empty string or a period
    /// (specification acceptable to Microsoft DCOM).
    /// </param>
    /// <param name="serverClass">
    /// Class (ProgID for DA) of the server to be subscribed to.
    /// Cannot be <c>null</c>.
    /// </param>
    /// <param name="notificationRate">
    /// Maximum time, expressed as the number of seconds, between successive notifications that the caller is willing
    /// to take. A value of 0 indicates that the caller just wants notifications as they become available in the server.
    /// Specifying 1 specifies that the initial callback shall occur immediately, regardless of the error rate.
    /// Specifying 2+ specifies that you want notifications to occur no more often than every value of seconds.
    /// </param>
    /// <param name="state">
    /// User-defined state object that is made available in event notification.
    /// Can be <c>null</c>.
    /// This is a convenience feature. EasyOPC does not use this object in any way.
    /// </param>
    /// <param name="filter">
    /// An object defining which events or conditions are of interest.
    /// </param>
    /// <param name="returnedAttributesByCategory">Requested event attributes matching event categories.</param>
    /// <param name="active">
    /// <c>true</c> if the subscription shall be set to active; <c>false</c> otherwise.
    /// </param>
    /// <remarks>
    /// <para>
    /// The subscriptions remain active until calling <see cref="IEasyAEClient.UnsubscribeEvents"/>,
    /// or until the <see cref="EasyAEClient"/> object is destroyed.
    /// </para>
    /// <para>
    /// <note type="note">
    /// Creation of each subscription or group creates one instance of <see cref="EasyAEClient"/> class.
    /// These instances are internally associated. Deleting a subscription
    /// will release this class, too, unless there are other subscriptions left,
    /// or another group was combined with this subscription in a request.
    /// For this reason, you must delete all subscriptions that you had created,
    /// or your process will never terminate.
    /// </note>
    /// </para>
    /// <para>
    /// This method is automatically synchronized, via the <see cref="IComponent.Site"/> property,
    /// with the current component's <see cref="ComponentCommon.SynchronizingObject"/>. The
    /// notifications are then reported to this SynchronizingObject.
    /// </para>
    /// </remarks>
    /// <include file='IncludeAndExcludeTags.xml' path='Comments/SeeMSDNTopic[@Id="AESubscriptionsCoreFunctionality_Method_Remarks"]/*' />
    public static Int32 SubscribeEvents([NotNull] this IEasyAEClient client,
        [NotNull] string machineName, [NotNull] string serverClass,
        Int32 notificationRate, [CanBeNull] object state,
        [NotNull] AESubscriptionFilter filter, [NotNull] AEAttributeSetDictionary returnedAttributesByCategory,
        bool active, bool refreshWhenActive)
    {
        // This overload has no callback parameter. State may still be null.
        ContractUtils.RequiresNotNull(client, nameof(client));
        ContractUtils.RequiresNotNull(machineName, nameof(machineName));
        ContractUtils.RequiresNotNull(serverClass, nameof(serverClass));
        AEUtilities.ValidateNotificationRate(notificationRate, nameof(notificationRate));
        ContractUtils.RequiresNotNull(filter, nameof(filter));
        ContractUtils.RequiresNotNull(returnedAttributesByCategory, nameof(returnedAttributesByCategory));

        return default(Int32);
    }

    /// <summary>
    /// <para>
    /// Subscribes to events generated by an OPC AE server.
    /// Each occurrence of an event corresponding to the specified subscription parameters
    /// generates a <see cref="EasyAEClient.Notification"/>
    /// or <see cref="EasyAENotificationEvent"/>.
    /// </para>
    /// </summary>
    /// <param name="client">Client object. (this)</param>
    /// <param name="machineName">
    /// Machine name of the server.
    /// If you specify <c>null</c>, the server will be accessed at the local machine.
    /// The same result will be obtained if you specify an empty string or a period
    /// (specification acceptable to Microsoft DCOM).
    /// </param>
    /// <param name="serverClass">
    /// Class (ProgID for DA) of the server to be subscribed to.
    /// Cannot be <c>null</c>.
    /// </param>
    /// <param name="notificationRate">
    /// Maximum time, expressed as the number of seconds, between successive notifications that the caller is willing
    /// to take. A value of 0 indicates that the caller just wants notifications as they become available in the server.
    /// Specifying 1 specifies that the initial callback shall occur immediately, regardless of the error rate.
    /// Specifying 2+ specifies that you want notifications to occur no more often than every value of seconds.
    /// </param>
    /// <param name="state">
    /// User-defined state object that is made available in event notification.
    /// Can be <c>null</c>.
    /// This is a convenience feature. EasyOPC does not use this object in any way.
    /// </param>
    /// <param name="filter">
    /// An object defining which events or conditions are of interest.
    /// </param>
    /// <param name="returnedAttributesByCategory">Requested event attributes matching event categories.</param>
    /// <param name="active">
    /// <c>true</c> if the subscription shall be set to active; <c>false</c> otherwise.
    /// </param>
    /// <remarks>
    /// <para>
    /// The subscriptions remain active until calling <see cref="IEasyAEClient.UnsubscribeEvents"/>,
    /// or until the <see cref="EasyAEClient"/> object is destroyed.
    /// </para>
    /// <para>
    /// <note type="note">
    /// Creation of each subscription or group creates one instance of <see cref="EasyAEClient"/> class.
    /// These instances are internally associated. Deleting a subscription
    /// will release this class, too, unless there are other subscriptions left,
    /// or another group was combined with this subscription in a request.
    /// For this reason, you must delete all subscriptions that you had created,
    /// or your process will never terminate.
    /// </note>
    /// </para>
    /// <para>
    /// This method is automatically synchronized, via the <see cref="IComponent.Site"/> property,
    /// with the current component's <see cref="ComponentCommon.SynchronizingObject"/>. The
    /// notifications are then reported to this SynchronizingObject.
    /// </para>
    /// </remarks>
    /// <include file='IncludeAndExcludeTags.xml' path='Comments/SeeMSDNTopic[@Id="AESubscriptionsCoreFunctionality_Method_Remarks"]/*' />
    public static Int32 SubscribeEvents([NotNull] this IEasyAEClient client,
        [NotNull] string machineName, [NotNull] string serverClass,
        Int32 notificationRate, [CanBeNull] object state,
        [NotNull] AESubscriptionFilter filter, [NotNull] AEAttributeSetDictionary returnedAttributesByCategory,
        bool active)
    {
        // This overload has the same checks as above, without refreshWhenActive.
        ContractUtils.RequiresNotNull(client, nameof(client));
        ContractUtils.RequiresNotNull(machineName, nameof(machineName));
        ContractUtils.RequiresNotNull(serverClass, nameof(serverClass));
        AEUtilities.ValidateNotificationRate(notificationRate, nameof(notificationRate));
        ContractUtils.RequiresNotNull(filter, nameof(filter));
        ContractUtils.RequiresNotNull(returnedAttributesByCategory, nameof(returnedAttributesByCategory));

        return default(Int32);
    }

    /// <summary>
    /// <para>
    /// Subscribes to events generated by an OPC AE server.
    /// Each occurrence of an event corresponding to the specified subscription parameters
    /// generates a <see cref="EasyAEClient.Notification"/>
    /// or <see cref="EasyAENotificationEvent"/>.
    /// </para>
    /// </summary>
    /// <param name="client">Client object. (this)</param>
    /// <param name="machineName">
    /// Machine name of the server.
    /// If you specify <c>null</c>, the server will be accessed at the local machine.
    /// The same result will be obtained if you specify an empty string or a period
    /// (specification acceptable to Microsoft DCOM).
    /// </param>
    /// <param name="serverClass">
    /// Class (ProgID for DA) of the server to be subscribed to.
    /// Cannot be <c>null</c>.
    /// </param>
    /// <param name="notificationRate">
    /// Maximum time, expressed as the number of seconds, between successive notifications that the caller is willing
    /// to take. A value of 0 indicates that the caller just wants notifications as they become available in the server.
    /// Specifying 1 specifies that the initial callback shall occur immediately, regardless of the error rate.
    /// Specifying 2+ specifies that you want notifications to occur no more often than every value of seconds.
    /// </param>
    /// <param name="state">
    /// User-defined state object that is made available in event notification.
    /// Can be <c>null</c>.
    /// This is a convenience feature. EasyOPC does not use this object in any way.
    /// </param>
    /// <param name="filter">
    /// An object defining which events or conditions are of interest.
    /// </param>
    /// <param name="returnedAttributesByCategory">Requested event attributes matching event categories.</param>
    /// <remarks>
    /// <para>
    /// The subscriptions remain active until calling <see cref="IEasyAEClient.UnsubscribeEvents"/>,
    /// or until the <see cref="EasyAEClient"/> object is destroyed.
    /// </para>
    /// <para>
    /// <note type="note">
    /// Creation of each subscription or group creates one instance of <see cref="EasyAEClient"/> class.
    /// These instances are internally associated. Deleting a subscription
    /// will release this class, too, unless there are other subscriptions left,
    /// or another group was combined with this subscription in a request.
    /// For this reason, you must delete all subscriptions that you had created,
    /// or your process will never terminate.
    /// </note>
    /// </para>
    /// <para>
    /// This method is automatically synchronized, via the <see cref="IComponent.Site"/> property,
    /// with the current component's <see cref="ComponentCommon.SynchronizingObject"/>. The
    /// notifications are then reported to this SynchronizingObject.
    /// </para>
    /// </remarks>
    /// <include file='IncludeAndExcludeTags.xml' path='Comments/SeeMSDNTopic[@Id="AESubscriptionsCoreFunctionality_Method_Remarks"]/*' />
    public static Int32 SubscribeEvents([NotNull] this IEasyAEClient client,
        [NotNull] string machineName, [NotNull] string serverClass,
        Int32 notificationRate, [CanBeNull] object state,
        [NotNull] AESubscriptionFilter filter, [NotNull] AEAttributeSetDictionary returnedAttributesByCategory)
    {
        // This overload has no active flag. The dictionary and filter are both still required.
        ContractUtils.RequiresNotNull(client, nameof(client));
        ContractUtils.RequiresNotNull(machineName, nameof(machineName));
        ContractUtils.RequiresNotNull(serverClass, nameof(serverClass));
        AEUtilities.ValidateNotificationRate(notificationRate, nameof(notificationRate));
        ContractUtils.RequiresNotNull(filter, nameof(filter));
        ContractUtils.RequiresNotNull(returnedAttributesByCategory, nameof(returnedAttributesByCategory));

        return default(Int32);
    }

    /// <summary>
    /// <para>
    /// Subscribes to events generated by an OPC AE server.
    /// Each occurrence of an event corresponding to the specified subscription parameters
    /// generates a <see cref="EasyAEClient.Notification"/>
    /// or <see cref="EasyAENotificationEvent"/>.
    /// </para>
    /// </summary>
    /// <param name="client">Client object. (this)</param>
    /// <param name="machineName">
    /// Machine name of the server.
    /// If you specify <c>null</c>, the server will be accessed at the local machine.
    /// The same result will be obtained if you specify an empty string or a period
    /// (specification acceptable to Microsoft DCOM).
    /// </param>
    /// <param name="serverClass">
    /// Class (ProgID for DA) of the server to be subscribed to.
    /// Cannot be <c>null</c>.
    /// </param>
    /// <param name="notificationRate">
    /// Maximum time, expressed as the number of seconds, between successive notifications that the caller is willing
    /// to take. A value of 0 indicates that the caller just wants notifications as they become available in the server.
    /// Specifying 1 specifies that the initial callback shall occur immediately, regardless of the error rate.
    /// Specifying 2+ specifies that you want notifications to occur no more often than every value of seconds.
    /// </param>
    /// <param name="state">
    /// User-defined state object that is made available in event notification.
    /// Can be <c>null</c>.
    /// This is a convenience feature. EasyOPC does not use this object in any way.
    /// </param>
    /// <param name="filter">
    /// An object defining which events or conditions are of interest.
    /// </param>
    /// <remarks>
    /// <para>
    /// The subscriptions remain active until calling <see cref="IEasyAEClient.UnsubscribeEvents"/>,
    /// or until the <see cref="EasyAEClient"/> object is destroyed.
    /// </para>
    /// <para>
    /// <note type="note">
    /// Creation of each subscription or group creates one instance of <see cref="EasyAEClient"/> class.
    /// These instances are internally associated. Deleting a subscription
    /// will release this class, too, unless there are other subscriptions left,
    /// or another group was combined with this subscription in a request.
    /// For this reason, you must delete all subscriptions that you had created,
    /// or your process will never terminate.
    /// </note>
    /// </para>
    /// <para>
    /// This method is automatically synchronized, via the <see cref="IComponent.Site"/> property,
    /// with the current component's <see cref="ComponentCommon.SynchronizingObject"/>. The
    /// notifications are then reported to this SynchronizingObject.
    /// </para>
    /// </remarks>
    /// <include file='IncludeAndExcludeTags.xml' path='Comments/SeeMSDNTopic[@Id="AESubscriptionsCoreFunctionality_Method_Remarks"]/*' />
    public static Int32 SubscribeEvents([NotNull] this IEasyAEClient client,
        [NotNull] string machineName, [NotNull] string serverClass,
        Int32 notificationRate, [CanBeNull] object state,
        [NotNull] AESubscriptionFilter filter)
    {
        // Only the filter is required beyond the server identity and rate.
        ContractUtils.RequiresNotNull(client, nameof(client));
        ContractUtils.RequiresNotNull(machineName, nameof(machineName));
        ContractUtils.RequiresNotNull(serverClass, nameof(serverClass));
        AEUtilities.ValidateNotificationRate(notificationRate, nameof(notificationRate));
        ContractUtils.RequiresNotNull(filter, nameof(filter));

        return default(Int32);
    }

    /// <summary>
    /// <para>
    /// Subscribes to events generated by an OPC AE server.
    /// Each occurrence of an event corresponding to the specified subscription parameters
    /// generates a <see cref="EasyAEClient.Notification"/>
    /// or <see cref="EasyAENotificationEvent"/>.
    /// </para>
    /// </summary>
    /// <param name="client">Client object. (this)</param>
    /// <param name="machineName">
    /// Machine name of the server.
    /// If you specify <c>null</c>, the server will be accessed at the local machine.
    /// The same result will be obtained if you specify an empty string or a period
    /// (specification acceptable to Microsoft DCOM).
    /// </param>
    /// <param name="serverClass">
    /// Class (ProgID for DA) of the server to be subscribed to.
    /// Cannot be <c>null</c>.
    /// </param>
    /// <param name="notificationRate">
    /// Maximum time, expressed as the number of seconds, between successive notifications that the caller is willing
    /// to take. A value of 0 indicates that the caller just wants notifications as they become available in the server.
    /// Specifying 1 specifies that the initial callback shall occur immediately, regardless of the error rate.
    /// Specifying 2+ specifies that you want notifications to occur no more often than every value of seconds.
    /// </param>
    /// <param name="callback">
    /// Callback delegate to be called for event notifications.
    /// </param>
    /// <returns>
    /// Handle to this subscription.
    /// </returns>
    public static Int32 SubscribeEvents([NotNull] this IEasyAEClient client,
        [NotNull] string machineName, [NotNull] string serverClass,
        Int32 notificationRate, [CanBeNull] EasyAENotificationEventHandler callback)
    {
        // The callback may be null, so only the strings and the rate are checked.
        ContractUtils.RequiresNotNull(client, nameof(client));
        ContractUtils.RequiresNotNull(machineName, nameof(machineName));
        ContractUtils.RequiresNotNull(serverClass, nameof(serverClass));
        AEUtilities.ValidateNotificationRate(notificationRate, nameof(notificationRate));

        return default(Int32);
    }

    /// <summary>
    /// <para>
    /// Subscribes to events generated by an OPC AE server.
    /// Each occurrence of an event corresponding to the specified subscription parameters
    /// generates a <see cref="EasyAEClient.Notification"/>
    /// or <see cref="EasyAENotificationEvent"/>.
    /// </para>
    /// </summary>
    /// <param name="client">Client object. (this)</param>
    /// <param name="machineName">
    /// Machine name of the server.
    /// If you specify <c>null</c>, the server will be accessed at the local machine.
    /// The same result will be obtained if you specify an empty string or a period
    /// (specification acceptable to Microsoft DCOM).
    /// </param>
    /// <param name="serverClass">
    /// Class (ProgID for DA) of the server to be subscribed to.
    /// Cannot be <c>null</c>.
    /// </param>
    /// <param name="notificationRate">
    /// Maximum time, expressed as the number of seconds, between successive notifications that the caller is willing
    /// to take. A value of 0 indicates that the caller just wants notifications as they become available in the server.
    /// Specifying 1 specifies that the initial callback shall occur immediately, regardless of the error rate.
    /// Specifying 2+ specifies that you want notifications to occur no more often than every value of seconds.
    /// </param>
    /// <param name="state">
    /// User-defined state object that is made available in event notification.
    /// Can be <c>null</c>.
    /// This is a convenience feature. EasyOPC does not use this object in any way.
    /// </param>
    /// <remarks>
    /// <para>
    /// The subscriptions remain active until calling <see cref="IEasyAEClient.UnsubscribeEvents"/>,
    /// or until the <see cref="EasyAEClient"/> object is destroyed.
    /// </para>
    /// <para>
    /// <note type="note">
    /// Creation of each subscription or group creates one instance of <see cref="EasyAEClient"/> class.
    /// These instances are internally associated. Deleting a subscription
    /// will release this class, too, unless there are other subscriptions left,
    /// or another group was combined with this subscription in a request.
    /// For this reason, you must delete all subscriptions that you had created,
    /// or your process will never terminate.
    /// </note>
    /// </para>
    /// <para>
    /// This method is automatically synchronized, via the <see cref="IComponent.Site"/> property,
    /// with the current component's <see cref="ComponentCommon.SynchronizingObject"/>. The
    /// notifications are then reported to this SynchronizingObject.
    /// </para>
    /// </remarks>
    /// <include file='IncludeAndExcludeTags.xml' path='Comments/SeeMSDNTopic[@Id="AESubscriptionsCoreFunctionality_Method_Remarks"]/*' />
    public static Int32 SubscribeEvents([NotNull] this IEasyAEClient client,
        [NotNull] string machineName, [NotNull] string serverClass,
        Int32 notificationRate, [CanBeNull] object state)
    {
        // State is optional. The server identity and rate are the only rules.
        ContractUtils.RequiresNotNull(client, nameof(client));
        ContractUtils.RequiresNotNull(machineName, nameof(machineName));
        ContractUtils.RequiresNotNull(serverClass, nameof(serverClass));
        AEUtilities.ValidateNotificationRate(notificationRate, nameof(notificationRate));

        return default(Int32);
    }

    /// <summary>
    /// <para>
    /// Subscribes to events generated by an OPC AE server.
    /// Each occurrence of an event corresponding to the specified subscription parameters
    /// generates a <see cref="EasyAEClient.Notification"/>
    /// or <see cref="EasyAENotificationEvent"/>.
    /// </para>
    /// </summary>
    /// <param name="client">Client object. (this)</param>
    /// <param name="machineName">
    /// Machine name of the server.
    /// If you specify <c>null</c>, the server will be accessed at the local machine.
    /// The same result will be obtained if you specify an empty string or a period
    /// (specification acceptable to Microsoft DCOM).
    /// </param>
    /// <param name="serverClass">
    /// Class (ProgID for DA) of the server to be subscribed to.
    /// Cannot be <c>null</c>.
    /// </param>
    /// <param name="notificationRate">
    /// Maximum time, expressed as the number of seconds, between successive notifications that the caller is willing
    /// to take. A value of 0 indicates that the caller just wants notifications as they become available in the server.
    /// Specifying 1 specifies that the initial callback shall occur immediately, regardless of the error rate.
    /// Specifying 2+ specifies that you want notifications to occur no more often than every value of seconds.
    /// </param>
    /// <remarks>
    /// <para>
    /// The subscriptions remain active until calling <see cref="IEasyAEClient.UnsubscribeEvents"/>,
    /// or until the <see cref="EasyAEClient"/> object is destroyed.
    /// </para>
    /// <para>
    /// <note type="note">
    /// Creation of each subscription or group creates one instance of <see cref="EasyAEClient"/> class.
    /// These instances are internally associated. Deleting a subscription
    /// will release this class, too, unless there are other subscriptions left,
    /// or another group was combined with this subscription in a request.
    /// For this reason, you must delete all subscriptions that you had created,
    /// or your process will never terminate.
    /// </note>
    /// </para>
    /// <para>
    /// This method is automatically synchronized, via the <see cref="IComponent.Site"/> property,
    /// with the current component's <see cref="ComponentCommon.SynchronizingObject"/>. The
    /// notifications are then reported to this SynchronizingObject.
    /// </para>
    /// </remarks>
    /// <include file='IncludeAndExcludeTags.xml' path='Comments/SeeMSDNTopic[@Id="AESubscriptionsCoreFunctionality_Method_Remarks"]/*' />
    public static Int32 SubscribeEvents([NotNull] this IEasyAEClient client,
        [NotNull] string machineName, [NotNull] string serverClass, Int32 notificationRate)
    {
        // This is the smallest subscribe form: server identity and a valid rate.
        ContractUtils.RequiresNotNull(client, nameof(client));
        ContractUtils.RequiresNotNull(machineName, nameof(machineName));
        ContractUtils.RequiresNotNull(serverClass, nameof(serverClass));
        AEUtilities.ValidateNotificationRate(notificationRate, nameof(notificationRate));

        return default(Int32);
    }

    #endregion     
    #region ChangeEventSubscription

    /// <summary>
    /// <para>
    /// Changes parameters of an existing event subscription.
    /// </para>
    /// </summary>
    /// <param name="client">Client object. (this)</param>
    /// <param name="handle">Client handle of the subscription to be changed.</param>
    /// <param name="notificationRate">
    /// Maximum time, expressed as the number of seconds, between successive notifications that the caller is willing
    /// to take. A value of 0 indicates that the caller just wants notifications as they become available in the server.
    /// Specifying 1 specifies that the initial callback shall occur immediately, regardless of the error rate.
    /// Specifying 2+ specifies that you want notifications to occur no more often than every value of seconds.
    /// </param>
    /// <param name="filter">
    /// An object defining which events or conditions are of interest.
    /// </param>
    /// <include file='IncludeAndExcludeTags.xml' path='Comments/SeeMSDNTopic[@Id="AESubscriptionsCoreFunctionality_Method_Remarks"]/*' />
    /// <seealso cref="SubscribeEvents(IEasyAEClient, String, String, Int32, EasyAENotificationEventHandler, object, AESubscriptionFilter, AEAttributeSetDictionary, bool, bool)"/>
    /// <seealso cref="ChangeEventSubscription(IEasyAEClient, Int32, Int32)"/>
    [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "0")]
    public static void ChangeEventSubscription([NotNull] this IEasyAEClient client, Int32 handle,
        Int32 notificationRate, [NotNull] AESubscriptionFilter filter)
    {
        // The handle is an Int32 and is not checked here. Whether it names a live subscription is
        // not decided in this method.
        ContractUtils.RequiresNotNull(client, nameof(client));
        // The rate is validated before the filter, so an invalid rate is reported even when the
        // filter is also null.
        AEUtilities.ValidateNotificationRate(notificationRate, nameof(notificationRate));
        ContractUtils.RequiresNotNull(filter, nameof(filter));
    }

    /// <summary>
    /// <para>
    /// Changes parameters of an existing event subscription.
    /// </para>
    /// </summary>
    /// <param name="client">Client object. (this)</param>
    /// <param name="handle">Client handle of the subscription to be changed.</param>
    /// <param name="notificationRate">
    /// Maximum time, expressed as the number of seconds, between successive notifications that the caller is willing
    /// to take. A value of 0 indicates that the caller just wants notifications as they become available in the server.
    /// Specifying 1 specifies that the initial callback shall occur immediately, regardless of the error rate.
    /// Specifying 2+ specifies that you want notifications to occur no more often than every value of seconds.
    /// </param>
    /// <include file='IncludeAndExcludeTags.xml' path='Comments/SeeMSDNTopic[@Id="AESubscriptionsCoreFunctionality_Method_Remarks"]/*' />
    /// <seealso cref="SubscribeEvents(IEasyAEClient, String, String, Int32, EasyAENotificationEventHandler, object, AESubscriptionFilter, AEAttributeSetDictionary, bool, bool)"/>
    /// <seealso cref="ChangeEventSubscription(IEasyAEClient, Int32, Int32, AESubscriptionFilter)"/>
    public static void ChangeEventSubscription([NotNull] this IEasyAEClient client, Int32 handle,
        Int32 notificationRate)
    {
        // This form changes only the rate. The handle is again passed unchecked.
        ContractUtils.RequiresNotNull(client, nameof(client));
        AEUtilities.ValidateNotificationRate(notificationRate, nameof(notificationRate));
    }

    #endregion          
}

} //namespace
