using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics.Contracts;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.InteropServices;
using JetBrains.Annotations;
using BriviNex.BaseLib;
using BriviNex.BaseLib.Diagnostics.Contracts;
using BriviNex.BaseLib.Identification;
using BriviNex.BaseLib.Testing;
using BriviNex.EasyOpc.DataAccess.AddressSpace;
using BriviNex.EasyOpc.DataAccess.Eventing;
using BriviNex.EasyOpc.DataAccess.OperationModel;
using BaseLib = BriviNex.BaseLib;
using EasyOpc = BriviNex.EasyOpc;
using BriviNex.BaseLib.BaseLibInternal;
using BriviNex.EasyOpc.OperationModel;

namespace BriviNex.EasyOpc.DataAccess
{

/// <summary>
/// An EasyDAClient that does not support any technology.
/// </summary>
/// <remarks>
/// An instance of this class can be used when, for any reason, the access to the underlying infrastructure
/// needs to be denied. For example, you can initialize EasyDAClient with UnsupportedEasyDAClient when the license is expired.
/// </remarks>
[ComVisible(false)]
[Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.40.251.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
[SuppressMessage("ReSharper", "AutoPropertyCanBeMadeGetOnly.Local")]
public sealed partial class UnsupportedEasyDAClient : IEasyDAClient, IServiceProvider
{
    private const int ErrorCode = -1;

    /// <summary>
    /// First handle this client issues; HandleRanges starts at the same value, so the two must
    /// change together.
    /// </summary>
    private const int HandleOffset = -524285296;

    #region Construction

    /// <summary>
    /// Constructor.
    /// </summary>
    public UnsupportedEasyDAClient()
        : this(OpcTechnologies.All)
    {
    }

    /// <summary>
    /// Constructor.
    /// </summary>
    /// <param name="supportedTechnologies">The supported technologies.</param>
    public UnsupportedEasyDAClient(OpcTechnologies supportedTechnologies)
    {
        this.SupportedTechnologies = supportedTechnologies;
    }

    #endregion


    /// <summary>
    /// Both overloads build an access-denied exception describing the request; only the wrapped
    /// OpcException is thrown.
    /// </summary>
    [NotNull]
    private static Exception CreateInnerException([NotNull] ServerDescriptor serverDescriptor)
    {
        ContractUtils.RequiresNotNull(serverDescriptor, "serverDescriptor");
        ContractUtils.EnsuresNotNullResult<Exception>();

        return AccessDeniedException.Create(
            "EasyDAClient", "BrowseNodes", "serverDescriptor", serverDescriptor.ToMonikerDataString());
    }

    [NotNull]
    private static Exception CreateInnerException([NotNull] string location, OpcTechnologies technologies)
    {
        ContractUtils.RequiresNotNull(location, "location");
        ContractUtils.EnsuresNotNullResult<Exception>();

        return AccessDeniedException.Create(
            "EasyDAClient", ".BrowseServers",
            "location", location, "technologies", technologies.ToString());
    }

    [NotNull]
    private static OpcException CreateOpcException([NotNull] ServerDescriptor serverDescriptor)
    {
        ContractUtils.RequiresNotNull(serverDescriptor, "serverDescriptor");
        ContractUtils.EnsuresNotNullResult<Exception>();
        return OpcException.Create(ErrorCode,
            CreateInnerException(serverDescriptor)
            );
    }

    [NotNull]
    private static OpcException CreateOpcException([NotNull] string location, OpcTechnologies technologies)
    {
        ContractUtils.RequiresNotNull(location, "location");
        ContractUtils.EnsuresNotNullResult<Exception>();
        return OpcException.Create(ErrorCode,
            CreateInnerException(location, technologies)
            );
    }

    [NotNull]
    private readonly HandleManager<EasyDAItemSubscriptionArguments> _handleManager =
        new HandleManager<EasyDAItemSubscriptionArguments>(HandleOffset);

    /// <summary>
    /// Guards _handleManager, since handle queries and freeing can come from different threads.
    /// </summary>
    [NotNull]
    private readonly object _serialize = new object();

    /// <summary>
    /// Used for implementing <b>IServiceProvider</b> on behalf of the contained class.
    /// </summary>
    /// <param name="serviceType">The type of the service to get.</param>
    /// <returns>The requested service, if it is available; otherwise <b>null</b>.</returns>
    [CanBeNull]
    object IServiceProvider.GetService([NotNull] Type serviceType)
    {
        NoContract.RequiresNotNull(serviceType, "serviceType");

        if (serviceType == typeof(IEasyDAClient))
        {
            return this;
        }

        return null;
    }

    #region Public interface
    #region IEasyDAClient interface realization

    /// <summary>
    /// Ranges of handles that can be issued by this client.
    /// </summary>
    public IEnumerable<Int32Range> HandleRanges
    {
        // Declares the handle range owned by this client so a composite client can route handle
        // lookups to the right member; it starts at HandleOffset.
        get { return new Int32Range[] { Int32Range.Create(HandleOffset, -255849841) }; }
    }

    /// <summary>
    /// Specifies technologies that are supported by this client.
    /// </summary>
    /// <value>The requested supported technologies.</value>
    public OpcTechnologies SupportedTechnologies { get; private set; }

    /// <summary>
    /// Returns <b>true</b> if a particular pull item subscription handle is known to this client.
    /// </summary>
    public bool IsKnownItemSubscriptionHandle(int handle)
    {
        lock (this._serialize)
        {
            return this._handleManager.IsKnownHandle(handle);
        }
    }

    /// <summary>
    /// Browses, discovers, and returns all accessible servers at a moniker level beyond a particular location.
    /// </summary>
    public ServerElementCollection BrowseServers(string location, OpcTechnologies technologies)
    {
        // Asking for no technologies is answered with an empty collection; any other request is
        // denied by throwing.
        if (technologies == OpcTechnologies.None)
            return ServerElementCollection.Empty;

        throw CreateOpcException(location, technologies);
    }

    /// <summary>
    /// Browses and returns all accessible child nodes of given parent node.
    /// </summary>
    public DANodeElementCollection BrowseNodes(
        ServerDescriptor serverDescriptor, DANodeDescriptor parentNodeDescriptor,
        DABrowseParameters browseParameters)
    {
        // Every browse by server throws the same OpcException with ErrorCode -1, whatever node or
        // parameters are passed.
        throw CreateOpcException(serverDescriptor);
    }

    /// <summary>
    /// Browses and returns all accessible access paths for given node.
    /// </summary>
    public string[] BrowseAccessPaths(ServerDescriptor serverDescriptor, DANodeDescriptor nodeDescriptor)
    {
        throw CreateOpcException(serverDescriptor);
    }

    /// <summary>
    /// Browses and returns all properties for given fully qualified node name.
    /// </summary>
    /// <seealso cref="GetMultiplePropertyValues">Get multiple property values</seealso>
    public DAPropertyElementCollection BrowseProperties(
        ServerDescriptor serverDescriptor, DANodeDescriptor nodeDescriptor)
    {
        throw CreateOpcException(serverDescriptor);
    }

    /// <summary>
    /// Unsubscribe from all currently subscribed items.
    /// </summary>
    public void UnsubscribeAllItems()
    {
        // Clears the handle table even though this client denies all access, so
        // IsKnownItemSubscriptionHandle reports false for everything afterwards.
        lock (this._serialize)
        {
            this._handleManager.FreeAllHandles();
        }
    }

    /// <summary>
    /// Gets just one pending <b>ItemChanged</b> event, waiting until something comes up.
    /// </summary>
    public EasyDAItemChangedEventArgs PullItemChanged(int millisecondsTimeout)
    {
        // Pull mode is never available here; callers get NotSupportedException instead of an
        // access-denied OpcException.
        throw new NotSupportedException();
    }

    /// <summary>
    /// Gets all pending <b>ItemChanged</b> events, waiting until something comes up.
    /// </summary>
    public EasyDAItemChangedEventArgs[] PullMultipleItemChanges(int millisecondsTimeout)
    {
        throw new NotSupportedException();
    }

    /// <summary>
    /// Raised when a failure in the eventing infrastructure occurs.
    /// </summary>
    [field: NonSerialized]
    [Description("Raised when a failure in the eventing infrastructure occurs.")]
    public event FailureEventHandler EventingFailure;

    /// <summary>
    /// Raised when one or more registered items change.
    /// </summary>
    [field: NonSerialized]
    public event EasyDAItemChangedEventHandler ItemChanged;

    #endregion
    #endregion

    [ContractInvariantMethod]
    [UsedImplicitly]
    private void ObjectInvariant()
    {
        Contract.Invariant(this._handleManager != null);
        Contract.Invariant(this._serialize != null);
    }
}

}
