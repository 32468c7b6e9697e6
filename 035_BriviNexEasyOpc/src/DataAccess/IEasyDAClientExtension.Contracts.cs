using System;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.InteropServices;
using JetBrains.Annotations;

using BriviNex.BaseLib.ComInterop;
using BriviNex.BaseLib.Diagnostics.Contracts;

namespace BriviNex.EasyOpc.DataAccess
{
    /// <summary>
    /// Extension methods to <see cref="IEasyDAClient"/>.
    /// </summary>
    [ComVisible(false)]
    public static class IEasyDAClientExtension
    {
        #region 'Read' extension methods

        /// <summary>
        /// Reads an item using the given data access server and item descriptors.
        /// </summary>
        /// <param name="client">The <see cref="IEasyDAClient"/> interface instance.</param>
        /// <param name="serverDescriptor">Server descriptor.</param>
        /// <param name="itemDescriptor">Item descriptor.</param>
        /// <returns>
        /// The VTQ triple.
        /// </returns>
        [NotNull]
        public static DAVtq ReadItem([NotNull] this IEasyDAClient client,
            [NotNull] ServerDescriptor serverDescriptor, [NotNull] DAItemDescriptor itemDescriptor)
        {
            ContractUtils.RequiresNotNull(client, "client");
            ContractUtils.RequiresNotNull(client, "client");
            ContractUtils.RequiresNotNull(serverDescriptor, "serverDescriptor");
            ContractUtils.RequiresNotNull(itemDescriptor, "itemDescriptor");
            // The non-null result is a stated guarantee of the contract. The default value
            // returned below never reaches callers of the real implementation, so this line, not
            // the return statement, defines the result rule.
            ContractUtils.EnsuresNotNullResult<DAVtq>();

            // Dummy return value just to allow compilation of contracts.
            return default(DAVtq);
        }

        /// <summary>
        /// Reads an item using the given data access server descriptor, item descriptor and parameters.
        /// </summary>
        /// <param name="client">The <see cref="IEasyDAClient"/> interface instance.</param>
        /// <param name="serverDescriptor">Server descriptor.</param>
        /// <param name="itemDescriptor">Item descriptor.</param>
        /// <param name="readParameters">Read parameters.</param>
        /// <returns>
        /// The VTQ triple.
        /// </returns>
        [NotNull]
        [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods",
            MessageId = "0")]
        public static DAVtq ReadItem([NotNull] this IEasyDAClient client,
            [NotNull] ServerDescriptor serverDescriptor, [NotNull] DAItemDescriptor itemDescriptor,
            [NotNull] DAReadParameters readParameters)
        {
            // This overload adds read parameters to the descriptor form. Every reference argument
            // must be non-null, and nothing constrains the contents of the parameters object here.
            ContractUtils.RequiresNotNull(client, "client");
            ContractUtils.RequiresNotNull(serverDescriptor, "serverDescriptor");
            ContractUtils.RequiresNotNull(itemDescriptor, "itemDescriptor");
            ContractUtils.RequiresNotNull(readParameters, "readParameters");
            ContractUtils.EnsuresNotNullResult<DAVtq>();

            // Dummy return value just to allow compilation of contracts.
            return default(DAVtq);
        }

        /// <summary>
        /// Reads the value, quality and timestamp of the specified data access item with the specified type and value age,
        /// connecting to the specified data access server using <see cref="ServerDescriptor"/>
        /// and <see cref="DAItemDescriptor"/>.
        /// returns <see cref="DAVtq"/> object.
        /// </summary>
        [NotNull]
        public static DAVtq ReadItem([NotNull] this IEasyDAClient client,
            [NotNull] string machineName, [NotNull] string serverClass, [NotNull] string itemId, [NotNull] VarType dataType)
        {
            ContractUtils.RequiresNotNull(client, "client");
            ContractUtils.RequiresNotNull(machineName, "machineName");
            ContractUtils.RequiresNotNull(serverClass, "serverClass");
            ContractUtils.RequiresNotNull(itemId, "itemId");
            // Unlike the string arguments, the data type goes through a domain validator rather
            // than a null check. A type that the validator rejects fails here, before any server
            // name is used.
            DAUtilities.ValidateDataType(dataType, "dataType");
            ContractUtils.EnsuresNotNullResult<DAVtq>();

            // Dummy return value just to allow compilation of contracts.
            return default(DAVtq);
        }

