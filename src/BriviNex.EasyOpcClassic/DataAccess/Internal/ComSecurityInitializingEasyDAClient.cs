using System.ComponentModel;
using System.Diagnostics;
using System.Linq;
using System.Runtime.InteropServices;
using System.Runtime.Versioning;
using JetBrains.Annotations;
using BriviNex.BaseLib;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.OperationModel;
using BriviNex.BaseLib.Runtime.InteropServices;
using BriviNex.BaseLib.Testing;
using BriviNex.BaseLib.ValueDomains;
using BriviNex.EasyOpc.DataAccess.AddressSpace;
using BriviNex.EasyOpc.DataAccess.OperationModel;
using BriviNex.EasyOpc.Internal;

namespace BriviNex.EasyOpc.DataAccess.Internal;

/// <summary>
/// Inner-level implementation of the <see cref="IEasyDAClient"/> interface that performs COM security initialization
/// before performing individual operations.
/// </summary>
/// <remarks>
/// <para>Wraps around another implementation, but first calls <see cref="OpcComSecurityInitialization"/> when
/// necessary.</para>
/// </remarks>
[ComVisible(false)]
[DisplayName("COM Security Initializing OPC-DA Client")]
[SupportedOSPlatform("windows")]
[InheritTesters(false)]
public class ComSecurityInitializingEasyDAClient : ForwardingEasyDAClient
{
    #region Construction

    /// <summary>
    /// Constructor.
    /// </summary>
    /// <param name="innerClient">The instance of an <see cref="IEasyDAClient"/> to be wrapped by this instance.</param>
    /// <param name="comManagement">COM management.</param>
    public ComSecurityInitializingEasyDAClient([NotNull] IEasyDAClient innerClient,
        [NotNull] ComManagement comManagement)
        : base(innerClient.PassThroughNonNull(nameof(innerClient)))
    {
        // The null check runs after the base constructor; innerClient is checked by
        // PassThroughNonNull before base runs, so it is known non-null when SupportedTechnologies
        // is read below.
        comManagement.RequiresNotNull(nameof(comManagement));

        // One initialization object per client; it is asked on every COM-capable operation, so it
        // must itself decide when initialization has already been done.
        _comSecurityInitialization = new OpcComSecurityInitialization(comManagement);
        // Captured once at construction, so a later change to the inner client's supported
        // technologies is not seen by SupportsCom.
        _supportedTechnologies = innerClient.SupportedTechnologies;
    }

    #endregion

    #region Overrides of EasyOpcClient

    /// <summary>Read values and optionally qualities/timestamps synchronously (multiple items).</summary>
    /// <param name="argumentsArray">The array of <see cref="DAReadItemArguments"/> to be performed.</param>
    /// <returns>An array of <see cref="DAVtqResult"/> with the results, or each item with an error result if the
    /// whole operation has failed.</returns>
    public override DAVtqResult[] ReadMultipleItems(DAReadItemArguments[] argumentsArray)
    {
        // Elements are checked before the Select below, whose lambda would otherwise fail with a
        // null reference on a null element instead of an argument error.
        argumentsArray.RequiresAllNotNull(nameof(argumentsArray));
        // Initialization runs before the call is forwarded, because security has to be set up
        // before any COM call the inner client makes.
        if (SupportsCom)
        {
            // Every server descriptor in the batch is passed, so one call covers all servers the
            // operation will touch; an empty array passes an empty sequence.
            _comSecurityInitialization.AssureInitialization(this,
                argumentsArray.Select(arguments => arguments.ServerDescriptor));
        }
        // Forwarded whether or not COM is supported; only the security step is conditional.
        return base.ReadMultipleItems(argumentsArray);
    }

