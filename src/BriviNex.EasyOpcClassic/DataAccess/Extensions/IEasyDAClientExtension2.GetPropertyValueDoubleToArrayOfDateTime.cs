using System;
using JetBrains.Annotations;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.ValueDomains;
using BriviNex.EasyOpc.OperationModel;


namespace BriviNex.EasyOpc.DataAccess.Extensions
{
    /// <summary>
    /// Supplies additional overloads for most methods of the <see cref="IEasyDAClient"/> interface.
    /// </summary>
    /// <remarks>
    /// <para>These methods allow you to specify machine as a <see cref="string"/> rather than as a
    /// <see cref="ServerDescriptor"/>, and <see cref="DANodeDescriptor">node descriptors</see> or
    /// <see cref="DAPropertyDescriptor">property descriptors</see> as <see cref="string">strings</see>.</para>
    /// <para>Apart from that, they are otherwise identical to the methods of the <see cref="IEasyDAClient"/>
    /// interface.</para>
    /// </remarks>
    public static partial class IEasyDAClientExtension2
    {
        #region // Individual value methods - GetPropertyValue() overloads

        /// <summary>
        /// Gets the value of a <see cref="DAPropertyId">property</see> item of a specific
        /// <see cref="IEasyDAClient.ObjectType">object type</see> and converts the result to a <see cref="decimal">decimal</see>.
        /// </summary>
        /// <param name="client"></param>
        /// <param name="machineName">The name of a machine that is running the OPC classic server.
        /// Can be specified as a UNC name.</param>
        /// <param name="serverClass">The programmatic identifier (ProgID) or CLSID of the server.</param>
        /// <param name="itemId">The name of the item.</param>
        /// <param name="propertyId">The identifier of the time of the property.</param>
        /// <exception cref="ArgumentNullException"><paramref name="client"/> contains <c>null</c>.</exception>
        /// <exception cref="OpcException">An OPC error has occurred.</exception>
        [Throws(typeof(ArgumentNullException))]
        [Throws(typeof(OpcException))]
        public static decimal GetPropertyValueDecimal([NotNull] this IEasyDAClient client,
            [NotNull] [ValueDomain(typeof(UncOrDnsComputerNameValueDomain))] string machineName,
            [NotNull] string serverClass, [NotNull] string itemId, [NotNull] DAPropertyId propertyId)
        {
            // All five checks run before any ServerDescriptor is built or any server is contacted.
            // A null argument therefore fails fast with ArgumentNullException naming that
            // parameter. When several arguments are null, the first one in parameter order is the
            // one reported.
            client.RequiresNotNull(nameof(client));
            machineName.RequiresNotNull(nameof(machineName));
            serverClass.RequiresNotNull(nameof(serverClass));
            itemId.RequiresNotNull(nameof(itemId));
            propertyId.RequiresNotNull(nameof(propertyId));

            // Each call builds a new ServerDescriptor from the machine name and server class, so
            // nothing is cached between calls. The work then goes to the overload that takes a
            // ServerDescriptor, item ID and property ID, and that overload does the conversion to
            // decimal.
            return client.GetPropertyValueDecimal(new ServerDescriptor(machineName, serverClass), itemId, propertyId);
        }

        /// <summary>
        /// Gets the value of a <see cref="DAPropertyDescriptor">property</see> of a specific
        /// <see cref="IEasyDAClient.ObjectType">object type</see> and converts the result to a <see cref="double">double</see>.
        /// </summary>
        /// <param name="client"></param>
        /// <param name="serverDescriptor">Descriptor of the server object.</param>
        /// <param name="nodeDescriptor">The node descriptor.</param>
        /// <param name="propertyDescriptor">The property descriptor.</param>
        /// <exception cref="ArgumentNullException"><paramref name="client"/> contains <c>null</c>.</exception>
        /// <exception cref="OpcException">An OPC error has occurred.</exception>
        [Throws(typeof(ArgumentNullException))]
        [Throws(typeof(OpcException))]
        public static double GetPropertyValueDouble([NotNull] this IEasyDAClient client,
            [NotNull] ServerDescriptor serverDescriptor, [NotNull] DANodeDescriptor nodeDescriptor,
            [NotNull] DAPropertyDescriptor propertyDescriptor)
        {
            // Checking the arguments here means a null descriptor is reported under this method's
            // own parameter name, before anything is passed on to the generic read.
            client.RequiresNotNull(nameof(client));
            serverDescriptor.RequiresNotNull(nameof(serverDescriptor));
            nodeDescriptor.RequiresNotNull(nameof(nodeDescriptor));
            propertyDescriptor.RequiresNotNull(nameof(propertyDescriptor));

            // The generic GetPropertyValue<T> does both the read and the conversion to double.
            // This method only fixes the type argument, so changing T here changes the result type
            // callers see.
            return client.GetPropertyValue<double>(serverDescriptor, nodeDescriptor, propertyDescriptor);
        }