        /// <summary>
        /// Reads the value, type, quality and timestamp of the specified data access item with the specified type and value age,
        /// connecting to the specified data access server using automatically constructed <see cref="ServerDescriptor"/>
        /// and <see cref="DAItemDescriptor"/>.
        /// </summary>
        [NotNull]
        public static DAVtq ReadItem([NotNull] this IEasyDAClient client,
            [NotNull] string machineName, [NotNull] string serverClass, [NotNull] string itemId, [NotNull] VarType dataType, int valueAge)
        {
            ContractUtils.RequiresNotNull(client, "client");
            ContractUtils.RequiresNotNull(machineName, "machineName");
            ContractUtils.RequiresNotNull(serverClass, "serverClass");
            ContractUtils.RequiresNotNull(itemId, "itemId");
            DAUtilities.ValidateDataType(dataType, "dataType");
            // The value age is a plain integer, so no null check applies. Its permitted range is
            // whatever this validator accepts, and it is checked after the data type, so a call
            // with both invalid reports the data type first.
            DAUtilities.ValidateValueAge(valueAge, "valueAge");
            ContractUtils.EnsuresNotNullResult<DAVtq>();

            // Dummy return value just to allow compilation of contracts.
            return default(DAVtq);
        }

        /// <summary>
        /// Reads the value, quality and timestamp of the specified data access item from the specified data access server using
        /// automatically constructed   <see cref="ServerDescriptor"/> and <see cref="DAItemDescriptor"/>.
        /// returns <see cref="DAVtq"/> object.
        /// </summary>
        [NotNull]
        public static DAVtq ReadItem([NotNull] this IEasyDAClient client,
            [NotNull] string machineName, [NotNull] string serverClass, [NotNull] string itemId)
        {
            ContractUtils.RequiresNotNull(client, "client");
            ContractUtils.RequiresNotNull(machineName, "machineName");
            ContractUtils.RequiresNotNull(serverClass, "serverClass");
            ContractUtils.RequiresNotNull(itemId, "itemId");
            // This shortest form has no data type and no value age, so only the four references
            // are checked and the result is still promised non-null.
            ContractUtils.EnsuresNotNullResult<DAVtq>();

            // Dummy return value just to allow compilation of contracts.
            return default(DAVtq);
        }

        #endregion


        #region 'ReadValue' extension methods

        /// <summary>
        /// Reads either value, or error, from an item using the given data access server and item descriptors.
        /// </summary>
        /// <param name="client">The <see cref="IEasyDAClient"/> interface instance.</param>
        /// <param name="serverDescriptor">Server descriptor.</param>
        /// <param name="itemDescriptor">Item descriptor.</param>
        [CanBeNull]
        public static object ReadItemValue([NotNull] this IEasyDAClient client,
            [NotNull] ServerDescriptor serverDescriptor, [NotNull] DAItemDescriptor itemDescriptor)
        {
            // ReadItemValue is marked CanBeNull, so no result guarantee is stated, and a null
            // result must be accepted by callers.
            ContractUtils.RequiresNotNull(client, "client");
            ContractUtils.RequiresNotNull(serverDescriptor, "serverDescriptor");
            ContractUtils.RequiresNotNull(itemDescriptor, "itemDescriptor");

            // Dummy return value just to allow compilation of contracts.
            return default(object);
        }

