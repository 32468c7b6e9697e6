#region Using directives

using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.InteropServices;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Extensions.Internal;
using BriviNex.BaseLib.OperationModel;
using BriviNex.BaseLib.ValueDomains;
using BriviNex.EasyOpc.OperationModel;

#endregion

namespace BriviNex.EasyOpc.DataAccess.Extensions
{
	/// <summary>
	/// Extensions for the <see cref="IEasyDAClient"/> interface.
	/// </summary>
	public static partial class IEasyDAClientExtension2
	{
		#region Extension methods

			#region Writing item value

				/// <summary>
				/// Synchronously writes a <b>String</b> value to an item on the specified OPC-DA server.
				/// </summary>
				/// <param name="client">An instance of a client object implementing <b>IEasyDAClient</b> interface.</param>
				/// <param name="machineName">Name of computer on which the OPC-DA server executes.</param>
				/// <param name="serverClass">OPC server class containing the ProgID and CLSIDs.</param>
				/// <param name="itemId">Item identifier.</param>
				/// <param name="value">Value to be written to the item.</param>
				/// <exception cref="OpcException">
				/// <div class="dynamicContentWithPlaceholder" id="opcExceptionThrownWhen1">@[Content_opcExceptionThrownWhen]</div>
				/// </exception>
				[Throws(typeof(ArgumentNullException))]
				[Throws(typeof(OpcException))]
				public static void WriteItemValueString([NotNull] this IEasyDAClient client,
					[NotNull, ValueDomain(typeof(UncOrDnsComputerNameValueDomain))] string machineName, [NotNull] string serverClass,
					[NotNull] string itemId, [NotNull] string value)
				{
					// Every argument is checked up front, so a null argument fails before any
					// server is contacted.
					Always.RequiresNotNull(client, nameof(client));
					Always.RequiresNotNull(machineName, nameof(machineName));
					Always.RequiresNotNull(serverClass, nameof(serverClass));
					Always.RequiresNotNull(itemId, nameof(itemId));
					Always.RequiresNotNull(value, nameof(value));

					// The machine name and server class are combined into one server descriptor,
					// so this overload behaves like the descriptor-based write, including its
					// errors.
					client.WriteItemValueString(new ServerDescriptor(machineName, serverClass), itemId, value);
				}

			#endregion

			#region Reading item properties

				/// <summary>
				/// Synchronously reads all standard properties from an item on the specified OPC-DA server and returns them
				/// as a <see cref="DAItemPropertyRecord"/>. A property that cannot be read is left unset in the returned record.
				/// </summary>
				/// <param name="client">An instance of a client object implementing <b>IEasyDAClient</b> interface.</param>
				/// <param name="serverDescriptor">Identification of the OPC-DA server.</param>
				/// <param name="nodeDescriptor">Identification of the item within the OPC-DA server.</param>
				/// <returns>
				/// Values of properties.
				/// </returns>
				/// <exception cref="OpcException">
				/// <div class="dynamicContentWithPlaceholder" id="opcExceptionThrownWhen1">@[Content_opcExceptionThrownWhen]</div>
				/// </exception>
				[NotNull]
				[Throws(typeof(ArgumentNullException))]
				[Throws(typeof(OpcException))]
				public static DAItemPropertyRecord GetItemPropertyRecord([NotNull] this IEasyDAClient client,
					[NotNull] ServerDescriptor serverDescriptor, [NotNull] DANodeDescriptor nodeDescriptor)
				{
					Always.RequiresNotNull(client, nameof(client));
					Always.RequiresNotNull(serverDescriptor, nameof(serverDescriptor));
					Always.RequiresNotNull(nodeDescriptor, nameof(nodeDescriptor));

					// Reads the full standard property set of the record. The allowFailures
					// argument passed here is true, so a property that fails to read does not
					// throw and is left unset in the returned record.
					return client.GetItemPropertyRecord(serverDescriptor, nodeDescriptor, DAItemPropertyRecord.PropertyIds, true);
				}

