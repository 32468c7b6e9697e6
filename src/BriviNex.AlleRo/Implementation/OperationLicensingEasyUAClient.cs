/*
 * Multiplexes each operation between the inner client and an OperationFailingEasyUAClient
 * according to named license options. Browse, read and write always select the inner client.
 * Method calls, discovery, monitored item subscriptions and requests for the connection control or
 * node registration services are checked through EasyOpcCapabilities.Current against Instance. A
 * refused option routes the operation to the failing client. That client was built with
 * CreateInnerException, so a rejected operation yields a LicensingException naming the operation.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;

using JetBrains.Annotations;

using BriviNex.BaseLib;
using BriviNex.BaseLib.Extensions;
using BriviNex.BaseLib.Extensions.Internal;
using BriviNex.BaseLib.Licensing;
using BriviNex.Easy.Internal;
using BriviNex.EasyOpc.UA.Discovery;
using BriviNex.EasyOpc.UA.OperationModel;
using BriviNex.EasyOpc.UA.Services;

using NotNullAttribute = JetBrains.Annotations.NotNullAttribute;

namespace BriviNex.EasyOpc.UA.Implementation
{
#region Public types

internal class OperationLicensingEasyUAClient : MultiplexingEasyUAClient
{
    #region Private fields

    /// <summary>
    /// Performs every operation whose license check passes.
    /// </summary>
    [NotNull]
    private readonly IEasyUAClient _innerClient;

    /// <summary>
    /// Receives refused operations; its exception factory is this instance's CreateInnerException.
    /// </summary>
    [NotNull]
    private readonly OperationFailingEasyUAClient _operationUnlicensedEasyUAClient;

    #endregion

    #region Construction

    [SuppressMessage("Design", "CA1062:Validate arguments of public methods")]
    public OperationLicensingEasyUAClient([NotNull] IEasyUAClient innerClient, [NotNull] EasyUAClientCore instance)
    {
        _innerClient = innerClient;

        Instance = instance;

        // The method group binds this instance; Instance is read only when an error is created,
        // and it is already assigned above.
        _operationUnlicensedEasyUAClient = new OperationFailingEasyUAClient(CreateInnerException);

        // The inner client is added first, the same order that Clients returns.
        AddClient(_innerClient);
        AddClient(_operationUnlicensedEasyUAClient);
    }

    #endregion

    #region Public properties

    [NotNull]
    public EasyUAClientCore Instance { get; }

    #endregion

    #region Extensibility

    protected override IEnumerable<IEasyUAClient> Clients
    {
        get
        {
            // A new array is built on each get, holding the same two clients.
            return new [] { _innerClient, _operationUnlicensedEasyUAClient };
        }
    }

    protected override IEasyUAClient SelectBrowseClient(UABrowseArguments browseArguments)
    {
        // Browse operation is always OK.
        return _innerClient;
    }

    protected override IEasyUAClient SelectCallMethodClient(UACallArguments callArguments)
    {
        if (!LicenseOptionAllowed("CallMethod"))
            return _operationUnlicensedEasyUAClient;
        return _innerClient;
    }

    [SuppressMessage("Usage", "AV1210:Catch a specific exception instead of Exception, SystemException or ApplicationException")]
    protected override IEasyUAClient SelectDiscoverClient(UADiscoveryQuery discoveryQuery)
    {
        // Discovery needs two options: the general one and one named after the query's runtime
        // type, e.g. a query of type X also checks 'Discover.X'.
        if (!LicenseOptionAllowed("Discover"))
            return _operationUnlicensedEasyUAClient;
        if (!LicenseOptionAllowed("Discover." + discoveryQuery.GetType().Name))
            return _operationUnlicensedEasyUAClient;
        return _innerClient;
    }

    protected override IEasyUAClient SelectGetServiceClient(Type serviceType)
    {
        // The "Enterprise Server" edition does not support connection control.
        if (serviceType == typeof(IEasyUAClientConnectionControl) && !LicenseOptionAllowed("Edition.Professional"))
            return _operationUnlicensedEasyUAClient;

        // The "Enterprise Server" edition does not support node registration.
        if (serviceType == typeof(IEasyUAClientNodeRegistration) && !LicenseOptionAllowed("Edition.Professional"))
            return _operationUnlicensedEasyUAClient;

        // Otherwise, asking for another services is always OK.
        return _innerClient;
    }

    protected override IEasyUAClient SelectReadClient(UAReadArguments readArguments)
    {
        // Read operation is always OK.
        return _innerClient;
    }

    [SuppressMessage("Usage", "AV1210:Catch a specific exception instead of Exception, SystemException or ApplicationException")]
    protected override IEasyUAClient SelectSubscribeMonitoredItemClient(EasyUAMonitoredItemArguments monitoredItemArguments)
    {
        // Without a filter only the base option is checked; with one, the option named after the
        // filter's runtime type must also be allowed.
        if (!LicenseOptionAllowed("SubscribeMonitoredItem"))
            return _operationUnlicensedEasyUAClient;
        var filter = monitoredItemArguments.MonitoringParameters.Filter;
        if (filter != null)
        {
            if (!LicenseOptionAllowed("SubscribeMonitoredItem." + filter.GetType().Name))
                return _operationUnlicensedEasyUAClient;
        }
        return _innerClient;
    }

    protected override IEasyUAClient SelectWriteClient(UAWriteArguments writeArguments)
    {
        // Write operation is always OK.
        return _innerClient;
    }

    #endregion

    #region Private methods

    [NotNull]
    private Exception CreateInnerException([NotNull] string operationName, [NotNull] object operationArguments)
    {
        // Operation names other than the two cases keep an empty extra message; each case casts
        // the arguments to the type matching its operation.
        var extraMessage = string.Empty;
        switch (operationName)
        {
            case ("Discover"):
                var discoveryQueryType = ((UADiscoveryQuery)operationArguments).GetType();
                extraMessage = $"Discovery query type: '{discoveryQueryType.Name}'.";
                break;
            case ("SubscribeMultipleMonitoredItems"):
                var filter = ((EasyUAMonitoredItemArguments)operationArguments).MonitoringParameters.Filter;
                // A null filter yields a null type, so the name between the quotes is empty.
                var filterType = filter?.GetType();
                extraMessage = $"Filter type: '{filterType?.Name}'.";
                break;
        }
        // The exception carries the type of Instance and Instance itself, plus a fixed error id.
        var exception = new LicensingException(Instance.GetType(), Instance,
            $"License for this kind of '{operationName}' operation is not granted. {extraMessage}\n" +
            "Obtain and install proper license to resolve this error.").
            SetErrorId("BriviNex.{7E334991}");
        return exception;
    }

    private bool LicenseOptionAllowed([NotNull] string optionName)
    {
        // Every license decision in this class goes through here with the type of Instance and
        // Instance itself.
        return EasyOpcCapabilities.Current.IsLicenseOptionAllowed(Instance.GetType(), Instance, optionName);
    }
    
    [UsedImplicitly]
    private void ObjectInvariant()
    {
    }

    #endregion
}

#endregion
}