        /// <summary>
        /// Reads either value, or error, from an item using the given data access server and item descriptors.
        /// </summary>
        /// <param name="client">The <see cref="IEasyDAClient"/> interface instance.</param>
        /// <param name="serverDescriptor">Server descriptor.</param>
        /// <param name="itemDescriptor">Item descriptor.</param>
        /// <param name="readParameters">Read parameters.</param>
        [CanBeNull]
        [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods",
            MessageId = "0")]
        public static object ReadItemValue([NotNull] this IEasyDAClient client,
                [NotNull] ServerDescriptor serverDescriptor, [NotNull] DAItemDescriptor itemDescriptor,
                [NotNull] DAReadParameters readParameters)
        {
            ContractUtils.RequiresNotNull(client, "client");
            ContractUtils.RequiresNotNull(serverDescriptor, "serverDescriptor");
            ContractUtils.RequiresNotNull(itemDescriptor, "itemDescriptor");
            // The read parameters are required here as in the matching ReadItem overload. The two
            // families keep the same argument rules and differ only in the result guarantee.
            ContractUtils.RequiresNotNull(readParameters, "readParameters");

            // Dummy return value just to allow compilation of contracts.
            return default(object);
        }

        /// <summary>
        /// Reads the value of the specified data access item with the specified type and value age,
        /// connecting to the specified data access server using <see cref="ServerDescriptor"/>
        /// and <see cref="DAItemDescriptor"/>.
        /// If there is an error reading the value then an exception is thrown.
        /// </summary>
        [CanBeNull]
        public static object ReadItemValue([NotNull] this IEasyDAClient client,
            [NotNull] string machineName, [NotNull] string serverClass, [NotNull] string itemId, [NotNull] VarType dataType)
        {
            ContractUtils.RequiresNotNull(client, "client");
            ContractUtils.RequiresNotNull(machineName, "machineName");
            ContractUtils.RequiresNotNull(serverClass, "serverClass");
            ContractUtils.RequiresNotNull(itemId, "itemId");
            // The comment above says a read error throws. This contract still states nothing about
            // the result, which may be null.
            DAUtilities.ValidateDataType(dataType, "dataType");

            // Dummy return value just to allow compilation of contracts.
            return default(object);
        }

        /// <summary>
        /// Reads the value of the specified data access item with the specified type and value age,
        /// connecting to the specified data access server using automatically constructed <see cref="ServerDescriptor"/>
        /// and <see cref="DAItemDescriptor"/>.
        /// If there is an error reading the value then an exception is thrown.
        /// </summary>
        [CanBeNull]
        public static object ReadItemValue([NotNull] this IEasyDAClient client,
            [NotNull] string machineName, [NotNull] string serverClass, [NotNull] string itemId, [NotNull] VarType dataType, int valueAge)
        {
            ContractUtils.RequiresNotNull(client, "client");
            ContractUtils.RequiresNotNull(machineName, "machineName");
            ContractUtils.RequiresNotNull(serverClass, "serverClass");
            ContractUtils.RequiresNotNull(itemId, "itemId");
            DAUtilities.ValidateDataType(dataType, "dataType");
            // The value age is validated last, after all null checks and the data type.
            DAUtilities.ValidateValueAge(valueAge, "valueAge");

            // Dummy return value just to allow compilation of contracts.
            return default(object);
        }

        /// <summary>
        /// Reads the value of the specified data access item from the specified data access server using
        /// automatically constructed   <see cref="ServerDescriptor"/> and <see cref="DAItemDescriptor"/>.
        /// If there is an error reading the value then an exception is thrown.
        /// </summary>
        [CanBeNull]
        public static object ReadItemValue([NotNull] this IEasyDAClient client,
            [NotNull] string machineName, [NotNull] string serverClass, [NotNull] string itemId)
        {
            ContractUtils.RequiresNotNull(client, "client");
            ContractUtils.RequiresNotNull(machineName, "machineName");
            ContractUtils.RequiresNotNull(serverClass, "serverClass");
            ContractUtils.RequiresNotNull(itemId, "itemId");

            // Dummy return value just to allow compilation of contracts.
            return default(object);
        }
        #endregion


        #region 'GetPropertyValue' extension methods

        /// <summary>
        /// Reads a property value from the specified data access server.
        /// </summary>
        /// <param name="client">The <see cref="IEasyDAClient"/> interface instance.</param>
        /// <param name="serverDescriptor">Server descriptor.</param>
        /// <param name="nodeDescriptor">Node descriptor.</param>
        /// <param name="propertyDescriptor">Property descriptor.</param>
        [CanBeNull]
        public static object GetPropertyValue([NotNull] this IEasyDAClient client,
            [NotNull] ServerDescriptor serverDescriptor, [NotNull] DANodeDescriptor nodeDescriptor,
            [NotNull] DAPropertyDescriptor propertyDescriptor)
        {
            // This overload locates the property through a node descriptor and a property
            // descriptor, and both must be non-null.
            ContractUtils.RequiresNotNull(client, "client");
            ContractUtils.RequiresNotNull(serverDescriptor, "serverDescriptor");
            ContractUtils.RequiresNotNull(nodeDescriptor, "nodeDescriptor");
            ContractUtils.RequiresNotNull(propertyDescriptor, "propertyDescriptor");

            // Dummy return value just to allow compilation of contracts.
            return default(object);
        }


        /// <summary>
        /// Reads a property value of the item named by the machine name, server class and item ID.
        /// The property is identified by a property ID, which must be non-null. The result may be
        /// null.
        /// </summary>
        [CanBeNull]
        public static object GetPropertyValue([NotNull] this IEasyDAClient client,
            [NotNull] string machineName, [NotNull] string serverClass, 
            [NotNull] string itemId, [NotNull] DAPropertyId propertyId)
        {
            ContractUtils.RequiresNotNull(client, "client");
            ContractUtils.RequiresNotNull(machineName, "machineName");
            ContractUtils.RequiresNotNull(serverClass, "serverClass");
            ContractUtils.RequiresNotNull(itemId, "itemId");
            // The property ID gets a null check like the strings. This overload applies no further
            // range validation to it.
            ContractUtils.RequiresNotNull(propertyId, "propertyId");

            // Dummy return value just to allow compilation of contracts.
            return default(object);
        }

        #endregion


        #region 'Write' extension methods

        /// <overloads>
        /// Writes the value, quality and timestamp of the specified data access item with the specified data type,
        /// connecting to the specified data access server.
        /// </overloads>
        /// <summary>
        /// Writes the value, quality and timestamp of the specified data access item with the specified type and value age,
        /// connecting to the specified data access server using <see cref="ServerDescriptor"/>
        /// and <see cref="DAItemDescriptor"/>.
        /// </summary>
        [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods",
            MessageId = "0")]
        public static void WriteItem([NotNull] this IEasyDAClient client,
            [NotNull] ServerDescriptor serverDescriptor, [NotNull] DAItemDescriptor itemDescriptor, [NotNull] DAVtq vtq)
        {
            // Writing returns nothing, so the contract consists only of preconditions. A write
            // with any null descriptor or a null VTQ is rejected before the call proceeds.
            ContractUtils.RequiresNotNull(client, "client");
            ContractUtils.RequiresNotNull(serverDescriptor, "serverDescriptor");
            ContractUtils.RequiresNotNull(itemDescriptor, "itemDescriptor");
            ContractUtils.RequiresNotNull(vtq, "vtq");
        }

        /// <summary>
        /// Writes the value, quality and timestamp of the specified data access item with the specified type,
        /// connecting to the specified data access server using automatically constructed <see cref="ServerDescriptor"/>
        /// and <see cref="DAItemDescriptor"/>.
        /// </summary>
        public static void WriteItem([NotNull] this IEasyDAClient client,
            [NotNull] string machineName, [NotNull] string serverClass, [NotNull] string itemId,
            [NotNull] DAVtq vtq, [NotNull] VarType dataType)
        {
            ContractUtils.RequiresNotNull(client, "client");
            ContractUtils.RequiresNotNull(machineName, "machineName");
            ContractUtils.RequiresNotNull(serverClass, "serverClass");
            ContractUtils.RequiresNotNull(itemId, "itemId");
            ContractUtils.RequiresNotNull(vtq, "vtq");
            // The VTQ is checked for null first, then the data type is validated. The value inside
            // the VTQ is not inspected here.
            DAUtilities.ValidateDataType(dataType, "dataType");
        }

        /// <summary>
        /// Writes the value, quality and timestamp of the specified data access item with the specified quality and timestamp,
        /// connecting to the specified data access server using automatically constructed <see cref="ServerDescriptor"/>
        /// and <see cref="DAItemDescriptor"/>.
        /// </summary>
        public static void WriteItem([NotNull] this IEasyDAClient client,
            [NotNull] string machineName, [NotNull] string serverClass, [NotNull] string itemId,
            [NotNull] DAVtq vtq)
        {
            ContractUtils.RequiresNotNull(client, "client");
            ContractUtils.RequiresNotNull(machineName, "machineName");
            ContractUtils.RequiresNotNull(serverClass, "serverClass");
            ContractUtils.RequiresNotNull(itemId, "itemId");
            ContractUtils.RequiresNotNull(vtq, "vtq");
        }

        /// <summary>
        /// Writes the value, quality and timestamp of the specified data access item with the specified type and quality,
        /// connecting to the specified data access server using automatically constructed <see cref="ServerDescriptor"/> and <see cref="DAItemDescriptor"/>.
        /// </summary>
        public static void WriteItem([NotNull] this IEasyDAClient client,
            [NotNull] string machineName, [NotNull] string serverClass, [NotNull] string itemId,
            [CanBeNull] object value, DateTime timestamp, [NotNull] DAQuality quality, [NotNull] VarType dataType)
        {
            // Here the value is passed loose, and it may be null. Only the quality is
            // null-checked, and the timestamp goes to a separate validator.
            ContractUtils.RequiresNotNull(client, "client");
            ContractUtils.RequiresNotNull(machineName, "machineName");
            ContractUtils.RequiresNotNull(serverClass, "serverClass");
            ContractUtils.RequiresNotNull(itemId, "itemId");
            ContractUtils.RequiresNotNull(quality, "quality");
            // A DateTime is a value type, so it cannot be null. The timestamp validator decides
            // which times are acceptable.
            DAUtilities.ValidateTime(timestamp, "timestamp");
            DAUtilities.ValidateDataType(dataType, "dataType");
        }

        /// <summary>
        /// Writes the value, quality and timestamp of the specified data access item with the specified type and quality,
        /// connecting to the specified data access server using automatically constructed <see cref="ServerDescriptor"/> and <see cref="DAItemDescriptor"/>.
        /// </summary>
        public static void WriteItem([NotNull] this IEasyDAClient client,
            [NotNull] string machineName, [NotNull] string serverClass, [NotNull] string itemId,
            [CanBeNull] object value, DateTime timestamp, [NotNull] DAQuality quality)
        {
            ContractUtils.RequiresNotNull(client, "client");
            ContractUtils.RequiresNotNull(machineName, "machineName");
            ContractUtils.RequiresNotNull(serverClass, "serverClass");
            ContractUtils.RequiresNotNull(itemId, "itemId");
            // Here the timestamp is validated before the quality null check, the reverse of the
            // previous overload. The order only decides which failure is reported when both
            // arguments are bad.
            DAUtilities.ValidateTime(timestamp, "timestamp");
            ContractUtils.RequiresNotNull(quality, "quality");
        }

        #endregion


        #region 'WriteValue' extension methods

        /// <summary>
        /// Writes the value of the specified data access item with the specified type and quality and timestamp,
        /// connecting to the specified data access server using <see cref="ServerDescriptor"/>
        /// and <see cref="DAItemDescriptor"/>.
        /// </summary>
        [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods",
            MessageId = "0")]
        public static void WriteItemValue([NotNull] this IEasyDAClient client,
            [NotNull] ServerDescriptor serverDescriptor, [NotNull] DAItemDescriptor itemDescriptor, [CanBeNull] object value)
        {
            // The value may be null, so only the client and descriptors are required. A null value
            // is passed on as a value to write.
            ContractUtils.RequiresNotNull(client, "client");
            ContractUtils.RequiresNotNull(serverDescriptor, "serverDescriptor");
            ContractUtils.RequiresNotNull(itemDescriptor, "itemDescriptor");
        }

        /// <summary>
        /// Writes the value of the specified data access item with the specified type and quality and timestamp,
        /// connecting to the specified data access server using automatically constructed <see cref="ServerDescriptor"/>
        /// and <see cref="DAItemDescriptor"/>.
        /// </summary>
        public static void WriteItemValue([NotNull] this IEasyDAClient client,
            [NotNull] string machineName, [NotNull] string serverClass, [NotNull] string itemId,
            [CanBeNull] object value, [NotNull] VarType dataType)
        {
            ContractUtils.RequiresNotNull(client, "client");
            ContractUtils.RequiresNotNull(machineName, "machineName");
            ContractUtils.RequiresNotNull(serverClass, "serverClass");
            ContractUtils.RequiresNotNull(itemId, "itemId");
            // The data type is validated even though the value itself is unchecked.
            DAUtilities.ValidateDataType(dataType, "dataType");
        }

        /// <summary>
        /// Writes the value of the specified data access item with the specified type and quality and timestamp,
        /// connecting to the specified data access server using automatically constructed <see cref="ServerDescriptor"/>
        /// and <see cref="DAItemDescriptor"/>.
        /// </summary>
        public static void WriteItemValue([NotNull] this IEasyDAClient client,
            [NotNull] string machineName, [NotNull] string serverClass, [NotNull] string itemId,
            [CanBeNull] object value)
        {
            ContractUtils.RequiresNotNull(client, "client");
            ContractUtils.RequiresNotNull(machineName, "machineName");
            ContractUtils.RequiresNotNull(serverClass, "serverClass");
            // This shortest write form checks only the client and the three strings, and the value
            // may be null.
            ContractUtils.RequiresNotNull(itemId, "itemId");
        }

        #endregion


        #region 'BrowseServers' extension methods

        /// <summary>
        /// Returns a list of servers that could be browsed at a given location.
        /// </summary>
        [NotNull]
        [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods",
            MessageId = "0")]
        public static ServerElementCollection BrowseServers(
            [NotNull] this IEasyDAClient client, [NotNull] string location)
        {
            // The location must be non-null. An empty string passes this check, because only null
            // is rejected.
            ContractUtils.RequiresNotNull(client, "client");
            ContractUtils.RequiresNotNull(location, "location");
            // The server collection is promised non-null. A location with no servers is therefore
            // expressed as an empty collection rather than null.
            ContractUtils.EnsuresNotNullResult<ServerElementCollection>();

            // Dummy return value just to allow compilation of contracts.
            return default(ServerElementCollection);
        }
        #endregion


        #region 'Subscribe' extension methods

        /// <summary>
        /// Subscribes to an item with specified data access server and item descriptor,
        /// and returns subscription (group) handle.
        /// </summary>
        /// <param name="client">The <see cref="IEasyDAClient"/> interface instance.</param>
        /// <param name="serverDescriptor">Server descriptor.</param>
        /// <param name="itemDescriptor">Item descriptor.</param>
        /// <param name="groupParameters">Subscription group parameters.</param>
        /// <param name="callback">Callback function.</param>
        /// <param name="state">User-defined value that is passed to callback.</param>
        [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods",
            MessageId = "0")]
        public static int SubscribeItem([NotNull] this IEasyDAClient client,
            [NotNull] ServerDescriptor serverDescriptor, [NotNull] DAItemDescriptor itemDescriptor,
            [NotNull] DAGroupParameters groupParameters,
            [CanBeNull] EasyDAItemChangedEventHandler callback, [CanBeNull] object state)
        {
            // The callback and state may both be null. Only the descriptors and group parameters
            // are required. The returned integer is the handle used later by
            // ChangeItemSubscription and UnsubscribeItem.
            ContractUtils.RequiresNotNull(client, "client");
            ContractUtils.RequiresNotNull(serverDescriptor, "serverDescriptor");
            ContractUtils.RequiresNotNull(itemDescriptor, "itemDescriptor");
            ContractUtils.RequiresNotNull(groupParameters, "groupParameters");

            // Dummy return value just to allow compilation of contracts.
            return default(int);
        }

        /// <summary>
        /// Subscribes to an item with specified data access server and item descriptor,
        /// and returns subscription (group) handle.
        /// </summary>
        /// <param name="client">The <see cref="IEasyDAClient"/> interface instance.</param>
        /// <param name="serverDescriptor">Server descriptor.</param>
        /// <param name="itemDescriptor">Item descriptor.</param>
        /// <param name="groupParameters">Subscription group parameters.</param>
        /// <param name="state">User-defined value passed in each callback.</param>
        public static int SubscribeItem([NotNull] this IEasyDAClient client,
            [NotNull] ServerDescriptor serverDescriptor, [NotNull] DAItemDescriptor itemDescriptor,
            [NotNull] DAGroupParameters groupParameters, [CanBeNull] object state)
        {
            // This form has no callback argument. As in the other forms, state is optional and not
            // checked.
            ContractUtils.RequiresNotNull(client, "client");
            ContractUtils.RequiresNotNull(serverDescriptor, "serverDescriptor");
            ContractUtils.RequiresNotNull(itemDescriptor, "itemDescriptor");
            ContractUtils.RequiresNotNull(groupParameters, "groupParameters");

            // Dummy return value just to allow compilation of contracts.
            return default(int);
        }

        /// <summary>
        /// Subscribes to the specified data access item with the specified data type, update rate and percentage deadband,
        /// connecting to the specified data access server using automatically constructed <see cref="ServerDescriptor"/> and
        /// <see cref="DAItemDescriptor"/>.
        /// </summary>
        public static int SubscribeItem([NotNull] this IEasyDAClient client,
            [NotNull] string machineName, [NotNull] string serverClass, [NotNull] string itemId, [NotNull] VarType dataType,
            int requestedUpdateRate, float percentDeadband,
            [CanBeNull] EasyDAItemChangedEventHandler callback, [CanBeNull] object state)
        {
            ContractUtils.RequiresNotNull(client, "client");
            ContractUtils.RequiresNotNull(machineName, "machineName");
            ContractUtils.RequiresNotNull(serverClass, "serverClass");
            ContractUtils.RequiresNotNull(itemId, "itemId");
            DAUtilities.ValidateDataType(dataType, "dataType");
            // The update rate and percent deadband are numeric, so each is checked by its own
            // validator for range rather than for null. The data type is validated first.
            DAUtilities.ValidateUpdateRate(requestedUpdateRate, "requestedUpdateRate");
            // The deadband is a float. Whatever values the validator rejects fail here, after the
            // update rate check.
            DAUtilities.ValidatePercentDeadband(percentDeadband, "percentDeadband");

            // Dummy return value just to allow compilation of contracts.
            return default(int);
        }

        /// <summary>
        /// Subscribes to the specified data access item with the specified data type, update rate and percentage deadband,
        /// connecting to the specified data access server using automatically constructed <see cref="ServerDescriptor"/> and
        /// <see cref="DAItemDescriptor"/>.
        /// </summary>
        public static int SubscribeItem([NotNull] this IEasyDAClient client,
            [NotNull] string machineName, [NotNull] string serverClass, [NotNull] string itemId, [NotNull] VarType dataType,
            int requestedUpdateRate, float percentDeadband, [CanBeNull] object state)
        {
            ContractUtils.RequiresNotNull(client, "client");
            ContractUtils.RequiresNotNull(machineName, "machineName");
            ContractUtils.RequiresNotNull(serverClass, "serverClass");
            ContractUtils.RequiresNotNull(itemId, "itemId");
            DAUtilities.ValidateDataType(dataType, "dataType");
            DAUtilities.ValidateUpdateRate(requestedUpdateRate, "requestedUpdateRate");
            DAUtilities.ValidatePercentDeadband(percentDeadband, "percentDeadband");

            // Dummy return value just to allow compilation of contracts.
            return default(int);
        }

        /// <summary>
        /// Subscribes to the specified data access item with the specified data type and update rate,
        /// connecting to the specified data access server using automatically constructed <see cref="ServerDescriptor"/> and
        /// <see cref="DAItemDescriptor"/>.
        /// </summary>
        public static int SubscribeItem([NotNull] this IEasyDAClient client,
            [NotNull] string machineName, [NotNull] string serverClass, [NotNull] string itemId, [NotNull] VarType dataType,
            int requestedUpdateRate, [CanBeNull] EasyDAItemChangedEventHandler callback, [CanBeNull] object state)
        {
            ContractUtils.RequiresNotNull(client, "client");
            ContractUtils.RequiresNotNull(machineName, "machineName");
            ContractUtils.RequiresNotNull(serverClass, "serverClass");
            ContractUtils.RequiresNotNull(itemId, "itemId");
            DAUtilities.ValidateDataType(dataType, "dataType");
            // Without a deadband argument, only the data type and update rate get range
            // validation.
            DAUtilities.ValidateUpdateRate(requestedUpdateRate, "requestedUpdateRate");

            // Dummy return value just to allow compilation of contracts.
            return default(int);
        }

        /// <summary>
        /// Subscribes to the specified data access item with the specified data type and update rate,
        /// connecting to the specified data access server using automatically constructed <see cref="ServerDescriptor"/> and
        /// <see cref="DAItemDescriptor"/>.
        /// </summary>
        public static int SubscribeItem([NotNull] this IEasyDAClient client,
            [NotNull] string machineName, [NotNull] string serverClass, [NotNull] string itemId, [NotNull] VarType dataType,
            int requestedUpdateRate, [CanBeNull] object state)
        {
            ContractUtils.RequiresNotNull(client, "client");
            ContractUtils.RequiresNotNull(machineName, "machineName");
            ContractUtils.RequiresNotNull(serverClass, "serverClass");
            ContractUtils.RequiresNotNull(itemId, "itemId");
            DAUtilities.ValidateDataType(dataType, "dataType");
            DAUtilities.ValidateUpdateRate(requestedUpdateRate, "requestedUpdateRate");

            // Dummy return value just to allow compilation of contracts.
            return default(int);
        }

        /// <summary>
        /// Subscribes to the specified data access item with the specified update rate,
        /// connecting to the specified data access server using automatically constructed <see cref="ServerDescriptor"/> and
        /// <see cref="DAItemDescriptor"/>.
        /// </summary>
        public static int SubscribeItem([NotNull] this IEasyDAClient client,
            [NotNull] string machineName, [NotNull] string serverClass, [NotNull] string itemId,
            int requestedUpdateRate, [CanBeNull] EasyDAItemChangedEventHandler callback, [CanBeNull] object state)
        {
            ContractUtils.RequiresNotNull(client, "client");
            ContractUtils.RequiresNotNull(machineName, "machineName");
            ContractUtils.RequiresNotNull(serverClass, "serverClass");
            ContractUtils.RequiresNotNull(itemId, "itemId");
            // This form takes no data type, so the update rate is the only value validated beyond
            // the null checks.
            DAUtilities.ValidateUpdateRate(requestedUpdateRate, "requestedUpdateRate");

            // Dummy return value just to allow compilation of contracts.
            return default(int);
        }

        /// <summary>
        /// Subscribes to the specified data access item with the specified update rate and callback,
        /// connecting to the specified data access server using automatically constructed <see cref="ServerDescriptor"/> and
        /// <see cref="DAItemDescriptor"/>.
        /// </summary>
        public static int SubscribeItem([NotNull] this IEasyDAClient client,
            [NotNull] string machineName, [NotNull] string serverClass, [NotNull] string itemId,
            int requestedUpdateRate, [CanBeNull] EasyDAItemChangedEventHandler callback)
        {
            ContractUtils.RequiresNotNull(client, "client");
            ContractUtils.RequiresNotNull(machineName, "machineName");
            ContractUtils.RequiresNotNull(serverClass, "serverClass");
            ContractUtils.RequiresNotNull(itemId, "itemId");
            // The callback is optional here, even though it is the only non-string argument
            // besides the rate.
            DAUtilities.ValidateUpdateRate(requestedUpdateRate, "requestedUpdateRate");

            // Dummy return value just to allow compilation of contracts.
            return default(int);
        }

        /// <summary>
        /// Subscribes to an item with specified data access server descriptor, item descriptor and update rate,
        /// and returns subscription (group) handle.
        /// </summary>
        /// <param name="client">The <see cref="IEasyDAClient"/> interface instance.</param>
        /// <param name="machineName">O machineName parameter.</param>
        /// <param name="serverClass">O serverClass parameter.</param>
        /// <param name="itemId">O itemId parameter.</param>
        /// <param name="requestedUpdateRate">O requestedUpdateRate parameter.</param>
        /// <param name="state">User-defined value passed in each callback.</param>
        public static int SubscribeItem([NotNull] this IEasyDAClient client,
        [NotNull] string machineName, [NotNull] string serverClass, [NotNull] string itemId,
        int requestedUpdateRate, [CanBeNull] object state)
        {
            ContractUtils.RequiresNotNull(client, "client");
            ContractUtils.RequiresNotNull(machineName, "machineName");
            ContractUtils.RequiresNotNull(serverClass, "serverClass");
            ContractUtils.RequiresNotNull(itemId, "itemId");
            // State is accepted as null. Only the rate and the strings are checked.
            DAUtilities.ValidateUpdateRate(requestedUpdateRate, "requestedUpdateRate");

            // Dummy return value just to allow compilation of contracts.
            return default(int);
        }

        /// <summary>
        /// Subscribes to the specified data access item with the specified update rate,
        /// connecting to the specified data access server using automatically constructed <see cref="ServerDescriptor"/> and
        /// <see cref="DAItemDescriptor"/>.
        /// </summary>
        [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods",
            MessageId = "0")]
        public static int SubscribeItem([NotNull] this IEasyDAClient client,
            [NotNull] string machineName, [NotNull] string serverClass, [NotNull] string itemId,
            int requestedUpdateRate)
        {
            ContractUtils.RequiresNotNull(client, "client");
            ContractUtils.RequiresNotNull(machineName, "machineName");
            ContractUtils.RequiresNotNull(serverClass, "serverClass");
            ContractUtils.RequiresNotNull(itemId, "itemId");
            // This minimal form has neither callback nor state, and it still returns a handle.
            DAUtilities.ValidateUpdateRate(requestedUpdateRate, "requestedUpdateRate");

            // Dummy return value just to allow compilation of contracts.
            return default(int);
        }
        #endregion


        #region 'ChangeSubscription' extension methods

        /// <summary>
        /// Changes a subscription with a specified subscription (group) handle.
        /// </summary>
        /// <param name="client">The <see cref="IEasyDAClient"/> interface instance.</param>
        /// <param name="handle">Subscription (group) handle that was returned from calling
        /// <see cref="IEasyDAClient.Subscribe(ServerDescriptor,DAItemDescriptor,DAGroupParameters,EasyDAItemChangedEventHandler,object)"/>
        /// .
        /// </param>
        /// <param name="groupParameters">Subscription group parameters.</param>
		[SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods",
            MessageId = "0")]
        public static void ChangeItemSubscription([NotNull] this IEasyDAClient client,
            int handle, [NotNull] DAGroupParameters groupParameters)
        {
            // The handle is an int and is not validated here. Whether it refers to a live
            // subscription is left to the implementation.
            ContractUtils.RequiresNotNull(client, "client");
            ContractUtils.RequiresNotNull(groupParameters, "groupParameters");
        }
        #endregion


        #region 'Unsubscribe' extension methods

        /// <summary>
        /// Cancels previously-established subscription with a specified subscription (group) handle.
        /// </summary>
        /// <param name="client">The <see cref="IEasyDAClient"/> interface instance.</param>
        /// <param name="handle">Subscription (group) handle that was returned from calling
        /// <see cref="IEasyDAClient.Subscribe(ServerDescriptor,DAItemDescriptor,DAGroupParameters,EasyDAItemChangedEventHandler,object)"/>
        /// .
        /// </param>
		[SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods",
            MessageId = "0")]
        public static void UnsubscribeItem([NotNull] this IEasyDAClient client, int handle)
        {
            // Only the client is checked. The handle is passed through with no range or existence
            // check at this level.
            ContractUtils.RequiresNotNull(client, "client");
        }
        #endregion
    }
}
