using System;
using JetBrains.Annotations;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Diagnostics;

namespace BriviNex.EasyOpc.DataAccess.Extensions
{
    /// <summary>
    /// Extension methods for the <see cref="IEasyDAClient"/> interface.
    /// </summary>
    public static partial class IEasyDAClientExtension2
    {
        #region Methods

        #region ReadItemValueDecimal

        /// <summary>
        /// Reads value of a data access item converted to the <see cref="Decimal"/> data type.
        /// </summary>
        /// <param name="client"></param>
        /// <param name="machineName">OPC machine name.</param>
        /// <param name="serverClass">OPC server programmatic identifier ("ProgID").</param>
        /// <param name="itemId">OPC item name.</param>
        /// <returns>Value in the <see cref="Decimal"/> data type.</returns>
        [Throws(typeof(ArgumentNullException))]
        [Throws(typeof(EasyOpc.OperationModel.OpcException))]
        public static decimal ReadItemValueDecimal([NotNull] this IEasyDAClient client,
            [NotNull, ValueDomain(typeof(BaseLib.ValueDomains.UncOrDnsComputerNameValueDomain))] string machineName,
            [NotNull] string serverClass, [NotNull] string itemId)
        {
            // Every argument is null-checked before any descriptor is built, so a null is reported
            // under this method's own parameter name. The machine name carries a UNC-or-DNS
            // computer-name value domain, but only null is tested here.
            Always.RequiresNotNull(client, nameof(client));
            Always.RequiresNotNull(machineName, nameof(machineName));
            Always.RequiresNotNull(serverClass, nameof(serverClass));
            Always.RequiresNotNull(itemId, nameof(itemId));
            // The explicit cast turns the item name into a node descriptor, so the call binds to
            // the descriptor-based Decimal overload, which does the read and the conversion. A
            // decimal holds 28 to 29 significant digits, more than double or single.
            return client.ReadItemValueDecimal(new ServerDescriptor(machineName, serverClass), (DANodeDescriptor)itemId);
        }

        /// <summary>
        /// Reads value of a data access item converted to the <see cref="Decimal"/> data type.
        /// </summary>
        /// <param name="client"></param>
        /// <param name="machineName">OPC machine name.</param>
        /// <param name="serverClass">OPC server programmatic identifier ("ProgID").</param>
        /// <param name="itemId">OPC item name.</param>
        /// <param name="valueAge">The desired maximum age of the value, in milliseconds.</param>
        /// <returns>Value in the <see cref="Decimal"/> data type.</returns>
        [Throws(typeof(ArgumentNullException))]
        [Throws(typeof(ArgumentOutOfRangeException))]
        [Throws(typeof(EasyOpc.OperationModel.OpcException))]
        public static decimal ReadItemValueDecimal([NotNull] this IEasyDAClient client,
            [NotNull, ValueDomain(typeof(BaseLib.ValueDomains.UncOrDnsComputerNameValueDomain))] string machineName,
            [NotNull] string serverClass, [NotNull] string itemId,
            [ValueLimits(-1, int.MaxValue)] int valueAge)
        {
            // The same null checks as the overload above come first, so a null argument fails
            // before the value age is looked at.
            Always.RequiresNotNull(client, nameof(client));
            Always.RequiresNotNull(machineName, nameof(machineName));
            Always.RequiresNotNull(serverClass, nameof(serverClass));
            Always.RequiresNotNull(itemId, nameof(itemId));
            // The age is range-checked after the null checks and before it is cast to read
            // parameters, so a bad age fails with ArgumentOutOfRangeException naming valueAge. The
            // attribute declares the accepted range as -1 through int.MaxValue.
            DAUtilities.ValidateValueAge(valueAge, nameof(valueAge));
            // The validated age in milliseconds becomes read parameters through the explicit cast.
            // For example, 500 asks for a value no older than half a second, per the parameter's
            // documentation.
            return client.ReadItemValueDecimal(new ServerDescriptor(machineName, serverClass), (DANodeDescriptor)itemId, (DAReadParameters)valueAge);
        }

        #endregion

        #region ReadItemValueDouble

