using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Runtime.InteropServices;
using JetBrains.Annotations;
using BriviNex.BaseLib;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Extensions.Internal;
using BriviNex.BaseLib.LiveMapping;
using BriviNex.BaseLib.Testing;

#nullable enable

namespace BriviNex.EasyOpc.UA.LiveMapping
{
    #region Class UAClientMapper

    /// <summary>
    /// A client mapper for OPC Unified Architecture (OPC-UA) specifications.
    /// </summary>
    [ComVisible(false)]
    [Description("A client mapper for OPC Unified Architecture (OPC-UA) specifications. Provides a functionality to map an " +
                 "object to entities in OPC-UA domain.")]
    [DisplayName("OPC-UA Client Mapper")]
    [ToolboxItem(false)]
    [Designable]
    [InheritTesters(false)]
    [Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [Tester("BriviNex.UnitTestLib.Testers.InvalidValueDataMemberTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [Tester("BriviNex.UnitTestLib.Testers.PropertyBehaviorTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [Tester("BriviNex.UnitTestLib.Testers.ValidValueDataMemberTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    public sealed partial class UAClientMapper : AbstractMapper, IValueEquatable
    {
#pragma warning disable format
        /// <summary>
        /// Created lazily by SharedInstance with ??=, which is not atomic, so two threads racing on
        /// first use can each build a mapper and one of them is discarded.
        /// </summary>
        [CanBeNull]
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private static UAClientMapper? _sharedInstance;

// ReSharper disable TooWideLocalVariableScope
        /// <summary>
        /// The <see cref="IEasyUAClient"/> object to be used when a default OPC-UA client mapper is needed.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [NotNull]
        private static IEasyUAClient _defaultClient = new EasyUAClientCore();

        /// <summary>
        /// The <see cref="UAMappingProvider" /> object to be used when a default OPC-UA client mapper is needed.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [NotNull]
        private static UAMappingProvider _defaultMappingProvider = UAMappingProvider.SharedInstance;
// ReSharper restore TooWideLocalVariableScope
#pragma warning restore format

        private Func<UAMappingContext, Type, object?>? _deferredMapNodeFunction;
        /// <summary>
        /// Zero or less means no floor is applied when building monitored item arguments; a
        /// positive value raises slower-than-allowed per-mapping sampling intervals up to it.
        /// </summary>
        private int _fastestSamplingInterval;
        /// <summary>
        /// Counts monitored items this mapper has subscribed on the client. It only changes under
        /// the Serialize lock and guards the Client setter against swapping clients while it is
        /// above zero.
        /// </summary>
        private int _subscribedMonitoredItemCount;

        /// <summary>
        /// Set through the Client property in every constructor, so it is never null after
        /// construction.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [NotNull]
        private IEasyUAClient _client;

        /// <summary>
        /// Initializes the OPC-UA Client Mapper.
        /// </summary>
        public UAClientMapper()
            : this(DefaultClient, DefaultMappingProvider, DefaultMappingContextTemplate)
        {
        }

        /// <summary>
        /// Lock object behind the Serialize property. It is per instance, so subscribe and
        /// unsubscribe are serialized only within one mapper.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [NotNull]
        private readonly object _serialize = new object();

        /// <summary>
        /// Initializes a new instance of this class, as a deep copy of another instance.
        /// </summary>
        /// <param name="clientMapper"></param>
        public UAClientMapper([NotNull] UAClientMapper clientMapper)
            : base(Always.PassThroughNonNull(clientMapper, nameof(clientMapper)))
        {
            // Copies only the client, deferred function and sampling interval; everything else
            // comes from the base copy constructor. The subscribed item count is not copied, so a
            // clone starts at zero even when the source has active subscriptions.
            Client = clientMapper.Client;
            DeferredMapNodeFunction = clientMapper.DeferredMapNodeFunction;
            FastestSamplingInterval = clientMapper.FastestSamplingInterval;
        }

        /// <summary>
        /// Initializes the OPC-UA Client Mapper.
        /// </summary>
        /// <param name="mappingContextTemplate">The default <see cref="UAMappingContext"/> object to be used when a mapper needs to
        /// create a new context for an execution. If the value is null,
        /// <see cref="UAMappingContext.DefaultInstance" /> will be used.</param>
        public UAClientMapper([CanBeNull] UAMappingContext? mappingContextTemplate)
            : this(DefaultClient, DefaultMappingProvider, mappingContextTemplate)
        {
        }

        /// <summary>
        /// Initializes the OPC-UA Client Mapper.
        /// </summary>
        /// <param name="client">The <see cref="IEasyUAClient"/> object to be used by the mapper.</param>
        public UAClientMapper([NotNull] IEasyUAClient client)
            : this(Always.PassThroughNonNull(client, nameof(client)), DefaultMappingProvider, DefaultMappingContextTemplate)
        {
        }

        /// <summary>
        /// Initializes the OPC-UA Client Mapper.
        /// </summary>
        /// <param name="client">The <see cref="IEasyUAClient"/> object to be used by the mapper.</param>
        /// <param name="mappingContextTemplate">The default <see cref="UAMappingContext"/> object to be used when a mapper needs to
        /// create a new context for an execution. If the value is null,
        /// <see cref="UAMappingContext.DefaultInstance" /> will be used.</param>
        public UAClientMapper([NotNull] IEasyUAClient client, [CanBeNull] UAMappingContext? mappingContextTemplate)
            : this(Always.PassThroughNonNull(client, nameof(client)), DefaultMappingProvider, mappingContextTemplate)
        {
        }

        /// <summary>
        /// Initializes the OPC-UA Client Mapper.
        /// </summary>
        /// <param name="client">The <see cref="IEasyUAClient"/> object to be used by the mapper.</param>
        /// <param name="mappingProvider">The mapping provider to be used by the mapper to create
        /// mappings for requested paths.</param>
        /// <param name="mappingContextTemplate">The default <see cref="UAMappingContext"/> object to be used when a mapper needs to
        /// create a new context for an execution. If the value is null,
        /// <see cref="UAMappingContext.DefaultInstance" /> will be used.</param>
        public UAClientMapper(
            [NotNull] IEasyUAClient client, [NotNull] UAMappingProvider mappingProvider, [CanBeNull] UAMappingContext? mappingContextTemplate)
            : base(Always.PassThroughNonNull(mappingProvider, nameof(mappingProvider)), mappingContextTemplate)
        {
            // The client is checked again here because the chained constructors may pass
            // DefaultClient, which is settable and checked only in its own setter.
            Always.RequiresNotNull(client, nameof(client));
            Client = client;
            // The license option name checked by GetLicensedClient on every client call, not at
            // construction, so a mapper can be built without a license.
            OptionName = "LiveMapping";
        }

        /// <summary>
        /// Gets or sets the default <see cref="IEasyUAClient"/> object to be used when a default
        /// OPC-UA client mapper is needed.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [PropertyBehavior(true)]
        [InvalidValue(null, typeof(ArgumentNullException)), NotNull]
        public static IEasyUAClient DefaultClient
        {
            // Read by the parameterless constructor and other overloads at construction time;
            // changing it later does not affect existing mappers.
            get => _defaultClient;
            set
            {
                // A null default would only surface later as a failure in the constructor, so it
                // is rejected here.
                Always.RequiresNotNull(value, nameof(value));
                _defaultClient = value;
            }
        }

        /// <summary>
        /// Gets the shared instance of this class, to be used rather than creating a new object.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [InvalidValue(null, typeof(ArgumentNullException)), NotNull]
        public static UAClientMapper SharedInstance => _sharedInstance ??= new UAClientMapper();

        /// <summary>
        /// Gets or sets the default <see cref="UAMappingProvider" /> object to be used when a default
        /// OPC-UA client mapper is needed.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [PropertyBehavior(true)]
        [InvalidValue(null, typeof(ArgumentNullException)), NotNull]
        public static UAMappingProvider DefaultMappingProvider
        {
            // Like DefaultClient, this is read only when a mapper is constructed.
            get => _defaultMappingProvider;
            set
            {
                Always.RequiresNotNull(value, nameof(value));
                _defaultMappingProvider = value;
            }
        }

        /// <summary>
        /// Gets or sets the default <see cref="UAMappingContext"/> object to be used when
        /// a mapper needs to create a new context for an execution.
        /// </summary>
        [CanBeNull]
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [PropertyBehavior(true)]
        public static UAMappingContext? DefaultMappingContextTemplate { get; set; }

        /// <summary>
        /// Empty hook; it is reached only by reflection, which is why it carries UsedImplicitly.
        /// </summary>
        [UsedImplicitly]
        private static void ClassInvariant()
        {
        }

        /// <summary>
        /// Sorts the mappings of one data source by kind into the out slots, all reset to null
        /// first. Kinds not listed are ignored. A second mapping of the same kind throws, so each
        /// slot holds at most one. For example, two Value mappings on one node fail the whole
        /// write, not just that source.
        /// </summary>
        private static void CollectWriteMappings(
            List<UAClientDataMapping> dataMappings,
            out UAClientDataMapping? attributeDataMapping,
            out UAClientDataMapping? valueMapping,
            out UAClientDataMapping? serverTimestampMapping,
            out UAClientDataMapping? serverTimestampLocalMapping,
            out UAClientDataMapping? sourceTimestampMapping,
            out UAClientDataMapping? sourceTimestampLocalMapping,
            out UAClientDataMapping? statusCodeMapping)
        {
            attributeDataMapping = null;
            valueMapping = null;
            serverTimestampMapping = null;
            serverTimestampLocalMapping = null;
            sourceTimestampMapping = null;
            sourceTimestampLocalMapping = null;
            statusCodeMapping = null;

            // Throws out of the loop and out of ProcessWrites, so one duplicated kind aborts the
            // batch before any write call is made.
            foreach (var dataMapping in dataMappings)
            {
                switch (dataMapping.Kind)
                {
                    case UADataMappingKind.AttributeData:
                        if (attributeDataMapping != null)
                        {
                            throw new ExecutionException(Resource1.UAMapper_Write_MoreThanOneAttributeDataMapping)
                                .SetErrorId("BriviNex.{FE70AF40}");
                        }
                        attributeDataMapping = dataMapping;
                        break;
                    case UADataMappingKind.Value:
                        if (valueMapping != null)
                        {
                            throw new ExecutionException(Resource1.UAMapper_Write_MoreThanOneValueMapping)
                                .SetErrorId("BriviNex.{B3CC5135}");
                        }
                        valueMapping = dataMapping;
                        break;
                    case UADataMappingKind.ServerTimestamp:
                        if (serverTimestampMapping != null)
                        {
                            throw new ExecutionException(Resource1.UAMapper_Write_MoreThanOneServerTimestampMapping)
                                .SetErrorId("BriviNex.{A7D7875C}");
                        }
                        serverTimestampMapping = dataMapping;
                        break;
                    case UADataMappingKind.ServerTimestampLocal:
                        if (serverTimestampLocalMapping != null)
                        {
                            // The local variant reuses the message of the non-local kind but has
                            // its own error id, so the two can be told apart by id.
                            throw new ExecutionException(Resource1.UAMapper_Write_MoreThanOneServerTimestampMapping)
                                .SetErrorId("BriviNex.{EE8A97CC}");
                        }
                        serverTimestampLocalMapping = dataMapping;
                        break;
                    case UADataMappingKind.SourceTimestamp:
                        if (sourceTimestampMapping != null)
                        {
                            throw new ExecutionException(Resource1.UAMapper_Write_MoreThanOneSourceTimestampMapping)
                                .SetErrorId("BriviNex.{2FA01D51}");
                        }
                        sourceTimestampMapping = dataMapping;
                        break;
                    case UADataMappingKind.SourceTimestampLocal:
                        if (sourceTimestampLocalMapping != null)
                        {
                            // Same message as the SourceTimestamp case; only the error id differs.
                            throw new ExecutionException(Resource1.UAMapper_Write_MoreThanOneSourceTimestampMapping)
                                .SetErrorId("BriviNex.{E4BBCD07}");
                        }
                        sourceTimestampLocalMapping = dataMapping;
                        break;
                    case UADataMappingKind.StatusCode:
                        if (statusCodeMapping != null)
                        {
                            throw new ExecutionException(Resource1.UAMapper_Write_MoreThanOneStatusCodeMapping)
                                .SetErrorId("BriviNex.{887F6903}");
                        }
                        statusCodeMapping = dataMapping;
                        break;
                }
            }
        }

        /// <summary>
        /// Builds arguments for the bulk value-only write. The value is converted to the mapping's
        /// attribute type, and the data mappings list travels as State so results can be routed
        /// back to them.
        /// </summary>
        [NotNull]
        private static BriviNex.EasyOpc.UA.OperationModel.UAWriteValueArguments ObtainWriteValueArguments(
            [NotNull] UAClientDataMappingSource dataMappingSource, [NotNull] UAClientDataMapping valueMapping, [CanBeNull] object? state)
        {
            // A null value is not rejected here, unlike attribute data, status code and
            // timestamps.
            var valueArgument = valueMapping.GetTargetValue(valueMapping.AttributeType);
            return new BriviNex.EasyOpc.UA.OperationModel.UAWriteValueArguments(dataMappingSource.EndpointDescriptor,
                dataMappingSource.NodeDescriptor, valueArgument, dataMappingSource.IndexRangeList, valueMapping.AttributeType)
            {
                State = state,
                AttributeId = dataMappingSource.AttributeId
            };
        }

        [NotNull]
        private static BriviNex.EasyOpc.UA.OperationModel.UAWriteArguments ObtainWriteArguments(
            [NotNull] UAClientDataMappingSource dataMappingSource, [NotNull] UAClientDataMapping attributeDataMapping, [CanBeNull] object? state)
        {
            // Get attribute
            var attributeDataType = attributeDataMapping.GetAttributeDataType();
            // Whole attribute data is required. A null target raises a ValidationException, which
            // the caller reports against this source only.
            var attributeData = (UAAttributeData?) attributeDataMapping.GetTargetValue(attributeDataType);
            if (attributeData == null)
            {
                throw new ValidationException(Resource1.UAMapper_Write_AttributeDataIsNull, attributeDataMapping)
                    .SetErrorId("BriviNex.{3EB547E9}");
            }

            return new BriviNex.EasyOpc.UA.OperationModel.UAWriteArguments(dataMappingSource.EndpointDescriptor,
                dataMappingSource.NodeDescriptor, attributeData, dataMappingSource.IndexRangeList, attributeDataMapping.AttributeType)
            {
                State = state,
                AttributeId = dataMappingSource.AttributeId
            };
        }

        /// <summary>
        /// Builds a full attribute write from separate value, status code and timestamp mappings.
        /// The caller guarantees that statusCodeMapping is set and that at least one mapping exists
        /// for each timestamp pair.
        /// </summary>
        [NotNull]
        private static BriviNex.EasyOpc.UA.OperationModel.UAWriteArguments ObtainWriteArguments(
            [NotNull] UAClientDataMappingSource dataMappingSource, [NotNull] UAClientDataMapping valueMapping,
            [CanBeNull] UAClientDataMapping? sourceTimestampMapping, [CanBeNull] UAClientDataMapping? sourceTimestampLocalMapping,
            [CanBeNull] UAClientDataMapping? serverTimestampMapping, [CanBeNull] UAClientDataMapping? serverTimestampLocalMapping,
            [NotNull] UAClientDataMapping statusCodeMapping, [CanBeNull] object? state)
        {
            // Get value
            var value = valueMapping.GetTargetValue(valueMapping.AttributeType);

            // Get status code
            var statusCode = (UAStatusCode?) statusCodeMapping.GetTargetValue(typeof(UAStatusCode));
            // A null status code is rejected rather than defaulted, so an unset target fails this
            // source only.
            if (statusCode == null)
            {
                throw new ValidationException(Resource1.UAMapper_StatusCodeIsNull, statusCodeMapping)
                    .SetErrorId("BriviNex.{BD691996}");
            }

            // Timestamps are added after construction. For each pair, the UTC mapping wins when
            // both UTC and local mappings are present, and the local one is then ignored.
            UAAttributeData attributeData = new UAAttributeData(value, statusCode);

            // Server timestamp
            if (serverTimestampMapping != null)
            {
                var serverTimestamp = (DateTime?) serverTimestampMapping.GetTargetValue(typeof(DateTime?));
                if (serverTimestamp == null)
                {
                    throw new ValidationException(Resource1.UAMapper_Write_ServerTimestampIsNull, serverTimestampMapping)
                        .SetErrorId("BriviNex.{7F0BD0B7}");
                }
                attributeData.ServerTimestamp = serverTimestamp.Value;
            }
            else
            {
                // The null-forgiving operator rests on the caller's check that one of the two
                // server timestamp mappings is present.
                var serverTimestampLocal = (DateTime?) serverTimestampLocalMapping!.GetTargetValue(typeof(DateTime?));
                if (serverTimestampLocal == null)
                {
                    throw new ValidationException(Resource1.UAMapper_Write_ServerTimestampLocalIsNull, serverTimestampLocalMapping)
                        .SetErrorId("BriviNex.{8591D96E}");
                }
                attributeData.ServerTimestampLocal = serverTimestampLocal.Value;
            }

            // Source timestamp
            if (sourceTimestampMapping != null)
            {
                var sourceTimestamp = (DateTime?) sourceTimestampMapping.GetTargetValue(typeof(DateTime?));
                if (sourceTimestamp == null)
                {
                    throw new ValidationException(Resource1.UAMapper_Write_SourceTimestampIsNull, sourceTimestampMapping)
                        .SetErrorId("BriviNex.{369204F3}");
                }
                attributeData.SourceTimestamp = sourceTimestamp.Value;
            }
            else
            {
                // Safe by the same caller precondition for the source timestamp pair.
                var sourceTimestampLocal = (DateTime?) sourceTimestampLocalMapping!.GetTargetValue(typeof(DateTime?));
                if (sourceTimestampLocal == null)
                {
                    throw new ValidationException(Resource1.UAMapper_Write_SourceTimestampLocalIsNull, sourceTimestampLocalMapping)
                        .SetErrorId("BriviNex.{186BD230}");
                }
                attributeData.SourceTimestampLocal = sourceTimestampLocal.Value;
            }

            // The type hint comes from the value mapping, since the status code and timestamps
            // only carry metadata.
            return new BriviNex.EasyOpc.UA.OperationModel.UAWriteArguments(dataMappingSource.EndpointDescriptor,
                dataMappingSource.NodeDescriptor, attributeData, dataMappingSource.IndexRangeList, valueMapping.AttributeType)
            {
                State = state,
                AttributeId = dataMappingSource.AttributeId
            };
        }
    }
    #endregion
}
