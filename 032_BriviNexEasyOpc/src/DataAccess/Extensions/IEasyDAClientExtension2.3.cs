using System;
using System.Diagnostics.Contracts;
using JetBrains.Annotations;
using BriviNex.BaseLib.Diagnostics.Contracts;


namespace BriviNex.EasyOpc.DataAccess.Extensions
{


    /// <content>
    /// Contformed to <see cref="IEasyDAClient" />.
    /// </content>
    public static partial class IEasyDAClientExtension2
    {
        /// <summary>
        /// Reads the value of an OPC item from a COM-DA automation server, as an array of System.Single.
        /// </summary>
        /// <param name="client">Client to invoke the method on.</param>
        /// <param name="machineName">Name of the computer where the server runs. A DNS name, IP address,
        /// UNC name or <c>localhost</c>.</param>
        /// <param name="serverClass">Class/ProgID of the server.</param>
        /// <param name="itemId">Item Id.</param>
        [JetBrains.Annotations.MustUseReturnValue]
        [NotNull]
        public static float[] ReadItemValueArrayOfSingle([NotNull] this IEasyDAClient client,
            [NotNull] string machineName, [NotNull] string serverClass, [NotNull] string itemId)
        {
            // Contract calls must form the opening block of the method, before any other
            // statement, or Code Contracts will not treat them as preconditions. The client is
            // checked first, so when several arguments are null the client is the one reported.
            ContractUtils.RequiresNotNull(client, "client");
            // Only null is rejected here. Nothing in this contract checks for an empty machine
            // name.
            ContractUtils.RequiresNotNull(machineName, "machineName");
            ContractUtils.RequiresNotNull(serverClass, "serverClass");
            // The item id is checked last, so a null item is reported only when the client,
            // machine name and server class are all present.
            ContractUtils.RequiresNotNull(itemId, "itemId");
            // The array result is promised non-null, matching the NotNull attribute on the method,
            // so callers need no null test before reading its length. This call stays inside the
            // leading contract block with the preconditions.
            ContractUtils.EnsuresNotNullResult<float[]>();

            return default(float[]);
        }

        /// <summary>
        /// Reads the value of an OPC item from a COM-DA automation server, as an array of System.Single.
        /// </summary>
        /// <param name="client">Client to invoke the method on.</param>
        /// <param name="machineName">Name of the computer where the server runs. A DNS name, IP address,
        /// UNC name or <c>localhost</c>.</param>
        /// <param name="serverClass">Class/ProgID of the server.</param>
        /// <param name="itemId">Item Id.</param>
        /// <param name="valueAge">Maximum acceptable value age, in milliseconds. Value of zero means "read fresh".</param>
        [JetBrains.Annotations.MustUseReturnValue]
        [NotNull]
        public static float[] ReadItemValueArrayOfSingle([NotNull] this IEasyDAClient client,
            [NotNull] string machineName, [NotNull] string serverClass, [NotNull] string itemId,
            int valueAge)
        {
            // These are the same null checks, in the same order, as the overload without valueAge,
            // so both overloads report the same argument first when several are null.
            ContractUtils.RequiresNotNull(client, "client");
            ContractUtils.RequiresNotNull(machineName, "machineName");
            ContractUtils.RequiresNotNull(serverClass, "serverClass");
            ContractUtils.RequiresNotNull(itemId, "itemId");
            // Only DAUtilities.IsValidValueAge decides which integers are accepted. Per the
            // parameter doc, 0 asks for a fresh read. When runtime contract checking is on, a
            // rejected value throws ArgumentOutOfRangeException, and "valueAge" is passed as the
            // message.
            Contract.Requires<ArgumentOutOfRangeException>(DAUtilities.IsValidValueAge(valueAge), "valueAge");
            // The non-null result promise holds for every accepted value age, 0 included.
            ContractUtils.EnsuresNotNullResult<float[]>();

            return default(float[]);
        }

        /// <summary>
        /// Reads the value of an OPC item from a COM-DA automation server, as an array of System.String.
        /// </summary>
        /// <param name="client">Client to invoke the method on.</param>
        /// <param name="serverDescriptor">Server descriptor.</param>
        /// <param name="nodeDescriptor">Item node descriptor. This must be a leaf node.</param>
        [JetBrains.Annotations.MustUseReturnValue]
        [NotNull]
        public static string[] ReadItemValueArrayOfString(
            [NotNull] this IEasyDAClient client, [NotNull] ServerDescriptor serverDescriptor,
            [NotNull] DANodeDescriptor nodeDescriptor)
        {
            // The descriptor overloads reject only null. The leaf-node rule in the nodeDescriptor
            // doc is not part of this contract.
            ContractUtils.RequiresNotNull(client, "client");
            ContractUtils.RequiresNotNull(serverDescriptor, "serverDescriptor");
            ContractUtils.RequiresNotNull(nodeDescriptor, "nodeDescriptor");
            // The promise covers the array itself only. Nothing here says anything about its
            // elements, so a string inside it may still be null.
            ContractUtils.EnsuresNotNullResult<string[]>();

            return default(string[]);
        }