        /// <summary>
        /// Reads value of a data access item converted to the <see cref="Double"/> data type.
        /// </summary>
        /// <param name="client"></param>
        /// <param name="machineName">OPC machine name.</param>
        /// <param name="serverClass">OPC server programmatic identifier ("ProgID").</param>
        /// <param name="itemId">OPC item name.</param>
        /// <returns>Value in the <see cref="Double"/> data type.</returns>
        [Throws(typeof(ArgumentNullException))]
        [Throws(typeof(EasyOpc.OperationModel.OpcException))]
        public static double ReadItemValueDouble([NotNull] this IEasyDAClient client,
            [NotNull, ValueDomain(typeof(BaseLib.ValueDomains.UncOrDnsComputerNameValueDomain))] string machineName,
            [NotNull] string serverClass, [NotNull] string itemId)
        {
            // All four arguments are tested before anything is built or read, in the same order as
            // the Decimal overloads.
            Always.RequiresNotNull(client, nameof(client));
            Always.RequiresNotNull(machineName, nameof(machineName));
            Always.RequiresNotNull(serverClass, nameof(serverClass));
            Always.RequiresNotNull(itemId, nameof(itemId));
            // This binds to the three-argument descriptor overload below, which repeats the null
            // checks. For the server descriptor that second check can never fail, because new
            // never yields null.
            return client.ReadItemValueDouble(new ServerDescriptor(machineName, serverClass), (DANodeDescriptor)itemId);
        }

        /// <summary>
        /// Reads value of a data access item converted to the <see cref="Double"/> data type.
        /// </summary>
        /// <param name="client"></param>
        /// <param name="machineName">OPC machine name.</param>
        /// <param name="serverClass">OPC server programmatic identifier ("ProgID").</param>
        /// <param name="itemId">OPC item name.</param>
        /// <param name="valueAge">The desired maximum age of the value, in milliseconds.</param>
        /// <returns>Value in the <see cref="Double"/> data type.</returns>
        [Throws(typeof(ArgumentNullException))]
        [Throws(typeof(ArgumentOutOfRangeException))]
        [Throws(typeof(EasyOpc.OperationModel.OpcException))]
        public static double ReadItemValueDouble([NotNull] this IEasyDAClient client,
            [NotNull, ValueDomain(typeof(BaseLib.ValueDomains.UncOrDnsComputerNameValueDomain))] string machineName,
            [NotNull] string serverClass, [NotNull] string itemId,
            [ValueLimits(-1, int.MaxValue)] int valueAge)
        {
            Always.RequiresNotNull(client, nameof(client));
            Always.RequiresNotNull(machineName, nameof(machineName));
            Always.RequiresNotNull(serverClass, nameof(serverClass));
            Always.RequiresNotNull(itemId, nameof(itemId));
            // The age must pass validation before the cast. Moving this line after the return
            // would let an out-of-range age reach the read parameters unchecked.
            DAUtilities.ValidateValueAge(valueAge, nameof(valueAge));
            // This binds to the four-argument descriptor overload below, which also rejects null
            // read parameters.
            return client.ReadItemValueDouble(new ServerDescriptor(machineName, serverClass), (DANodeDescriptor)itemId, (DAReadParameters)valueAge);
        }

        /// <summary>
        /// Reads value of a data access item converted to the <see cref="Double"/> data type.
        /// </summary>
        /// <param name="client"></param>
        /// <param name="serverDescriptor">Server descriptor.</param>
        /// <param name="nodeDescriptor">Node descriptor.</param>
        /// <returns>Value in the <see cref="Double"/> data type.</returns>
        [Throws(typeof(ArgumentNullException))]
        [Throws(typeof(EasyOpc.OperationModel.OpcException))]
        public static double ReadItemValueDouble([NotNull] this IEasyDAClient client, [NotNull] ServerDescriptor serverDescriptor, [NotNull] DANodeDescriptor nodeDescriptor)
        {
            // The descriptor overloads are where every string-based overload of the same type ends
            // up. They only check for null and leave the read, the conversion to double and any
            // OpcException to ReadItemValue<double>.
            Always.RequiresNotNull(client, nameof(client));
            Always.RequiresNotNull(serverDescriptor, nameof(serverDescriptor));
            Always.RequiresNotNull(nodeDescriptor, nameof(nodeDescriptor));
            // The generic argument must stay in step with the declared return type, double. It
            // alone decides the type the value is converted to.
            return client.ReadItemValue<double>(serverDescriptor, nodeDescriptor);
        }