    /// <summary>Get item property values synchronously (multiple items).</summary>
    /// <param name="argumentsArray">The array of <see cref="DAPropertyArguments" /> to be performed.</param>
    /// <returns>An array of <see cref="ValueResult" /> with the results, or each item with an
    /// error result if the whole operation has failed.</returns>
    [NotNull]
    [ItemNotNull]
    public override ValueResult[] GetMultiplePropertyValues(
        [NotNull] [ItemNotNull] DAPropertyArguments[] argumentsArray)
    {
        argumentsArray.RequiresAllNotNull(nameof(argumentsArray));
        // Same order as for reads: validate, initialize for COM, then forward.
        if (SupportsCom)
        {
            _comSecurityInitialization.AssureInitialization(this,
                argumentsArray.Select(arguments => arguments.ServerDescriptor));
        }
        return base.GetMultiplePropertyValues(argumentsArray);
    }

    /// <summary>Write values and optionally qualities/timestamps to items synchronously (multiple items).</summary>
    /// <param name="argumentsArray">The array of <see cref="DAItemVtqArguments"/> to be performed.</param>
    /// <returns>An array of <see cref="OperationResult"/> with the results, or each item with an error result if the
    /// whole operation has failed.</returns>
    [NotNull]
    [ItemNotNull]
    public override OperationResult[] WriteMultipleItems([NotNull] [ItemNotNull] DAItemVtqArguments[] argumentsArray)
    {
        argumentsArray.RequiresAllNotNull(nameof(argumentsArray));
        // Writes need the same initialization as reads, since they also reach servers through COM.
        if (SupportsCom)
        {
            _comSecurityInitialization.AssureInitialization(this,
                argumentsArray.Select(arguments => arguments.ServerDescriptor));
        }
        return base.WriteMultipleItems(argumentsArray);
    }

    /// <summary>Write values to items synchronously (multiple items).</summary>
    /// <param name="argumentsArray">The array of <see cref="DAItemValueArguments"/> to be performed.</param>
    /// <returns>An array of <see cref="OperationResult"/> with the results, or each item with an error result if the
    /// whole operation has failed.</returns>
    [NotNull]
    [ItemNotNull]
    public override OperationResult[] WriteMultipleItemValues(
        [NotNull] [ItemNotNull] DAItemValueArguments[] argumentsArray)
    {
        argumentsArray.RequiresAllNotNull(nameof(argumentsArray));
        if (SupportsCom)
        {
            _comSecurityInitialization.AssureInitialization(this,
                argumentsArray.Select(arguments => arguments.ServerDescriptor));
        }
        return base.WriteMultipleItemValues(argumentsArray);
    }

    /// <summary>Browse servers.</summary>
    /// <param name="location">Location (computer name) to browse on, or <see langword="null"/> for local computer.
    /// </param>
    /// <param name="technologies">OPC technologies to browse with, or <see langword="null" /> for any.</param>
    [NotNull]
    [ItemNotNull]
    public override ServerElementCollection BrowseServers(
        [ValueDomain(typeof(UncOrDnsComputerNameValueDomain))] string location, OpcTechnologies technologies)
    {
        // A null location means the local computer, which the inner client takes as an empty string.
        location = location ?? "";
        // Browsing servers names no server descriptor, so initialization is driven by the
        // requested technologies instead.
        if (SupportsCom)
        {
            // Passing technologies lets initialization be skipped when browsing does not involve
            // COM.
            _comSecurityInitialization.AssureInitialization(this, technologies);
        }
        return base.BrowseServers(location, technologies);
    }

    /// <summary>Browse nodes.</summary>
    /// <param name="serverDescriptor">The address of the server to browse.</param>
    /// <param name="parentNodeDescriptor">The parent node to browse.</param>
    /// <param name="browseParameters">A structure specifying browse operation parameters.</param>
    /// <returns>Elements (OPC nodes) available at the specified node and corresponding to the specified filter.
    /// </returns>
    [NotNull]
    [ItemNotNull]
    public override DANodeElementCollection BrowseNodes([NotNull] ServerDescriptor serverDescriptor,
        [NotNull] DANodeDescriptor parentNodeDescriptor, [NotNull] DABrowseParameters browseParameters)
    {
        serverDescriptor.RequiresNotNull(nameof(serverDescriptor));
        parentNodeDescriptor.RequiresNotNull(nameof(parentNodeDescriptor));
        browseParameters.RequiresNotNull(nameof(browseParameters));
        if (SupportsCom)
        {
            // Only the one server being browsed needs initialization here.
            _comSecurityInitialization.AssureInitialization(this, serverDescriptor);
        }
        return base.BrowseNodes(serverDescriptor, parentNodeDescriptor, browseParameters);
    }