				/// <summary>
				/// Synchronously reads selected standard properties from an item on the specified OPC-DA server and returns them
				/// as a <see cref="DAItemPropertyRecord"/>.
				/// </summary>
				/// <param name="client">An instance of a client object implementing <b>IEasyDAClient</b> interface.</param>
				/// <param name="serverDescriptor">Identification of the OPC-DA server.</param>
				/// <param name="nodeDescriptor">Identification of the item within the OPC-DA server.</param>
				/// <param name="propertyIds">
				/// List of identifiers of OPC-DA properties to retrieve. Only standard properties can be requested through this method. Passsing
				/// a list containing a non-standard property causes the <b>InvalidCastException</b> to be thrown.
				/// </param>
				/// <param name="allowFailures">
				/// If <b>true</b>, no exception will be thrown if a failure occurs while reading a property; instead, property of that failed
				/// property will be set to <b>null</b> in the returned record. If <b>false</b>, normal exception-generating behavior will
				/// apply.
				/// </param>
				/// <returns>
				/// Values of properties.
				/// </returns>
				/// <exception cref="OpcException">
				/// The OPC-DA server has returned a value that cannot be represented by the property data type.
				/// </exception>
				/// <exception cref="OpcException">
				/// <div class="dynamicContentWithPlaceholder" id="opcExceptionThrownWhen1">@[Content_opcExceptionThrownWhen]</div>
				/// </exception>
				[NotNull]
				[Throws(typeof(ArgumentNullException))]
				[Throws(typeof(OpcException))]
				public static DAItemPropertyRecord GetItemPropertyRecord([NotNull] this IEasyDAClient client,
					[NotNull] ServerDescriptor serverDescriptor, [NotNull] DANodeDescriptor nodeDescriptor,
					[NotNull] IEnumerable<DAPropertyId> propertyIds, bool allowFailures)
				{
					Always.RequiresNotNull(client, nameof(client));
					Always.RequiresNotNull(serverDescriptor, nameof(serverDescriptor));
					Always.RequiresNotNull(nodeDescriptor, nameof(nodeDescriptor));
					// The identifiers are only enumerated inside GetPropertyValueDictionary. An
					// empty sequence yields a record with no properties filled in.
					Always.RequiresNotNull(propertyIds, nameof(propertyIds));

					// All requested properties are read in one pass before any is checked. So even
					// with allowFailures false, every property is fetched before the first failure
					// throws.
					DAPropertyValueDictionary propertyValueDictionary = client.GetPropertyValueDictionary(serverDescriptor,
						nodeDescriptor, propertyIds);

					// The record starts empty, and each property gets a value only when the server
					// returned one without error. With allowFailures set, a property whose read
					// failed is skipped and keeps whatever the new record holds for it. The loop
					// never touches it again.
					DAItemPropertyRecord result = new DAItemPropertyRecord();

					// Iterate through the dictionary
					foreach (KeyValuePair<DAPropertyId, ValueResult> pair in propertyValueDictionary)
					{
						// The dictionary holds one ValueResult per requested identifier, and a
						// failed read is recorded in it rather than thrown. So this loop is where
						// per-property failures become exceptions or are tolerated.
						ValueResult valueResult = pair.Value;
						DAPropertyId propertyId = pair.Key;

						// If the operation has failed, we must not introspect the value
						if (valueResult.Exception != null)
						{
							// We have to see whether exceptions should occur or not
							if (!allowFailures)
								// Build the appropriate type of exception
								throw OpcException.Create(valueResult.Exception);
						}
						else
						{
							// A property that reports no exception may still carry a null value.
							// The check below decides whether null is acceptable for this
							// particular property.
							object value = valueResult.Value;

							// Value must not be null unless the data type of the property permits that
							if (result.CanHaveNullValue(propertyId) || (value != null))
							{
								// the method below may throw InvalidCastException
								try
								{
									// PutProperty decides from the property identifier which typed
									// member receives the value. A value of the wrong runtime type
									// for that identifier ends up in the catch below rather than
									// escaping as a bare cast exception.
									result.PutProperty(propertyId, value);

									// Skips the null-value throw below. Reaching the end of this
									// else branch without continuing means the value was null for
									// a property whose type does not permit null.
									continue;
								}
								// This may happen for improper combinations of a property identifier and value object type
								catch (InvalidCastException exception)
								{
									// The cast failure is kept as the inner exception so the
									// original type mismatch stays visible. The message names the
									// property identifier so the caller can tell which of several
									// requested properties was rejected.
									throw new OpcException(string.Format(null,
										"Value of OPC-DA property {0} is of improper type. The OPC-DA server has returned an invalid value.",
										propertyId),
										exception).SetErrorId("BriviNex.{B1328D64}");
								}
							}

							// Only reached when the value is null and the record says the property
							// cannot hold null. The read succeeded, but the server returned a
							// value this record has no way to represent, so it is reported as an
							// invalid server result under its own error id.
							throw OpcException.Create(new OpcResultException(string.Format(null,
								"Value of OPC-DA property {0} must not be null. The OPC-DA server has returned an invalid value.",
								propertyId)).SetErrorId("BriviNex.{D629D3C5}"));
						}
					}

					return result;
				}

				/// <summary>
				/// Synchronously reads all standard properties from an item on the specified OPC-DA server and returns them
				/// as a <see cref="DAItemPropertyRecord"/>. A property that cannot be read is left unset in the returned record.
				/// </summary>
				/// <param name="client">An instance of a client object implementing <b>IEasyDAClient</b> interface.</param>
				/// <param name="machineName">Name of computer on which the OPC-DA server executes.</param>
				/// <param name="serverClass">OPC server class containing the ProgID and CLSIDs.</param>
				/// <param name="itemId"> Item identifier. </param>
				/// <returns>
				/// Values of properties.
				/// </returns>
				/// <exception cref="OpcException">
				/// <div class="dynamicContentWithPlaceholder" id="opcExceptionThrownWhen1">@[Content_opcExceptionThrownWhen]</div>
				/// </exception>
				[NotNull]
				[Throws(typeof(ArgumentNullException))]
				[Throws(typeof(OpcException))]
				public static DAItemPropertyRecord GetItemPropertyRecord([NotNull] this IEasyDAClient client,
					[NotNull, ValueDomain(typeof(UncOrDnsComputerNameValueDomain))] string machineName, [NotNull] string serverClass, [NotNull] string itemId)
				{
					Always.RequiresNotNull(client, nameof(client));
					Always.RequiresNotNull(machineName, nameof(machineName));
					Always.RequiresNotNull(serverClass, nameof(serverClass));
					Always.RequiresNotNull(itemId, nameof(itemId));

					// Uses the overload that reads all standard properties, with the same failure
					// handling as that overload.
					return client.GetItemPropertyRecord(new ServerDescriptor(machineName, serverClass), itemId);
				}