        /// <summary>
        /// Reads value of a data access item converted to the <see cref="Double"/> data type.
        /// </summary>
        /// <param name="client"></param>
        /// <param name="serverDescriptor">Server descriptor.</param>
        /// <param name="nodeDescriptor">Node descriptor.</param>
        /// <param name="readParameters">DA-specific read parameters.</param>
        /// <returns>Value in the <see cref="Double"/> data type.</returns>
        [Throws(typeof(ArgumentNullException))]
        [Throws(typeof(EasyOpc.OperationModel.OpcException))]
        public static double ReadItemValueDouble([NotNull] this IEasyDAClient client, [NotNull] ServerDescriptor serverDescriptor, [NotNull] DANodeDescriptor nodeDescriptor, [NotNull] DAReadParameters readParameters)
        {
            Always.RequiresNotNull(client, nameof(client));
            Always.RequiresNotNull(serverDescriptor, nameof(serverDescriptor));
            Always.RequiresNotNull(nodeDescriptor, nameof(nodeDescriptor));
            // Read parameters are checked like the other arguments, so this overload never hands
            // null parameters to ReadItemValue<double>.
            Always.RequiresNotNull(readParameters, nameof(readParameters));
            return client.ReadItemValue<double>(serverDescriptor, nodeDescriptor, readParameters);
        }

        #endregion

        #region ReadItemValueInt16

        /// <summary>
        /// Reads value of a data access item converted to the <see cref="Int16"/> data type.
        /// </summary>
        /// <param name="client"></param>
        /// <param name="serverDescriptor">Server descriptor.</param>
        /// <param name="nodeDescriptor">Node descriptor.</param>
        /// <returns>Value in the <see cref="Int16"/> data type.</returns>
        [Throws(typeof(ArgumentNullException))]
        [Throws(typeof(EasyOpc.OperationModel.OpcException))]
        public static short ReadItemValueInt16([NotNull] this IEasyDAClient client, [NotNull] ServerDescriptor serverDescriptor, [NotNull] DANodeDescriptor nodeDescriptor)
        {
            // An Int16 result ranges from -32,768 to 32,767. How a server value outside that range
            // is handled is left to ReadItemValue<short>.
            Always.RequiresNotNull(client, nameof(client));
            Always.RequiresNotNull(serverDescriptor, nameof(serverDescriptor));
            Always.RequiresNotNull(nodeDescriptor, nameof(nodeDescriptor));
            // The type argument short must match the Int16 return type. With int here, the call
            // would not compile without a narrowing cast.
            return client.ReadItemValue<short>(serverDescriptor, nodeDescriptor);
        }

        /// <summary>
        /// Reads value of a data access item converted to the <see cref="Int16"/> data type.
        /// </summary>
        /// <param name="client"></param>
        /// <param name="serverDescriptor">Server descriptor.</param>
        /// <param name="nodeDescriptor">Node descriptor.</param>
        /// <param name="readParameters">DA-specific read parameters.</param>
        /// <returns>Value in the <see cref="Int16"/> data type.</returns>
        [Throws(typeof(ArgumentNullException))]
        [Throws(typeof(EasyOpc.OperationModel.OpcException))]
        public static short ReadItemValueInt16([NotNull] this IEasyDAClient client, [NotNull] ServerDescriptor serverDescriptor, [NotNull] DANodeDescriptor nodeDescriptor, [NotNull] DAReadParameters readParameters)
        {
            Always.RequiresNotNull(client, nameof(client));
            Always.RequiresNotNull(serverDescriptor, nameof(serverDescriptor));
            Always.RequiresNotNull(nodeDescriptor, nameof(nodeDescriptor));
            // The extra read parameters are checked for null here, as in the other four-argument
            // descriptor overloads.
            Always.RequiresNotNull(readParameters, nameof(readParameters));
            return client.ReadItemValue<short>(serverDescriptor, nodeDescriptor, readParameters);
        }

