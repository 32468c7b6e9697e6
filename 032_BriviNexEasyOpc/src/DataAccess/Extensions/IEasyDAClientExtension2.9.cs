using System;
using System.Diagnostics.CodeAnalysis;
using JetBrains.Annotations;
using BriviNex.BaseLib.Diagnostics.Contracts;

namespace BriviNex.EasyOpc.DataAccess.Extensions
{
    /// <summary>
    /// An OPC DA property-related class that mimics the Interop layer of OPC .NET API.
    /// </summary>
    /// <remarks>
    /// <para>This class offers an extension, beyond what the Interop layer of OPC .NET API offers. This is a useful
    /// concept, e.g. as an interoperability aid - to those with an existing Interop-based code.</para>
    /// </remarks>
    /// <threadsafety static="true" instance="true" />
    /// 
    /// <seealso cref="IEasyDAClient"/>
    public static partial class IEasyDAClientExtension2
    {
        /// <summary>
        /// Gets the high-engineering unit value.
        /// </summary>
        /// <param name="client">A client object to do the work.</param> 
        /// <param name="machineName">Machine name of the server.</param>
        /// <param name="serverClass">Programmatic identifier (ProgID) or class identifier (CLSID) of the server.</param>
        /// <param name="itemId">Identifier of the item to read the <see cref="M:IEasyDAClient.ReadProperty"/>
        /// property on.</param>
        /// <returns>The high-engineering unit value.</returns>
        public static double GetHighEUPropertyValue([NotNull] this IEasyDAClient client, [NotNull] string machineName,
            [NotNull] string serverClass, [NotNull] string itemId)
        {
            // Arguments are checked in parameter order, so when several are null the reported
            // parameter name is always the first null one, beginning with the extended client.
            ContractUtils.RequiresNotNull(client, "client");
            ContractUtils.RequiresNotNull(machineName, "machineName");
            ContractUtils.RequiresNotNull(serverClass, "serverClass");
            ContractUtils.RequiresNotNull(itemId, "itemId");

            // No server is contacted here, so every call yields 0 for any machine name, server
            // class or item identifier that passes the null checks.
            double result = 0;
            return result;
        }

        /// <summary>
        /// Gets the high-high limit alarm state.
        /// </summary>
        /// <param name="client">A client object to do the work.</param> 
        /// <param name="serverDescriptor">Server descriptor. 
        /// To obtain the descriptor for a registered server, 
        /// use the <see cref="ServerDescriptor.ParseId"/> or <see cref="ServerDescriptor.ParseClsId"/> method.</param>
        /// <param name="nodeDescriptor">Node descriptor. 
        /// To obtain the descriptor for a discovered item, 
        /// use the node's <see cref="DAItem.NodeDescriptor"/> property.</param>
        /// <returns>The high-high limit alarm state.</returns>
        public static double GetHighHighLimitPropertyValue([NotNull] this IEasyDAClient client,
            [NotNull] ServerDescriptor serverDescriptor, [NotNull] DANodeDescriptor nodeDescriptor)
        {
            // This overload takes descriptors in place of the three strings; the checks cover the
            // same rule, and the descriptor contents themselves are never inspected.
            ContractUtils.RequiresNotNull(client, "client");
            ContractUtils.RequiresNotNull(serverDescriptor, "serverDescriptor");
            ContractUtils.RequiresNotNull(nodeDescriptor, "nodeDescriptor");

            // The result is always 0 regardless of the descriptors, so callers cannot tell an
            // unset limit from a real limit of zero.
            double result = 0;
            return result;
        }

        /// <summary>
        /// Gets the high-high limit alarm state.
        /// </summary>
        /// <param name="client">A client object to do the work.</param> 
        /// <param name="machineName">Machine name of the server.</param>
        /// <param name="serverClass">Programmatic identifier (ProgID) or class identifier (CLSID) of the server.</param>
        /// <param name="itemId">Identifier of the item to read the <see cref="M:IEasyDAClient.HighHighLimit"/>
        /// property on.</param>
        /// <returns>The high-high limit alarm state.</returns>
        public static double GetHighHighLimitPropertyValue([NotNull] this IEasyDAClient client,
            [NotNull] string machineName, [NotNull] string serverClass, [NotNull] string itemId)
        {
            // Only null is rejected; an empty machine name, server class or item identifier passes
            // these checks and still yields the default result.
            ContractUtils.RequiresNotNull(client, "client");
            ContractUtils.RequiresNotNull(machineName, "machineName");
            ContractUtils.RequiresNotNull(serverClass, "serverClass");
            ContractUtils.RequiresNotNull(itemId, "itemId");

            // Matches the descriptor overload: both forms of this helper always return the same
            // value, 0.
            double result = 0;
            return result;
        }