				/// <summary>
				/// Synchronously reads selected standard properties from an item on the specified OPC-DA server and returns them
				/// as a <see cref="DAItemPropertyRecord"/>.
				/// </summary>
				/// <param name="client">An instance of a client object implementing <b>IEasyDAClient</b> interface.</param>
				/// <param name="machineName">Name of computer on which the OPC-DA server executes.</param>
				/// <param name="serverClass">OPC server class containing the ProgID and CLSIDs.</param>
				/// <param name="itemId">Item identifier. </param>
				/// <param name="propertyIds">
				/// List of identifiers of OPC-DA properties to retrieve. Only standard properties can be requested through this method. Passsing
				/// a list containing a non-standard property causes the <b>InvalidCastException</b> to be thrown.
				/// </param>
				/// <param name="allowFailures">
				/// If <b>true</b>, no exception will be thrown if a failure occurs while reading a property; instead, property of that failed
				/// property will be set to <b>null</b> in the returned record. If <b>false</b>, normal exception-generating behavior will
				/// apply.
				/// </param>
				/// <returns>
				/// Values of properties.
				/// </returns>
				/// <exception cref="OpcException">
				/// The OPC-DA server has returned a value that cannot be represented by the property data type.
				/// </exception>
				/// <exception cref="OpcException">
				/// <div class="dynamicContentWithPlaceholder" id="opcExceptionThrownWhen1">@[Content_opcExceptionThrownWhen]</div>
				/// </exception>
				[NotNull]
				[Throws(typeof(ArgumentNullException))]
				[Throws(typeof(OpcException))]
				public static DAItemPropertyRecord GetItemPropertyRecord([NotNull] this IEasyDAClient client,
					[NotNull, ValueDomain(typeof(UncOrDnsComputerNameValueDomain))] string machineName, [NotNull] string serverClass,
					[NotNull] string itemId, [NotNull] IEnumerable<DAPropertyId> propertyIds, bool allowFailures)
				{
					Always.RequiresNotNull(client, nameof(client));
					Always.RequiresNotNull(machineName, nameof(machineName));
					Always.RequiresNotNull(serverClass, nameof(serverClass));
					Always.RequiresNotNull(itemId, nameof(itemId));
					Always.RequiresNotNull(propertyIds, nameof(propertyIds));

					// Only the server identification is built here. Per-property failure handling
					// follows allowFailures exactly as in the descriptor-based overload.
					return client.GetItemPropertyRecord(new ServerDescriptor(machineName, serverClass), itemId, propertyIds, allowFailures);
				}

			#endregion

			#region Reading property value

				/// <summary>
				/// Synchronously reads the values from all standard properties of an item on the specified OPC-DA server and returns them
				/// as a <see cref="DAPropertyValueDictionary"/>. If any property cannot be read, null is returned instead of the
				/// corresponding value.
				/// </summary>
				/// <param name="client">An instance of a client object implementing <b>IEasyDAClient</b> interface.</param>
				/// <param name="serverDescriptor">Identification of the OPC-DA server.</param>
				/// <param name="nodeDescriptor">Identification of the item within the OPC-DA server.</param>
				/// <returns>
				/// Values of properties.
				/// </returns>
				[ElementsNotNull, NotNull]
				[Throws(typeof(ArgumentNullException))]
				public static DAPropertyValueDictionary GetPropertyValueDictionary([NotNull] this IEasyDAClient client,
					[NotNull] ServerDescriptor serverDescriptor, [NotNull] DANodeDescriptor nodeDescriptor)
				{
					Always.RequiresNotNull(client, nameof(client));
					Always.RequiresNotNull(serverDescriptor, nameof(serverDescriptor));
					Always.RequiresNotNull(nodeDescriptor, nameof(nodeDescriptor));

					// Uses the record's standard property list, so the dictionary keys match the
					// properties DAItemPropertyRecord can hold.
					return client.GetPropertyValueDictionary(serverDescriptor, nodeDescriptor, DAItemPropertyRecord.PropertyIds);
				}