    /// <summary>Browse access paths.</summary>
    /// <param name="serverDescriptor">The address of the server to browse.</param>
    /// <param name="nodeDescriptor">The node to browse access paths of; <see langword="null" /> passed
    /// for the (OPC) server itself.</param>
    /// <returns>The list of available access paths.</returns>
    [CanBeNull]
    [ItemCanBeNull]
    public override string[] BrowseAccessPaths(
        [NotNull] ServerDescriptor serverDescriptor, [NotNull] DANodeDescriptor nodeDescriptor)
    {
        serverDescriptor.RequiresNotNull(nameof(serverDescriptor));
        nodeDescriptor.RequiresNotNull(nameof(nodeDescriptor));
        if (SupportsCom)
        {
            _comSecurityInitialization.AssureInitialization(this, serverDescriptor);
        }
        return base.BrowseAccessPaths(serverDescriptor, nodeDescriptor);
    }

    /// <summary>Browse properties.</summary>
    /// <param name="serverDescriptor">The address of the server to browse.</param>
    /// <param name="nodeDescriptor">The node to browse properties of; <see langword="null" /> passed
    /// for the (OPC) server itself.</param>
    /// <returns>The list of available properties.</returns>
    [NotNull]
    [ItemNotNull]
    public override DAPropertyElementCollection BrowseProperties(
        [NotNull] ServerDescriptor serverDescriptor, [NotNull] DANodeDescriptor nodeDescriptor)
    {
        serverDescriptor.RequiresNotNull(nameof(serverDescriptor));
        nodeDescriptor.RequiresNotNull(nameof(nodeDescriptor));
        if (SupportsCom)
        {
            _comSecurityInitialization.AssureInitialization(this, serverDescriptor);
        }
        return base.BrowseProperties(serverDescriptor, nodeDescriptor);
    }

    /// <summary>Subscribe synchronously (multiple items).</summary>
    /// <param name="itemSubscriptionArgumentsArray">An array of <see cref="EasyDAItemSubscriptionArguments"/> to be
    /// performed.</param>
    /// <returns>An array of numbers that identify each subscribed item. Zero(0) if the item was not successfully
    /// subscribed.</returns>
    public override int[] SubscribeMultipleItems(
        [NotNull] [ItemNotNull] EasyDAItemSubscriptionArguments[] itemSubscriptionArgumentsArray)
    {
        itemSubscriptionArgumentsArray.RequiresAllNotNull(nameof(itemSubscriptionArgumentsArray));
        // Subscribing opens COM connections that later deliver notifications, so security must be
        // set up before them.
        if (SupportsCom)
        {
            _comSecurityInitialization.AssureInitialization(this,
                itemSubscriptionArgumentsArray.Select(arguments => arguments.ServerDescriptor));
        }
        return base.SubscribeMultipleItems(itemSubscriptionArgumentsArray);
    }

    #endregion

    #region Private Properties

    /// <summary>
    /// Reads the captured flags instead of querying the inner client on each operation.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private bool SupportsCom
    {
        // Optimization
        get { return _supportedTechnologies.HasFlag(OpcTechnologies.Com); }
    }

    #endregion

    #region Private Fields

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [NotNull]
    private readonly OpcComSecurityInitialization _comSecurityInitialization;

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private readonly OpcTechnologies _supportedTechnologies;

    #endregion
}
