using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Diagnostics.Contracts;
using System.Runtime.InteropServices;
using JetBrains.Annotations;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Diagnostics.Contracts;
using BriviNex.BaseLib.Licensing;
using BriviNex.BaseLib.LiveMapping;
using BriviNex.BaseLib.Testing;
using BriviNex.EasyOpc.UA.LiveMapping;
using BriviNex.EasyOpc.UA.OperationModel;

namespace BriviNex.EasyOpc.UA.Modelling
{
////////////////////////////////////////////////////////////////////////////////////////////////////
/// <summary>
/// Reading, writing and monitoring model nodes using an OPC-UA model client.
/// </summary>
////////////////////////////////////////////////////////////////////////////////////////////////////

[ComVisible(false)]
[DesignableAttribute]
[TesterAttribute("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
[TesterAttribute("BriviNex.UnitTestLib.Testers.DefaultValueDataMemberTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
[TesterAttribute("BriviNex.UnitTestLib.Testers.ShouldSerializeTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
[TypeConverter(typeof(ExpandableObjectConverter))]
[SuppressMessage("ReSharper", "AutoPropertyCanBeMadeGetOnly.Local")]
public sealed class UAModelClient
{
    #region Construction

    ////////////////////////////////////////////////////////////////////////////////////////////////////
    /// <summary>
    /// Initializes a new instance of the <see cref="UAModelClient"/> class.
    /// </summary>
    ////////////////////////////////////////////////////////////////////////////////////////////////////

    [SuppressMessage("Microsoft.Reliability", "CA2000:Dispose objects before losing scope")]
    public UAModelClient()
      : this(null, new EasyUAClient())
    {
    }


    ////////////////////////////////////////////////////////////////////////////////////////////////////
    /// <summary>
    /// Initializes a new instance of the <see cref="UAModelClient"/> class, with a model provider.
    /// </summary>
    /// <param name="modelProvider">Model provider.</param>
    /// <exception cref="ArgumentNullException">
    /// <paramref name="modelProvider"/> is <b>null</b>.
    /// </exception>
    ////////////////////////////////////////////////////////////////////////////////////////////////////

    [SuppressMessage("Microsoft.Reliability", "CA2000:Dispose objects before losing scope")]
    public UAModelClient([NotNull] IUAModelProvider modelProvider)
      : this(new UAModel(modelProvider), DefaultClient)
    {
        // The chained constructor runs before this body, so modelProvider is passed to the UAModel
        // constructor before this null check is reached.
        ContractUtils.RequiresNotNull(modelProvider, "modelProvider");

    }


    ////////////////////////////////////////////////////////////////////////////////////////////////////
    /// <summary>
    /// Initializes a new instance of the <see cref="UAModelClient"/> class, with a model and a client object.
    /// </summary>
    /// <param name="model">OPC-UA information model. A null reference for no model.</param>
    /// <param name="client">Client object that is used for OPC operations.</param>
    /// <exception cref="ArgumentNullException">
    /// <paramref name="client"/> is <b>null</b>.
    /// </exception>
    ////////////////////////////////////////////////////////////////////////////////////////////////////

    public UAModelClient([CanBeNull] UAModel model, [NotNull] EasyUAClient client)
    {
        // Only client is checked here. The model may be null, which means there is no model.
        ContractUtils.RequiresNotNull(client, "client");
    }

    #endregion


    #region Public Properties

    ////////////////////////////////////////////////////////////////////////////////////////////////////
    /// <summary>
    /// Gets or sets the client object that is used for OPC operations.
    /// </summary>
    ////////////////////////////////////////////////////////////////////////////////////////////////////

    [Description("The client object that is used for OPC operations.")]
    [NotNull]
    public EasyUAClient Client { get; private set; }


    ////////////////////////////////////////////////////////////////////////////////////////////////////
    /// <summary>
    /// Gets or sets the OPC-UA information model.
    /// </summary>
    ////////////////////////////////////////////////////////////////////////////////////////////////////

    [Description("The OPC-UA information model. A null reference for no model.")]
    [DefaultValue(null)]
    [CanBeNull]
    public UAModel Model { get; private set; }


    #endregion


    #region Private Properties

    ////////////////////////////////////////////////////////////////////////////////////////////////////
    /// <summary>
    /// Dictionary (lookup table) of mapping contexts for node descriptors (within configured client endpoints).
    /// </summary>
    ////////////////////////////////////////////////////////////////////////////////////////////////////

    [NotNull]
    private readonly Dictionary<UANodeArguments, UAMappingContext> _mappingContextDictionary =
        new Dictionary<UANodeArguments, UAMappingContext>();


    ////////////////////////////////////////////////////////////////////////////////////////////////////
    /// <summary>
    /// Dictionary (lookup table) of mapped nodes resolved by their node arguments.
    /// </summary>
    ////////////////////////////////////////////////////////////////////////////////////////////////////

    [NotNull]
    private readonly Dictionary<UANodeArguments, Object> _nodeDictionary = new Dictionary<UANodeArguments, Object>();


    ////////////////////////////////////////////////////////////////////////////////////////////////////
    /// <summary>
    /// Gets a default client object.
    /// </summary>
    ////////////////////////////////////////////////////////////////////////////////////////////////////

    [NotNull]
    [SuppressMessage("Microsoft.Reliability", "CA2000:Dispose objects before losing scope")]
    private static EasyUAClient DefaultClient
    {
        get
        {
            // Callers such as ShouldSerializeClient and the model-provider constructor rely on
            // this getter never returning null.
            ContractUtils.EnsuresNotNullResult<EasyUAClient>();

            return null;
        }
    }

    ////////////////////////////////////////////////////////////////////////////////////////////////////
    /// <summary>
    /// Gets an object that allows exclusive access to mapping contexts.
    /// </summary>
    ////////////////////////////////////////////////////////////////////////////////////////////////////

    [NotNull]
    private readonly object _serializeMappingContexts = new object();


    ////////////////////////////////////////////////////////////////////////////////////////////////////
    /// <summary>
    /// Gets an object that allows exclusive access to nodes.
    /// </summary>
    ////////////////////////////////////////////////////////////////////////////////////////////////////

    [NotNull]
    private readonly object _serializeNodes = new object();


    ////////////////////////////////////////////////////////////////////////////////////////////////////
    /// <summary>
    /// Gets or sets an OPC-UA client mapper.
    /// </summary>
    ////////////////////////////////////////////////////////////////////////////////////////////////////

    [NotNull]
    private UAClientMapper Mapper { get; set; }


    #endregion


    #region Invariants

    ////////////////////////////////////////////////////////////////////////////////////////////////////
    /// <summary>
    /// Object invariant.
    /// </summary>
    ////////////////////////////////////////////////////////////////////////////////////////////////////

    [ContractInvariantMethod]
    [UsedImplicitly]
    private void ObjectInvariant()
    {
        // The two dictionaries and the two lock objects are readonly and set where they are
        // declared, so these four conditions hold from construction onward.
        Contract.Invariant(_mappingContextDictionary != null);
        Contract.Invariant(_nodeDictionary != null);
        Contract.Invariant(_serializeMappingContexts != null);
        Contract.Invariant(_serializeNodes != null);
        // Every constructor must assign Client to a non-null value, because the invariant requires
        // it after each public method returns.
        Contract.Invariant(Client != null);
        // Mapper has no initializer, so a constructor must assign it for this invariant to hold.
        Contract.Invariant(Mapper != null);
    }

    #endregion


    #region Public Events

    ////////////////////////////////////////////////////////////////////////////////////////////////////
    /// <summary>
    /// Occurs whenever the model cannot be accessed (getting or setting a value).
    /// </summary>
    ////////////////////////////////////////////////////////////////////////////////////////////////////

    [field: NonSerialized]
    [Description("Raised whenever the model cannot be accessed (getting or setting a value).")]
    public event EventHandler<UAModelAccessFailureEventArgs> ModelAccessFailure;


    ////////////////////////////////////////////////////////////////////////////////////////////////////
    /// <summary>
    /// Raises the <see cref="ModelAccessFailure"/> event.
    /// </summary>
    ////////////////////////////////////////////////////////////////////////////////////////////////////

    private void RaiseModelAccessFailure(
        [NotNull] UAModelAccessFailureEventArgs modelAccessFailureEventArgs)
    {
        // Event arguments must be supplied, because handlers receive them as given.
        ContractUtils.RequiresNotNull(modelAccessFailureEventArgs, "modelAccessFailureEventArgs");
    }


    ////////////////////////////////////////////////////////////////////////////////////////////////////
    /// <summary>
    /// Occurs to resolve the monitoring, read and subscription parameters for the node.
    /// </summary>
    ////////////////////////////////////////////////////////////////////////////////////////////////////

    [field: NonSerialized]
    [Description("Raised to to resolve the monitoring, read and subscription parameters for the node.")]
    public event EventHandler<UAResolveNodeParametersEventArgs> ResolveNodeParameters;


    ////////////////////////////////////////////////////////////////////////////////////////////////////
    /// <summary>
    /// Raises the <see cref="ResolveNodeParameters"/> event.
    /// </summary>
    ////////////////////////////////////////////////////////////////////////////////////////////////////

    private void RaiseResolveNodeParameters(
        [NotNull] UAResolveNodeParametersEventArgs resolveNodeParametersEventArgs)
    {
        // Handlers of ResolveNodeParameters read their parameters from these arguments, so they
        // must not be null.
        ContractUtils.RequiresNotNull(resolveNodeParametersEventArgs, "resolveNodeParametersEventArgs");
    }


    #endregion


    #region Public Methods

    ////////////////////////////////////////////////////////////////////////////////////////////////////
    /// <summary>
    /// Creates a <see cref="UAModelClient"/> instance with a server model.
    /// </summary>
    /// <returns>
    /// The created model client.
    /// </returns>
    ////////////////////////////////////////////////////////////////////////////////////////////////////

    [NotNull]
    public static UAModelClient CreateWithServerModel()
    {
        // The factory promises a non-null client.
        ContractUtils.EnsuresNotNullResult<UAModelClient>();

        return null;
    }


    /// <summary>
    /// The created object must not be null for any nodeType accepted here.
    /// </summary>
    [NotNull]
    private static object CreateNode([NotNull] Type nodeType)
    {
        // Contract
        ContractUtils.RequiresNotNull(nodeType, "nodeType");
        // The caller may use the result without a null check.
        ContractUtils.EnsuresNotNullResult<object>();

        return null;
    }


    ////////////////////////////////////////////////////////////////////////////////////////////////////
    /// <summary>
    /// Constructs node arguments for a given descriptor pair.
    /// </summary>
    /// <param name="endpointDescriptor">Endpoint descriptor.</param>
    /// <param name="nodeDescriptor">Node descriptor.</param>
    /// <returns>Node arguments.</returns>
    ////////////////////////////////////////////////////////////////////////////////////////////////////

    [NotNull]
    private static UANodeArguments GetNodeArguments(
        [NotNull] UAEndpointDescriptor endpointDescriptor, [NotNull] UANodeDescriptor nodeDescriptor)
    {
        // Contract
        ContractUtils.RequiresNotNull(endpointDescriptor, "endpointDescriptor");
        ContractUtils.RequiresNotNull(nodeDescriptor, "nodeDescriptor");
        // The postcondition promises a non-null key. The result is used as a key in the
        // dictionaries, which reject null keys.
        ContractUtils.EnsuresNotNullResult<object>();

        return null;
    }


    ////////////////////////////////////////////////////////////////////////////////////////////////////
    /// <summary>
    /// Attaches a mapping context and a node object to corresponding dictionaries.
    /// </summary>
    /// <param name="endpointDescriptor">Endpoint descriptor.</param>
    /// <param name="nodeDescriptor">Node descriptor.</param>
    /// <param name="node">Node object.</param>
    ////////////////////////////////////////////////////////////////////////////////////////////////////

    public void AddNode(
        [NotNull] UAEndpointDescriptor endpointDescriptor, [NotNull] UANodeDescriptor nodeDescriptor,
            [NotNull] object node)
    {
        // Contract
        ContractUtils.RequiresNotNull(endpointDescriptor, "endpointDescriptor");
        // All three arguments are required, because both the mapping context and the node object
        // are stored under this descriptor pair.
        ContractUtils.RequiresNotNull(nodeDescriptor, "nodeDescriptor");
        // A null node is refused, because the node dictionary value must be a usable mapped
        // object.
        ContractUtils.RequiresNotNull(node, "node");
    }


    ////////////////////////////////////////////////////////////////////////////////////////////////////
    /// <summary>
    /// Gets a mapped node object.
    /// </summary>
    /// <param name="endpointDescriptor">Endpoint descriptor.</param>
    /// <param name="nodeDescriptor">Node descriptor.</param>
    /// <returns>Node object.</returns>
    ////////////////////////////////////////////////////////////////////////////////////////////////////

    [NotNull]
    public object GetNode(
        [NotNull] UAEndpointDescriptor endpointDescriptor, [NotNull] UANodeDescriptor nodeDescriptor)
    {
        // Contract
        ContractUtils.RequiresNotNull(endpointDescriptor, "endpointDescriptor");
        ContractUtils.RequiresNotNull(nodeDescriptor, "nodeDescriptor");
        // This overload requires a non-null Model. Instances made with the parameterless
        // constructor pass a null model, so on them it fails this state check. The overloads that
        // take a node type have no such check.
        ContractUtils.RequiresNotNullState(Model, Resource1.UAModelClient_GetNode_NullModel);
        ContractUtils.EnsuresNotNullResult<object>();

        // Callers may rely on the non-null postcondition.
        return null;
    }


    ////////////////////////////////////////////////////////////////////////////////////////////////////
    /// <summary>
    /// Gets a mapped node object of a specified type.
    /// </summary>
    /// <param name="endpointDescriptor">Endpoint descriptor.</param>
    /// <param name="nodeDescriptor">Node descriptor.</param>
    /// <param name="nodeType">Node type.</param>
    /// <returns>Node object.</returns>
    ////////////////////////////////////////////////////////////////////////////////////////////////////

    [NotNull]
    public object GetNode(
        [NotNull] UAEndpointDescriptor endpointDescriptor, [NotNull] UANodeDescriptor nodeDescriptor,
            [NotNull] Type nodeType)
    {
        // Contract
        ContractUtils.RequiresNotNull(endpointDescriptor, "endpointDescriptor");
        ContractUtils.RequiresNotNull(nodeDescriptor, "nodeDescriptor");
        ContractUtils.RequiresNotNull(nodeType, "nodeType");
        // Unlike the overload without a node type, this one does not require a non-null Model.
        ContractUtils.EnsuresNotNullResult<object>();

        return null;
    }


    ////////////////////////////////////////////////////////////////////////////////////////////////////
    /// <summary>
    /// Gets a mapped node object of a specified type.
    /// </summary>
    /// <typeparam name="T">Node type.</typeparam>
    /// <param name="endpointDescriptor">Endpoint descriptor.</param>
    /// <param name="nodeDescriptor">Node descriptor.</param>
    /// <returns>
    /// Node object of type <typeparamref name="T"/>.
    /// </returns>
    ////////////////////////////////////////////////////////////////////////////////////////////////////

    [NotNull]
    public T GetNode<T>([NotNull] UAEndpointDescriptor endpointDescriptor, [NotNull] UANodeDescriptor nodeDescriptor)
            where T : class
    {
        // Contract
        ContractUtils.RequiresNotNull(endpointDescriptor, "endpointDescriptor");
        ContractUtils.RequiresNotNull(nodeDescriptor, "nodeDescriptor");
        // T is constrained to reference types. The postcondition promises that the caller never
        // receives null for T.
        ContractUtils.EnsuresNotNullResult<T>();

        return null;
    }

    #endregion



    #region Reading, Writing, Monitoring

    ////////////////////////////////////////////////////////////////////////////////////////////////////
    /// <summary>
    /// Reads a live node.
    /// </summary>
    /// <param name="node">Node.</param>
    /// <exception cref="LicensingException">
    /// No valid license found.
    /// </exception>
    ////////////////////////////////////////////////////////////////////////////////////////////////////

    [Throws(typeof(LicensingException))]
    public void ReadNode([NotNull] object node)
    {
        // Contract
        ContractUtils.RequiresNotNull(node, "node");
    }


    ////////////////////////////////////////////////////////////////////////////////////////////////////
    /// <summary>
    /// Reads a partially live node, using only the specified modelling tag.
    /// </summary>
    /// <param name="node">Node.</param>
    /// <param name="modellingTag">Modelling tag to read.</param>
    /// <exception cref="LicensingException">
    /// No valid license found.
    /// </exception>
    ////////////////////////////////////////////////////////////////////////////////////////////////////

    [SuppressMessage("Microsoft.Naming", "CA1704:IdentifiersShouldBeSpelledCorrectly", MessageId = "modelling")]
    [Throws(typeof(LicensingException))]
    public void ReadNode([NotNull] object node, [NotNull] string modellingTag)
    {
        // Contract
        ContractUtils.RequiresNotNull(node, "node");
        // A null or empty tag is rejected with ArgumentException, not ArgumentNullException, so
        // callers catching the null-specific type will not see it.
        Contract.Requires<ArgumentException>(!String.IsNullOrEmpty(modellingTag),
            "The modelling tag must not be null or an empty string.");
    }


    ////////////////////////////////////////////////////////////////////////////////////////////////////
    /// <summary>
    /// Reads a partially live node, using only the specified modelling tags.
    /// </summary>
    /// <param name="node">Node.</param>
    /// <param name="modellingTagsPredicate">Predicate that determines how the modelling tags are evaluated.
    /// The predicate's argument type is
    /// <see cref="IEnumerable">IEnumerable</see> <see cref="String">&lt;String&gt;</see>. It needs to
    /// return <b>true</b> for modelling tags that should be accepted.</param>
    /// <exception cref="LicensingException">
    /// No valid license found.
    /// </exception>
    ////////////////////////////////////////////////////////////////////////////////////////////////////

    [SuppressMessage("Microsoft.Design", "CA1006:DoNotNestGenericTypesInMemberSignatures")]
    [SuppressMessage("Microsoft.Naming", "CA1704:IdentifiersShouldBeSpelledCorrectly", MessageId = "modelling")]
    [Throws(typeof(LicensingException))]
    public void ReadNode(
        [NotNull] object node, [NotNull] Predicate<IEnumerable<String>> modellingTagsPredicate)
    {
        // Contract
        ContractUtils.RequiresNotNull(node, "node");
        // The predicate is applied to a sequence of modelling tags and must be supplied. Returning
        // true accepts the tags.
        ContractUtils.RequiresNotNull(modellingTagsPredicate, "modellingTagsPredicate");
    }


    ////////////////////////////////////////////////////////////////////////////////////////////////////
    /// <summary>
    /// Performs the initial read, monitors or stops monitoring of a live node.
    /// </summary>
    /// <param name="active">Determines whether the node should be monitored.</param>
    /// <param name="node">Node.</param>
    /// <exception cref="LicensingException">
    /// No valid license found.
    /// </exception>
    ////////////////////////////////////////////////////////////////////////////////////////////////////

    [Throws(typeof(LicensingException))]
    public void SubscribeNode(bool active, [NotNull] object node)
    {
        // Contract
        ContractUtils.RequiresNotNull(node, "node");
    }


    ////////////////////////////////////////////////////////////////////////////////////////////////////
    /// <summary>
    /// Performs the initial read, monitors or stops monitoring of a partially live node, using only
    /// the specified modelling tag.
    /// </summary>
    /// <param name="active">Determines whether the node should be monitored.</param>
    /// <param name="node">Node.</param>
    /// <param name="modellingTag">Modelling tag to subscribe with.</param>
    /// <exception cref="LicensingException">
    /// No valid license found.
    /// </exception>
    ////////////////////////////////////////////////////////////////////////////////////////////////////

    [SuppressMessage("Microsoft.Naming", "CA1704:IdentifiersShouldBeSpelledCorrectly", MessageId = "modelling")]
    [Throws(typeof(LicensingException))]
    public void SubscribeNode(bool active, [NotNull] object node, [NotNull] string modellingTag)
    {
        // Contract
        ContractUtils.RequiresNotNull(node, "node");
        // A null and an empty modelling tag are both refused, and both raise ArgumentException.
        Contract.Requires<ArgumentException>(!String.IsNullOrEmpty(modellingTag),
            "The modelling tag must not be null or an empty string.");
    }


    ////////////////////////////////////////////////////////////////////////////////////////////////////
    /// <summary>
    /// Performs the initial read, monitors or stops monitoring of a partially live node, using only
    /// the specified modelling tags.
    /// </summary>
    /// <param name="active">Determines whether the node should be monitored.</param>
    /// <param name="node">Node.</param>
    /// <param name="modellingTagsPredicate">Predicate that determines how the modelling tags are evaluated.
    /// The predicate's argument type is
    /// <see cref="IEnumerable">IEnumerable</see> <see cref="String">&lt;String&gt;</see>. It needs to
    /// return <b>true</b> for modelling tags that should be accepted.</param>
    /// <exception cref="LicensingException">
    /// No valid license found.
    /// </exception>
    ////////////////////////////////////////////////////////////////////////////////////////////////////

    [SuppressMessage("Microsoft.Design", "CA1006:DoNotNestGenericTypesInMemberSignatures")]
    [SuppressMessage("Microsoft.Naming", "CA1704:IdentifiersShouldBeSpelledCorrectly", MessageId = "modelling")]
    [Throws(typeof(LicensingException))]
    public void SubscribeNode(
        bool active, [NotNull] object node, [NotNull] Predicate<IEnumerable<String>> modellingTagsPredicate)
    {
        // Contract
        ContractUtils.RequiresNotNull(node, "node");
        // The predicate is applied to a sequence of modelling tags and must be supplied, whether
        // active is true or false.
        ContractUtils.RequiresNotNull(modellingTagsPredicate, "modellingTagsPredicate");
    }


    ////////////////////////////////////////////////////////////////////////////////////////////////////
    /// <summary>
    /// Writes the values to OPC items written to by a live node.
    /// </summary>
    /// <param name="node">Node.</param>
    /// <exception cref="LicensingException">
    /// No valid license found.
    /// </exception>
    ////////////////////////////////////////////////////////////////////////////////////////////////////

    [Throws(typeof(LicensingException))]
    public void WriteNode([NotNull] object node)
    {
        // Contract
        ContractUtils.RequiresNotNull(node, "node");
    }


    ////////////////////////////////////////////////////////////////////////////////////////////////////
    /// <summary>
    /// Writes the values to OPC items written to by a partially live node, using only the specified
    /// modelling tag.
    /// </summary>
    /// <param name="node">Node.</param>
    /// <param name="modellingTag">Modelling tag to write.</param>
    /// <exception cref="LicensingException">
    /// No valid license found.
    /// </exception>
    ////////////////////////////////////////////////////////////////////////////////////////////////////

    [SuppressMessage("Microsoft.Naming", "CA1704:IdentifiersShouldBeSpelledCorrectly", MessageId = "modelling")]
    [Throws(typeof(LicensingException))]
    public void WriteNode([NotNull] object node, [NotNull] string modellingTag)
    {
        // Contract
        ContractUtils.RequiresNotNull(node, "node");
        // A null and an empty modelling tag are both refused, and both raise ArgumentException.
        Contract.Requires<ArgumentException>(!String.IsNullOrEmpty(modellingTag),
            "The modelling tag must not be null or an empty string.");
    }


    ////////////////////////////////////////////////////////////////////////////////////////////////////
    /// <summary>
    /// Writes the values to OPC items written to by a partially live node, using only the specified
    /// modelling tags.
    /// </summary>
    /// <param name="node">Node.</param>
    /// <param name="modellingTagsPredicate">Predicate that determines how the modelling tags are evaluated.
    /// The predicate's argument type is
    /// <see cref="IEnumerable">IEnumerable</see> <see cref="String">&lt;String&gt;</see>. It needs to
    /// return <b>true</b> for modelling tags that should be accepted.</param>
    /// <exception cref="LicensingException">
    /// No valid license found.
    /// </exception>
    ////////////////////////////////////////////////////////////////////////////////////////////////////

    [SuppressMessage("Microsoft.Design", "CA1006:DoNotNestGenericTypesInMemberSignatures")]
    [SuppressMessage("Microsoft.Naming", "CA1704:IdentifiersShouldBeSpelledCorrectly", MessageId = "modelling")]
    [Throws(typeof(LicensingException))]
    public void WriteNode(
        [NotNull] object node, [NotNull] Predicate<IEnumerable<String>> modellingTagsPredicate)
    {
        // Contract
        ContractUtils.RequiresNotNull(node, "node");
        // The predicate is applied to a sequence of modelling tags and must be supplied before any
        // values are written.
        ContractUtils.RequiresNotNull(modellingTagsPredicate, "modellingTagsPredicate");
    }

    #endregion


    #region Private Methods

    ////////////////////////////////////////////////////////////////////////////////////////////////////
    /// <summary>
    /// Gets a <see cref="UAMappingContext"/> for the given descriptors.
    /// </summary>
    /// <param name="endpointDescriptor">Endpoint descriptor.</param>
    /// <param name="nodeDescriptor">Node descriptor.</param>
    /// <exception cref="ArgumentNullException">
    /// <paramref name="endpointDescriptor"/> is a null reference (Nothing in Visual Basic) -or-
    /// <paramref name="nodeDescriptor"/> is a null reference (Nothing in Visual Basic).
    /// </exception>
    /// <returns>
    /// The mapping context.
    /// </returns>
    ////////////////////////////////////////////////////////////////////////////////////////////////////

    [NotNull]
    private UAMappingContext GetMappingContext(
        [NotNull] UAEndpointDescriptor endpointDescriptor, [NotNull] UANodeDescriptor nodeDescriptor)
    {
        // Contract
        ContractUtils.RequiresNotNull(endpointDescriptor, "endpointDescriptor");
        ContractUtils.RequiresNotNull(nodeDescriptor, "nodeDescriptor");
        // The caller gets a context for the pair and never null.
        ContractUtils.EnsuresNotNullResult<UAMappingContext>();

        return null;
    }


    ////////////////////////////////////////////////////////////////////////////////////////////////////
    /// <summary>
    ///  Makes a <see cref="UAMappingContext"/> for the given descriptors.
    /// </summary>
    /// <param name="endpointDescriptor">Endpoint descriptor.</param>
    /// <param name="nodeDescriptor">Node descriptor.</param>
    /// <exception cref="ArgumentNullException">
    /// <paramref name="endpointDescriptor"/> is a null reference (Nothing in Visual Basic) -or-
    /// <paramref name="nodeDescriptor"/> is a null reference (Nothing in Visual Basic).
    /// </exception>
    /// <returns>
    /// The made mapping context.
    /// </returns>
    ////////////////////////////////////////////////////////////////////////////////////////////////////

    [NotNull]
    private UAMappingContext MakeMappingContext(
        [NotNull] UAEndpointDescriptor endpointDescriptor, [NotNull] UANodeDescriptor nodeDescriptor)
    {
        // Contract
        ContractUtils.RequiresNotNull(endpointDescriptor, "endpointDescriptor");
        ContractUtils.RequiresNotNull(nodeDescriptor, "nodeDescriptor");
        // A made context must be non-null so that it can be stored and later returned by
        // GetMappingContext.
        ContractUtils.EnsuresNotNullResult<UAMappingContext>();

        return null;
    }


    ////////////////////////////////////////////////////////////////////////////////////////////////////
    /// <summary>
    /// Asserts a mapping context for the given descriptors.
    /// </summary>
    ////////////////////////////////////////////////////////////////////////////////////////////////////

    private void AssertMappingContext(
        [NotNull] UAEndpointDescriptor endpointDescriptor, [NotNull] UANodeDescriptor nodeDescriptor,
            [NotNull] UAMappingContext mappingContext)
    {
        // Contract
        ContractUtils.RequiresNotNull(endpointDescriptor, "endpointDescriptor");
        ContractUtils.RequiresNotNull(nodeDescriptor, "nodeDescriptor");
        // All three arguments are required. The context is checked against the descriptor pair it
        // was made for.
        ContractUtils.RequiresNotNull(mappingContext, "mappingContext");
    }


    ////////////////////////////////////////////////////////////////////////////////////////////////////
    /// <summary>
    /// Makes a node object of specified type.
    /// </summary>
    ////////////////////////////////////////////////////////////////////////////////////////////////////

    [NotNull]
    private object MakeNode(
        [NotNull] UAEndpointDescriptor endpointDescriptor, [NotNull] UANodeDescriptor nodeDescriptor,
            [NotNull] Type nodeType)
    {
        // Contract
        ContractUtils.RequiresNotNull(endpointDescriptor, "endpointDescriptor");
        ContractUtils.RequiresNotNull(nodeDescriptor, "nodeDescriptor");
        ContractUtils.RequiresNotNull(nodeType, "nodeType");
        // The made node is non-null for every accepted type.
        ContractUtils.EnsuresNotNullResult<object>();

        return null;
    }


    ////////////////////////////////////////////////////////////////////////////////////////////////////
    /// <summary>
    /// Maps a node object.
    /// </summary>
    ////////////////////////////////////////////////////////////////////////////////////////////////////

    [NotNull]
    private object MapNode(
        [NotNull] UAEndpointDescriptor endpointDescriptor, [NotNull] UANodeDescriptor nodeDescriptor,
            [NotNull] Type nodeType)
    {
        // Contract
        ContractUtils.RequiresNotNull(endpointDescriptor, "endpointDescriptor");
        ContractUtils.RequiresNotNull(nodeDescriptor, "nodeDescriptor");
        ContractUtils.RequiresNotNull(nodeType, "nodeType");
        // The mapped node is non-null for every accepted type.
        ContractUtils.EnsuresNotNullResult<object>();

        return null;
    }


    ////////////////////////////////////////////////////////////////////////////////////////////////////
    /// <summary>
    /// Uses the <see cref="Mapper"/> to map a node in a deferred manner.
    /// </summary>
    ////////////////////////////////////////////////////////////////////////////////////////////////////

    [NotNull]
    private object MapperDeferredMapNode(
        [NotNull] UAMappingContext mappingContext, [NotNull] Type nodeType)
    {
        // Contract
        ContractUtils.RequiresNotNull(mappingContext, "mappingContext");
        // The context must already carry both descriptors. The mapper is given only the context
        // and the type, with no separate descriptors.
        Contract.Requires(mappingContext.EndpointDescriptor != null);
        // A missing node descriptor in the context breaks this precondition even when the context
        // itself is non-null.
        Contract.Requires(mappingContext.NodeDescriptor != null);
        ContractUtils.RequiresNotNull(nodeType, "nodeType");
        ContractUtils.EnsuresNotNullResult<object>();

        return null;
    }


    ////////////////////////////////////////////////////////////////////////////////////////////////////
    /// <summary>
    /// Handles the mapper <see cref="UAClientMapper.UpdateFailure">UpdateFailure</see> event.
    /// </summary>
    ////////////////////////////////////////////////////////////////////////////////////////////////////

    [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
    private void MapperOnUpdateFailure(
        [NotNull] object sender, [NotNull] MappingUpdateFailureEventArgs mappingUpdateFailureEventArgs)
    {
        // Contract
        ContractUtils.RequiresNotNull(sender, "sender");
        // The CA1062 warning is suppressed for this handler, yet both arguments are still checked
        // as preconditions.
        ContractUtils.RequiresNotNull(mappingUpdateFailureEventArgs, "mappingUpdateFailureEventArgs");
    }


    ////////////////////////////////////////////////////////////////////////////////////////////////////
    /// <summary>
    /// Determines whether the <see cref="Client"/> property differs from the default and should be serialized.
    /// </summary>
    ////////////////////////////////////////////////////////////////////////////////////////////////////

    private bool ShouldSerializeClient()
    {
        // ShouldSerializeClient is found by name through reflection by the component model, so
        // renaming it stops the check from running. When Client equals DefaultClient by
        // ValueEquals, the Client property is left out of designer serialization.
        return !Client.ValueEquals(DefaultClient);
    }


    #endregion
}
}