				/// <summary>
				/// Synchronously reads the values from specified standard properties of an item on the specified OPC-DA server and returns
				/// them as a <see cref="DAPropertyValueDictionary"/>. If any property cannot be read, null is returned instead of the
				/// corresponding value.
				/// </summary>
				/// <param name="client">An instance of a client object implementing <b>IEasyDAClient</b> interface.</param>
				/// <param name="serverDescriptor">Identification of the OPC-DA server.</param>
				/// <param name="nodeDescriptor">Identification of the item within the OPC-DA server.</param>
				/// <param name="propertyIds">
				/// List of identifiers of OPC-DA properties to retrieve. Only standard properties can be requested through this method. Passsing
				/// a list containing a non-standard property causes the <b>InvalidOperationException</b> to be thrown.
				/// </param>
				/// <returns>
				/// Values of properties.
				/// </returns>
				[ElementsNotNull, NotNull]
				[Throws(typeof(ArgumentNullException))]
				public static DAPropertyValueDictionary GetPropertyValueDictionary([NotNull] this IEasyDAClient client,
					[NotNull] ServerDescriptor serverDescriptor, [NotNull] DANodeDescriptor nodeDescriptor,
					[NotNull] IEnumerable<DAPropertyId> propertyIds)
				{
					Always.RequiresNotNull(client, nameof(client));
					Always.RequiresNotNull(serverDescriptor, nameof(serverDescriptor));
					Always.RequiresNotNull(nodeDescriptor, nameof(nodeDescriptor));
					Always.RequiresNotNull(propertyIds, nameof(propertyIds));

					// The sequence is materialized once so that the identifiers sent to the server
					// and the identifiers used as dictionary keys come from the same enumeration,
					// in the same order. A lazily computed sequence enumerated twice could yield
					// different items.
					DAPropertyId[] propertyIdsArray = propertyIds.ToArray();

					// The results are matched to the identifiers by position. The loop below
					// relies on this array having at least as many elements as propertyIdsArray,
					// in the same order.
					ValueResult[] propertyValues = client.GetMultiplePropertyValues(serverDescriptor, nodeDescriptor,
						propertyIdsArray);

					// This dictionary is built fresh on every call and stores failed reads as
					// results carrying an exception, not as thrown errors. This is what lets the
					// record-building overload choose whether to throw.
					DAPropertyValueDictionary result = new DAPropertyValueDictionary();
					// Bounds are taken from the identifier array, so an empty identifier list
					// produces an empty dictionary. If the same identifier appears more than once,
					// the indexer assignment keeps the result of the last occurrence.
					for (int index = propertyIdsArray.GetLowerBound(0); index <= propertyIdsArray.GetUpperBound(0); index++)
						result[propertyIdsArray[index]] = propertyValues[index];

					return result;
				}

				/// <summary>
				/// Synchronously reads the values from all standard properties of an item on the specified OPC-DA server and returns them
				/// as a <see cref="DAPropertyValueDictionary"/>. If any property cannot be read, null is returned instead of the
				/// corresponding value.
				/// </summary>
				/// <param name="client">An instance of a client object implementing <b>IEasyDAClient</b> interface.</param>
				/// <param name="machineName">Name of computer on which the OPC-DA server executes.</param>
				/// <param name="serverClass">OPC server class containing the ProgID and CLSIDs.</param>
				/// <param name="itemId">Item identifier.</param>
				/// <returns>
				/// Values of properties.
				/// </returns>
				[ElementsNotNull, NotNull]
				[Throws(typeof(ArgumentNullException))]
				public static DAPropertyValueDictionary GetPropertyValueDictionary([NotNull] this IEasyDAClient client,
					[NotNull, ValueDomain(typeof(UncOrDnsComputerNameValueDomain))] string machineName, [NotNull]string serverClass,
					[NotNull] string itemId)
				{
					Always.RequiresNotNull(client, nameof(client));
					Always.RequiresNotNull(machineName, nameof(machineName));
					Always.RequiresNotNull(serverClass, nameof(serverClass));
					Always.RequiresNotNull(itemId, nameof(itemId));

					// Forwards to the overload taking an explicit identifier list, with the
					// standard property set as the default. Null checks are repeated there.
					return client.GetPropertyValueDictionary(machineName, serverClass, itemId, DAItemPropertyRecord.PropertyIds);
				}

				/// <summary>
				/// Synchronously reads the values from specified standard properties of an item on the specified OPC-DA server and returns
				/// them as a <see cref="DAPropertyValueDictionary"/>. If any property cannot be read, null is returned instead of the
				/// corresponding value.
				/// </summary>
				/// <param name="client">An instance of a client object implementing <b>IEasyDAClient</b> interface.</param>
				/// <param name="machineName">Name of computer on which the OPC-DA server executes.</param>
				/// <param name="serverClass">OPC server class containing the ProgID and CLSIDs.</param>
				/// <param name="itemId">Item identifier.</param>
				/// <param name="propertyIds">
				/// List of identifiers of OPC-DA properties to retrieve. Only standard properties can be requested through this method. Passsing
				/// a list containing a non-standard property causes the <b>InvalidOperationException</b> to be thrown.
				/// </param>
				/// <returns>
				/// Values of properties.
				/// </returns>
				[ElementsNotNull, NotNull]
				[Throws(typeof(ArgumentNullException))]
				public static DAPropertyValueDictionary GetPropertyValueDictionary([NotNull] this IEasyDAClient client,
					[NotNull, ValueDomain(typeof(UncOrDnsComputerNameValueDomain))] string machineName, [NotNull] string serverClass,
					[NotNull] string itemId, [NotNull] IEnumerable<DAPropertyId> propertyIds)
				{
					Always.RequiresNotNull(client, nameof(client));
					Always.RequiresNotNull(machineName, nameof(machineName));
					Always.RequiresNotNull(serverClass, nameof(serverClass));
					Always.RequiresNotNull(itemId, nameof(itemId));
					Always.RequiresNotNull(propertyIds, nameof(propertyIds));

					// The machine name and server class are combined into one server descriptor.
					// The item id is passed on as given.
					return client.GetPropertyValueDictionary(new ServerDescriptor(machineName, serverClass), itemId, propertyIds);
				}

