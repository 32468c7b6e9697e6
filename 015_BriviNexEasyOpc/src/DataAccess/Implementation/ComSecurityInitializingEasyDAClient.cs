/*
 * Wraps another IEasyDAClient so that, before each read, property, write, browse or subscribe call
 * reaches the inner client, OPC COM security initialization is assured for the servers or
 * technologies that call involves. The constructor builds one OpcComSecurityInitialization from
 * the given ComManagement and records the inner client's supported technologies. Each overridden
 * method checks that record, calls AssureInitialization with this client and the call's server
 * descriptors (or, for server browsing, the requested technologies), then forwards through the
 * base class. When the inner client does not report COM, calls pass straight through with no
 * initialization step.
 */
namespace BriviNex.EasyOpc.DataAccess.Implementation;

using System.ComponentModel;
using System.Linq;
using JetBrains.Annotations;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.OperationModel;
using BriviNex.BaseLib.Runtime.InteropServices;
using BriviNex.BaseLib.Testing;
using BriviNex.BaseLib.ValueDomains;
using BriviNex.EasyOpc.Internal;

using BriviNex.EasyOpc.DataAccess.OperationModel;
using BriviNex.EasyOpc.DataAccess.AddressSpace;

[DisplayName("COM Security Initializing OPC-DA Client")]
[InheritTesters(false)]
internal class ComSecurityInitializingEasyDAClient : ForwardingEasyDAClient
{
    /// <summary>
    /// One instance is shared by every overridden method, so all calls through this client go
    /// through the same initialization object.
    /// </summary>
    [NotNull]
    private readonly OpcComSecurityInitialization _comSecurityInitialization;

    /// <summary>
    /// Read once from the inner client at construction; SupportsCom tests this copy, so a later
    /// change in the inner client's SupportedTechnologies is not seen here.
    /// </summary>
    private readonly OpcTechnologies _supportedTechnologies;

    public ComSecurityInitializingEasyDAClient([NotNull] IEasyDAClient innerClient,
        [NotNull] ComManagement comManagement)
        : base(Check.PassThroughNonNull(innerClient, nameof(innerClient)))
    {
        _comSecurityInitialization = new OpcComSecurityInitialization(comManagement);
        _supportedTechnologies = innerClient.SupportedTechnologies;
    }

    public override DAVtqResult[] ReadMultipleItems(DAReadItemArguments[] argumentsArray)
    {
        if (SupportsCom)
        {
            // The descriptors come from a deferred Select, so they are only read if and when
            // AssureInitialization enumerates them; the initialization step runs before the base
            // call forwards the reads.
            _comSecurityInitialization.AssureInitialization(this, argumentsArray.Select(arguments =>
                arguments.ServerDescriptor));
        }

        return base.ReadMultipleItems(argumentsArray);
    }

    public override ValueResult[] GetMultiplePropertyValues(DAPropertyArguments[] argumentsArray)
    {
        if (SupportsCom)
        {
            // Same pattern as reading: one descriptor per property argument, collected lazily
            // before forwarding.
            _comSecurityInitialization.AssureInitialization(this, argumentsArray.Select(arguments =>
                arguments.ServerDescriptor));
        }

        return base.GetMultiplePropertyValues(argumentsArray);
    }

    public override OperationResult[] WriteMultipleItems(DAItemVtqArguments[] argumentsArray)
    {
        if (SupportsCom)
        {
            _comSecurityInitialization.AssureInitialization(this, argumentsArray.Select(arguments =>
                arguments.ServerDescriptor));
        }

        return base.WriteMultipleItems(argumentsArray);
    }

    public override OperationResult[] WriteMultipleItemValues(DAItemValueArguments[] argumentsArray)
    {
        if (SupportsCom)
        {
            _comSecurityInitialization.AssureInitialization(this, argumentsArray.Select(arguments =>
                arguments.ServerDescriptor));
        }

        return base.WriteMultipleItemValues(argumentsArray);
    }

    public override ServerElementCollection BrowseServers(
        [ValueDomain(typeof(LocationValueDomain))] string location, OpcTechnologies technologies)
    {
        if (SupportsCom)
        {
            // Browsing for servers has no server descriptor yet, so the requested technologies are
            // passed in place of descriptors.
            _comSecurityInitialization.AssureInitialization(this, technologies);
        }

        return base.BrowseServers(location, technologies);
    }

    public override DANodeElementCollection BrowseNodes(ServerDescriptor serverDescriptor,
        DANodeDescriptor parentNodeDescriptor, DABrowseParameters browseParameters)
    {
        if (SupportsCom)
        {
            // Node browsing concerns one server, so a single descriptor is passed rather than a
            // sequence.
            _comSecurityInitialization.AssureInitialization(this, serverDescriptor);
        }

        return base.BrowseNodes(serverDescriptor, parentNodeDescriptor, browseParameters);
    }


    public override string[] BrowseAccessPaths(ServerDescriptor serverDescriptor, DANodeDescriptor nodeDescriptor)
    {
        if (SupportsCom)
        {
            _comSecurityInitialization.AssureInitialization(this, serverDescriptor);
        }

        return base.BrowseAccessPaths(serverDescriptor, nodeDescriptor);
    }


    public override DAPropertyElementCollection BrowseProperties(ServerDescriptor serverDescriptor,
        DANodeDescriptor nodeDescriptor)
    {
        if (SupportsCom)
        {
            _comSecurityInitialization.AssureInitialization(this, serverDescriptor);
        }

        return base.BrowseProperties(serverDescriptor, nodeDescriptor);
    }

    public override int[] SubscribeMultipleItems(
        EasyDAItemSubscriptionArguments[] itemSubscriptionArgumentsArray)
    {
        if (SupportsCom)
        {
            // Every subscription argument contributes its server descriptor, so initialization is
            // assured before any item is subscribed.
            _comSecurityInitialization.AssureInitialization(this, itemSubscriptionArgumentsArray.Select(arguments =>
                arguments.ServerDescriptor));
        }

        return base.SubscribeMultipleItems(itemSubscriptionArgumentsArray);
    }

    /// <summary>
    /// HasFlag is true whenever the Com bit is set, for example when the inner client reports Com
    /// together with other technologies.
    /// </summary>
    private bool SupportsCom => _supportedTechnologies.HasFlag(OpcTechnologies.Com);
}