        /// <summary>
        /// Reads the value of an OPC item from a COM-DA automation server, as an array of System.String.
        /// </summary>
        /// <param name="client">Client to invoke the method on.</param>
        /// <param name="serverDescriptor">Server descriptor.</param>
        /// <param name="nodeDescriptor">Item node descriptor. This must be a leaf node.</param>
        /// <param name="readParameters">Read parameters.</param>
        [JetBrains.Annotations.MustUseReturnValue]
        [NotNull]
        public static string[] ReadItemValueArrayOfString(
            [NotNull] this IEasyDAClient client, [NotNull] ServerDescriptor serverDescriptor,
            [NotNull] DANodeDescriptor nodeDescriptor, [NotNull] DAReadParameters readParameters)
        {
            // Unlike the machine-name overloads, no value age is bounded here. readParameters is
            // only required to be non-null.
            ContractUtils.RequiresNotNull(client, "client");
            ContractUtils.RequiresNotNull(serverDescriptor, "serverDescriptor");
            ContractUtils.RequiresNotNull(nodeDescriptor, "nodeDescriptor");
            ContractUtils.RequiresNotNull(readParameters, "readParameters");
            // This overload keeps the same non-null array promise as the one without
            // readParameters.
            ContractUtils.EnsuresNotNullResult<string[]>();

            return default(string[]);
        }

        /// <summary>
        /// Reads the value of an OPC item from a COM-DA automation server, as an array of System.String.
        /// </summary>
        /// <param name="client">Client to invoke the method on.</param>
        /// <param name="machineName">Name of the computer where the server runs. A DNS name, IP address,
        /// UNC name or <c>localhost</c>.</param>
        /// <param name="serverClass">Class/ProgID of the server.</param>
        /// <param name="itemId">Item Id.</param>
        [JetBrains.Annotations.MustUseReturnValue]
        [NotNull]
        public static string[] ReadItemValueArrayOfString([NotNull] this IEasyDAClient client,
            [NotNull] string machineName, [NotNull] string serverClass, [NotNull] string itemId)
        {
            // These checks follow the same order as the float-array overload with machine and
            // class, so a caller switching element type sees the same argument reported.
            ContractUtils.RequiresNotNull(client, "client");
            ContractUtils.RequiresNotNull(machineName, "machineName");
            ContractUtils.RequiresNotNull(serverClass, "serverClass");
            ContractUtils.RequiresNotNull(itemId, "itemId");
            // A non-null string array is promised even for this address form. As in the descriptor
            // overloads, the elements carry no promise.
            ContractUtils.EnsuresNotNullResult<string[]>();

            return default(string[]);
        }

        /// <summary>
        /// Reads the value of an OPC item from a COM-DA automation server, as an array of System.String.
        /// </summary>
        /// <param name="client">Client to invoke the method on.</param>
        /// <param name="machineName">Name of the computer where the server runs. A DNS name, IP address,
        /// UNC name or <c>localhost</c>.</param>
        /// <param name="serverClass">Class/ProgID of the server.</param>
        /// <param name="itemId">Item Id.</param>
        /// <param name="valueAge">Maximum acceptable value age, in milliseconds. Value of zero means "read fresh".</param>
        [JetBrains.Annotations.MustUseReturnValue]
        [NotNull]
        public static string[] ReadItemValueArrayOfString([NotNull] this IEasyDAClient client,
            [NotNull] string machineName, [NotNull] string serverClass, [NotNull] string itemId,
            int valueAge)
        {
            // This is the same pattern as the float-array overload with valueAge: four null checks
            // first, then the range check.
            ContractUtils.RequiresNotNull(client, "client");
            ContractUtils.RequiresNotNull(machineName, "machineName");
            ContractUtils.RequiresNotNull(serverClass, "serverClass");
            ContractUtils.RequiresNotNull(itemId, "itemId");
            // Validity of the age is again left wholly to DAUtilities.IsValidValueAge. A failure
            // throws ArgumentOutOfRangeException when runtime checking is on.
            Contract.Requires<ArgumentOutOfRangeException>(DAUtilities.IsValidValueAge(valueAge), "valueAge");
            // Every accepted value age, 0 included, yields a non-null string array.
            ContractUtils.EnsuresNotNullResult<string[]>();

            return default(string[]);
        }

        /// <summary>
        /// Reads the value of an OPC item from a COM-DA automation server, as a System.Boolean value.
        /// </summary>
        /// <param name="client">Client to invoke the method on.</param>
        /// <param name="serverDescriptor">Server descriptor.</param>
        /// <param name="nodeDescriptor">Item node descriptor. This must be a leaf node.</param>
        [JetBrains.Annotations.MustUseReturnValue]
        public static bool ReadItemValueBoolean([NotNull] this IEasyDAClient client,
            [NotNull] ServerDescriptor serverDescriptor, [NotNull] DANodeDescriptor nodeDescriptor)
        {
            // Boolean is a value type and cannot be null, so from here on there is no result
            // postcondition. Only the arguments are checked.
            ContractUtils.RequiresNotNull(client, "client");
            ContractUtils.RequiresNotNull(serverDescriptor, "serverDescriptor");
            ContractUtils.RequiresNotNull(nodeDescriptor, "nodeDescriptor");

            return default(bool);
        }