        /// <summary>
        /// Reads value of a data access item converted to the <see cref="Int16"/> data type.
        /// </summary>
        /// <param name="client"></param>
        /// <param name="machineName">OPC machine name.</param>
        /// <param name="serverClass">OPC server programmatic identifier ("ProgID").</param>
        /// <param name="itemId">OPC item name.</param>
        /// <returns>Value in the <see cref="Int16"/> data type.</returns>
        [Throws(typeof(ArgumentNullException))]
        [Throws(typeof(EasyOpc.OperationModel.OpcException))]
        public static short ReadItemValueInt16([NotNull] this IEasyDAClient client,
            [NotNull, ValueDomain(typeof(BaseLib.ValueDomains.UncOrDnsComputerNameValueDomain))] string machineName,
            [NotNull] string serverClass, [NotNull] string itemId)
        {
            // These null checks run before the server descriptor is built from machine name and
            // ProgID, so the caller sees its own parameter names.
            Always.RequiresNotNull(client, nameof(client));
            Always.RequiresNotNull(machineName, nameof(machineName));
            Always.RequiresNotNull(serverClass, nameof(serverClass));
            Always.RequiresNotNull(itemId, nameof(itemId));
            // This goes to the Int16 descriptor overload above with no read parameters, unlike the
            // valueAge variant below.
            return client.ReadItemValueInt16(new ServerDescriptor(machineName, serverClass), (DANodeDescriptor)itemId);
        }

        /// <summary>
        /// Reads value of a data access item converted to the <see cref="Int16"/> data type.
        /// </summary>
        /// <param name="client"></param>
        /// <param name="machineName">OPC machine name.</param>
        /// <param name="serverClass">OPC server programmatic identifier ("ProgID").</param>
        /// <param name="itemId">OPC item name.</param>
        /// <param name="valueAge">The desired maximum age of the value, in milliseconds.</param>
        /// <returns>Value in the <see cref="Int16"/> data type.</returns>
        [Throws(typeof(ArgumentNullException))]
        [Throws(typeof(ArgumentOutOfRangeException))]
        [Throws(typeof(EasyOpc.OperationModel.OpcException))]
        public static short ReadItemValueInt16([NotNull] this IEasyDAClient client,
            [NotNull, ValueDomain(typeof(BaseLib.ValueDomains.UncOrDnsComputerNameValueDomain))] string machineName,
            [NotNull] string serverClass, [NotNull] string itemId,
            [ValueLimits(-1, int.MaxValue)] int valueAge)
        {
            Always.RequiresNotNull(client, nameof(client));
            Always.RequiresNotNull(machineName, nameof(machineName));
            Always.RequiresNotNull(serverClass, nameof(serverClass));
            Always.RequiresNotNull(itemId, nameof(itemId));
            // The range check precedes the cast for the same reason as in the Decimal variant: a
            // bad age is reported as valueAge.
            DAUtilities.ValidateValueAge(valueAge, nameof(valueAge));
            // This reaches the four-argument Int16 descriptor overload, so the converted read
            // parameters are null-checked once more before the read.
            return client.ReadItemValueInt16(new ServerDescriptor(machineName, serverClass), (DANodeDescriptor)itemId, (DAReadParameters)valueAge);
        }

        #endregion

        #region ReadItemValueInt32

        /// <summary>
        /// Reads value of a data access item converted to the <see cref="Int32"/> data type.
        /// </summary>
        /// <param name="client"></param>
        /// <param name="serverDescriptor">Server descriptor.</param>
        /// <param name="nodeDescriptor">Node descriptor.</param>
        /// <returns>Value in the <see cref="Int32"/> data type.</returns>
        [Throws(typeof(ArgumentNullException))]
        [Throws(typeof(EasyOpc.OperationModel.OpcException))]
        public static int ReadItemValueInt32([NotNull] this IEasyDAClient client, [NotNull] ServerDescriptor serverDescriptor, [NotNull] DANodeDescriptor nodeDescriptor)
        {
            // An Int32 result ranges from -2,147,483,648 to 2,147,483,647. Handling of wider
            // server values is up to ReadItemValue<int>.
            Always.RequiresNotNull(client, nameof(client));
            Always.RequiresNotNull(serverDescriptor, nameof(serverDescriptor));
            Always.RequiresNotNull(nodeDescriptor, nameof(nodeDescriptor));
            return client.ReadItemValue<int>(serverDescriptor, nodeDescriptor);
        }

        /// <summary>
        /// Reads value of a data access item converted to the <see cref="Int32"/> data type.
        /// </summary>
        /// <param name="client"></param>
        /// <param name="serverDescriptor">Server descriptor.</param>
        /// <param name="nodeDescriptor">Node descriptor.</param>
        /// <param name="readParameters">DA-specific read parameters.</param>
        /// <returns>Value in the <see cref="Int32"/> data type.</returns>
        [Throws(typeof(ArgumentNullException))]
        [Throws(typeof(EasyOpc.OperationModel.OpcException))]
        public static int ReadItemValueInt32([NotNull] this IEasyDAClient client, [NotNull] ServerDescriptor serverDescriptor, [NotNull] DANodeDescriptor nodeDescriptor, [NotNull] DAReadParameters readParameters)
        {
            Always.RequiresNotNull(client, nameof(client));
            Always.RequiresNotNull(serverDescriptor, nameof(serverDescriptor));
            Always.RequiresNotNull(nodeDescriptor, nameof(nodeDescriptor));
            // Null read parameters are rejected before the read, as in the other four-argument
            // overloads.
            Always.RequiresNotNull(readParameters, nameof(readParameters));
            return client.ReadItemValue<int>(serverDescriptor, nodeDescriptor, readParameters);
        }

