using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Runtime.InteropServices;
using JetBrains.Annotations;
using BriviNex.BaseLib.Annotations;
using BriviNex.EasyOpc.UA.AddressSpace;
using BriviNex.EasyOpc.UA.Discovery;
using BriviNex.EasyOpc.UA.OperationModel;

namespace BriviNex.EasyOpc.UA.Gds
{
/// -------------------------------------------------------------------------------------------------
/// <summary>
/// Interface for specialized client used to interact with a Global Discovery Server (GDS).
/// </summary>
/// -------------------------------------------------------------------------------------------------

    [PublicAPI]
    [ComVisible(false)]
    [ExceptionContractAnnotation(true)]
    public interface IEasyUAGlobalDiscoveryClient : IEasyUASpecializedClient
    {
        //
        // Methods
        //

        /// -------------------------------------------------------------------------------------------------
        /// <summary>
        /// Finds the application records for an OPC UA application known to the GDS.
        /// </summary>
        ///
        /// <param name="gdsEndpointDescriptor">
        /// Describes the GDS endpoint to connect to.
        /// </param>
        /// <param name="applicationUriString">
        /// String representing the ApplicationUri for the application.
        /// </param>
        ///
        /// <returns>
        /// Array of UAApplicationRecordDataType.
        /// </returns>
        /// -------------------------------------------------------------------------------------------------

        [Description("Finds the application records for an OPC UA application known to the GDS.")]
        [NotNull, ItemNotNull]
        [Throws(typeof(ArgumentNullException))]
        [Throws(typeof(ObjectDisposedException))]
        [Throws(typeof(UAException))]
        UAApplicationRecordDataType[] FindApplications(
            [NotNull] UAEndpointDescriptor gdsEndpointDescriptor,
            [NotNull] string applicationUriString);

        /// -------------------------------------------------------------------------------------------------
        /// <summary>
        /// Gets a specific application record for an OPC UA application known to GDS.
        /// </summary>
        ///
        /// <param name="gdsEndpointDescriptor">
        /// Describes the GDS endpoint to connect to.
        /// </param>
        /// <param name="applicationId">
        /// Unique Id corresponding to the OPC UA application.
        /// </param>
        ///
        /// <returns>
        /// UAApplicationRecordDataType for the corresponding application on success.
        /// </returns>
        /// -------------------------------------------------------------------------------------------------

        [Description("Gets a specific application record for an OPC UA application known to GDS.")]
        [NotNull]
        [Throws(typeof(ArgumentNullException))]
        [Throws(typeof(ObjectDisposedException))]
        [Throws(typeof(UAException))]
        UAApplicationRecordDataType GetApplication(
            [NotNull] UAEndpointDescriptor gdsEndpointDescriptor,
            [NotNull] UANodeId applicationId);

        /// -------------------------------------------------------------------------------------------------
        /// <summary>
        /// Finds client or server applications that meet the specified filters.
        /// </summary>
        ///
        /// <param name="gdsEndpointDescriptor">
        /// Describes the GDS endpoint to connect to.
        /// </param>
        /// <param name="startingRecordId">
        /// Id to return first.
        /// Null is equivalent to UInt32.Minimum.
        /// </param>
        /// <param name="maximumRecordsToReturn">
        /// Expected maximum count in reference collection.
        /// Null is equivalent to UInt32.Minimum.
        /// </param>
        /// <param name="applicationName">
        /// Text string to search for in the ApplicationName. Can use wildcards in string.
        /// Null or empty string - No filter is done.
        /// </param>
        /// <param name="applicationUriString">
        /// Text string to search for in the ApplicationUri. Can use wildcards in string.
        /// Null or empty string - No filter is done.
        /// </param>
        /// <param name="applicationTypes">
        /// Flags indicating the application types requested in list.
        /// </param>
        /// <param name="productUriString">
        /// Parameter not used. Null.
        /// </param>
        /// <param name="serverCapabilities">
        /// List of server capabilities that server must implement.
        /// If one is Empty all are set to Empty.
        /// </param>
        /// <param name="lastCounterResetTime">
        /// out DateTime
        /// </param>
        /// <param name="nextRecordId">
        /// out int.
        /// </param>
        /// <param name="applications">
        /// out UAApplicationDescription[] that met the filter requirements.
        /// </param>
        /// -------------------------------------------------------------------------------------------------

        [Description("Finds client or server applications that meet the specified filters.")]
        [Throws(typeof(ArgumentNullException))]
        [Throws(typeof(ArgumentOutOfRangeException))]
        [Throws(typeof(ObjectDisposedException))]
        [Throws(typeof(UAException))]
        void QueryApplications(
            [NotNull] UAEndpointDescriptor gdsEndpointDescriptor,
            [ValueLimits(0, uint.MaxValue)] long startingRecordId,
            [ValueLimits(0, uint.MaxValue)] long maximumRecordsToReturn,
            [NotNull] string applicationName,
            [NotNull] string applicationUriString,
            UAApplicationTypes applicationTypes,
            [NotNull] string productUriString,
            [NotNull, ItemNotNull] IEnumerable<string> serverCapabilities,
            out DateTime lastCounterResetTime,
            out long nextRecordId,
            [NotNull, ItemNotNull] out UAApplicationDescription[] applications);