			#endregion

			#region Convenience methods for Reading property values

				#region Primary methods

					/// <summary>
					/// Synchronously reads a property value from the specified OPC-DA server and returns the value converted to the specified type.
					/// </summary>
					/// <param name="client">An instance of a client object implementing <b>IEasyDAClient</b> interface.</param>
					/// <param name="serverDescriptor">Identification of the OPC-DA server.</param>
					/// <param name="nodeDescriptor">Identification of the item within the OPC-DA server.</param>
					/// <param name="propertyDescriptor">Identification of the property within the item.</param>
					/// <returns>
					/// Property value.
					/// </returns>
					/// <exception cref="OpcException">
					/// <div class="dynamicContentWithPlaceholder" id="opcExceptionThrownWhen1">@[Content_opcExceptionThrownWhen]</div>
					/// </exception>
					[NotNull]
					[Throws(typeof(ArgumentNullException))]
					[Throws(typeof(OpcException))]
					public static TValue GetPropertyValue<TValue>([NotNull] this IEasyDAClient client,
						[NotNull] ServerDescriptor serverDescriptor, [NotNull] DANodeDescriptor nodeDescriptor,
						[NotNull] DAPropertyDescriptor propertyDescriptor)
					{
						Always.RequiresNotNull(client, nameof(client));
						Always.RequiresNotNull(serverDescriptor, nameof(serverDescriptor));
						Always.RequiresNotNull(nodeDescriptor, nameof(nodeDescriptor));
						Always.RequiresNotNull(propertyDescriptor, nameof(propertyDescriptor));

						// The raw property value is passed through the converter, so a value that
						// cannot become TValue raises an error here, after the server read has
						// already completed.
						return OpcUtilities.ConvertToNonNull<TValue>(client.GetPropertyValue(serverDescriptor, nodeDescriptor, propertyDescriptor));
					}

					/// <summary>
					/// Synchronously reads a property value from the specified OPC-DA server and returns the value converted to the specified type.
					/// </summary>
					/// <param name="client">An instance of a client object implementing <b>IEasyDAClient</b> interface.</param>
					/// <param name="machineName">Name of computer on which the OPC-DA server executes.</param>
					/// <param name="serverClass">OPC server class containing the ProgID and CLSIDs.</param>
					/// <param name="itemId">Item identifier.</param>
					/// <param name="propertyId">Property identifier.</param>
					/// <returns>
					/// Property value.
					/// </returns>
					/// <exception cref="OpcException">
					/// <div class="dynamicContentWithPlaceholder" id="opcExceptionThrownWhen1">@[Content_opcExceptionThrownWhen]</div>
					/// </exception>
					[NotNull]
					[Throws(typeof(ArgumentNullException))]
					[Throws(typeof(OpcException))]
					public static TValue GetPropertyValue<TValue>([NotNull] this IEasyDAClient client,
						[NotNull, ValueDomain(typeof(UncOrDnsComputerNameValueDomain))] string machineName, [NotNull] string serverClass,
						[NotNull] string itemId, [NotNull] DAPropertyId propertyId)
					{
						Always.RequiresNotNull(client, nameof(client));
						Always.RequiresNotNull(machineName, nameof(machineName));
						Always.RequiresNotNull(serverClass, nameof(serverClass));
						Always.RequiresNotNull(itemId, nameof(itemId));
						Always.RequiresNotNull(propertyId, nameof(propertyId));

						// The property identifier is explicitly cast to a property descriptor, and
						// the item id is wrapped in a node descriptor, so that this call reaches
						// the descriptor-based overload above, which does the conversion.
						return client.GetPropertyValue<TValue>(new ServerDescriptor(machineName, serverClass), new DANodeDescriptor(itemId), (DAPropertyDescriptor)propertyId);
					}

				#endregion

				#region Boolean

