/*
 * Wraps the Directory methods of an OPC UA Global Discovery Server (finding, getting, querying,
 * registering, unregistering and updating application records) as direct calls on a specialized
 * client. Each GDS operation checks its arguments and that the object is not disposed, then
 * invokes one Directory method through LicensedClient.CallMethod. A UAException from that call is
 * normally replaced by a new one whose message and error ID name the operation and the GDS
 * endpoint. Positional outputs are unpacked through UAUtilities. Register and update first pass
 * the record through AdjustApplicationRecordToGds, which may read the server's product URI, and
 * QueryApplications retries once without the application-type argument when the server reports
 * missing arguments.
 */
#nullable enable
#pragma warning disable 1591  // Missing XML comment for publicly visible type or member

namespace BriviNex.EasyOpc.UA.Gds
{
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Linq;
    using System.Runtime.InteropServices;
    using System.Runtime.Serialization;

    using JetBrains.Annotations;

    using BriviNex.BaseLib;
    using BriviNex.BaseLib.Annotations;
    using BriviNex.BaseLib.Testing;
    using BriviNex.BaseLib.Diagnostics;
    using BriviNex.BaseLib.Extensions.Internal;
    using BriviNex.BaseLib.Portable;
    using BriviNex.EasyOpc.UA;
    using BriviNex.EasyOpc.UA.AddressSpace;
    using BriviNex.EasyOpc.UA.AddressSpace.Standard;
    using BriviNex.EasyOpc.UA.Discovery;
    using BriviNex.EasyOpc.UA.Extensions;
    using BriviNex.EasyOpc.UA.Gds.AddressSpace;
    using BriviNex.EasyOpc.UA.OperationModel;

    // ReSharper disable InconsistentNaming