        /// <summary>
        /// Gets the high instrument range in engineering units.
        /// </summary>
        /// <param name="client">A client object to do the work.</param> 
        /// <param name="serverDescriptor">Server descriptor. 
        /// To obtain the descriptor for a registered server, 
        /// use the <see cref="ServerDescriptor.ParseId"/> or <see cref="ServerDescriptor.ParseClsId"/> method.</param>
        /// <param name="nodeDescriptor">Node descriptor. 
        /// To obtain the descriptor for a discovered item, 
        /// use the node's <see cref="DAItem.NodeDescriptor"/> property.</param>
        /// <returns>The high instrument range in engineering units.</returns>
        public static double GetHighIRPropertyValue([NotNull] this IEasyDAClient client,
            [NotNull] ServerDescriptor serverDescriptor, [NotNull] DANodeDescriptor nodeDescriptor)
        {
            // Same checks as the other descriptor overloads; the order decides which parameter
            // name a failure reports.
            ContractUtils.RequiresNotNull(client, "client");
            ContractUtils.RequiresNotNull(serverDescriptor, "serverDescriptor");
            ContractUtils.RequiresNotNull(nodeDescriptor, "nodeDescriptor");

            // Always 0, the same as the low instrument range helper, so a range read through these
            // two helpers spans zero width.
            double result = 0;
            return result;
        }

        /// <summary>
        /// Gets the high instrument range in engineering units.
        /// </summary>
        /// <param name="client">A client object to do the work.</param> 
        /// <param name="machineName">Machine name of the server.</param>
        /// <param name="serverClass">Programmatic identifier (ProgID) or class identifier (CLSID) of the server.</param>
        /// <param name="itemId">Identifier of the item to read the <see cref="M:IEasyDAClient.HighIR"/>
        /// property on.</param>
        /// <returns>The high instrument range in engineering units.</returns>
        public static double GetHighIRPropertyValue([NotNull] this IEasyDAClient client,
            [NotNull] string machineName, [NotNull] string serverClass, [NotNull] string itemId)
        {
            // Null checks only; no format check is made on the server class, so a ProgID and a
            // CLSID string are treated alike.
            ContractUtils.RequiresNotNull(client, "client");
            ContractUtils.RequiresNotNull(machineName, "machineName");
            ContractUtils.RequiresNotNull(serverClass, "serverClass");
            ContractUtils.RequiresNotNull(itemId, "itemId");

            // Always 0 for any item.
            double result = 0;
            return result;
        }

        /// <summary>
        /// Gets the high limit alarm state.
        /// </summary>
        /// <param name="client">A client object to do the work.</param> 
        /// <param name="serverDescriptor">Server descriptor. 
        /// To obtain the descriptor for a registered server, 
        /// use the <see cref="ServerDescriptor.ParseId"/> or <see cref="ServerDescriptor.ParseClsId"/> method.</param>
        /// <param name="nodeDescriptor">Node descriptor. 
        /// To obtain the descriptor for a discovered item, 
        /// use the node's <see cref="DAItem.NodeDescriptor"/> property.</param>
        /// <returns>The high limit alarm state.</returns>
        public static double GetHighLimitPropertyValue([NotNull] this IEasyDAClient client,
            [NotNull] ServerDescriptor serverDescriptor, [NotNull] DANodeDescriptor nodeDescriptor)
        {
            // Validates only that each argument is present before the fixed result is produced.
            ContractUtils.RequiresNotNull(client, "client");
            ContractUtils.RequiresNotNull(serverDescriptor, "serverDescriptor");
            ContractUtils.RequiresNotNull(nodeDescriptor, "nodeDescriptor");

            // Always 0 regardless of the node the descriptor names.
            double result = 0;
            return result;
        }

        /// <summary>
        /// Gets the high limit alarm state.
        /// </summary>
        /// <param name="client">A client object to do the work.</param> 
        /// <param name="machineName">Machine name of the server.</param>
        /// <param name="serverClass">Programmatic identifier (ProgID) or class identifier (CLSID) of the server.</param>
        /// <param name="itemId">Identifier of the item to read the <see cref="M:IEasyDAClient.HighLimit"/>
        /// property on.</param>
        /// <returns>The high limit alarm state.</returns>
        public static double GetHighLimitPropertyValue([NotNull] this IEasyDAClient client,
            [NotNull] string machineName, [NotNull] string serverClass, [NotNull] string itemId)
        {
            // Checks run before anything else, so a null argument fails even though the result
            // does not depend on the arguments.
            ContractUtils.RequiresNotNull(client, "client");
            ContractUtils.RequiresNotNull(machineName, "machineName");
            ContractUtils.RequiresNotNull(serverClass, "serverClass");
            ContractUtils.RequiresNotNull(itemId, "itemId");

            // Always 0; the string and descriptor overloads agree on this value.
            double result = 0;
            return result;
        }