        /// <summary>
        /// Gets the value of a <see cref="DAPropertyId">property</see> item of a specific
        /// <see cref="IEasyDAClient.ObjectType">object type</see> and converts the result to a <see cref="double">double</see>.
        /// </summary>
        /// <param name="client"></param>
        /// <param name="machineName">The name of a machine that is running the OPC classic server.
        /// Can be specified as a UNC name.</param>
        /// <param name="serverClass">The programmatic identifier (ProgID) or CLSID of the server.</param>
        /// <param name="itemId">The name of the item.</param>
        /// <param name="propertyId">The identifier of the time of the property.</param>
        /// <exception cref="ArgumentNullException"><paramref name="client"/> contains <c>null</c>.</exception>
        /// <exception cref="OpcException">An OPC error has occurred.</exception>
        [Throws(typeof(ArgumentNullException))]
        [Throws(typeof(OpcException))]
        public static double GetPropertyValueDouble([NotNull] this IEasyDAClient client,
            [NotNull] [ValueDomain(typeof(UncOrDnsComputerNameValueDomain))] string machineName,
            [NotNull] string serverClass, [NotNull] string itemId, [NotNull] DAPropertyId propertyId)
        {
            // The null checks must come before the ServerDescriptor constructor. Otherwise a null
            // machine name or server class could fail inside that constructor with a different
            // exception or parameter name.
            client.RequiresNotNull(nameof(client));
            machineName.RequiresNotNull(nameof(machineName));
            serverClass.RequiresNotNull(nameof(serverClass));
            itemId.RequiresNotNull(nameof(itemId));
            propertyId.RequiresNotNull(nameof(propertyId));

            // Building the ServerDescriptor here lets the string form share one code path with the
            // descriptor form. The machine name and server class go into the descriptor unchanged,
            // and the only checks applied to them here are the null checks above.
            return client.GetPropertyValueDouble(new ServerDescriptor(machineName, serverClass), itemId, propertyId);
        }

        /// <summary>
        /// Gets the value of a <see cref="DAPropertyDescriptor">property</see> of a specific
        /// <see cref="IEasyDAClient.ObjectType">object type</see> and converts the result to a <see cref="short">short</see>.
        /// </summary>
        /// <param name="client"></param>
        /// <param name="serverDescriptor">Descriptor of the server object.</param>
        /// <param name="nodeDescriptor">The node descriptor.</param>
        /// <param name="propertyDescriptor">The property descriptor.</param>
        /// <exception cref="ArgumentNullException"><paramref name="client"/> contains <c>null</c>.</exception>
        /// <exception cref="OpcException">An OPC error has occurred.</exception>
        [Throws(typeof(ArgumentNullException))]
        [Throws(typeof(OpcException))]
        public static short GetPropertyValueInt16([NotNull] this IEasyDAClient client,
            [NotNull] ServerDescriptor serverDescriptor, [NotNull] DANodeDescriptor nodeDescriptor,
            [NotNull] DAPropertyDescriptor propertyDescriptor)
        {
            // Each descriptor is only checked for null here. Whether it actually identifies a node
            // or property is left to the client call below.
            client.RequiresNotNull(nameof(client));
            serverDescriptor.RequiresNotNull(nameof(serverDescriptor));
            nodeDescriptor.RequiresNotNull(nameof(nodeDescriptor));
            propertyDescriptor.RequiresNotNull(nameof(propertyDescriptor));

            // The conversion to short happens inside GetPropertyValue<short>. Whether an
            // out-of-range value fails or is narrowed is decided there, not in this method.
            return client.GetPropertyValue<short>(serverDescriptor, nodeDescriptor, propertyDescriptor);
        }

        /// <summary>
        /// Gets the value of a <see cref="DAPropertyId">property</see> item of a specific
        /// <see cref="IEasyDAClient.ObjectType">object type</see> and converts the result to a <see cref="short">short</see>.
        /// </summary>
        /// <param name="client"></param>
        /// <param name="machineName">The name of a machine that is running the OPC classic server.
        /// Can be specified as a UNC name.</param>
        /// <param name="serverClass">The programmatic identifier (ProgID) or CLSID of the server.</param>
        /// <param name="itemId">The name of the item.</param>
        /// <param name="propertyId">The identifier of the time of the property.</param>
        /// <exception cref="ArgumentNullException"><paramref name="client"/> contains <c>null</c>.</exception>
        /// <exception cref="OpcException">An OPC error has occurred.</exception>
        [Throws(typeof(ArgumentNullException))]
        [Throws(typeof(OpcException))]
        public static short GetPropertyValueInt16([NotNull] this IEasyDAClient client,
            [NotNull] [ValueDomain(typeof(UncOrDnsComputerNameValueDomain))] string machineName,
            [NotNull] string serverClass, [NotNull] string itemId, [NotNull] DAPropertyId propertyId)
        {
            // Every string argument is checked for null but not for emptiness. An empty machine
            // name or item ID passes these checks and reaches the client.
            client.RequiresNotNull(nameof(client));
            machineName.RequiresNotNull(nameof(machineName));
            serverClass.RequiresNotNull(nameof(serverClass));
            itemId.RequiresNotNull(nameof(itemId));
            propertyId.RequiresNotNull(nameof(propertyId));

            // This delegates to the Int16 overload that takes a ServerDescriptor and property ID,
            // so both string-based and descriptor-based callers get the same conversion behaviour.
            return client.GetPropertyValueInt16(new ServerDescriptor(machineName, serverClass), itemId, propertyId);
        }

