using System;
using System.Diagnostics.CodeAnalysis;
using System.Diagnostics.Contracts;
using System.Runtime.InteropServices;
using JetBrains.Annotations;
using BriviNex.EasyOpc.UA.AddressSpace;

namespace BriviNex.EasyOpc.UA.Modelling
{
    /// <summary>
    ///   Provides information about nodes in the OPC-UA information model.
    /// </summary>
    [ComVisible(false)]
    [ContractClass(typeof(IUAModelProviderContract))]
    public interface IUAModelProvider
    {
        /// <summary>
        ///   Obtains the data type ID of the specified node.
        /// </summary>
        /// <param name="endpointDescriptor"> Endpoint descriptor. </param>
        /// <param name="nodeDescriptor"> Node descriptor. </param>
        /// <param name="dataTypeId"> Data type ID (output). </param>
        /// <param name="exception"> Exception (output). </param>
        [SuppressMessage("Microsoft.Design", "CA1021:AvoidOutParameters")]
        bool GetDataTypeId([NotNull] UAEndpointDescriptor endpointDescriptor, [NotNull] UANodeDescriptor nodeDescriptor,
            [CanBeNull] out UANodeId dataTypeId, [CanBeNull] out Exception exception);

        /// <summary>
        ///   Obtains the type definition ID of the specified node.
        /// </summary>
        /// <param name="endpointDescriptor"> Endpoint descriptor. </param>
        /// <param name="nodeDescriptor"> Node descriptor. </param>
        /// <param name="typeDefinitionId"> Type definition ID (output). </param>
        /// <param name="exception"> Exception (output). </param>
        [SuppressMessage("Microsoft.Design", "CA1021:AvoidOutParameters")]
        bool GetTypeDefinitionId([NotNull] UAEndpointDescriptor endpointDescriptor, [NotNull] UANodeDescriptor nodeDescriptor,
            [CanBeNull] out UANodeId typeDefinitionId, [CanBeNull] out Exception exception);

        /// <summary>
        ///   Obtains the value rank of the specified node.
        /// </summary>
        /// <param name="endpointDescriptor"> Endpoint descriptor. </param>
        /// <param name="nodeDescriptor"> Node descriptor. </param>
        /// <param name="valueRank"> Value rank (output). </param>
        /// <param name="exception"> Exception (output). </param>
        [SuppressMessage("Microsoft.Design", "CA1021:AvoidOutParameters")]
        bool GetValueRank([NotNull] UAEndpointDescriptor endpointDescriptor, [NotNull] UANodeDescriptor nodeDescriptor,
            out int valueRank, [CanBeNull] out Exception exception);
    }
}