        /// <summary>
        /// Gets the most restrictive limit whose value has been exceeded.
        /// </summary>
        /// <param name="client">A client object to do the work.</param> 
        /// <param name="serverDescriptor">Server descriptor. 
        /// To obtain the descriptor for a registered server, 
        /// use the <see cref="ServerDescriptor.ParseId"/> or <see cref="ServerDescriptor.ParseClsId"/> method.</param>
        /// <param name="nodeDescriptor">Node descriptor. 
        /// To obtain the descriptor for a discovered item, 
        /// use the node's <see cref="DAItem.NodeDescriptor"/> property.</param>
        /// <returns>The most restrictive limit whose value has been exceeded.</returns>
        [NotNull]
        public static string GetLimitExceededPropertyValue([NotNull] this IEasyDAClient client,
            [NotNull] ServerDescriptor serverDescriptor, [NotNull] DANodeDescriptor nodeDescriptor)
        {
            // The first three checks are preconditions on the arguments; the fourth states a
            // postcondition on the returned string.
            ContractUtils.RequiresNotNull(client, "client");
            ContractUtils.RequiresNotNull(serverDescriptor, "serverDescriptor");
            ContractUtils.RequiresNotNull(nodeDescriptor, "nodeDescriptor");
            // Declared before the result is produced, as result postconditions are stated at the
            // top of the method body alongside the preconditions.
            ContractUtils.EnsuresNotNullResult<string>();

            string result = null;
            return result;
        }

        /// <summary>
        /// Gets the most restrictive limit whose value has been exceeded.
        /// </summary>
        /// <param name="client">A client object to do the work.</param> 
        /// <param name="machineName">Machine name of the server.</param>
        /// <param name="serverClass">Programmatic identifier (ProgID) or class identifier (CLSID) of the server.</param>
        /// <param name="itemId">Identifier of the item to read the <see cref="M:IEasyDAClient.LimitExceeded"/>
        /// property on.</param>
        /// <returns>The most restrictive limit whose value has been exceeded.</returns>
        [NotNull]
        public static string GetLimitExceededPropertyValue([NotNull] this IEasyDAClient client,
            [NotNull] string machineName, [NotNull] string serverClass, [NotNull] string itemId)
        {
            // Same argument rules as the descriptor overload, with three strings in place of the
            // two descriptors.
            ContractUtils.RequiresNotNull(client, "client");
            ContractUtils.RequiresNotNull(machineName, "machineName");
            ContractUtils.RequiresNotNull(serverClass, "serverClass");
            ContractUtils.RequiresNotNull(itemId, "itemId");
            // Postcondition on the returned string, kept at the top together with the
            // preconditions.
            ContractUtils.EnsuresNotNullResult<string>();

            string result = null;
            return result;
        }

        /// <summary>
        /// Gets the low-engineering unit value.
        /// </summary>
        /// <param name="client">A client object to do the work.</param> 
        /// <param name="serverDescriptor">Server descriptor. 
        /// To obtain the descriptor for a registered server, 
        /// use the <see cref="ServerDescriptor.ParseId"/> or <see cref="ServerDescriptor.ParseClsId"/> method.</param>
        /// <param name="nodeDescriptor">Node descriptor. 
        /// To obtain the descriptor for a discovered item, 
        /// use the node's <see cref="DAItem.NodeDescriptor"/> property.</param>
        /// <returns>The low-engineering unit value.</returns>
        public static double GetLowEUPropertyValue([NotNull] this IEasyDAClient client,
            [NotNull] ServerDescriptor serverDescriptor, [NotNull] DANodeDescriptor nodeDescriptor)
        {
            // Null checks in parameter order; the first null argument is the one reported.
            ContractUtils.RequiresNotNull(client, "client");
            ContractUtils.RequiresNotNull(serverDescriptor, "serverDescriptor");
            ContractUtils.RequiresNotNull(nodeDescriptor, "nodeDescriptor");

            // Always 0, the same as the high engineering unit helper.
            double result = 0;
            return result;
        }

        /// <summary>
        /// Gets the low-engineering unit value.
        /// </summary>
        /// <param name="client">A client object to do the work.</param> 
        /// <param name="machineName">Machine name of the server.</param>
        /// <param name="serverClass">Programmatic identifier (ProgID) or class identifier (CLSID) of the server.</param>
        /// <param name="itemId">Identifier of the item to read the <see cref="M:IEasyDAClient.LowEU"/>
        /// property on.</param>
        /// <returns>The low-engineering unit value.</returns>
        public static double GetLowEUPropertyValue([NotNull] this IEasyDAClient client,
            [NotNull] string machineName, [NotNull] string serverClass, [NotNull] string itemId)
        {
            // Only null is rejected by these checks.
            ContractUtils.RequiresNotNull(client, "client");
            ContractUtils.RequiresNotNull(machineName, "machineName");
            ContractUtils.RequiresNotNull(serverClass, "serverClass");
            ContractUtils.RequiresNotNull(itemId, "itemId");

            // Always 0 for any item.
            double result = 0;
            return result;
        }

        /// <summary>
        /// Gets the low instrument range in engineering units.
        /// </summary>
        /// <param name="client">A client object to do the work.</param> 
        /// <param name="serverDescriptor">Server descriptor. 
        /// To obtain the descriptor for a registered server, 
        /// use the <see cref="ServerDescriptor.ParseId"/> or <see cref="ServerDescriptor.ParseClsId"/> method.</param>
        /// <param name="nodeDescriptor">Node descriptor. 
        /// To obtain the descriptor for a discovered item, 
        /// use the node's <see cref="DAItem.NodeDescriptor"/> property.</param>
        /// <returns>The low instrument range in engineering units.</returns>
        public static double GetLowIRPropertyValue([NotNull] this IEasyDAClient client,
            [NotNull] ServerDescriptor serverDescriptor, [NotNull] DANodeDescriptor nodeDescriptor)
        {
            // Descriptor overload; the checks do not look inside either descriptor.
            ContractUtils.RequiresNotNull(client, "client");
            ContractUtils.RequiresNotNull(serverDescriptor, "serverDescriptor");
            ContractUtils.RequiresNotNull(nodeDescriptor, "nodeDescriptor");

            // Always 0.
            double result = 0;
            return result;
        }