        /// -------------------------------------------------------------------------------------------------
        /// <summary>
        /// (Depreciated) Finds server applications that meet the specified filters.
        /// </summary>
        ///
        /// <param name="gdsEndpointDescriptor">
        /// Describes the GDS endpoint to connect to.
        /// </param>
        /// <param name="startingRecordId">
        /// Id to return first.
        /// Null is equivalent to UInt32.Minimum.
        /// </param>
        /// <param name="maximumRecordsToReturn">
        /// Expected maximum count in reference collection.
        /// Null is equivalent to UInt32.Minimum.
        /// </param>
        /// <param name="applicationName">
        /// Text string to search for in the ApplicationName. Can use wildcards in string.
        /// Null or empty string - No filter is done.
        /// </param>
        /// <param name="applicationUriString">
        /// Text string to search for in the ApplicationUri. Can use wildcards in string.
        /// Null or empty string - No filter is done.
        /// </param>
        /// <param name="productUriString">
        /// Text string to search for in the ServerProductUri. Can use wildcards in string.
        /// Null or empty string - No filter is done.
        /// </param>
        /// <param name="serverCapabilities">
        /// List of server capabilities that server must implement.
        /// If one is Empty all are set to Empty.
        /// </param>
        /// <param name="lastCounterResetTime">
        /// out DateTime
        /// </param>
        /// <param name="serverOnNetworkArray">
        /// out UAApplicationDescription[] that met the filter requirements.
        /// </param>
        /// -------------------------------------------------------------------------------------------------

        [Description("(Depreciated) Finds server applications that meet the specified filters.")]
        [Throws(typeof(ArgumentNullException))]
        [Throws(typeof(ArgumentOutOfRangeException))]
        [Throws(typeof(ObjectDisposedException))]
        [Throws(typeof(UAException))]
        void QueryServers(
            [NotNull] UAEndpointDescriptor gdsEndpointDescriptor,
            [ValueLimits(0, uint.MaxValue)] long startingRecordId,
            [ValueLimits(0, uint.MaxValue)] long maximumRecordsToReturn,
            [NotNull] string applicationName,
            [NotNull] string applicationUriString,
            [NotNull] string productUriString,
            [NotNull] IEnumerable<string> serverCapabilities,
            out DateTime lastCounterResetTime,
            [NotNull, ItemNotNull] out UAServerOnNetwork[] serverOnNetworkArray);

        /// -------------------------------------------------------------------------------------------------
        /// <summary>
        /// Registers a new application instance with a Global Directory Server.
        /// </summary>
        ///
        /// <param name="gdsEndpointDescriptor">
        /// Describes the GDS endpoint to connect to.
        /// </param>
        /// <param name="applicationRecord">
        /// UAApplicationRecordDataType that contains the data for the requested new application.
        /// </param>
        ///
        /// <returns>
        /// UANodeId of the new record.
        /// </returns>
        /// -------------------------------------------------------------------------------------------------

        [Description("Registers a new application instance with a Global Directory Server.")]
        [NotNull]
        [Throws(typeof(ArgumentNullException))]
        [Throws(typeof(ObjectDisposedException))]
        [Throws(typeof(UAException))]
        UANodeId RegisterApplication(
            [NotNull] UAEndpointDescriptor gdsEndpointDescriptor,
            [NotNull] UAApplicationRecordDataType applicationRecord);

        /// -------------------------------------------------------------------------------------------------
        /// <summary>
        /// Removes an application from a Global Discovery Server.
        /// </summary>
        ///
        /// <param name="gdsEndpointDescriptor">
        /// Describes the GDS endpoint to connect to.
        /// </param>
        /// <param name="applicationId">
        /// Unique Id corresponding to an OPC UA application.
        /// </param>
        /// -------------------------------------------------------------------------------------------------

        [Description("Removes an application from a Global Discovery Server.")]
        [Throws(typeof(ArgumentNullException))]
        [Throws(typeof(ObjectDisposedException))]
        [Throws(typeof(UAException))]
        void UnregisterApplication(
            [NotNull] UAEndpointDescriptor gdsEndpointDescriptor,
            [NotNull] UANodeId applicationId);

        /// -------------------------------------------------------------------------------------------------
        /// <summary>
        /// Updates an existing application in a Global Discovery Server.
        /// </summary>
        ///
        /// <param name="gdsEndpointDescriptor">
        /// Describes the GDS endpoint to connect to.
        /// </param>
        /// <param name="applicationRecord">
        /// UAApplicationRecordDataType that contains the data for the requested updated application.
        /// </param>
        /// -------------------------------------------------------------------------------------------------

        [Description("Updates an existing application in a Global Discovery Server.")]
        [Throws(typeof(ArgumentNullException))]
        [Throws(typeof(ObjectDisposedException))]
        [Throws(typeof(UAException))]
        void UpdateApplication(
            [NotNull] UAEndpointDescriptor gdsEndpointDescriptor,
            [NotNull] UAApplicationRecordDataType applicationRecord);
    }
}