        /// <summary>
        /// Gets the value of a <see cref="DAPropertyDescriptor">property</see> of a specific
        /// <see cref="IEasyDAClient.ObjectType">object type</see> and converts the result to an <see cref="int">int</see>.
        /// </summary>
        /// <param name="client"></param>
        /// <param name="serverDescriptor">Descriptor of the server object.</param>
        /// <param name="nodeDescriptor">The node descriptor.</param>
        /// <param name="propertyDescriptor">The property descriptor.</param>
        /// <exception cref="ArgumentNullException"><paramref name="client"/> contains <c>null</c>.</exception>
        /// <exception cref="OpcException">An OPC error has occurred.</exception>
        [Throws(typeof(ArgumentNullException))]
        [Throws(typeof(OpcException))]
        public static int GetPropertyValueInt32([NotNull] this IEasyDAClient client,
            [NotNull] ServerDescriptor serverDescriptor, [NotNull] DANodeDescriptor nodeDescriptor,
            [NotNull] DAPropertyDescriptor propertyDescriptor)
        {
            // These checks keep ArgumentNullException as the only exception raised before the
            // server is contacted. OpcException can arise only from the call below.
            client.RequiresNotNull(nameof(client));
            serverDescriptor.RequiresNotNull(nameof(serverDescriptor));
            nodeDescriptor.RequiresNotNull(nameof(nodeDescriptor));
            propertyDescriptor.RequiresNotNull(nameof(propertyDescriptor));

            // GetPropertyValue<int> does the conversion to int. This overload adds nothing beyond
            // the argument checks and the fixed type argument.
            return client.GetPropertyValue<int>(serverDescriptor, nodeDescriptor, propertyDescriptor);
        }

        /// <summary>
        /// Gets the value of a <see cref="DAPropertyId">property</see> item of a specific
        /// <see cref="IEasyDAClient.ObjectType">object type</see> and converts the result to an <see cref="int">int</see>.
        /// </summary>
        /// <param name="client"></param>
        /// <param name="machineName">The name of a machine that is running the OPC classic server.
        /// Can be specified as a UNC name.</param>
        /// <param name="serverClass">The programmatic identifier (ProgID) or CLSID of the server.</param>
        /// <param name="itemId">The name of the item.</param>
        /// <param name="propertyId">The identifier of the time of the property.</param>
        /// <exception cref="ArgumentNullException"><paramref name="client"/> contains <c>null</c>.</exception>
        /// <exception cref="OpcException">An OPC error has occurred.</exception>
        [Throws(typeof(ArgumentNullException))]
        [Throws(typeof(OpcException))]
        public static int GetPropertyValueInt32([NotNull] this IEasyDAClient client,
            [NotNull] [ValueDomain(typeof(UncOrDnsComputerNameValueDomain))] string machineName,
            [NotNull] string serverClass, [NotNull] string itemId, [NotNull] DAPropertyId propertyId)
        {
            // The validation order matches the parameter order, so callers can predict which
            // parameter name an ArgumentNullException will carry.
            client.RequiresNotNull(nameof(client));
            machineName.RequiresNotNull(nameof(machineName));
            serverClass.RequiresNotNull(nameof(serverClass));
            itemId.RequiresNotNull(nameof(itemId));
            propertyId.RequiresNotNull(nameof(propertyId));

            // A new ServerDescriptor is built per call and handed to the Int32 descriptor overload
            // together with the item ID and property ID, which are passed through untouched.
            return client.GetPropertyValueInt32(new ServerDescriptor(machineName, serverClass), itemId, propertyId);
        }

        /// <summary>
        /// Gets the value of a <see cref="DAPropertyDescriptor">property</see> of a specific
        /// <see cref="IEasyDAClient.ObjectType">object</see> type and converts the result to a <see cref="long">long</see>.
        /// </summary>
        /// <param name="client"></param>
        /// <param name="serverDescriptor">Descriptor of the server object.</param>
        /// <param name="nodeDescriptor">The node descriptor.</param>
        /// <param name="propertyDescriptor">The property descriptor.</param>
        /// <exception cref="ArgumentNullException"><paramref name="client"/> contains <c>null</c>.</exception>
        /// <exception cref="OpcException">An OPC error has occurred.</exception>
        [Throws(typeof(ArgumentNullException))]
        [Throws(typeof(OpcException))]
        public static long GetPropertyValueInt64([NotNull] this IEasyDAClient client,
            [NotNull] ServerDescriptor serverDescriptor, [NotNull] DANodeDescriptor nodeDescriptor,
            [NotNull] DAPropertyDescriptor propertyDescriptor)
        {
            // All arguments are checked up front, so a partly null set of descriptors never
            // reaches the client.
            client.RequiresNotNull(nameof(client));
            serverDescriptor.RequiresNotNull(nameof(serverDescriptor));
            nodeDescriptor.RequiresNotNull(nameof(nodeDescriptor));
            propertyDescriptor.RequiresNotNull(nameof(propertyDescriptor));

            // The conversion to long happens in GetPropertyValue<long>, which also surfaces any
            // OPC failure as OpcException.
            return client.GetPropertyValue<long>(serverDescriptor, nodeDescriptor, propertyDescriptor);
        }