        /// <summary>
        /// Reads the value of an OPC item from a COM-DA automation server, as a System.Boolean value.
        /// </summary>
        /// <param name="client">Client to invoke the method on.</param>
        /// <param name="serverDescriptor">Server descriptor.</param>
        /// <param name="nodeDescriptor">Item node descriptor. This must be a leaf node.</param>
        /// <param name="readParameters">Read parameters.</param>
        [JetBrains.Annotations.MustUseReturnValue]
        public static bool ReadItemValueBoolean([NotNull] this IEasyDAClient client,
            [NotNull] ServerDescriptor serverDescriptor, [NotNull] DANodeDescriptor nodeDescriptor,
            [NotNull] DAReadParameters readParameters)
        {
            // This overload checks readParameters for null only. Any limits on what it holds are
            // not stated here.
            ContractUtils.RequiresNotNull(client, "client");
            ContractUtils.RequiresNotNull(serverDescriptor, "serverDescriptor");
            ContractUtils.RequiresNotNull(nodeDescriptor, "nodeDescriptor");
            ContractUtils.RequiresNotNull(readParameters, "readParameters");

            return default(bool);
        }

        /// <summary>
        /// Reads the value of an OPC item from a COM-DA automation server, as a System.Boolean value.
        /// </summary>
        /// <param name="client">Client to invoke the method on.</param>
        /// <param name="machineName">Name of the computer where the server runs. A DNS name, IP address,
        /// UNC name or <c>localhost</c>.</param>
        /// <param name="serverClass">Class/ProgID of the server.</param>
        /// <param name="itemId">Item Id.</param>
        [JetBrains.Annotations.MustUseReturnValue]
        public static bool ReadItemValueBoolean([NotNull] this IEasyDAClient client,
            [NotNull] string machineName, [NotNull] string serverClass, [NotNull] string itemId)
        {
            // These are the null checks for the machine, class and item form, in the usual order.
            // No result promise is needed for a bool.
            ContractUtils.RequiresNotNull(client, "client");
            ContractUtils.RequiresNotNull(machineName, "machineName");
            ContractUtils.RequiresNotNull(serverClass, "serverClass");
            ContractUtils.RequiresNotNull(itemId, "itemId");

            return default(bool);
        }

        /// <summary>
        /// Reads the value of an OPC item from a COM-DA automation server, as a System.Boolean value.
        /// </summary>
        /// <param name="client">Client to invoke the method on.</param>
        /// <param name="machineName">Name of the computer where the server runs. A DNS name, IP address,
        /// UNC name or <c>localhost</c>.</param>
        /// <param name="serverClass">Class/ProgID of the server.</param>
        /// <param name="itemId">Item Id.</param>
        /// <param name="valueAge">Maximum acceptable value age, in milliseconds. Value of zero means "read fresh".</param>
        [JetBrains.Annotations.MustUseReturnValue]
        public static bool ReadItemValueBoolean([NotNull] this IEasyDAClient client,
            [NotNull] string machineName, [NotNull] string serverClass, [NotNull] string itemId,
            int valueAge)
        {
            // The null checks run before the value-age check, so a null argument is reported even
            // when valueAge is also out of range.
            ContractUtils.RequiresNotNull(client, "client");
            ContractUtils.RequiresNotNull(machineName, "machineName");
            ContractUtils.RequiresNotNull(serverClass, "serverClass");
            ContractUtils.RequiresNotNull(itemId, "itemId");
            // The rule for valueAge is the same as in the other typed reads. 0 asks for a fresh
            // read, and a rejected value throws ArgumentOutOfRangeException.
            Contract.Requires<ArgumentOutOfRangeException>(DAUtilities.IsValidValueAge(valueAge), "valueAge");

            return default(bool);
        }

        /// <summary>
        /// Reads the value of an OPC item from a COM-DA automation server, as a System.Byte value.
        /// </summary>
        /// <param name="client">Client to invoke the method on.</param>
        /// <param name="serverDescriptor">Server descriptor.</param>
        /// <param name="nodeDescriptor">Item node descriptor. This must be a leaf node.</param>
        [JetBrains.Annotations.MustUseReturnValue]
        public static byte ReadItemValueByte([NotNull] this IEasyDAClient client,
            [NotNull] ServerDescriptor serverDescriptor, [NotNull] DANodeDescriptor nodeDescriptor)
        {
            // Byte results have no null case, so this contract only guards the descriptor
            // arguments. The leaf-node rule is not checked.
            ContractUtils.RequiresNotNull(client, "client");
            ContractUtils.RequiresNotNull(serverDescriptor, "serverDescriptor");
            ContractUtils.RequiresNotNull(nodeDescriptor, "nodeDescriptor");

            return default(byte);
        }

