/*
 * Wraps OPC UA clients so that each operation, service lookup or notification goes through one
 * added layer of behavior. The notifying client forwards to an inner client, but sends
 * data-change, event and failure notifications through a shared notifying widget, and wraps the
 * services it hands out. The licensing client holds the inner client and a failing client, and for
 * each operation picks one of them by checking license options. The service-overriding client
 * answers service lookups from a provider of overrides that it builds over the inner client. The
 * two failing clients differ only in how they build the exception for a request.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using JetBrains.Annotations;
using Microsoft.Extensions.DependencyInjection;
using BriviNex.BaseLib.ComponentModel.Internal;
using BriviNex.BaseLib.ComponentModel.Internal.Extensions;
using BriviNex.BaseLib;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Collections;
using BriviNex.BaseLib.Collections.Internal;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Extensions;
using BriviNex.BaseLib.Extensions.Internal;
using BriviNex.BaseLib.Internal;
using BriviNex.BaseLib.Licensing;
using BriviNex.BaseLib.OperationModel;
using BriviNex.BaseLib.OperationModel.Generic;
using BriviNex.BaseLib.Portable;
using BriviNex.BaseLib.Testing;
using BriviNex.BaseLib.Testing.Internal;
using BriviNex.BaseLib.Transformation;
using BriviNex.BaseLib.Utilities.Internal;
using BriviNex.BaseLib.Widgets.Licensing;
using BriviNex.BaseLib.Widgets;
using BriviNex.Easy.Diagnostics;
using BriviNex.Easy.Internal;
using BriviNex.Easy.OperationModel.Toolkit;
using BriviNex.EasyOpc;
using BriviNex.EasyOpc.UA;
using BriviNex.EasyOpc.UA.DataTypeSchema;
using BriviNex.EasyOpc.UA.Discovery;
using BriviNex.EasyOpc.UA.Engine;
using BriviNex.EasyOpc.UA.Implementation;
using BriviNex.EasyOpc.UA.InformationModel;
using BriviNex.EasyOpc.UA.OperationModel;
using BriviNex.EasyOpc.UA.OperationModel.Toolkit;
using BriviNex.EasyOpc.UA.Services;
using BriviNex.EasyOpc.UA.Toolkit;

namespace BriviNex.EasyOpc.UA.Implementation
{
#region Part "NotifyingEasyUAClient"

/// <summary>
/// Delegates to an inner client, but raises every intercepted notification through the widget and
/// wraps every service it returns.
/// </summary>
internal class NotifyingEasyUAClient: DelegatingEasyUAClient
{
    // Constructors
    public NotifyingEasyUAClient([NotNull] IEasyUAClient innerClient, [NotNull] NotifyingWidget notifyingWidget) : base(
        Check.PassThroughNonNull(innerClient, nameof(innerClient))
    )
    {
        // Callers must pass a non-null widget, because each Invoke override below calls Raise on
        // it.
        _notifyingWidget = notifyingWidget;
    }

    protected override bool DoesInterceptDataChangeNotification
    {
        get
        {
            return true;
        }
    }

    /// <summary>
    /// Both intercept flags return true; this pairs with the Invoke overrides below, which send
    /// handlers through the widget.
    /// </summary>
    protected override bool DoesInterceptEventNotification
    {
        get
        {
            return true;
        }
    }

    protected override bool MonitoredItemArgumentsTransformationCanFail
    {
        get
        {
            return false;
        }
    }

    protected override object GetService(Type serviceType, bool isRequired)
    {
        // A request for IComponentNotify resolves to this client itself, so this check must come
        // before base.GetService.
        if (serviceType == typeof(IComponentNotify))
            return this;

        // Get the inner service
        object serviceInstance = base.GetService(serviceType, isRequired);
        // When the inner client lacks the service, null is returned as is and nothing is wrapped.
        if (serviceInstance == null)
            return null;

#pragma warning disable 618
        // The factory builds an object that implements serviceType around the inner instance and
        // ties it to the widget and to this client. When the factory returns null, the unwrapped
        // inner instance is returned instead. Warning 618 (use of an obsolete member) is turned
        // off around this call only.
        object transformedService = AttributeBasedTransformedInterfaceFactory.Instance.Create(
            serviceType,
            new[]
            {
                serviceType
            },
            typeof(IComponentNotify),
            serviceInstance,
            _notifyingWidget,
            this
        );
#pragma warning restore 618

        // Decide what to return
        return transformedService ?? serviceInstance;
    }


    // Invoking event handlers
    protected override void InvokeEventingFailureEventHandler(FailureEventHandler eventingFailureEventHandler, FailureEventArgs failureEventArgs)
    {
        // Each specific handler delegate is turned into the EventHandler<T> form that Raise takes.
        // A null handler is passed on as null rather than wrapped.
        _notifyingWidget.Raise(eventingFailureEventHandler is null ? null : new EventHandler<FailureEventArgs>(eventingFailureEventHandler), failureEventArgs);
    }

    protected override void InvokeDataChangeNotificationEventHandler(EasyUADataChangeNotificationEventHandler dataChangeNotificationEventHandler, EasyUADataChangeNotificationEventArgs dataChangeNotificationEventArgs)
    {
        _notifyingWidget.Raise(dataChangeNotificationEventHandler is null ? null : new EventHandler<EasyUADataChangeNotificationEventArgs>(dataChangeNotificationEventHandler), dataChangeNotificationEventArgs);
    }

    protected override void InvokeEventNotificationEventHandler(EasyUAEventNotificationEventHandler eventNotificationEventHandler, EasyUAEventNotificationEventArgs eventNotificationEventArgs)
    {
        _notifyingWidget.Raise(eventNotificationEventHandler is null ? null : new EventHandler<EasyUAEventNotificationEventArgs>(eventNotificationEventHandler), eventNotificationEventArgs);
    }

    #region Fields

    // Event supporting members

    [NotNull]
    readonly NotifyingWidget _notifyingWidget;

    #endregion

}

#endregion // NotifyingEasyUAClient


#region Part "OperationFailingEasyUAClient"

/// Class which fails each and every operation.
[Designable(false)] // as it has constructor parameter(s) that cannot be managed from a visual designer
[InheritTesters(false)]
internal sealed class OperationFailingEasyUAClient: FailingEasyUAClient
{
    // Constructors
    public OperationFailingEasyUAClient([NotNull] Func<string, object, Exception> createInnerExceptionFunction)
    {
        _createInnerExceptionFunction = createInnerExceptionFunction;
    }

    protected override Exception CreateInnerException(string operationName, object operationArguments)
    {
        // Exception creation is left wholly to the function given at construction, which gets the
        // operation name and arguments.
        return _createInnerExceptionFunction(operationName, operationArguments);
    }

    #region Fields

    // Function used to create inner exception
    [NotNull]
    readonly Func<string, object, Exception> _createInnerExceptionFunction;

    #endregion

    #region Class invariant

    [UsedImplicitly]
    void ObjectInvariant()
    {
        Invariant.Require(_createInnerExceptionFunction != null);
    }

    #endregion
}

#endregion // OperationFailingEasyUAClient


#region Part "OperationLicensingEasyUAClient"

/// <summary>
/// Chooses, for each operation, between the inner client and a failing client by checking license
/// options against Instance. Failures carry a LicensingException built by CreateInnerException.
/// </summary>
internal class OperationLicensingEasyUAClient: MultiplexingEasyUAClient
{
    #region Constructors

    public OperationLicensingEasyUAClient([NotNull] IEasyUAClient innerClient, [NotNull] EasyUAClientCore instance)
    {
        _innerClient = innerClient;

        Instance = instance;

        // The failing client is given this object's CreateInnerException, so its exceptions name
        // the operation and the Instance type.
        _operationUnlicensedEasyUAClient = new OperationFailingEasyUAClient(CreateInnerException);

        // Both clients are registered with the multiplexing base, and Clients below lists the same
        // two in the same order.
        AddClient(_innerClient);
        AddClient(_operationUnlicensedEasyUAClient);
    }

    #endregion

    #region Implementation

    #region Properties

    [NotNull]
    public EasyUAClientCore Instance { get; }

    protected override IEnumerable<IEasyUAClient> Clients
    {
        get
        {
            // A new array is built on every get.
            return new[]
            {
                _innerClient,
                _operationUnlicensedEasyUAClient,
            };
        }
    }

    #endregion

    protected override IEasyUAClient SelectBrowseClient(UABrowseArguments browseArguments)
    {
        // "Browse" currently supported with any license
        return _innerClient;
    }

    protected override IEasyUAClient SelectCallMethodClient(UACallArguments callArguments)
    {
        if (!LicenseOptionAllowed("CallMethod"))
            return _operationUnlicensedEasyUAClient;
        return _innerClient;
    }

    protected override IEasyUAClient SelectDiscoverClient(UADiscoveryQuery discoveryQuery)
    {
        // There are two checks: first the general "Discover" option, then one for each query type.
        // A query whose runtime type is named X also needs the option "Discover.X".
        if (!LicenseOptionAllowed("Discover"))
            return _operationUnlicensedEasyUAClient;
        if (!LicenseOptionAllowed("Discover." + discoveryQuery.GetType().Name))
            return _operationUnlicensedEasyUAClient;
        return _innerClient;
    }

    protected override IEasyUAClient SelectGetServiceClient(Type serviceType)
    {
        // Only connection control and node registration need "Edition.Professional"; any other
        // service type goes to the inner client with no check.
        if (serviceType == typeof(IEasyUAClientConnectionControl))
        {
            if (!LicenseOptionAllowed("Edition.Professional"))
                return _operationUnlicensedEasyUAClient;
        }
        else if (serviceType == typeof(IEasyUAClientNodeRegistration))
        {
            if (!LicenseOptionAllowed("Edition.Professional"))
                return _operationUnlicensedEasyUAClient;
        }

        return _innerClient;
    }

    protected override IEasyUAClient SelectReadClient(UAReadArguments readArguments)
    {
        // "Read" currently supported with any license
        return _innerClient;
    }

    protected override IEasyUAClient SelectSubscribeMonitoredItemClient(EasyUAMonitoredItemArguments monitoredItemArguments)
    {
        if (!LicenseOptionAllowed("SubscribeMonitoredItem"))
            return _operationUnlicensedEasyUAClient;
        // When the filter is null, only the base "SubscribeMonitoredItem" option applies. A filter
        // of type F also needs "SubscribeMonitoredItem.F".
        var aFilter = monitoredItemArguments.MonitoringParameters.Filter;
        if (aFilter != null)
        {
            if (!LicenseOptionAllowed("SubscribeMonitoredItem." + aFilter.GetType().Name))
                return _operationUnlicensedEasyUAClient;
        }
        return _innerClient;
    }

    protected override IEasyUAClient SelectWriteClient(UAWriteArguments writeArguments)
    {
        // Write has no license check, like Browse and Read.
        return _innerClient;
    }

    [NotNull]
    private Exception CreateInnerException([NotNull] string operationName, [NotNull] object operationArguments)
    {
        // The info starts empty, so any operation other than the two cases below gets no extra
        // text in the message.
        var anAdditionalInfo = string.Empty;
        switch (operationName)
        {
        case "Discover":
            {
                // This cast requires operationArguments to be a UADiscoveryQuery when the
                // operation name is "Discover"; any other type throws InvalidCastException.
                var aDiscoveryQueryType = ((UADiscoveryQuery) operationArguments).GetType();
                anAdditionalInfo = "Discovery query type: '" + aDiscoveryQueryType.Name + "'.";
                break;
            }

        // This case name is "SubscribeMultipleMonitoredItems", not the option name
        // "SubscribeMonitoredItem", and it needs EasyUAMonitoredItemArguments.
        case "SubscribeMultipleMonitoredItems":
            {
                var aFilter = ((EasyUAMonitoredItemArguments) operationArguments).MonitoringParameters.Filter;
                var aFilterType = aFilter == null ? null : aFilter.GetType();
                // For a null filter, ?. yields null and the concatenation treats it as empty,
                // which gives "Filter type: ''.".
                anAdditionalInfo = "Filter type: '" + aFilterType?.Name + "'.";
                break;
            }
        }

        // For a Discover query of type X, the message is "License for this kind of 'Discover'
        // operation is not granted. Discovery query type: 'X'." followed by a newline and the
        // instruction to install a license.
        return new LicensingException(Instance.GetType(), Instance,
            $"License for this kind of '{operationName}' operation is not granted. {anAdditionalInfo}\nObtain and install proper license to resolve this error.")
            .SetErrorId("BriviNex.{7E334991}");
    }

    private bool LicenseOptionAllowed([NotNull] string optionName)
    {
        // Every option check passes the runtime type of Instance and the instance itself to the
        // current capabilities.
        return EasyOpcCapabilities.Current.IsLicenseOptionAllowed(Instance.GetType(), Instance, optionName);
    }

    #endregion

    #region Fields

    [NotNull]
    readonly IEasyUAClient _innerClient;

    [NotNull]
    readonly OperationFailingEasyUAClient _operationUnlicensedEasyUAClient;

    #endregion

    #region Class invariant

    [UsedImplicitly]
    private void ObjectInvariant()
    {
        Invariant.Require(_operationUnlicensedEasyUAClient != null);
        Invariant.Require(Instance != null);
    }

    #endregion
}

#endregion // OperationLicensingEasyUAClient


#region Part "ServiceOverridingEasyUAClient"

/// <summary>
/// Forwards operations to the inner client, but answers every service lookup from an overriding
/// provider built over that client. Overrides added here take the place of the inner client's own
/// services.
/// </summary>
internal class ServiceOverridingEasyUAClient:
    ForwardingEasyUAClient,
    IServiceOverrider
{
    #region Constructors

    /// Constructor.
    public ServiceOverridingEasyUAClient([NotNull] IEasyUAClient innerClient) :
        base(Check.PassThroughNonNull(innerClient, nameof(innerClient)))
    {
        // By this point innerClient has already passed the non-null check in the base constructor
        // arguments, which run before this body.
        _overridingServiceProvider = new OverridingServiceProvider(innerClient);
    }

    #endregion

    public void AddServiceOverride(Type serviceType, object serviceInstance)
    {
        _overridingServiceProvider.AddServiceOverride(serviceType, serviceInstance);
    }

    public void RemoveServiceOverride(Type serviceType)
    {
        _overridingServiceProvider.RemoveServiceOverride(serviceType);
    }

    protected override object GetService(System.Type serviceType, bool isRequired)
    {
        // The isRequired flag picks the provider method. Only the non-required path is meant to
        // yield null when nothing is found.
        return isRequired
            ? _overridingServiceProvider.GetRequiredService(serviceType)
            : _overridingServiceProvider.GetService(serviceType);
    }

    #region Fields

    /// Contains all service overrides.
    [NotNull]
    readonly OverridingServiceProvider _overridingServiceProvider;

    #endregion
}

#endregion // ServiceOverridingEasyUAClient


#region Part "UnsupportedEasyUAClient"

/// Class which fails each and every operation, saying that it is not supported.
[Designable(false)]
[Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.83.1181.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
internal sealed class UnsupportedEasyUAClient: FailingEasyUAClient
{
    // Constructors
    public UnsupportedEasyUAClient()
    {
    }

    protected override Exception CreateInnerException(string operationName, object operationArguments)
    {
        // The message holds only the operation name; operationArguments is ignored.
        return new NotSupportedException("There is no OPC Unified Architecture client to satisfy the request for operation name '" + operationName +
            "'.").SetErrorId("BriviNex.{F8132AB8}");
    }
}

#endregion

}
