/*
 * Provides typed OPC-DA write helpers and an item property reader as extension methods on
 * IEasyDAClient. Each write overload that takes a machine name, server class and item ID validates
 * those strings, wraps them into a ServerDescriptor and a DANodeDescriptor, and calls the
 * descriptor-based overload of the same name. Each descriptor-based write overload validates its
 * references and hands the value to WriteItemValue, so its parameter type fixes the .NET type
 * sent. GetItemPropertyRecord fetches a dictionary of property results for one item and copies the
 * successful values into a DAItemPropertyRecord. Failed reads are either skipped or thrown, and
 * null or wrongly typed values are rejected.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using BriviNex.BaseLib;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.OperationModel;
using BriviNex.EasyOpc.OperationModel;
using JetBrains.Annotations;
using BriviNex.BaseLib.Exceptions;
using BriviNex.BaseLib.Threading;
using BriviNex.BaseLib.ValueDomains;
using BriviNex.EasyOpc.OperationModel.Implementation;

namespace BriviNex.EasyOpc.DataAccess.Extensions
{
    ////////////////////////////////////////////////////////////////////////////////////////////////
    /// <summary>
    /// For internal use.
    /// </summary>
    public static partial class IEasyDAClientExtension2
    {
        ////////////////////////////////////////////////////////////////////////////////////////////////
        [Throws(typeof(ArgumentNullException))]
        [Throws(typeof(OpcException))]
        public static void WriteItemValueArrayOfString([NotNull] this IEasyDAClient client, [NotNull, ValueDomain(typeof(MachineNameValueDomain))] string machineName,
            [NotNull] string serverClass, [NotNull] string itemId, [NotNull, ElementsNotNull] string[] value)
        {
            // Every reference argument is checked before any descriptor is built or any call is
            // made, so a null is reported under its own parameter name, such as itemId.
            Always.RequiresNotNull(client, nameof(client));
            Always.RequiresNotNull(machineName, nameof(machineName));
            Always.RequiresNotNull(serverClass, nameof(serverClass));
            Always.RequiresNotNull(itemId, nameof(itemId));
            // Value is checked with the all-not-null requirement rather than the single-reference
            // check used elsewhere, matching the ElementsNotNull annotation that asks for every
            // element of the array to be non-null.
            Always.RequiresAllNotNull(value, nameof(value));

            // The machine name and server class together form the ServerDescriptor and the item ID
            // alone forms the DANodeDescriptor; the same array reference is then passed on.
            WriteItemValueArrayOfString(client, new ServerDescriptor(machineName, serverClass), new DANodeDescriptor(itemId), value);
        }

        /// <summary>
        /// For bool, and for every other value-type overload below, value cannot be null, so only
        /// the client and the two descriptors are validated.
        /// </summary>
        [Throws(typeof(ArgumentNullException))]
        [Throws(typeof(OpcException))]
        public static void WriteItemValueBoolean([NotNull] this IEasyDAClient client, [NotNull] ServerDescriptor serverDescriptor,
            [NotNull] DANodeDescriptor nodeDescriptor, bool value)
        {
            Always.RequiresNotNull(client, nameof(client));
            Always.RequiresNotNull(serverDescriptor, nameof(serverDescriptor));
            Always.RequiresNotNull(nodeDescriptor, nameof(nodeDescriptor));

            // What this overload adds over calling WriteItemValue directly is the bool-typed
            // parameter: the caller cannot accidentally send another type for this item.
            WriteItemValue(client, serverDescriptor, nodeDescriptor, value);
        }

        [Throws(typeof(ArgumentNullException))]
        [Throws(typeof(OpcException))]
        public static void WriteItemValueBoolean([NotNull] this IEasyDAClient client,
            [NotNull, ValueDomain(typeof(MachineNameValueDomain))] string machineName, [NotNull] string serverClass,
            [NotNull] string itemId, bool value)
        {
            // The string-based form checks all three identity strings before constructing
            // descriptors, so a null machine name fails here, under its own parameter name, and
            // not inside the ServerDescriptor constructor.
            Always.RequiresNotNull(client, nameof(client));
            Always.RequiresNotNull(machineName, nameof(machineName));
            Always.RequiresNotNull(serverClass, nameof(serverClass));
            Always.RequiresNotNull(itemId, nameof(itemId));

            // Delegates to the descriptor overload, so both forms share one write path and one set
            // of descriptor checks.
            WriteItemValueBoolean(client, new ServerDescriptor(machineName, serverClass), new DANodeDescriptor(itemId), value);
        }

        [Throws(typeof(ArgumentNullException))]
        [Throws(typeof(OpcException))]
        public static void WriteItemValueByte([NotNull] this IEasyDAClient client, [NotNull] ServerDescriptor serverDescriptor,
            [NotNull] DANodeDescriptor nodeDescriptor, byte value)
        {
            Always.RequiresNotNull(client, nameof(client));
            Always.RequiresNotNull(serverDescriptor, nameof(serverDescriptor));
            Always.RequiresNotNull(nodeDescriptor, nameof(nodeDescriptor));

            // Example: writing 200 through this overload sends a byte, whereas the literal 200
            // alone would be an int; a value above 255 does not compile here without an explicit
            // cast.
            WriteItemValue(client, serverDescriptor, nodeDescriptor, value);
        }

        [Throws(typeof(ArgumentNullException))]
        [Throws(typeof(OpcException))]
        public static void WriteItemValueByte([NotNull] this IEasyDAClient client,
            [NotNull, ValueDomain(typeof(MachineNameValueDomain))] string machineName, [NotNull] string serverClass,
            [NotNull] string itemId, byte value)
        {
            Always.RequiresNotNull(client, nameof(client));
            Always.RequiresNotNull(machineName, nameof(machineName));
            Always.RequiresNotNull(serverClass, nameof(serverClass));
            Always.RequiresNotNull(itemId, nameof(itemId));

            // Same string-to-descriptor wrapping as the other string-based overloads, ending in
            // the byte descriptor overload.
            WriteItemValueByte(client, new ServerDescriptor(machineName, serverClass), new DANodeDescriptor(itemId), value);
        }

        [Throws(typeof(ArgumentNullException))]
        [Throws(typeof(OpcException))]
        public static void WriteItemValueChar([NotNull] this IEasyDAClient client, [NotNull] ServerDescriptor serverDescriptor,
            [NotNull] DANodeDescriptor nodeDescriptor, char value)
        {
            Always.RequiresNotNull(client, nameof(client));
            Always.RequiresNotNull(serverDescriptor, nameof(serverDescriptor));
            Always.RequiresNotNull(nodeDescriptor, nameof(nodeDescriptor));

            // A char is a single UTF-16 code unit, so 'A' is sent as a char, not as the
            // one-character string that WriteItemValueString would send.
            WriteItemValue(client, serverDescriptor, nodeDescriptor, value);
        }

        [Throws(typeof(ArgumentNullException))]
        [Throws(typeof(OpcException))]
        public static void WriteItemValueChar([NotNull] this IEasyDAClient client,
            [NotNull, ValueDomain(typeof(MachineNameValueDomain))] string machineName, [NotNull] string serverClass,
            [NotNull] string itemId, char value)
        {
            Always.RequiresNotNull(client, nameof(client));
            Always.RequiresNotNull(machineName, nameof(machineName));
            Always.RequiresNotNull(serverClass, nameof(serverClass));
            Always.RequiresNotNull(itemId, nameof(itemId));

            // Wraps the identity strings and forwards to the char descriptor overload.
            WriteItemValueChar(client, new ServerDescriptor(machineName, serverClass), new DANodeDescriptor(itemId), value);
        }

        [Throws(typeof(ArgumentNullException))]
        [Throws(typeof(OpcException))]
        public static void WriteItemValueDecimal([NotNull] this IEasyDAClient client, [NotNull] ServerDescriptor serverDescriptor,
            [NotNull] DANodeDescriptor nodeDescriptor, decimal value)
        {
            Always.RequiresNotNull(client, nameof(client));
            Always.RequiresNotNull(serverDescriptor, nameof(serverDescriptor));
            Always.RequiresNotNull(nodeDescriptor, nameof(nodeDescriptor));

            // Passing 0.1m keeps the exact decimal 0.1; writing 0.1 through the Double overload
            // instead would send the nearest binary double, which is not exactly 0.1.
            WriteItemValue(client, serverDescriptor, nodeDescriptor, value);
        }

        [Throws(typeof(ArgumentNullException))]
        [Throws(typeof(OpcException))]
        public static void WriteItemValueDecimal([NotNull] this IEasyDAClient client,
            [NotNull, ValueDomain(typeof(MachineNameValueDomain))] string machineName, [NotNull] string serverClass,
            [NotNull] string itemId, decimal value)
        {
            Always.RequiresNotNull(client, nameof(client));
            Always.RequiresNotNull(machineName, nameof(machineName));
            Always.RequiresNotNull(serverClass, nameof(serverClass));
            Always.RequiresNotNull(itemId, nameof(itemId));

            // Wraps the identity strings and forwards to the decimal descriptor overload.
            WriteItemValueDecimal(client, new ServerDescriptor(machineName, serverClass), new DANodeDescriptor(itemId), value);
        }

        [Throws(typeof(ArgumentNullException))]
        [Throws(typeof(OpcException))]
        public static void WriteItemValueDouble([NotNull] this IEasyDAClient client, [NotNull] ServerDescriptor serverDescriptor,
            [NotNull] DANodeDescriptor nodeDescriptor, double value)
        {
            Always.RequiresNotNull(client, nameof(client));
            Always.RequiresNotNull(serverDescriptor, nameof(serverDescriptor));
            Always.RequiresNotNull(nodeDescriptor, nameof(nodeDescriptor));

            // A float or integer argument converts implicitly to double here, so writing 3 through
            // this overload sends the double 3.0.
            WriteItemValue(client, serverDescriptor, nodeDescriptor, value);
        }

        [Throws(typeof(ArgumentNullException))]
        [Throws(typeof(OpcException))]
        public static void WriteItemValueDouble([NotNull] this IEasyDAClient client,
            [NotNull, ValueDomain(typeof(MachineNameValueDomain))] string machineName, [NotNull] string serverClass,
            [NotNull] string itemId, double value)
        {
            Always.RequiresNotNull(client, nameof(client));
            Always.RequiresNotNull(machineName, nameof(machineName));
            Always.RequiresNotNull(serverClass, nameof(serverClass));
            Always.RequiresNotNull(itemId, nameof(itemId));

            // Wraps the identity strings and forwards to the double descriptor overload.
            WriteItemValueDouble(client, new ServerDescriptor(machineName, serverClass), new DANodeDescriptor(itemId), value);
        }

        [Throws(typeof(ArgumentNullException))]
        [Throws(typeof(OpcException))]
        public static void WriteItemValueInt16([NotNull] this IEasyDAClient client, [NotNull] ServerDescriptor serverDescriptor,
            [NotNull] DANodeDescriptor nodeDescriptor, short value)
        {
            Always.RequiresNotNull(client, nameof(client));
            Always.RequiresNotNull(serverDescriptor, nameof(serverDescriptor));
            Always.RequiresNotNull(nodeDescriptor, nameof(nodeDescriptor));

            // The short parameter limits values to -32768 through 32767; an int variable must be
            // cast explicitly to call this overload, although a constant such as 1000 converts
            // implicitly.
            WriteItemValue(client, serverDescriptor, nodeDescriptor, value);
        }

        [Throws(typeof(ArgumentNullException))]
        [Throws(typeof(OpcException))]
        public static void WriteItemValueInt16([NotNull] this IEasyDAClient client,
            [NotNull, ValueDomain(typeof(MachineNameValueDomain))] string machineName, [NotNull] string serverClass,
            [NotNull] string itemId, short value)
        {
            Always.RequiresNotNull(client, nameof(client));
            Always.RequiresNotNull(machineName, nameof(machineName));
            Always.RequiresNotNull(serverClass, nameof(serverClass));
            Always.RequiresNotNull(itemId, nameof(itemId));

            // Wraps the identity strings and forwards to the Int16 descriptor overload.
            WriteItemValueInt16(client, new ServerDescriptor(machineName, serverClass), new DANodeDescriptor(itemId), value);
        }

        [Throws(typeof(ArgumentNullException))]
        [Throws(typeof(OpcException))]
        public static void WriteItemValueInt32([NotNull] this IEasyDAClient client, [NotNull] ServerDescriptor serverDescriptor,
            [NotNull] DANodeDescriptor nodeDescriptor, int value)
        {
            Always.RequiresNotNull(client, nameof(client));
            Always.RequiresNotNull(serverDescriptor, nameof(serverDescriptor));
            Always.RequiresNotNull(nodeDescriptor, nameof(nodeDescriptor));

            // The int parameter sends a 32-bit signed value; a short or byte argument widens
            // implicitly to int before it is sent.
            WriteItemValue(client, serverDescriptor, nodeDescriptor, value);
        }

        [Throws(typeof(ArgumentNullException))]
        [Throws(typeof(OpcException))]
        public static void WriteItemValueInt32([NotNull] this IEasyDAClient client,
            [NotNull, ValueDomain(typeof(MachineNameValueDomain))] string machineName, [NotNull] string serverClass,
            [NotNull] string itemId, int value)
        {
            Always.RequiresNotNull(client, nameof(client));
            Always.RequiresNotNull(machineName, nameof(machineName));
            Always.RequiresNotNull(serverClass, nameof(serverClass));
            Always.RequiresNotNull(itemId, nameof(itemId));

            // Wraps the identity strings and forwards to the Int32 descriptor overload.
            WriteItemValueInt32(client, new ServerDescriptor(machineName, serverClass), new DANodeDescriptor(itemId), value);
        }

        [Throws(typeof(ArgumentNullException))]
        [Throws(typeof(OpcException))]
        public static void WriteItemValueInt64([NotNull] this IEasyDAClient client, [NotNull] ServerDescriptor serverDescriptor,
            [NotNull] DANodeDescriptor nodeDescriptor, long value)
        {
            Always.RequiresNotNull(client, nameof(client));
            Always.RequiresNotNull(serverDescriptor, nameof(serverDescriptor));
            Always.RequiresNotNull(nodeDescriptor, nameof(nodeDescriptor));

            // An int argument converts implicitly to long here, so writing 5 through this overload
            // sends a 64-bit 5 rather than a 32-bit one.
            WriteItemValue(client, serverDescriptor, nodeDescriptor, value);
        }

        [Throws(typeof(ArgumentNullException))]
        [Throws(typeof(OpcException))]
        public static void WriteItemValueInt64([NotNull] this IEasyDAClient client,
            [NotNull, ValueDomain(typeof(MachineNameValueDomain))] string machineName, [NotNull] string serverClass,
            [NotNull] string itemId, long value)
        {
            Always.RequiresNotNull(client, nameof(client));
            Always.RequiresNotNull(machineName, nameof(machineName));
            Always.RequiresNotNull(serverClass, nameof(serverClass));
            Always.RequiresNotNull(itemId, nameof(itemId));

            // Wraps the identity strings and forwards to the Int64 descriptor overload.
            WriteItemValueInt64(client, new ServerDescriptor(machineName, serverClass), new DANodeDescriptor(itemId), value);
        }

        [Throws(typeof(ArgumentNullException))]
        [Throws(typeof(OpcException))]
        public static void WriteItemValueSingle([NotNull] this IEasyDAClient client, [NotNull] ServerDescriptor serverDescriptor,
            [NotNull] DANodeDescriptor nodeDescriptor, float value)
        {
            Always.RequiresNotNull(client, nameof(client));
            Always.RequiresNotNull(serverDescriptor, nameof(serverDescriptor));
            Always.RequiresNotNull(nodeDescriptor, nameof(nodeDescriptor));

            // A double does not convert implicitly to float, so a caller must write 1.5f or cast;
            // the cast can lose precision before the value is sent.
            WriteItemValue(client, serverDescriptor, nodeDescriptor, value);
        }

        [Throws(typeof(ArgumentNullException))]
        [Throws(typeof(OpcException))]
        public static void WriteItemValueSingle([NotNull] this IEasyDAClient client,
            [NotNull, ValueDomain(typeof(MachineNameValueDomain))] string machineName, [NotNull] string serverClass,
            [NotNull] string itemId, float value)
        {
            Always.RequiresNotNull(client, nameof(client));
            Always.RequiresNotNull(machineName, nameof(machineName));
            Always.RequiresNotNull(serverClass, nameof(serverClass));
            Always.RequiresNotNull(itemId, nameof(itemId));

            // Wraps the identity strings and forwards to the Single descriptor overload.
            WriteItemValueSingle(client, new ServerDescriptor(machineName, serverClass), new DANodeDescriptor(itemId), value);
        }

        [Throws(typeof(ArgumentNullException))]
        [Throws(typeof(OpcException))]
        public static void WriteItemValueIntPtr([NotNull] this IEasyDAClient client, [NotNull] ServerDescriptor serverDescriptor,
            [NotNull] DANodeDescriptor nodeDescriptor, nint value)
        {
            Always.RequiresNotNull(client, nameof(client));
            Always.RequiresNotNull(serverDescriptor, nameof(serverDescriptor));
            Always.RequiresNotNull(nodeDescriptor, nameof(nodeDescriptor));

            // nint is a native-sized integer, 32 bits in a 32-bit process and 64 bits in a 64-bit
            // one, so the range of values this overload can write depends on the process it runs
            // in.
            WriteItemValue(client, serverDescriptor, nodeDescriptor, value);
        }

        [Throws(typeof(ArgumentNullException))]
        [Throws(typeof(OpcException))]
        public static void WriteItemValueIntPtr([NotNull] this IEasyDAClient client,
            [NotNull, ValueDomain(typeof(MachineNameValueDomain))] string machineName, [NotNull] string serverClass,
            [NotNull] string itemId, nint value)
        {
            Always.RequiresNotNull(client, nameof(client));
            Always.RequiresNotNull(machineName, nameof(machineName));
            Always.RequiresNotNull(serverClass, nameof(serverClass));
            Always.RequiresNotNull(itemId, nameof(itemId));

            // Wraps the identity strings and forwards to the IntPtr descriptor overload.
            WriteItemValueIntPtr(client, new ServerDescriptor(machineName, serverClass), new DANodeDescriptor(itemId), value);
        }

        [Throws(typeof(ArgumentNullException))]
        [Throws(typeof(OpcException))]
        public static void WriteItemValueString([NotNull] this IEasyDAClient client, [NotNull] ServerDescriptor serverDescriptor,
            [NotNull] DANodeDescriptor nodeDescriptor, [NotNull] string value)
        {
            Always.RequiresNotNull(client, nameof(client));
            Always.RequiresNotNull(serverDescriptor, nameof(serverDescriptor));
            Always.RequiresNotNull(nodeDescriptor, nameof(nodeDescriptor));
            // Unlike the value-type overloads, value is a reference here and is checked for null;
            // an empty string passes this check and is sent.
            Always.RequiresNotNull(value, nameof(value));

            WriteItemValue(client, serverDescriptor, nodeDescriptor, value);
        }

        [Throws(typeof(ArgumentNullException))]
        [Throws(typeof(OpcException))]
        public static void WriteItemValueString([NotNull] this IEasyDAClient client,
            [NotNull, ValueDomain(typeof(MachineNameValueDomain))] string machineName, [NotNull] string serverClass,
            [NotNull] string itemId, [NotNull] string value)
        {
            Always.RequiresNotNull(client, nameof(client));
            Always.RequiresNotNull(machineName, nameof(machineName));
            Always.RequiresNotNull(serverClass, nameof(serverClass));
            Always.RequiresNotNull(itemId, nameof(itemId));
            // The string value is checked here too, before the descriptors are built, so a null
            // value fails before any object is created.
            Always.RequiresNotNull(value, nameof(value));

            WriteItemValueString(client, new ServerDescriptor(machineName, serverClass), new DANodeDescriptor(itemId), value);
        }

        [NotNull]
        [Throws(typeof(ArgumentNullException))]
        [Throws(typeof(OpcException))]
        public static DAItemPropertyRecord GetItemPropertyRecord([NotNull] this IEasyDAClient client,
            [NotNull] ServerDescriptor serverDescriptor, [NotNull] DANodeDescriptor nodeDescriptor)
        {
            Always.RequiresNotNull(client, nameof(client));
            Always.RequiresNotNull(serverDescriptor, nameof(serverDescriptor));
            Always.RequiresNotNull(nodeDescriptor, nameof(nodeDescriptor));

            // Requests the property IDs listed in DAItemPropertyRecord.PropertyIds with
            // allowFailures set to true, so a property whose read fails is left out of the
            // returned record instead of aborting the whole call.
            return GetItemPropertyRecord(client, serverDescriptor, nodeDescriptor, DAItemPropertyRecord.PropertyIds, true);
        }

        [NotNull]
        [Throws(typeof(ArgumentNullException))]
        [Throws(typeof(OpcException))]
        public static DAItemPropertyRecord GetItemPropertyRecord([NotNull] this IEasyDAClient client,
            [NotNull] ServerDescriptor serverDescriptor,
            [NotNull] DANodeDescriptor nodeDescriptor, [NotNull] IEnumerable<DAPropertyId> propertyIds, bool allowFailures)
        {
            Always.RequiresNotNull(client, nameof(client));
            Always.RequiresNotNull(serverDescriptor, nameof(serverDescriptor));
            Always.RequiresNotNull(nodeDescriptor, nameof(nodeDescriptor));
            // Only the propertyIds sequence itself is checked for null; its contents are not
            // inspected here and go straight to GetPropertyValueDictionary.
            Always.RequiresNotNull(propertyIds, nameof(propertyIds));

            // Get properties
            var valueResults = client.GetPropertyValueDictionary(serverDescriptor, nodeDescriptor, propertyIds);

            // Load all properties to record
            var record = new DAItemPropertyRecord();
            // Each dictionary entry pairs a property ID with its read result; if the dictionary
            // has no entries, a new record with nothing put into it is returned.
            foreach (var pair in valueResults)
            {
                // The result is taken from the value of the pair and the property ID from its key;
                // both are used by the checks below and by PutProperty.
                var valueResult = pair.Value;
                var propertyId = pair.Key;

                // Is there a failed result?
                if (valueResult.Exception != null)
                {
                    // With allowFailures false, the first failed entry ends the call: the partly
                    // filled record is discarded and the result's exception is wrapped by
                    // OpcException.Create. Example: for three entries whose second failed, the
                    // first is put, then the call throws and no record is returned.
                    if (!allowFailures)
                        throw OpcException.Create(valueResult.Exception);

                    // With allowFailures true, a failed entry is skipped, so the same three
                    // entries yield a record holding only the first and third properties.
                    continue;
                }

                // Success, so take the value.
                var value = valueResult.Value;

                // Null check
                if (!record.CanHaveNullValue(propertyId))
                {
                    // This null check runs even when allowFailures is true, because allowFailures
                    // covers only results carrying an exception; a successful read that returned
                    // null for a property the record cannot hold as null is treated as an invalid
                    // server answer and reported with its property ID.
                    if (value == null)
                        throw OpcException.Create(new OpcResultException(string.Format(CultureInfo.CurrentCulture, "Value of OPC-DA property {0} must not be null. The OPC-DA server has returned an invalid value.", propertyId)));
                }

                // Take the property into the record
                try
                {
                    // PutProperty is the one step that stores a value in the record; it runs only
                    // after the failure and null checks have passed for this entry.
                    record.PutProperty(propertyId, value);
                }
                catch (InvalidCastException exception)
                {
                    // An InvalidCastException from PutProperty means the value's type does not
                    // suit the property; it becomes an OpcException whose message names the
                    // property ID and whose inner exception keeps the cast error, and
                    // allowFailures does not suppress it.
                    throw new OpcException(string.Format(CultureInfo.CurrentCulture, "Value of OPC-DA property {0} is of improper type. The OPC-DA server has returned an invalid value.", propertyId), exception);
                }
            }

            // Done - return the record.
            return record;
        }
    }
}