					/// <summary>
					/// Synchronously reads a property value from the specified OPC-DA server and returns the value converted to <b>Boolean</b>.
					/// </summary>
					/// <param name="client">An instance of a client object implementing <b>IEasyDAClient</b> interface.</param>
					/// <param name="serverDescriptor">Identification of the OPC-DA server.</param>
					/// <param name="nodeDescriptor">Identification of the item within the OPC-DA server.</param>
					/// <param name="propertyDescriptor">Identification of the property within the item.</param>
					/// <returns>
					/// Property value.
					/// </returns>
					/// <exception cref="OpcException">
					/// <div class="dynamicContentWithPlaceholder" id="opcExceptionThrownWhen1">@[Content_opcExceptionThrownWhen]</div>
					/// </exception>
					[Throws(typeof(ArgumentNullException))]
					[Throws(typeof(OpcException))]
					public static bool GetPropertyValueBoolean([NotNull] this IEasyDAClient client,
						[NotNull] ServerDescriptor serverDescriptor, [NotNull] DANodeDescriptor nodeDescriptor,
						[NotNull] DAPropertyDescriptor propertyDescriptor)
					{
						Always.RequiresNotNull(client, nameof(client));
						Always.RequiresNotNull(serverDescriptor, nameof(serverDescriptor));
						Always.RequiresNotNull(nodeDescriptor, nameof(nodeDescriptor));
						Always.RequiresNotNull(propertyDescriptor, nameof(propertyDescriptor));

						// Delegates to the generic reader, so conversion and null handling for
						// Boolean are the same as for every other typed reader in this class.
						return client.GetPropertyValue<bool>(serverDescriptor, nodeDescriptor, propertyDescriptor);
					}

					/// <summary>
					/// Synchronously reads a property value from the specified OPC-DA server and returns the value converted to <b>Boolean</b>.
					/// </summary>
					/// <param name="client">An instance of a client object implementing <b>IEasyDAClient</b> interface.</param>
					/// <param name="machineName">Name of computer on which the OPC-DA server executes.</param>
					/// <param name="serverClass">OPC server class containing the ProgID and CLSIDs.</param>
					/// <param name="itemId">Item identifier.</param>
					/// <param name="propertyId">Property identifier.</param>
					/// <returns>
					/// Property value.
					/// </returns>
					/// <exception cref="OpcException">
					/// <div class="dynamicContentWithPlaceholder" id="opcExceptionThrownWhen1">@[Content_opcExceptionThrownWhen]</div>
					/// </exception>
					[Throws(typeof(ArgumentNullException))]
					[Throws(typeof(OpcException))]
					public static bool GetPropertyValueBoolean([NotNull] this IEasyDAClient client,
						[NotNull, ValueDomain(typeof(UncOrDnsComputerNameValueDomain))] string machineName, [NotNull] string serverClass,
						[NotNull] string itemId, [NotNull] DAPropertyId propertyId)
					{
						Always.RequiresNotNull(client, nameof(client));
						Always.RequiresNotNull(machineName, nameof(machineName));
						Always.RequiresNotNull(serverClass, nameof(serverClass));
						Always.RequiresNotNull(itemId, nameof(itemId));
						Always.RequiresNotNull(propertyId, nameof(propertyId));

						// The machine name and server class are combined into one server
						// descriptor. Item id and property id pass through unchanged, and
						// conversion to Boolean happens in the generic reader.
						return client.GetPropertyValueBoolean(new ServerDescriptor(machineName, serverClass), itemId, propertyId);
					}

				#endregion

				#region Byte

					/// <summary>
					/// Synchronously reads a property value from the specified OPC-DA server and returns the value converted to <b>Byte</b>.
					/// </summary>
					/// <param name="client">An instance of a client object implementing <b>IEasyDAClient</b> interface.</param>
					/// <param name="serverDescriptor">Identification of the OPC-DA server.</param>
					/// <param name="nodeDescriptor">Identification of the item within the OPC-DA server.</param>
					/// <param name="propertyDescriptor">Identification of the property within the item.</param>
					/// <returns>
					/// Property value.
					/// </returns>
					/// <exception cref="OpcException">
					/// <div class="dynamicContentWithPlaceholder" id="opcExceptionThrownWhen1">@[Content_opcExceptionThrownWhen]</div>
					/// </exception>
					[Throws(typeof(ArgumentNullException))]
					[Throws(typeof(OpcException))]
					public static byte GetPropertyValueByte([NotNull] this IEasyDAClient client,
						[NotNull] ServerDescriptor serverDescriptor, [NotNull] DANodeDescriptor nodeDescriptor,
						[NotNull] DAPropertyDescriptor propertyDescriptor)
					{
						Always.RequiresNotNull(client, nameof(client));
						Always.RequiresNotNull(serverDescriptor, nameof(serverDescriptor));
						Always.RequiresNotNull(nodeDescriptor, nameof(nodeDescriptor));
						Always.RequiresNotNull(propertyDescriptor, nameof(propertyDescriptor));

						// Conversion to byte happens in the generic reader. A value outside the
						// byte range or of an incompatible type fails there, not here.
						return client.GetPropertyValue<byte>(serverDescriptor, nodeDescriptor, propertyDescriptor);
					}