        /// <summary>
        /// Reads value of a data access item converted to the <see cref="Int32"/> data type.
        /// </summary>
        /// <param name="client"></param>
        /// <param name="machineName">OPC machine name.</param>
        /// <param name="serverClass">OPC server programmatic identifier ("ProgID").</param>
        /// <param name="itemId">OPC item name.</param>
        /// <returns>Value in the <see cref="Int32"/> data type.</returns>
        [Throws(typeof(ArgumentNullException))]
        [Throws(typeof(EasyOpc.OperationModel.OpcException))]
        public static int ReadItemValueInt32([NotNull] this IEasyDAClient client,
            [NotNull, ValueDomain(typeof(BaseLib.ValueDomains.UncOrDnsComputerNameValueDomain))] string machineName,
            [NotNull] string serverClass, [NotNull] string itemId)
        {
            Always.RequiresNotNull(client, nameof(client));
            Always.RequiresNotNull(machineName, nameof(machineName));
            Always.RequiresNotNull(serverClass, nameof(serverClass));
            Always.RequiresNotNull(itemId, nameof(itemId));
            // The cast to DANodeDescriptor makes the call bind to the Int32 descriptor overload
            // above.
            return client.ReadItemValueInt32(new ServerDescriptor(machineName, serverClass), (DANodeDescriptor)itemId);
        }

        /// <summary>
        /// Reads value of a data access item converted to the <see cref="Int32"/> data type.
        /// </summary>
        /// <param name="client"></param>
        /// <param name="machineName">OPC machine name.</param>
        /// <param name="serverClass">OPC server programmatic identifier ("ProgID").</param>
        /// <param name="itemId">OPC item name.</param>
        /// <param name="valueAge">The desired maximum age of the value, in milliseconds.</param>
        /// <returns>Value in the <see cref="Int32"/> data type.</returns>
        [Throws(typeof(ArgumentNullException))]
        [Throws(typeof(ArgumentOutOfRangeException))]
        [Throws(typeof(EasyOpc.OperationModel.OpcException))]
        public static int ReadItemValueInt32([NotNull] this IEasyDAClient client,
            [NotNull, ValueDomain(typeof(BaseLib.ValueDomains.UncOrDnsComputerNameValueDomain))] string machineName,
            [NotNull] string serverClass, [NotNull] string itemId,
            [ValueLimits(-1, int.MaxValue)] int valueAge)
        {
            Always.RequiresNotNull(client, nameof(client));
            Always.RequiresNotNull(machineName, nameof(machineName));
            Always.RequiresNotNull(serverClass, nameof(serverClass));
            Always.RequiresNotNull(itemId, nameof(itemId));
            // The age is validated before conversion, so the accepted range of -1 through
            // int.MaxValue is enforced for every Int32 read that takes an age.
            DAUtilities.ValidateValueAge(valueAge, nameof(valueAge));
            return client.ReadItemValueInt32(new ServerDescriptor(machineName, serverClass), (DANodeDescriptor)itemId, (DAReadParameters)valueAge);
        }

        #endregion

        #region ReadItemValueInt64

        /// <summary>
        /// Reads value of a data access item converted to the <see cref="Int64"/> data type.
        /// </summary>
        /// <param name="client"></param>
        /// <param name="serverDescriptor">Server descriptor.</param>
        /// <param name="nodeDescriptor">Node descriptor.</param>
        /// <returns>Value in the <see cref="Int64"/> data type.</returns>
        [Throws(typeof(ArgumentNullException))]
        [Throws(typeof(EasyOpc.OperationModel.OpcException))]
        public static long ReadItemValueInt64([NotNull] this IEasyDAClient client, [NotNull] ServerDescriptor serverDescriptor, [NotNull] DANodeDescriptor nodeDescriptor)
        {
            // An Int64 result ranges from -9,223,372,036,854,775,808 to 9,223,372,036,854,775,807.
            // The conversion itself happens in ReadItemValue<long>.
            Always.RequiresNotNull(client, nameof(client));
            Always.RequiresNotNull(serverDescriptor, nameof(serverDescriptor));
            Always.RequiresNotNull(nodeDescriptor, nameof(nodeDescriptor));
            return client.ReadItemValue<long>(serverDescriptor, nodeDescriptor);
        }