        /// <summary>
        /// Gets the value of a <see cref="DAPropertyId">property</see> item of a specific
        /// <see cref="IEasyDAClient.ObjectType">object</see> type and converts the result to a <see cref="long">long</see>.
        /// </summary>
        /// <param name="client"></param>
        /// <param name="machineName">The name of a machine that is running the OPC classic server.
        /// Can be specified as a UNC name.</param>
        /// <param name="serverClass">The programmatic identifier (ProgID) or CLSID of the server.</param>
        /// <param name="itemId">The name of the item.</param>
        /// <param name="propertyDescriptor">The property descriptor.</param>
        /// <exception cref="ArgumentNullException"><paramref name="client"/> contains <c>null</c>.</exception>
        /// <exception cref="OpcException">An OPC error has occurred.</exception>
        [Throws(typeof(ArgumentNullException))]
        [Throws(typeof(OpcException))]
        public static long GetPropertyValueInt64([NotNull] this IEasyDAClient client,
            [NotNull] [ValueDomain(typeof(UncOrDnsComputerNameValueDomain))] string machineName,
            [NotNull] string serverClass, [NotNull] string itemId, [NotNull] DAPropertyDescriptor propertyDescriptor)
        {
            // Unlike the neighbouring string-based overloads, the last parameter here is a
            // DAPropertyDescriptor rather than a DAPropertyId, and it is checked for null under
            // that name.
            client.RequiresNotNull(nameof(client));
            machineName.RequiresNotNull(nameof(machineName));
            serverClass.RequiresNotNull(nameof(serverClass));
            itemId.RequiresNotNull(nameof(itemId));
            propertyDescriptor.RequiresNotNull(nameof(propertyDescriptor));

            // The property descriptor is forwarded as it is, together with a freshly built
            // ServerDescriptor and the item ID. The overload chosen is therefore the Int64 one
            // that accepts a DAPropertyDescriptor.
            return client.GetPropertyValueInt64(new ServerDescriptor(machineName, serverClass), itemId,
                propertyDescriptor);
        }

        /// <summary>
        /// Gets the value of a <see cref="DAPropertyDescriptor">property</see> of a specific
        /// <see cref="IEasyDAClient.ObjectType">object type</see> and converts the result to an <see cref="IntPtr">IntPtr</see>.
        /// </summary>
        /// <param name="client"></param>
        /// <param name="serverDescriptor">Descriptor of the server object.</param>
        /// <param name="nodeDescriptor">The node descriptor.</param>
        /// <param name="propertyDescriptor">The property descriptor.</param>
        /// <exception cref="ArgumentNullException"><paramref name="client"/> contains <c>null</c>.</exception>
        /// <exception cref="OpcException">An OPC error has occurred.</exception>
        [Throws(typeof(ArgumentNullException))]
        [Throws(typeof(OpcException))]
        public static IntPtr GetPropertyValueIntPtr([NotNull] this IEasyDAClient client,
            [NotNull] ServerDescriptor serverDescriptor, [NotNull] DANodeDescriptor nodeDescriptor,
            [NotNull] DAPropertyDescriptor propertyDescriptor)
        {
            // The arguments are checked before the generic call so that null descriptors are
            // reported here rather than deeper inside the client.
            client.RequiresNotNull(nameof(client));
            serverDescriptor.RequiresNotNull(nameof(serverDescriptor));
            nodeDescriptor.RequiresNotNull(nameof(nodeDescriptor));
            propertyDescriptor.RequiresNotNull(nameof(propertyDescriptor));

            // The value comes back as IntPtr through the generic call, so its width follows the
            // process. That is 4 bytes in a 32-bit process and 8 bytes in a 64-bit one.
            return client.GetPropertyValue<IntPtr>(serverDescriptor, nodeDescriptor, propertyDescriptor);
        }

        /// <summary>
        /// Gets the value of a <see cref="DAPropertyId">property</see> item of a specific
        /// <see cref="IEasyDAClient.ObjectType">object type</see> and converts the result to an <see cref="IntPtr">IntPtr</see>.
        /// </summary>
        /// <param name="client"></param>
        /// <param name="machineName">The name of a machine that is running the OPC classic server.
        /// Can be specified as a UNC name.</param>
        /// <param name="serverClass">The programmatic identifier (ProgID) or CLSID of the server.</param>
        /// <param name="itemId">The name of the item.</param>
        /// <param name="propertyId">The identifier of the time of the property.</param>
        /// <exception cref="ArgumentNullException"><paramref name="client"/> contains <c>null</c>.</exception>
        /// <exception cref="OpcException">An OPC error has occurred.</exception>
        [Throws(typeof(ArgumentNullException))]
        [Throws(typeof(OpcException))]
        public static IntPtr GetPropertyValueIntPtr([NotNull] this IEasyDAClient client,
            [NotNull] [ValueDomain(typeof(UncOrDnsComputerNameValueDomain))] string machineName,
            [NotNull] string serverClass, [NotNull] string itemId, [NotNull] DAPropertyId propertyId)
        {
            // The same null-check order as the other string-based overloads applies. None of these
            // checks validates the format of the machine name.
            client.RequiresNotNull(nameof(client));
            machineName.RequiresNotNull(nameof(machineName));
            serverClass.RequiresNotNull(nameof(serverClass));
            itemId.RequiresNotNull(nameof(itemId));
            propertyId.RequiresNotNull(nameof(propertyId));

            // This delegates to the IntPtr overload that takes a ServerDescriptor and property ID,
            // so the pointer-width behaviour is the same in both forms.
            return client.GetPropertyValueIntPtr(new ServerDescriptor(machineName, serverClass), itemId, propertyId);
        }