					/// <summary>
					/// Synchronously reads a property value from the specified OPC-DA server and returns the value converted to <b>Byte</b>.
					/// </summary>
					/// <param name="client">An instance of a client object implementing <b>IEasyDAClient</b> interface.</param>
					/// <param name="machineName">Name of computer on which the OPC-DA server executes.</param>
					/// <param name="serverClass">OPC server class containing the ProgID and CLSIDs.</param>
					/// <param name="itemId">Item identifier.</param>
					/// <param name="propertyId">Property identifier.</param>
					/// <returns>
					/// Property value.
					/// </returns>
					/// <exception cref="OpcException">
					/// <div class="dynamicContentWithPlaceholder" id="opcExceptionThrownWhen1">@[Content_opcExceptionThrownWhen]</div>
					/// </exception>
					[Throws(typeof(ArgumentNullException))]
					[Throws(typeof(OpcException))]
					public static byte GetPropertyValueByte([NotNull] this IEasyDAClient client,
						[NotNull, ValueDomain(typeof(UncOrDnsComputerNameValueDomain))] string machineName, [NotNull] string serverClass,
						[NotNull] string itemId, [NotNull] DAPropertyId propertyId)
					{
						Always.RequiresNotNull(client, nameof(client));
						Always.RequiresNotNull(machineName, nameof(machineName));
						Always.RequiresNotNull(serverClass, nameof(serverClass));
						Always.RequiresNotNull(itemId, nameof(itemId));
						Always.RequiresNotNull(propertyId, nameof(propertyId));

						// Builds the server descriptor and forwards. The Byte conversion rules are
						// those of the descriptor-based overload.
						return client.GetPropertyValueByte(new ServerDescriptor(machineName, serverClass), itemId, propertyId);
					}

				#endregion

				#region Char

					/// <summary>
					/// Synchronously reads a property value from the specified OPC-DA server and returns the value converted to <b>Char</b>.
					/// </summary>
					/// <param name="client">An instance of a client object implementing <b>IEasyDAClient</b> interface.</param>
					/// <param name="serverDescriptor">Identification of the OPC-DA server.</param>
					/// <param name="nodeDescriptor">Identification of the item within the OPC-DA server.</param>
					/// <param name="propertyDescriptor">Identification of the property within the item.</param>
					/// <returns>
					/// Property value.
					/// </returns>
					/// <exception cref="OpcException">
					/// <div class="dynamicContentWithPlaceholder" id="opcExceptionThrownWhen1">@[Content_opcExceptionThrownWhen]</div>
					/// </exception>
					[Throws(typeof(ArgumentNullException))]
					[Throws(typeof(OpcException))]
					public static char GetPropertyValueChar([NotNull] this IEasyDAClient client,
						[NotNull] ServerDescriptor serverDescriptor, [NotNull] DANodeDescriptor nodeDescriptor,
						[NotNull] DAPropertyDescriptor propertyDescriptor)
					{
						Always.RequiresNotNull(client, nameof(client));
						Always.RequiresNotNull(serverDescriptor, nameof(serverDescriptor));
						Always.RequiresNotNull(nodeDescriptor, nameof(nodeDescriptor));
						Always.RequiresNotNull(propertyDescriptor, nameof(propertyDescriptor));

						// Conversion to char happens in the generic reader, with the same error
						// behavior as the other typed readers.
						return client.GetPropertyValue<char>(serverDescriptor, nodeDescriptor, propertyDescriptor);
					}

					/// <summary>
					/// Synchronously reads a property value from the specified OPC-DA server and returns the value converted to <b>Char</b>.
					/// </summary>
					/// <param name="client">An instance of a client object implementing <b>IEasyDAClient</b> interface.</param>
					/// <param name="machineName">Name of computer on which the OPC-DA server executes.</param>
					/// <param name="serverClass">OPC server class containing the ProgID and CLSIDs.</param>
					/// <param name="itemId">Item identifier.</param>
					/// <param name="propertyId">Property identifier.</param>
					/// <returns>
					/// Property value.
					/// </returns>
					/// <exception cref="OpcException">
					/// <div class="dynamicContentWithPlaceholder" id="opcExceptionThrownWhen1">@[Content_opcExceptionThrownWhen]</div>
					/// </exception>
					[Throws(typeof(ArgumentNullException))]
					[Throws(typeof(OpcException))]
					public static char GetPropertyValueChar([NotNull] this IEasyDAClient client,
						[NotNull, ValueDomain(typeof(UncOrDnsComputerNameValueDomain))] string machineName, [NotNull] string serverClass,
						[NotNull] string itemId, [NotNull] DAPropertyId propertyId)
					{
						Always.RequiresNotNull(client, nameof(client));
						Always.RequiresNotNull(machineName, nameof(machineName));
						Always.RequiresNotNull(serverClass, nameof(serverClass));
						Always.RequiresNotNull(itemId, nameof(itemId));
						Always.RequiresNotNull(propertyId, nameof(propertyId));

						// Builds the server descriptor and forwards. The Char conversion rules are
						// those of the descriptor-based overload.
						return client.GetPropertyValueChar(new ServerDescriptor(machineName, serverClass), itemId, propertyId);
					}

				#endregion

				#region DateTime