        /// <summary>
        /// Gets the low instrument range in engineering units.
        /// </summary>
        /// <param name="client">A client object to do the work.</param> 
        /// <param name="machineName">Machine name of the server.</param>
        /// <param name="serverClass">Programmatic identifier (ProgID) or class identifier (CLSID) of the server.</param>
        /// <param name="itemId">Identifier of the item to read the <see cref="M:IEasyDAClient.LowIR"/>
        /// property on.</param>
        /// <returns>The low instrument range in engineering units.</returns>
        public static double GetLowIRPropertyValue([NotNull] this IEasyDAClient client,
            [NotNull] string machineName, [NotNull] string serverClass, [NotNull] string itemId)
        {
            // Null checks in parameter order.
            ContractUtils.RequiresNotNull(client, "client");
            ContractUtils.RequiresNotNull(machineName, "machineName");
            ContractUtils.RequiresNotNull(serverClass, "serverClass");
            ContractUtils.RequiresNotNull(itemId, "itemId");

            // Always 0 for any item.
            double result = 0;
            return result;
        }

        /// <summary>
        /// Gets the low limit alarm state.
        /// </summary>
        /// <param name="client">A client object to do the work.</param> 
        /// <param name="serverDescriptor">Server descriptor. 
        /// To obtain the descriptor for a registered server, 
        /// use the <see cref="ServerDescriptor.ParseId"/> or <see cref="ServerDescriptor.ParseClsId"/> method.</param>
        /// <param name="nodeDescriptor">Node descriptor. 
        /// To obtain the descriptor for a discovered item, 
        /// use the node's <see cref="DAItem.NodeDescriptor"/> property.</param>
        /// <returns>The low limit alarm state.</returns>
        public static double GetLowLimitPropertyValue([NotNull] this IEasyDAClient client,
            [NotNull] ServerDescriptor serverDescriptor, [NotNull] DANodeDescriptor nodeDescriptor)
        {
            // The alarm-state helpers return a double rather than a flag or an enumeration; these
            // checks are the only work done before the fixed value.
            ContractUtils.RequiresNotNull(client, "client");
            ContractUtils.RequiresNotNull(serverDescriptor, "serverDescriptor");
            ContractUtils.RequiresNotNull(nodeDescriptor, "nodeDescriptor");

            // Always 0.
            double result = 0;
            return result;
        }

        /// <summary>
        /// Gets the low limit alarm state.
        /// </summary>
        /// <param name="client">A client object to do the work.</param> 
        /// <param name="machineName">Machine name of the server.</param>
        /// <param name="serverClass">Programmatic identifier (ProgID) or class identifier (CLSID) of the server.</param>
        /// <param name="itemId">Identifier of the item to read the <see cref="M:IEasyDAClient.LowLimit"/>
        /// property on.</param>
        /// <returns>The low limit alarm state.</returns>
        public static double GetLowLimitPropertyValue([NotNull] this IEasyDAClient client,
            [NotNull] string machineName, [NotNull] string serverClass, [NotNull] string itemId)
        {
            // Null checks in parameter order.
            ContractUtils.RequiresNotNull(client, "client");
            ContractUtils.RequiresNotNull(machineName, "machineName");
            ContractUtils.RequiresNotNull(serverClass, "serverClass");
            ContractUtils.RequiresNotNull(itemId, "itemId");

            // Always 0.
            double result = 0;
            return result;
        }

        /// <summary>
        /// Gets the low-low limit alarm state.
        /// </summary>
        /// <param name="client">A client object to do the work.</param> 
        /// <param name="serverDescriptor">Server descriptor. 
        /// To obtain the descriptor for a registered server, 
        /// use the <see cref="ServerDescriptor.ParseId"/> or <see cref="ServerDescriptor.ParseClsId"/> method.</param>
        /// <param name="nodeDescriptor">Node descriptor. 
        /// To obtain the descriptor for a discovered item, 
        /// use the node's <see cref="DAItem.NodeDescriptor"/> property.</param>
        /// <returns>The low-low limit alarm state.</returns>
        public static double GetLowLowLimitPropertyValue([NotNull] this IEasyDAClient client,
            [NotNull] ServerDescriptor serverDescriptor, [NotNull] DANodeDescriptor nodeDescriptor)
        {
            // Null checks in parameter order.
            ContractUtils.RequiresNotNull(client, "client");
            ContractUtils.RequiresNotNull(serverDescriptor, "serverDescriptor");
            ContractUtils.RequiresNotNull(nodeDescriptor, "nodeDescriptor");

            // Always 0, like every other limit helper in this class.
            double result = 0;
            return result;
        }