        /// <summary>
        /// Reads the value of an OPC item from a COM-DA automation server, as a System.Byte value.
        /// </summary>
        /// <param name="client">Client to invoke the method on.</param>
        /// <param name="serverDescriptor">Server descriptor.</param>
        /// <param name="nodeDescriptor">Item node descriptor. This must be a leaf node.</param>
        /// <param name="readParameters">Read parameters.</param>
        [JetBrains.Annotations.MustUseReturnValue]
        public static byte ReadItemValueByte([NotNull] this IEasyDAClient client,
            [NotNull] ServerDescriptor serverDescriptor, [NotNull] DANodeDescriptor nodeDescriptor,
            [NotNull] DAReadParameters readParameters)
        {
            // readParameters joins the null checks. Its order after nodeDescriptor matches the
            // other typed reads.
            ContractUtils.RequiresNotNull(client, "client");
            ContractUtils.RequiresNotNull(serverDescriptor, "serverDescriptor");
            ContractUtils.RequiresNotNull(nodeDescriptor, "nodeDescriptor");
            ContractUtils.RequiresNotNull(readParameters, "readParameters");

            return default(byte);
        }

        /// <summary>
        /// Reads the value of an OPC item from a COM-DA automation server, as a System.Byte value.
        /// </summary>
        /// <param name="client">Client to invoke the method on.</param>
        /// <param name="machineName">Name of the computer where the server runs. A DNS name, IP address,
        /// UNC name or <c>localhost</c>.</param>
        /// <param name="serverClass">Class/ProgID of the server.</param>
        /// <param name="itemId">Item Id.</param>
        [JetBrains.Annotations.MustUseReturnValue]
        public static byte ReadItemValueByte([NotNull] this IEasyDAClient client,
            [NotNull] string machineName, [NotNull] string serverClass, [NotNull] string itemId)
        {
            // A byte read by machine name and server class rejects null strings only. Empty
            // strings are not checked here.
            ContractUtils.RequiresNotNull(client, "client");
            ContractUtils.RequiresNotNull(machineName, "machineName");
            ContractUtils.RequiresNotNull(serverClass, "serverClass");
            ContractUtils.RequiresNotNull(itemId, "itemId");

            return default(byte);
        }

        /// <summary>
        /// Reads the value of an OPC item from a COM-DA automation server, as a System.Byte value.
        /// </summary>
        /// <param name="client">Client to invoke the method on.</param>
        /// <param name="machineName">Name of the computer where the server runs. A DNS name, IP address,
        /// UNC name or <c>localhost</c>.</param>
        /// <param name="serverClass">Class/ProgID of the server.</param>
        /// <param name="itemId">Item Id.</param>
        /// <param name="valueAge">Maximum acceptable value age, in milliseconds. Value of zero means "read fresh".</param>
        [JetBrains.Annotations.MustUseReturnValue]
        public static byte ReadItemValueByte([NotNull] this IEasyDAClient client,
            [NotNull] string machineName, [NotNull] string serverClass, [NotNull] string itemId,
            int valueAge)
        {
            // This is the value-age form of the byte read. The null checks come first, then the
            // range check.
            ContractUtils.RequiresNotNull(client, "client");
            ContractUtils.RequiresNotNull(machineName, "machineName");
            ContractUtils.RequiresNotNull(serverClass, "serverClass");
            ContractUtils.RequiresNotNull(itemId, "itemId");
            // Any integer accepted by DAUtilities.IsValidValueAge passes. Others raise
            // ArgumentOutOfRangeException when runtime checking is on.
            Contract.Requires<ArgumentOutOfRangeException>(DAUtilities.IsValidValueAge(valueAge), "valueAge");

            return default(byte);
        }

        /// <summary>
        /// Reads the value of an OPC item from a COM-DA automation server, as a System.Char value.
        /// </summary>
        /// <param name="client">Client to invoke the method on.</param>
        /// <param name="serverDescriptor">Server descriptor.</param>
        /// <param name="nodeDescriptor">Item node descriptor. This must be a leaf node.</param>
        [JetBrains.Annotations.MustUseReturnValue]
        public static char ReadItemValueChar([NotNull] this IEasyDAClient client,
            [NotNull] ServerDescriptor serverDescriptor, [NotNull] DANodeDescriptor nodeDescriptor)
        {
            // Char is a value type, so, as with the byte and bool reads, there is no result
            // postcondition.
            ContractUtils.RequiresNotNull(client, "client");
            ContractUtils.RequiresNotNull(serverDescriptor, "serverDescriptor");
            ContractUtils.RequiresNotNull(nodeDescriptor, "nodeDescriptor");

            return default(char);
        }

        /// <summary>
        /// Reads the value of an OPC item from a COM-DA automation server, as a System.Char value.
        /// </summary>
        /// <param name="client">Client to invoke the method on.</param>
        /// <param name="serverDescriptor">Server descriptor.</param>
        /// <param name="nodeDescriptor">Item node descriptor. This must be a leaf node.</param>
        /// <param name="readParameters">Read parameters.</param>
        [JetBrains.Annotations.MustUseReturnValue]
        public static char ReadItemValueChar([NotNull] this IEasyDAClient client,
            [NotNull] ServerDescriptor serverDescriptor, [NotNull] DANodeDescriptor nodeDescriptor,
            [NotNull] DAReadParameters readParameters)
        {
            // The descriptor and read-parameter checks are the same four as for every other typed
            // read.
            ContractUtils.RequiresNotNull(client, "client");
            ContractUtils.RequiresNotNull(serverDescriptor, "serverDescriptor");
            ContractUtils.RequiresNotNull(nodeDescriptor, "nodeDescriptor");
            ContractUtils.RequiresNotNull(readParameters, "readParameters");

            return default(char);
        }

