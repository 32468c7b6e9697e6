using System;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Diagnostics.Contracts;
using System.Linq;

using JetBrains.Annotations;

using BriviNex.BaseLib;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Collections.Specialized;
using BriviNex.BaseLib.Diagnostics.Contracts;
using BriviNex.BaseLib.Licensing;
using BriviNex.BaseLib.Testing;

using BriviNex.EasyOpc.AlarmsAndEvents.AddressSpace;
using BriviNex.EasyOpc.AlarmsAndEvents.ComTypes;
using BriviNex.EasyOpc.AlarmsAndEvents.OperationModel;
using BriviNex.EasyOpc.OperationModel;


namespace BriviNex.EasyOpc.AlarmsAndEvents.Internal
{
/// <summary>
/// Implementation of <see cref="IEasyAEClient" /> that performs license checking.
/// </summary>
[Designable(false)]
[SuppressMessage("ReSharper", "AutoPropertyCanBeMadeGetOnly.Local")]
[InheritTesters(false)]
internal class LicensingEasyAEClient : DelegatingEasyAEClient, ILicensed
{
    private const int ErrorCode = -1;

    [NotNull]
    private static readonly CommonLicensing Licensing;

    [NotNull]
    private readonly Lazy<LicensingException> _lazyComInterfaceLicensingException;

