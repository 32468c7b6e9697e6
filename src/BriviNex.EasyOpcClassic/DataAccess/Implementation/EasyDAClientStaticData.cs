using System;
using System.Diagnostics;
using JetBrains.Annotations;
using BriviNex.BaseLib;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Extensions.Internal;
using BriviNex.BaseLib.Net;
using BriviNex.BaseLib.Testing;
using BriviNex.EasyOpc.DataAccess.Internal;

namespace BriviNex.EasyOpc.DataAccess.Implementation
{
#region Enumerations

#endregion


#region Interfaces

#endregion


#region Delegates

#endregion


#region Classes


/// <summary>
/// Easy DA Client static data.
/// </summary>
/// <remarks>
/// This class is used by <b>TcpServerInstall</b> component when installing the global client-side configuration.
/// The property names correspond to those in the core OPC namespaces,
/// so that <b>TcpServerInstall</b> can use reflection between the core OPC namespaces and this class,
/// allowing to push configuration automatically without explicitly setting individual configuration properties one-by-one.
/// <para/>
/// If you need to make any changes on property naming/datatype etc., you
/// may have to synchronize the changes with the <b>TcpServerInstall</b> at the same time.
/// </remarks>
internal sealed class EasyDAClientStaticData : EasyDAClientStaticDataBase
{
    #region Default Values

    /// <summary>
    /// Default value of the property <see cref="EnableNativeClient"/>.
    /// </summary>
    public const bool DefaultEnableNativeClient = true;

    /// <summary>
    /// Default value of the property <see cref="EnableNetApiClient"/>.
    /// </summary>
    public const bool DefaultEnableNetApiClient = true;

    /// <summary>
    /// Default value of the property <see cref="EnableServiceClient"/>.
    /// </summary>
    public const bool DefaultEnableServiceClient = true;

    /// <summary>
    /// Default value of the property <see cref="ServiceProviderEndpointDescriptor"/>.
    /// </summary>
    [NotNull]
    public static EndpointDescriptor DefaultServiceProviderEndpointDescriptor
        => new EndpointDescriptor(DefaultServiceProviderUrlString);

    /// <summary>
    /// Default value of the property <see cref="ServiceProviderEndpointDescriptor"/>
    /// in the form of a string.
    /// </summary>
    public const string DefaultServiceProviderUrlString = "http://localhost:13667/EasyDAClientService.svc";

    #endregion

    #region static access to properties

    #region EnableNativeClient

    /// <summary>
    /// Gets or sets a value indicating whether class <see cref="DAClient"/> is allowed to use native client.
    /// </summary>
    [PropertyBehavior(true)]
    [ValidValue(false)]
    [ValidValue(true)]
    // ReSharper disable once UnusedAutoPropertyAccessor.Global -- Property used in external tests
    public bool EnableNativeClient { get; set; } = DefaultEnableNativeClient;

    #endregion

    #region EnableNetApiClient

    /// <summary>
    /// Gets or sets a value indicating whether class <see cref="DAClient"/> is allowed to use .NET API client.
    /// </summary>
    [PropertyBehavior(true)]
    [ValidValue(false)]
    [ValidValue(true)]
    // ReSharper disable once UnusedAutoPropertyAccessor.Global -- Property used in external tests
    public bool EnableNetApiClient { get; set; } = DefaultEnableNetApiClient;

    #endregion

    #region EnableServiceClient

    /// <summary>
    /// Gets or sets a value indicating whether class <see cref="DAClient"/> is allowed to use a .NET service client.
    /// </summary>
    [PropertyBehavior(true)]
    [ValidValue(false)]
    [ValidValue(true)]
    // ReSharper disable once UnusedAutoPropertyAccessor.Global -- Property used in external tests
    public bool EnableServiceClient { get; set; } = DefaultEnableServiceClient;

    #endregion

    #region ServiceProviderEndpointDescriptor

    /// <summary>
    /// Each read of the default property builds a new descriptor, so this field gets an instance of
    /// its own that is not shared with other objects.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [NotNull]
    private EndpointDescriptor _serviceProviderEndpointDescriptor = DefaultServiceProviderEndpointDescriptor;

    /// <summary>
    /// Gets or sets the service provider endpoint descriptor, which is used as the endpoint configuration
    /// to create the default WCF client channel to communicate with the WCF service provider.
    /// </summary>
    [PropertyBehavior(true)]
    [NotNull]
    [ValidValues(typeof(EndpointDescriptor))]
    [ValidValues("BriviNex.BaseLibFactory.EndpointDescriptorInstances, BriviNex.BaseLibFactory, Version=5.64.0.5, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [InvalidValue(null, typeof(ArgumentNullException))]
    public EndpointDescriptor ServiceProviderEndpointDescriptor { get => _serviceProviderEndpointDescriptor; set => _serviceProviderEndpointDescriptor = value ?? throw new ArgumentNullException(nameof(value)); }

    #endregion

    #region Object invariant

    /// <summary>
    /// Empty; kept only as a hook for invariant checking found through UsedImplicitly.
    /// </summary>
    [UsedImplicitly]
    private void ObjectInvariant()
    {
    }

    #endregion
    #endregion
}

#endregion
}