        /// <summary>
        /// Reads the value of an OPC item from a COM-DA automation server, as a System.Char value.
        /// </summary>
        /// <param name="client">Client to invoke the method on.</param>
        /// <param name="machineName">Name of the computer where the server runs. A DNS name, IP address,
        /// UNC name or <c>localhost</c>.</param>
        /// <param name="serverClass">Class/ProgID of the server.</param>
        /// <param name="itemId">Item Id.</param>
        [JetBrains.Annotations.MustUseReturnValue]
        public static char ReadItemValueChar([NotNull] this IEasyDAClient client,
            [NotNull] string machineName, [NotNull] string serverClass, [NotNull] string itemId)
        {
            // The machine-name form of the char read checks only that each argument is non-null.
            ContractUtils.RequiresNotNull(client, "client");
            ContractUtils.RequiresNotNull(machineName, "machineName");
            ContractUtils.RequiresNotNull(serverClass, "serverClass");
            ContractUtils.RequiresNotNull(itemId, "itemId");

            return default(char);
        }

        /// <summary>
        /// Reads the value of an OPC item from a COM-DA automation server, as a System.Char value.
        /// </summary>
        /// <param name="client">Client to invoke the method on.</param>
        /// <param name="machineName">Name of the computer where the server runs. A DNS name, IP address,
        /// UNC name or <c>localhost</c>.</param>
        /// <param name="serverClass">Class/ProgID of the server.</param>
        /// <param name="itemId">Item Id.</param>
        /// <param name="valueAge">Maximum acceptable value age, in milliseconds. Value of zero means "read fresh".</param>
        [JetBrains.Annotations.MustUseReturnValue]
        public static char ReadItemValueChar([NotNull] this IEasyDAClient client,
            [NotNull] string machineName, [NotNull] string serverClass, [NotNull] string itemId,
            int valueAge)
        {
            // The order is the same as the other value-age overloads: all null checks, then
            // valueAge.
            ContractUtils.RequiresNotNull(client, "client");
            ContractUtils.RequiresNotNull(machineName, "machineName");
            ContractUtils.RequiresNotNull(serverClass, "serverClass");
            ContractUtils.RequiresNotNull(itemId, "itemId");
            // The same value-age rule applies here: 0 means read fresh, and the range is set by
            // DAUtilities.IsValidValueAge.
            Contract.Requires<ArgumentOutOfRangeException>(DAUtilities.IsValidValueAge(valueAge), "valueAge");

            return default(char);
        }

        /// <summary>
        /// Reads the value of an OPC item from a COM-DA automation server, as a System.DateTime value.
        /// </summary>
        /// <param name="client">Client to invoke the method on.</param>
        /// <param name="serverDescriptor">Server descriptor.</param>
        /// <param name="nodeDescriptor">Item node descriptor. This must be a leaf node.</param>
        [JetBrains.Annotations.MustUseReturnValue]
        public static System.DateTime ReadItemValueDateTime(
            [NotNull] this IEasyDAClient client, [NotNull] ServerDescriptor serverDescriptor,
            [NotNull] DANodeDescriptor nodeDescriptor)
        {
            // A DateTime result cannot be null, so only the three arguments are constrained.
            ContractUtils.RequiresNotNull(client, "client");
            ContractUtils.RequiresNotNull(serverDescriptor, "serverDescriptor");
            ContractUtils.RequiresNotNull(nodeDescriptor, "nodeDescriptor");

            return default(System.DateTime);
        }

        /// <summary>
        /// Reads the value of an OPC item from a COM-DA automation server, as a System.DateTime value.
        /// </summary>
        /// <param name="client">Client to invoke the method on.</param>
        /// <param name="serverDescriptor">Server descriptor.</param>
        /// <param name="nodeDescriptor">Item node descriptor. This must be a leaf node.</param>
        /// <param name="readParameters">Read parameters.</param>
        [JetBrains.Annotations.MustUseReturnValue]
        public static System.DateTime ReadItemValueDateTime(
            [NotNull] this IEasyDAClient client, [NotNull] ServerDescriptor serverDescriptor,
            [NotNull] DANodeDescriptor nodeDescriptor, [NotNull] DAReadParameters readParameters)
        {
            // The readParameters variant of the DateTime read requires all four arguments to be
            // non-null and nothing more.
            ContractUtils.RequiresNotNull(client, "client");
            ContractUtils.RequiresNotNull(serverDescriptor, "serverDescriptor");
            ContractUtils.RequiresNotNull(nodeDescriptor, "nodeDescriptor");
            ContractUtils.RequiresNotNull(readParameters, "readParameters");

            return default(System.DateTime);
        }