        /// <summary>
        /// Gets the value of a <see cref="DAPropertyDescriptor">property</see> of a specific
        /// <see cref="IEasyDAClient.ObjectType">object type</see> and converts the result to a <see cref="float">float</see>.
        /// </summary>
        /// <param name="client"></param>
        /// <param name="serverDescriptor">Descriptor of the server object.</param>
        /// <param name="nodeDescriptor">The node descriptor.</param>
        /// <param name="propertyDescriptor">The property descriptor.</param>
        /// <exception cref="ArgumentNullException"><paramref name="client"/> contains <c>null</c>.</exception>
        /// <exception cref="OpcException">An OPC error has occurred.</exception>
        [Throws(typeof(ArgumentNullException))]
        [Throws(typeof(OpcException))]
        public static float GetPropertyValueSingle([NotNull] this IEasyDAClient client,
            [NotNull] ServerDescriptor serverDescriptor, [NotNull] DANodeDescriptor nodeDescriptor,
            [NotNull] DAPropertyDescriptor propertyDescriptor)
        {
            // A null client is rejected before any descriptor is checked, keeping the same order
            // as in the other overloads.
            client.RequiresNotNull(nameof(client));
            serverDescriptor.RequiresNotNull(nameof(serverDescriptor));
            nodeDescriptor.RequiresNotNull(nameof(nodeDescriptor));
            propertyDescriptor.RequiresNotNull(nameof(propertyDescriptor));

            // GetPropertyValue<float> does the conversion to single precision. Any loss of
            // precision from a wider source value happens there.
            return client.GetPropertyValue<float>(serverDescriptor, nodeDescriptor, propertyDescriptor);
        }

        /// <summary>
        /// Gets the value of a <see cref="DAPropertyId">property</see> item of a specific
        /// <see cref="IEasyDAClient.ObjectType">object type</see> and converts the result to a <see cref="float">float</see>.
        /// </summary>
        /// <param name="client"></param>
        /// <param name="machineName">The name of a machine that is running the OPC classic server.
        /// Can be specified as a UNC name.</param>
        /// <param name="serverClass">The programmatic identifier (ProgID) or CLSID of the server.</param>
        /// <param name="itemId">The name of the item.</param>
        /// <param name="propertyId">The identifier of the time of the property.</param>
        /// <exception cref="ArgumentNullException"><paramref name="client"/> contains <c>null</c>.</exception>
        /// <exception cref="OpcException">An OPC error has occurred.</exception>
        [Throws(typeof(ArgumentNullException))]
        [Throws(typeof(OpcException))]
        public static float GetPropertyValueSingle([NotNull] this IEasyDAClient client,
            [NotNull] [ValueDomain(typeof(UncOrDnsComputerNameValueDomain))] string machineName,
            [NotNull] string serverClass, [NotNull] string itemId, [NotNull] DAPropertyId propertyId)
        {
            // Every argument must be non-null. An empty string passes through to the client call.
            client.RequiresNotNull(nameof(client));
            machineName.RequiresNotNull(nameof(machineName));
            serverClass.RequiresNotNull(nameof(serverClass));
            itemId.RequiresNotNull(nameof(itemId));
            propertyId.RequiresNotNull(nameof(propertyId));

            // The ServerDescriptor built here carries the machine name and server class into the
            // Single descriptor overload. The item ID and property ID are passed on unchanged.
            return client.GetPropertyValueSingle(new ServerDescriptor(machineName, serverClass), itemId, propertyId);
        }