        /// <summary>
        /// Reads value of a data access item converted to the <see cref="Int64"/> data type.
        /// </summary>
        /// <param name="client"></param>
        /// <param name="serverDescriptor">Server descriptor.</param>
        /// <param name="nodeDescriptor">Node descriptor.</param>
        /// <param name="readParameters">DA-specific read parameters.</param>
        /// <returns>Value in the <see cref="Int64"/> data type.</returns>
        [Throws(typeof(ArgumentNullException))]
        [Throws(typeof(EasyOpc.OperationModel.OpcException))]
        public static long ReadItemValueInt64([NotNull] this IEasyDAClient client, [NotNull] ServerDescriptor serverDescriptor, [NotNull] DANodeDescriptor nodeDescriptor, [NotNull] DAReadParameters readParameters)
        {
            Always.RequiresNotNull(client, nameof(client));
            Always.RequiresNotNull(serverDescriptor, nameof(serverDescriptor));
            Always.RequiresNotNull(nodeDescriptor, nameof(nodeDescriptor));
            // Null read parameters are rejected before the read.
            Always.RequiresNotNull(readParameters, nameof(readParameters));
            return client.ReadItemValue<long>(serverDescriptor, nodeDescriptor, readParameters);
        }

        /// <summary>
        /// Reads value of a data access item converted to the <see cref="Int64"/> data type.
        /// </summary>
        /// <param name="client"></param>
        /// <param name="machineName">OPC machine name.</param>
        /// <param name="serverClass">OPC server programmatic identifier ("ProgID").</param>
        /// <param name="itemId">OPC item name.</param>
        /// <returns>Value in the <see cref="Int64"/> data type.</returns>
        [Throws(typeof(ArgumentNullException))]
        [Throws(typeof(EasyOpc.OperationModel.OpcException))]
        public static long ReadItemValueInt64([NotNull] this IEasyDAClient client,
            [NotNull, ValueDomain(typeof(BaseLib.ValueDomains.UncOrDnsComputerNameValueDomain))] string machineName,
            [NotNull] string serverClass, [NotNull] string itemId)
        {
            Always.RequiresNotNull(client, nameof(client));
            Always.RequiresNotNull(machineName, nameof(machineName));
            Always.RequiresNotNull(serverClass, nameof(serverClass));
            Always.RequiresNotNull(itemId, nameof(itemId));
            // This binds to the Int64 descriptor overload above, which checks the built
            // descriptors again.
            return client.ReadItemValueInt64(new ServerDescriptor(machineName, serverClass), (DANodeDescriptor)itemId);
        }

        /// <summary>
        /// Reads value of a data access item converted to the <see cref="Int64"/> data type.
        /// </summary>
        /// <param name="client"></param>
        /// <param name="machineName">OPC machine name.</param>
        /// <param name="serverClass">OPC server programmatic identifier ("ProgID").</param>
        /// <param name="itemId">OPC item name.</param>
        /// <param name="valueAge">The desired maximum age of the value, in milliseconds.</param>
        /// <returns>Value in the <see cref="Int64"/> data type.</returns>
        [Throws(typeof(ArgumentNullException))]
        [Throws(typeof(ArgumentOutOfRangeException))]
        [Throws(typeof(EasyOpc.OperationModel.OpcException))]
        public static long ReadItemValueInt64([NotNull] this IEasyDAClient client,
            [NotNull, ValueDomain(typeof(BaseLib.ValueDomains.UncOrDnsComputerNameValueDomain))] string machineName,
            [NotNull] string serverClass, [NotNull] string itemId,
            [ValueLimits(-1, int.MaxValue)] int valueAge)
        {
            Always.RequiresNotNull(client, nameof(client));
            Always.RequiresNotNull(machineName, nameof(machineName));
            Always.RequiresNotNull(serverClass, nameof(serverClass));
            Always.RequiresNotNull(itemId, nameof(itemId));
            // A bad age fails here as ArgumentOutOfRangeException for valueAge, before any
            // descriptor or read parameters exist.
            DAUtilities.ValidateValueAge(valueAge, nameof(valueAge));
            return client.ReadItemValueInt64(new ServerDescriptor(machineName, serverClass), (DANodeDescriptor)itemId, (DAReadParameters)valueAge);
        }