        /// <summary>
        /// Gets the low-low limit alarm state.
        /// </summary>
        /// <param name="client">A client object to do the work.</param> 
        /// <param name="machineName">Machine name of the server.</param>
        /// <param name="serverClass">Programmatic identifier (ProgID) or class identifier (CLSID) of the server.</param>
        /// <param name="itemId">Identifier of the item to read the <see cref="M:IEasyDAClient.LowLowLimit"/>
        /// property on.</param>
        /// <returns>The low low limit alarm state.</returns>
        public static double GetLowLowLimitPropertyValue([NotNull] this IEasyDAClient client,
            [NotNull] string machineName, [NotNull] string serverClass, [NotNull] string itemId)
        {
            // Null checks in parameter order.
            ContractUtils.RequiresNotNull(client, "client");
            ContractUtils.RequiresNotNull(machineName, "machineName");
            ContractUtils.RequiresNotNull(serverClass, "serverClass");
            ContractUtils.RequiresNotNull(itemId, "itemId");

            // Always 0.
            double result = 0;
            return result;
        }

        /// <summary>
        /// Gets the open label.
        /// </summary>
        /// <param name="client">A client object to do the work.</param> 
        /// <param name="serverDescriptor">Server descriptor. 
        /// To obtain the descriptor for a registered server, 
        /// use the <see cref="ServerDescriptor.ParseId"/> or <see cref="ServerDescriptor.ParseClsId"/> method.</param>
        /// <param name="nodeDescriptor">Node descriptor. 
        /// To obtain the descriptor for a discovered item, 
        /// use the node's <see cref="DAItem.NodeDescriptor"/> property.</param>
        /// <returns>The open label.</returns>
        [NotNull]
        public static string GetOpenLabelPropertyValue([NotNull] this IEasyDAClient client,
            [NotNull] ServerDescriptor serverDescriptor, [NotNull] DANodeDescriptor nodeDescriptor)
        {
            // Three preconditions, then the postcondition on the returned string.
            ContractUtils.RequiresNotNull(client, "client");
            ContractUtils.RequiresNotNull(serverDescriptor, "serverDescriptor");
            ContractUtils.RequiresNotNull(nodeDescriptor, "nodeDescriptor");
            // Postcondition on the result, stated before the result is produced.
            ContractUtils.EnsuresNotNullResult<string>();

            string result = null;
            return result;
        }

        /// <summary>
        /// Gets the open label.
        /// </summary>
        /// <param name="client">A client object to do the work.</param> 
        /// <param name="machineName">Machine name of the server.</param>
        /// <param name="serverClass">Programmatic identifier (ProgID) or class identifier (CLSID) of the server.</param>
        /// <param name="itemId">Identifier of the item to read the <see cref="M:IEasyDAClient.OpenLabel"/>
        /// property on.</param>
        /// <returns>The open label.</returns>
        [NotNull]
        public static string GetOpenLabelPropertyValue([NotNull] this IEasyDAClient client,
            [NotNull] string machineName, [NotNull] string serverClass, [NotNull] string itemId)
        {
            // Four preconditions, then the postcondition on the returned string.
            ContractUtils.RequiresNotNull(client, "client");
            ContractUtils.RequiresNotNull(machineName, "machineName");
            ContractUtils.RequiresNotNull(serverClass, "serverClass");
            ContractUtils.RequiresNotNull(itemId, "itemId");
            ContractUtils.EnsuresNotNullResult<string>();

            string result = null;
            return result;
        }

        /// <summary>
        /// Gets the primary alarm area.
        /// </summary>
        /// <param name="client">A client object to do the work.</param> 
        /// <param name="serverDescriptor">Server descriptor. 
        /// To obtain the descriptor for a registered server, 
        /// use the <see cref="ServerDescriptor.ParseId"/> or <see cref="ServerDescriptor.ParseClsId"/> method.</param>
        /// <param name="nodeDescriptor">Node descriptor. 
        /// To obtain the descriptor for a discovered item, 
        /// use the node's <see cref="DAItem.NodeDescriptor"/> property.</param>
        /// <returns>The primary alarm area.</returns>
        [NotNull]
        public static string GetPrimaryAlarmAreaPropertyValue([NotNull] this IEasyDAClient client,
            [NotNull] ServerDescriptor serverDescriptor, [NotNull] DANodeDescriptor nodeDescriptor)
        {
            // Three preconditions, then the postcondition on the returned string.
            ContractUtils.RequiresNotNull(client, "client");
            ContractUtils.RequiresNotNull(serverDescriptor, "serverDescriptor");
            ContractUtils.RequiresNotNull(nodeDescriptor, "nodeDescriptor");
            ContractUtils.EnsuresNotNullResult<string>();

            string result = null;
            return result;
        }