        /// <summary>
        /// Reads the value of an OPC item from a COM-DA automation server, as a System.DateTime value.
        /// </summary>
        /// <param name="client">Client to invoke the method on.</param>
        /// <param name="machineName">Name of the computer where the server runs. A DNS name, IP address,
        /// UNC name or <c>localhost</c>.</param>
        /// <param name="serverClass">Class/ProgID of the server.</param>
        /// <param name="itemId">Item Id.</param>
        [JetBrains.Annotations.MustUseReturnValue]
        public static System.DateTime ReadItemValueDateTime([NotNull] this IEasyDAClient client,
            [NotNull] string machineName, [NotNull] string serverClass, [NotNull] string itemId)
        {
            // The machine, class and item strings are checked for null only. Their format (DNS
            // name, IP address, UNC name or localhost) is not validated by this contract.
            ContractUtils.RequiresNotNull(client, "client");
            ContractUtils.RequiresNotNull(machineName, "machineName");
            ContractUtils.RequiresNotNull(serverClass, "serverClass");
            ContractUtils.RequiresNotNull(itemId, "itemId");

            return default(System.DateTime);
        }

        /// <summary>
        /// Reads the value of an OPC item from a COM-DA automation server, as a System.DateTime value.
        /// </summary>
        /// <param name="client">Client to invoke the method on.</param>
        /// <param name="machineName">Name of the computer where the server runs. A DNS name, IP address,
        /// UNC name or <c>localhost</c>.</param>
        /// <param name="serverClass">Class/ProgID of the server.</param>
        /// <param name="itemId">Item Id.</param>
        /// <param name="valueAge">Maximum acceptable value age, in milliseconds. Value of zero means "read fresh".</param>
        [JetBrains.Annotations.MustUseReturnValue]
        public static System.DateTime ReadItemValueDateTime([NotNull] this IEasyDAClient client,
            [NotNull] string machineName, [NotNull] string serverClass, [NotNull] string itemId,
            int valueAge)
        {
            // This is the DateTime read with a value age. Its null checks run in the same order as
            // the overload without it.
            ContractUtils.RequiresNotNull(client, "client");
            ContractUtils.RequiresNotNull(machineName, "machineName");
            ContractUtils.RequiresNotNull(serverClass, "serverClass");
            ContractUtils.RequiresNotNull(itemId, "itemId");
            // A value age rejected by DAUtilities.IsValidValueAge throws
            // ArgumentOutOfRangeException when runtime checking is on.
            Contract.Requires<ArgumentOutOfRangeException>(DAUtilities.IsValidValueAge(valueAge), "valueAge");

            return default(System.DateTime);
        }

        /// <summary>
        /// Reads the value of an OPC item from a COM-DA automation server, as a System.Decimal value.
        /// </summary>
        /// <param name="client">Client to invoke the method on.</param>
        /// <param name="serverDescriptor">Server descriptor.</param>
        /// <param name="nodeDescriptor">Item node descriptor. This must be a leaf node.</param>
        [JetBrains.Annotations.MustUseReturnValue]
        public static decimal ReadItemValueDecimal([NotNull] this IEasyDAClient client,
            [NotNull] ServerDescriptor serverDescriptor, [NotNull] DANodeDescriptor nodeDescriptor)
        {
            // Decimal is a value type, so no result promise is made. Only the client and
            // descriptors are required.
            ContractUtils.RequiresNotNull(client, "client");
            ContractUtils.RequiresNotNull(serverDescriptor, "serverDescriptor");
            ContractUtils.RequiresNotNull(nodeDescriptor, "nodeDescriptor");

            return default(decimal);
        }

        /// <summary>
        /// Reads the value of an OPC item from a COM-DA automation server, as a System.Decimal value.
        /// </summary>
        /// <param name="client">Client to invoke the method on.</param>
        /// <param name="serverDescriptor">Server descriptor.</param>
        /// <param name="nodeDescriptor">Item node descriptor. This must be a leaf node.</param>
        /// <param name="readParameters">Read parameters.</param>
        [JetBrains.Annotations.MustUseReturnValue]
        public static decimal ReadItemValueDecimal([NotNull] this IEasyDAClient client,
            [NotNull] ServerDescriptor serverDescriptor, [NotNull] DANodeDescriptor nodeDescriptor,
            [NotNull] DAReadParameters readParameters)
        {
            // Four null checks and no range checks. Any limits inside readParameters are not
            // stated here.
            ContractUtils.RequiresNotNull(client, "client");
            ContractUtils.RequiresNotNull(serverDescriptor, "serverDescriptor");
            ContractUtils.RequiresNotNull(nodeDescriptor, "nodeDescriptor");
            ContractUtils.RequiresNotNull(readParameters, "readParameters");

            return default(decimal);
        }