        #endregion

        #region ReadItemValueIntPtr

        /// <summary>
        /// Reads value of a data access item converted to the <see cref="IntPtr"/> data type.
        /// </summary>
        /// <param name="client"></param>
        /// <param name="serverDescriptor">Server descriptor.</param>
        /// <param name="nodeDescriptor">Node descriptor.</param>
        /// <returns>Value in the <see cref="IntPtr"/> data type.</returns>
        [Throws(typeof(ArgumentNullException))]
        [Throws(typeof(EasyOpc.OperationModel.OpcException))]
        public static IntPtr ReadItemValueIntPtr([NotNull] this IEasyDAClient client, [NotNull] ServerDescriptor serverDescriptor, [NotNull] DANodeDescriptor nodeDescriptor)
        {
            // IntPtr is native-sized, so its range depends on the process: 4 bytes in a 32-bit
            // process (max 2,147,483,647) and 8 bytes in a 64-bit one (max
            // 9,223,372,036,854,775,807). The same server value can fit in one process and not in
            // the other.
            Always.RequiresNotNull(client, nameof(client));
            Always.RequiresNotNull(serverDescriptor, nameof(serverDescriptor));
            Always.RequiresNotNull(nodeDescriptor, nameof(nodeDescriptor));
            // The conversion target is IntPtr, not long. Results differ by process bitness even
            // for identical server values.
            return client.ReadItemValue<IntPtr>(serverDescriptor, nodeDescriptor);
        }

        /// <summary>
        /// Reads value of a data access item converted to the <see cref="IntPtr"/> data type.
        /// </summary>
        /// <param name="client"></param>
        /// <param name="serverDescriptor">Server descriptor.</param>
        /// <param name="nodeDescriptor">Node descriptor.</param>
        /// <param name="readParameters">DA-specific read parameters.</param>
        /// <returns>Value in the <see cref="IntPtr"/> data type.</returns>
        [Throws(typeof(ArgumentNullException))]
        [Throws(typeof(EasyOpc.OperationModel.OpcException))]
        public static IntPtr ReadItemValueIntPtr([NotNull] this IEasyDAClient client, [NotNull] ServerDescriptor serverDescriptor, [NotNull] DANodeDescriptor nodeDescriptor, [NotNull] DAReadParameters readParameters)
        {
            Always.RequiresNotNull(client, nameof(client));
            Always.RequiresNotNull(serverDescriptor, nameof(serverDescriptor));
            Always.RequiresNotNull(nodeDescriptor, nameof(nodeDescriptor));
            // Null read parameters are rejected before the read, as for the fixed-size integer
            // types.
            Always.RequiresNotNull(readParameters, nameof(readParameters));
            return client.ReadItemValue<IntPtr>(serverDescriptor, nodeDescriptor, readParameters);
        }

        /// <summary>
        /// Reads value of a data access item converted to the <see cref="IntPtr"/> data type.
        /// </summary>
        /// <param name="client"></param>
        /// <param name="machineName">OPC machine name.</param>
        /// <param name="serverClass">OPC server programmatic identifier ("ProgID").</param>
        /// <param name="itemId">OPC item name.</param>
        /// <returns>Value in the <see cref="IntPtr"/> data type.</returns>
        [Throws(typeof(ArgumentNullException))]
        [Throws(typeof(EasyOpc.OperationModel.OpcException))]
        public static IntPtr ReadItemValueIntPtr([NotNull] this IEasyDAClient client,
            [NotNull, ValueDomain(typeof(BaseLib.ValueDomains.UncOrDnsComputerNameValueDomain))] string machineName,
            [NotNull] string serverClass, [NotNull] string itemId)
        {
            Always.RequiresNotNull(client, nameof(client));
            Always.RequiresNotNull(machineName, nameof(machineName));
            Always.RequiresNotNull(serverClass, nameof(serverClass));
            Always.RequiresNotNull(itemId, nameof(itemId));
            // This binds to the IntPtr descriptor overload above, so the bitness-dependent range
            // applies here too.
            return client.ReadItemValueIntPtr(new ServerDescriptor(machineName, serverClass), (DANodeDescriptor)itemId);
        }