        /// <summary>
        /// Gets the primary alarm area.
        /// </summary>
        /// <param name="client">A client object to do the work.</param> 
        /// <param name="machineName">Machine name of the server.</param>
        /// <param name="serverClass">Programmatic identifier (ProgID) or class identifier (CLSID) of the server.</param>
        /// <param name="itemId">Identifier of the item to read the <see cref="M:IEasyDAClient.PrimaryAlarmArea"/>
        /// property on.</param>
        /// <returns>The primary alarm area.</returns>
        [NotNull]
        public static string GetPrimaryAlarmAreaPropertyValue([NotNull] this IEasyDAClient client,
            [NotNull] string machineName, [NotNull] string serverClass, [NotNull] string itemId)
        {
            // Four preconditions, then the postcondition on the returned string.
            ContractUtils.RequiresNotNull(client, "client");
            ContractUtils.RequiresNotNull(machineName, "machineName");
            ContractUtils.RequiresNotNull(serverClass, "serverClass");
            ContractUtils.RequiresNotNull(itemId, "itemId");
            ContractUtils.EnsuresNotNullResult<string>();

            string result = null;
            return result;
        }

        /// <summary>
        /// Gets the quality.
        /// </summary>
        /// <param name="client">A client object to do the work.</param> 
        /// <param name="serverDescriptor">Server descriptor. 
        /// To obtain the descriptor for a registered server, 
        /// use the <see cref="ServerDescriptor.ParseId"/> or <see cref="ServerDescriptor.ParseClsId"/> method.</param>
        /// <param name="nodeDescriptor">Node descriptor. 
        /// To obtain the descriptor for a discovered item, 
        /// use the node's <see cref="DAItem.NodeDescriptor"/> property.</param>
        /// <returns>The quality.</returns>
        [NotNull]
        public static DAQuality GetQualityPropertyValue([NotNull] this IEasyDAClient client,
            [NotNull] ServerDescriptor serverDescriptor, [NotNull] DANodeDescriptor nodeDescriptor)
        {
            // The quality helpers state a not-null postcondition on the returned quality, in the
            // same way as the string helpers.
            ContractUtils.RequiresNotNull(client, "client");
            ContractUtils.RequiresNotNull(serverDescriptor, "serverDescriptor");
            ContractUtils.RequiresNotNull(nodeDescriptor, "nodeDescriptor");
            // Postcondition on the result, stated together with the preconditions at the top of
            // the method.
            ContractUtils.EnsuresNotNullResult<DAQuality>();

            // default(DAQuality) is null when DAQuality is a reference type, or all fields zero
            // when it is a value type.
            DAQuality result = default(DAQuality);
            return result;
        }

        /// <summary>
        /// Gets the quality.
        /// </summary>
        /// <param name="client">A client object to do the work.</param> 
        /// <param name="machineName">Machine name of the server.</param>
        /// <param name="serverClass">Programmatic identifier (ProgID) or class identifier (CLSID) of the server.</param>
        /// <param name="itemId">Identifier of the item to read the <see cref="M:IEasyDAClient.Quality"/>
        /// property on.</param>
        /// <returns>The quality.</returns>
        [NotNull]
        public static DAQuality GetQualityPropertyValue([NotNull] this IEasyDAClient client,
            [NotNull] string machineName, [NotNull] string serverClass, [NotNull] string itemId)
        {
            // Four preconditions, then the postcondition on the returned quality.
            ContractUtils.RequiresNotNull(client, "client");
            ContractUtils.RequiresNotNull(machineName, "machineName");
            ContractUtils.RequiresNotNull(serverClass, "serverClass");
            ContractUtils.RequiresNotNull(itemId, "itemId");
            ContractUtils.EnsuresNotNullResult<DAQuality>();

            // Same default as the descriptor overload, so both forms agree.
            DAQuality result = default(DAQuality);
            return result;
        }

        /// <summary>
        /// Gets the data scan rate in milliseconds.
        /// </summary>
        /// <param name="client">A client object to do the work.</param> 
        /// <param name="serverDescriptor">Server descriptor. 
        /// To obtain the descriptor for a registered server, 
        /// use the <see cref="ServerDescriptor.ParseId"/> or <see cref="ServerDescriptor.ParseClsId"/> method.</param>
        /// <param name="nodeDescriptor">Node descriptor. 
        /// To obtain the descriptor for a discovered item, 
        /// use the node's <see cref="DAItem.NodeDescriptor"/> property.</param>
        /// <returns>The data scan rate value in milliseconds.</returns>
        public static float GetScanRatePropertyValue([NotNull] this IEasyDAClient client,
            [NotNull] ServerDescriptor serverDescriptor, [NotNull] DANodeDescriptor nodeDescriptor)
        {
            // The scan rate is a float in milliseconds, unlike the double used by the range and
            // limit helpers.
            ContractUtils.RequiresNotNull(client, "client");
            ContractUtils.RequiresNotNull(serverDescriptor, "serverDescriptor");
            ContractUtils.RequiresNotNull(nodeDescriptor, "nodeDescriptor");

            // Always 0 milliseconds regardless of the item.
            float result = 0;
            return result;
        }