    /// <summary>The core part of the EasyUAGlobalDiscoveryClient object.</summary> 
    [Serializable, ComVisible(false)]
    [Description("The core part of the EasyUAGlobalDiscoveryClient object."), DisplayName("AlleRo Global Discovery Client Core")]
    [Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.83.1181.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    public class EasyUAGlobalDiscoveryClientCore : EasyUASpecializedClient, IEasyUAGlobalDiscoveryClient
    {
        #region Constants

        /// <summary>
        /// Error IDs attached when UpdateApplication gets a BadInvalidArgument or BadNotFound
        /// service result; as internal constants, other code in the assembly can compare an
        /// exception's ID against them instead of parsing its message.
        /// </summary>
        internal const string UpdateApplicationInvalidArgumentErrorId = "BriviNex.{B022C291}";
        internal const string UpdateApplicationNotFoundErrorId = "BriviNex.{5216D401}";

        #endregion

        /// <summary>Default constructor.</summary> 
        public EasyUAGlobalDiscoveryClientCore()
            : base(null, typeof(EasyUAGlobalDiscoveryClientCore), "EasyUAGlobalDiscoveryClient")
        {
        }

        /// <summary>Copy constructor.</summary> 
        public EasyUAGlobalDiscoveryClientCore(
            [NotNull] EasyUAGlobalDiscoveryClientCore globalDiscoveryClient)
            : base((EasyUASpecializedClient) Always.PassThroughNonNull(globalDiscoveryClient))
        {
        }

        /// <summary>Copy constructor for internal purposes.</summary> 
        public EasyUAGlobalDiscoveryClientCore(
            [NotNull] IEasyUAClient originalClient)
            : base(Always.PassThroughNonNull(originalClient), typeof(EasyUAGlobalDiscoveryClientCore),
                "EasyUAGlobalDiscoveryClient")
        {
        }

        #region Serialization

        /// <summary>Protected constructor for deserialization of the object.</summary> 
        protected EasyUAGlobalDiscoveryClientCore(
            [NotNull] SerializationInfo info, StreamingContext context)
            : base(Always.PassThroughNonNull(info), context)
        {
        }
        #endregion

        #region Cloning

        /// <summary>Creates a deep copy of this instance.</summary> 
        /// <returns>
        /// Returns a copy of this instance.
        /// </returns>
        public override object Clone()
        {
            // Delegates to DeepClone, which builds the copy by passing this instance to the copy
            // constructor that takes an EasyUAGlobalDiscoveryClientCore.
            return (DeepClone());
        }
        #endregion

        /// <summary>Gets the service object.</summary>
        /// <param name="serviceType">Type of service object to get.</param>
        /// <returns>Service object; null if not found.</returns>
        public override object GetService(Type serviceType)
        {
            // A null serviceType is rejected before anything is queried. The lookup asks the base
            // class first and only then this class's own IEasyUAGlobalDiscoveryClient interface,
            // so a base-class answer for that type would take precedence.
            Always.RequiresNotNull(serviceType, "serviceType");

            // Query the base class
            object serviceObject = base.GetService(serviceType);
            if (serviceObject != null)
                return serviceObject;

            if (serviceType == typeof(IEasyUAGlobalDiscoveryClient))
                return this;

            // Any type that neither the base nor this class recognizes yields null rather than an
            // exception.
            return null;
        }

        /// <summary>
        /// Finds the OPC UA applications with the specified application URI among registered applications in a
        /// Global Discovery Server.
        /// </summary>
        /// <param name="gdsEndpointDescriptor">Endpoint descriptor of the Global Discovery Server.</param>
        /// <param name="applicationUriString">Application URI string.</param>
        /// <returns>Application records of the applications found.</returns>
        [Throws(typeof(ArgumentNullException))]
        [Throws(typeof(ObjectDisposedException))]
        [Throws(typeof(UAException))]
        public UAApplicationRecordDataType[] FindApplications(
            UAEndpointDescriptor gdsEndpointDescriptor,
            string applicationUriString)
        {
            // Arguments and the disposed state are checked before any call goes to the server.
            Always.RequiresNotNull(gdsEndpointDescriptor, nameof(gdsEndpointDescriptor));
            Always.RequiresNotNull(applicationUriString, nameof(applicationUriString));
            Always.RequiresState<ObjectDisposedException>(!IsDisposed);

            UANodeId methodId = UAGdsMethodIds.DirectoryType_FindApplications;
            object[] methodOutput;
            try
            {
                // The URI is the single input argument to the Directory object's FindApplications
                // method. A UAException here is replaced by a new one whose message names the URI
                // and the GDS, keeping only the original's inner exception.
                methodOutput = LicensedClient.CallMethod(gdsEndpointDescriptor,
                    UAGdsObjectIds.Directory, methodId,
                    new object[]
                    {
                        applicationUriString
                    });
            }
            catch (UAException exception)
            {
                throw UAException.Create(new CustomException($"Error finding OPC UA applications for URI \"{applicationUriString}\" in GDS \"{gdsEndpointDescriptor}\".", exception.InnerException).SetErrorId("BriviNex.{82C2F70B}"));
            }
            UAApplicationRecordDataType[] value = UAUtilities.RetrieveMethodOutput<UAApplicationRecordDataType[]>(
                methodId, methodOutput, 0);
            // A null output array becomes an empty array, and null entries are dropped, so callers
            // never see null elements; for example, a returned [recordA, null, recordB] yields
            // [recordA, recordB].
            if (value != null)
                return value.Where(type => type != null).ToArray();
            return Array.Empty<UAApplicationRecordDataType>();
        }

        /// <summary>
        /// Gets a record of the OPC UA application with the specified application ID, from the Global Discovery
        /// Server.
        /// </summary>
        /// <param name="gdsEndpointDescriptor">Endpoint descriptor of the Global Discovery Server.</param>
        /// <param name="applicationId">ID of the application.</param>
        /// <returns>Application records of the application.</returns>
        [Throws(typeof(ArgumentNullException))]
        [Throws(typeof(ObjectDisposedException))]
        [Throws(typeof(UAException))]
        public UAApplicationRecordDataType GetApplication(
            UAEndpointDescriptor gdsEndpointDescriptor,
            UANodeId applicationId)
        {
            Always.RequiresNotNull(gdsEndpointDescriptor, nameof(gdsEndpointDescriptor));
            Always.RequiresNotNull(applicationId, nameof(applicationId));
            Always.RequiresState<ObjectDisposedException>(!IsDisposed);

            // Same call pattern as FindApplications, with the application ID node as the only
            // input argument.
            UANodeId methodId = UAGdsMethodIds.DirectoryType_GetApplication;
            object[] methodOutput;
            try
            {
                methodOutput = LicensedClient.CallMethod(gdsEndpointDescriptor,
                    UAGdsObjectIds.Directory, methodId,
                    new object[]
                    {
                        applicationId
                    });
            }
            catch (UAException exception)
            {
                throw UAException.Create(new CustomException($"Error getting an OPC UA application with ID \"{applicationId}\" from GDS \"{gdsEndpointDescriptor}\".", exception.InnerException).SetErrorId("BriviNex.{38A6AF58}"));
            }
            // The single output is taken with RetrieveMethodOutputNonNull rather than the plain
            // variant used in FindApplications, and no local null handling follows.
            return UAUtilities.RetrieveMethodOutputNonNull<UAApplicationRecordDataType>(
                methodId, methodOutput, 0);
        }

        /// <summary>
        /// Queries applications registered in a Global Discovery
        /// Server.
        /// </summary>
        /// <param name="gdsEndpointDescriptor">Endpoint descriptor of the Global Discovery Server.</param>
        /// <param name="applicationName">Application name string.</param>
        /// <param name="applicationUriString">Application URI string.</param>
        [Throws(typeof(ArgumentNullException))]
        [Throws(typeof(ArgumentOutOfRangeException))]
        [Throws(typeof(ObjectDisposedException))]
        [Throws(typeof(UAException))]
        public void QueryApplications(
            UAEndpointDescriptor gdsEndpointDescriptor,
            [ValueLimits(0, UInt32.MaxValue)] long startingRecordId,
            [ValueLimits(0, UInt32.MaxValue)] long maximumRecordsToReturn, string applicationName,
            string applicationUriString,
            UAApplicationTypes applicationTypes,
            string productUriString,
            IEnumerable<string> serverCapabilities,
            out DateTime lastCounterResetTime,
            out long nextRecordId,
            out UAApplicationDescription[] applications)
        {
            Always.RequiresNotNull(gdsEndpointDescriptor, nameof(gdsEndpointDescriptor));
            // Record IDs and counts arrive as long but the GDS method takes UInt32, so both must
            // lie in 0..UInt32.MaxValue for the casts below to keep their value; 4294967295
            // passes, while -1 or 4294967296 throws ArgumentOutOfRangeException.
            Always.Requires<ArgumentOutOfRangeException>(
                (0 <= startingRecordId) && (startingRecordId <= UInt32.MaxValue), nameof(startingRecordId));
            Always.Requires<ArgumentOutOfRangeException>(
                (0 <= maximumRecordsToReturn) && (maximumRecordsToReturn <= UInt32.MaxValue), nameof(maximumRecordsToReturn));
            // These checks reject null only; the strings and capabilities are forwarded to the
            // server unchanged.
            Always.RequiresNotNull(applicationName, nameof(applicationName));
            Always.RequiresNotNull(applicationUriString, nameof(applicationUriString));
            Always.RequiresNotNull(productUriString, nameof(productUriString));
            Always.RequiresNotNull(serverCapabilities, nameof(serverCapabilities));
            Always.RequiresState<ObjectDisposedException>(!IsDisposed);

            UANodeId objectId = UAGdsObjectIds.Directory;
            UANodeId methodId = UAGdsMethodIds.Directory_QueryApplications;

            // The flags enum is translated bit by bit into the numeric mask sent to the server:
            // Server adds 1 and Client adds 2, so Server|Client becomes 3 and a value with neither
            // flag becomes 0. No other flag of UAApplicationTypes is carried into the mask.
            long applicationTypesLong = 0;
            if ((applicationTypes & UAApplicationTypes.Server) != 0)
                applicationTypesLong |= 1;
            if ((applicationTypes & UAApplicationTypes.Client) != 0)
                applicationTypesLong |= 2;

            // The server reads arguments by position; the application-type mask sits at index 4,
            // which the fallback below relies on when it removes that element.
            object[] inputArguments = new object[]
                {
                    (UInt32)startingRecordId, (UInt32)maximumRecordsToReturn, applicationName, applicationUriString,
                    (UInt32)applicationTypesLong, productUriString, serverCapabilities.ToArray(),
                };
            object[] methodOutput;
            bool needsFilteringOfOutput = true;
            // If the server rejects the call with BadArgumentsMissing, the call is repeated once
            // with the type mask removed, leaving six arguments, and the flag is cleared so that
            // the types are filtered on the client instead. Any other UAException is wrapped and
            // rethrown. A UAException from the repeated call is not wrapped by this method and
            // reaches the caller as raised.
            try
            {
                methodOutput = LicensedClient.CallMethod(gdsEndpointDescriptor, objectId, methodId, inputArguments);
            }
            catch (UAException exception)
            {
                //  QueryApplications in GDS 1160.1 returns the exception BadArgumentsMissing when trying to filter on application types
                if (exception.InnerException is UAServiceException uaException && uaException.ServiceResult == UACodeBits.BadArgumentsMissing)
                {
                    // Remove the ApplicationType.
                    inputArguments = inputArguments.ToList().Where((_, i) => i != 4).ToArray();
                    needsFilteringOfOutput = false; // the server does not filter the output in the new method call
                    // The second call to LicensedClient.CallMethod() should throw the original exception
                    //  in the case that the original exception was not due to exceeding the number of input arguments.                     
                    methodOutput = LicensedClient.CallMethod(gdsEndpointDescriptor, objectId, methodId, inputArguments); 
                }
                else
                {
                    throw UAException.Create(new CustomException($"Error querying OPC UA applications from GDS \"{gdsEndpointDescriptor}\".", exception.InnerException).SetErrorId("BriviNex.{C357A58D}"));
                }
            }

            // Outputs are positional: index 0 is the time of the last counter reset, index 1 the
            // next record ID and index 2 the application descriptions.
            lastCounterResetTime = UAUtilities.RetrieveMethodOutputNonNull<DateTime>(methodId, methodOutput, 0);
            nextRecordId = UAUtilities.RetrieveMethodOutput<Int64>(methodId, methodOutput, 1);  // It could be NULL when UAC_UNSIGNED is rejected by the underlying OPC UA implementation
            // After a fallback call, a description is kept when no type was requested (mask 0) or
            // when its ApplicationType shares a flag with the requested types; for example, asking
            // for Server drops a description whose type is Client only. When the first call
            // succeeded, the array is kept as the server sent it.
            applications = UAUtilities.RetrieveMethodOutputNonNull<UAApplicationDescription[]>(
                methodId, methodOutput, 2);

            // filter Output if the ApplicationTypes InputArgument did not pass in the method with all InputArguments
            if (!needsFilteringOfOutput)
                applications = applications
                    .Where(description => applicationTypesLong == 0 || (description.ApplicationType & applicationTypes) != 0).ToArray();
        }

        /// <summary>
        /// Queries servers registered in a Global Discovery
        /// Server.
        /// </summary>
        /// <param name="gdsEndpointDescriptor">Endpoint descriptor of the Global Discovery Server.</param>
        /// <param name="applicationName">Application name string.</param>
        /// <param name="applicationUriString">Application URI string.</param>
        [Throws(typeof(ArgumentNullException))]
        [Throws(typeof(ArgumentOutOfRangeException))]
        [Throws(typeof(ObjectDisposedException))]
        [Throws(typeof(UAException))]
        public void QueryServers(
            UAEndpointDescriptor gdsEndpointDescriptor,
            [ValueLimits(0, UInt32.MaxValue)] long startingRecordId,
            [ValueLimits(0, UInt32.MaxValue)] long maximumRecordsToReturn, string applicationName,
            string applicationUriString,
            string productUriString,
            IEnumerable<string> serverCapabilities,
            out DateTime lastCounterResetTime,
            out UAServerOnNetwork[] serverOnNetworkArray)
        {
            // Same argument and range checks as QueryApplications; QueryServers has no
            // application-type argument and no fallback path.
            Always.RequiresNotNull(gdsEndpointDescriptor, nameof(gdsEndpointDescriptor));
            Always.Requires<ArgumentOutOfRangeException>(
                (0 <= startingRecordId) && (startingRecordId <= UInt32.MaxValue), nameof(startingRecordId));
            Always.Requires<ArgumentOutOfRangeException>(
                (0 <= maximumRecordsToReturn) && (maximumRecordsToReturn <= UInt32.MaxValue), nameof(maximumRecordsToReturn));
            Always.RequiresNotNull(applicationName, nameof(applicationName));
            Always.RequiresNotNull(applicationUriString, nameof(applicationUriString));
            Always.RequiresNotNull(productUriString, nameof(productUriString));
            Always.RequiresNotNull(serverCapabilities, nameof(serverCapabilities));
            Always.RequiresState<ObjectDisposedException>(!IsDisposed);

            UANodeId objectId = UAGdsObjectIds.Directory;
            UANodeId methodId = UAGdsMethodIds.Directory_QueryServers;
            // Six positional arguments in the order the method reads them; the capability sequence
            // is turned into an array here, so it is enumerated once per call.
            object[] inputArguments = new object[]
                {
                    (UInt32)startingRecordId, (UInt32)maximumRecordsToReturn, applicationName, applicationUriString,
                    productUriString, serverCapabilities.ToArray(),
                };
            object[] methodOutput;
            try
            {
                methodOutput = LicensedClient.CallMethod(gdsEndpointDescriptor, objectId, methodId, inputArguments);
            }
            catch (UAException exception)
            {
                throw UAException.Create(new CustomException($"Error querying OPC UA servers from GDS \"{gdsEndpointDescriptor}\".", exception.InnerException).SetErrorId("BriviNex.{A14882D5}"));
            }
            // Index 0 is the last counter reset time and index 1 the servers-on-network array,
            // both taken with the NonNull variant.
            lastCounterResetTime = UAUtilities.RetrieveMethodOutputNonNull<DateTime>(methodId, methodOutput, 0);
            serverOnNetworkArray = UAUtilities.RetrieveMethodOutputNonNull<UAServerOnNetwork[]>(
                methodId, methodOutput, 1);
        }

        /// <summary>
        /// Registers an OPC UA application to a Global Discovery Server.
        /// </summary>
        /// <param name="gdsEndpointDescriptor">Endpoint descriptor of the Global Discovery Server.</param>
        [Throws(typeof(ArgumentNullException))]
        [Throws(typeof(ObjectDisposedException))]
        [Throws(typeof(UAException))]
        public UANodeId RegisterApplication(
            UAEndpointDescriptor gdsEndpointDescriptor,
            UAApplicationRecordDataType applicationRecord)
        {
            Always.RequiresNotNull(gdsEndpointDescriptor, nameof(gdsEndpointDescriptor));
            Always.RequiresNotNull(applicationRecord, nameof(applicationRecord));
            Always.RequiresState<ObjectDisposedException>(!IsDisposed);

            UANodeId methodId = UAGdsMethodIds.Directory_RegisterApplication;

            object[] methodOutput;
            try
            {
                // The adjustment runs inside the try block, so a UAException from its product-URI
                // read is reported as a registration error; the reassigned record is also what the
                // error message prints.
                applicationRecord = AdjustApplicationRecordToGds(applicationRecord, gdsEndpointDescriptor);

                methodOutput = LicensedClient.CallMethod(gdsEndpointDescriptor,
                    UAGdsObjectIds.Directory, methodId,
                    new object[]
                    {
                        applicationRecord.Sanitize()
                    });
            }
            catch (UAException exception)
            {
                throw UAException.Create(new CustomException($"Error registering OPC UA application to GDS \"{gdsEndpointDescriptor}\". Application record: {applicationRecord}.", exception.InnerException).SetErrorId("BriviNex.{19F38CF3}"));
            }
            // The single output is the node ID that identifies the registered application on the
            // GDS, the same kind of ID that GetApplication and UnregisterApplication take.
            return UAUtilities.RetrieveMethodOutputNonNull<UANodeId>(methodId, methodOutput, 0);
        }

        /// <summary>
        /// Unregister an OPC UA application from a Global Discovery Server.
        /// </summary>
        /// <param name="gdsEndpointDescriptor">Endpoint descriptor of the Global Discovery Server.</param>
        [Throws(typeof(ArgumentNullException))]
        [Throws(typeof(ObjectDisposedException))]
        [Throws(typeof(UAException))]
        public void UnregisterApplication(
            UAEndpointDescriptor gdsEndpointDescriptor,
            UANodeId applicationId)
        {
            Always.RequiresNotNull(gdsEndpointDescriptor, nameof(gdsEndpointDescriptor));
            Always.RequiresNotNull(applicationId, nameof(applicationId));
            Always.RequiresState<ObjectDisposedException>(!IsDisposed);

            try
            {
                // The result of CallMethod is discarded; only a failure is reported, through the
                // wrapped exception below.
                LicensedClient.CallMethod(gdsEndpointDescriptor,
                    UAGdsObjectIds.Directory, UAGdsMethodIds.Directory_UnregisterApplication,
                    new object[]
                    {
                        applicationId
                    });
            }
            catch (UAException exception)
            {
                throw UAException.Create(new CustomException($"Error unregistering OPC UA application with ID \"{applicationId}\" from GDS \"{gdsEndpointDescriptor}\".", exception.InnerException).SetErrorId("BriviNex.{69D4D6E4}"));
            }
        }

        /// <summary>
        /// Updates an OPC UA application on a Global Discovery Server.
        /// </summary>
        /// <param name="gdsEndpointDescriptor">Endpoint descriptor of the Global Discovery Server.</param>
        [Throws(typeof(ArgumentNullException))]
        [Throws(typeof(ObjectDisposedException))]
        [Throws(typeof(UAException))]
        public void UpdateApplication(
            UAEndpointDescriptor gdsEndpointDescriptor,
            UAApplicationRecordDataType applicationRecord)
        {
            Always.RequiresNotNull(gdsEndpointDescriptor, nameof(gdsEndpointDescriptor));
            Always.RequiresNotNull(applicationRecord, nameof(applicationRecord));
            Always.RequiresState<ObjectDisposedException>(!IsDisposed);

            try
            {
                // As in RegisterApplication, the record is adjusted for the target GDS inside the
                // try block, so a failed product-URI read is also reported through the catch
                // below.
                applicationRecord = AdjustApplicationRecordToGds(applicationRecord, gdsEndpointDescriptor);
                LicensedClient.CallMethod(gdsEndpointDescriptor,
                    UAGdsObjectIds.Directory, UAGdsMethodIds.Directory_UpdateApplication,
                    new object[]
                    {
                        applicationRecord.Sanitize()
                    });
            }
            catch (UAException exception)
            {
                // Two service results get their own error IDs, so callers can tell an invalid
                // record from an unknown application; every other case, including an inner
                // exception that is not a UAServiceException, falls through to the generic error
                // ID.
                if (exception.InnerException is UAServiceException uaException )
                {
                    if (uaException.ServiceResult == UACodeBits.BadInvalidArgument)
                    {
                        throw UAException.Create(new CustomException($"Invalid argument updating OPC UA application in GDS \"{gdsEndpointDescriptor}\". Application record: {applicationRecord}.", exception.InnerException).SetErrorId(UpdateApplicationInvalidArgumentErrorId));
                    }
                    else if (uaException.ServiceResult == UACodeBits.BadNotFound)
                    {
                        throw UAException.Create(new CustomException($"Application not found updating OPC UA application in GDS \"{gdsEndpointDescriptor}\". Application record: {applicationRecord}.", exception.InnerException).SetErrorId(UpdateApplicationNotFoundErrorId));
                    }
                }
                throw UAException.Create(new CustomException($"Error updating OPC UA application in GDS \"{gdsEndpointDescriptor}\". Application record: {applicationRecord}.", exception.InnerException).SetErrorId("BriviNex.{033CE280}"));
            }
        }

        /// <summary>Checks if the specified trait exists.</summary>
        /// <param name="trait">The trait to look for.</param>
        /// <returns>True if this object instance has the trait specified, false otherwise.</returns>
        [Throws(typeof(ArgumentNullException))]
        public override bool HasTrait(object trait)
        {
            // Only adds a null check on trait; the answer comes entirely from the base class.
            return base.HasTrait(Always.PassThroughNonNull(trait));
        }

        /// <summary>Gets serialization data.</summary> 
        /// <param name="info">Serialization info object.</param>
        /// <param name="context">Serialization context.</param>
        public override void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            // Rejects a null info before delegating; this class has no fields and adds no
            // serialized state of its own.
            Always.RequiresNotNull(info, nameof(info));

            base.GetObjectData(info, context);
        }

        /// <summary>
        /// Returns the record unchanged unless it is flagged as a server and lacks discovery URIs
        /// or server capabilities; only then is the GDS's product URI read, which costs one extra
        /// read. If that URI equals the literal compared below, placeholder entries are added to
        /// the record returned by TypedClone, and that record is returned instead of the argument.
        /// </summary>
        [NotNull]
        [Throws(typeof(UAException))]
        private UAApplicationRecordDataType AdjustApplicationRecordToGds(
            [NotNull] UAApplicationRecordDataType applicationRecord,
            [NotNull] UAEndpointDescriptor gdsEndpointDescriptor)
        {
            // The following if works around a bug in the example Global Discovery Server which doesn't accept a server
            // record if not provided with a discovery URI and server capabilities.
            if (applicationRecord.ApplicationType.HasFlag(UAApplicationTypes.Server))
            {
                if (applicationRecord.DiscoveryUriStrings.Count == 0 || applicationRecord.ServerCapabilities.Count == 0)
                {
                    if (GetProductUriString(gdsEndpointDescriptor) == "http://somecompany.com/GlobalDiscoveryServer")
                    {
                        applicationRecord = applicationRecord.TypedClone();
                        // Each list is filled only if it is still empty, so a record that already
                        // has discovery URIs but no capabilities gets just the capability
                        // placeholder.
                        if (applicationRecord.DiscoveryUriStrings.Count == 0)
                            applicationRecord.DiscoveryUriStrings.Add("");
                        if (applicationRecord.ServerCapabilities.Count == 0)
                            applicationRecord.ServerCapabilities.Add("NA");
                    }
                }
            }
            return applicationRecord;
        }

        [NotNull]
        private EasyUAGlobalDiscoveryClientCore DeepClone()
        {
            // The copy is built through the public copy constructor, which hands this instance to
            // the EasyUASpecializedClient copy constructor.
            return (new EasyUAGlobalDiscoveryClientCore(this));
        }

        [NotNull]
        [Throws(typeof(UAException))]
        private string GetProductUriString([NotNull] UAEndpointDescriptor endpointDescriptor)
        {
            // Reads the ServerStatus BuildInfo ProductUri variable of the given endpoint through
            // ReadValueWithDefault with the literal default shown; like the Directory calls, the
            // read goes through LicensedClient, and a UAException from it propagates to the
            // caller.
            return LicensedClient.ReadValueWithDefault<string>(endpointDescriptor, UAVariableIds.Server_ServerStatus_BuildInfo_ProductUri, "");
        }
    }
}