        /// <summary>
        /// Gets the value of a <see cref="DAPropertyDescriptor">property</see> of a specific
        /// <see cref="IEasyDAClient.ObjectType">object type</see> and converts the result to a <see cref="string">string</see>.
        /// </summary>
        /// <param name="client"></param>
        /// <param name="serverDescriptor">Descriptor of the server object.</param>
        /// <param name="nodeDescriptor">The node descriptor.</param>
        /// <param name="propertyDescriptor">The property descriptor.</param>
        /// <exception cref="ArgumentNullException"><paramref name="client"/> contains <c>null</c>.</exception>
        /// <exception cref="OpcException">An OPC error has occurred.</exception>
        [NotNull]
        [Throws(typeof(ArgumentNullException))]
        [Throws(typeof(OpcException))]
        public static string GetPropertyValueString([NotNull] this IEasyDAClient client,
            [NotNull] ServerDescriptor serverDescriptor, [NotNull] DANodeDescriptor nodeDescriptor,
            [NotNull] DAPropertyDescriptor propertyDescriptor)
        {
            // The descriptors are checked for null only. Their contents are interpreted by the
            // client.
            client.RequiresNotNull(nameof(client));
            serverDescriptor.RequiresNotNull(nameof(serverDescriptor));
            nodeDescriptor.RequiresNotNull(nameof(nodeDescriptor));
            propertyDescriptor.RequiresNotNull(nameof(propertyDescriptor));

            // The method is annotated NotNull, so callers rely on a non-null string. That
            // guarantee rests entirely on GetPropertyValue<string>, since no null check is made on
            // the result here.
            return client.GetPropertyValue<string>(serverDescriptor, nodeDescriptor, propertyDescriptor);
        }

        /// <summary>
        /// Gets the value of a <see cref="DAPropertyId">property</see> item of a specific
        /// <see cref="IEasyDAClient.ObjectType">object type</see> and converts the result to a <see cref="string">string</see>.
        /// </summary>
        /// <param name="client"></param>
        /// <param name="machineName">The name of a machine that is running the OPC classic server.
        /// Can be specified as a UNC name.</param>
        /// <param name="serverClass">The programmatic identifier (ProgID) or CLSID of the server.</param>
        /// <param name="itemId">The name of the item.</param>
        /// <param name="propertyId">The property descriptor.</param>
        /// <exception cref="ArgumentNullException"><paramref name="client"/> contains <c>null</c>.</exception>
        /// <exception cref="OpcException">An OPC error has occurred.</exception>
        [NotNull]
        [Throws(typeof(ArgumentNullException))]
        [Throws(typeof(OpcException))]
        public static string GetPropertyValueString([NotNull] this IEasyDAClient client,
            [NotNull] [ValueDomain(typeof(UncOrDnsComputerNameValueDomain))] string machineName,
            [NotNull] string serverClass, [NotNull] string itemId, [NotNull] DAPropertyId propertyId)
        {
            // All five arguments are checked before the ServerDescriptor is constructed, so an
            // invalid call leaves no partly built state behind.
            client.RequiresNotNull(nameof(client));
            machineName.RequiresNotNull(nameof(machineName));
            serverClass.RequiresNotNull(nameof(serverClass));
            itemId.RequiresNotNull(nameof(itemId));
            propertyId.RequiresNotNull(nameof(propertyId));

            // This delegates to the String overload that takes a ServerDescriptor and property ID,
            // which carries the same NotNull result annotation.
            return client.GetPropertyValueString(new ServerDescriptor(machineName, serverClass), itemId, propertyId);
        }

        /// <summary>
        /// Gets the value of a <see cref="DAPropertyDescriptor">property</see> of a specific
        /// <see cref="IEasyDAClient.ObjectType">object type</see> and converts the result to an array of <see cref="bool">bool</see>.
        /// </summary>
        /// <param name="client"></param>
        /// <param name="serverDescriptor">Descriptor of the server object.</param>
        /// <param name="nodeDescriptor">The node descriptor.</param>
        /// <param name="propertyDescriptor">The property descriptor.</param>
        /// <exception cref="ArgumentNullException"><paramref name="client"/> contains <c>null</c>.</exception>
        /// <exception cref="OpcException">An OPC error has occurred.</exception>
        [NotNull]
        [Throws(typeof(ArgumentNullException))]
        [Throws(typeof(OpcException))]
        public static bool[] GetPropertyValueArrayOfBoolean([NotNull] this IEasyDAClient client,
            [NotNull] ServerDescriptor serverDescriptor, [NotNull] DANodeDescriptor nodeDescriptor,
            [NotNull] DAPropertyDescriptor propertyDescriptor)
        {
            // The checks come first so that a null argument never reaches the generic array read.
            client.RequiresNotNull(nameof(client));
            serverDescriptor.RequiresNotNull(nameof(serverDescriptor));
            nodeDescriptor.RequiresNotNull(nameof(nodeDescriptor));
            propertyDescriptor.RequiresNotNull(nameof(propertyDescriptor));

            // The bool array is returned exactly as GetPropertyValue<bool[]> produces it. No copy
            // is made here and the length is not checked, so an empty array is passed through.
            return client.GetPropertyValue<bool[]>(serverDescriptor, nodeDescriptor, propertyDescriptor);
        }