    /// <summary>
    /// Constructor.
    /// </summary>
    /// <param name="baseClient">
    /// Base client.
    /// </param>
    /// <param name="instance">
    /// Component instance, to be used as the instance for licensing purposes.
    /// </param>
    [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
    public LicensingEasyAEClient([NotNull] IEasyAEClient baseClient, [NotNull] IEasyAEClient instance)
    : base(baseClient)
    {
        // Contract checks
        ContractUtils.RequiresNotNull(baseClient, nameof(baseClient));
        ContractUtils.RequiresNotNull(instance, nameof(instance));
    }

    #region Object Invariant

    /// <summary>
    /// Defines object invariant.
    /// </summary>
    /// <remarks>
    /// Note: static invariant (Code Contracts restriction).
    /// </remarks>
#if (CONTRACTS_FULL)

    [ContractInvariantMethod]
    [UsedImplicitly]
    private static void ClassInvariant()
    {
        Contract.Invariant(Licensing != null);
    }

    [ContractInvariantMethod]
    [UsedImplicitly]
    private void ObjectInvariant()
    {
        Contract.Invariant(_lazyComInterfaceLicensingException != null);
        Contract.Invariant(Instance != null);
    }

#endif
    #endregion


    [NotNull]
    private static EasyAENotificationEventArgs InvalidateEventArgs([NotNull] EasyAENotificationEventArgs eventArgs, [NotNull] Exception exception)
    {
        // Contract checks
        ContractUtils.RequiresNotNull(eventArgs, nameof(eventArgs));
        ContractUtils.RequiresNotNull(exception, nameof(exception));
        Contract.Ensures(Contract.Result<EasyAENotificationEventArgs>() != null);

        return null;
    }

    #region Overridden Methods

    /// <summary>
    /// Retrieves the status of the given alarm or condition.
    /// </summary>
    /// <param name="serverDescriptor">
    /// Descriptor of the event server.
    /// </param>
    /// <param name="sourceDescriptor">
    /// Source descriptor of the source the condition status is requested for.
    /// </param>
    /// <param name="conditionName">
    /// Condition name of the condition the status of which is requested for.
    /// </param>
    /// <param name="attributes">
    /// Attributes which should be retrieved in addition to the event specific attributes.
    /// </param>
    /// <returns>
    /// Object containing collection of condition attributes holding the retrieved condition status.
    /// </returns>
    public override AEConditionState GetConditionState(ServerDescriptor serverDescriptor, AENodeDescriptor sourceDescriptor, String conditionName, Int64[] attributes)
    {
        // Perform license check (this client)
        PerformLicenseCheck();

        // Base method
        return base.GetConditionState(serverDescriptor, sourceDescriptor, conditionName, attributes);
    }


    /// <summary>
    /// Acknowledges a single condition.
    /// </summary>
    /// <overloads>
    /// Acknowledges a single condition.
    /// </overloads>
    /// <param name="serverDescriptor">
    /// Descriptor of the event server.
    /// </param>
    /// <param name="sourceDescriptor">
    /// Source descriptor of the source the condition to be acknowledged belongs to.
    /// </param>
    /// <param name="conditionName">
    /// Condition name identifying the condition that will be acknowledged.
    /// </param>
    /// <param name="activeTime">
    /// The active time of the condition to be acknowledged.
    /// </param>
    /// <param name="cookie">
    /// The cookie of the condition to be acknowledged
    /// </param>
    /// <param name="acknowledgerId">
    /// The id of the operator acknowledging the condition.
    /// </param>
    /// <param name="comment">
    /// Comment text.
    /// </param>
    public override void AcknowledgeCondition(ServerDescriptor serverDescriptor, AENodeDescriptor sourceDescriptor, String conditionName, DateTime activeTime, Int64 cookie, String acknowledgerId, String comment)
    {
        // Perform license check (this client)
        PerformLicenseCheck();

        // Base method
        base.AcknowledgeCondition(serverDescriptor, sourceDescriptor, conditionName, activeTime, cookie, acknowledgerId, comment);
    }


    /// <summary>
    /// Searches for OPC event servers.
    /// </summary>
    /// <param name="location">
    /// Location to perform the search on.
    /// </param>
    /// <param name="technologies">
    /// OPC technologies to search for.
    /// </param>
    /// <returns>
    /// Array of descriptors of available event servers.
    /// </returns>
    public override ServerElementCollection BrowseServers(String location, OpcTechnologies technologies)
    {
        // Perform license check (this client)
        PerformLicenseCheck();

        // Base method
        return base.BrowseServers(location, technologies);
    }


    /// <summary>
    /// Browses the address space of a given event server.
    /// </summary>
    /// <param name="serverDescriptor">
    /// Descriptor of the event server.
    /// </param>
    /// <param name="parentNodeDescriptor">
    /// Descriptor of the parent node in the event server address space. Use <see cref="AENodeDescriptor.Root" /> to specify the root node.
    /// </param>
    /// <param name="browseParameters">
    /// Additional browse parameters.
    /// </param>
    /// <returns>
    /// Descriptors of subelements lying in the specified subtree.
    /// </returns>
    public override AENodeElementCollection BrowseNodes(ServerDescriptor serverDescriptor, AENodeDescriptor parentNodeDescriptor, AEBrowseParameters browseParameters)
    {
        // Perform license check (this client)
        PerformLicenseCheck();

        // Base method
        return base.BrowseNodes(serverDescriptor, parentNodeDescriptor, browseParameters);
    }


    /// <summary>
    /// Queries an event server for the list of event categories.
    /// </summary>
    /// <param name="serverDescriptor">
    /// Descriptor of the event server.
    /// </param>
    /// <param name="eventTypes">
    /// Event types to use for filtering.
    /// </param>
    /// <returns>
    /// Containing names and descriptions of the categories.
    /// </returns>
    public override AECategoryElementCollection QueryEventCategories(ServerDescriptor serverDescriptor, AEEventType eventTypes)
    {
        // Perform license check (this client)
        PerformLicenseCheck();

        // Base method
        return base.QueryEventCategories(serverDescriptor, eventTypes);
    }


    /// <summary>
    /// Queries an event server for the list of event condition classes supported by a specific source.
    /// </summary>
    /// <param name="serverDescriptor">
    /// Descriptor of the event server.
    /// </param>
    /// <param name="sourceNodeDescriptor">
    /// Descriptor of the source that is to be queried.
    /// </param>
    /// <returns>
    /// Descriptors of event condition classes supported by the specified event source.
    /// </returns>
    public override AEConditionElementCollection QuerySourceConditions(ServerDescriptor serverDescriptor, AENodeDescriptor sourceNodeDescriptor)
    {
        // Perform license check (this client)
        PerformLicenseCheck();

        // Base method
        return base.QuerySourceConditions(serverDescriptor, sourceNodeDescriptor);
    }

    #endregion

    /// <summary>
    /// Object that owns this instance, used for licensing purposes.
    /// </summary>
    [NotNull]
    public IEasyAEClient Instance { get; private set; }

    /// <summary>
    /// Provides dictionary of license data fields and their values.
    /// </summary>
    [Description("Provides dictionary of license data fields and their values.")]
    [SuppressMessage("BriviNex.VSI", "CX5203:PublicPropertiesDesignable")]
    [SuppressMessage("Microsoft.Performance", "CA1822:MarkMembersAsStatic")]
    public StringObjectDictionary LicenseInfo
    {
        get
        {
            Contract.Ensures(Contract.Result<StringObjectDictionary>() != null);

            return null;
        }
    }


    /// <summary>
    /// Gets the service object of the specified type.
    /// </summary>
    /// <param name="serviceType">
    /// An object that specifies the type of service object to get.
    /// </param>
    /// <returns>
    /// A service object of type <paramref name="serviceType" />; or <b>null</b>, if there is no service object
    /// of type <paramref name="serviceType" />.
    /// </returns>
    protected override Object GetService(Type serviceType)
    {
        // First, check those services that never delegate to base client.
        if (serviceType == typeof(ILicensed))
        {
            return this;
        }

        // All the remaining services are delegated to base client.
        return base.GetService(serviceType);
    }

    /// <summary>
    /// Undelegates notification event args.
    /// </summary>
    /// <param name="eventArgs">
    /// Original notification event args.
    /// </param>
    /// <returns>
    /// Undelegated notification event args.
    /// </returns>
    protected override EasyAENotificationEventArgs Undelegate(EasyAENotificationEventArgs eventArgs)
    {
        // Base method
        eventArgs = base.Undelegate(eventArgs);

        // Perform license check (this event)
        Exception exception = CheckLicense();
        if (exception != null)
        {
            eventArgs = InvalidateEventArgs(eventArgs, exception);
        }

        return eventArgs;
    }

    [CanBeNull]
    private LicensingException CheckComInterfaceLicense()
    {
        return EasyOpcCapabilities.Current.CheckLicenseOption(
            Instance.GetType(), Instance, "ComInterface", "License for COM interface is not granted. Obtain and install proper license to resolve this error.");
    }

    /// <summary>
    /// Checks the license.
    /// </summary>
    /// <returns>
    /// <b>null</b> if everything is all right, an exception otherwise
    /// </returns>
    [CanBeNull]
    private LicensingException CheckLicense()
    {
        // Base object
        LicensingContext context = ((ILicensingContextHolder)Instance).Context;
        LicensingException licensingException = Licensing.CheckLicenseValidity(Instance, context);
        if (licensingException != null)
            return licensingException;
        if (context.ContextTypes.Contains(typeof(_EasyAEClient)))
            return _lazyComInterfaceLicensingException.Value;

        return null;
    }


    /// <summary>
    /// Throws an exception if the license check fails.
    /// </summary>
    /// <exception cref="OpcException">
    /// License check failed.
    /// </exception>
    private void PerformLicenseCheck()
    {
        Exception exception = CheckLicense();
        if (exception != null)
            throw OpcException.Create(ErrorCode, exception);
    }
}
}