					/// <summary>
					/// Synchronously reads a property value from the specified OPC-DA server and returns the value converted to <b>DateTime</b>.
					/// </summary>
					/// <param name="client">An instance of a client object implementing <b>IEasyDAClient</b> interface.</param>
					/// <param name="serverDescriptor">Identification of the OPC-DA server.</param>
					/// <param name="nodeDescriptor">Identification of the item within the OPC-DA server.</param>
					/// <param name="propertyDescriptor">Identification of the property within the item.</param>
					/// <returns>
					/// Property value.
					/// </returns>
					/// <exception cref="OpcException">
					/// <div class="dynamicContentWithPlaceholder" id="opcExceptionThrownWhen1">@[Content_opcExceptionThrownWhen]</div>
					/// </exception>
					[Throws(typeof(ArgumentNullException))]
					[Throws(typeof(OpcException))]
					public static DateTime GetPropertyValueDateTime([NotNull] this IEasyDAClient client,
						[NotNull] ServerDescriptor serverDescriptor, [NotNull] DANodeDescriptor nodeDescriptor,
						[NotNull] DAPropertyDescriptor propertyDescriptor)
					{
						Always.RequiresNotNull(client, nameof(client));
						Always.RequiresNotNull(serverDescriptor, nameof(serverDescriptor));
						Always.RequiresNotNull(nodeDescriptor, nameof(nodeDescriptor));
						Always.RequiresNotNull(propertyDescriptor, nameof(propertyDescriptor));

						// Conversion to DateTime happens in the generic reader. No time zone
						// adjustment is made in this method.
						return client.GetPropertyValue<DateTime>(serverDescriptor, nodeDescriptor, propertyDescriptor);
					}

					/// <summary>
					/// Synchronously reads a property value from the specified OPC-DA server and returns the value converted to <b>DateTime</b>.
					/// </summary>
					/// <param name="client">An instance of a client object implementing <b>IEasyDAClient</b> interface.</param>
					/// <param name="machineName">Name of computer on which the OPC-DA server executes.</param>
					/// <param name="serverClass">OPC server class containing the ProgID and CLSIDs.</param>
					/// <param name="itemId">Item identifier.</param>
					/// <param name="propertyId">Property identifier.</param>
					/// <returns>
					/// Property value.
					/// </returns>
					/// <exception cref="OpcException">
					/// <div class="dynamicContentWithPlaceholder" id="opcExceptionThrownWhen1">@[Content_opcExceptionThrownWhen]</div>
					/// </exception>
					[Throws(typeof(ArgumentNullException))]
					[Throws(typeof(OpcException))]
					public static DateTime GetPropertyValueDateTime([NotNull] this IEasyDAClient client,
						[NotNull, ValueDomain(typeof(UncOrDnsComputerNameValueDomain))] string machineName, [NotNull] string serverClass,
						[NotNull] string itemId, [NotNull] DAPropertyId propertyId)
					{
						Always.RequiresNotNull(client, nameof(client));
						Always.RequiresNotNull(machineName, nameof(machineName));
						Always.RequiresNotNull(serverClass, nameof(serverClass));
						Always.RequiresNotNull(itemId, nameof(itemId));
						Always.RequiresNotNull(propertyId, nameof(propertyId));

						// Builds the server descriptor and forwards. The DateTime conversion rules
						// are those of the descriptor-based overload.
						return client.GetPropertyValueDateTime(new ServerDescriptor(machineName, serverClass), itemId, propertyId);
					}

				#endregion

				#region Decimal

					/// <summary>
					/// Synchronously reads a property value from the specified OPC-DA server and returns the value converted to <b>Decimal</b>.
					/// </summary>
					/// <param name="client">An instance of a client object implementing <b>IEasyDAClient</b> interface.</param>
					/// <param name="serverDescriptor">Identification of the OPC-DA server.</param>
					/// <param name="nodeDescriptor">Identification of the item within the OPC-DA server.</param>
					/// <param name="propertyDescriptor">Identification of the property within the item.</param>
					/// <returns>
					/// Property value.
					/// </returns>
					/// <exception cref="OpcException">
					/// <div class="dynamicContentWithPlaceholder" id="opcExceptionThrownWhen1">@[Content_opcExceptionThrownWhen]</div>
					/// </exception>
					[Throws(typeof(ArgumentNullException))]
					[Throws(typeof(OpcException))]
					public static decimal GetPropertyValueDecimal([NotNull] this IEasyDAClient client,
						[NotNull] ServerDescriptor serverDescriptor, [NotNull] DANodeDescriptor nodeDescriptor,
						[NotNull] DAPropertyDescriptor propertyDescriptor)
					{
						Always.RequiresNotNull(client, nameof(client));
						Always.RequiresNotNull(serverDescriptor, nameof(serverDescriptor));
						Always.RequiresNotNull(nodeDescriptor, nameof(nodeDescriptor));
						Always.RequiresNotNull(propertyDescriptor, nameof(propertyDescriptor));

						// Conversion to decimal happens in the generic reader, with the same error
						// behavior as the other typed readers.
						return client.GetPropertyValue<decimal>(serverDescriptor, nodeDescriptor, propertyDescriptor);
					}

				#endregion

			#endregion

		#endregion
	}
}