        /// <summary>
        /// Gets the value of a <see cref="DAPropertyId">property</see> item of a specific
        /// <see cref="IEasyDAClient.ObjectType">object type</see> and converts the result to an array of <see cref="bool">bool</see>.
        /// </summary>
        /// <param name="client"></param>
        /// <param name="machineName">The name of a machine that is running the OPC classic server.
        /// Can be specified as a UNC name.</param>
        /// <param name="serverClass">The programmatic identifier (ProgID) or CLSID of the server.</param>
        /// <param name="itemId">The name of the item.</param>
        /// <param name="propertyId">The property descriptor.</param>
        /// <exception cref="ArgumentNullException"><paramref name="client"/> contains <c>null</c>.</exception>
        /// <exception cref="OpcException">An OPC error has occurred.</exception>
        [NotNull]
        [Throws(typeof(ArgumentNullException))]
        [Throws(typeof(OpcException))]
        public static bool[] GetPropertyValueArrayOfBoolean([NotNull] this IEasyDAClient client,
            [NotNull] [ValueDomain(typeof(UncOrDnsComputerNameValueDomain))] string machineName,
            [NotNull] string serverClass, [NotNull] string itemId, [NotNull] DAPropertyId propertyId)
        {
            // The null checks follow parameter order, as they do in every string-based overload in
            // this class.
            client.RequiresNotNull(nameof(client));
            machineName.RequiresNotNull(nameof(machineName));
            serverClass.RequiresNotNull(nameof(serverClass));
            itemId.RequiresNotNull(nameof(itemId));
            propertyId.RequiresNotNull(nameof(propertyId));

            // This delegates to the bool-array overload that takes a ServerDescriptor and property
            // ID, with a new ServerDescriptor built for this call only.
            return client.GetPropertyValueArrayOfBoolean(new ServerDescriptor(machineName, serverClass), itemId,
                propertyId);
        }

        /// <summary>
        /// Gets the value of a <see cref="DAPropertyDescriptor">property</see> of a specific
        /// <see cref="IEasyDAClient.ObjectType">object type</see> and converts the result to an array of <see cref="byte">byte</see>.
        /// </summary>
        /// <param name="client"></param>
        /// <param name="serverDescriptor">Descriptor of the server object.</param>
        /// <param name="nodeDescriptor">The node descriptor.</param>
        /// <param name="propertyDescriptor">The property descriptor.</param>
        /// <exception cref="ArgumentNullException"><paramref name="client"/> contains <c>null</c>.</exception>
        /// <exception cref="OpcException">An OPC error has occurred.</exception>
        [NotNull]
        [Throws(typeof(ArgumentNullException))]
        [Throws(typeof(OpcException))]
        public static byte[] GetPropertyValueArrayOfByte([NotNull] this IEasyDAClient client,
            [NotNull] ServerDescriptor serverDescriptor, [NotNull] DANodeDescriptor nodeDescriptor,
            [NotNull] DAPropertyDescriptor propertyDescriptor)
        {
            // Arguments are checked before the client is used, so ArgumentNullException takes
            // priority over any OPC error.
            client.RequiresNotNull(nameof(client));
            serverDescriptor.RequiresNotNull(nameof(serverDescriptor));
            nodeDescriptor.RequiresNotNull(nameof(nodeDescriptor));
            propertyDescriptor.RequiresNotNull(nameof(propertyDescriptor));

            // The byte array comes straight from GetPropertyValue<byte[]>. The element conversion
            // and the array length are both decided there.
            return client.GetPropertyValue<byte[]>(serverDescriptor, nodeDescriptor, propertyDescriptor);
        }

        /// <summary>
        /// Gets the value of a <see cref="DAPropertyId">property</see> item of a specific
        /// <see cref="IEasyDAClient.ObjectType">object type</see> and converts the result to an array of <see cref="byte">byte</see>.
        /// </summary>
        /// <param name="client"></param>
        /// <param name="machineName">The name of a machine that is running the OPC classic server.
        /// Can be specified as a UNC name.</param>
        /// <param name="serverClass">The programmatic identifier (ProgID) or CLSID of the server.</param>
        /// <param name="itemId">The name of the item.</param>
        /// <param name="propertyId">The identifier of the time of the property.</param>
        /// <exception cref="ArgumentNullException"><paramref name="client"/> contains <c>null</c>.</exception>
        /// <exception cref="OpcException">An OPC error has occurred.</exception>
        [NotNull]
        [Throws(typeof(ArgumentNullException))]
        [Throws(typeof(OpcException))]
        public static byte[] GetPropertyValueArrayOfByte([NotNull] this IEasyDAClient client,
            [NotNull] [ValueDomain(typeof(UncOrDnsComputerNameValueDomain))] string machineName,
            [NotNull] string serverClass, [NotNull] string itemId, [NotNull] DAPropertyId propertyId)
        {
            // Null strings are rejected here. Strings that are not null are passed on without any
            // trimming or other normalisation.
            client.RequiresNotNull(nameof(client));
            machineName.RequiresNotNull(nameof(machineName));
            serverClass.RequiresNotNull(nameof(serverClass));
            itemId.RequiresNotNull(nameof(itemId));
            propertyId.RequiresNotNull(nameof(propertyId));

            // A new ServerDescriptor is built from the two strings and passed on together with the
            // item ID and property ID to the byte-array descriptor overload.
            return client.GetPropertyValueArrayOfByte(new ServerDescriptor(machineName, serverClass), itemId,
                propertyId);
        }