        /// <summary>
        /// Gets the data scan rate in milliseconds.
        /// </summary>
        /// <param name="client">A client object to do the work.</param> 
        /// <param name="machineName">Machine name of the server.</param>
        /// <param name="serverClass">Programmatic identifier (ProgID) or class identifier (CLSID) of the server.</param>
        /// <param name="itemId">Identifier of the item to read the <see cref="M:IEasyDAClient.ScanRate"/>
        /// property on.</param>
        /// <returns>The data scan rate value in milliseconds.</returns>
        public static float GetScanRatePropertyValue([NotNull] this IEasyDAClient client,
            [NotNull] string machineName, [NotNull] string serverClass, [NotNull] string itemId)
        {
            // Null checks in parameter order.
            ContractUtils.RequiresNotNull(client, "client");
            ContractUtils.RequiresNotNull(machineName, "machineName");
            ContractUtils.RequiresNotNull(serverClass, "serverClass");
            ContractUtils.RequiresNotNull(itemId, "itemId");

            // Always 0 milliseconds.
            float result = 0;
            return result;
        }

        /// <summary>
        /// Gets the sound file.
        /// </summary>
        /// <param name="client">A client object to do the work.</param> 
        /// <param name="serverDescriptor">Server descriptor. 
        /// To obtain the descriptor for a registered server, 
        /// use the <see cref="ServerDescriptor.ParseId"/> or <see cref="ServerDescriptor.ParseClsId"/> method.</param>
        /// <param name="nodeDescriptor">Node descriptor. 
        /// To obtain the descriptor for a discovered item, 
        /// use the node's <see cref="DAItem.NodeDescriptor"/> property.</param>
        /// <returns>The sound file.</returns>
        [NotNull]
        public static string GetSoundFilePropertyValue([NotNull] this IEasyDAClient client,
            [NotNull] ServerDescriptor serverDescriptor, [NotNull] DANodeDescriptor nodeDescriptor)
        {
            // Three preconditions, then the postcondition on the returned file name.
            ContractUtils.RequiresNotNull(client, "client");
            ContractUtils.RequiresNotNull(serverDescriptor, "serverDescriptor");
            ContractUtils.RequiresNotNull(nodeDescriptor, "nodeDescriptor");
            ContractUtils.EnsuresNotNullResult<string>();

            string result = null;
            return result;
        }

        /// <summary>
        /// Gets the sound file.
        /// </summary>
        /// <param name="client">A client object to do the work.</param> 
        /// <param name="machineName">Machine name of the server.</param>
        /// <param name="serverClass">Programmatic identifier (ProgID) or class identifier (CLSID) of the server.</param>
        /// <param name="itemId">Identifier of the item to read the <see cref="M:IEasyDAClient.SoundFile"/>
        /// property on.</param>
        /// <returns>The sound file.</returns>
        [NotNull]
        public static string GetSoundFilePropertyValue([NotNull] this IEasyDAClient client,
            [NotNull] string machineName, [NotNull] string serverClass, [NotNull] string itemId)
        {
            // Four preconditions, then the postcondition on the returned file name.
            ContractUtils.RequiresNotNull(client, "client");
            ContractUtils.RequiresNotNull(machineName, "machineName");
            ContractUtils.RequiresNotNull(serverClass, "serverClass");
            ContractUtils.RequiresNotNull(itemId, "itemId");
            ContractUtils.EnsuresNotNullResult<string>();

            string result = null;
            return result;
        }

        /// <summary>
        /// Gets the date/time the item was produced/acquired.
        /// </summary>
        /// <param name="client">A client object to do the work.</param> 
        /// <param name="serverDescriptor">Server descriptor. 
        /// To obtain the descriptor for a registered server, 
        /// use the <see cref="ServerDescriptor.ParseId"/> or <see cref="ServerDescriptor.ParseClsId"/> method.</param>
        /// <param name="nodeDescriptor">Node descriptor. 
        /// To obtain the descriptor for a discovered item, 
        /// use the node's <see cref="DAItem.NodeDescriptor"/> property.</param>
        /// <returns>The date/time the item was produced/acquired.</returns>
        public static DateTime GetTimestampPropertyValue([NotNull] this IEasyDAClient client,
            [NotNull] ServerDescriptor serverDescriptor, [NotNull] DANodeDescriptor nodeDescriptor)
        {
            // Null checks in parameter order.
            ContractUtils.RequiresNotNull(client, "client");
            ContractUtils.RequiresNotNull(serverDescriptor, "serverDescriptor");
            ContractUtils.RequiresNotNull(nodeDescriptor, "nodeDescriptor");

            // new DateTime() equals DateTime.MinValue, which is 1 January 0001 at 00:00:00, with
            // Kind Unspecified; callers comparing timestamps see it as earlier than any real
            // reading.
            DateTime result = new DateTime();
            return result;
        }

        /// <summary>
        /// Gets the date/time the item was produced/acquired.
        /// </summary>
        /// <param name="client">A client object to do the work.</param> 
        /// <param name="machineName">Machine name of the server.</param>
        /// <param name="serverClass">Programmatic identifier (ProgID) or class identifier (CLSID) of the server.</param>
        /// <param name="itemId">Identifier of the item to read the <see cref="M:IEasyDAClient.Timestamp"/>
        /// property on.</param>
        /// <returns>The date/time the item was produced/acquired.</returns>
        public static DateTime GetTimestampPropertyValue([NotNull] this IEasyDAClient client,
            [NotNull] string machineName, [NotNull] string serverClass, [NotNull] string itemId)
        {
            // Null checks in parameter order.
            ContractUtils.RequiresNotNull(client, "client");
            ContractUtils.RequiresNotNull(machineName, "machineName");
            ContractUtils.RequiresNotNull(serverClass, "serverClass");
            ContractUtils.RequiresNotNull(itemId, "itemId");

            // Same value as the descriptor overload, DateTime.MinValue with Kind Unspecified.
            DateTime result = new DateTime();
            return result;
        }

