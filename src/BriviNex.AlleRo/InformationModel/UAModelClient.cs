using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Runtime.InteropServices;
using JetBrains.Annotations;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Collections.Generic.Internal.Extensions;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Extensions.Internal;
using BriviNex.BaseLib.Licensing;
using BriviNex.BaseLib.LiveMapping;
using BriviNex.BaseLib.Testing;
using BriviNex.EasyOpc.UA.LiveMapping;
using BriviNex.EasyOpc.UA.LiveMapping.Extensions;
using BriviNex.EasyOpc.UA.OperationModel;

namespace BriviNex.EasyOpc.UA.InformationModel
{
    /// <summary>
    /// Allows client access to OPC Unified Architecture (OPC-UA) servers using
    /// the OPC-UA information model.
    /// </summary>
    /// <remarks>
    /// <note type="inheritinfo">
    /// This is a low-level class that is rarely used directly in OPC programming.
    /// Instead typically a higher-level component (not derived from this class) is used.
    /// </note>
    /// </remarks>
    [ComVisible(false)]
    [Description("Allows client access to OPC Unified Architecture (OPC-UA) servers using the OPC-UA information model.")]
    [Designable]
    [DisplayName("OPC-UA Model Client")]
    [Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [Tester("BriviNex.UnitTestLib.Testers.DefaultValueDataMemberTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [Tester("BriviNex.UnitTestLib.Testers.ShouldSerializeTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [TypeConverter(typeof(ExpandableObjectConverter))]
    public sealed class UAModelClient
    {
        /// <summary>
        /// The constructor.
        /// </summary>
        public UAModelClient()
            : this(null, DefaultClient)
        {
        }

        /// <summary>
        /// The constructor.
        /// </summary>
        /// <param name="readOnlyModelProvider">Read-only model provider.</param>
        public UAModelClient([NotNull] IUAReadOnlyModelProvider readOnlyModelProvider)
            : this(new UAModel(readOnlyModelProvider.PassThroughNonNull(nameof(readOnlyModelProvider))), DefaultClient)
        {
        }

        /// <summary>
        /// The default client.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [NotNull]
        private static EasyUAClientCore DefaultClient
        {
            // Every read returns the same EasyUAClientCore, so parameterless and model-provider
            // constructor calls share one client instead of each making its own.
            get { return LazyDefaultClient.Value; }
        }

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [NotNull]
        private static readonly Lazy<EasyUAClientCore> LazyDefaultClient =
            new Lazy<EasyUAClientCore>(() => new EasyUAClientCore());

        /// <summary>
        /// Creates an instance of this class, using the OPC-UA model information
        /// that is read directly from the server.
        /// </summary>
        [NotNull]
        public static UAModelClient CreateWithServerModel()
        {
            // ReSharper disable once NotDisposedResource
            return new UAModelClient(new UAClientReadOnlyModelProvider());
        }

        [NotNull]
        private static object CreateNode([NotNull] Type nodeType)
        {
            return Activator.CreateInstance(nodeType);
        }

        [NotNull]
        private static UANodeArguments GetNodeArguments([NotNull] UAModelNodeDescriptor modelNodeDescriptor)
        {
            var result = new UANodeArguments(modelNodeDescriptor.EndpointDescriptor,
                modelNodeDescriptor.NodeDescriptor);
            return result;
        }

        [Description("The client object that is used for OPC operations.")]
        [DisplayName("Client")]
        [NotNull]
        public IEasyUAClient Client { get; }

        [CanBeNull]
        [DefaultValue(null)]
        [Description("The OPC-UA information model. A null reference for no model.")]
        [DisplayName("Model")]
        public UAModel Model { get; private set; }

        /// <summary>
        /// The constructor.
        /// </summary>
        /// <param name="model">Model</param>
        /// <param name="client">Client</param>
        public UAModelClient([CanBeNull] UAModel model, [NotNull] IEasyUAClient client)
        {
            client.RequiresNotNull(nameof(client));

            Client = client;
            Model = model;
            // Declared outside the try so the catch can dispose a mapper that was built but not
            // yet assigned to Mapper.
            UAClientMapper? mapper = null;
            try
            {
                // The mapper gets this instance's deferred-map callback, so nodes reached while
                // mapping are created and cached here rather than on their own.
                mapper = new UAClientMapper(Client)
                {
                    DeferredMapNodeFunction = MapperDeferredMapNode
                };
                // Subscribed before Mapper is assigned; if anything before this point throws, the
                // half-built mapper is disposed and the exception passed on unchanged.
                mapper.UpdateFailure += MapperOnUpdateFailure;
                Mapper = mapper;
            }
            catch (Exception)
            {
                mapper?.Dispose();
                throw;
            }
        }

        /// <summary>
        /// The mapping context dictionary.
        /// </summary>
        /// <value>
        /// Dictionary which contains node descriptors as keys, and <see cref="UAMappingContext"/> instances as values.
        /// </value>
        [NotNull]
        [ElementsNotNull]
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private readonly Dictionary<UANodeArguments, UAMappingContext> _mappingContextDictionary = new();

        /// <summary>
        /// The node dictionary.
        /// </summary>
        /// <value>
        /// Dictionary which contains node descriptors as keys, and node instances (mapped objects) as values.
        /// </value>
        [NotNull]
        [ElementsNotNull]
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private readonly Dictionary<UANodeArguments, object> _nodeDictionary = new();

        /// <summary>
        /// Synchronizes access to the mapping context dictionary.
        /// </summary>
        [NotNull]
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private readonly object _serializeMappingContexts = new();

        /// <summary>
        /// Synchronizes access to the node dictionary.
        /// </summary>
        [NotNull]
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private readonly object _serializeNodes = new();

        /// <summary>
        /// Adds a node instance to the client.
        /// </summary>
        /// <param name="modelNodeDescriptor">Node descriptor.</param>
        /// <param name="node">Node instance (mapped object).</param>
        /// <exception cref="ArgumentNullException">Parameter
        /// <paramref name="modelNodeDescriptor"/> is <c>null</c>.</exception>
        /// <exception cref="ArgumentNullException">Parameter
        /// <paramref name="node"/> is <c>null</c>.</exception>
        /// <exception cref="UAModelClientException"><para>Cannot add node, it was already added previously. </para></exception>
        public void AddNode([NotNull] UAModelNodeDescriptor modelNodeDescriptor, [NotNull] object node)
        {
            modelNodeDescriptor.RequiresNotNull(nameof(modelNodeDescriptor));
            node.RequiresNotNull(nameof(node));

            var nodeArguments = GetNodeArguments(modelNodeDescriptor);

            lock (_serializeNodes)
            {
                // Duplicates are checked on the endpoint-and-node key only, so adding a different
                // object for a descriptor that GetNode has already mapped also throws.
                if (_nodeDictionary.ContainsKey(nodeArguments))
                    throw new UAModelClientException(Resource1.UAModelClient_AddNode_Duplicate).SetErrorId("BriviNex.{55BF3D6B}");
                // The added node is not passed to the mapper here; from now on GetNode returns it
                // without mapping it.
                _nodeDictionary.AddNew(nodeArguments, node);
            }
        }

        /// <summary>
        /// Returns a node instance with the specified descriptor.
        /// Such a node is usually created previously and added to the client by <see cref="AddNode"/> method.
        /// </summary>
        /// <param name="modelNodeDescriptor">Node descriptor.</param>
        /// <returns>The node instance (mapped object) that was created with the specified descriptor.</returns>
        [NotNull]
        public object GetNode([NotNull] UAModelNodeDescriptor modelNodeDescriptor)
        {
            modelNodeDescriptor.RequiresNotNull(nameof(modelNodeDescriptor));
            // The one-argument overload needs a Model, because typeof(object) is useful only when
            // Model supplies the real node type in MakeNode.
            Model.RequiresStateNotNull(Resource1.UAModelClient_GetNode_NullModel);

            // With a Model present, typeof(object) is always replaced inside MakeNode; it only
            // fills the required argument.
            return GetNode(modelNodeDescriptor, typeof(object));
        }

        /// <summary>
        /// Maps a new node instance with the specified descriptor and type.
        /// </summary>
        /// <param name="modelNodeDescriptor">Node descriptor.</param>
        /// <param name="nodeType">Node type.</param>
        /// <returns>The newly created node instance (mapped object) of the specified type.</returns>
        [NotNull]
        public object GetNode([NotNull] UAModelNodeDescriptor modelNodeDescriptor, [NotNull] Type nodeType)
        {
            modelNodeDescriptor.RequiresNotNull(nameof(modelNodeDescriptor));
            nodeType.RequiresNotNull(nameof(nodeType));

            var nodeArguments = GetNodeArguments(modelNodeDescriptor);
            object? result;

            // We need to lock this, whole body, to make sure that the node
            // and the mapping context come into existence pairwise.
            // ReSharper disable once InconsistentlySynchronizedField
            lock (_serializeNodes)
            {
                // A cached node is returned as it is, whatever nodeType is asked for, so the type
                // passed on a later call has no effect once a descriptor has been mapped or added.
                if (_nodeDictionary.TryGetValue(nodeArguments, out result))
                {
                    // The node already exists, return it.
                    return result!;
                }

                // Built while _serializeNodes is held, so the event handlers of
                // ResolveNodeParameters and the mapper's own callbacks run under this lock. A
                // deferred map goes back through MapperDeferredMapNode into this same method on
                // the same thread, which works only because C# locks are re-entrant.
                result = MapNode(modelNodeDescriptor, nodeType);

                // Stored only after MapNode returns, so a failing MakeNode, ResolveNodeParameters
                // handler or Map call leaves no entry behind, and a later call for the same
                // descriptor tries again from scratch.
                _nodeDictionary.AddNew(nodeArguments, result);
            }

            // ReSharper disable once AssignNullToNotNullAttribute
            return result;
        }

        /// <summary>
        /// Maps a new node instance with the specified descriptor and type.
        /// </summary>
        /// <param name="modelNodeDescriptor">Node descriptor.</param>
        /// <returns>The newly created node instance (mapped object).</returns>
        [NotNull]
        public TNode GetNode<TNode>([NotNull] UAModelNodeDescriptor modelNodeDescriptor) where TNode : class
        {
            modelNodeDescriptor.RequiresNotNull(nameof(modelNodeDescriptor));

            // The cast throws InvalidCastException when an earlier call cached a node of a
            // different type for this descriptor, or when Model returns a type that is not TNode.
            return (TNode) GetNode(modelNodeDescriptor, typeof(TNode));
        }

        /// <summary>
        /// Updates the UA attributes of a node from the respective node in the OPC UA server.
        /// </summary>
        /// <param name="node">Node instance.</param>
        /// <exception cref="ArgumentNullException">Parameter
        /// <paramref name="node"/> is <c>null</c>.</exception>
        [Throws(typeof(ArgumentNullException))]
        [Throws(typeof(LicensingException))]
        public void ReadNode([NotNull] object node)
        {
            node.RequiresNotNull(nameof(node));

            // The false passed to the mapper is the same in every public read, subscribe and write
            // call here.
            Mapper.ReadTarget(node, false);
        }

        /// <summary>
        /// Updates the UA attributes of a node from the respective node in the OPC UA server.
        /// </summary>
        /// <param name="node">Node instance.</param>
        /// <param name="modellingTag">Modelling tag that needs to be present in order to update a property.</param>
        /// <exception cref="ArgumentException"><paramref name="modellingTag"/> is <c>null</c> or an empty string.</exception>
        /// <exception cref="ArgumentNullException">Parameter
        /// <paramref name="node"/> is <c>null</c>.</exception>
        [Throws(typeof(ArgumentException))]
        [Throws(typeof(ArgumentNullException))]
        [Throws(typeof(LicensingException))]
        public void ReadNode([NotNull] object node, [NotNull] string modellingTag)
        {
            node.RequiresNotNull(nameof(node));
            (!string.IsNullOrEmpty(modellingTag)).Requires("The modelling tag must not be null or an empty string.");

            Mapper.ReadTarget(node, modellingTag, false);
        }

        /// <summary>
        /// Updates the UA attributes of a node from the respective node in the OPC UA server.
        /// </summary>
        /// <param name="node">Node instance.</param>
        /// <param name="modellingTagsPredicate">Predicate over some modelling tag list that needs to be used
        /// in order to update a property.</param>
        /// <exception cref="ArgumentNullException">Parameter
        /// <paramref name="node"/> is <c>null</c>.</exception>
        /// <exception cref="ArgumentNullException">Parameter
        /// <paramref name="modellingTagsPredicate"/> is <c>null</c>.</exception>
        [Throws(typeof(ArgumentNullException))]
        [Throws(typeof(LicensingException))]
        public void ReadNode([NotNull] object node, [NotNull] Predicate<IEnumerable<string>> modellingTagsPredicate)
        {
            node.RequiresNotNull(nameof(node));
            modellingTagsPredicate.RequiresNotNull(nameof(modellingTagsPredicate));

            Mapper.ReadTarget(node, modellingTagsPredicate, false);
        }

        /// <summary>
        /// Subscribes or unsubscribes an object to/from UA items on the server.
        /// </summary>
        /// <param name="active">If <c>true</c>, subscribes to UA items, else unsubscribes.</param>
        /// <param name="node">Node instance.</param>
        /// <exception cref="ArgumentNullException">Parameter
        /// <paramref name="node"/> is <c>null</c>.</exception>
        [Throws(typeof(ArgumentNullException))]
        [Throws(typeof(LicensingException))]
        public void SubscribeNode(bool active, [NotNull] object node)
        {
            node.RequiresNotNull(nameof(node));

            Mapper.SubscribeTarget(active, node, false);
        }

        /// <summary>
        /// Subscribes or unsubscribes an object to/from UA items at the server.
        /// </summary>
        /// <param name="active">If <c>true</c>, subscribes to UA items, else unsubscribes.</param>
        /// <param name="node">Node instance.</param>
        /// <param name="modellingTag">Modelling tag that needs to be present in order to update a property.</param>
        /// <exception cref="ArgumentException"><paramref name="modellingTag"/> is <c>null</c> or an empty string.</exception>
        /// <exception cref="ArgumentNullException">Parameter
        /// <paramref name="node"/> is <c>null</c>.</exception>
        [Throws(typeof(ArgumentException))]
        [Throws(typeof(ArgumentNullException))]
        [Throws(typeof(LicensingException))]
        public void SubscribeNode(bool active, [NotNull] object node, [NotNull] string modellingTag)
        {
            node.RequiresNotNull(nameof(node));
            (!string.IsNullOrEmpty(modellingTag)).Requires("The modelling tag must not be null or an empty string.");

            Mapper.SubscribeTarget(active, node, modellingTag, false);
        }

        /// <summary>
        /// Subscribes or unsubscribes an object to/from UA items at the server.
        /// </summary>
        /// <param name="active">If <c>true</c>, subscribes to UA items, else unsubscribes.</param>
        /// <param name="node">Node instance.</param>
        /// <param name="modellingTagsPredicate">Predicate over some modelling tag list that needs to be used
        /// in order to update a property.</param>
        /// <exception cref="ArgumentNullException">Parameter
        /// <paramref name="node"/> is <c>null</c>.</exception>
        /// <exception cref="ArgumentNullException">Parameter
        /// <paramref name="modellingTagsPredicate"/> is <c>null</c>.</exception>
        [Throws(typeof(ArgumentNullException))]
        [Throws(typeof(LicensingException))]
        public void SubscribeNode(bool active, [NotNull] object node,
            [NotNull] Predicate<IEnumerable<string>> modellingTagsPredicate)
        {
            node.RequiresNotNull(nameof(node));
            modellingTagsPredicate.RequiresNotNull(nameof(modellingTagsPredicate));

            // The predicate receives a property's modelling tags and decides whether that property
            // takes part.
            Mapper.SubscribeTarget(active, node, modellingTagsPredicate, false);
        }

        /// <summary>
        /// Updates the UA attributes of the node in the OPC UA server.
        /// </summary>
        /// <param name="node">Node instance.</param>
        /// <exception cref="ArgumentNullException">Parameter
        /// <paramref name="node"/> is <c>null</c>.</exception>
        [Throws(typeof(ArgumentNullException))]
        [Throws(typeof(LicensingException))]
        public void WriteNode([NotNull] object node)
        {
            node.RequiresNotNull(nameof(node));

            Mapper.WriteTarget(node, false);
        }

        /// <summary>
        /// Updates the UA attributes of the node in the OPC UA server.
        /// </summary>
        /// <param name="node">Node instance.</param>
        /// <param name="modellingTag">Modelling tag that needs to be present in order to update a property.</param>
        /// <exception cref="ArgumentException"><paramref name="modellingTag"/> is <c>null</c> or an empty string.</exception>
        /// <exception cref="ArgumentNullException">Parameter
        /// <paramref name="node"/> is <c>null</c>.</exception>
        [Throws(typeof(ArgumentException))]
        [Throws(typeof(ArgumentNullException))]
        [Throws(typeof(LicensingException))]
        public void WriteNode([NotNull] object node, [NotNull] string modellingTag)
        {
            node.RequiresNotNull(nameof(node));
            (!string.IsNullOrEmpty(modellingTag)).Requires("The modelling tag must not be null or an empty string.");

            Mapper.WriteTarget(node, modellingTag, false);
        }

        /// <summary>
        /// Updates the UA attributes of the node in the OPC UA server.
        /// </summary>
        /// <param name="node">Node instance.</param>
        /// <param name="modellingTagsPredicate">Predicate over some modelling tag list that needs to be used
        /// in order to update a property.</param>
        /// <exception cref="ArgumentNullException">Parameter
        /// <paramref name="node"/> is <c>null</c>.</exception>
        /// <exception cref="ArgumentNullException">Parameter
        /// <paramref name="modellingTagsPredicate"/> is <c>null</c>.</exception>
        [Throws(typeof(ArgumentNullException))]
        [Throws(typeof(LicensingException))]
        public void WriteNode([NotNull] object node, [NotNull] Predicate<IEnumerable<string>> modellingTagsPredicate)
        {
            node.RequiresNotNull(nameof(node));
            modellingTagsPredicate.RequiresNotNull(nameof(modellingTagsPredicate));

            Mapper.WriteTarget(node, modellingTagsPredicate, false);
        }

        #region Private Fields / Properties

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [NotNull]
        private UAClientMapper Mapper { get; }

        #endregion

        #region Private Methods

        /// <summary>
        /// Asserts that the provided <see cref="UAMappingContext"/> instance is same as the instance stored
        /// in the internal dictionary for the provided descriptor.
        /// </summary>
        /// <param name="modelNodeDescriptor">Model node descriptor.</param>
        /// <param name="mappingContext">Mapping context instance.</param>
        /// <exception cref="UAModelClientException">The provided <see cref="UAMappingContext"/> instance
        /// is different than the internally stored one.</exception>
        /// <remarks>
        /// If there is no mapping context stored internally, the method does not check anything (and an exception is not thrown).
        /// In such case the passed mapping context gets stored internally.
        /// </remarks>
        private void AssertMappingContext([NotNull] UAModelNodeDescriptor modelNodeDescriptor,
            [NotNull] UAMappingContext mappingContext)
        {
            var nodeArguments = new UANodeArguments(modelNodeDescriptor.EndpointDescriptor,
                modelNodeDescriptor.NodeDescriptor);

            lock (_serializeMappingContexts)
            {
                // When a context is already stored, the rule is reference identity: an equal but
                // separate UAMappingContext instance still throws.
                if (_mappingContextDictionary.TryGetValue(nodeArguments, out var value))
                {
                    if (value != mappingContext)
                        throw new UAModelClientException(Resource1.UAModelClient_AssertMappingContext_Failure).
                            SetErrorId("BriviNex.{AD045A64}");
                    return;
                }
                // When no context is stored yet, the one passed in becomes the stored one, so
                // later GetMappingContext calls for this key return it instead of making a new
                // one.
                _mappingContextDictionary.AddNew(nodeArguments, mappingContext);
            }
        }

        /// <summary>
        /// Returns an instance of <see cref="UAMappingContext"/> class for the specified descriptor.
        /// </summary>
        /// <param name="modelNodeDescriptor">Model node descriptor</param>
        /// <returns>An instance of <see cref="UAMappingContext"/> class.</returns>
        [NotNull]
        private UAMappingContext GetMappingContext([NotNull] UAModelNodeDescriptor modelNodeDescriptor)
        {
            // Built from the whole descriptor, while the other places build the key from its
            // endpoint and node descriptors; both forms must give equal keys for the cache to stay
            // consistent.
            var nodeArguments = new UANodeArguments(modelNodeDescriptor);

            UAMappingContext? result;
            lock (_serializeMappingContexts)
            {
                if (_mappingContextDictionary.TryGetValue(nodeArguments, out result))
                {
                    // The mapping exists, return it.
                    return result!;
                }

                // Built under _serializeMappingContexts, so ResolveNodeParameters handlers also
                // run under that lock, and at most one context is made per key at a time.
                result = MakeMappingContext(modelNodeDescriptor);

                // From here on every node mapped for this endpoint and node shares this context,
                // along with the read, monitoring and subscription parameters resolved once for
                // it.
                _mappingContextDictionary.AddNew(nodeArguments, result);
            }

            // ReSharper disable once AssignNullToNotNullAttribute
            return result;
        }

        /// <summary>
        /// Makes a new instance of <see cref="UAMappingContext"/> class, with additions, e.g. endpoint description and node description.
        /// </summary>
        /// <param name="modelNodeDescriptor">Model node descriptor.</param>
        /// <returns>An instance of <see cref="UAMappingContext"/> class.</returns>
        [NotNull]
        private UAMappingContext MakeMappingContext([NotNull] UAModelNodeDescriptor modelNodeDescriptor)
        {
            var resolveNodeParametersEventArgs = new UAResolveNodeParametersEventArgs(
                modelNodeDescriptor.EndpointDescriptor, modelNodeDescriptor.NodeDescriptor);
            // Handlers fill in or change the parameter properties on the event args; the values
            // are read only after the event returns. With no handler attached, the event args' own
            // values are passed on as they are.
            RaiseResolveNodeParameters(resolveNodeParametersEventArgs);
            // ReSharper disable once AssignNullToNotNullAttribute
            var result = new UAMappingContext
            {
                EndpointDescriptor = modelNodeDescriptor.EndpointDescriptor,
                NodeDescriptor = modelNodeDescriptor.NodeDescriptor,
                ReadParameters = resolveNodeParametersEventArgs.ReadParameters,
                MonitoringParameters = resolveNodeParametersEventArgs.MonitoringParameters,
                SubscriptionParameters = resolveNodeParametersEventArgs.SubscriptionParameters
            };
            return result;
        }

        /// <summary>
        /// Makes new node instance with the specified descriptor and type.
        /// </summary>
        /// <param name="modelNodeDescriptor">Node descriptor.</param>
        /// <param name="nodeType">Node type</param>
        /// <returns></returns>
        /// <remarks>
        /// <para>When the <see cref="Model"/> is defined, the node type is taken from the model instead.</para>
        /// </remarks>
        [NotNull]
        private object MakeNode([NotNull] UAModelNodeDescriptor modelNodeDescriptor, [NotNull] Type nodeType)
        {
            // A non-null Model decides the type, so the nodeType from the caller, or the type
            // suggested by the mapper, is ignored in that case.
            if (Model != null)
                nodeType = Model.GetNodeType(modelNodeDescriptor);
            // Activator.CreateInstance needs a public parameterless constructor on the type;
            // without one it throws, and the exception reaches the GetNode caller.
            return CreateNode(nodeType);
        }

        /// <summary>
        /// Maps a new node instance with the specified descriptor and type.
        /// </summary>
        [NotNull]
        private object MapNode([NotNull] UAModelNodeDescriptor modelNodeDescriptor, [NotNull] Type nodeType)
        {
            // The node is made before its mapping context is looked up, so a failing type lookup
            // or constructor never stores a mapping context.
            var node = MakeNode(modelNodeDescriptor, nodeType);

            var mappingContext = GetMappingContext(modelNodeDescriptor);

            // Binds the new node to the shared mapping context; nested members the mapper defers
            // come back through MapperDeferredMapNode.
            Mapper.Map(node, mappingContext);
            return node;
        }

        /// <summary>
        /// Node creation callback.
        /// </summary>
        /// <param name="mappingContext">Context that was provided to the mapper.</param>
        /// <param name="nodeType">Recommendation of the node type.</param>
        /// <returns></returns>
        [NotNull]
        private object MapperDeferredMapNode([NotNull] UAMappingContext mappingContext, [NotNull] Type nodeType)
        {
            // Rebuilds the key from the context's endpoint and node descriptors, so the callback
            // reaches the same dictionary entries as a direct GetNode call with those two
            // descriptors.
            var modelNodeDescriptor = new UAModelNodeDescriptor(mappingContext.EndpointDescriptor,
                mappingContext.NodeDescriptor);

            // Runs before GetNode so that a mapping context from the mapper that differs from the
            // stored one throws before any node is made or cached for this descriptor.
            AssertMappingContext(modelNodeDescriptor, mappingContext);

            var result = GetNode(modelNodeDescriptor, nodeType);

            return result;
        }

        private void MapperOnUpdateFailure([NotNull] object sender,
            [NotNull] MappingUpdateFailureEventArgs mappingUpdateFailureEventArgs)
        {
            // This cast assumes every failure reported by this mapper comes from a
            // UAClientDataMappingSource; any other source type would throw InvalidCastException
            // inside the event handler.
            var sourceAdapter = (UAClientDataMappingSource) mappingUpdateFailureEventArgs.MappingSource;
            var modelAccessFailureEventArgs = new UAModelAccessFailureEventArgs(
                mappingUpdateFailureEventArgs.Exception, sourceAdapter.EndpointDescriptor, sourceAdapter.NodeDescriptor,
                sourceAdapter.AttributeId);

            // The mapper's update failure is passed on with the exception, endpoint, node and
            // attribute it concerns, so subscribers can tell which attribute failed.
            RaiseModelAccessFailure(modelAccessFailureEventArgs);
        }

        #endregion

        #region Debugging And Testing Support

        /// <summary>
        /// Object invariant.
        /// </summary>
        [UsedImplicitly]
        private void ObjectInvariant()
        {
        }

        #endregion

        #region Events

        /// <summary>
        /// Raised whenever the model cannot be accessed (getting or setting a value).
        /// </summary>
        [Description("Raised whenever the model cannot be accessed (getting or setting a value).")]
        [field: NonSerialized]
        [DisplayName("Model Access Failure")]
        public event EventHandler<UAModelAccessFailureEventArgs>? ModelAccessFailure;

        private void RaiseModelAccessFailure([NotNull] UAModelAccessFailureEventArgs modelAccessFailureEventArgs)
        {
            ModelAccessFailure?.Invoke(this, modelAccessFailureEventArgs);
        }

        /// <summary>
        /// Raised to resolve the monitoring, read and subscription parameters for the node.
        /// </summary>
        [Description("Raised to resolve the monitoring, read and subscription parameters for the node.")]
        [field: NonSerialized]
        [DisplayName("Resolve Node Parameters")]
        public event EventHandler<UAResolveNodeParametersEventArgs>? ResolveNodeParameters;

        private void RaiseResolveNodeParameters([NotNull] UAResolveNodeParametersEventArgs resolveNodeParametersEventArgs)
        {
            ResolveNodeParameters?.Invoke(this, resolveNodeParametersEventArgs);
        }

        #endregion

        #region Implementation

        private bool ShouldSerializeClient()
        {
            // Relies on Equals of the client type; DefaultClient is the same shared instance on
            // every call, so the result depends on how that type defines equality.
            return !Client.Equals(DefaultClient);
        }

        #endregion Implementation
    }
}