        /// <summary>
        /// Reads the value of an OPC item from a COM-DA automation server, as a System.Decimal value.
        /// </summary>
        /// <param name="client">Client to invoke the method on.</param>
        /// <param name="machineName">Name of the computer where the server runs. A DNS name, IP address,
        /// UNC name or <c>localhost</c>.</param>
        /// <param name="serverClass">Class/ProgID of the server.</param>
        /// <param name="itemId">Item Id.</param>
        [JetBrains.Annotations.MustUseReturnValue]
        public static decimal ReadItemValueDecimal([NotNull] this IEasyDAClient client,
            [NotNull] string machineName, [NotNull] string serverClass, [NotNull] string itemId)
        {
            // The machine-name decimal read rejects null strings only.
            ContractUtils.RequiresNotNull(client, "client");
            ContractUtils.RequiresNotNull(machineName, "machineName");
            ContractUtils.RequiresNotNull(serverClass, "serverClass");
            ContractUtils.RequiresNotNull(itemId, "itemId");

            return default(decimal);
        }

        /// <summary>
        /// Reads the value of an OPC item from a COM-DA automation server, as a System.Decimal value.
        /// </summary>
        /// <param name="client">Client to invoke the method on.</param>
        /// <param name="machineName">Name of the computer where the server runs. A DNS name, IP address,
        /// UNC name or <c>localhost</c>.</param>
        /// <param name="serverClass">Class/ProgID of the server.</param>
        /// <param name="itemId">Item Id.</param>
        /// <param name="valueAge">Maximum acceptable value age, in milliseconds. Value of zero means "read fresh".</param>
        [JetBrains.Annotations.MustUseReturnValue]
        public static decimal ReadItemValueDecimal([NotNull] this IEasyDAClient client,
            [NotNull] string machineName, [NotNull] string serverClass, [NotNull] string itemId,
            int valueAge)
        {
            // The null checks come first, so a null argument wins over a bad value age in what
            // gets reported.
            ContractUtils.RequiresNotNull(client, "client");
            ContractUtils.RequiresNotNull(machineName, "machineName");
            ContractUtils.RequiresNotNull(serverClass, "serverClass");
            ContractUtils.RequiresNotNull(itemId, "itemId");
            // The accepted ages are whatever DAUtilities.IsValidValueAge allows, with 0 meaning a
            // fresh read.
            Contract.Requires<ArgumentOutOfRangeException>(DAUtilities.IsValidValueAge(valueAge), "valueAge");

            return default(decimal);
        }

        /// <summary>
        /// Reads the value of an OPC item from a COM-DA automation server, as a System.Double value.
        /// </summary>
        /// <param name="client">Client to invoke the method on.</param>
        /// <param name="serverDescriptor">Server descriptor.</param>
        /// <param name="nodeDescriptor">Item node descriptor. This must be a leaf node.</param>
        [JetBrains.Annotations.MustUseReturnValue]
        public static double ReadItemValueDouble([NotNull] this IEasyDAClient client,
            [NotNull] ServerDescriptor serverDescriptor, [NotNull] DANodeDescriptor nodeDescriptor)
        {
            // A double result has no null case. This contract constrains only the arguments, and
            // the leaf-node rule is not checked.
            ContractUtils.RequiresNotNull(client, "client");
            ContractUtils.RequiresNotNull(serverDescriptor, "serverDescriptor");
            ContractUtils.RequiresNotNull(nodeDescriptor, "nodeDescriptor");

            return default(double);
        }

        /// <summary>
        /// Reads the value of an OPC item from a COM-DA automation server, as a System.Double value.
        /// </summary>
        /// <param name="client">Client to invoke the method on.</param>
        /// <param name="serverDescriptor">Server descriptor.</param>
        /// <param name="nodeDescriptor">Item node descriptor. This must be a leaf node.</param>
        /// <param name="readParameters">Read parameters.</param>
        [JetBrains.Annotations.MustUseReturnValue]
        public static double ReadItemValueDouble([NotNull] this IEasyDAClient client,
            [NotNull] ServerDescriptor serverDescriptor, [NotNull] DANodeDescriptor nodeDescriptor,
            [NotNull] DAReadParameters readParameters)
        {
            // This is the same four-argument null contract as the other readParameters overloads.
            ContractUtils.RequiresNotNull(client, "client");
            ContractUtils.RequiresNotNull(serverDescriptor, "serverDescriptor");
            ContractUtils.RequiresNotNull(nodeDescriptor, "nodeDescriptor");
            ContractUtils.RequiresNotNull(readParameters, "readParameters");

            return default(double);
        }

        /// <summary>
        /// Reads the value of an OPC item from a COM-DA automation server, as a System.Double value.
        /// </summary>
        /// <param name="client">Client to invoke the method on.</param>
        /// <param name="machineName">Name of the computer where the server runs. A DNS name, IP address,
        /// UNC name or <c>localhost</c>.</param>
        /// <param name="serverClass">Class/ProgID of the server.</param>
        /// <param name="itemId">Item Id.</param>
        [JetBrains.Annotations.MustUseReturnValue]
        public static double ReadItemValueDouble([NotNull] this IEasyDAClient client,
            [NotNull] string machineName, [NotNull] string serverClass, [NotNull] string itemId)
        {
            // The machine-name double read checks each string for null only. Empty strings pass
            // this contract.
            ContractUtils.RequiresNotNull(client, "client");
            ContractUtils.RequiresNotNull(machineName, "machineName");
            ContractUtils.RequiresNotNull(serverClass, "serverClass");
            ContractUtils.RequiresNotNull(itemId, "itemId");

            return default(double);
        }