        /// <summary>
        /// Reads value of a data access item converted to the <see cref="IntPtr"/> data type.
        /// </summary>
        /// <param name="client"></param>
        /// <param name="machineName">OPC machine name.</param>
        /// <param name="serverClass">OPC server programmatic identifier ("ProgID").</param>
        /// <param name="itemId">OPC item name.</param>
        /// <param name="valueAge">The desired maximum age of the value, in milliseconds.</param>
        /// <returns>Value in the <see cref="IntPtr"/> data type.</returns>
        [Throws(typeof(ArgumentNullException))]
        [Throws(typeof(ArgumentOutOfRangeException))]
        [Throws(typeof(EasyOpc.OperationModel.OpcException))]
        public static IntPtr ReadItemValueIntPtr([NotNull] this IEasyDAClient client,
            [NotNull, ValueDomain(typeof(BaseLib.ValueDomains.UncOrDnsComputerNameValueDomain))] string machineName,
            [NotNull] string serverClass, [NotNull] string itemId,
            [ValueLimits(-1, int.MaxValue)] int valueAge)
        {
            Always.RequiresNotNull(client, nameof(client));
            Always.RequiresNotNull(machineName, nameof(machineName));
            Always.RequiresNotNull(serverClass, nameof(serverClass));
            Always.RequiresNotNull(itemId, nameof(itemId));
            // The age is range-checked before the cast to read parameters, matching every other
            // valueAge overload.
            DAUtilities.ValidateValueAge(valueAge, nameof(valueAge));
            return client.ReadItemValueIntPtr(new ServerDescriptor(machineName, serverClass), (DANodeDescriptor)itemId, (DAReadParameters)valueAge);
        }

        #endregion

        #region ReadItemValueSingle

        /// <summary>
        /// Reads value of a data access item converted to the <see cref="Single"/> data type.
        /// </summary>
        /// <param name="client"></param>
        /// <param name="serverDescriptor">Server descriptor.</param>
        /// <param name="nodeDescriptor">Node descriptor.</param>
        /// <returns>Value in the <see cref="Single"/> data type.</returns>
        [Throws(typeof(ArgumentNullException))]
        [Throws(typeof(EasyOpc.OperationModel.OpcException))]
        public static float ReadItemValueSingle([NotNull] this IEasyDAClient client, [NotNull] ServerDescriptor serverDescriptor, [NotNull] DANodeDescriptor nodeDescriptor)
        {
            // Single keeps about 7 significant digits. For example, 16,777,217 cannot be held
            // exactly, and the nearest float is 16,777,216, so large integer values may come back
            // rounded.
            Always.RequiresNotNull(client, nameof(client));
            Always.RequiresNotNull(serverDescriptor, nameof(serverDescriptor));
            Always.RequiresNotNull(nodeDescriptor, nameof(nodeDescriptor));
            // The type argument float decides the conversion target, and it must stay in step with
            // the declared return type.
            return client.ReadItemValue<float>(serverDescriptor, nodeDescriptor);
        }

        /// <summary>
        /// Reads value of a data access item converted to the <see cref="Single"/> data type.
        /// </summary>
        /// <param name="client"></param>
        /// <param name="serverDescriptor">Server descriptor.</param>
        /// <param name="nodeDescriptor">Node descriptor.</param>
        /// <param name="readParameters">DA-specific read parameters.</param>
        /// <returns>Value in the <see cref="Single"/> data type.</returns>
        [Throws(typeof(ArgumentNullException))]
        [Throws(typeof(EasyOpc.OperationModel.OpcException))]
        public static float ReadItemValueSingle([NotNull] this IEasyDAClient client, [NotNull] ServerDescriptor serverDescriptor, [NotNull] DANodeDescriptor nodeDescriptor, [NotNull] DAReadParameters readParameters)
        {
            Always.RequiresNotNull(client, nameof(client));
            Always.RequiresNotNull(serverDescriptor, nameof(serverDescriptor));
            Always.RequiresNotNull(nodeDescriptor, nameof(nodeDescriptor));
            // Null read parameters are rejected before the read, as in the other four-argument
            // overloads.
            Always.RequiresNotNull(readParameters, nameof(readParameters));
            return client.ReadItemValue<float>(serverDescriptor, nodeDescriptor, readParameters);
        }

        #endregion

        #endregion
    }
}
