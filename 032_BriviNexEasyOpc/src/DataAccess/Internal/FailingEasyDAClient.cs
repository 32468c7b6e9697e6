using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Diagnostics.Contracts;
using System.Runtime.InteropServices;
using JetBrains.Annotations;

using BriviNex.BaseLib;
using BriviNex.BaseLib.Diagnostics.Contracts;
using BriviNex.BaseLib.Identification;
using BriviNex.BaseLib.Testing;
using BriviNex.EasyOpc.DataAccess.AddressSpace;
using BriviNex.EasyOpc.DataAccess.OperationModel;
using BriviNex.EasyOpc.OperationModel;


namespace BriviNex.EasyOpc.DataAccess.Internal
{
    /// <summary>
    /// Server client that always fails.
    /// </summary>
    [ComVisible(false)]
    [ContractClass(typeof(FailingEasyDAClientContract))]
    [Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [SuppressMessage("ReSharper", "AutoPropertyCanBeMadeGetOnly.Local")]
    public abstract partial class FailingEasyDAClient : IEasyDAClient
    {
        /// <summary>
        /// Passed as the native error code of every OpcException this client throws, so all its
        /// failures carry the same code.
        /// </summary>
        private const int ErrorCode = -1;

        /// <summary>
        /// Records subscriptions by handle, starting at HandleOffset, so that each subclass hands
        /// out handles in its own range.
        /// </summary>
        [NotNull]
        private readonly HandleManager<Tuple<EasyDAItemSubscriptionArguments, FailingEasyDAClient>> _handleManager;

        /// <summary>
        /// Lock object that serializes access to the handle manager.
        /// </summary>
        [NotNull]
        private readonly object _serialize = new object();

        /// <summary>
        /// Handle offset.
        /// </summary>
        /// <returns>Tbe handle offset.</returns>
        protected abstract int HandleOffset { get; }


        /// <summary>
        /// Creates the specific OPC inner exception for the particular server subclass.
        /// </summary>
        /// <param name="serverDescriptor">
        /// Server descriptor.
        /// </param>
        /// <returns>
        /// The created inner exception.
        /// </returns>
        [NotNull]
        protected abstract Exception CreateInnerException([NotNull] ServerDescriptor serverDescriptor);

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="supportedTechnologies">
        /// Flags enumeration that represents OPC technologies the particular implementation supports or is licensed
        /// for.
        /// Flags enumeration that identifies OPC technologies the particular implementation supports or is licensed
        /// for.
        /// </param>
        [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
        protected FailingEasyDAClient(OpcTechnologies supportedTechnologies)
        {
            // Set before the handle manager is built, because the handle manager reads the
            // overridable HandleOffset. A subclass override therefore runs before the subclass
            // constructor body and must not depend on subclass fields.
            SupportedTechnologies = supportedTechnologies;
            // HandleOffset is a virtual call from the base constructor, so it must return a
            // constant and not a value that the subclass constructor sets.
            _handleManager = new HandleManager<Tuple<EasyDAItemSubscriptionArguments, FailingEasyDAClient>>(HandleOffset);
        }

        #region Implementation of IServiceProvider

        /// <summary>
        /// Gets the service object of the specified type.
        /// </summary>
        /// <returns>
        /// A service object of the specified <paramref name="serviceType"/>.
        /// </returns>
        /// <param name="serviceType">An object that specifies the type of service object to get. </param>
        [CanBeNull]
        object IServiceProvider.GetService([NotNull] Type serviceType)
        {
            // A null service type is rejected here, before any comparison.
            NoContract.RequiresNotNull(serviceType, "serviceType");

            // Only the client interface itself is served. Any other type gives null, so callers
            // must check the result.
            if (serviceType == typeof(IEasyDAClient))
                return this;

            return null;
        }

        #endregion // IServiceProvider

        #region IEasyDAClient Members

        /// <summary>
        /// For a particular subscription handle range instance, determines if the particular subscription handle
        /// is known (handled) by this component instance.
        /// </summary>
        /// <value>
        /// Handle ranges.
        /// </value>
        public IEnumerable<Int32Range> HandleRanges
        {
            // The range spans UInt32.MaxValue / 16, that is 268435455 handles, from the offset
            // upward. With the subclass offset of -1329594296, the upper bound is -1061158841, so
            // the range stays inside Int32 with no overflow. Composite clients can route a handle
            // to the component that owns it by checking these ranges.
            get { return new[] {Int32Range.Create(HandleOffset, HandleOffset + (int) (UInt32.MaxValue / 16))}; }
        }

        /// <summary>
        /// State that specifies which OPC technologies are supported or licensed for by this component instance.
        /// </summary>
        public OpcTechnologies SupportedTechnologies { get; private set; }

        /// <summary>
        /// Browses (enumerates) available OPC servers on the specified location.
        /// </summary>
        /// <param name="location">Location to be browsed. Currently, only an empty string or null is supported,
        /// signifying the local computer.</param>
        /// <param name="technologies">Requested OPC technologies.</param>
        public ServerElementCollection BrowseServers(string location, OpcTechnologies technologies)
        {
            // Browsing servers does not fail here. It reports no servers at all, so that
            // enumerating over several clients still works when this one cannot serve.
            return ServerElementCollection.Empty;
        }

        /// <summary>
        /// Browses (replies with the subtree) an OPC address space on the specified server, starting at the specified node.
        /// </summary>
        /// <param name="serverDescriptor">
        /// IDentifies the server.
        /// </param>
        /// <param name="parentNodeDescriptor">
        /// Descriptor of the parent node. If this parameter is null or empty, the root node is used.
        /// </param>
        /// <param name="browseParameters">
        /// Browse parameters.
        /// </param>
        /// <returns>
        /// The subtree of the address space - the node comprising the root of the sub-tree, and all its
        /// descendant nodes.
        /// </returns>
        public DANodeElementCollection BrowseNodes(ServerDescriptor serverDescriptor,
            DANodeDescriptor parentNodeDescriptor, DABrowseParameters browseParameters)
        {
            // Every operation that names a server throws one OpcException carrying the subclass
            // inner exception, so callers see the reason, such as a missing license.
            throw CreateOpcException(serverDescriptor);
        }

        /// <summary>
        /// Gets the native access paths for the specified item node.
        /// </summary>
        /// <param name="serverDescriptor">
        /// Server descriptor.
        /// </param>
        /// <param name="nodeDescriptor">
        /// Descriptor of the node whose access paths will be retrieved.
        /// </param>
        /// <returns>
        /// Access paths.
        /// </returns>
        public string[] BrowseAccessPaths(ServerDescriptor serverDescriptor, DANodeDescriptor nodeDescriptor)
        {
            throw CreateOpcException(serverDescriptor);
        }

        /// <summary>
        /// Gets the properties, if any, for the specified address space node.
        /// </summary>
        /// <param name="serverDescriptor">
        /// Server descriptor.
        /// </param>
        /// <param name="nodeDescriptor">
        /// Descriptor of the node whose properties will be retrieved.
        /// </param>
        /// <returns>
        /// An array of <see cref="DAPropertyElement"/> structures, each identifying and providing details
        /// for the respective property.
        /// </returns>
        public DAPropertyElementCollection BrowseProperties(ServerDescriptor serverDescriptor, DANodeDescriptor nodeDescriptor)
        {
            throw CreateOpcException(serverDescriptor);
        }

        /// <summary>
        /// Unsubscribes from all item change notifications.
        /// </summary>
        public void UnsubscribeAllItems()
        {
            // Taken so that freeing all handles cannot interleave with another thread working on
            // the same handle manager.
            lock (_serialize)
            {
                _handleManager.FreeAllHandles();
            }
        }

        /// <summary>
        /// Pulls for the next single item change notification.
        /// Note that item changes notifications are pulled in one by one, and no change notifications are lost.
        /// </summary>
        /// <param name="millisecondsTimeout">
        /// Timeout (in milliseconds). If no item change notification is available within the time-out period, this
        /// function raises <see cref="OpcTimeoutException"/>.
        /// </param>
        /// <returns>
        /// The pulled item change notification.
        /// </returns>
        public EasyDAItemChangedEventArgs PullItemChanged(int millisecondsTimeout)
        {
            // Pulling is not offered at all and gives NotSupportedException, not an OpcException
            // or a timeout.
            throw new NotSupportedException();
        }

        /// <summary>
        /// Pulls for the next multiple item change notification.
        /// Note that item changes notifications are pulled in one by one, and no change notifications are lost.
        /// </summary>
        /// <param name="millisecondsTimeout">
        /// Timeout (in milliseconds). If no item change notification is available within the time-out period, this
        /// function raises <see cref="OpcTimeoutException"/>.
        /// </param>
        ///  <returns>
        /// The pulled item change notifications.
        /// </returns>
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
        /// Raised for item change notifications.
        /// </summary>
        [field: NonSerialized]
        public event EasyDAItemChangedEventHandler ItemChanged;

        /// <summary>
        /// Creates OPC exception for the specified server.
        /// </summary>
        /// <param name="serverDescriptor">
        /// Server descriptor.
        /// </param>
        [NotNull]
        private OpcException CreateOpcException([NotNull] ServerDescriptor serverDescriptor)
        {
            // The server descriptor is passed into the OpcException and to the subclass, so it
            // must not be null.
            ContractUtils.RequiresNotNull(serverDescriptor, "serverDescriptor");
            ContractUtils.EnsuresNotNullResult<Exception>();

            // The operation type is None and there is no message, so the inner exception is the
            // only source of detail.
            return new OpcException(serverDescriptor, OpcOperationType.None, ErrorCode, null,
                CreateInnerException(serverDescriptor));
        }

        #endregion // IEasyDAClient Members

        #region Contract invariant

        /// <summary>
        /// Both fields are readonly and set when the object is built. These invariants state that
        /// they never become null.
        /// </summary>
        [ContractInvariantMethod]
        [UsedImplicitly]
        private void ObjectInvariant()
        {
            Contract.Invariant(!ReferenceEquals(_handleManager, null));
            Contract.Invariant(!ReferenceEquals(_serialize, null));
        }

        #endregion // Contract invariant
    }

    /// <summary>
    /// Contract class that lets Code Contracts attach preconditions to the abstract
    /// CreateInnerException. It is never instantiated.
    /// </summary>
    [ContractClassFor(typeof(FailingEasyDAClient))]
    internal abstract class FailingEasyDAClientContract : FailingEasyDAClient
    {
        protected FailingEasyDAClientContract()
            : base(OpcTechnologies.None)
        {
        }

        /// <summary>
        /// Every override must accept a non-null descriptor and return a non-null exception.
        /// </summary>
        protected override Exception CreateInnerException(ServerDescriptor serverDescriptor)
        {
            ContractUtils.RequiresNotNull(serverDescriptor, "serverDescriptor");
            ContractUtils.EnsuresNotNullResult<Exception>();

            // This body is never run. Only the contract calls above take effect.
            return default(Exception);
        }
    }
}