        /// <summary>
        /// Reads the value of an OPC item from a COM-DA automation server, as a System.Double value.
        /// </summary>
        /// <param name="client">Client to invoke the method on.</param>
        /// <param name="machineName">Name of the computer where the server runs. A DNS name, IP address,
        /// UNC name or <c>localhost</c>.</param>
        /// <param name="serverClass">Class/ProgID of the server.</param>
        /// <param name="itemId">Item Id.</param>
        /// <param name="valueAge">Maximum acceptable value age, in milliseconds. Value of zero means "read fresh".</param>
        [JetBrains.Annotations.MustUseReturnValue]
        public static double ReadItemValueDouble([NotNull] this IEasyDAClient client,
            [NotNull] string machineName, [NotNull] string serverClass, [NotNull] string itemId,
            int valueAge)
        {
            // The value-age form of the double read keeps the shared order: the client, the three
            // strings, then valueAge.
            ContractUtils.RequiresNotNull(client, "client");
            ContractUtils.RequiresNotNull(machineName, "machineName");
            ContractUtils.RequiresNotNull(serverClass, "serverClass");
            ContractUtils.RequiresNotNull(itemId, "itemId");
            // A rejected age throws ArgumentOutOfRangeException when runtime contract checking is
            // on.
            Contract.Requires<ArgumentOutOfRangeException>(DAUtilities.IsValidValueAge(valueAge), "valueAge");

            return default(double);
        }

        /// <summary>
        /// Reads the value of an OPC item from a COM-DA automation server, as a System.Int16 value.
        /// </summary>
        /// <param name="client">Client to invoke the method on.</param>
        /// <param name="serverDescriptor">Server descriptor.</param>
        /// <param name="nodeDescriptor">Item node descriptor. This must be a leaf node.</param>
        [JetBrains.Annotations.MustUseReturnValue]
        public static short ReadItemValueInt16([NotNull] this IEasyDAClient client,
            [NotNull] ServerDescriptor serverDescriptor, [NotNull] DANodeDescriptor nodeDescriptor)
        {
            // Int16 is a value type, so, as with the other scalar reads, there is no result
            // postcondition.
            ContractUtils.RequiresNotNull(client, "client");
            ContractUtils.RequiresNotNull(serverDescriptor, "serverDescriptor");
            ContractUtils.RequiresNotNull(nodeDescriptor, "nodeDescriptor");

            return default(short);
        }

        /// <summary>
        /// Reads the value of an OPC item from a COM-DA automation server, as a System.Int16 value.
        /// </summary>
        /// <param name="client">Client to invoke the method on.</param>
        /// <param name="serverDescriptor">Server descriptor.</param>
        /// <param name="nodeDescriptor">Item node descriptor. This must be a leaf node.</param>
        /// <param name="readParameters">Read parameters.</param>
        [JetBrains.Annotations.MustUseReturnValue]
        public static short ReadItemValueInt16([NotNull] this IEasyDAClient client,
            [NotNull] ServerDescriptor serverDescriptor, [NotNull] DANodeDescriptor nodeDescriptor,
            [NotNull] DAReadParameters readParameters)
        {
            // This is the readParameters variant of the Int16 read. All four arguments must be
            // non-null.
            ContractUtils.RequiresNotNull(client, "client");
            ContractUtils.RequiresNotNull(serverDescriptor, "serverDescriptor");
            ContractUtils.RequiresNotNull(nodeDescriptor, "nodeDescriptor");
            ContractUtils.RequiresNotNull(readParameters, "readParameters");

            return default(short);
        }

        /// <summary>
        /// Reads the value of an OPC item from a COM-DA automation server, as a System.Int16 value.
        /// </summary>
        /// <param name="client">Client to invoke the method on.</param>
        /// <param name="machineName">Name of the computer where the server runs. A DNS name, IP address,
        /// UNC name or <c>localhost</c>.</param>
        /// <param name="serverClass">Class/ProgID of the server.</param>
        /// <param name="itemId">Item Id.</param>
        [JetBrains.Annotations.MustUseReturnValue]
        public static short ReadItemValueInt16([NotNull] this IEasyDAClient client,
            [NotNull] string machineName, [NotNull] string serverClass, [NotNull] string itemId)
        {
            // The machine-name Int16 read requires non-null client, machine, class and item,
            // checked in that order.
            ContractUtils.RequiresNotNull(client, "client");
            ContractUtils.RequiresNotNull(machineName, "machineName");
            ContractUtils.RequiresNotNull(serverClass, "serverClass");
            ContractUtils.RequiresNotNull(itemId, "itemId");

            return default(short);
        }
    } // IEasyDAClientExtension2
} // namespace BriviNex.EasyOpc.DataAccess.Extensions