        /// <summary>
        /// Gets the value of a <see cref="DAPropertyDescriptor">property</see> of a specific
        /// <see cref="IEasyDAClient.ObjectType">object type</see> and converts the result to an array of <see cref="char">char</see>.
        /// </summary>
        /// <param name="client"></param>
        /// <param name="serverDescriptor">Descriptor of the server object.</param>
        /// <param name="nodeDescriptor">The node descriptor.</param>
        /// <param name="propertyDescriptor">The property descriptor.</param>
        /// <exception cref="ArgumentNullException"><paramref name="client"/> contains <c>null</c>.</exception>
        /// <exception cref="OpcException">An OPC error has occurred.</exception>
        [NotNull]
        [Throws(typeof(ArgumentNullException))]
        [Throws(typeof(OpcException))]
        public static char[] GetPropertyValueArrayOfChar([NotNull] this IEasyDAClient client,
            [NotNull] ServerDescriptor serverDescriptor, [NotNull] DANodeDescriptor nodeDescriptor,
            [NotNull] DAPropertyDescriptor propertyDescriptor)
        {
            // The descriptors are checked for null in declaration order before the read is
            // attempted.
            client.RequiresNotNull(nameof(client));
            serverDescriptor.RequiresNotNull(nameof(serverDescriptor));
            nodeDescriptor.RequiresNotNull(nameof(nodeDescriptor));
            propertyDescriptor.RequiresNotNull(nameof(propertyDescriptor));

            // GetPropertyValue<char[]> returns the char array that this method passes back. The
            // result is not copied here.
            return client.GetPropertyValue<char[]>(serverDescriptor, nodeDescriptor, propertyDescriptor);
        }

        /// <summary>
        /// Gets the value of a <see cref="DAPropertyId">property</see> item of a specific
        /// <see cref="IEasyDAClient.ObjectType">object type</see> and converts the result to an array of <see cref="char">char</see>.
        /// </summary>
        /// <param name="client"></param>
        /// <param name="machineName">The name of a machine that is running the OPC classic server.
        /// Can be specified as a UNC name.</param>
        /// <param name="serverClass">The programmatic identifier (ProgID) or CLSID of the server.</param>
        /// <param name="itemId">The name of the item.</param>
        /// <param name="propertyId">The identifier of the time of the property.</param>
        /// <exception cref="ArgumentNullException"><paramref name="client"/> contains <c>null</c>.</exception>
        /// <exception cref="OpcException">An OPC error has occurred.</exception>
        [NotNull]
        [Throws(typeof(ArgumentNullException))]
        [Throws(typeof(OpcException))]
        public static char[] GetPropertyValueArrayOfChar([NotNull] this IEasyDAClient client,
            [NotNull] [ValueDomain(typeof(UncOrDnsComputerNameValueDomain))] string machineName,
            [NotNull] string serverClass, [NotNull] string itemId, [NotNull] DAPropertyId propertyId)
        {
            // All five checks must pass before the ServerDescriptor is constructed and the read is
            // attempted.
            client.RequiresNotNull(nameof(client));
            machineName.RequiresNotNull(nameof(machineName));
            serverClass.RequiresNotNull(nameof(serverClass));
            itemId.RequiresNotNull(nameof(itemId));
            propertyId.RequiresNotNull(nameof(propertyId));

            // This delegates to the char-array overload that takes a ServerDescriptor and property
            // ID, so both forms share the same conversion.
            return client.GetPropertyValueArrayOfChar(new ServerDescriptor(machineName, serverClass), itemId,
                propertyId);
        }

        /// <summary>
        /// Gets the value of a <see cref="DAPropertyDescriptor">property</see> of a specific
        /// <see cref="IEasyDAClient.ObjectType">object type</see> and converts the result to an array of <see cref="DateTime">DateTime</see>.
        /// </summary>
        /// <param name="client"></param>
        /// <param name="serverDescriptor">Descriptor of the server object.</param>
        /// <param name="nodeDescriptor">The node descriptor.</param>
        /// <param name="propertyDescriptor">The property descriptor.</param>
        /// <exception cref="ArgumentNullException"><paramref name="client"/> contains <c>null</c>.</exception>
        /// <exception cref="OpcException">An OPC error has occurred.</exception>
        [NotNull]
        [Throws(typeof(ArgumentNullException))]
        [Throws(typeof(OpcException))]
        public static DateTime[] GetPropertyValueArrayOfDateTime([NotNull] this IEasyDAClient client,
            [NotNull] ServerDescriptor serverDescriptor, [NotNull] DANodeDescriptor nodeDescriptor,
            [NotNull] DAPropertyDescriptor propertyDescriptor)
        {
            // Each argument is checked for null before the generic read so that failures name the
            // parameter at fault.
            client.RequiresNotNull(nameof(client));
            serverDescriptor.RequiresNotNull(nameof(serverDescriptor));
            nodeDescriptor.RequiresNotNull(nameof(nodeDescriptor));
            propertyDescriptor.RequiresNotNull(nameof(propertyDescriptor));

            // The DateTime array is produced by GetPropertyValue<DateTime[]>. Any time-zone
            // handling of the elements happens there, not in this method.
            return client.GetPropertyValue<DateTime[]>(serverDescriptor, nodeDescriptor, propertyDescriptor);
        }

        #endregion
    }
}
