/*
 * Exposes the directory methods of an OPC UA Global Discovery Server (GDS) as typed client calls.
 * Each public operation checks its arguments first and the disposed state next. It then invokes a
 * method on the GDS Directory object through LicensedClient.CallMethod and reads the typed outputs
 * from the returned array by position. A failing UAException is rethrown as a new UAException that
 * carries an operation-specific message and error ID, wrapping the original's inner exception.
 * QueryApplications retries without the application-type argument when the server reports missing
 * arguments, then filters the results locally. Register and update first pass the record through
 * AdjustApplicationRecordToGds, which may read the server's product URI and fill empty lists on a
 * clone.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Runtime.InteropServices;
using System.Runtime.Serialization;
using JetBrains.Annotations;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Extensions;
using BriviNex.BaseLib.Extensions.Internal;
using BriviNex.BaseLib.Portable;
using BriviNex.BaseLib.Testing;
using BriviNex.EasyOpc.UA.AddressSpace;
using BriviNex.EasyOpc.UA.AddressSpace.Standard;
using BriviNex.EasyOpc.UA.Discovery;
using BriviNex.EasyOpc.UA.Extensions;
using BriviNex.EasyOpc.UA.Gds.AddressSpace;
using BriviNex.EasyOpc.UA.OperationModel;

namespace BriviNex.EasyOpc.UA.Gds
{
    /// <summary>
    /// The core part of the <see cref="EasyUAGlobalDiscoveryClient"/> object.
    /// </summary>
    [Serializable, ComVisible(false)]
    [Description("The core part of the EasyUAGlobalDiscoveryClient object.")]
    [DisplayName("AlleRo Global Discovery Client Core")]
    [Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    public class EasyUAGlobalDiscoveryClientCore :
        EasyUASpecializedClient, IEasyUAGlobalDiscoveryClient
    {
        /// <summary>
        /// Error ID that UpdateApplication attaches when the server answers BadInvalidArgument.
        /// Unlike the inline IDs elsewhere it is a named internal constant, so other code in the
        /// assembly can compare a caught exception's error ID against it.
        /// </summary>
        internal const string UpdateApplicationInvalidArgumentErrorId = "BriviNex.{B022C291}";
        /// <summary>
        /// Error ID that UpdateApplication attaches when the server answers BadNotFound. It is the
        /// counterpart of the constant above and is matched the same way.
        /// </summary>
        internal const string UpdateApplicationNotFoundErrorId = "BriviNex.{5216D401}";

        #region Construction and destruction

        /// <summary>
        /// Default constructor.
        /// </summary>
        public EasyUAGlobalDiscoveryClientCore()
            : base(null, typeof(EasyUAGlobalDiscoveryClientCore), "EasyUAGlobalDiscoveryClient")
        {
        }

        /// <summary>
        /// Copy constructor.
        /// </summary>
        /// <param name="globalDiscoveryClient">The original object to make a copy of.</param>
        public EasyUAGlobalDiscoveryClientCore([NotNull] EasyUAGlobalDiscoveryClientCore globalDiscoveryClient)
            : base(globalDiscoveryClient.PassThroughNonNull(nameof(globalDiscoveryClient)))
        {
        }

        /// <summary>
        /// Constructor that uses a specified client.
        /// </summary>
        /// <param name="originalClient">The original client object to make a copy of.</param>
        /// <seealso cref="EasyUASpecializedClient(IEasyUAClient, Type, string)"/>
        public EasyUAGlobalDiscoveryClientCore([NotNull] IEasyUAClient originalClient)
            : base(originalClient.PassThroughNonNull(nameof(originalClient)), typeof(EasyUAGlobalDiscoveryClientCore),
                "EasyUAGlobalDiscoveryClient")
        {
        }

        /// <summary>
        /// Constructor used during serialization.
        /// </summary>
        /// <param name="info">The place to get serialized data from.</param>
        /// <param name="context">The streaming context.</param>
        protected EasyUAGlobalDiscoveryClientCore([NotNull] SerializationInfo info, StreamingContext context)
            : base(info.PassThroughNonNull(nameof(info)), context)
        {
        }

        #endregion

        #region Methods

        /// <summary>
        /// The class holds no state of its own, so a clone is simply a new instance built by the
        /// copy constructor, which hands everything to the base copy constructor.
        /// </summary>
        public override object Clone()
        {
            return DeepClone();
        }

        public override object? GetService(Type serviceType)
        {
            // Validated before the base lookup, so a null type fails here with this method's
            // parameter name.
            serviceType.RequiresNotNull(nameof(serviceType));

            // The base class is asked first, so any service it provides takes precedence over the
            // answers below.
            var serviceResult = base.GetService(serviceType);
            if (serviceResult != null) return serviceResult;

            // The only service this class adds is its own GDS interface. Every other unknown type
            // yields null.
            if (serviceType == typeof(IEasyUAGlobalDiscoveryClient)) return this;

            return null;
        }

        /// <inheritdoc />
        [Throws(typeof(ArgumentNullException))]
        [Throws(typeof(ObjectDisposedException))]
        [Throws(typeof(UAException))]
        public UAApplicationRecordDataType[] FindApplications(UAEndpointDescriptor gdsEndpointDescriptor, string applicationUriString)
        {
            // The argument checks run before the disposed check, so a null argument reports
            // ArgumentNullException even on a disposed object.
            gdsEndpointDescriptor.RequiresNotNull(nameof(gdsEndpointDescriptor));
            applicationUriString.RequiresNotNull(nameof(applicationUriString));
            Always.RequiresState<ObjectDisposedException>(!IsDisposed);

            var methodId = UAGdsMethodIds.DirectoryType_FindApplications;
            object[] methodResult;
            try
            {
                // The Directory method takes a single input argument: the application URI string,
                // passed unchanged.
                methodResult = LicensedClient.CallMethod(gdsEndpointDescriptor, UAGdsObjectIds.Directory,
                    methodId, new object[] { applicationUriString });
            }
            catch (UAException exception)
            {
                // Only UAException is translated. The new exception keeps the original's inner
                // exception rather than the original itself, and it names both the URI and the
                // endpoint.
                throw UAException.Create(
                    new CustomException(
                            $"Error finding OPC UA applications for URI \"{applicationUriString}\" in GDS \"{gdsEndpointDescriptor}\".",
                            exception.InnerException)
                        .SetErrorId("BriviNex.{82C2F70B}"));
            }

            // Output 0 is read with the retrieval variant that can return null, which is why the
            // null handling below exists.
            var result = UAUtilities.RetrieveMethodOutput<UAApplicationRecordDataType[]>(methodId, methodResult, 0);

            // Null entries in the returned array are dropped. For example, [r1, null, r2] becomes
            // [r1, r2].
            if (result != null)
                return result.Where(type => type != null).ToArray();

            // A missing or null output becomes an empty array, so this method never returns null.
            return [];
        }

        /// <inheritdoc />
        [Throws(typeof(ArgumentNullException))]
        [Throws(typeof(ObjectDisposedException))]
        [Throws(typeof(UAException))]
        public UAApplicationRecordDataType GetApplication(UAEndpointDescriptor gdsEndpointDescriptor, UANodeId applicationId)
        {
            // As in FindApplications, the arguments are checked before the disposed state.
            gdsEndpointDescriptor.RequiresNotNull(nameof(gdsEndpointDescriptor));
            applicationId.RequiresNotNull(nameof(applicationId));
            Always.RequiresState<ObjectDisposedException>(!IsDisposed);

            var methodId = UAGdsMethodIds.DirectoryType_GetApplication;
            object[] methodResult;
            try
            {
                // The node ID is the sole input argument of the Directory method.
                methodResult = LicensedClient.CallMethod(gdsEndpointDescriptor, UAGdsObjectIds.Directory,
                    methodId, new object[] { applicationId });
            }
            catch (UAException exception)
            {
                throw UAException.Create(
                    new CustomException($"Error getting an OPC UA application with ID \"{applicationId}\" from GDS \"{gdsEndpointDescriptor}\".", exception.InnerException).SetErrorId("BriviNex.{38A6AF58}"));
            }

            // The non-null retrieval variant is used here, so there is no empty fallback as in
            // FindApplications.
            var result = UAUtilities.RetrieveMethodOutputNonNull<UAApplicationRecordDataType>(methodId, methodResult, 0);

            return result;
        }

        /// <inheritdoc />
        [Throws(typeof(ArgumentNullException))]
        [Throws(typeof(ArgumentOutOfRangeException))]
        [Throws(typeof(ObjectDisposedException))]
        [Throws(typeof(UAException))]
        public void QueryApplications(UAEndpointDescriptor gdsEndpointDescriptor,
            [ValueLimits(0, uint.MaxValue)] long startingRecordId, [ValueLimits(0, uint.MaxValue)] long maximumRecordsToReturn,
            string applicationName, string applicationUriString, UAApplicationTypes applicationTypes,
            string productUriString, IEnumerable<string> serverCapabilities,
            out DateTime lastCounterResetTime, out long nextRecordId, out UAApplicationDescription[] applications)
        {
            gdsEndpointDescriptor.RequiresNotNull(nameof(gdsEndpointDescriptor));
            // The long parameters must fit into uint because they are cast to uint when the
            // argument array is built. Values such as -1 or 4294967296 are rejected here instead
            // of wrapping silently in the cast.
            Always.Requires<ArgumentOutOfRangeException>(startingRecordId is >= 0 and <= uint.MaxValue, nameof(startingRecordId));
            Always.Requires<ArgumentOutOfRangeException>(maximumRecordsToReturn is >= 0 and <= uint.MaxValue, nameof(maximumRecordsToReturn));
            applicationName.RequiresNotNull(nameof(applicationName));
            applicationUriString.RequiresNotNull(nameof(applicationUriString));
            productUriString.RequiresNotNull(nameof(productUriString));
            serverCapabilities.RequiresNotNull(nameof(serverCapabilities));
            // The disposed check comes after all argument checks, matching the other operations.
            Always.RequiresState<ObjectDisposedException>(!IsDisposed);

            var objectId = UAGdsObjectIds.Directory;
            var methodId = UAGdsMethodIds.Directory_QueryApplications;
            // Only the Server and Client flags are mapped into the mask, as 1 and 2. For example,
            // Server|Client gives 3 and Client alone gives 2; any other flag contributes nothing.
            long applicationTypeMask = 0;
            if ((applicationTypes & UAApplicationTypes.Server) != 0)
                applicationTypeMask |= 1;
            if ((applicationTypes & UAApplicationTypes.Client) != 0)
                applicationTypeMask |= 2;
            // The position of each argument matters. The type mask sits at index 4, and the retry
            // below removes exactly that index.
            object[] arguments =
            {
                (uint)startingRecordId, (uint)maximumRecordsToReturn, applicationName, applicationUriString,
                (uint)applicationTypeMask, productUriString, serverCapabilities.ToArray()
            };
            object[] methodResult;
            // Records whether the server received the type mask. When it did not, the results are
            // filtered on the client after the call.
            bool isApplicationTypesNative = true;
            try
            {
                methodResult = LicensedClient.CallMethod(gdsEndpointDescriptor, objectId, methodId, arguments);
            }
            catch (UAException exception)
            {
                // The inner exception is inspected because the service result lives on the
                // UAServiceException that the caught UAException wraps.
                var serviceException = exception.InnerException as UAServiceException;
                // Only BadArgumentsMissing triggers the retry. Any other failure, or an inner
                // exception of another type, goes to the generic wrap in the else branch.
                if (serviceException is not null && (UACodeBits)serviceException.ServiceResult == UACodeBits.BadArgumentsMissing)
                {
                    // Remove the application type argument.
                    arguments = arguments.ToList().Where((_, i) => i != 4).ToArray();
                    isApplicationTypesNative = false;
                    // This retry runs inside the catch block, outside any try. If the retry fails,
                    // its exception propagates as CallMethod raised it, without this method's
                    // message or error ID.
                    methodResult = LicensedClient.CallMethod(gdsEndpointDescriptor, objectId, methodId, arguments);
                }
                else
                {
                    throw UAException.Create(new CustomException(
                            $"Error querying OPC UA applications from GDS \"{gdsEndpointDescriptor}\".", exception.InnerException)
                        .SetErrorId("BriviNex.{C357A58D}"));
                }
            }

            // The outputs are read by position: 0 is the last counter reset time, 1 the next
            // record ID, 2 the descriptions.
            var lastCounterResetTimeResult = UAUtilities.RetrieveMethodOutputNonNull<DateTime>(methodId, methodResult, 0);
            // The next record ID uses the retrieval variant that may return a default rather than
            // insisting on a value.
            var nextRecordIdResult = UAUtilities.RetrieveMethodOutput<long>(methodId, methodResult, 1);
            var applicationsResult = UAUtilities.RetrieveMethodOutputNonNull<UAApplicationDescription[]>(methodId, methodResult, 2);

            // Only results from the reduced call are filtered, the way the server mask does: a
            // description passes when it has any requested flag, and with an empty mask every
            // description passes.
            if (!isApplicationTypesNative)
            {
                // Filter the result.
                applicationsResult = applicationsResult
                    .Where(description => applicationTypeMask == 0 || (description.ApplicationType & applicationTypes) != 0)
                    .ToArray();
            }

            // The out parameters are assigned only after every output has been retrieved and
            // filtered, so a retrieval failure leaves them unset for the caller.
            lastCounterResetTime = lastCounterResetTimeResult;
            nextRecordId = nextRecordIdResult;
            applications = applicationsResult;
        }

        /// <inheritdoc />
        [Throws(typeof(ArgumentNullException))]
        [Throws(typeof(ArgumentOutOfRangeException))]
        [Throws(typeof(ObjectDisposedException))]
        [Throws(typeof(UAException))]
        public void QueryServers(UAEndpointDescriptor gdsEndpointDescriptor,
            [ValueLimits(0, uint.MaxValue)] long startingRecordId, [ValueLimits(0, uint.MaxValue)] long maximumRecordsToReturn,
            string applicationName, string applicationUriString,
            string productUriString, IEnumerable<string> serverCapabilities,
            out DateTime lastCounterResetTime, out UAServerOnNetwork[] serverOnNetworkArray)
        {
            gdsEndpointDescriptor.RequiresNotNull(nameof(gdsEndpointDescriptor));
            // Same uint range rule as in QueryApplications, because both record values are cast to
            // uint below.
            Always.Requires<ArgumentOutOfRangeException>(startingRecordId is >= 0 and <= uint.MaxValue, nameof(startingRecordId));
            Always.Requires<ArgumentOutOfRangeException>(maximumRecordsToReturn is >= 0 and <= uint.MaxValue, nameof(maximumRecordsToReturn));
            applicationName.RequiresNotNull(nameof(applicationName));
            applicationUriString.RequiresNotNull(nameof(applicationUriString));
            productUriString.RequiresNotNull(nameof(productUriString));
            serverCapabilities.RequiresNotNull(nameof(serverCapabilities));
            Always.RequiresState<ObjectDisposedException>(!IsDisposed);

            var objectId = UAGdsObjectIds.Directory;
            var methodId = UAGdsMethodIds.Directory_QueryServers;
            // Six arguments in a fixed order. Unlike QueryApplications, there is no
            // application-type mask and no retry path.
            object[] arguments =
            {
                (uint)startingRecordId, (uint)maximumRecordsToReturn, applicationName, applicationUriString,
                productUriString, serverCapabilities.ToArray()
            };
            object[] methodResult;
            try
            {
                methodResult = LicensedClient.CallMethod(gdsEndpointDescriptor, objectId, methodId, arguments);
            }
            catch (UAException exception)
            {
                // Every UAException is wrapped the same way. No service result gets special
                // handling in this method.
                throw UAException.Create(new CustomException(
                        $"Error querying OPC UA servers from GDS \"{gdsEndpointDescriptor}\".", exception.InnerException)
                    .SetErrorId("BriviNex.{A14882D5}"));
            }

            // Output 0 is the counter reset time and output 1 is the server array. Both must be
            // present.
            var lastCounterResetTimeResult = UAUtilities.RetrieveMethodOutputNonNull<DateTime>(methodId, methodResult, 0);
            var serverOnNetworkArrayResult = UAUtilities.RetrieveMethodOutputNonNull<UAServerOnNetwork[]>(methodId, methodResult, 1);

            lastCounterResetTime = lastCounterResetTimeResult;
            serverOnNetworkArray = serverOnNetworkArrayResult;
        }

        /// <inheritdoc />
        [Throws(typeof(ArgumentNullException))]
        [Throws(typeof(ObjectDisposedException))]
        [Throws(typeof(UAException))]
        public UANodeId RegisterApplication(UAEndpointDescriptor gdsEndpointDescriptor, UAApplicationRecordDataType applicationRecord)
        {
            gdsEndpointDescriptor.RequiresNotNull(nameof(gdsEndpointDescriptor));
            applicationRecord.RequiresNotNull(nameof(applicationRecord));
            Always.RequiresState<ObjectDisposedException>(!IsDisposed);

            var methodId = UAGdsMethodIds.Directory_RegisterApplication;
            object[] methodResult;
            try
            {
                // The adjustment runs inside the try because it may read a value from the server.
                // A UAException from that read is then wrapped with the registration message too.
                applicationRecord = AdjustApplicationRecordToGds(applicationRecord, gdsEndpointDescriptor);

                // The adjusted record, which may be a modified clone, is what gets sanitized and
                // sent. The caller's object is not changed by the adjustment.
                methodResult = LicensedClient.CallMethod(gdsEndpointDescriptor, UAGdsObjectIds.Directory,
                    methodId, new object[] { applicationRecord.Sanitize() });
            }
            catch (UAException exception)
            {
                // The message shows the record after adjustment, because the variable was
                // reassigned above.
                throw UAException.Create(
                    new CustomException(
                            $"Error registering OPC UA application to GDS \"{gdsEndpointDescriptor}\". Application record: {applicationRecord}.", exception.InnerException)
                        .SetErrorId("BriviNex.{19F38CF3}"));
            }

            // The registration result is the NodeId in output 0, which is the kind of identifier
            // GetApplication, UnregisterApplication and the update calls work with.
            var result = UAUtilities.RetrieveMethodOutputNonNull<UANodeId>(methodId, methodResult, 0);

            return result;
        }

        /// <inheritdoc />
        [Throws(typeof(ArgumentNullException))]
        [Throws(typeof(ObjectDisposedException))]
        [Throws(typeof(UAException))]
        public void UnregisterApplication(UAEndpointDescriptor gdsEndpointDescriptor, UANodeId applicationId)
        {
            gdsEndpointDescriptor.RequiresNotNull(nameof(gdsEndpointDescriptor));
            applicationId.RequiresNotNull(nameof(applicationId));
            Always.RequiresState<ObjectDisposedException>(!IsDisposed);

            try
            {
                // The Directory method produces no outputs that are read here; its result is
                // discarded, and success is signalled only by the absence of an exception.
                LicensedClient.CallMethod(gdsEndpointDescriptor, UAGdsObjectIds.Directory,
                    UAGdsMethodIds.Directory_UnregisterApplication, new object[] { applicationId });
            }
            catch (UAException exception)
            {
                throw UAException.Create(
                    new CustomException(
                            $"Error unregistering OPC UA application with ID \"{applicationId}\" from GDS \"{gdsEndpointDescriptor}\".", exception.InnerException)
                        .SetErrorId("BriviNex.{69D4D6E4}"));
            }
        }

        /// <inheritdoc />
        [Throws(typeof(ArgumentNullException))]
        [Throws(typeof(ObjectDisposedException))]
        [Throws(typeof(UAException))]
        public void UpdateApplication(UAEndpointDescriptor gdsEndpointDescriptor, UAApplicationRecordDataType applicationRecord)
        {
            gdsEndpointDescriptor.RequiresNotNull(nameof(gdsEndpointDescriptor));
            applicationRecord.RequiresNotNull(nameof(applicationRecord));
            Always.RequiresState<ObjectDisposedException>(!IsDisposed);

            try
            {
                // As in RegisterApplication, the adjustment runs inside the try, so a failure
                // while reading the product URI is reported as an update error.
                applicationRecord = AdjustApplicationRecordToGds(applicationRecord, gdsEndpointDescriptor);

                LicensedClient.CallMethod(gdsEndpointDescriptor, UAGdsObjectIds.Directory,
                    UAGdsMethodIds.Directory_UpdateApplication, new object[] { applicationRecord.Sanitize() });
            }
            catch (UAException exception)
            {
                // Only an inner UAServiceException can map to one of the two specific error IDs.
                // Any other inner exception falls through to the generic wrap below.
                if (exception.InnerException is UAServiceException serviceException)
                {
                    // BadInvalidArgument is mapped to the exported invalid-argument ID so callers
                    // can tell this case apart from other update failures.
                    if (serviceException.ServiceResult == UACodeBits.BadInvalidArgument)
                    {
                        throw UAException.Create(
                            new CustomException(
                                    $"Invalid argument updating OPC UA application in GDS \"{gdsEndpointDescriptor}\". Application record: {applicationRecord}.", exception.InnerException)
                                .SetErrorId(UpdateApplicationInvalidArgumentErrorId));
                    }

                    // BadNotFound is mapped to the exported not-found ID, kept distinct from the
                    // invalid-argument case.
                    if (serviceException.ServiceResult == UACodeBits.BadNotFound)
                    {
                        throw UAException.Create(
                            new CustomException(
                                    $"Application not found updating OPC UA application in GDS \"{gdsEndpointDescriptor}\". Application record: {applicationRecord}.", exception.InnerException)
                                .SetErrorId(UpdateApplicationNotFoundErrorId));
                    }
                }

                // All remaining failures receive a generic update error ID. This includes service
                // results other than the two above.
                throw UAException.Create(
                    new CustomException(
                            $"Error updating OPC UA application in GDS \"{gdsEndpointDescriptor}\". Application record: {applicationRecord}.", exception.InnerException)
                        .SetErrorId("BriviNex.{033CE280}"));
            }
        }

        /// <summary>
        /// Determines whether the client has the specified trait.
        /// </summary>
        /// <param name="trait">The trait.</param>
        /// <returns><c>true</c> if the client has the specified trait; otherwise, <c>false</c>.</returns>
        [Throws(typeof(ArgumentNullException))]
        public override bool HasTrait(object trait)
        {
            // The null check happens here so the exception names this method's parameter; the
            // decision itself is left entirely to the base class.
            return base.HasTrait(trait.PassThroughNonNull(nameof(trait)));
        }

        public override void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            // The null check comes before the base call, so the base never receives a null info.
            info.RequiresNotNull(nameof(info));
            // All serialized state belongs to the base class, which is why the serialization
            // constructor also only forwards to base.
            base.GetObjectData(info, context);
            // No new values.
        }

        [NotNull]
        [Throws(typeof(UAException))]
        private UAApplicationRecordDataType AdjustApplicationRecordToGds([NotNull] UAApplicationRecordDataType applicationRecord, [NotNull] UAEndpointDescriptor gdsEndpointDescriptor)
        {
            // Only records flagged as servers are ever changed. Client-only records are returned
            // as they are.
            if (applicationRecord.ApplicationType.HasFlag(UAApplicationTypes.Server))
            {
                // The server is contacted only when at least one of the two lists is empty.
                // Complete records skip the product URI read entirely.
                if (applicationRecord.DiscoveryUriStrings.Count == 0 || applicationRecord.ServerCapabilities.Count == 0)
                {
                    // The adjustment applies only to a GDS that reports one particular product
                    // URI. For any other product URI, the record is returned unchanged.
                    if (GetProductUriString(gdsEndpointDescriptor) == "http://somecompany.com/GlobalDiscoveryServer")
                    {
                        // Changes are made to a clone, so the caller's record stays as it was
                        // passed in.
                        applicationRecord = applicationRecord.TypedClone();
                        if (applicationRecord.DiscoveryUriStrings.Count == 0)
                        {
                            // Fills an empty discovery URI list with a single empty entry; a
                            // non-empty list is left untouched.
                            applicationRecord.DiscoveryUriStrings.Add("");
                        }

                        if (applicationRecord.ServerCapabilities.Count == 0)
                        {
                            // Fills an empty capabilities list with "NA". For example, a server
                            // record with discovery URIs [u] and no capabilities becomes a clone
                            // with [u] and ["NA"].
                            applicationRecord.ServerCapabilities.Add("NA");
                        }
                    }
                }
            }

            // Returns either the original instance or the adjusted clone. Callers must use this
            // return value rather than their own reference.
            return applicationRecord;
        }

        [NotNull]
        private EasyUAGlobalDiscoveryClientCore DeepClone()
        {
            // Goes through the public copy constructor, which rejects null and delegates the
            // copying to the base class.
            return new EasyUAGlobalDiscoveryClientCore(this);
        }

        [NotNull]
        [Throws(typeof(UAException))]
        private string GetProductUriString([NotNull] UAEndpointDescriptor endpointDescriptor)
        {
            // Reads the ServerStatus.BuildInfo.ProductUri variable on the given endpoint,
            // supplying an empty string as the default value. Each call is a separate read from
            // the server.
            return LicensedClient.ReadValueWithDefault<string>(endpointDescriptor,
                UAVariableIds.Server_ServerStatus_BuildInfo_ProductUri, "");
        }

        #endregion
    }
}