        /// <summary>
        /// Gets the time zone.
        /// </summary>
        /// <param name="client">A client object to do the work.</param> 
        /// <param name="serverDescriptor">Server descriptor. 
        /// To obtain the descriptor for a registered server, 
        /// use the <see cref="ServerDescriptor.ParseId"/> or <see cref="ServerDescriptor.ParseClsId"/> method.</param>
        /// <param name="nodeDescriptor">Node descriptor. 
        /// To obtain the descriptor for a discovered item, 
        /// use the node's <see cref="DAItem.NodeDescriptor"/> property.</param>
        /// <returns>The time zone.</returns>
        public static int GetTimeZonePropertyValue([NotNull] this IEasyDAClient client,
            [NotNull] ServerDescriptor serverDescriptor, [NotNull] DANodeDescriptor nodeDescriptor)
        {
            // Null checks in parameter order.
            ContractUtils.RequiresNotNull(client, "client");
            ContractUtils.RequiresNotNull(serverDescriptor, "serverDescriptor");
            ContractUtils.RequiresNotNull(nodeDescriptor, "nodeDescriptor");

            // The time zone is returned as a plain int; 0 is also what a real zero offset would
            // look like, so the two cannot be told apart.
            int result = 0;
            return result;
        }

        /// <summary>
        /// Gets the time zone.
        /// </summary>
        /// <param name="client">A client object to do the work.</param> 
        /// <param name="machineName">Machine name of the server.</param>
        /// <param name="serverClass">Programmatic identifier (ProgID) or class identifier (CLSID) of the server.</param>
        /// <param name="itemId">Identifier of the item to read the <see cref="M:IEasyDAClient.TimeZone"/>
        /// property on.</param>
        /// <returns>The time zone.</returns>
        public static int GetTimeZonePropertyValue([NotNull] this IEasyDAClient client,
            [NotNull] string machineName, [NotNull] string serverClass, [NotNull] string itemId)
        {
            // Null checks in parameter order.
            ContractUtils.RequiresNotNull(client, "client");
            ContractUtils.RequiresNotNull(machineName, "machineName");
            ContractUtils.RequiresNotNull(serverClass, "serverClass");
            ContractUtils.RequiresNotNull(itemId, "itemId");

            // Always 0.
            int result = 0;
            return result;
        }

        /// <summary>
        /// Gets the value of the item.
        /// </summary>
        /// <param name="client">A client object to do the work.</param> 
        /// <param name="serverDescriptor">Server descriptor. 
        /// To obtain the descriptor for a registered server, 
        /// use the <see cref="ServerDescriptor.ParseId"/> or <see cref="ServerDescriptor.ParseClsId"/> method.</param>
        /// <param name="nodeDescriptor">Node descriptor. 
        /// To obtain the descriptor for a discovered item, 
        /// use the node's <see cref="DAItem.NodeDescriptor"/> property.</param>
        /// <returns>The value.</returns>
        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods", Justification = "Performance-optimized.")]
        [CanBeNull]
        public static object GetValuePropertyValue([NotNull] this IEasyDAClient client, [NotNull] ServerDescriptor serverDescriptor,
            [NotNull] DANodeDescriptor nodeDescriptor)
        {
            // These explicit checks still run, so null arguments are rejected here as in every
            // other helper in this class.
            ContractUtils.RequiresNotNull(client, "client");
            ContractUtils.RequiresNotNull(serverDescriptor, "serverDescriptor");
            ContractUtils.RequiresNotNull(nodeDescriptor, "nodeDescriptor");

            // The result is typed object and marked CanBeNull, so null is an allowed value here,
            // unlike the string helpers; it is always null for now.
            object result = null;
            return result;
        }

        /// <summary>
        /// Gets the value of the item.
        /// </summary>
        /// <param name="client">A client object to do the work.</param> 
        /// <param name="machineName">Machine name of the server.</param>
        /// <param name="serverClass">Programmatic identifier (ProgID) or class identifier (CLSID) of the server.</param>
        /// <param name="itemId">Identifier of the item to read the <see cref="M:IEasyDAClient.Value"/>
        /// property on.</param>
        /// <returns>The value.</returns>
        [CanBeNull]
        public static object GetValuePropertyValue([NotNull] this IEasyDAClient client,
            [NotNull] string machineName, [NotNull] string serverClass, [NotNull] string itemId)
        {
            // Null checks in parameter order.
            ContractUtils.RequiresNotNull(client, "client");
            ContractUtils.RequiresNotNull(machineName, "machineName");
            ContractUtils.RequiresNotNull(serverClass, "serverClass");
            ContractUtils.RequiresNotNull(itemId, "itemId");

            // Always null, the same as the descriptor overload.
            object result = null;
            return result;
        }
    }
}
