/*
 * Gives an OPC UA server's PubSub information model a client-side face by wrapping an underlying
 * UA client. Public entry points check their endpoint argument for null, then check that the
 * object is not disposed. After that they either return a new wrapper object that holds this
 * client and the endpoint, or read and browse the server's address space through LicensedClient
 * and ReadOnlyModelProvider. The browse helpers build node descriptors from folder paths or
 * connection and group names. When the server reports a nonexistent node, they turn the failure
 * into a UAException with an error id, a readable path and hints about empty names.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Runtime.InteropServices;
using JetBrains.Annotations;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Collections.Generic.Utilities;
using BriviNex.BaseLib.Collections.Specialized;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Extensions.Internal;
using BriviNex.BaseLib.IO;
using BriviNex.BaseLib.Navigation;
using BriviNex.BaseLib.OperationModel;
using BriviNex.BaseLib.OperationModel.Generic.Internal;
using BriviNex.BaseLib.Portable;
using BriviNex.BaseLib.Testing;
using BriviNex.EasyOpc.UA.AddressSpace;
using BriviNex.EasyOpc.UA.AddressSpace.Standard;
using BriviNex.EasyOpc.UA.Extensions;
using BriviNex.EasyOpc.UA.InformationModel;
using BriviNex.EasyOpc.UA.Navigation;
using BriviNex.EasyOpc.UA.OperationModel;
using BriviNex.EasyOpc.UA.PubSub.Configuration;
using BriviNex.EasyOpc.UA.PubSub.Configuration.Implementation;
using BriviNex.EasyOpc.UA.PubSub.Configuration.Internal;
using BriviNex.EasyOpc.UA.PubSub.SecurityKeyService;
using BriviNex.EasyOpc.UA.Utilities.Internal;

namespace BriviNex.EasyOpc.UA.PubSub.InformationModel
{
    /// <summary>
    /// The core part of the EasyUAPublishSubscribeClient object.
    /// </summary>
    [Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, " +
            "Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    public partial class EasyUAPublishSubscribeClientCore : EasyUASpecializedClient, IEasyUAPublishSubscribeClient
    {
        private const string PubSubSecurityKeyServiceSwitchName =
            "BriviNex.EasyOpc.UA.EasyUAPublishSubscribeClientCore.PubSubSecurityKeyService";

        #region Construction and Destruction

        /// <summary>
        /// Forwards a null client, this type and a fixed name string to the base constructor, so
        /// the base class decides what to do when no underlying client is given.
        /// </summary>
        public EasyUAPublishSubscribeClientCore()
            : base((IEasyUAClient)null, typeof(EasyUAPublishSubscribeClientCore), "EasyUAPubSubConfigurationClient")
        {
        }

        /// <summary>
        /// The argument goes through PassThroughNonNull inside the base-constructor call, so the
        /// null check runs before any base initialization takes place.
        /// </summary>
        public EasyUAPublishSubscribeClientCore([NotNull] EasyUAPublishSubscribeClientCore publishSubscribeClient)
            : base(publishSubscribeClient.PassThroughNonNull(nameof(publishSubscribeClient)))
        {
        }

        /// <summary>
        /// Wraps an existing IEasyUAClient, with the same type and name string that the
        /// parameterless constructor uses.
        /// </summary>
        public EasyUAPublishSubscribeClientCore([NotNull] IEasyUAClient originalClient)
            : base(originalClient.PassThroughNonNull(nameof(originalClient)),
                typeof(EasyUAPublishSubscribeClientCore), "EasyUAPubSubConfigurationClient")
        {
        }

        /// <summary>
        /// Creates a new instance of the class.
        /// </summary>
        protected EasyUAPublishSubscribeClientCore([NotNull] System.Runtime.Serialization.SerializationInfo info,
            System.Runtime.Serialization.StreamingContext context)
            : base(info.PassThroughNonNull(nameof(info)), context)
        {
        }

        #endregion

        #region Internal methods

        /// <summary>
        /// Returns the node descriptor for the root of the PubSub configuration NodeSet. Part 14, 9.1.2.
        /// </summary>
        /// <returns>Node descriptor.</returns>
        [NotNull]
        internal static UANodeDescriptor GetPublishSubscribeNodeDescriptor()
        {
            // Every descriptor path into the PubSub model starts here, from the standard
            // PublishSubscribe object id, in GetPublishSubscribeElement, HasConfigurationModel and
            // HasSecurityKeyServiceModel alike.
            return UAObjectIds.PublishSubscribe;
        }

        /// <summary>
        /// Returns the node descriptor for ExtensionFields node given the descriptor of the associated dataset node.
        /// </summary>
        /// <returns>Node descriptor.</returns>
        [NotNull]
        private static UANodeDescriptor GetExtensionFieldsNodeDescriptor(
            [NotNull] UANodeDescriptor publishedDataSetNodeDescriptor)
        {
            // Extends the dataset descriptor by one HasComponent step to the ExtensionFields
            // browse name, so a descriptor D becomes D followed by HasComponent ExtensionFields;
            // the null check comes first so the + operator never sees a null.
            return Check.PassThroughNonNull(publishedDataSetNodeDescriptor, nameof(publishedDataSetNodeDescriptor)) + UABrowsePathElement.HasComponent(UABrowseNames.ExtensionFields);
        }

        /// <summary>
        /// Returns an exception indicating an unexpected type.
        /// </summary>
        /// <param name="endpointDescriptor">Endpoint descriptor.</param>
        /// <param name="nodeDescriptor">Node descriptor.</param>
        /// <param name="actualTypeDefinition">Actual type definition the node had.</param>
        /// <param name="expectedTypeDefinitionList">Expected type definition.</param>
        /// <returns>Exception object.</returns>
        [NotNull]
        private static Exception ObjectTypeException([NotNull] UAEndpointDescriptor endpointDescriptor,
            [NotNull] UANodeDescriptor nodeDescriptor, [NotNull] UANodeDescriptor actualTypeDefinition,
            [NotNull] [ItemNotNull] IEnumerable<UANodeId> expectedTypeDefinitionList)
        {
            // Formats all expected ids into one comma-separated string, so two expected types X
            // and Y appear in the message as "X, Y"; an empty list leaves an empty string after
            // "The expected type was".
            var expectedTypeJoinedString = string.Join(", ", expectedTypeDefinitionList);
            var exception = new CustomException(
                $"OPC UA Publish/Subscribe client: Node {nodeDescriptor} on endpoint {endpointDescriptor} has an unexpected object type, {actualTypeDefinition}. The expected type was {expectedTypeJoinedString}."
                )
                .SetErrorId("BriviNex.{663C3504}");
            // The exception is only built and returned, never thrown here, so the caller decides
            // where it surfaces and its stack trace starts at the caller's throw.
            return exception;
        }

        /// <summary>
        /// Returns an exception indicating an unexpected type.
        /// </summary>
        /// <param name="endpointDescriptor">Endpoint descriptor.</param>
        /// <param name="nodeDescriptor">Node descriptor.</param>
        /// <param name="actualTypeDefinition">Actual type definition the node had.</param>
        /// <param name="expectedTypeDefinition">Expected type definition.</param>
        /// <returns>Exception object.</returns>
        [NotNull]
        private static Exception ObjectTypeException([NotNull] UAEndpointDescriptor endpointDescriptor,
            [NotNull] UANodeDescriptor nodeDescriptor, [NotNull] UANodeDescriptor actualTypeDefinition,
            [NotNull] UANodeId expectedTypeDefinition)
        {
            // Wraps the single expected id in a one-element sequence with One(), so both overloads
            // share one message format and one error id.
            return ObjectTypeException(endpointDescriptor, nodeDescriptor, actualTypeDefinition,
                expectedTypeDefinition.One());
        }

        #endregion

        #region ICloneable Members

        /// <summary>
        /// Creates a new instance that is a copy of the current instance.
        /// </summary>
        /// <returns>A new instance that is a copy of the current instance.</returns>
        public override object Clone()
        {
            // Clone hands back whatever DeepClone produces, so ICloneable callers get the same
            // copy semantics as DeepClone callers.
            return DeepClone();
        }

        #endregion

        #region IServiceProvider methods and properties

        /// <summary>
        /// Returns an object that provides custom support to other objects.
        /// </summary>
        /// <param name="serviceType">Object that specifies the type of service object to get.</param>
        /// <returns>A service object of type <i>serviceType</i>. <br/> -or- <br/> null if there is no service
        /// object of type <i>serviceType</i>.</returns>
        /// <exception cref="ArgumentNullException"><i>serviceType</i> is a null reference (<c>Nothing</c> in Visual
        /// Basic).</exception>
        public override object GetService(Type serviceType)
        {
            // Lookup order matters. Services from the base class win first, then this object
            // answers for IEasyUAPublishSubscribeClient, and requests for IUAReadOnlyModelProvider
            // go to the wrapped Client. Any other type yields null.
            serviceType.RequiresNotNull(nameof(serviceType));
            var baseService = base.GetService(serviceType);
            if (baseService != null)
                return baseService;
            if (serviceType == typeof(IEasyUAPublishSubscribeClient))
                return this;
            if (serviceType == typeof(IUAReadOnlyModelProvider))
                return Client.GetService(serviceType);
            return null;
        }

        #endregion

        #region UAEncodedReadOnlyConfigurationLoader

        /// <summary>
        /// Provides a way to load a read-only PubSub configuration in "UABinary" file format from various sources.
        /// </summary>
        [Description(
            "Provides a way to load a read-only PubSub configuration in \"UABinary\" file format from various sources."
            )]
        [DisplayName("UAEncoded Read-Only Configuration Loader")]
        public StreamLoader<IUAReadOnlyPubSubConfiguration> UAEncodedReadOnlyConfigurationLoader =>
            UAPubSubMemoryConfiguration.UAEncodedReadOnlyLoader;

        #endregion

        #region AccessReadOnlyConfiguration

        /// <summary>
        /// Accesses an interface allowing read-only access to a PubSub configuration in the server.
        /// </summary>
        /// <param name="endpointDescriptor">A <see cref="UAEndpointDescriptor"/> identifying the server.</param>
        /// <returns><see cref="IUAReadOnlyPubSubConfiguration"/> pointer.</returns>
        /// <exception cref="ArgumentNullException"><i>endpointDescriptor</i> is a null reference (<c>Nothing</c> in
        /// Visual Basic).</exception>
        /// <exception cref="ObjectDisposedException">The object has already been disposed.</exception>
        [Throws(typeof(ArgumentNullException))]
        [Throws(typeof(ObjectDisposedException))]
        public IUAReadOnlyPubSubConfiguration AccessReadOnlyConfiguration(UAEndpointDescriptor endpointDescriptor)
        {
            // The null check comes before the disposal check, so a null endpoint reports
            // ArgumentNullException even on a disposed object.
            endpointDescriptor.RequiresNotNull(nameof(endpointDescriptor));
            Always.RequiresState<ObjectDisposedException>(!IsDisposed);

            // Each call creates a fresh configuration wrapper that keeps a reference to this
            // client and the given endpoint.
            return new UAPubSubClientConfiguration(this, endpointDescriptor);
        }

        #endregion

        #region AccessReadOnlySecurityKeyService

        /// <summary>
        /// Implementation of <see cref="IEasyUAPublishSubscribeClient.AccessReadOnlySecurityKeyService"/>
        /// </summary>
        [Throws(typeof(ArgumentNullException))]
        [Throws(typeof(ObjectDisposedException))]
        public IUAReadOnlyPubSubSecurityKeyService AccessReadOnlySecurityKeyService(
            UAEndpointDescriptor endpointDescriptor)
        {
            // The same argument and disposal checks also run inside AccessSecurityKeyService, so
            // they run twice on this path; both must pass either way.
            endpointDescriptor.RequiresNotNull(nameof(endpointDescriptor));
            Always.RequiresState<ObjectDisposedException>(!IsDisposed);

            // The read-only accessor returns the full security key service object, exposed only
            // through its read-only interface.
            return AccessSecurityKeyService(endpointDescriptor);
        }

        /// <summary>
        /// Implementation of <see cref="IEasyUAPublishSubscribeClient.AccessSecurityKeyService"/>
        /// </summary>
        [Throws(typeof(ArgumentNullException))]
        [Throws(typeof(ObjectDisposedException))]
        public IUAPubSubSecurityKeyService AccessSecurityKeyService(
            UAEndpointDescriptor endpointDescriptor)
        {
            endpointDescriptor.RequiresNotNull(nameof(endpointDescriptor));
            Always.RequiresState<ObjectDisposedException>(!IsDisposed);

            // A new security key service object is created for the endpoint on every call; nothing
            // is cached in this class.
            return CreateSecurityKeyService(endpointDescriptor);
        }

        #endregion

        #region GetPublishSubscribeElement

        /// <summary>
        /// Implementation of <see cref="IEasyUAPublishSubscribeClient.GetPublishSubscribeElement"/>
        /// </summary>
        [Throws(typeof(ArgumentNullException))]
        [Throws(typeof(ObjectDisposedException))]
        [Throws(typeof(UAException))]
        public UAPublishSubscribeElement GetPublishSubscribeElement(UAEndpointDescriptor endpointDescriptor)
        {
            endpointDescriptor.RequiresNotNull(nameof(endpointDescriptor));
            Always.RequiresState<ObjectDisposedException>(!IsDisposed);

            // The probe path is PublishSubscribe, then HasProperty SupportedTransportProfiles. One
            // read both confirms that the PubSub object is present and fetches the profile URIs.
            var probeNodeDescriptor = GetPublishSubscribeNodeDescriptor() +
                                      UABrowsePathElement.HasProperty(UABrowseNames.SupportedTransportProfiles);

            string[] data;
            try
            {
                // The property value is read as a string array; a server that returns no value
                // leaves data null, which is handled below.
                data = LicensedClient.ReadValue<string[]>(endpointDescriptor, probeNodeDescriptor);
            }
            catch (UAException exception)
            {
                // The UAException itself is not checked; only its inner exception can carry the
                // service result.
                var innerException = exception.InnerException;
                // Only a BadNodeIdUnknown service result gets the extra hint, because that is the
                // code a server returns when the PublishSubscribe node or its property does not
                // exist.
                if (innerException is UAServiceException uaServiceException &&
                    uaServiceException.ServiceResult == UACodeBits.BadNodeIdUnknown)
                {
                    innerException.AddDetail(
                        "PubSub configuration model is not present in the server.");
                }

                // A bare throw rethrows the original exception with its stack trace, now carrying
                // the added detail when it applied; all other failures pass through unchanged.
                throw;
            }

            // A null read result becomes an empty array, so SupportedTransportProfileUriStringSet
            // is always a set, possibly empty, and never null.
            return new UAPublishSubscribeElement()
            {
                SupportedTransportProfileUriStringSet = new StringSet(data ?? Array.Empty<string>())
            };
        }

        #endregion

        #region HasConfigurationModel

        /// <summary>
        /// Implementation of <see cref="IEasyUAPublishSubscribeClient.HasConfigurationModel"/>
        /// </summary>
        [Throws(typeof(ArgumentNullException))]
        [Throws(typeof(ObjectDisposedException))]
        [Throws(typeof(UAException))]
        public bool HasConfigurationModel(UAEndpointDescriptor endpointDescriptor)
        {
            endpointDescriptor.RequiresNotNull(nameof(endpointDescriptor));
            Always.RequiresState<ObjectDisposedException>(!IsDisposed);

            var pubSubNodeDescriptor = GetPublishSubscribeNodeDescriptor();
            // A missing PublishSubscribe node returns false without an exception, so a server
            // without a PubSub model is a normal answer rather than an error.
            if (!LicensedClient.NodeExists(endpointDescriptor, pubSubNodeDescriptor))
                return false;

            // Browses the type definition of the PublishSubscribe object; a failed browse becomes
            // a UAException through GetValueNotNullOrThrow.
            var pubSubTypeNodeElement = ReadOnlyModelProvider.BrowseTypeDefinition(
                    new UAModelNodeDescriptor(endpointDescriptor, pubSubNodeDescriptor), UANodeClass.Object)
                .GetValueNotNullOrThrow(UAException.Create);
            // True only when that type is PublishSubscribeType or one of its subtypes; a node of
            // the right id but an unrelated type gives false.
            return ReadOnlyModelProvider.IsTypeSameOrSubtypeOf(UANodeClass.Object,
                    new UAModelNodeDescriptor(endpointDescriptor, pubSubTypeNodeElement),
                    UAObjectTypeIds.PublishSubscribeType)
                .GetValueNotNullOrThrow(UAException.Create);
        }

        #endregion

        #region HasSecurityKeyServiceModel

        /// <summary>
        /// Implementation of <see cref="IEasyUAPublishSubscribeClient.HasSecurityKeyServiceModel"/>
        /// </summary>
        [Throws(typeof(ArgumentNullException))]
        [Throws(typeof(ObjectDisposedException))]
        [Throws(typeof(UAException))]
        public bool HasSecurityKeyServiceModel(UAEndpointDescriptor endpointDescriptor)
        {
            endpointDescriptor.RequiresNotNull(nameof(endpointDescriptor));
            Always.RequiresState<ObjectDisposedException>(!IsDisposed);

            var pubSubNodeDescriptor = GetPublishSubscribeNodeDescriptor();
            // Same existence shortcut as HasConfigurationModel: no PublishSubscribe node means
            // false, with no server error raised.
            if (!LicensedClient.NodeExists(endpointDescriptor, pubSubNodeDescriptor))
                return false;

            var pubSubTypeNodeElement = ReadOnlyModelProvider.BrowseTypeDefinition(
                    new UAModelNodeDescriptor(endpointDescriptor, pubSubNodeDescriptor), UANodeClass.Object)
                .GetValueNotNullOrThrow(UAException.Create);
            // Checks against PubSubKeyServiceType instead. In the OPC UA PubSub model,
            // PublishSubscribeType derives from PubSubKeyServiceType, so a server with a full
            // configuration model also passes this check.
            return ReadOnlyModelProvider.IsTypeSameOrSubtypeOf(UANodeClass.Object,
                    new UAModelNodeDescriptor(endpointDescriptor, pubSubTypeNodeElement),
                    UAObjectTypeIds.PubSubKeyServiceType)
                .GetValueNotNullOrThrow(UAException.Create);
        }

        #endregion

        #region Public methods

        /// <summary>
        /// Determines whether the object has the specified trait.
        /// </summary>
        /// <param name="trait">The trait to check for.</param>
        /// <returns><c>true</c> if the object has the specified trait; otherwise, <c>false</c>.</returns>
        [Throws(typeof(ArgumentNullException))]
        public override bool HasTrait(object trait)
        {
            // The trait is checked for null here before the base implementation sees it.
            return base.HasTrait(trait.PassThroughNonNull(nameof(trait)));
        }

        /// <summary>
        /// Populates the specified <see cref="System.Runtime.Serialization.SerializationInfo"/> with the data needed
        /// to serialize the target object.
        /// </summary>
        /// <param name="info">The object to populate with data.</param>
        /// <param name="context">The destination context for the serialization.</param>
        public override void GetObjectData(System.Runtime.Serialization.SerializationInfo info,
            System.Runtime.Serialization.StreamingContext context)
        {
            // The null check runs before the base class writes any serialization data.
            info.RequiresNotNull(nameof(info));
            base.GetObjectData(info, context);
        }

        #endregion

        #region Internal Methods

        /// <summary>
        /// Returns the names of the dataset folders directly inside the folder that the path
        /// denotes. An error is thrown when the path does not resolve, rather than an empty
        /// collection being returned.
        /// </summary>
        [NotNull]
        [ItemNotNull]
        [Throws(typeof(UAException))]
        internal StringCollection BrowseDataSetFolders([NotNull] UAEndpointDescriptor endpointDescriptor,
            [NotNull] [ItemNotNull] IReadOnlyList<string> dataSetFolderPath)
        {
            // Browses forward along Organizes references from the resolved folder node, keeping
            // only objects of DataSetFolderType, and collects their names.
            var operationResult = ReadOnlyModelProvider.BrowseObjectNames(
                new UAModelNodeDescriptor(endpointDescriptor,
                    GetDataSetFolderNodeDescriptor(endpointDescriptor, dataSetFolderPath)), UABrowseDirections.Forward,
                UAReferenceTypeIds.Organizes, UAObjectTypeIds.DataSetFolderType);
            if (!operationResult.Succeeded)
            {
                var requestException = operationResult.Exception;
                // Only a nonexistent-node failure gets the custom "folder not found" message; it
                // keeps the original failure as its inner exception.
                if (UAInternalUtilities.IndicatesNonexistentNode(requestException))
                {
                    var customException = new CustomException(
                            $"PubSub dataset folder \"{BrowsePath.FromEnumerable(dataSetFolderPath)}\" not found in OPC UA PubSub configuration of server \"{endpointDescriptor}\".",
                            requestException)
                        .SetErrorId("BriviNex.{8B0AB1E4}");

                    // Adds a hint when any path element is null or empty; for example, a path of
                    // "A" then "" produces the detail, because an empty name cannot match a
                    // folder.
                    if (dataSetFolderPath.Any(string.IsNullOrEmpty))
                    {
                        customException.AddDetail("No element in dataset folder path can be empty.");
                    }

                    throw UAException.Create(customException);
                }
                else
                {
                    // Any other browse failure is wrapped directly into a UAException without the
                    // folder-specific message.
                    throw UAException.Create(requestException);
                }
            }

            return operationResult.Value;
        }

        /// <summary>
        /// Resolves the writer group that owns a dataset writer and returns exactly one object
        /// node.
        /// </summary>
        [NotNull]
        [Throws(typeof(UAException))]
        internal UANodeElement BrowseDataSetWriterParent([NotNull] UAEndpointDescriptor endpointDescriptor,
            [NotNull] UANodeDescriptor dataSetWriterNodeDescriptor)
        {
            // Follows inverse references from the writer to an object of WriterGroupType. Both
            // HasDataSetWriter and the broader HasComponent are passed to the workaround helper,
            // which selects the single result.
            return GetSingleObjectNodeWithWorkaround(endpointDescriptor, dataSetWriterNodeDescriptor,
                UABrowseDirections.Inverse, UAReferenceTypeIds.HasDataSetWriter, UAReferenceTypeIds.HasComponent,
                UAObjectTypeIds.WriterGroupType);
        }

        /// <summary>
        /// Resolves the published dataset that feeds a given dataset writer.
        /// </summary>
        [NotNull]
        [Throws(typeof(UAException))]
        internal UANodeElement BrowseDataSetWriterPublishedDataSet([NotNull] UAEndpointDescriptor endpointDescriptor,
            [NotNull] UANodeDescriptor dataSetWriterNodeDescriptor)
        {
            // Follows inverse DataSetToWriter references, with HierarchicalReferences as the
            // second reference type, to one PublishedDataSetType object.
            return GetSingleObjectNodeWithWorkaround(endpointDescriptor, dataSetWriterNodeDescriptor,
                UABrowseDirections.Inverse, UAReferenceTypeIds.DataSetToWriter,
                UAReferenceTypeIds.HierarchicalReferences, UAObjectTypeIds.PublishedDataSetType);
        }

        /// <summary>
        /// Lists the names of the dataset writers in one writer group of one PubSub connection.
        /// </summary>
        [NotNull]
        [ItemNotNull]
        [Throws(typeof(UAException))]
        internal StringCollection BrowseDataSetWriters([NotNull] UAEndpointDescriptor endpointDescriptor,
            [NotNull] string pubSubConnectionName, [NotNull] string writerGroupName)
        {
            try
            {
                // The group descriptor is built from the connection and group names, then browsed
                // for DataSetWriterType objects reached through HasDataSetWriter or HasComponent.
                var elements = BrowseObjectNodesWithWorkaround(endpointDescriptor,
                    GetPubSubGroupNodeDescriptor(endpointDescriptor, pubSubConnectionName, writerGroupName),
                    UAReferenceTypeIds.HasDataSetWriter, UAReferenceTypeIds.HasComponent,
                    UAObjectTypeIds.DataSetWriterType);
                // Only the name part of each browse name is kept; namespace indexes are dropped
                // from the result.
                var names = elements.Select(element => element.BrowseName.Name);
                return new StringCollection(names);
            }
            catch (UAException exception)
            {
                // Unlike the folder browsers, this path catches a thrown UAException, so the
                // failure cause sits in its inner exception.
                var requestException = exception.InnerException;
                if (UAInternalUtilities.IndicatesNonexistentNode(requestException))
                {
                    var customException = new CustomException(
                            $"Writer group \"{writerGroupName}\" or PubSub connection \"{pubSubConnectionName}\" not found in OPC UA PubSub configuration of server \"{endpointDescriptor}\".",
                            requestException)
                        .SetErrorId("BriviNex.{729080D8}");

                    // Both empty-name checks run independently, so when both names are empty the
                    // exception carries two details.
                    if (string.IsNullOrEmpty(pubSubConnectionName))
                    {
                        customException.AddDetail("PubSub connection name must not be empty.");
                    }

                    if (string.IsNullOrEmpty(writerGroupName))
                    {
                        customException.AddDetail("Writer group name must not be empty.");
                    }

                    throw UAException.Create(customException);
                }
                else
                {
                    // Failures other than a nonexistent node are rethrown unchanged.
                    throw;
                }
            }
        }

        /// <summary>
        /// Returns the names of the published datasets held directly in the dataset folder that the
        /// path denotes.
        /// </summary>
        [NotNull]
        [ItemNotNull]
        [Throws(typeof(UAException))]
        internal StringCollection BrowsePublishedDataSets([NotNull] UAEndpointDescriptor endpointDescriptor,
            [NotNull] [ItemNotNull] IReadOnlyList<string> dataSetFolderPath)
        {
            // Same flow as BrowseDataSetFolders, except that it follows HasComponent references to
            // PublishedDataSetType objects, and its not-found error carries its own error id.
            var operationResult = ReadOnlyModelProvider.BrowseObjectNames(
                new UAModelNodeDescriptor(endpointDescriptor,
                    GetDataSetFolderNodeDescriptor(endpointDescriptor, dataSetFolderPath)), UABrowseDirections.Forward,
                UAReferenceTypeIds.HasComponent, UAObjectTypeIds.PublishedDataSetType);
            if (!operationResult.Succeeded)
            {
                var requestException = operationResult.Exception;
                if (UAInternalUtilities.IndicatesNonexistentNode(requestException))
                {
                    var customException = new CustomException(
                            $"PubSub dataset folder \"{BrowsePath.FromEnumerable(dataSetFolderPath)}\" not found in OPC UA PubSub configuration of server \"{endpointDescriptor}\".",
                            requestException)
                        .SetErrorId("BriviNex.{951D0AF9}");

                    // As with folders, any null or empty path element adds a hint that explains
                    // why the lookup cannot match.
                    if (dataSetFolderPath.Any(string.IsNullOrEmpty))
                    {
                        customException.AddDetail("No element in dataset folder path can be empty.");
                    }

                    throw UAException.Create(customException);
                }
                else
                {
                    // Other browse failures are wrapped into a UAException as they are.
                    throw UAException.Create(requestException);
                }
            }

            return operationResult.Value;
        }

        /// <summary>
        /// Returns the writer nodes themselves rather than their names, so callers can browse
        /// further from each writer.
        /// </summary>
        [NotNull]
        [ItemNotNull]
        [Throws(typeof(UAException))]
        internal UANodeElementCollection BrowsePublishedDataSetWriters([NotNull] UAEndpointDescriptor endpointDescriptor,
            [NotNull] UANodeDescriptor publishedDataSetNodeDescriptor)
        {
            // Browses forward from the dataset along DataSetToWriter, with HierarchicalReferences
            // as the second reference type, to DataSetWriterType objects; errors from the helper
            // propagate with no not-found rewording.
            var elements = BrowseObjectNodesWithWorkaround(endpointDescriptor, publishedDataSetNodeDescriptor,
                UAReferenceTypeIds.DataSetToWriter, UAReferenceTypeIds.HierarchicalReferences,
                UAObjectTypeIds.DataSetWriterType);
            return elements;
        }

        #endregion
    }
}
